/*
 * Edits one signed-contract file record for an SES related data entry inside a dialog. When opened
 * with a fileId it loads that record; when opened with only an SES id it starts a new record for
 * the current user, dated today. The hidden hdId field carries the file id that both the
 * attachment uploader and the save use, so files uploaded before saving are found by matching
 * AttachFile.ToKeyId. Saving either updates or adds the record, writes a log entry and closes the
 * dialog with a postback.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataSigned : PageBase
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button only hides the dialog on the client, with no postback.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpFileType.DataTextField = "Text";
                this.drpFileType.DataValueField = "Value";
                this.drpFileType.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType);

                BLL.Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the account named gly may choose another uploader. Everyone else is fixed
                // to themselves and cannot change it.
                if (this.CurrUser.Account == "gly")
                {
                    this.drpUploadMan.Enabled = true;
                }
                else
                {
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.drpUploadMan.Enabled = false;
                }
                // The presence of fileId selects edit mode. It also decides whether the stored
                // record or the SES id supplies the FO number.
                string id = Request.Params["fileId"];
                if (!string.IsNullOrEmpty(id))
                {
                    Model.FC_SignedContracts newSignedContracts = BLL.SignedContractsService.GetSignedContractsById(id);
                    if (newSignedContracts != null)
                    {
                        // Keeping the existing file id in hdId makes later uploads attach to this
                        // record rather than to a new id.
                        this.hdId.Text = newSignedContracts.FileId;
                        if (!string.IsNullOrEmpty(newSignedContracts.FC_ID.ToString()))
                        {
                            // The file record does not hold the FO number, so it is read from the
                            // linked SES data through FC_ID.
                            var sESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(newSignedContracts.FC_ID.ToString());
                            if (sESRelatedData != null)
                            {
                                this.txtFO.Text = sESRelatedData.FO_NO;

                            }
                        }
                        this.txtFileName.Text = newSignedContracts.FileName;
                        if (!string.IsNullOrEmpty(newSignedContracts.FileType))
                        {
                            this.drpFileType.SelectedValue = newSignedContracts.FileType;
                        }
                        this.txtFileTypeCode.Text = newSignedContracts.FileTypeCode;
                        if (!string.IsNullOrEmpty(newSignedContracts.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = newSignedContracts.UploadMan;
                        }
                        this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", newSignedContracts.UploadDate);
                        this.txtRemark.Text = newSignedContracts.Remark;
                    }
                }
                else
                {
                    // In new mode the id parameter is the SES related data id. btnSave_Click
                    // stores that same id as FC_ID.
                    string sesId = Request.Params["id"];
                    if (!string.IsNullOrEmpty(sesId))
                    {
                        var newSESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(sesId);
                        if (newSESRelatedData != null)
                        {
                            this.txtFO.Text = newSESRelatedData.FO_NO;
                        }
                    }
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
            }
        }
        #endregion

        #region ok
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string id = Request.Params["id"];
            string foId = Request.Params["fileId"];
            // FC_ID is the id query parameter converted to an integer, in both edit mode and new
            // mode.
            Model.FC_SignedContracts newSignedContracts = new Model.FC_SignedContracts
            {
                FC_ID = Convert.ToInt32(id),
                FileName = this.txtFileName.Text.Trim(),
            };

            // A list left on the please-select item, whose value is "null", leaves that field
            // unset.
            if (this.drpFileType.SelectedValue != "null")
            {
                newSignedContracts.FileType = this.drpFileType.SelectedValue.Trim();
            }

            newSignedContracts.FileTypeCode = this.txtFileTypeCode.Text.Trim();

            if (this.drpUploadMan.SelectedValue != "null")
            {
                newSignedContracts.UploadMan = this.drpUploadMan.SelectedValue;
            }

            newSignedContracts.UploadDate = BLL.Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newSignedContracts.Remark = this.txtRemark.Text.Trim();

            // When fileId is present, the record is updated in place under that id.
            if (!string.IsNullOrEmpty(foId))
            {
                newSignedContracts.FileId = foId;
                // Takes the URL of the first attachment keyed to this file id, if there is one.
                var getfile = Funs.DB.AttachFile.Where(x => x.ToKeyId == foId);
                if (getfile.Count() > 0)
                {
                    newSignedContracts.AttachUrl = getfile.First().AttachUrl;
                }
                BLL.SignedContractsService.UpdateSignedContracts(newSignedContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Signed Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // A new record reuses the id that hdId received from an earlier upload. Otherwise
                // a new id is generated and kept in hdId.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newSignedContracts.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newSignedContracts.FileId = SQLHelper.GetNewID(typeof(Model.FC_SignedContracts));
                    this.hdId.Text = newSignedContracts.FileId;
                }
                var getfile = Funs.DB.AttachFile.Where(x => x.ToKeyId == newSignedContracts.FileId);
                if (getfile.Count() > 0)
                {
                    newSignedContracts.AttachUrl = getfile.First().AttachUrl;
                }
                BLL.SignedContractsService.AddSignedContracts(newSignedContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Signed Contracts!");
                
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides the dialog and posts back the opener.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());

        }
        #endregion

        #region 附件上传

        /// <summary>
        /// Ensures an id exists before the uploader opens. Uploaded files then get a ToKeyId that
        /// btnSave_Click later uses as the FileId and finds through AttachFile.
        /// </summary>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.FC_SignedContracts));
            }
            // The uploader receives the file id, a storage path under
            // FileUpload/SES/SESRelatedData/SignedContracts, and a fixed menu id.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/SESRelatedData/SignedContracts&menuId={1}", this.hdId.Text, "1F13D624-91E5-42FD-95F2-E77F0AF7B744")));
        }
        #endregion
    }
}
