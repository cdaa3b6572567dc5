/*
 * Edits one contract-management record of file type "3" for an SES related-data row, and writes
 * its allocation percentage back to that row. On the first request Page_Load either loads the
 * record named by the fileId query parameter or, when fileId is absent, prepares a new record for
 * the row named by id. btnSave_Click builds a fresh record from the form, updates or adds it,
 * updates the related row, then closes the window. FC_ID lives in view state and hdId holds the
 * record's FileId, so btnAttach_Click and a later save use the same keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataContractManage3 : PageBase
    {
        #region 项目主键
        /// <summary>
        /// 项目主键
        /// </summary>
        public string FC_ID
        {
            // Returns null until Page_Load stores the related row's key; btnAttach_Click formats
            // it into the upload URL as fcid, where null becomes empty text.
            get
            {
                return (string)ViewState["FC_ID"];
            }
            set
            {
                ViewState["FC_ID"] = value;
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
            // Controls keep their values across postbacks, so the form is filled only on the first
            // request; refilling on a postback would overwrite what the user typed.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                BLL.Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account "gly" may pick another uploader; every other user is fixed to
                // themselves with the list disabled, and GetUploadMan applies the same split when
                // saving.
                if( this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                // A fileId means an existing record is edited; without it a new record is prepared
                // for the related row given by id.
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var contract = BLL.ContractManagementService.GetContractManagementById(fileId);
                    if (contract != null)
                    {
                        FC_ID = contract.FC_ID.ToString();
                        // The existing FileId goes into hdId so btnAttach_Click uploads against
                        // this record instead of generating a new key.
                        this.hdId.Text = contract.FileId;
                        this.txtFileName.Text = contract.FileName;
                        if (!string.IsNullOrEmpty(contract.UploadMan))
                        {
                            drpUploadMan.SelectedValue = contract.UploadMan;
                        }

                        if (!string.IsNullOrEmpty(contract.FC_ID.ToString()))
                        {
                            // The related row is found by the record's FC_ID as text; with no row
                            // or no contractor key, the contractor, FO, budget and allocation
                            // boxes stay empty.
                            var data = BLL.SESRelatedDataService.GetSESRelatedDataById(contract.FC_ID.ToString());
                            if (data != null && !string.IsNullOrEmpty(data.Contractor))
                            {
                                var ctor = BLL.ContractorService.GetContractorById(data.Contractor);
                                if (ctor != null)
                                {
                                    string C_name = string.Empty;
                                    // Uses whichever name is filled; when both or neither are
                                    // filled they are joined with a space, so "A" and "B" give "A
                                    // B" and two empty names give a single space.
                                    if (string.IsNullOrEmpty(ctor.Contractor) && !string.IsNullOrEmpty(ctor.ContractorCN))
                                    {
                                        C_name = ctor.ContractorCN;
                                    }
                                    else if (string.IsNullOrEmpty(ctor.ContractorCN) && !string.IsNullOrEmpty(ctor.Contractor))
                                    {
                                        C_name = ctor.Contractor;
                                    }
                                    else
                                    {
                                        C_name = ctor.Contractor + " " + ctor.ContractorCN;
                                    }
                                    this.txtContractor.Text = C_name;
                                }

                                this.txtFO.Text = data.FO_NO;
                                this.txtInitialBudget.Text = data.InitialBudget.HasValue? data.InitialBudget.ToString() : "";
                                // The stored proportion is a fraction and the box shows a percent:
                                // 0.25 times 100 shows as 25.00, and btnSave_Click divides by 100
                                // again.
                                this.txtCurrentAllocation.Text = data.Proportion_of_FC_Definition.HasValue ? (data.Proportion_of_FC_Definition.Value * Convert.ToDecimal(100)).ToString() : "";
                            }
                        }

                        this.txtRemark.Text = contract.Remark;
                    }
                }
                else
                {
                    string id = Request.Params["id"];
                    if (!string.IsNullOrEmpty(id))
                    {
                        this.FC_ID = id;
                        var data = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                        if (data != null)
                        {
                            // Here the lookup runs whatever data.Contractor holds; a null result
                            // only leaves the contractor box empty.
                            var ctor = BLL.ContractorService.GetContractorById(data.Contractor);
                            if (ctor != null)
                            {
                                string C_name = string.Empty;
                                if (string.IsNullOrEmpty(ctor.Contractor) && !string.IsNullOrEmpty(ctor.ContractorCN))
                                {
                                    C_name = ctor.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(ctor.ContractorCN) && !string.IsNullOrEmpty(ctor.Contractor))
                                {
                                    C_name = ctor.Contractor;
                                }
                                else
                                {
                                    C_name = ctor.Contractor + " " + ctor.ContractorCN;
                                }
                                this.txtContractor.Text = C_name;
                            }
                            this.txtFO.Text = data.FO_NO;
                            this.txtInitialBudget.Text = data.InitialBudget.HasValue ? data.InitialBudget.ToString() : "";
                            this.txtCurrentAllocation.Text = data.Proportion_of_FC_Definition.HasValue ? (data.Proportion_of_FC_Definition.Value * Convert.ToDecimal(100)).ToString() : "";
                        }
                    }

                    // A new record starts with the current user as uploader, also for the "gly"
                    // account.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    // The generated file name uses a prefix that includes the FO text, so this
                    // must run after txtFO is filled above; with no related row the FO part is
                    // empty and the prefix ends in two hyphens.
                    string customId = BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "份额变更-"+ this.txtFO.Text+"-");
                    this.txtFileName.Text = customId;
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
            string id = "";
            string fileId = Request.Params["fileId"];
            // A new object is filled from the form on every save, including edits; FileTypeId "3"
            // matches the fileTypeId that btnAttach_Click passes.
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement();
            newContract.FileTypeId = "3";
            newContract.FileName = this.txtFileName.Text.Trim();
            newContract.UploadMan = GetUploadMan(fileId);
            // UploadDate is reset on each save, so editing moves it to the current time.
            newContract.UploadDate = DateTime.Now;
           
            
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(fileId))
            {
                // The related key comes from the stored record; if fileId names no record, this
                // dereference throws before anything is saved.
                id = BLL.ContractManagementService.GetContractManagementById(fileId).FC_ID.ToString();

                newContract.FileId = fileId;
                // AttachUrl takes the first AttachFile row keyed to this FileId; with none it
                // stays unset.
                var file = BLL.Funs.DB.AttachFile.Where(x => x.ToKeyId == fileId);
                if (file.Count() > 0)
                {
                    newContract.AttachUrl = file.First().AttachUrl;
                }
                BLL.ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "修改份额变更!");

                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // FC_ID is parsed from id: a missing id converts to 0 and a non-numeric one throws
                // FormatException.
                id = Request.Params["id"] ;
                newContract.FC_ID = Convert.ToInt32(id);
                // Reusing hdId keeps files uploaded before the first save linked, since they were
                // stored under that key.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }
                var file = BLL.Funs.DB.AttachFile.Where(x => x.ToKeyId == newContract.FileId);
                if (file.Count() > 0)
                {
                    newContract.AttachUrl = file.First().AttachUrl;
                }
                BLL.ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "增加份额变更！");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }

            // Writes the allocation back as a fraction, e.g. 12.5 becomes 0.125; text
            // GetNewDecimal cannot turn into a value leaves the stored proportion unchanged,
            // though SubmitChanges still runs.
            var et = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
            if (et != null)
            {
                var allocation = BLL.Funs.GetNewDecimal(this.txtCurrentAllocation.Text.Trim());
                if (allocation.HasValue)
                {
                    et.Proportion_of_FC_Definition = allocation / Convert.ToDecimal(100);
                }
                BLL.Funs.DB.SubmitChanges();
            }
            // Hides this dialog and triggers a postback on the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        /// <summary>
        /// For "gly" the list's choice wins, with the placeholder value "null" mapped to null;
        /// otherwise the edited record's stored uploader is kept, and failing that the current user
        /// is used. A non-"gly" user editing someone else's record therefore leaves the uploader
        /// unchanged.
        /// </summary>
        private string GetUploadMan(string fileId)
        {
            if (this.CurrUser.Account == "gly")
            {
                return this.drpUploadMan.SelectedValue != "null" ? this.drpUploadMan.SelectedValue : null;
            }
            if (!string.IsNullOrEmpty(fileId))
            {
                var contract = BLL.ContractManagementService.GetContractManagementById(fileId);
                if (contract != null && !string.IsNullOrEmpty(contract.UploadMan))
                {
                    return contract.UploadMan;
                }
            }
            return this.CurrUser.UserId;
        }

        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // Generating the FileId here lets files be uploaded before the record exists;
            // btnSave_Click then reuses it from hdId.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            // toKeyId is the FileId that btnSave_Click searches AttachFile by, fcid the related
            // row key, and fileTypeId the same "3" saved as FileTypeId.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/SESRelatedData/ContractManagement&menuId={1}&fcid={2}&fileTypeId={3}", this.hdId.Text, "1F13D624-91E5-42FD-95F2-E77F0AF7B744", FC_ID,"3")));
        }
        #endregion
    }
}
