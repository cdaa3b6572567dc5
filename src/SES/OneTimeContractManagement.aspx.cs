/*
 * Code-behind for a dialog page that creates or edits a document record tied to a one-time
 * contract. Page_Load fills the dropdowns and, when a fileId query parameter is present, loads the
 * existing record into the form; otherwise it shows the contract's item number and defaults the
 * uploader and date. The hidden field hdId carries the record key across postbacks:
 * btnAttach_Click creates the key before opening the upload window, and btnSave_Click reuses it,
 * so saved records line up with files already uploaded. Saving copies an attachment URL found for
 * that key, then closes the dialog and posts back to the parent.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class OneTimeContractManagement : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // 页面中的关闭按钮，关闭当前的模态对话框页面
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                FileTypeService.InitFileTypeDropDownList(drpFileType, true);
                Sys_UserService.InitUserDropDownList(drpUploadMan, true);
                // Only the "gly" account may choose any uploader; every other user is fixed to
                // their own id and cannot change it.
                if (CurrUser.Account == "gly")
                {
                    drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }

                // A non-empty fileId means edit mode: the form is filled from the stored record
                // and hdId takes its key.
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var contractManagement = OneTimeContractManagementService.GetOneTimeContractManagementById(fileId);
                    if (contractManagement != null)
                    {
                        this.hdId.Text = contractManagement.FileId;
                        if (!string.IsNullOrEmpty(contractManagement.OneTimeContractsId))
                        {
                            var contracts = OneTimeContractsService.GetOneTimeContractsById(contractManagement.OneTimeContractsId);
                            if (contracts != null)
                            {
                                this.txtFO.Text = contracts.ItemNumber;
                            }
                        }

                        this.txtFileName.Text = contractManagement.FileName;
                        if (!string.IsNullOrEmpty(contractManagement.FileTypeId))
                        {
                            this.drpFileType.SelectedValue = contractManagement.FileTypeId;
                        }
                        this.txtFileTypeCode.Text = contractManagement.FileTypeCode;

                        if (!string.IsNullOrEmpty(contractManagement.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = contractManagement.UploadMan;
                        }
                        // UploadDate is nullable; a stored value is shown as yyyy-MM-dd and a null
                        // leaves the field empty.
                        this.txtUploadDate.Text = contractManagement.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", contractManagement.UploadDate) : "";
                        this.txtRemark.Text = contractManagement.Remark;
                    }
                }
                else
                {
                    // Without fileId the page is in create mode, so only the parent contract's
                    // item number is shown.
                    string oneTimeContractsId = Request.Params["oneTimeContractsId"];
                    if (!string.IsNullOrEmpty(oneTimeContractsId))
                    {
                        var contracts = OneTimeContractsService.GetOneTimeContractsById(oneTimeContractsId);
                        if (contracts != null)
                        {
                            this.txtFO.Text = contracts.ItemNumber;
                        }
                    }
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}",DateTime.Now);
                }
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
            // Both ids are read again from the query string on save, so the branch chosen here
            // matches the mode Page_Load used.
            string oneTimeContractsId = Request.Params["oneTimeContractsId"];
            string fileId = Request.Params["fileId"];
            Model.EMC_OneTimeContractManagement newContract = new Model.EMC_OneTimeContractManagement();
            newContract.OneTimeContractsId = oneTimeContractsId;
            newContract.FileName = this.txtFileName.Text.Trim();
            // A selected value of "null" counts as no selection, and FileTypeId is left unset
            // instead of storing that text.
            if (this.drpFileType.SelectedValue != "null")
            {
                newContract.FileTypeId = this.drpFileType.SelectedValue;
            }
            newContract.FileTypeCode = this.txtFileTypeCode.Text.Trim();
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            newContract.UploadDate = Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(fileId))
            {
                newContract.FileId = fileId;
                // The attachment URL is copied from the first AttachFile row whose ToKeyId equals
                // this record's id; if no row matches, AttachUrl stays unset.
                var res = from x in Funs.DB.AttachFile where x.ToKeyId == fileId select x;
                if (res.Count() > 0)
                {
                    newContract.AttachUrl = res.First().AttachUrl;
                }
                OneTimeContractManagementService.UpdateOneTimeContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // In create mode hdId may already hold a key that btnAttach_Click generated before
                // the upload, and reusing it keeps those files linked to the new record.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    // The newly generated key is written back to hdId so the form keeps the id of
                    // the record just added.
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.EMC_OneTimeContractManagement));
                    this.hdId.Text = newContract.FileId;
                }
                var res = from x in Funs.DB.AttachFile where x.ToKeyId == newContract.FileId select x;
                if (res.Count() > 0)
                {
                    newContract.AttachUrl = res.First().AttachUrl;
                }
                OneTimeContractManagementService.AddOneTimeContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides the dialog and triggers a postback on the opening page so it can refresh.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
        #region 附件
        /// <summary>
        /// 附件设置
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event argument</param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // A key must exist before uploading, because the upload page stores files under
            // toKeyId; generating it here lets files attach to a record that has not been saved
            // yet.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.EMC_OneTimeContractManagement));
            }
            // The upload window gets the record key as toKeyId, a fixed storage path under
            // FileUpload/SES/OneTimeContracts/ContractManagement, and a fixed menuId.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/ContractManagement&menuId={1}", this.hdId.Text, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")));
        }
        #endregion
    }
}
