/*
 * Shows one domestic laws-and-regulations record read-only in a dialog and lets the user open its
 * attachments. On first load the record id is read from the request and kept in ViewState, and the
 * fields are filled from the stored record. The attachment button runs later on a postback, so it
 * reads that stored id to build the uploader address.
 */
using System;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class DomesticLawsRegulationsView : PageBase
    {
        #region 主键Id
        /// <summary>
        /// 主键Id
        /// </summary>
        private string DomesticLawsRegulationsId
        {
            // The id is kept in ViewState so the value read on first load is still there when the
            // attachment button posts back. It is null until Page_Load sets it.
            get
            {
                return (string)ViewState["DomesticLawsRegulationsId"];
            }
            set
            {
                ViewState["DomesticLawsRegulationsId"] = value;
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
            // Fields are filled only on the first request. On postbacks the controls keep their
            // values from view state.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.DomesticLawsRegulationsId = Request.Params["DomesticLawsRegulationsId"];
                // A missing or empty id leaves every field blank. An id that matches no record
                // does the same, because of the null check below.
                if (!string.IsNullOrEmpty(this.DomesticLawsRegulationsId))
                {
                    Model.FileControl_DomesticLawsRegulations domesticLawsRegulations = BLL.FileControl_DomesticLawsRegulationsService.GetDomesticLawsRegulationsById(this.DomesticLawsRegulationsId);
                    if (domesticLawsRegulations != null)
                    {
                        this.txtDomesticLawsRegulationsCode.Text = domesticLawsRegulations.DomesticLawsRegulationsCode;
                        this.txtDomesticLawsRegulationsName.Text = domesticLawsRegulations.DomesticLawsRegulationsName;
                        this.txtAbstract.Text = domesticLawsRegulations.Abstract;

                        if (!string.IsNullOrEmpty(domesticLawsRegulations.CompileMan))
                        {
                            // CompileMan holds a user id, so it is turned into a display name. An
                            // empty CompileMan leaves the box blank.
                            this.txtCompileManName.Text = BLL.Sys_UserService.GetUserNameByUserId(domesticLawsRegulations.CompileMan);
                        }
                        if (domesticLawsRegulations.CompileDate != null)
                        {
                            // The yyyy-MM-dd format keeps year, month and day and drops the time
                            // part. A null date leaves the picker empty.
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", domesticLawsRegulations.CompileDate);
                        }
                        this.txtRemark.Text = domesticLawsRegulations.Remarks;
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
            // Without an id there is no record to attach files to, so the click does nothing.
            if (!string.IsNullOrEmpty(DomesticLawsRegulationsId))
            {
                // This page passes edit=0 to the uploader, while the standards edit page passes
                // edit=1. The menu id is the fixed one used for this page.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/DomesticLawsRegulations&menuId={1}&edit=0", DomesticLawsRegulationsId, "E968A3B0-8BEF-4584-9589-4DF32F46A757")));
            }
        }
        #endregion
    }
}
