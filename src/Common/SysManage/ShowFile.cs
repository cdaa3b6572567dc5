using System.IO;
using System.Web;

namespace FineUIPro.Web.common.SysManage
{
    // ShowFile of the two download pages (ActiveXDown, DataBackup): the page base has no such member yet.
    public partial class ActiveXDown
    {
        private void ShowFile(string filePath)
        {
            SiteFile.Send(this, filePath);
        }
    }

    public partial class DataBackup
    {
        private void ShowFile(string filePath)
        {
            SiteFile.Send(this, filePath);
        }
    }

    /// <summary>
    /// Sends a file of the site (path from the site root, with either slash) to the browser as an attachment,
    /// or tells that it is not there.
    /// </summary>
    internal static class SiteFile
    {
        public static void Send(PageBase page, string filePath)
        {
            string relative = (filePath ?? string.Empty).Replace('\\', '/').TrimStart('/');
            string path = page.Server.MapPath("~/" + relative);
            if (string.IsNullOrEmpty(relative) || !File.Exists(path))
            {
                page.ShowNotify("文件不存在！", MessageBoxIcon.Warning);
                return;
            }
            HttpResponse response = page.Response;
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(Path.GetFileName(path)));
            response.TransmitFile(path);
            response.End();
        }
    }
}
