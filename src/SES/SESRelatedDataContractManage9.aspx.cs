/*
 * Code-behind for a dialog that creates or edits one contract-management record of file type "9",
 * optionally with an uploaded file. On first load, "fileId" in the query string fills the form
 * from an existing record. "id" alone prepares a new record under that related-data entry, showing
 * its contractor and FO number and proposing a generated file name. btnAttach_Click fixes the
 * record key in hdId before any upload, and btnSave_Click adds the record under that same key and
 * looks up its attachment by it. FC_ID lives in view state so the upload link still has it after
 * postbacks.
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
    public partial class SESRelatedDataContractManage9 : PageBase
    {
        /// <summary>
        /// 合同ID
        /// </summary>
        public string FC_ID
        {
            // Remains null until Page_Load sets it; view state preserves it for the attach
            // button's postback.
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
            // Initialisation happens once, on the first request, so later postbacks keep what the
            // user entered.
            if (!IsPostBack)
            {
                // The close button only hides the dialog client-side, without a postback or save.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only "gly" gets an open uploader list; anyone else is preselected and locked,
                // though a stored uploader in edit mode replaces the preselection.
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
                // "fileId" present means edit mode; absent means the "id" branch creates a new
                // record.
                string type = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(type))
                {
                    var item = BLL.ContractManagementService.GetContractManagementById(type);
                    // With no record found, only the defaults set above remain on the form.
                    if (item != null)
                    {
                        // Taking FC_ID from the record ties the attach link to the record's own
                        // related-data entry.
                        this.FC_ID = item.FC_ID.ToString();
                        // hdId becomes the key that both btnAttach_Click and btnSave_Click reuse.
                        this.hdId.Text = item.FileId;
                        // Empty when the date is null, otherwise zero-padded year-month-day.
                        this.txtOccurDate.Text = item.OccurDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.OccurDate) : "";
                        this.txtFileName.Text = item.FileName;
                        // An empty stored department leaves the dropdown unchanged.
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
                            if (relatedData != null)
                            {
                                // Here the FO number appears only when a contractor is named,
                                // whereas the new-record branch shows it whenever the related
                                // entry exists.
                                if (!string.IsNullOrEmpty(relatedData.Contractor))
                                {
                                    var contractor = ContractorService.GetContractorById(relatedData.Contractor);
                                    if (contractor != null)
                                    {
                                        string str = string.Empty;
                                        // The name shown is the Chinese name alone, the other name
                                        // alone, or both with a space between, depending on which
                                        // is empty. For example, "ABC" and "" give "ABC"; two
                                        // empty names give " ".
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
                    // FC_ID takes this id even when no related entry is found.
                    string id = Request.Params["id"];//项目id
                    if (!string.IsNullOrEmpty(id))
                    {
                        this.FC_ID = id;
                        var relatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                        if (relatedData != null)
                        {
                            // The contractor id is passed to the lookup without the empty check
                            // done in the edit branch.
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
                    // For new records the current user is always preselected as uploader, "gly"
                    // included.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);

                    // The prefix depends on txtFO, so the FO number must be filled first. "F100"
                    // gives "会议纪要-F100-", and no FO gives "会议纪要--". The stored procedure returns
                    // the proposed name from the table, its FileName column and this prefix.
                    string newKeyID = SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "会议纪要-" + this.txtFO.Text.Trim() + "-");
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
            // The value "null" means no department; nothing is written when it is selected.
            if (drpRenvetraDept.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择BYC负责部门！", MessageBoxIcon.Warning);
                return;
            }
            // The query string decides the mode again, consistent with Page_Load.
            string type = Request.Params["fileId"];
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement();
            // File type "9" tags this dialog's records and is also passed to the uploader.
            newContract.FileTypeId = "9";
            newContract.FileName = this.txtFileName.Text.Trim();
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            // The stored upload date is always the save time, not the date displayed on the form.
            newContract.UploadDate = System.DateTime.Now;
            if (this.drpRenvetraDept.SelectedValue != "null")
            {
                newContract.RenvetraDept = this.drpRenvetraDept.SelectedValue;
            }
            newContract.OccurDate = Funs.GetNewDateTime(this.txtOccurDate.Text);
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(type))    //编辑
            {
                // The key is taken from the query string; FC_ID is set only in the add branch.
                newContract.FileId = type;
                // AttachUrl is the URL of the first attachment row with this key, and stays unset
                // if there is none.
                var attachFiles = from x in Funs.DB.AttachFile where x.ToKeyId == type select x;
                if (attachFiles.Count() > 0)
                {
                    newContract.AttachUrl = attachFiles.First().AttachUrl;
                }
                BLL.ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "修改会议纪要!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else    //添加
            {
                string rId = Request.Params["id"];
                // A missing id converts to 0; non-numeric text throws FormatException.
                newContract.FC_ID = Convert.ToInt32(rId);

                // Reusing hdId matches the key under which btnAttach_Click may already have stored
                // files, so the lookup below finds them. Only when hdId is empty is a new id
                // generated and saved back to hdId.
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
                // Because AttachUrl is resolved first, an earlier upload is linked when the record
                // is added.
                BLL.ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "增加会议纪要！");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides the dialog and posts back the opener so it can refresh.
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
            // Fixing the key before opening the uploader ties the uploaded files to the id used
            // when the record is added.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = BLL.SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            // The uploader gets the record key, storage folder, a fixed menu id, FC_ID and file
            // type "9"; a null FC_ID is formatted as empty.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path={1}&menuId={2}&fcid={3}&fileTypeId={4}",
                  this.hdId.Text, "FileUpload/SES/SESRelatedData/ContractManagement", "1F13D624-91E5-42FD-95F2-E77F0AF7B744", this.FC_ID, "9")));
        }
        #endregion
    }
}
