/*
 * Creates or edits a contract-management record linked to an SES related-data row, inside a pop-up
 * window. Page_Load fills the dropdowns and then follows one of two paths. If a fileId query value
 * is present, it loads the existing record for editing. Otherwise it uses the id query value to
 * prefill the contractor and FO number from the SES row. btnSave_Click builds a fresh record from
 * the form and updates it when fileId is present, or adds it otherwise. The hidden hdId field
 * carries the record key between btnAttach_Click and the save, so files uploaded before the first
 * save share the new record's key.
 */
using BLL;
using FineUIPro;
using System;
using System.Linq;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataContractManage : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so postbacks keep whatever the user has
            // selected.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                FileTypeService.InitFileTypeDropDownList(this.drpFileType, true);
                BLL.DepartService.InitDropDownList(drpBycDept, true);
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);

                // Only the "gly" account may pick any uploader; every other user is fixed as the
                // uploader and cannot change it.
                if (CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }

                // A fileId value means edit mode; without one, the page treats id as the SES row a
                // new record belongs to.
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    Model.FC_ContractManagement contractManagement = BLL.ContractManagementService.GetContractManagementById(fileId);
                    if (contractManagement != null)
                    {
                        this.hdId.Text = contractManagement.FileId;
                        // FC_ID links the record back to its SES row, which supplies the read-only
                        // contractor and FO number fields.
                        if (!string.IsNullOrEmpty(contractManagement.FC_ID.ToString()))
                        {
                            var getSESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(contractManagement.FC_ID.ToString());
                            if (getSESRelatedData != null && !string.IsNullOrEmpty(getSESRelatedData.Contractor))
                            {
                                var getConstruction = BLL.ContractorService.GetContractorById(getSESRelatedData.Contractor);
                                if (getConstruction != null)
                                {
                                    string constructionName = string.Empty;
                                    // Display name rule: Contractor "ABC" with an empty
                                    // ContractorCN gives "ABC"; both set gives "ABC XYZ"; both
                                    // empty falls to the last branch and gives a single space.
                                    if (string.IsNullOrEmpty(getConstruction.Contractor) && !string.IsNullOrEmpty(getConstruction.ContractorCN))
                                    {
                                        constructionName = getConstruction.ContractorCN;
                                    }
                                    else if (string.IsNullOrEmpty(getConstruction.ContractorCN) && !string.IsNullOrEmpty(getConstruction.Contractor))
                                    {
                                        constructionName = getConstruction.Contractor;
                                    }
                                    else
                                    {
                                        constructionName = getConstruction.Contractor + " " + getConstruction.ContractorCN;
                                    }
                                    this.txtContractor.Text = constructionName;
                                }
                                this.txtFoNo.Text = getSESRelatedData.FO_NO;
                            }
                        }
                        this.txtFileName.Text = contractManagement.FileName;
                        if (!string.IsNullOrEmpty(contractManagement.FileTypeId))
                        {
                            this.drpFileType.SelectedValue = contractManagement.FileTypeId;
                        }
                        if (!string.IsNullOrEmpty(contractManagement.BycDept))
                        {
                            this.drpBycDept.SelectedValue = contractManagement.BycDept;
                        }
                        if (!string.IsNullOrEmpty(contractManagement.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = contractManagement.UploadMan;
                        }
                        // Dates are shown as yyyy-MM-dd, and left blank when the stored value is
                        // null.
                        this.txtUploadDate.Text = contractManagement.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", contractManagement.UploadDate) : "";
                        this.txtOccurDate.Text = contractManagement.OccurDate.HasValue ? string.Format("{0:yyyy-MM-dd}", contractManagement.OccurDate) : "";
                        this.txtRemark.Text = contractManagement.Remark;
                    }
                }
                else
                {
                    string id = Request.Params["id"];
                    if (!string.IsNullOrEmpty(id))
                    {
                        Model.FC_SESRelatedData sesRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                        if (sesRelatedData != null)
                        {
                            // Uses the same contractor-name rule as the edit branch above.
                            var getConstruction = BLL.ContractorService.GetContractorById(sesRelatedData.Contractor);
                            if (getConstruction != null)
                            {
                                string constructionName = string.Empty;
                                if (string.IsNullOrEmpty(getConstruction.Contractor) && !string.IsNullOrEmpty(getConstruction.ContractorCN))
                                {
                                    constructionName = getConstruction.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(getConstruction.ContractorCN) && !string.IsNullOrEmpty(getConstruction.Contractor))
                                {
                                    constructionName = getConstruction.Contractor;
                                }
                                else
                                {
                                    constructionName = getConstruction.Contractor + " " + getConstruction.ContractorCN;
                                }
                                this.txtContractor.Text = constructionName;
                            }
                            this.txtFoNo.Text = sesRelatedData.FO_NO;
                        }
                    }
                    // New records default the uploader to the current user and the upload date to
                    // today.
                    this.drpUploadMan.SelectedValue = CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Both keys come from the query string, so the save path matches the mode that
            // Page_Load chose.
            string id = Request.Params["id"];
            string fileId = Request.Params["fileId"];

            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement();
            // If id is absent, Convert.ToInt32 yields 0. A non-numeric id throws a FormatException
            // before anything is saved.
            newContract.FC_ID = Convert.ToInt32(id);
            newContract.FileName = this.txtFileName.Text.Trim();
            // The literal string "null" is treated as no selection, so the field stays unset.
            if (this.drpFileType.SelectedValue != "null")
            {
                newContract.FileTypeId = drpFileType.SelectedValue;
            }

            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = drpUploadMan.SelectedValue;
            }
            if (this.drpBycDept.SelectedValue != "null")
            {
                newContract.BycDept = drpBycDept.SelectedValue;
            }
            newContract.OccurDate = Funs.GetNewDateTime(this.txtOccurDate.Text.Trim());
            newContract.UploadDate = Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newContract.Remark = this.txtRemark.Text.Trim();
            
            // Edit path: the record keeps its existing key, and the update is made from this
            // freshly built object.
            if (!string.IsNullOrEmpty(fileId))
            {
                newContract.FileId = fileId;

                // Attachments are linked to the record by ToKeyId. The URL of the first match is
                // copied, and with no match AttachUrl stays null.
                var getF = Funs.DB.AttachFile.Where(x => x.ToKeyId == fileId);
                if (getF.Count() > 0)
                {
                    newContract.AttachUrl = getF.First().AttachUrl;
                }

                ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // hdId may already hold a key, for example one generated by btnAttach_Click when
                // files were uploaded before this first save. Reusing it keeps those files linked
                // to the new record.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    // With no key yet, a new one is generated and written back to hdId so that the
                    // page and any later upload refer to the same key.
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }

                // The lookup uses the same attachment rule as the edit path, but keyed by the
                // newly assigned FileId.
                var getF = Funs.DB.AttachFile.Where(x => x.ToKeyId == newContract.FileId);
                if (getF.Count() > 0)
                {
                    newContract.AttachUrl = getF.First().AttachUrl;
                }

                ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contract Management!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }

            // After either path, the window is hidden and a postback is triggered on the opener so
            // it can refresh.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 附件上传
        protected void btnAttach_Click(object sender, EventArgs e)

        {
            // The uploader needs a toKeyId, so a key is created here if the record has not been
            // saved yet. The save then picks it up from hdId.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            string type = "0";

            // Opens the upload window with the record key and a fixed storage path under
            // FileUpload/SES/SESRelatedData/ContractManagement. The menuId GUID is passed through
            // unchanged.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(string.Format("../AttachFile/webuploader.aspx?edit=1&type={0}&toKeyId={1}&path=FileUpload/SES/SESRelatedData/ContractManagement&menuId={2}", type, this.hdId.Text, "1F13D624-91E5-42FD-95F2-E77F0AF7B744")));


        }
        #endregion

        #region 上传类型
        protected void drpFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The file name is generated only for new records; editing keeps the stored name even
            // if the type changes.
            if (string.IsNullOrEmpty(Request.Params["fileId"]))
            {
                // The prefix is the selected type text, a dash, the FO number and a dash; for
                // example, type "Contract" with FO "F100" gives "Contract-F100-". SpGetNewCode3
                // receives the table, the FileName column and this prefix, and its result becomes
                // the file name.
                string FileType = BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", this.drpFileType.SelectedText + "-" + this.txtFoNo.Text + "-");
                this.txtFileName.Text = FileType;//自动赋值文件名
            }
        }
        #endregion
    }
}
