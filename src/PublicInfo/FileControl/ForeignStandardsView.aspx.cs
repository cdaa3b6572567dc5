/*
 * Read-only page for a foreign-standard record. On first load it reads the id from the request and
 * shows the stored fields, with the compiler's user name in place of their id. The attach button
 * opens the same uploader as the edit page, with the same key, path and menu identifier but
 * edit=0, so the same files are listed read-only.
 */
using BLL;
using System;
using Resources;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class ForeignStandardsView : PageBase
    {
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
                this.ForeignStandardsId = Request.Params["ForeignStandardsId"];
                if (!string.IsNullOrEmpty(this.ForeignStandardsId))
                {
                    var getV = BLL.FileControl_ForeignStandardsService.GetForeignStandardsById(this.ForeignStandardsId);
                    if (getV != null)
                    {
                        this.txtForeignStandardsCode.Text = getV.ForeignStandardsCode;
                        this.txtForeignStandardsName.Text = getV.ForeignStandardsName;
                        this.txtAbstract.Text = getV.Abstract;
                        if (!string.IsNullOrEmpty(getV.CompileMan))
                        {
                            // Shows the compiler's user name, found by user id, instead of the
                            // stored id.
                            this.txtCompileManName.Text = Sys_UserService.GetUserNameByUserId(getV.CompileMan);
                        }
                        if (getV.CompileDate != null)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", getV.CompileDate);
                        }
                        this.txtRemark.Text = getV.Remarks;
                    }
                }
            }
        }
        #endregion

        private string ForeignStandardsId
        {
            get
            {
                return (string)ViewState["ForeignStandardsId"];
            }
            set
            {
                ViewState["ForeignStandardsId"] = value;
            }
        }

        #region 附件上传
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // With no id the button does nothing.
            if (!string.IsNullOrEmpty(ForeignStandardsId))
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/ForeignStandards&menuId={1}&edit=0", this.ForeignStandardsId, "49F3E237-B051-41A3-8842-7309F11E4BF8")));
            }
        }
        #endregion
    }
}
