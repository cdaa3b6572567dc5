/*
 * Creates or edits one signed-contract file entry under a CT sales contract and opens an upload
 * window for its attachment. The entry's id is held in the hidden field hdId. On load it comes
 * from an existing record named by the fileId query parameter. For a new entry, btnAttach_Click
 * can mint the id before any save so that uploaded files are keyed to it. btnSave_Click reuses
 * that id, or generates one, and copies AttachUrl from the first AttachFile row whose ToKeyId
 * equals it. So uploading before saving links the attachment in the same save. After saving, a log
 * entry is written and the window hides with a postback.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class CTSalesSignedContracts : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the popup on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpFileType.DataTextField = "Text";
                this.drpFileType.DataValueField = "Value";
                this.drpFileType.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType);

                BLL.Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account "gly" may pick another uploader; for everyone else the list is
                // fixed to their own user id and disabled.
                if (CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }

                // A fileId parameter means an existing entry is edited; without it, a new entry is
                // prepared under the CTSalesContractsId parameter.
                string signedContractsId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(signedContractsId))
                {
                    var signed = BLL.CTSalesSignedContractsService.GetCTSalesSignedContractsById(signedContractsId);
                    if (signed != null)
                    {
                        // Keeping the entry id in hdId lets the attach and save handlers on later
                        // postbacks use the same key.
                        this.hdId.Text = signed.FileId;
                        if (!string.IsNullOrEmpty(signed.CTSalesContractsId))
                        {
                            // The parent contract's number is shown in txtFO for display only;
                            // save takes the parent id from the query string, not from this box.
                            var pjtItem = BLL.CTSalesContractsService.GetCTSalesContractsById(signed.CTSalesContractsId);
                            if (pjtItem != null)
                            {
                                this.txtFO.Text = pjtItem.ContractNumber;
                            }
                        }
                        this.txtFileName.Text = signed.FileName;
                        if (!string.IsNullOrEmpty(signed.FileType))
                        {
                            this.drpFileType.SelectedValue = signed.FileType;
                        }
                        // The file type code is a separate free-text box and is not derived from
                        // the selected file type.
                        this.txtFileTypeCode.Text = signed.FileTypeCode;

                        if (!string.IsNullOrEmpty(signed.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = signed.UploadMan;
                        }
                        // A null upload date leaves the picker empty.
                        this.txtUploadDate.Text = signed.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", signed.UploadDate) : "";
                        this.txtRemark.Text = signed.Remark;
                    }
                }
                else
                {
                    string CTSalesContractsId = Request.Params["CTSalesContractsId"];
                    if (!string.IsNullOrEmpty(CTSalesContractsId))
                    {
                        var pjtItem = BLL.CTSalesContractsService.GetCTSalesContractsById(CTSalesContractsId);
                        if (pjtItem != null)
                        {
                            this.txtFO.Text = pjtItem.ContractNumber;
                        }
                    }
                    // A new entry defaults to the current user as uploader, including for "gly",
                    // who can still change it because the list stays enabled.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    // A new entry's upload date defaults to today, formatted as year-month-day.
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);//当前日期
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string CTSalesContractsId = Request.Params["CTSalesContractsId"];
            string signedContractsId = Request.Params["fileId"];
            Model.EMC_CTSalesSignedContracts newSignedContracts = new Model.EMC_CTSalesSignedContracts();
            newSignedContracts.CTSalesContractsId = CTSalesContractsId;
            newSignedContracts.FileName = this.txtFileName.Text.Trim();
            // The literal "null" means nothing was chosen, and FileType is then left unset.
            if (this.drpFileType.SelectedValue != "null")
            {
                newSignedContracts.FileType = this.drpFileType.SelectedValue.Trim();
            }
            newSignedContracts.FileTypeCode = this.txtFileTypeCode.Text.Trim();

            // Same rule for the uploader; an unset UploadMan is saved as such.
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newSignedContracts.UploadMan = this.drpUploadMan.SelectedValue;
            }
            newSignedContracts.UploadDate = BLL.Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newSignedContracts.Remark = this.txtRemark.Text.Trim();

            if (!string.IsNullOrEmpty(signedContractsId))
            {
                newSignedContracts.FileId = signedContractsId;
                // The attachment is looked up by the entry id; when several rows match, the first
                // one returned supplies AttachUrl, and with none AttachUrl stays unset.
                var q = from x in BLL.Funs.DB.AttachFile where x.ToKeyId == signedContractsId select x;
                if (q.Count() > 0)
                {
                    newSignedContracts.AttachUrl = q.First().AttachUrl;
                }

                BLL.CTSalesSignedContractsService.UpdateCTSalesSignedContracts(newSignedContracts);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify Signed Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // For a new entry, hdId may already hold an id minted by btnAttach_Click; reusing
                // it keeps files uploaded before this save tied to the record.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newSignedContracts.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newSignedContracts.FileId = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesSignedContracts));
                    // Written back so hdId and the saved record agree.
                    this.hdId.Text = newSignedContracts.FileId;
                }
                // Same attachment lookup as the edit path, keyed on whichever id was chosen above.
                var q = from x in BLL.Funs.DB.AttachFile where x.ToKeyId == newSignedContracts.FileId select x;
                if (q.Count() > 0)
                {
                    newSignedContracts.AttachUrl = q.First().AttachUrl;
                }

                BLL.CTSalesSignedContractsService.AddCTSalesSignedContracts(newSignedContracts);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add Signed Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 附件上传
        /// <summary>
        /// 附件上传按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // Mints the entry id before the record exists, so the uploader has a key;
            // btnSave_Click later finds it in hdId and inserts under it.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesSignedContracts));
            }
            // Opens the uploader in edit mode with the entry id as toKeyId, a fixed storage folder
            // for signed contracts and the same menu id string that CTSalesContractsEdit uses for
            // its permission checks.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/SignedContracts&menuId={1}", this.hdId.Text, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")));
        }
        #endregion
    }
}
