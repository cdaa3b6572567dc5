/*
 * Backs a pop-up form that creates or edits one cost-supplement record (FileTypeId "2") under a
 * parent SES data row, including its budget figures. Page_Load chooses the mode from the query
 * string. With fileId it loads the stored record and its budgets; with id it loads the parent's
 * initial budget and proposes a generated file name. Editing the supplement amount recomputes the
 * total from the initial budget and earlier supplements. btnSave_Click saves the record, then
 * copies its total into the parent's Actual_Budget. As in the other record pages, hdId carries the
 * record key shared by save and attach, and FC_ID keeps the parent id across postbacks.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataContractManage2 : PageBase
    {
        /// <summary>
        /// 父ID
        /// </summary>
        public string FC_ID
        {
            get
            {
                // Returns null until the first load sets it, and survives postbacks through
                // ViewState.
                return (string)ViewState["FC_ID"];
            }
            set
            {
                ViewState["FC_ID"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so posted edits are not replaced on postbacks.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                ////绑定下拉框选项
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account "gly" can pick another uploader; anyone else is locked to their
                // own id.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                // A fileId means edit mode; otherwise id names the parent for a new record.
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var contractManagement = ContractManagementService.GetContractManagementById(fileId);
                    if (contractManagement != null)
                    {
                        this.FC_ID = contractManagement.FC_ID.ToString();
                        // Lets btnAttach_Click upload against the existing record key.
                        this.hdId.Text = contractManagement.FileId;
                        this.txtFileName.Text = contractManagement.FileName;
                        if (!string.IsNullOrEmpty(contractManagement.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = contractManagement.UploadMan;
                        }
                        if (!string.IsNullOrEmpty(contractManagement.FC_ID.ToString()))
                        {
                            Model.FC_SESRelatedData sesRelatedData = SESRelatedDataService.GetSESRelatedDataById(contractManagement.FC_ID.ToString());
                            // The budget fields are filled only inside this block, so they stay
                            // blank when the parent or its contractor id is missing.
                            if (sesRelatedData != null && !string.IsNullOrEmpty(sesRelatedData.Contractor))
                            {
                                var contractor = ContractorService.GetContractorById(sesRelatedData.Contractor);
                                if (contractor != null)
                                {
                                    var name = string.Empty;
                                    // Shows whichever name is present; with both present or both
                                    // empty it joins them with a space.
                                    if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                    {
                                        name = contractor.ContractorCN;
                                    }
                                    else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                    {
                                        name = contractor.Contractor;
                                    }
                                    else
                                    {
                                        name = contractor.Contractor + " " + contractor.ContractorCN;
                                    }
                                    this.txtContractor.Text = name;
                                }
                                this.txtFO.Text = sesRelatedData.FO_NO;
                                // A null budget is shown as an empty box rather than 0.
                                this.txtInitialBudget.Text = sesRelatedData.InitialBudget == null ? "" : sesRelatedData.InitialBudget.ToString();
                                this.txtSupplementedBudget.Text = contractManagement.SupplementedBudget == null ? "" : contractManagement.SupplementedBudget.ToString();
                                // Shows the stored total as saved; it is not recomputed on load.
                                this.txtTotalBudget.Text = contractManagement.TotalBudget == null ? "" : contractManagement.TotalBudget.ToString();
                            }
                        }
                        this.txtRemark.Text = contractManagement.Remark;
                    }
                }
                else
                {
                    // Create mode. Only the initial budget comes from the parent; the supplement
                    // and total start empty until the user types a supplement.
                    string id = Request.Params["id"];
                    if (!string.IsNullOrEmpty(id))
                    {
                        this.FC_ID = id;
                        var sesRelatedData = SESRelatedDataService.GetSESRelatedDataById(id);
                        if (sesRelatedData != null)
                        {
                            var contractor = ContractorService.GetContractorById(sesRelatedData.Contractor);
                            if (contractor != null)
                            {
                                var name = string.Empty;
                                if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                {
                                    name = contractor.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                {
                                    name = contractor.Contractor;
                                }
                                else
                                {
                                    name = contractor.Contractor + " " + contractor.ContractorCN;
                                }
                                this.txtContractor.Text = name;
                            }
                            this.txtFO.Text = sesRelatedData.FO_NO;
                            this.txtInitialBudget.Text= sesRelatedData.InitialBudget == null? "": sesRelatedData.InitialBudget.ToString();
                        }
                    }
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    // The generated name uses the FO number just loaded, so a missing parent
                    // leaves a "费用增补--" prefix.
                    string fileName = BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "费用增补-" + this.txtFO.Text + "-");
                    this.txtFileName.Text = fileName;
                }
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Holds the parent id used after the save to update the parent's actual budget.
            string fcId = string.Empty;
            string fileId = Request.Params["fileId"];
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement();
            newContract.FileTypeId = "2";  //文件类型 1:合同续签表;2:费用增补表;3:变更单;资质证书;4:分包商施工人员信息;5:BYC人员入场通知单;6:NCR 
            newContract.FileName = this.txtFileName.Text.Trim();
            if (drpUploadMan.SelectedValue!= "null")
            {
                newContract.UploadMan = drpUploadMan.SelectedValue;
            }
            newContract.UploadDate = DateTime.Now;
            // Both amounts are parsed with Funs.GetNewDecimal before being stored.
            newContract.SupplementedBudget = Funs.GetNewDecimal(this.txtSupplementedBudget.Text.Trim());
            newContract.TotalBudget = Funs.GetNewDecimal(this.txtTotalBudget.Text.Trim());
            newContract.Remark = this.txtRemark.Text.Trim();

            if (!string.IsNullOrEmpty(fileId))
            {
                // In edit mode the parent id comes from the stored record, because the query
                // string carries only fileId.
                Model.FC_ContractManagement fC_ContractManagement = ContractManagementService.GetContractManagementById(fileId);
                var getContractInfo = from x in Funs.DB.AttachFile where x.ToKeyId == fileId select x;
                fcId = fC_ContractManagement.FC_ID.ToString();
                newContract.FileId = fileId;
                
               
                // Copies the first matching attachment URL. With no attachment row, AttachUrl
                // stays unset.
                if (getContractInfo.Count() > 0)
                {
                    newContract.AttachUrl = getContractInfo.FirstOrDefault().AttachUrl;
                }
                // FC_ID is not set on the entity in this branch; the stored record supplies fcId
                // only.
                ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "修改费用增补!"); 
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // Convert.ToInt32 maps a missing id to 0 and throws on empty or non-numeric text.
                fcId = Request.Params["id"];
                newContract.FC_ID = Convert.ToInt32(fcId);
                // Reuses the key created by an earlier attach click, so already uploaded files
                // belong to the new record.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }
                var getContractInfo = from x in Funs.DB.AttachFile where x.ToKeyId == newContract.FileId select x;
                if (getContractInfo.Count() > 0)
                {
                    newContract.AttachUrl = getContractInfo.FirstOrDefault().AttachUrl;
                }
                ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "增加费用增补！"); 
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Runs after either branch, so the parent always receives the total just saved. A
            // missing parent skips the update silently.
            Model.FC_SESRelatedData sESRelatedData = SESRelatedDataService.GetSESRelatedDataById(fcId);
            if (sESRelatedData != null)
            {
                // Overwrites the parent's actual budget with this record's total, not with a sum
                // over all supplement records.
                sESRelatedData.Actual_Budget = newContract.TotalBudget;
                // Persists through Funs.DB, so the parent row is expected to come from that same
                // data context.
                Funs.DB.SubmitChanges();
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            // Opens the shared uploader with file type "2", the record key and the parent FC_ID.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/SESRelatedData/ContractManagement&menuId={1}&fcid={2}&fileTypeId={3}",
                                           this.hdId.Text, "1F13D624-91E5-42FD-95F2-E77F0AF7B744", this.FC_ID, "2")));
        }

        /// <summary>
        /// 计算总预算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSupplementedBudget_TextChanged(object sender, EventArgs e)
        {
            // Clears the total first, so an emptied supplement box leaves the total blank.
            this.txtTotalBudget.Text = string.Empty;
            if (!string.IsNullOrEmpty(this.txtSupplementedBudget.Text.Trim()))
            {
                // Reads the parent from the query string, which carries id in create mode.
                var id = Request.Params["id"];
                // Fetches the parent's saved supplement records (file type "2") so their amounts
                // count toward the total.
                var contractManagements = BLL.ContractManagementService.GetContractManagementByDataIdFileType(id, "2");
                decimal? sum = 0;
                foreach (var item in contractManagements)
                {
                    // A record without a supplement amount adds 0.
                    sum = sum + (item.SupplementedBudget ?? 0);
                }
                decimal initialBudget = Funs.GetNewDecimalOrZero(this.txtInitialBudget.Text.Trim());
                decimal newBudget= Funs.GetNewDecimalOrZero(this.txtSupplementedBudget.Text.Trim());
                // Initial budget 1000, saved supplements 200 and an empty one, new supplement 300
                // gives 1000 + 200 + 300 = 1500. Blank or unparsable boxes go through
                // Funs.GetNewDecimalOrZero.
                this.txtTotalBudget.Text = (initialBudget+ sum + newBudget).ToString();
            }
        }
    }
}
