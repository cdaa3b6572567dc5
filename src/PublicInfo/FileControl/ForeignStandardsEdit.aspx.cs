/*
 * Edit pop-up for a foreign-standard record. On first load it fills the compiler dropdown with
 * users. If the request carries a ForeignStandardsId it loads that record; otherwise it defaults
 * the compiler to the current user and the date to today. The id is kept in view state so that
 * later postbacks know whether to update or insert. SaveData rejects a duplicate code or name,
 * then updates or inserts and logs. The attach button first saves a new record so the uploader has
 * a key for the files.
 */
using BLL;
using System;
using System.Linq;
using Resources;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class ForeignStandardsEdit : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the pop-up in the browser without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpCompileMan.DataTextField = "UserName";
                this.drpCompileMan.DataValueField = "UserId";
                this.drpCompileMan.DataSource = Sys_UserService.GetUserList();
                this.drpCompileMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpCompileMan, Lan.PleaseSelect);
                // Keeping the id in view state lets SaveData switch from insert to update after
                // the first save of a new record.
                this.ForeignStandardsId = Request.Params["ForeignStandardsId"];
                if (!string.IsNullOrEmpty(this.ForeignStandardsId))
                {
                    var getV = BLL.FileControl_ForeignStandardsService.GetForeignStandardsById(this.ForeignStandardsId);
                    // If no record matches, the fields stay empty but the id stays set, so a later
                    // save takes the update path.
                    if (getV != null)
                    {
                        this.txtForeignStandardsCode.Text = getV.ForeignStandardsCode;
                        this.txtForeignStandardsName.Text = getV.ForeignStandardsName;
                        this.txtAbstract.Text = getV.Abstract;
                        if (!string.IsNullOrEmpty(getV.CompileMan))
                        {
                            this.drpCompileMan.SelectedValue = getV.CompileMan;
                        }
                        if (getV.CompileDate != null)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", getV.CompileDate);
                        }
                        this.txtRemark.Text = getV.Remarks;       
                    }
                }
                else
                {
                    this.drpCompileMan.SelectedValue = this.CurrUser.UserId;
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        /// <summary>
        /// Backed by view state; null until a record is loaded or the first insert assigns an id.
        /// </summary>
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
        

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the "保存" permission; passing "1" makes SaveData show a notice and close
            // the window.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", "保存"))
            {
                SaveData("1");
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }            
        }

        /// <summary>
        /// A state of "1" notifies and then closes with a postback to the opener. A state of "0"
        /// saves silently; the attach button uses it before opening the uploader.
        /// </summary>
        private void SaveData(string state)
        {
            // Looks for another record with the same trimmed code; when editing, the record itself
            // is excluded by the id comparison. A match stops the save before anything is written.
            Model.FileControl_ForeignStandards getForeignStandardsCode = Funs.DB.FileControl_ForeignStandards.FirstOrDefault(x => x.ForeignStandardsCode == this.txtForeignStandardsCode.Text.Trim() && (x.ForeignStandardsId.ToString() != this.ForeignStandardsId || (this.ForeignStandardsId == null && x.ForeignStandardsId != null)));
            if (getForeignStandardsCode != null)
            {
                Alert.ShowInTop(Resources.Lan.DomesticStandardsCodeExists, MessageBoxIcon.Warning);
                return;
            }
            Model.FileControl_ForeignStandards getForeignStandardsName = Funs.DB.FileControl_ForeignStandards.FirstOrDefault(x => x.ForeignStandardsName == this.txtForeignStandardsName.Text.Trim() && (x.ForeignStandardsId.ToString() != this.ForeignStandardsId || (this.ForeignStandardsId == null && x.ForeignStandardsId != null)));
            // Does the same check for the name, so either kind of duplicate returns before any
            // write.
            if (getForeignStandardsName != null)
            {
                Alert.ShowInTop(Resources.Lan.DomesticStandardsNameExists, MessageBoxIcon.Warning);
                return;
            }

            Model.FileControl_ForeignStandards newForeignStandardsId = new Model.FileControl_ForeignStandards
            {
                ForeignStandardsCode = this.txtForeignStandardsCode.Text.Trim(),
                ForeignStandardsName = this.txtForeignStandardsName.Text.Trim(),
                Abstract = this.txtAbstract.Text.Trim(),
            };
            // The please-select entry has the value "null", which leaves CompileMan unset.
            if (this.drpCompileMan.SelectedValue!="null")
            {
                newForeignStandardsId.CompileMan = this.drpCompileMan.SelectedValue;
            }
            newForeignStandardsId.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text.Trim());
            newForeignStandardsId.Remarks = this.txtRemark.Text.Trim();
            // A non-empty id updates the existing record. Otherwise a new id is generated and put
            // in view state before the insert, so saving again updates it rather than inserting a
            // second copy.
            if (!string.IsNullOrEmpty(this.ForeignStandardsId))
            {
                newForeignStandardsId.ForeignStandardsId = this.ForeignStandardsId;
                BLL.FileControl_ForeignStandardsService.UpdateForeignStandards(newForeignStandardsId);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", "修改", newForeignStandardsId.ForeignStandardsId);
            }
            else
            {
                this.ForeignStandardsId = SQLHelper.GetNewID(typeof(Model.FileControl_ForeignStandards));
                newForeignStandardsId.ForeignStandardsId = this.ForeignStandardsId;
                BLL.FileControl_ForeignStandardsService.AddForeignStandards(newForeignStandardsId);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", "增加", newForeignStandardsId.ForeignStandardsId);
            }
            if (state == "1")
            {
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }

        }
        #endregion

        #region 附件上传
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // A record not yet saved needs the save permission and is saved silently before its
            // files can be attached.
            if (string.IsNullOrEmpty(ForeignStandardsId))
            {
                if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", "保存"))
                {
                    Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                    return;
                }
                SaveData("0");
                // If SaveData returned early on a duplicate, the id is still empty and the
                // uploader is not opened.
                if (string.IsNullOrEmpty(ForeignStandardsId))
                {
                    return;
                }
            }
            // edit=1 opens the uploader in editable mode, keyed by the record id under the
            // ForeignStandards upload path.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/ForeignStandards&menuId={1}&edit=1", this.ForeignStandardsId, "49F3E237-B051-41A3-8842-7309F11E4BF8")));
        }
        #endregion
    }
}
