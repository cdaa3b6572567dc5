/*
 * Runs the popup form that adds or edits one company standard record. On first load the record id
 * comes from the query string and is kept in ViewState through CompanyStandardsId. An empty id
 * means add and a non-empty one means update. SaveData rejects a code or name already used by
 * another record, builds the model from the form, then inserts or updates and logs it, storing the
 * new id after an insert. The attach button can run SaveData without closing the popup, so a new
 * record gets an id before the uploader opens and a later Save updates that same record.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class CompanyStandardsEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        private string CompanyStandardsId
        {
            // The id is kept in ViewState so it survives this popup's postbacks; it stays null
            // until it is set from the query string or by the insert branch of SaveData.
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
            // Only the first request binds and fills the form; postbacks would otherwise overwrite
            // what the user has typed.
            if (!IsPostBack)
            {
                // The close button hides the popup on the client without a postback, so nothing is
                // saved and the list page is not refreshed.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpCompileMan.DataTextField = "UserName";
                this.drpCompileMan.DataValueField = "UserId";
                // Every user from GetUserList is offered, with UserId as the value so it can match
                // the stored CompileMan.
                this.drpCompileMan.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpCompileMan.DataBind();
                // The please-select entry is added after the bind; SaveData treats a selected
                // value of "null" as no compiler chosen.
                Funs.FineUIPleaseSelect(this.drpCompileMan, Resources.Lan.PleaseSelect);
                ///根据ID判断是增加还是修改
                this.CompanyStandardsId = Request.Params["CompanyStandardsId"];
                // A non-empty id from the query string means edit; anything else means a new
                // record.
                if (!string.IsNullOrEmpty(CompanyStandardsId))
                {
                    ///进入修改页面
                    var companyStandards = BLL.FileControl_CompanyStandardsService.GetCompanyStandardsById(CompanyStandardsId);
                    // If no record has this id, the form stays blank but the id is still kept, so
                    // a save then takes the update branch.
                    if (companyStandards != null)
                    {
                        this.txtCompanyStandardsCode.Text = companyStandards.CompanyStandardsCode;
                        this.txtCompanyStandardsName.Text = companyStandards.CompanyStandardsName;
                        this.txtAbstract.Text = companyStandards.Abstract;
                        if (!string.IsNullOrEmpty(companyStandards.CompileMan))
                        {
                            // The compiler is set only when stored, so a record without one keeps
                            // the placeholder selected.
                            this.drpCompileMan.SelectedValue = companyStandards.CompileMan;
                        }
                        if (companyStandards.CompileDate != null)
                        {
                            // The date is shown as year-month-day, the same text form that is read
                            // back on save.
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", companyStandards.CompileDate);
                        }
                        this.txtRemark.Text = companyStandards.Remarks;                      
                    }
                }
                else
                {
                    // New records default to the current user as compiler and today's date.
                    this.drpCompileMan.SelectedValue = this.CurrUser.UserId;
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save right is checked before any write, using the same menu id as the list page.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3", "保存"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // "1" makes SaveData show a success notice and close the popup after saving.
            SaveData("1");
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        ///  <param name="state">保存状态1为关闭，0为不关闭</param>
        private void SaveData(string state)
        {
            // This checks for a duplicate code. When editing, the record's own row is excluded by
            // its id. When adding, the id is null and the second clause lets any existing row with
            // the same trimmed code count as a duplicate.
            var q = BLL.Funs.DB.FileControl_CompanyStandards.FirstOrDefault(x => x.CompanyStandardsCode == this.txtCompanyStandardsCode.Text.Trim() && ( x.CompanyStandardsId.ToString() != CompanyStandardsId || (CompanyStandardsId == null && x.CompanyStandardsId != null)));
            // A duplicate stops the save with a warning and leaves the id unchanged, which
            // btnAttachUrl_Click uses to tell that nothing was saved.
            if (q != null)
            {
                Alert.ShowInTop(Resources.Lan.CompanyStandardsCodeExists, MessageBoxIcon.Warning);
                return;
            }
            // The name gets the same uniqueness rule, checked only after the code passes.
            var q1 = BLL.Funs.DB.FileControl_CompanyStandards.FirstOrDefault(x => x.CompanyStandardsName == this.txtCompanyStandardsName.Text.Trim() && (x.CompanyStandardsId.ToString() != CompanyStandardsId || (CompanyStandardsId == null && x.CompanyStandardsId != null)));
            if (q1 != null)
            {
                Alert.ShowInTop(Resources.Lan.CompanyStandardsNameExists, MessageBoxIcon.Warning);
                return;
            }
            // A fresh model is filled from the form, with the text fields trimmed, and handed to
            // the service for either insert or update.
            Model.FileControl_CompanyStandards newCompanyStandards = new Model.FileControl_CompanyStandards
            {
                CompanyStandardsCode = this.txtCompanyStandardsCode.Text.Trim(),
                CompanyStandardsName = this.txtCompanyStandardsName.Text.Trim(),
                Abstract = this.txtAbstract.Text.Trim()
            };
            // The placeholder value "null" leaves CompileMan unset on the model.
            if (this.drpCompileMan.SelectedValue != "null")
            {
                newCompanyStandards.CompileMan = this.drpCompileMan.SelectedValue;
            }
            newCompanyStandards.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text.Trim());
            newCompanyStandards.Remarks = this.txtRemark.Text.Trim();           
            // A non-empty id means the popup was opened for an existing record or has already
            // inserted one.
            if (!string.IsNullOrEmpty(CompanyStandardsId))
            {
                newCompanyStandards.CompanyStandardsId = CompanyStandardsId;
                BLL.FileControl_CompanyStandardsService.UpdateCompanyStandards(newCompanyStandards);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3", "修改", newCompanyStandards.CompanyStandardsId);
            }
            else
            {
                // The new id is written to ViewState before the insert, so later clicks in this
                // popup update this record instead of adding another.
                CompanyStandardsId = SQLHelper.GetNewID(typeof(Model.FileControl_CompanyStandards));
                newCompanyStandards.CompanyStandardsId = CompanyStandardsId;
                BLL.FileControl_CompanyStandardsService.AddCompanyStandards(newCompanyStandards);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3", "增加", newCompanyStandards.CompanyStandardsId);
            }
            // With "0", which comes from the attach button, the popup stays open and no notice is
            // shown.
            if (state == "1")
            {
                ShowNotify(Resources.Lan.SaveSuccessfully,MessageBoxIcon.Success);
                // This closes the popup with a postback to the opener, whose Window1_Close rebinds
                // the list.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion

        #region 上传附件
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // A new record is saved first, under the save button's right, so the uploader has an
            // id to attach files to. If that save is refused as a duplicate, the id stays empty
            // and the uploader is not opened.
            if (string.IsNullOrEmpty(CompanyStandardsId))
            {
                // Saving from here needs the same save right as the Save button.
                if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3", "保存"))
                {
                    Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                    return;
                }
                // "0" saves without closing the popup, so the uploader can open from it.
                SaveData("0");
                // If the id is still empty, SaveData stopped on a duplicate code or name and has
                // already shown its warning.
                if (string.IsNullOrEmpty(CompanyStandardsId))
                {
                    return;
                }
            }
            // Opens the uploader with the record id as toKeyId, this module's upload folder and
            // edit=1, so files can be added to the record.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("~/AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/FileControl/CompanyStandards&menuId={1}&edit=1", CompanyStandardsId, "6C2AB5BD-7285-4EA7-B3C3-94746E9FFDB3")));
        }
        #endregion
    }
}
