using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.AttachFile
{
    /// <summary>
    /// Receives the files that the attachment window (webuploader.aspx) uploads. The argument "param" is the
    /// window's ParamStr, "session name|attachment folder": each file is saved in the folder under the web root
    /// with a unique name and added to the window's list in that session entry (name, type, savedName, size, id),
    /// the list the window shows and saves.
    /// </summary>
    public class fileupload : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string[] param = (context.Request.QueryString["param"] ?? string.Empty).Split('|');
            context.Response.ContentType = "text/plain";
            if (param.Length != 2 || !param[0].StartsWith("AttachFile.webuploader") || context.Session["CurrUser"] == null)
            {
                context.Response.StatusCode = 400;
                return;
            }
            string sessionName = param[0];
            string folder = BLL.Funs.RootPath + param[1].Replace('\\', '/');
            string root = Path.GetFullPath(BLL.Funs.RootPath);
            if (!Path.GetFullPath(folder).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = 400;
                return;
            }
            Directory.CreateDirectory(folder);
            JArray data = context.Session[sessionName] as JArray ?? new JArray();
            for (int i = 0; i < context.Request.Files.Count; i++)
            {
                HttpPostedFile file = context.Request.Files[i];
                string name = Path.GetFileName(file.FileName.Replace('\\', '/'));
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }
                string savedName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + name;
                file.SaveAs(Path.Combine(folder, savedName));
                data.Add(new JObject
                {
                    { "name", name },
                    { "type", Path.GetExtension(name).TrimStart('.') },
                    { "savedName", savedName },
                    { "size", file.ContentLength },
                    { "id", Guid.NewGuid().ToString() }
                });
            }
            context.Session[sessionName] = data;
            context.Response.Write("ok");
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
