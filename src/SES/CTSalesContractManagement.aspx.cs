/*
 * Adds or edits one file record belonging to a sales contract. Page_Load fills the form from a
 * fileId query parameter, or sets it up for a new file under CTSalesContractsId with the current
 * user and today's date. hdId carries the record key across postbacks. btnAttach_Click creates
 * that key before opening the uploader, so uploaded attachments are stored under the same key that
 * btnSave_Click later uses as FileId. On save, the URL of the first attachment found for that key
 * is copied onto the record.
 */
using BLL;
using System;
using System.Linq;
namespace FineUIPro.Web.SES
{
    public partial class CTSalesContractManagement : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                FileTypeService.InitFileTypeDropDownList(this.drpFileType, true);
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the "gly" account may pick another uploader. Everyone else is fixed to
                // themselves.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var file = CTSalesContractManagementService.GetCTSalesContractManagementById(fileId);
                    if (file != null)
                    {
                        // Putting the existing key into hdId lets btnAttach_Click attach files to
                        // this record instead of generating a new key.
                        this.hdId.Text = file.FileId;
                        if (!string.IsNullOrEmpty(file.CTSalesContractsId))
                        {
                            var contract = CTSalesContractsService.GetCTSalesContractsById(file.CTSalesContractsId);
                            if (contract != null)
                            {
                                this.txtFO.Text = contract.ContractNumber;
                            }
                        }
                        this.txtFileName.Text = file.FileName;
                        if (!string.IsNullOrEmpty(file.FileTypeId))
                        {
                            this.drpFileType.SelectedValue = file.FileTypeId;
                        }
                        this.txtFileTypeCode.Text = file.FileTypeCode;
                        if (!string.IsNullOrEmpty(file.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = file.UploadMan;
                        }
                        this.txtUploadDate.Text = file.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", file.UploadDate) : "";
                        this.txtRemark.Text = file.Remark;
                    }
                }
                else
                {
                    // New file: the contract number is shown from the query parameter, and the
                    // uploader and upload date default to the current user and today.
                    string CTSalesContractsId = Request.Params["CTSalesContractsId"];
                    if (!string.IsNullOrEmpty(CTSalesContractsId))
                    {
                        var contract = CTSalesContractsService.GetCTSalesContractsById(CTSalesContractsId);
                        if (contract != null)
                        {
                            this.txtFO.Text = contract.ContractNumber;
                        }
                    }
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
            }
        }
        #endregion

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The contract link is read from the query string on both paths and written onto the
            // entity.
            string CTSalesContractsId = Request.Params["CTSalesContractsId"];
            string fileId = Request.Params["fileId"];
            var newContract = new Model.EMC_CTSalesContractManagement
            {
                CTSalesContractsId = CTSalesContractsId,
                FileName = this.txtFileName.Text.Trim(),
            };
            if (this.drpFileType.SelectedValue != Const._Null)
            {
                newContract.FileTypeId = this.drpFileType.SelectedValue;
            }
            newContract.FileTypeCode = this.txtFileTypeCode.Text.Trim();
            if (this.drpUploadMan.SelectedValue != Const._Null)
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            newContract.UploadDate =Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newContract.Remark = this.txtRemark.Text.Trim();
            // A fileId in the query string means an update of that record.
            if (!string.IsNullOrEmpty(fileId))
            {
                newContract.FileId = fileId;
                // Only the first attachment found for the key supplies AttachUrl. With none,
                // AttachUrl stays unset.
                var getAtt = from x in Funs.DB.AttachFile where x.ToKeyId == fileId select x;
                if (getAtt.Count() > 0)
                {
                    newContract.AttachUrl = getAtt.First().AttachUrl;
                }
                CTSalesContractManagementService.UpdateCTSalesContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            else
            {
                // If the user uploaded before saving, hdId already holds the key the attachments
                // were stored under, so it is reused. Otherwise a new key is generated and kept in
                // hdId.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesContractManagement));
                    this.hdId.Text = newContract.FileId;
                }
                var getAtt = from x in Funs.DB.AttachFile where x.ToKeyId == newContract.FileId select x;
                if (getAtt.Count() > 0)
                {
                    newContract.AttachUrl = getAtt.First().AttachUrl;
                }
                CTSalesContractManagementService.AddCTSalesContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        protected void btnAttach_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                // Creates the key before any upload, so the uploader's toKeyId matches the FileId
                // the save later writes.
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesContractManagement));
            }
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/ContractManagement&menuId={1}", this.hdId.Text, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")));
        }
    }
}
