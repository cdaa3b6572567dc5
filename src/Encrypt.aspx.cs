/*
 * Encrypts or decrypts the connectionStrings section of the application's web.config in place when
 * one of two buttons is clicked. Each handler opens the configuration at the request's application
 * path, looks up the section named by the section field, changes its protection and saves the
 * file.
 */
using System;
using System.Configuration;
using System.Web.UI;

namespace FineUIPro.Web
{
    public class Encrypt : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button btnEncrypt;
        protected System.Web.UI.WebControls.Button btnDecrypt;

        /// <summary>
        /// Used only when encrypting; UnprotectSection reads the provider recorded in the protected
        /// section itself.
        /// </summary>
        private string provider = "RSAProtectedConfigurationProvider";
        private string section = "connectionStrings";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnEncrypt_Click(object sender, EventArgs e)
        {
            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
            // The local variable hides the field of the same name, so this.section is needed to
            // read the section name.
            ConfigurationSection section = config.GetSection(this.section);
            if (section != null)
            {
                // ProtectSection changes only the loaded configuration; nothing reaches the file
                // until Save runs.
                section.SectionInformation.ProtectSection(provider);
                config.Save();
            }
        }

        protected void btnDecrypt_Click(object sender, EventArgs e)
        {
            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);
            ConfigurationSection section = config.GetSection(this.section);
            // Only a section that is already protected is unprotected and saved, so a click on a
            // plain section leaves the file untouched.
            if (section.SectionInformation.IsProtected)
            {
                section.SectionInformation.UnprotectSection();
                config.Save();
            }
        }
    }
}
