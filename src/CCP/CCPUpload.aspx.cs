/*
 * Lists, uploads, deletes and downloads file records tied to one contract item. Page_Load copies
 * the query-string values into hidden fields, and every later call reads them back from there.
 * Records are matched on a single key string built from the item id, the contract number and the
 * selected type. BindGrid runs again after each page change, sort, upload or delete, so the grid
 * always shows fresh data. In view mode the upload form and grid column 5 are hidden.
 */
using Model;
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace FineUIPro.Web.CCP
{
    public partial class CCPUpload : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.hidId.Text = Request["id"];
                this.hidContractNo.Text = Request["contractNo"];
                this.hidccpNo.Text = Request["ccpno"];
                this.hidtype.Text = Request["type"];
                if (this.hidtype.Text == "view")
                {
                    this.Form2.Hidden = true;
                }
                // The ccpno value must parse as an integer; "{0:d3}" pads it to three digits, so 7
                // becomes "007".
                this.Panel1.Title = "File Management(" + string.Format("{0:d3}", int.Parse(this.hidccpNo.Text)) + ")";
                if (!string.IsNullOrEmpty(this.hidId.Text))
                {
                    this.BindGrid(this.hidId.Text, this.hidContractNo.Text);
                }
            }
        }

        #endregion

        /// <summary>
        /// 绑定Grid
        /// </summary>
        public void BindGrid(string id, string contractNo)
        {
            var FilesList = new System.Collections.Generic.List<Model.FilesManagement>();

            // Starts from an always-true predicate so that extra conditions can be joined with
            // And.
            Expression<Func<FilesManagement, bool>> filters = e => true;

            if (!string.IsNullOrEmpty(id))
            {
                // Builds the key from the hidden fields and the type dropdown, not from the
                // parameters. For example, id "12", contract "C-1" and type "A" give
                // "12_合同(C-1)_类型(A)". This must match the FO format in btnSubmit_Click, or new
                // uploads will not show.
                filters = filters.And(p => p.FO == string.Format("{0}_合同({1})_类型({2})", this.hidId.Text, this.hidContractNo.Text, this.ddlType.SelectedValue));
            }

            FilesList = BLL.Funs.DB.FilesManagement.Where(filters).OrderByDescending(p => p.UploadDate).ToList();

            // The record count is set from the full filtered list before GetPagedDataTable cuts
            // out the current page.
            Grid1.RecordCount = FilesList.Count;
            var table = this.GetPagedDataTable(Grid1, FilesList);
            Grid1.DataSource = table;
            Grid1.DataBind();
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                if (this.hidtype.Text == "view")
                {
                    Grid1.Columns[5].Hidden = true;
                }
                var lblLock = (System.Web.UI.WebControls.LinkButton)Grid1.Rows[i].FindControl("lblLock");
                // The link's CommandArgument holds the stored file path. It is shown with forward
                // slashes as an attachment link.
                string attachUrl = lblLock.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(attachUrl))
                {
                    attachUrl = attachUrl.Replace('\\', '/');
                    lblLock.Text = BLL.UploadAttachmentService.ShowAttachment("../", attachUrl);
                }
            }
        }
        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid(hidId.Text, this.hidContractNo.Text);
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.hidId.Text, this.hidContractNo.Text);
        }
        #endregion

        //保存附件
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Model.FilesManagement file = new Model.FilesManagement();


            // A record is still inserted when no file is posted; FileName, FileType, FileLength
            // and FileUrl then stay unset.
            if (ccpFile.HasFile)
            {
                string shortFileName = ccpFile.ShortFileName;
                if (IsServerExecutable(shortFileName))
                {
                    ShowNotify("This file type is not allowed!", MessageBoxIcon.Warning);
                    return;
                }
                // Each upload goes into its own folder named from the current time, under the root
                // path.
                string fileUrl1 = "File\\" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                string rootPath = BLL.Funs.RootPath + fileUrl1;
                if (!string.IsNullOrEmpty(ccpFile.PostedFile.FileName))
                {
                    if (!Directory.Exists(rootPath))
                    {
                        Directory.CreateDirectory(rootPath);
                    }
                    string newShortFileName = shortFileName;
                    string newFileName = rootPath + newShortFileName;
                    ccpFile.SaveAs(newFileName);

                    file.FileName = shortFileName;
                    file.FileType = this.ddlType.SelectedValue;
                    file.FileLength = ccpFile.PostedFile.ContentLength.ToString();
                    // FileUrl is stored relative to the root. The Delete command later joins it to
                    // the site root and strips the file name to find this folder.
                    file.FileUrl = fileUrl1 + newShortFileName;
                }
            }

            file.FileId = System.Guid.NewGuid().ToString();
            // Uses the same key format as BindGrid, so the new row appears when the grid is
            // rebound below.
            file.FO = string.Format("{0}_合同({1})_类型({2})", this.hidId.Text, this.hidContractNo.Text, this.ddlType.SelectedValue);
            file.UploadUser = this.CurrUser.UserName;
            file.UploadDate = System.DateTime.Now;
            file.Remark = this.txtRemark.Text.Trim();
            BLL.Funs.DB.FilesManagement.InsertOnSubmit(file);
            BLL.Funs.DB.SubmitChanges();
            // Clears the upload inputs before the grid is refreshed.
            this.Form2.Reset();
            this.BindGrid(this.hidId.Text, this.hidContractNo.Text);
        }

        private static bool IsServerExecutable(string fileName)
        {
            // Any name containing a colon is refused at once.
            if (fileName.Contains(":"))
            {
                return true;
            }
            // Trailing dots and spaces are trimmed and the case is folded first, so "shell.ASPX. "
            // yields ".aspx" and is blocked.
            string ext = Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant();
            string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".asa", ".axd", ".cer", ".cdx", ".config", ".cshtml", ".vbhtml", ".svc", ".shtml", ".shtm", ".stm", ".soap", ".rem", ".master", ".xamlx", ".htr", ".idc", ".idq", ".php" };
            return blocked.Contains(ext);
        }

        //行操作

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The grid's first data key is the FileId.
            string fileId = Grid1.DataKeys[e.RowIndex][0].ToString();
            Model.FilesManagement file = BLL.Funs.DB.FilesManagement.FirstOrDefault(x => x.FileId == fileId);

            // Delete
            if (e.CommandName == "Delete")
            {
                if (!string.IsNullOrEmpty(fileId))
                {
                    // The file on disk is removed only if it exists, but the database row is
                    // deleted either way.
                    if (file.FileUrl != null && File.Exists(Server.MapPath("~/") + file.FileUrl))
                    {
                        // Removing the file name from FileUrl leaves the timestamp folder. That
                        // folder is deleted only when nothing else is left in it.
                        string filePath = Server.MapPath("~/") + file.FileUrl.Replace(file.FileName, "");
                        File.Delete(Server.MapPath("~/") + file.FileUrl);
                        if (!Directory.EnumerateFileSystemEntries(filePath).Any())
                        {
                            Directory.Delete(filePath);
                        }
                    }
                    BLL.Funs.DB.FilesManagement.DeleteOnSubmit(file);
                    BLL.Funs.DB.SubmitChanges();
                }
                this.BindGrid(this.hidId.Text, this.hidContractNo.Text);
                ShowNotify("Delete Successful!");
            }
            else if (e.CommandName == "IsDownload")
            {
                // Download is allowed only when the user's button list for this menu id includes
                // "Attachment".
                if (BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "C5EC3424-6F48-4383-AC12-AE5AB44C6B5E").Contains("Attachment"))
                {
                    ShowFile(file.FileUrl);
                }
                else
                {
                    ShowNotify("No permission, please contact the administrator", MessageBoxIcon.Warning);
                }
            }
        }

    }
}
