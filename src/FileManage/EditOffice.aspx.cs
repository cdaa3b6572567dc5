/*
 * Reads the document id, new-office type, big and small type, operation and type flag from the
 * query string into public string fields, then fills the project name and code, each copied into
 * three numbered fields, from the current user's login project. When a document id is present it
 * builds a read URL and, for type flag "00" only, loads the matching file-management record so its
 * code, name and types replace the query-string values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AspNet = System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.FileManage
{
    public class EditOffice : PageBase
    {
        public string docId;
        public string newofficetype;
        public string readURL;
        public string strOper;
        public string typeFlag;
        public string txtFileId;
        public string txtFileCode;
        public string txtFileName;
        public string drpBigType;
        public string drpSmallType;
        public string projectName;
        public string projectCode;
        public string projectCode1;
        public string projectCode2;
        public string projectCode3;
        public string fileCode;
        public string fileCode1;
        public string fileCode2;
        public string fileCode3;
        public string projectName1;
        public string projectName2;
        public string projectName3;
        public string bzr;
        public string shr;
        public string spr;
        public string fbdate;
        protected void Page_Load(object sender, EventArgs e)
        {
            docId = Request.QueryString["docId"];
            newofficetype = Request.QueryString["newofficetype"];
            drpBigType = Request.QueryString["drpBigType"];
            drpSmallType = Request.QueryString["drpSmallType"];
            strOper = Request.QueryString["oper"];
            typeFlag = Request.QueryString["typeFlag"];
            // A missing project leaves every project name and code field null.
            Model.Base_Project proj = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
            if (proj != null)
            {
                projectName = proj.ProjectName;
                projectName1 = projectName;
                projectName2 = projectName;
                projectName3 = projectName;
                projectCode = proj.ProjectCode;
                projectCode1 = projectCode;
                projectCode2 = projectCode;
                projectCode3 = projectCode;
            }
            // Both a null and an empty id skip the record lookup, so only the query-string values
            // and project fields are set.
            if (docId != null && docId != "")
            {
                txtFileId = docId;
                string sqlStr = string.Empty;
                // For typeFlag "00" and docId "15" this gives "Read.aspx?typeFlag=00&docid=15";
                // the values are joined exactly as received, with no URL encoding.
                readURL = "Read.aspx?typeFlag=" + typeFlag + "&docid=" + docId;
                try
                {
                    // Any other type flag keeps the big and small types from the query string and
                    // sets no file code or name.
                    if (typeFlag == "00")
                    {
                        //文件管理
                        var query = from x in Funs.DB.Common_FileManage where x.FileId.ToString() == docId select x;
                        // The id is matched as text against FileId.ToString(), and each First()
                        // below runs the query against the database again.
                        if (query.Count() > 0)
                        {
                            txtFileCode = query.First().FileCode;
                            txtFileName = query.First().FileName.ToString();
                            drpBigType = query.First().BigType.ToString();
                            drpSmallType = query.First().SmallType.ToString();
                        }
                    }
                    fileCode2 = fileCode;
                    fileCode3 = fileCode;
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
