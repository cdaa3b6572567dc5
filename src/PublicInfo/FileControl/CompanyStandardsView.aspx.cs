/*
 * Shows one company standard read-only in a popup. On first load the id from the query string is
 * saved in ViewState, so the attachment button can still use it on postback. The form is filled
 * only when a record with that id exists. The compiler is shown by name, looked up from the stored
 * user id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class CompanyStandardsView : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        private string CompanyStandardsId
        {
            get
            {
                return (string)ViewState["CompanyStandardsId"];
            }
            set
            {
                ViewState["CompanyStandardsId"] = value;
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
                // The close button only hides the popup on the client, so the list page is not
                // reloaded.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.CompanyStandardsId = Request.Params["CompanyStandardsId"];
                if (!string.IsNullOrEmpty(CompanyStandardsId))
                {
                    // An unknown id leaves every field blank, but the attachment button still uses
                    // the id.
                    var companyStandards = BLL.FileControl_CompanyStandardsService.GetCompanyStandardsById(CompanyStandardsId);
                    if (companyStandards != null)
                    {
                        this.txtCompanyStandardsCode.Text = companyStandards.CompanyStandardsCode;
                        this.txtCompanyStandardsName.Text = companyStandards.CompanyStandardsName;
                        this.txtAbstract.Text = companyStandards.Abstract;
                        if (!string.IsNullOrEmpty(companyStandards.CompileMan))
                        {
                            // The name is fetched from the stored user id; with no compiler
                            // stored, the box stays empty.
                            this.txtCompileManName.Text = BLL.Sys_UserService.GetUserNameByUserId(companyStandards.CompileMan);
                        }
                        if (companyStandards.CompileDate !=null)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", companyStandards.CompileDate);
                        }
                        this.txtRemark.Text = companyStandards.Remarks;                   
                    }
                }
            }
        }
        #endregion

        #region 查看附件
        /// <summary>
        /// 查看附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // With no id, clicking does nothing.
            if (!string.IsNullOrEmpty(CompanyStandardsId))
            {
                // edit=0 opens the same uploader used by the edit page, but for viewing the
                // record's files only.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/CompanyStandards&menuId={1}&edit=0", CompanyStandardsId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3")));
            }
        }
        #endregion
    }
}
