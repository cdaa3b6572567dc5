/*
 * Sends a form-encoded POST with HttpWebRequest and returns the whole response body as text.
 */
using System.IO;
using System.Net;
using System.Text;

namespace BLL.Common
{
    /// <summary>
    /// Posts to web services.
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// Posts the form data and returns the response text.
        /// </summary>
        public static string PostJsonByHttps(string url, string data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // The data is written as given, with no encoding of its own, so it must already be in
            // key=value form.
            request.ContentType = "application/x-www-form-urlencoded";
            // Null data sends an empty body. ContentLength is the UTF-8 byte count, not the
            // character count; for example, "a=é" is 3 characters but 4 bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(data ?? string.Empty);
            request.ContentLength = bytes.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            // GetResponse throws a WebException for an error status, so no text is returned then.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
