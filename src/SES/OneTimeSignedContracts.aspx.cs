/*
 * Drives a dialog that records a signed-contract file under a one-time contract and links it to
 * uploaded attachments. Page_Load either loads an existing entry by fileId or prepares a new one
 * under the oneTimeContractsId query parameter. It shows the parent contract's ItemNumber in txtFO
 * and limits the uploader choice to the current user, except for the "gly" account. The hidden
 * field hdId holds the entry's id across postbacks. btnAttach_Click may create that id before any
 * save, so the uploaded files are keyed to it, and btnSave_Click then reuses it, linking the new
 * row to those files. On save, the first attachment found for the id supplies AttachUrl.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class OneTimeSignedContracts : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the dialog in the browser without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpFileType.DataTextField = "Text";
                this.drpFileType.DataValueField = "Value";
                this.drpFileType.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType);
                BLL.Sys_UserService.InitUserDropDownList(this.drpUploadMan, true);
                // Only the "gly" account may pick any uploader; for every other account the list
                // is fixed to the current user and disabled.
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
                    var signedContracts = BLL.OneTimeSignedContractsService.GetOneTimeSignedContractsById(fileId);
                    if (signedContracts != null)
                    {
                        // The existing id goes into hdId so the attach button uploads against this
                        // entry.
                        this.hdId.Text = signedContracts.FileId;
                        if (!string.IsNullOrEmpty(signedContracts.OneTimeContractsId))
                        {
                            // txtFO shows only the parent contract's ItemNumber; on save, the
                            // parent id is taken from the query string, not from this loaded
                            // record.
                            var oneTimeContracts = BLL.OneTimeContractsService.GetOneTimeContractsById(signedContracts.OneTimeContractsId);
                            if (oneTimeContracts != null)
                            {
                                this.txtFO.Text = oneTimeContracts.ItemNumber;
                            }
                        }
                        this.txtFileName.Text = signedContracts.FileName;
                        if (!string.IsNullOrEmpty(signedContracts.FileType))
                        {
                            this.drpFileType.SelectedValue = signedContracts.FileType;
                        }
                        this.txtFileTypeCode.Text = signedContracts.FileTypeCode;
                        if (!string.IsNullOrEmpty(signedContracts.UploadMan))
                        {
                            this.drpUploadMan.SelectedValue = signedContracts.UploadMan;
                        }
                        this.txtUploadDate.Text = signedContracts.UploadDate.HasValue ? String.Format("{0:yyyy-MM-dd}", signedContracts.UploadDate) : "";
                        this.txtRemark.Text = signedContracts.Remark;
                    }
                }
                else
                {
                    string oneTimeContractsId = Request.Params["oneTimeContractsId"];
                    if (!string.IsNullOrEmpty(oneTimeContractsId))
                    {
                        var oneTimeContracts = BLL.OneTimeContractsService.GetOneTimeContractsById(oneTimeContractsId);
                        if (oneTimeContracts != null)
                        {
                            this.txtFO.Text = oneTimeContracts.ItemNumber;
                        }
                    }
                    // A new entry selects the current user as uploader even for "gly", and its
                    // upload date defaults to today.
                    this.drpUploadMan.SelectedValue = this.CurrUser.UserId;
                    this.txtUploadDate.Text = String.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The parent id is read from the query string on every save, so an edit opened without
            // oneTimeContractsId stores a null parent.
            string oneTimeContractsId = Request.Params["oneTimeContractsId"];
            string fileId = Request.Params["fileId"];
            Model.EMC_OneTimeSignedContracts newSignedContracts = new Model.EMC_OneTimeSignedContracts();
            newSignedContracts.OneTimeContractsId = oneTimeContractsId;
            newSignedContracts.FileName = this.txtFileName.Text.Trim();
            if (this.drpFileType.SelectedValue != BLL.Const._Null)
            {
                newSignedContracts.FileType = this.drpFileType.SelectedValue.Trim();
            }
            newSignedContracts.FileTypeCode = this.txtFileTypeCode.Text.Trim();
            if (this.drpUploadMan.SelectedValue != BLL.Const._Null)
            {
                newSignedContracts.UploadMan = this.drpUploadMan.SelectedValue;
            }
            newSignedContracts.UploadDate = BLL.Funs.GetNewDateTime(this.txtUploadDate.Text.Trim());
            newSignedContracts.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(fileId))
            {
                newSignedContracts.FileId = fileId;
                // Attachments are matched by ToKeyId equal to the file id; the first match's
                // AttachUrl is copied, and with no match AttachUrl stays null.
                var getAttach = from x in BLL.Funs.DB.AttachFile where x.ToKeyId == fileId select x;
                if (getAttach.Count() > 0)
                {
                    newSignedContracts.AttachUrl = getAttach.First().AttachUrl;
                }
                BLL.OneTimeSignedContractsService.UpdateOneTimeSignedContracts(newSignedContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Signed Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            else
            {
                // hdId may already hold an id that btnAttach_Click created before this first save,
                // so the new row takes that id and matches the files uploaded under it.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    newSignedContracts.FileId = this.hdId.Text.Trim();
                }
                else
                {
                    newSignedContracts.FileId = BLL.SQLHelper.GetNewID(typeof(Model.EMC_OneTimeSignedContracts)); ;
                    // The new id is kept in hdId so a later attach or save on this page uses the
                    // same id.
                    this.hdId.Text = newSignedContracts.FileId;
                }
                var getAttach = from x in BLL.Funs.DB.AttachFile where x.ToKeyId == newSignedContracts.FileId select x;
                if (getAttach.Count() > 0)
                {
                    newSignedContracts.AttachUrl = getAttach.First().AttachUrl;
                }
                BLL.OneTimeSignedContractsService.AddOneTimeSignedContracts(newSignedContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Signed Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            // Hides the dialog and posts back the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // An id is generated before any save so the uploader has a toKeyId to attach files to;
            // btnSave_Click later reuses it as the row's key.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = BLL.SQLHelper.GetNewID(typeof(Model.EMC_OneTimeSignedContracts));
            }
            // Opens the upload window in edit mode with the entry id as toKeyId, a fixed storage
            // path, and the same menu id that the contracts editor uses for its permission check.
            this.PageContext.RegisterStartupScript(WindowAtt.GetShowReference(string.Format("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/SignedContracts&menuId={1}", this.hdId.Text, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")));
        }
    }
}
