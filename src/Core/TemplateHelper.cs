using System.Collections.Specialized;

namespace FineUIPro.Web.common
{
    /// <summary>
    /// Fills the placeholders of a mail template.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// The template with each key of values (the placeholder as written in the template) replaced by its value.
        /// </summary>
        public static string BulidByFile2(string template, NameValueCollection values)
        {
            string result = template ?? string.Empty;
            if (values != null)
            {
                foreach (string key in values.AllKeys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        result = result.Replace(key, values[key] ?? string.Empty);
                    }
                }
            }
            return result;
        }
    }
}
