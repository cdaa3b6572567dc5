/*
 * Provides the create-or-edit pop-up for a contract-management record of file type 12, whose
 * generated file names start with 组织架构. A fileId query value loads an existing record into the
 * form. Without it, the id query value identifies the parent related-data entry, whose contractor
 * and FO number are displayed and whose FO number goes into the proposed file name. The parent id
 * lives in FC_ID (view state) and the record key in the hidden hdId field, so both survive the
 * postbacks raised by the attach and save buttons. Uploads must be keyed before the record exists,
 * because saving looks attachments up by that key.
 */
using BLL;
using Model;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public class SESRelatedDataContractManage12 : PageBase
    {
        protected HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected TextBox txtFileType;
        protected DatePicker txtOccurDate;
        protected TextBox txtFileName;
        protected DropDownList drpRenvetraDept;
        protected DropDownList drpUploadMan;
        protected DatePicker txtUploadDate;
        protected TextBox txtFO;
        protected TextBox txtContractor;
        protected TextArea txtRemark;
        protected Panel Panel3;
        protected Label lblAttach;
        protected Button btnAttach;
        protected Toolbar Toolbar1;
        protected HiddenField hdAttachUrl;
        /// <summary>
        /// Shared by the attach and save handlers. Whichever runs first in new mode generates the
        /// key, and the other reuses it, so uploaded files and the saved record end up with the
        /// same FileId.
        /// </summary>
        protected HiddenField hdId;
        protected ToolbarFill ToolbarFill1;
        protected Button btnSave;
        protected Button btnClose;
        protected Window WindowAtt;

        #region 定义项
        /// <summary>
        /// 合同（协议书）Id
        /// </summary>
        public string FC_ID
        {
            // The view-state entry is cast straight to string. It is null on a fresh page until
            // Page_Load assigns it from the loaded record or from the id query value.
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

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button only hides the window on the client; no postback happens, so
                // nothing is saved.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();              
                BLL.Sys_UserService.InitUserDropDownList(drpUploadMan, true);
                // Non-gly users cannot change the uploader; the drop-down is set to their own id
                // and disabled.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                BLL.DepartService.InitDropDownList(drpRenvetraDept, true);
                // Edit mode is chosen by the presence of fileId. If fileId is given but no record
                // matches, the form is left with its initial values.
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var getContractManagement = BLL.ContractManagementService.GetContractManagementById(fileId);
                    if (getContractManagement != null)
                    {
                        // The parent id is read from the stored record, so the uploader in edit
                        // mode receives the record's own parent id.
                        this.FC_ID = getContractManagement.FC_ID.ToString();
                        this.hdId.Text = getContractManagement.FileId;
                        this.txtOccurDate.Text = getContractManagement.OccurDate.HasValue ? string.Format("{0:yyyy-MM-dd}", getContractManagement.OccurDate) : "";
                        this.txtFileName.Text = getContractManagement.FileName;
                        // Stored values are applied only when non-empty, leaving the drop-down on
                        // its initial item otherwise.
                        if (!string.IsNullOrEmpty(getContractManagement.RenvetraDept))
                        {
                            this.drpRenvetraDept.SelectedValue = getContractManagement.RenvetraDept;
                        }
                        if (!string.IsNullOrEmpty(getContractManagement.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = getContractManagement.UploadMan;
                        }
                        this.txtUploadDate.Text = getContractManagement.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", getContractManagement.UploadDate) : "";
                        this.txtRemark.Text = getContractManagement.Remark;
                        if (!string.IsNullOrEmpty(getContractManagement.FC_ID.ToString()))
                        {
                            // Contractor and FO number come from the parent entry and are only
                            // displayed; btnSave_Click does not copy them onto the record.
                            var getSECRelated = BLL.SESRelatedDataService.GetSESRelatedDataById(getContractManagement.FC_ID.ToString());
                            if (getSECRelated != null && !string.IsNullOrEmpty(getSECRelated.Contractor))
                            {
                                var getContractorById = BLL.ContractorService.GetContractorById(getSECRelated.Contractor);
                                if (getContractorById != null)
                                {
                                    string contractorCode = string.Empty;
                                    // The label is whichever name field is filled; when both or
                                    // neither are filled, it is Contractor, a space, then
                                    // ContractorCN. For example, Contractor "ABC" alone gives
                                    // "ABC".
                                    if (string.IsNullOrEmpty(getContractorById.Contractor) && !string.IsNullOrEmpty(getContractorById.ContractorCN))
                                    {
                                        contractorCode = getContractorById.ContractorCN;
                                    }
                                    else if (string.IsNullOrEmpty(getContractorById.ContractorCN) && !string.IsNullOrEmpty(getContractorById.Contractor))
                                    {
                                        contractorCode = getContractorById.Contractor;
                                    }
                                    else
                                    {
                                        contractorCode = getContractorById.Contractor + " " + getContractorById.ContractorCN;
                                    }
                                    this.txtContractor.Text = contractorCode;
                                }
                                // FO_NO is copied whenever the entry has a contractor id, even
                                // when the contractor lookup found nothing.
                                this.txtFO.Text = getSECRelated.FO_NO;
                            }
                        }
                    }
                }
                else
                {
                    string id = Request.Params["id"];
                    if (!string.IsNullOrEmpty(id))
                    {
                        // In new mode the parent id comes straight from the query. btnSave_Click
                        // reads the query again rather than this view-state copy.
                        FC_ID = id;
                        var getSECRelated = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                        // Unlike edit mode, the contractor id is not checked for emptiness before
                        // the lookup.
                        if (getSECRelated != null)
                        {
                            var getContractorById = BLL.ContractorService.GetContractorById(getSECRelated.Contractor);
                            if (getContractorById != null)
                            {
                                string contractorCode = string.Empty;
                                if (string.IsNullOrEmpty(getContractorById.Contractor) && !string.IsNullOrEmpty(getContractorById.ContractorCN))
                                {
                                    contractorCode = getContractorById.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(getContractorById.ContractorCN) && !string.IsNullOrEmpty(getContractorById.Contractor))
                                {
                                    contractorCode = getContractorById.Contractor;
                                }
                                else
                                {
                                    contractorCode = getContractorById.Contractor + " " + getContractorById.ContractorCN;
                                }
                                this.txtContractor.Text = contractorCode;
                            }
                            this.txtFO.Text = getSECRelated.FO_NO;
                        }
                    }
                    // The uploader defaults to the current user even for gly, who can still change
                    // it.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                    // The prefix includes the FO number set just above, so FO_NO "F100" gives
                    // "组织架构-F100-", and an empty FO gives "组织架构--". The returned code becomes the
                    // proposed file name.
                    string getFileNameCode = BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "组织架构-" + this.txtFO.Text.Trim() + "-");
                    this.txtFileName.Text = getFileNameCode;
                }              
            }
        }
        #endregion

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // "null" is the no-selection value. Without a department, the handler returns before
            // building or saving anything.
            if (drpRenvetraDept.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择BYC负责部门！", MessageBoxIcon.Warning);
                return;
            }
            // Only this query value selects update. A record saved in new mode keeps being
            // inserted on later saves from the same page, because the query does not change.
            string id=Request.Params["fileId"];
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement ();         
            newContract.FileTypeId = "12";
            newContract.FileName = this.txtFileName.Text.Trim();                    
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            // The upload time is taken from the clock at save time; the txtUploadDate picker is
            // not read.
            newContract.UploadDate = DateTime.Now;
            if (drpRenvetraDept.SelectedValue != "null")
            {
                newContract.RenvetraDept = drpRenvetraDept.SelectedValue;               
            }            
            newContract.OccurDate = BLL.Funs.GetNewDateTime(txtOccurDate.Text);           
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(id))
            {
                newContract.FileId = id;
                // The first AttachFile row keyed to this record supplies AttachUrl. With none, the
                // property is left unset on the new entity.
                var getAttachFile = (from x in BLL.Funs.DB.AttachFile where x.ToKeyId == id select x).ToList();
                if (getAttachFile.Count > 0)
                {
                    newContract.AttachUrl =getAttachFile.First().AttachUrl;
                }
                BLL.ContractManagementService.UpdateContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "修改组织架构!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                string categoryId = Request.Params["id"];
                // A missing id value converts to 0; non-numeric text makes Convert.ToInt32 throw
                // FormatException.
                newContract.FC_ID = Convert.ToInt32(categoryId);
                // A key already in hdId (from btnAttach_Click or an earlier save) is reused.
                // Otherwise a new key is generated and written back so later attach clicks use it.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }

                var getAttachFile = (from x in BLL.Funs.DB.AttachFile where x.ToKeyId == newContract.FileId select x).ToList();
                if (getAttachFile.Count > 0)
                {
                    newContract.AttachUrl = getAttachFile.First().AttachUrl;
                }
                BLL.ContractManagementService.AddContractManagement(newContract);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "增加组织架构！");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }            
            // Hides the hosting window and triggers a postback of the parent page after either
            // save path.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());            
        }
        #endregion

        #region 附件上传
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // The key is generated here if the record has none yet, so the uploaded files can be
            // stored against a ToKeyId that the save will use.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }
            // Passes the record key, the parent id from view state and file type 12 to the
            // uploader in the attachment window. The type must match the FileTypeId set in
            // btnSave_Click.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/SESRelatedData/ContractManagement&menuId={1}&fcid={2}&fileTypeId={3}", this.hdId.Text, "1F13D624-91E5-42FD-95F2-E77F0AF7B744", FC_ID, "12")));
        }
        #endregion
    }
}
