/*
 * Shows one domestic standard read-only in a dialog, with a button that opens its attachments. On
 * first load the id from the request is kept in ViewState and used to fill the fields; the
 * compiler is shown by name rather than by user id. The attachment button reads that stored id
 * when it posts back.
 */
using System;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class DomesticStandardsView : PageBase
    {
        #region 主键Id
        /// <summary>
        /// 主键Id
        /// </summary>
        private string DomesticStandardsId
        {
            // ViewState keeps the id across the attachment button's postback. It is null if the
            // request had no id.
            get
            {
                return (string)ViewState["DomesticStandardsId"];
            }
            set
            {
                ViewState["DomesticStandardsId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.DomesticStandardsId = Request.Params["DomesticStandardsId"];
                // A missing id, or an id that matches no record, leaves all fields empty.
                if (!string.IsNullOrEmpty(this.DomesticStandardsId))
                {
                    Model.FileControl_DomesticStandards domesticStandards = BLL.FileControl_DomesticStandardsService.GetDomesticStandardsById(this.DomesticStandardsId);
                    if (domesticStandards != null)
                    {
                        this.txtDomesticStandardsCode.Text = domesticStandards.DomesticStandardsCode;
                        this.txtDomesticStandardsName.Text = domesticStandards.DomesticStandardsName;
                        this.txtAbstract.Text = domesticStandards.Abstract;

                        if (!string.IsNullOrEmpty(domesticStandards.CompileMan))
                        {
                            // CompileMan holds a user id, which is looked up to get a display
                            // name.
                            this.txtCompileManName.Text = BLL.Sys_UserService.GetUserNameByUserId(domesticStandards.CompileMan);
                        }
                        if (domesticStandards.CompileDate != null)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", domesticStandards.CompileDate);
                        }
                        this.txtRemark.Text = domesticStandards.Remarks;
                    }
                }
            }
        }
        #endregion

        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // With no id there is nothing to attach to, so the click does nothing. Otherwise the
            // uploader opens for this record with edit=0 and the standards menu id.
            if (!string.IsNullOrEmpty(DomesticStandardsId))
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/DomesticStandards&menuId={1}&edit=0", DomesticStandardsId, "44141764-C129-4E0B-A548-BB30748FB28A")));
            }
        }
        #endregion
    }
}
