/*
 * Shows one foreign standard record in a form and lets the user open its attachments. On first
 * load the record id comes from the request and is kept in view state. The form is then filled
 * from the service lookup, or given the current user and today's date when nothing is found. The
 * attachment button later reads the same stored id to build the uploader window address.
 */
using System;
using FineUIPro;
using Model;
using BLL;

namespace FineUIPro.Web.HJGL.FileControl
{
    public class ForeignStandardsViewEdit : PageBase
    {
        #region 控件

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected TextBox txtForeignStandardsCode;
        protected TextBox txtForeignStandardsName;
        protected TextArea txtAbstract;
        protected TextBox txtCompileMan;
        protected TextBox dpkCompileDate;
        protected TextArea txtRemarks;
        protected Toolbar Toolbar1;
        protected Button btnAttachUrl;
        protected Button btnClose;
        protected Window WindowAtt;
        #endregion

        #region 定义项

        /// <summary>
        /// 外国标准主键
        /// </summary>
        public string ForeignStandardsId
        {
            get
            {
                // View state carries the id across postbacks so the attachment click can still
                // read it; it is null until the first load sets it.
                return (string)ViewState["ForeignStandardsId"];
            }
            set
            {
                ViewState["ForeignStandardsId"] = value;
            }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request; later postbacks keep the values the
            // controls already hold.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // A missing parameter yields null, which is passed to the lookup unchanged.
                ForeignStandardsId = Request.Params["ForeignStandardsId"];
                var foreignStandards = BLL.FileControl_ForeignStandardsService.GetForeignStandardsById(ForeignStandardsId);
                if (foreignStandards != null)
                {
                    this.txtForeignStandardsCode.Text = foreignStandards.ForeignStandardsCode;
                    this.txtForeignStandardsName.Text = foreignStandards.ForeignStandardsName;
                    this.txtAbstract.Text = foreignStandards.Abstract;
                    this.txtCompileMan.Text = foreignStandards.CompileMan;
                    this.txtRemarks.Text = foreignStandards.Remarks;
                    // A null date leaves the field blank; otherwise it is shown as four-digit
                    // year, month and day.
                    if (foreignStandards.CompileDate != null)
                    {
                        this.dpkCompileDate.Text = string.Format("{0:yyyy-MM-dd}", foreignStandards.CompileDate);
                    }
                }
                else
                {
                    // When no record matches the id, these defaults are shown instead.
                    txtCompileMan.Text = this.CurrUser.UserName;
                    this.dpkCompileDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
            }
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // The record id, a fixed folder path, a fixed menu id and edit=0 go in the query
            // string, and the window opens from a startup script after the postback returns.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/ForeignStandards&menuId={1}&edit=0", ForeignStandardsId, "49F3E237-B051-41A3-8842-7309F11E4BF8")));
        }
    }
}
