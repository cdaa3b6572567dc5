/*
 * Lists, adds and deletes the files attached to one FO number. On first load the FO and an
 * evaluate-type flag are read from the query string into hidden fields, so paging, sorting, upload
 * and delete postbacks all rebind with the same FO. When the flag is "1", upload and delete are
 * both refused. An upload is saved under a per-timestamp folder below Funs.RootPath and recorded
 * in FilesManagement with its relative path. A delete removes the disk file, then its folder once
 * empty, then the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.Evaluation
{
    public partial class EvaluationUpload : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.hidFo.Text = Request["fo"];
                this.Panel1.Title = "File Management("+ this.hidFo.Text + ")";
                this.hidIsEvaluateType.Text = Request["evaluatetype"];
                // With no "fo" in the query string the grid stays unbound and empty.
                if (!string.IsNullOrEmpty(this.hidFo.Text))
                {
                    BindGrid(this.hidFo.Text);
                }
            }
        }
        public void BindGrid(string FoNo)
        {
            var tb = new List<Model.FilesManagement>();

            var q = from x in Funs.DB.FilesManagement select x;

            if (!string.IsNullOrEmpty(FoNo))
            {
                // The FO is trimmed before comparison, so stray spaces in the query string still
                // match the stored FO.
                q = q.Where(p => p.FO == FoNo.Trim());
            }

            tb = q.OrderByDescending(p => p.UploadDate).ToList();

            // RecordCount is taken from the full, unpaged list so the pager counts every file of
            // the FO, not just the current page.
            Grid1.RecordCount = tb.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(this.hidFo.Text);
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.hidFo.Text);
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The same "1" check guards Grid1_RowCommand, so an evaluated FO can neither gain nor
            // lose files.
            if (this.hidIsEvaluateType.Text == "1")
            {
                Alert.ShowInParent("You have already evaluated " + this.hidFo.Text + "!");
                return;
            }

            Model.FilesManagement newFile = new Model.FilesManagement();

            if (this.foFile.HasFile)
            {
                string shortName = this.foFile.ShortFileName;
                // Checked before any folder is created, so a rejected name leaves nothing on disk.
                if (IsServerExecutable(shortName))
                {
                    Alert.ShowInParent("This file type is not allowed!");
                    return;
                }

                //相对地址
                string path = "File\\" + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                //绝对地址
                string serverPath = BLL.Funs.RootPath + path;
                // FileUrl stores only the relative part (File\<timestamp>\<name>), while the file
                // is written under the absolute serverPath built from Funs.RootPath.
                if (!string.IsNullOrEmpty(this.foFile.PostedFile.FileName))
                {
                    if (!System.IO.Directory.Exists(serverPath))
                    {
                        System.IO.Directory.CreateDirectory(serverPath);
                    }
                    string serverFileName = serverPath + shortName;
                    foFile.SaveAs(serverFileName);

                    newFile.FileName = shortName;
                    newFile.FileType = this.ddlType.SelectedValue;
                    newFile.FileLength = this.foFile.PostedFile.ContentLength.ToString();
                    newFile.FileUrl = path + shortName;
                }
            }
            // The record is inserted even without a chosen file; FileName, FileType, FileLength
            // and FileUrl then stay unset, and Grid1_RowCommand skips the disk step for such rows
            // because FileUrl is null.
            newFile.FileId = Guid.NewGuid().ToString();
            newFile.FO = this.hidFo.Text;
            newFile.UploadUser = this.CurrUser.UserName;
            newFile.UploadDate = DateTime.Now;
            newFile.Remark = this.txtRemark.Text.Trim();
            Funs.DB.FilesManagement.InsertOnSubmit(newFile);
                Funs.DB.SubmitChanges();
            // Clears the upload form after the insert, before the grid is rebound to show the new
            // row.
            Form2.Reset();
            BindGrid(this.hidFo.Text);
        }

        /// <summary>
        /// Rejects any name containing ':' (on NTFS that form can address an alternate data
        /// stream). Trailing dots and spaces are trimmed before the extension is read, because
        /// Windows drops them when saving. For example, "page.ASPX. " becomes "page.ASPX", which
        /// gives ".aspx" and is blocked.
        /// </summary>
        private static bool IsServerExecutable(string fileName)
        {
            if (fileName.Contains(":"))
            {
                return true;
            }
            string ext = System.IO.Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant();
            string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".asa", ".axd", ".cer", ".cdx", ".config", ".cshtml", ".vbhtml", ".svc", ".shtml", ".shtm", ".stm", ".soap", ".rem", ".master", ".xamlx", ".htr", ".idc", ".idq", ".php" };
            return blocked.Contains(ext);
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (this.hidIsEvaluateType.Text == "1")
            {
                Alert.ShowInParent("You have already evaluated " + this.hidFo.Text + "!");
                return;
            }
            if (e.CommandName == "Delete")
            {
                // The grid's first data key is the FileId of the clicked row.
                string fileId = Grid1.DataKeys[e.RowIndex][0].ToString();
                if (!string.IsNullOrEmpty(fileId))
                {
                    var er = Funs.DB.FilesManagement.FirstOrDefault(p => p.FileId == fileId);
                    if (er.FileUrl != null)
                    {
                        string fullPath = Server.MapPath("~/") + er.FileUrl;
                        if (System.IO.File.Exists(fullPath))
                        {
                            // Removing the file name from FileUrl leaves the timestamp folder it
                            // was saved in.
                            string filePath = Server.MapPath("~/") + er.FileUrl.Replace(er.FileName, "");
                            System.IO.File.Delete(fullPath);
                            // The folder is removed only when no other file or subfolder remains
                            // in it.
                            if (!System.IO.Directory.EnumerateFileSystemEntries(filePath).Any())
                            {
                                System.IO.Directory.Delete(filePath);
                            }
                              
                        }
                    }
                    Funs.DB.FilesManagement.DeleteOnSubmit(er);
                        Funs.DB.SubmitChanges();
                }
                BindGrid(this.hidFo.Text);
                ShowNotify("Delete Successful!");
            }
            
        }
    }
}
