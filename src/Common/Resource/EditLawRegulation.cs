/*
 * Shows a form for adding or editing one law or regulation record and manages its attachments. On
 * the first request, Page_Load reads the record id, the new id and the type from the query string,
 * stores them in ViewState through the three properties, and fills the controls from any stored
 * record. btnSave_Click rebuilds the record from the form and checks that its code is unique
 * within the type. It then adds the record under NewLawRegulationId, or updates it under
 * LawRegulationId. Attachments are keyed by the same id the record will have, and btnClose_Click
 * removes them when nothing was saved under the new id.
 */
namespace FineUIPro.Web.common.Resource
{
    using BLL;
    using FineUIPro;
    using Model;
    using System;
    using System.Runtime.CompilerServices;
    using System.Web.UI.HtmlControls;

    public class EditLawRegulation : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.NumberBox txtLawRegulationCode;
        protected global::FineUIPro.TextBox txtLawRegulationName;
        protected global::FineUIPro.DropDownList drpLawRegulationGrade;
        protected global::FineUIPro.DatePicker txtApproveDate;
        protected global::FineUIPro.DatePicker txtAffectiveDate;
        protected global::FineUIPro.DatePicker txtRevisionDate;
        protected global::FineUIPro.DatePicker txtImplementationDate;
        protected global::FineUIPro.LinkButton UploadAttach;
        protected global::FineUIPro.TextArea txtAttentionItem;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        /// <summary>
        /// Popup window that UploadAttach_Click fills with the upload page.
        /// </summary>
        protected global::FineUIPro.Window WindowAtt;

