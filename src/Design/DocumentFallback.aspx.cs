/*
 * Popup for recording a fallback on a project. On first load it shows the project named by the
 * eprojectId query parameter as job number and title. It also prefills the fallback user with the
 * current login name and the date with today.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Design
{
    public class DocumentFallback : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected PageManager PageManager1;

        protected Panel Panel1;

        protected Form Form2;

        protected TextBox txtProject;

        protected DatePicker txtFallbackDate;

        protected TextBox txtFallbackMan;

        protected TextArea txtFallbackReason;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected Button btnSave;

        protected Button btnClose;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // Close hides the popup on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                var eprojectId = Request.Params["eprojectId"];
                if (!string.IsNullOrEmpty(eprojectId))
                {
                    var eproject = BLL.EProjectService.GeteProjectById(eprojectId);
                    this.txtProject.Text = eproject.ProjectControl_JobNo + "-" + eproject.ProjectControl_JobTitle;
                }
                this.txtFallbackMan.Text = this.CurrUser.UserName;
                // Today's date is shown in yyyy-MM-dd form, using server local time.
                this.txtFallbackDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            var eprojectId = Request.Params["eprojectId"];
        }
    }
}
