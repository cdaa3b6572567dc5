/*
 * Edits one contract-management record of file type 10 that is tied to an SES row. On first load
 * it either fills the form from the record named by the fileId parameter, or prefills a new one
 * from the SES row named by the id parameter; Save then updates or inserts to match. The record
 * key lives in hdId and is created by whichever of Save or Attach runs first, so an upload made
 * before saving shares the record's key. Save looks that key up in AttachFile to copy the
 * attachment URL, and FC_ID in ViewState carries the SES row ID to the upload window.
 */
using BLL;
using FineUIPro;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.SES
{
    public class SESRelatedDataContractManage10 : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected TextBox txtFileType;
        protected DatePicker txtOccurDate;
        protected TextBox txtFileName;
        protected DropDownList drpBycDept;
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
        protected HiddenField hdId;
        protected ToolbarFill ToolbarFill1;
        protected Button btnSave;
        protected Button btnClose;
        protected Window WindowAtt;

        #region 属性
        /// <summary>
        /// SES row ID kept in ViewState so that it survives postbacks; it is set on first load from
        /// the existing record or the id parameter, and is passed to the upload window as fcid.
        /// </summary>
        public string FC_ID
        {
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
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Close only hides the dialog on the client, without posting back.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account 'gly' may pick another uploader; for everyone else the
                // drop-down is fixed to the current user.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                DepartService.InitDropDownList(drpBycDept, true);
                string fileId = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(fileId))
                {
                    var contractManage = ContractManagementService.GetContractManagementById(fileId);
                    if (contractManage != null)
                    {
                        this.FC_ID = contractManage.FC_ID.ToString();
                        this.hdId.Text = contractManage.FileId;
                        this.txtOccurDate.Text = contractManage.OccurDate.HasValue ? string.Format("{0:yyyy-MM-dd}", contractManage.OccurDate) : "";
                        this.txtFileName.Text = contractManage.FileName;
                        if (!string.IsNullOrEmpty(contractManage.BycDept))
                        {
                            this.drpBycDept.SelectedValue = contractManage.BycDept;
                        }
                        if (!string.IsNullOrEmpty(contractManage.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = contractManage.UploadMan;
                        }
                        this.txtUploadDate.Text = contractManage.UploadDate.HasValue ? string.Format("{0:yyyy-MM-dd}", contractManage.UploadDate) : "";
                        this.txtRemark.Text = contractManage.Remark;
                        // The SES row lookup fills txtContractor and txtFO, but both are filled
                        // only when that row names a contractor.
                        if (!string.IsNullOrEmpty(contractManage.FC_ID.ToString()))
                        {
                            var sescontract = SESRelatedDataService.GetSESRelatedDataById(contractManage.FC_ID.ToString());
                            if (sescontract != null)
                            {
                                if (!string.IsNullOrEmpty(sescontract.Contractor))
                                {
                                    var contractor = ContractorService.GetContractorById(sescontract.Contractor);
                                    if (contractor != null)
                                    {
                                        string contractorName = string.Empty;

                                        // Shows whichever of the English and Chinese names exists,
                                        // or both joined by a space; when both are empty the
                                        // result is a single space.
                                        if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                        {
                                            contractorName = contractor.ContractorCN;
                                        }
                                        else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                        {
                                            contractorName = contractor.Contractor;
                                        }
                                        else
                                        {
                                            contractorName = contractor.Contractor + " " + contractor.ContractorCN;
                                        }

                                        this.txtContractor.Text = contractorName;
                                    }
                                    this.txtFO.Text = sescontract.FO_NO;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // New record: the id parameter names the SES row, and its FO number must be in
                    // txtFO before the file name below is generated.
                    string Id = Request.Params["id"];
                    if (!string.IsNullOrEmpty(Id))
                    {
                        this.FC_ID = Id;
                        var report = SESRelatedDataService.GetSESRelatedDataById(Id);
                        if (report != null)
                        {
                            var contractor = ContractorService.GetContractorById(report.Contractor);
                            if (contractor != null)
                            {
                                string contractorName = string.Empty;

                                if (string.IsNullOrEmpty(contractor.Contractor) && !string.IsNullOrEmpty(contractor.ContractorCN))
                                {
                                    contractorName = contractor.ContractorCN;
                                }
                                else if (string.IsNullOrEmpty(contractor.ContractorCN) && !string.IsNullOrEmpty(contractor.Contractor))
                                {
                                    contractorName = contractor.Contractor;
                                }
                                else
                                {
                                    contractorName = contractor.Contractor + " " + contractor.ContractorCN;
                                }
                                this.txtContractor.Text = contractorName;
                            }
                            this.txtFO.Text = report.FO_NO;
                        }

                    }

                    // Uploader and upload date default to the current user and today; the uploader
                    // drop-down stays locked for accounts other than 'gly'.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);

                    // SpGetNewCode3 receives the table, the column, and a prefix made of a fixed
                    // label, the FO number and a dash, and its result becomes the proposed file
                    // name; an empty FO leaves the prefix ending in two dashes.
                    string newFileName = SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.FC_ContractManagement", "FileName", "停工整改报告-" + this.txtFO.Text.Trim() + "-");
                    this.txtFileName.Text = newFileName;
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
            // A department is mandatory, so the later 'null' check on drpBycDept always passes
            // once this one does.
            if (this.drpBycDept.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择BYC负责部门！", MessageBoxIcon.Warning);
                return;
            }
            string fileId = Request.Params["fileId"];
            // A fresh entity is built on every save, so an update carries only the fields set
            // here, matched by FileId.
            Model.FC_ContractManagement newContract = new Model.FC_ContractManagement
            {
                FileTypeId = "10",
                FileName = this.txtFileName.Text.Trim()
            };
            if (this.drpUploadMan.SelectedValue != "null")
            {
                newContract.UploadMan = this.drpUploadMan.SelectedValue;
            }
            // The upload date is reset to now on every save, including edits, and the date shown
            // in txtUploadDate is not used.
            newContract.UploadDate = DateTime.Now;
            if (this.drpBycDept.SelectedValue != "null")
            {
                newContract.BycDept = this.drpBycDept.SelectedValue;
            }
            newContract.OccurDate = Funs.GetNewDateTime(this.txtOccurDate.Text);
            newContract.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(fileId))
            {
                newContract.FileId = fileId;
                // AttachUrl comes from the first AttachFile row whose ToKeyId equals the record
                // key; when none exists, AttachUrl stays unset.
                var getFile = from x in Funs.DB.AttachFile
                              where x.ToKeyId == fileId
                              select x;
                if (getFile.Count() > 0)
                {
                    newContract.AttachUrl = getFile.First().AttachUrl;
                }
                ContractManagementService.UpdateContractManagement(newContract);
                Sys_LogService.AddLog(CurrUser.UserId, "修改停工整改报告!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                string FCID = Request.Params["id"];
                // Convert.ToInt32 gives 0 for a missing id parameter and throws on non-numeric
                // text.
                newContract.FC_ID = Convert.ToInt32(FCID);
                // Reuses the key made by btnAttach_Click when the user uploaded first, so the
                // record and its attachment share one key.
                if (!string.IsNullOrEmpty(hdId.Text))
                {
                    newContract.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newContract.FileId = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                    this.hdId.Text = newContract.FileId;
                }

                var getFile = from x in Funs.DB.AttachFile
                              where x.ToKeyId == newContract.FileId
                              select x;
                if (getFile.Count() > 0)
                {
                    newContract.AttachUrl = getFile.First().AttachUrl;
                }
                ContractManagementService.AddContractManagement(newContract);
                Sys_LogService.AddLog(CurrUser.UserId, "增加停工整改报告！");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Closes the dialog and posts back the parent page.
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
            string menuId = "1F13D624-91E5-42FD-95F2-E77F0AF7B744";
            // The key is created here when absent, so an upload has a ToKeyId before the record is
            // saved, and Save will insert under that same key.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
            }

            // The uploader receives the record key, storage folder, menu ID, SES row ID and file
            // type 10; Save later finds the upload through the same key.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/SESRelatedData/ContractManagement&menuId={1}&fcid={2}&fileTypeId={3}", hdId.Text, menuId, this.FC_ID, "10")));
        }
        #endregion
    }
}
