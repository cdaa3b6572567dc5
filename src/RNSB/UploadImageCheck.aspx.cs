/*
 * Accepts a single uploaded image by POST, saves it under BLL.Funs.RootPath and passes the saved
 * path to BLL.libOpenCV.DoCheckImage. The recognition code reports back through CheckCallBack,
 * which writes the result into the response. Response.End then stops the page after that output.
 */
using System;
using System.Diagnostics;

namespace FineUIPro.Web.RNSB
{
    public partial class UploadImageCheck : System.Web.UI.Page
    {
        /// <summary>
        /// DoUpload sets this relative path before recognition starts, so CheckCallBack can append
        /// it to its output.
        /// </summary>
        private string fileUrl = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.ServerVariables["Request_Method"] == "POST")
            {
                DoUpload();
            }
            else
            {
                Response.Write("请使用POST方法，上传图像!");
            }
        }

        #region  回调函数 CheckCallBack

        private void CheckCallBack(String szLabel, double d)
        {
            string strLabel = szLabel;
            Debug.WriteLine(string.Format("{0},{1}", strLabel, d));

            // Output is label, '#', score, '|', path. For example, label "A" with d = 0.5 writes
            // "A#0.5|FileUpload//<timestamp>.jpg".
            Response.Write(strLabel + "#" + d.ToString() + "|" + fileUrl);
        }


        #endregion


        #region 上传处理函数 DoUpload
        /// <summary>
        /// 图像上传处理函数
        /// </summary>
        private void DoUpload()
        {
            if (1 != Request.Files.Count)
            {
                Response.Write("没有上传一个文件！");
                return;
            }
            if (Request.Files[0].FileName == "")
            {
                Response.Write("上传文件为空！");
                return;
            }

            string strFile = "FileUpload//" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
            // This is stored before DoCheckImage runs, because the callback can fire during that
            // call and reads fileUrl.
            fileUrl = strFile;
            Request.Files[0].SaveAs(BLL.Funs.RootPath + strFile);
            BLL.CheckCallBack call = new BLL.CheckCallBack(this.CheckCallBack);
            BLL.libOpenCV.DoCheckImage(BLL.Funs.RootPath + strFile, call);     //OpenCV图像识别在这里 
            Response.End();

        }
        #endregion

    }
}
