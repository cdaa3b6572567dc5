/*
 * Adds or edits one domestic standard in a dialog opened from the list page. On first load it
 * fills the compiler dropdown with all users. It then either loads the record named by the request
 * id, or sets the compiler to the current user and the date to today. Saving checks the save
 * permission, rejects duplicate codes and names, then inserts or updates depending on whether an
 * id is held in ViewState. The attachment button may save first so a new record has an id, and
 * that stored id makes later saves update instead of insert.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class DomesticStandardsEdit : PageBase
    {
        #region 主键Id
        /// <summary>
        /// 主键Id
        /// </summary>
        private string DomesticStandardsId
        {
            // The id is null for a new record until the first save assigns a generated one. From
            // then on, its value decides between update and insert.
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
                // The dropdown shows UserName but submits UserId, which is the value stored in
                // CompileMan.
                this.drpCompileMan.DataTextField = "UserName";
                this.drpCompileMan.DataValueField = "UserId";
                this.drpCompileMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpCompileMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpCompileMan,Resources.Lan.PleaseSelect);
                this.DomesticStandardsId = Request.Params["DomesticStandardsId"];
                if (!string.IsNullOrEmpty(this.DomesticStandardsId))
                {
                    Model.FileControl_DomesticStandards domesticStandards = BLL.FileControl_DomesticStandardsService.GetDomesticStandardsById(this.DomesticStandardsId);
                    if (domesticStandards!= null)
                    {
                        this.txtDomesticStandardsCode.Text = domesticStandards.DomesticStandardsCode;
                        this.txtDomesticStandardsName.Text = domesticStandards.DomesticStandardsName;
                        this.txtAbstract.Text = domesticStandards.Abstract;

                        // An empty CompileMan leaves the dropdown on its default entry.
                        if (!string.IsNullOrEmpty(domesticStandards.CompileMan))
                        {
                            this.drpCompileMan.SelectedValue = domesticStandards.CompileMan;
                        }
                        if (domesticStandards.CompileDate != null)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", domesticStandards.CompileDate);
                        }
                        this.txtRemark.Text = domesticStandards.Remarks;
                    }
                }
                else
                {
                    // A new record gets the current user as compiler and the current date,
                    // formatted as year-month-day.
                    this.drpCompileMan.SelectedValue = CurrUser.UserId;
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the save button permission on this page's menu id. Passing state "1"
            // makes SaveData show a notice and close the dialog when it is done.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", "保存"))
            {
                SaveData("1");
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 保存方法
        /// </summary>
        /// <param name="state">1：保存</param>
        private void SaveData(string state)
        {
            // This looks for another record whose code equals the trimmed input, leaving out the
            // record whose id is held in ViewState. If one is found, the save stops with a warning
            // before anything is written.
            Model.FileControl_DomesticStandards checkDomesticStandards = Funs.DB.FileControl_DomesticStandards.FirstOrDefault(x => x.DomesticStandardsCode == this.txtDomesticStandardsCode.Text.Trim() && (x.DomesticStandardsId.ToString() != this.DomesticStandardsId || (this.DomesticStandardsId == null && x.DomesticStandardsId != null)));
            if (checkDomesticStandards != null)
            {
                Alert.ShowInTop(Resources.Lan.DomesticStandardsCodeExists, MessageBoxIcon.Warning);
                return;
            }
            // The same check for names runs only after the code check has passed, so each click
            // shows at most one duplicate warning.
            Model.FileControl_DomesticStandards checkName = Funs.DB.FileControl_DomesticStandards.FirstOrDefault(x => x.DomesticStandardsName == this.txtDomesticStandardsName.Text.Trim() && (x.DomesticStandardsId.ToString() != this.DomesticStandardsId || (this.DomesticStandardsId == null && x.DomesticStandardsId != null)));
            if (checkName != null)
            {
               Alert.ShowInTop(Resources.Lan.DomesticStandardsNameExists, MessageBoxIcon.Warning);
                return;
            }
            // A fresh object carries the form values for both insert and update. Its id is filled
            // in below once the path is known.
            Model.FileControl_DomesticStandards newDomesticStandards = new Model.FileControl_DomesticStandards
            {
                DomesticStandardsCode = this.txtDomesticStandardsCode.Text.Trim(),
                DomesticStandardsName = this.txtDomesticStandardsName.Text.Trim(),
                Abstract = this.txtAbstract.Text.Trim()
            };
            // A dropdown value of "null" is treated as no compiler chosen, so CompileMan is left
            // unset.
            if (this.drpCompileMan.SelectedValue != "null")
            {
                newDomesticStandards.CompileMan = this.drpCompileMan.SelectedValue;
            }

            newDomesticStandards.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text.Trim());
            newDomesticStandards.Remarks = this.txtRemark.Text.Trim();
       
            // An id in ViewState means the record already exists. It was either loaded on the
            // first request or saved earlier through the attachment button.
            if (!string.IsNullOrEmpty(this.DomesticStandardsId))
            {
                newDomesticStandards.DomesticStandardsId = this.DomesticStandardsId;
                BLL.FileControl_DomesticStandardsService.UpdateDomesticStandards(newDomesticStandards);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", "修改", newDomesticStandards.DomesticStandardsId);
            }
            else
            {
                // The generated id is stored in ViewState before the insert, so a later save on
                // this same page takes the update branch instead of adding a second record.
                this.DomesticStandardsId = SQLHelper.GetNewID(typeof(Model.FileControl_DomesticStandards));
                newDomesticStandards.DomesticStandardsId = this.DomesticStandardsId;
                BLL.FileControl_DomesticStandardsService.AddDomesticStandards(newDomesticStandards);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", "增加", newDomesticStandards.DomesticStandardsId);
            }
            // Only state "1", from the save button, shows the notice and hides the dialog with a
            // postback. That postback lets the list page's close handler rebind its grid. The
            // attachment path passes "0", so the dialog stays open.
            if (state == "1")
            {
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // Attachments need a record id, so an unsaved new record is saved first. This path
            // uses the same save permission check as the save button.
            if (string.IsNullOrEmpty(DomesticStandardsId))
            {
                if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", "保存"))
                {
                    SaveData("0");
                }
                else
                {
                    Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                }
            }
            // This is checked again after the optional save. If the save was refused for lack of
            // permission or stopped by a duplicate code or name, the id is still empty and the
            // uploader does not open.
            if (!string.IsNullOrEmpty(DomesticStandardsId))
            {
                // This page passes edit=1 to the uploader, while the view pages pass edit=0.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/DomesticStandards&menuId={1}&edit=1", DomesticStandardsId, "44141764-C129-4E0B-A548-BB30748FB28A")));
            }
        }
        #endregion
    }
}
