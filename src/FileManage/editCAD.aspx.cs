/*
 * Prepares data for a CAD editing page keyed by an isometric-drawing id taken from the "url" query
 * value. Page_Load looks up the drawing number and work-area code by joining the drawing record to
 * its work area. The two public methods then query that drawing's joints, ordered by joint number,
 * and flatten them into pipe-separated strings. Because they filter on txtIsoId, they depend on
 * Page_Load having set it first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AspNet = System.Web.UI.WebControls;
using BLL;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Linq;
using Model;



namespace FineUIPro.Web.FileManage
{
    public class editCAD : PageBase
    {
        public string url;
        public string newofficetype;
        public string strOper;
        public string txtArea;
        public string txtIsoCode;
        public string txtIsoId;
        public string filename;

        protected void Page_Load(object sender, EventArgs e)
        {
            txtIsoId = Request.QueryString["url"];
            newofficetype = Request.QueryString["newofficetype"];
            url = txtIsoId;
            // An absent or empty id skips the lookup, leaving the drawing number and area fields
            // null.
            if (txtIsoId != null && txtIsoId != "")
            {
                SqlDataReader reader = null;
                string sqlStr = System.String.Empty;
                try
                {
                    // The inner join means a drawing whose work area has no matching row returns
                    // nothing, so both fields stay unset.
                    var query = from x in Funs.DB.HJGL_PW_IsoInfo
                                join y in Funs.DB.Project_WorkArea
                                on x.BAW_ID equals y.WorkAreaId
                                where x.ISO_ID == txtIsoId
                                select new
                                {
                                    x.ISO_IsoNo,
                                    FileName = "",
                                    y.WorkAreaCode,
                                };
                    if (query.Count() > 0)
                    {
                        txtIsoCode = query.First().ISO_IsoNo.ToString();
                        txtArea = query.First().WorkAreaCode.ToString();
                        if (query.First().FileName != null)
                        {
                            query.First().FileName.ToString();
                        }
                        else
                        {
                            filename = "";
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        //获取待焊口号集合
        public string jointList()
        {
            var jointList = BLL.Funs.DB.HJGL_PW_JointInfo.Where(x => x.ISO_ID == this.txtIsoId).OrderBy(x => x.JOT_JointNo);
            string listStr = string.Empty;
            if (jointList.Count() > 0)
            {
                foreach (var newItem in jointList)
                {
                    // A joint counts as welded once it has a non-empty daily report id. For
                    // example, joints A and B with numbers 01 and 02, where only A is reported,
                    // give "A,01已焊|B,02未焊".
                    if (!string.IsNullOrEmpty(newItem.DReportID))
                    {
                        listStr += newItem.JOT_ID + "," + newItem.JOT_JointNo + "已焊|";
                    }
                    else
                    {
                        listStr += newItem.JOT_ID + "," + newItem.JOT_JointNo + "未焊|";
                    }
                }
            }

            // Drops the trailing "|" after the last joint; with no joints the result is the empty
            // string.
            string joints = listStr.Length > 0 ? listStr.Substring(0, listStr.Length - 1) : listStr;
            return joints;
        }

        /// <summary>
        /// 获取焊口类型级尺寸
        /// </summary>
        /// <returns></returns>
        public string ReturnValue()
        {
            string vauleType = string.Empty;//焊口类型 

            var jointList = BLL.Funs.DB.HJGL_PW_JointInfo.Where(x => x.ISO_ID == this.txtIsoId).OrderBy(x => x.JOT_JointNo);
            if (jointList.Count() > 0)
            {
                foreach (var item in jointList)
                {
                    // WLO_Code "F" maps to 安装 and any other non-null code maps to 预制. A null code
                    // leaves that field empty but keeps its comma, so every record still has three
                    // fields.
                    if (item.WLO_Code != null)
                    {
                        vauleType += item.JOT_ID + "," + (item.WLO_Code == "F" ? "安装" : "预制") + ",";
                    }
                    else
                    {
                        vauleType += item.JOT_ID + ",,";
                    }

                    // A zero size is written as "0". For example, a joint with id J1, code F and
                    // size 6 gives "J1,安装,6".
                    if (item.JOT_Size != 0)
                    {
                        vauleType += Convert.ToString(item.JOT_Size) + "|";
                    }
                    else
                    {
                        vauleType += "0" + "|";
                    }
                }
            }

            string jointVaule = vauleType.Length > 0 ? vauleType.Substring(0, vauleType.Length - 1) : vauleType;
            return jointVaule;
        }
    }
}
