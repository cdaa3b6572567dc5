/*
 * Receives a CAD drawing posted by a document control, stores it under ~/FileManage/uploadCADFile/
 * and records the file name on the matching HJGL_PW_IsoInfo row. Page_Load reads the iso id, area,
 * iso code and file name from form fields, then calls saveoffice. For each uploaded part keyed
 * "ntkofile", saveoffice writes the file to disk and updates the row, all over one connection that
 * is closed in finally. Results are written to the response as text.
 */
using System;
using System.Web;
using System.Data.SqlClient;

namespace FineUIPro.Web.FileManage
{
    public class SaveCAD : PageBase
    {
        public string txtIsoCode;//管线
        public string txtIsoId;//管线Id
        public string txtArea;//区域
        public string filename;
        protected void Page_Load(object sender, EventArgs e)
        {
            txtIsoId = Request.Form["txtIsoId"];
            txtArea = Request.Form["txtArea"];
            txtIsoCode = Request.Form["txtIsoCode"];
            filename = Request.Form["filename"];
            saveoffice();
        }


        public void saveoffice()
        {
            HttpFileCollection hfilec = Request.Files;//HttpFileCollection接口定义访问客户端上载的文件 
            if (hfilec.Count == 0)//客户端上没有文件传过来
            {
                Response.Write("没有文件上传!");
                return;
            }
            HttpPostedFile hfile;
            SqlConnection strConn = new SqlConnection(BLL.Funs.ConnString);
            if (strConn.State == System.Data.ConnectionState.Closed) strConn.Open();
            try
            {
                for (int i = 0; i < hfilec.Count; i++)
                {
                    hfile = hfilec[i];//HttpPostedFile定义对象使用客户端发送的文件
                    if (hfilec.GetKey(i) != "ntkofile")
                        continue;
                    string str = "";
                    str = "Update HJGL_PW_IsoInfo Set FileName=@FileName  WHERE ISO_ID=@IsoId";//存储文件路径
                    // With no posted name a default is built, for example area A1 and code P-101
                    // give "(A1)P-101.dwg".
                    if (filename == "" || filename == null)
                    {
                        filename = "(" + txtArea + ")" + txtIsoCode + ".dwg";//默认文件名
                    }
                    // "A/B:1.dwg" becomes "A-B.1.dwg". filename is a field, so a second "ntkofile"
                    // part reuses the already rewritten name.
                    filename = filename.Replace(":", ".");//替换掉冒号，否则后台无法保存文件
                    filename = filename.Replace("/", "-");//替换掉斜杠，否则后台无法保存文件
                    filename = filename.Replace("\\", "-");//替换掉反斜杠，否则后台无法保存文件

                    // Ending the base folder with a separator keeps the StartsWith check from
                    // accepting a sibling folder whose name only begins with the same text.
                    string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/FileManage/uploadCADFile/"));
                    if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        baseDir += System.IO.Path.DirectorySeparatorChar;
                    }
                    string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, filename));
                    // A part whose resolved path falls outside the base folder, or whose extension
                    // is not .dwg, is skipped: nothing is saved or updated for it.
                    if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || !System.IO.Path.GetExtension(fullPath).Equals(".dwg", StringComparison.OrdinalIgnoreCase))
                    {
                        response.Write("文件名无效!");
                        continue;
                    }

                    hfile.SaveAs(fullPath);
                    SqlCommand cmd = new SqlCommand(str, strConn);
                    cmd.Parameters.Add("@FileName", System.Data.SqlDbType.NVarChar).Value = filename;
                    // A missing iso id is sent as an empty string rather than DBNull.
                    cmd.Parameters.AddWithValue("@IsoId", (object)txtIsoId ?? string.Empty);

                    cmd.ExecuteNonQuery();//更新数据库中的文件名
                    response.Write("文档控件提交的的文档提交到应用服务器磁盘成功！\n");
                }
            }
            finally
            {
                strConn.Close();
            }

        }

        /// <summary>
        /// Captured from HttpContext.Current when the page object is created; saveoffice writes its
        /// per-part results through this response.
        /// </summary>
        HttpResponse response = System.Web.HttpContext.Current.Response;
        HttpRequest request = System.Web.HttpContext.Current.Request;
    }
}
