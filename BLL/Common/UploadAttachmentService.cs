using System.IO;
using System.Text;
using System.Web;

namespace BLL
{
    /// <summary>
    /// Attachments stored as paths relative to the web root (several joined with ',').
    /// </summary>
    public static class UploadAttachmentService
    {
        /// <summary>
        /// Download links (html) for each path of attachUrl, relative to the calling page through rootPrefix ("../").
        /// </summary>
        public static string ShowAttachment(string rootPrefix, string attachUrl)
        {
            var html = new StringBuilder();
            if (!string.IsNullOrEmpty(attachUrl))
            {
                foreach (string url in attachUrl.Replace('\\', '/').Split(','))
                {
                    if (url.Trim().Length == 0)
                    {
                        continue;
                    }
                    html.AppendFormat("<a href=\"{0}{1}\" target=\"_blank\">{2}</a>&nbsp;", rootPrefix,
                        HttpUtility.HtmlAttributeEncode(url.Trim()), HttpUtility.HtmlEncode(Path.GetFileName(url.Trim())));
                }
            }
            return html.ToString();
        }
    }
}
