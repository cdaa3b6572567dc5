/*
 * Edits one standard template record in a popup window. On first load it fills the type and
 * uploader lists, and when a templateId query value is given it also fills the stored fields.
 * Saving either updates that record or inserts a new one. The hidden field hdId carries the record
 * id across postbacks. That lets the attachment button create an id before the record exists, the
 * uploader store files under it, and the insert then reuse that id and copy the first matching
 * attachment's URL into AttachUrl.
 */
using BLL;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class StandardTemplateEdit : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                BLL.Sys_UserService.InitUserDropDownList(drpUploadMan, true);
                this.drpTemplateType.DataTextField = "ConstText";
                this.drpTemplateType.DataValueField = "ConstValue";
                this.drpTemplateType.DataSource = BLL.ConstValue.drpConstItemList("StandardTemplate");
                this.drpTemplateType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTemplateType);

                // Only the account "gly" may choose another uploader; every other user is fixed to
                // their own id and the list is disabled.
                if (CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                string standardTemplateId = Request.Params["templateId"];
                if (!string.IsNullOrEmpty(standardTemplateId))
                {
                    // If no record matches the id the form stays blank, but a later save still
                    // takes the update path, because btnSave_Click decides by the same query
                    // value.
                    Model.StandardTemplate temp = StandardTemplateService.GetStandardTemplateById(standardTemplateId);
                    if (temp != null)
                    {
                        this.txtTemplateCode.Text = temp.TemplateCode;
                        if (!string.IsNullOrEmpty(temp.TemplateName))
                        {
                            // The template type value is stored in TemplateName, so it is selected
                            // directly as the list value.
                            this.drpTemplateType.SelectedValue = temp.TemplateName;
                        }

                        if (!string.IsNullOrEmpty(temp.UploadMan))
                        {
                            // A stored uploader overrides the current-user default set above, even
                            // when the list is disabled for users other than "gly".
                            this.drpUploadMan.SelectedValue = temp.UploadMan;
                        }
                        this.txtUploadDate.Text = temp.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", temp.UploadDate) : "";
                        this.txtRemark.Text = temp.Remark;
                        // Keeps the existing id in hdId so the attachment window files uploads
                        // under this record.
                        this.hdId.Text = standardTemplateId;
                    }
                }
                else
                {
                    this.drpUploadMan.SelectedValue = CurrUser.UserId;
                  
                    // New records default to today, in the same yyyy-MM-dd text form used when an
                    // existing date is shown.
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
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
            // The query value, not hdId, decides between update and insert, because on a new
            // record hdId may already hold an id made by the attachment button.
            string standardTemplateId = Request.Params["templateId"];

            Model.StandardTemplate temp = new Model.StandardTemplate();
            // The string "null" is treated as no type chosen, and saving stops here without
            // touching the database.
            if (this.drpTemplateType.SelectedValue == "null")
            {
                ShowNotify("Template Type cannot be empty!", MessageBoxIcon.Warning);
                return;
            }
            else
            {
                temp.TemplateName = this.drpTemplateType.SelectedValue;
            }
            temp.TemplateCode = this.txtTemplateCode.Text.Trim();
            // With no uploader chosen, UploadMan is left null instead of storing the text "null".
            if (this.drpUploadMan.SelectedValue != "null")
            {
                temp.UploadMan = this.drpUploadMan.SelectedValue;
            }
            temp.UploadDate = Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            temp.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(standardTemplateId))
            {
                temp.TemplateId = standardTemplateId;
                // AttachUrl takes the URL of the first attachment keyed to this id; with no
                // attachment it stays null on the object passed to the update.
                var getAttachFile = Funs.DB.AttachFile.Where(x => x.ToKeyId == standardTemplateId);
                if (getAttachFile.Count() > 0)
                {
                    temp.AttachUrl = getAttachFile.First().AttachUrl;
                }
                StandardTemplateService.UpdateStandardTemplate(temp);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify Standard Template!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // Reuses an id made earlier by btnAttach_Click, so files already uploaded under
                // that id belong to the new record; otherwise a fresh id is made and kept in hdId.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    temp.TemplateId = this.hdId.Text.Trim();
                }
                else
                {
                    temp.TemplateId = SQLHelper.GetNewID(typeof(Model.StandardTemplate));
                    this.hdId.Text = temp.TemplateId;
                }

                var getAttachFile = Funs.DB.AttachFile.Where(x => x.ToKeyId == temp.TemplateId );
                if (getAttachFile.Count() > 0)
                {
                    temp.AttachUrl = getAttachFile.First().AttachUrl;
                }
                StandardTemplateService.AddStandardTemplate(temp);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add Standard Template!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides the popup with a postback after either path has saved.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 上传附件
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // Creates the record id ahead of the first save so uploads have a key, and
            // btnSave_Click's insert then picks it up from hdId.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.StandardTemplate));
            }
            // Opens the uploader in edit mode with hdId as toKeyId and a fixed menu id;
            // btnSave_Click later looks up AttachFile rows by this same ToKeyId.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/StandardTemplate&menuId={1}", this.hdId.Text, "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")));
        }
        #endregion
    }
}