        /// <summary>
        /// Looks for a record under NewLawRegulationId, which the caller supplies for add mode.
        /// When none exists, the attachments uploaded under that id are deleted so they are not
        /// left without a record. The window is then hidden.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            Common_LawRegulation lawRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(this.NewLawRegulationId);
            if (lawRegulation == null)
            {
                AttachFileService.DeleteAttachFile(BLL.Funs.RootPath, this.NewLawRegulationId, "96DE448F-0629-40BC-2222-3E79686D3343");
            }
            // Hides the hosting window and posts back its parent page so the parent can refresh.
            PageContext.RegisterStartupScript(this.ActiveWindow.GetHidePostBackReference());
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Checks the "提交" button permission for this page's menu id through GetButtonPower;
            // without it, only an alert is shown in the parent.
            if (base.GetButtonPower("提交"))
            {
                // The code box text goes through Convert.ToInt32, so it must hold an integer.
                Common_LawRegulation regulation = new Common_LawRegulation
                {
                    LawRegulationCode = Convert.ToInt32(this.txtLawRegulationCode.Text),
                    LawRegulationName = this.txtLawRegulationName.Text
                };
                // A grade value of "0" counts as no selection and leaves LawRegulationGrade unset.
                if (this.drpLawRegulationGrade.SelectedValue != "0")
                {
                    regulation.LawRegulationGrade = this.drpLawRegulationGrade.SelectedValue;
                }
                // Each date is set only when its picker has text; an empty picker leaves the
                // nullable date null.
                if (!string.IsNullOrEmpty(this.txtAffectiveDate.Text))
                {
                    regulation.AffectiveDate = Convert.ToDateTime(this.txtAffectiveDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtApproveDate.Text))
                {
                    regulation.ApproveDate = Convert.ToDateTime(this.txtApproveDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtImplementationDate.Text))
                {
                    regulation.ImplementationDate = Convert.ToDateTime(this.txtImplementationDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtRevisionDate.Text))
                {
                    regulation.RevisionDate = Convert.ToDateTime(this.txtRevisionDate.Text);
                }
                regulation.AttentionItem = this.txtAttentionItem.Text;
                // Type comes from the query string held in ViewState; it scopes both the stored
                // record and the code-uniqueness check.
                regulation.Type = this.Type;
                // An empty LawRegulationId means add mode. The new record takes
                // NewLawRegulationId, the same key attachments were uploaded under before saving,
                // so they link to it.
                if (string.IsNullOrEmpty(this.LawRegulationId))
                {
                    // The uniqueness check runs within the current Type and is given the id being
                    // saved. If the code is taken, a warning is shown and the window stays open.
                    if (Common_LawRegulationService.IsExistLawRegulationCode(this.NewLawRegulationId, regulation.LawRegulationCode, this.Type))
                    {
                        ShowAlert("编号不能重复！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        regulation.LawRegulationId = this.NewLawRegulationId;
                        // Records added here always get IsModel "0".
                        regulation.IsModel = "0";
                        Common_LawRegulationService.AddLawRegulation(regulation);
                        Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "添加法律法规信息");
                        PageContext.RegisterStartupScript(this.ActiveWindow.GetHidePostBackReference());
                    }
                }
                else
                {
                    if (Common_LawRegulationService.IsExistLawRegulationCode(this.LawRegulationId, regulation.LawRegulationCode, this.Type))
                    {
                        ShowAlert("编号不能重复！", MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The update entity is built fresh from the form, so IsModel is copied
                        // from the stored record to keep its existing value.
                        Common_LawRegulation oldRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(this.LawRegulationId);
                        regulation.LawRegulationId = this.LawRegulationId;
                        regulation.IsModel = oldRegulation.IsModel;
                        Common_LawRegulationService.UpdateLawRegulation(regulation);
                        Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "修改法律法规信息");
                        PageContext.RegisterStartupScript(this.ActiveWindow.GetHidePostBackReference());
                    }
                }
            }
            else
            {
                Alert.ShowInParent("您没有这个权限，请与管理员联系！！");
            }
        }

        /// <summary>
        /// Runs only on the first request. Query-string values go into ViewState so later postback
        /// handlers can read them. The controls are filled only when an existing id is given and
        /// its record is found.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.LawRegulationId = this.Request.Params["lawRegulationId"];
                this.NewLawRegulationId = this.Request.Params["newLawRegulationId"];
                this.Type = this.Request.Params["type"];
                if (!string.IsNullOrEmpty(this.LawRegulationId))
                {
                    Common_LawRegulation lawRegulationByLawRegulationId = Common_LawRegulationService.GetLawRegulationByLawRegulationId(this.LawRegulationId);
                    if (lawRegulationByLawRegulationId != null)
                    {
                        this.txtLawRegulationCode.Text = lawRegulationByLawRegulationId.LawRegulationCode.ToString();
                        this.txtLawRegulationName.Text = lawRegulationByLawRegulationId.LawRegulationName;
                        // The grade is selected only when the record has one, leaving the
                        // dropdown's default otherwise.
                        if (!string.IsNullOrEmpty(lawRegulationByLawRegulationId.LawRegulationGrade))
                        {
                            this.drpLawRegulationGrade.SelectedValue = lawRegulationByLawRegulationId.LawRegulationGrade;
                        }
                        if (lawRegulationByLawRegulationId.AffectiveDate.HasValue)
                        {
                            // Each date is shown as year-month-day text, the same text
                            // btnSave_Click parses back with Convert.ToDateTime.
                            this.txtAffectiveDate.Text = string.Format("{0:yyyy-MM-dd}", lawRegulationByLawRegulationId.AffectiveDate);
                        }
                        if (lawRegulationByLawRegulationId.ApproveDate.HasValue)
                        {
                            this.txtApproveDate.Text = string.Format("{0:yyyy-MM-dd}", lawRegulationByLawRegulationId.ApproveDate);
                        }
                        if (lawRegulationByLawRegulationId.ImplementationDate.HasValue)
                        {
                            this.txtImplementationDate.Text = string.Format("{0:yyyy-MM-dd}", lawRegulationByLawRegulationId.ImplementationDate);
                        }
                        if (lawRegulationByLawRegulationId.RevisionDate.HasValue)
                        {
                            this.txtRevisionDate.Text = string.Format("{0:yyyy-MM-dd}", lawRegulationByLawRegulationId.RevisionDate);
                        }
                        this.txtAttentionItem.Text = lawRegulationByLawRegulationId.AttentionItem;
                    }
                }
            }
        }
        
        /// <summary>
        /// Opens the upload page in WindowAtt, keyed by the existing id in edit mode or by
        /// NewLawRegulationId in add mode. It passes this page's menu id and an edit flag of "1".
        /// Without the "提交" permission, no window opens.
        /// </summary>
        protected void UploadAttach_Click(object sender, EventArgs e)
        {
            string values = "0";
            string toKeyId = "";
            if (this.GetButtonPower("提交"))
            {
                if (string.IsNullOrEmpty(this.LawRegulationId))
                {
                    toKeyId = this.NewLawRegulationId;
                }
                else
                {
                    toKeyId = this.LawRegulationId;
                }
                values = "1";
                PageContext.RegisterStartupScript(this.WindowAtt.GetShowReference(string.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/Common/LawRegulation&menuId={1}&edit={2}", toKeyId, "96DE448F-0629-40BC-2222-3E79686D3343", values)));
            }
        }

        /// <summary>
        /// Asks CommonService whether the current user, in their logged-in project, has the named
        /// button on this page's menu id.
        /// </summary>
        private bool GetButtonPower(string button)
        {
            return CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", button);
        }

        /// <summary>
        /// Backed by ViewState so the value set in Page_Load is still there on postbacks; it reads
        /// as null when never set.
        /// </summary>
        public string NewLawRegulationId
        {
            get
            {
                return (string)this.ViewState["NewLawRegulationId"];
            }
            set
            {
                this.ViewState["NewLawRegulationId"] = value;
            }
        }

        public string LawRegulationId
        {
            get
            {
                return (string)this.ViewState["LawRegulationId"];
            }
            set
            {
                this.ViewState["LawRegulationId"] = value;
            }
        }

        public string Type
        {
            get
            {
                return (string)this.ViewState["Type"];
            }
            set
            {
                this.ViewState["Type"] = value;
            }
        }
    }
}
