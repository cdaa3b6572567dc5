/*
 * Code-behind for a dialog that creates or edits one contract-management record of file type "7"
 * and attaches an uploaded file to it. On the first load, a "fileId" query value selects edit mode
 * and fills the form from the stored record. An "id" value alone starts a new record under that
 * related-data entry, shows its contractor and FO number, and proposes a generated file name.
 * btnAttach_Click and btnSave_Click share the hidden field hdId as the record key, so files
 * uploaded before the first save are keyed to the same id the new record is later saved with.
 * FC_ID keeps the related-data id in view state between postbacks for the upload link.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.OleDb;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataContractManage7 : PageBase
    {
        /// <summary>
        /// 合同ID
        /// </summary>
        public string FC_ID
        {
            // Returns null until Page_Load sets it; view state keeps it across the postback raised
            // by the attach button.
            get
            {
                return (string)ViewState["FC_ID"];
            }
            set
            {
                ViewState["FC_ID"] = value;
            }
        }

        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the controls keep their posted
            // values, which refilling here would overwrite.
            if (!IsPostBack)
            {
                // The close button hides the dialog on the client without a postback, so nothing
                // is saved.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account "gly" may pick any uploader; every other user is preselected
                // and locked to themselves. In edit mode a stored uploader set below still
                // replaces this selection.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                DepartService.InitDropDownList(drpRenvetraDept, true);
                // A non-empty "fileId" means an existing record is being edited; otherwise the
                // "id" branch below prepares a new one.
                string type = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(type))
                {
                    var item = BLL.ContractManagementService.GetContractManagementById(type);
                    // When no record comes back, the form keeps only the defaults set above.
                    if (item != null)
                    {
                        // FC_ID comes from the stored record, not the query string, so the attach
                        // link points at the record's own related-data entry.
                        this.FC_ID = item.FC_ID.ToString();
                        // hdId holds the record key that btnAttach_Click and btnSave_Click both
                        // reuse.
                        this.hdId.Text = item.FileId;
                        // A null date shows as an empty box; others are formatted as zero-padded
                        // year-month-day.
                        this.txtOccurDate.Text = item.OccurDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.OccurDate) : "";
                        this.txtFileName.Text = item.FileName;
                        // An empty stored department leaves the dropdown as initialised.
                        if (!string.IsNullOrEmpty(item.RenvetraDept))
                        {
                            this.drpRenvetraDept.SelectedValue = item.RenvetraDept;
                        }
                        if (!string.IsNullOrEmpty(item.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = item.UploadMan;
                        }
                        this.txtUploadDate.Text = item.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.UploadDate) : "";
                        this.txtRemark.Text = item.Remark;

                        if (!string.IsNullOrEmpty(item.FC_ID.ToString()))
                        {
                            var relatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(item.FC_ID.ToString());
                            if (relatedData!=null)
                            {
                                // In this branch the FO number is shown only when the related
                                // entry names a contractor; the new-record branch shows it
                                // whenever the entry exists.
                                if (!string.IsNullOrEmpty(relatedData.Contractor))
                                {
                                    var contractor = ContractorService.GetContractorById(relatedData.Contractor);
                                    if (contractor != null)
                                    {
                                        string str = string.Empty;
                                        // Display name: the Chinese name alone when the other is
                                        // empty, the other name alone when the Chinese one is
                                        // empty, otherwise both joined by a space. For example,
                                        // Contractor "ABC" with ContractorCN "" gives "ABC", and
                                        // two empty names give a single space.
                                        if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                        {
                                            str = contractor.ContractorCN;
                                        }
                                        else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                        {
                                            str = contractor.Contractor;
                                        }
                                        else
                                        {
                                            str = contractor.Contractor + " " + contractor.ContractorCN;
                                        }
                                        this.txtContractor.Text = str;
                                    }
                                    this.txtFO.Text = relatedData.FO_NO;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The id becomes FC_ID even when no related entry is found for it.
                    string id = Request.Params["id"];//项目id
                    if (!string.IsNullOrEmpty(id))
                    {
                        this.FC_ID = id;
                        var relatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                        if (relatedData != null)
                        {
                            // Here relatedData.Contractor goes to the lookup without the empty
                            // check used in the edit branch.
                            var contractor = ContractorService.GetContractorById(relatedData.Contractor);
                            if (contractor != null)
                            {
                                string str = string.Empty;
                                if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                {
                                    str = contractor.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                {
                                    str = contractor.Contractor;
                                }
                                else
                                {
                                    str = contractor.Contractor + " " + contractor.ContractorCN;
                                }
                                this.txtContractor.Text = str;
                            }
                            this.txtFO.Text = relatedData.FO_NO;
                        }
                    }
                    // A new record always defaults to the current user as uploader, including the
                    // "gly" account whose list was otherwise left unselected.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);

                    // The name prefix is built from txtFO, so this call must come after the FO
                    // number is filled. With FO "F100" the prefix is "合同约谈-F100-", and with no
                    // related entry it is "合同约谈--". The stored procedure returns the proposed name
                    // from the table, its FileName column and that prefix.
                    string newKeyID = SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "合同约谈-"+this.txtFO.Text.Trim()+"-");
                    this.txtFileName.Text = newKeyID;
                }
            }
        }
        #endregion
        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The value "null" stands for no department chosen and stops the save before anything
            // is written.
            if (drpRenvetraDept.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择BYC负责部门！", MessageBoxIcon.Warning);
                return;
            }
            // Mode is chosen from the query string again, so it matches the mode Page_Load used.
            string type = Request.Params["fileId"];
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement();
            // File type "7" marks this dialog's records; the attach link passes the same value.
            newContract.FileTypeId = "7";
            newContract.FileName = this.txtFileName.Text.Trim();
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            // The upload date is reset to the current time on every save, so the date shown on the
            // form is not what gets stored.
            newContract.UploadDate = System.DateTime.Now;
            if (this.drpRenvetraDept.SelectedValue != "null")
            {
                newContract.RenvetraDept = this.drpRenvetraDept.SelectedValue;
            }
            newContract.OccurDate = Funs.GetNewDateTime(this.txtOccurDate.Text);
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(type))    //编辑
            {
                // FileId comes from the query string; FC_ID is assigned only in the add branch.
                newContract.FileId = type;
                // AttachUrl is copied from the first attachment row keyed to this record; with
                // none found it stays unset.
                var attachFiles = from x in Funs.DB.AttachFile where x.ToKeyId == type select x;
                if (attachFiles.Count() > 0)
                {
                    newContract.AttachUrl = attachFiles.First().AttachUrl;
                }
                BLL.ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "修改合同约谈!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else    //添加
            {
                string rId = Request.Params["id"];
                // Convert.ToInt32 yields 0 for a missing id and throws FormatException for
                // non-numeric text.
                newContract.FC_ID = Convert.ToInt32(rId);

                // Reusing hdId keeps the key an earlier upload from btnAttach_Click was stored
                // under, so the attachment query below finds it. A fresh id is generated only when
                // nothing set hdId first, and it is written back to hdId.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }
                var attachFiles = from x in Funs.DB.AttachFile where x.ToKeyId == newContract.FileId select x;
                if (attachFiles.Count() > 0)
                {
                    newContract.AttachUrl = attachFiles.First().AttachUrl;
                }
                // The record is written only after AttachUrl is resolved, so an earlier upload is
                // linked in the same write.
                BLL.ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "增加合同约谈！");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides the dialog and posts back the page that opened it, so that page can reload its
            // data.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 上传附件
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // A key is generated before the uploader opens, so uploaded files are stored under the
            // id that btnSave_Click later uses for a new record.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            // The uploader window receives the record key, storage folder, a fixed menu id, FC_ID
            // and file type "7"; a null FC_ID is formatted as an empty value.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path={1}&menuId={2}&fcid={3}&fileTypeId={4}",
                  this.hdId.Text, "FileUpload/SES/SESRelatedData/ContractManagement", "1F13D624-91E5-42FD-95F2-E77F0AF7B744", this.FC_ID, "7")));
        }
        #endregion
    }
}
