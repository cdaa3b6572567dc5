/*
 * Lists template records with their attachments in a paged grid and lets permitted users add,
 * edit, delete and batch-download them. Page_Load applies button permissions and binds the grid
 * once. Paging, page-size changes, deletes and closing the upload window each call BindGrid again,
 * which rebuilds the current page from the database. Add and edit open a shared upload page in
 * WindowAtt, keyed by a record ID and the same menu ID that the permission lookup uses. Batch
 * download copies the selected records' files into a timestamped temp folder, zips it and streams
 * the zip back in the same response.
 */
using System;
using System.Net;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.SupportDocument
{
    public partial class Template : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Permissions and the first bind run only on the initial request; on postbacks the
            // grid keeps its state and each handler rebinds as it needs.
            if (!IsPostBack)
            {
                // Buttons are un-hidden before binding, so the toolbar already matches the user's
                // rights on first render.
                GetButtonPower();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Every template row is read; the LEFT JOIN keeps rows whose uploader has no Sys_User
            // match, and UploadByName is then null for them.
            string strSql = @"SELECT t.TemplateId, 
                                     t.Template, 
                                     t.UploadBy, 
                                     t.UploadDate,
                                     t.AttachUrl,
                                     U.UserName AS UploadByName
                                FROM dbo.SupportDocument_Template AS t
                                LEFT JOIN Sys_User AS U ON U.UserId = t.UploadBy
                                WHERE 1=1 ";
            // The parameter list stays empty, so the query runs with no parameters and no filter
            // beyond WHERE 1=1.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Newest uploads come first, so page 0 shows the latest templates.
            strSql += " ORDER BY t.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter); 
            // RecordCount is set from the full result before paging so the pager can work out the
            // page count, e.g. 45 rows at page size 20 give 3 pages.
            Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable receives Grid1, carrying its PageIndex and PageSize, along with
            // the full table, and its result is what gets bound.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
            // Grid1.Rows holds only the bound page, so only the visible rows' links are rewritten,
            // and that has to happen after DataBind.
            for (int rowIndex = 0; rowIndex < Grid1.Rows.Count; rowIndex++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid1.Rows[rowIndex].FindControl("lbtnUrl1");
                // CommandArgument carries the row's stored attachment path; rows without one keep
                // their link text unchanged.
                string source = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(source))
                {
                    // Backslashes in the stored path become forward slashes before the link markup
                    // is built.
                    source = source.Replace('\\', '/');
                    // ShowAttachment gets the path relative to this page's folder, hence the "../"
                    // prefix.
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", source);
                }
            }
        }
        #endregion

        #region 新增、修改
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // A fresh ID is made before any row exists so the upload page can file attachments
            // under it; type=add marks it as a new record.
            string id = SQLHelper.GetNewID(typeof(Model.SupportDocument_Template));
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(
                String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SupportDocument/Template&menuId={1}", id, "BD66323D-7257-4D9D-8F4A-7D0F8724AB79")));
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // SelectedRowID is empty when no row is selected, which leads to the warning instead
            // of the window.
            string id = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                // Same upload page as add, but with type=edit and the selected template's existing
                // ID.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(
                    String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SupportDocument/Template&menuId={1}", id, "BD66323D-7257-4D9D-8F4A-7D0F8724AB79")));
            }
            else
            {
                Alert.ShowInTop("Please select the record to modify！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除数据
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // With no selected rows nothing is deleted and a warning is shown instead.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is the template ID.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    // Each ID is looked up first, so a template that no longer exists is skipped
                    // rather than deleted.
                    var item = BLL.TemplateService.GetTemplateById(rowID);
                    if (item != null)
                    {
                        BLL.TemplateService.DeleteTemplateById(rowID);
                    }
                }
                // The grid is rebound before the notice so it matches the database; one log entry
                // covers the whole batch, not each row.
                BindGrid();
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Template");
                ShowNotify("Deleted successfully!");
            }
            else
            {
                Alert.ShowInTop("Please select the record to Delete！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 表格双击事件
        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, EventArgs e)
        {
            // Double-click follows the same path as the edit button.
            string id = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(
                    String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SupportDocument/Template&menuId={1}", id, "BD66323D-7257-4D9D-8F4A-7D0F8724AB79")));
            }
            else
            {
                Alert.ShowInTop("Please select the record to modify！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 分页事件
        /// <summary>
        /// 分页、改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be set before BindGrid, because the page slice is taken from
            // it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is the page size as text, converted to the number of rows per
            // page.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 关闭窗口
        /// <summary>
        /// 关闭窗口事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Closing the upload window rebinds so templates added or changed there appear.
            BindGrid();
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the button names granted to the current user for this menu ID, the same ID that
            // is passed to the upload page.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "BD66323D-7257-4D9D-8F4A-7D0F8724AB79");
            // With an empty list no button is un-hidden, so each stays as the markup sets it.
            if (buttonList.Count() > 0)
            {
                // Buttons are only ever shown here, never hidden, and each right is checked on its
                // own.
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                }
                if (buttonList.Contains("Download"))
                {
                    this.btnBatchDownload.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 下载附件
        /// <summary>
        /// 批量下载附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBatchDownload_Click(object sender, EventArgs e)
        {
            //网站的根路径
            string rootPath = Server.MapPath("~/").Replace('\\', '/');
            // With no selection, an alert appears in the parent page and no file work is done.
            if (Grid1.SelectedRowIDArray.Count() > 0)
            {
                string[] rowList = Grid1.SelectedRowIDArray;
                List<string> urlList = new List<string>();
                // Contains on the ID array limits the query to the selected templates, and only to
                // those that have an attachment path.
                var filerecord = from x in Funs.DB.SupportDocument_Template where rowList.Contains(x.TemplateId) && x.AttachUrl != null && x.AttachUrl != "" select x.AttachUrl;  // Mono's LINQ to SQL has no translation of string.IsNullOrEmpty
                if (filerecord != null)
                {
                    urlList = filerecord.ToList();
                }
                //创建一个唯一的文件夹名称，存放这次请求文件
                string fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                // The temp folder sits under FileUpload\Temp in the site root, named Template plus
                // the 14-digit timestamp; rarName gives the download its name.
                string createFileName = rootPath + "FileUpload\\Temp\\Template" + fileName;
                string rarName = "Template_" + fileName;
                if (!System.IO.Directory.Exists(createFileName))
                {
                    System.IO.Directory.CreateDirectory(createFileName);
                }
                // Each attachment is copied into the temp folder under a shortened name; paths
                // missing on disk are skipped.
                foreach (string url in urlList)
                {
                    string sourcePath = rootPath + url.Replace('\\', '/');
                    // The last segment after splitting on '/' is the stored file name.
                    string[] array = sourcePath.Split('/');
                    string oleFileName = array[array.Count() - 1];  //  时间_原有名称.png
                    // Everything up to and including the first '~' is dropped; with no '~',
                    // IndexOf gives -1 and the whole name is kept. E.g. "123~abc_form.docx"
                    // becomes "abc_form.docx".
                    string newFileName = oleFileName.Substring(oleFileName.IndexOf("~") + 1);      // 名称.png
                    // If an underscore remains, the part before the first one is removed; a
                    // leading '_' is simply dropped, so "_form.docx" becomes "form.docx".
                    if (newFileName.Contains("_"))
                    {
                        if (newFileName.Substring(0, 1) == "_")
                        {
                            newFileName = newFileName.Substring(1, newFileName.Length - 1);
                        }
                        else
                        {
                            // Occurrences of the first segment are replaced and the leading '_'
                            // left behind is cut: "abc_form.docx" gives "_form.docx", then
                            // "form.docx".
                            newFileName = newFileName.Replace(newFileName.Split('_')[0], "");
                            newFileName = newFileName.Substring(1);
                        }
                    }
                    string newPath = createFileName + "/" + newFileName;
                    if (System.IO.File.Exists(sourcePath))
                    {
                        // Overwrite is allowed, so a later file with the same shortened name
                        // replaces the earlier copy in the folder.
                        System.IO.File.Copy(sourcePath, newPath, true);
                    }
                }
                // Slashes are normalized before zipping; FileZipDownload writes the zip into this
                // response and closes it.
                FileZipDownload(createFileName.Replace('\\', '/'), rarName);
            }
            else
            {
                Alert.ShowInParent("Please select Download Row!");
            }
        }

        /// <summary>
        /// 下载附件
        /// </summary>
        /// <param name="HttpUrlList"></param>
        /// <returns></returns>
        public string DownloadFileByHttpUrl(List<string> HttpUrlList)
        {
            // Returns a message string instead of throwing; null or empty input gives the
            // no-attachment message.
            if (HttpUrlList == null || HttpUrlList.Count == 0)
            {
                return "没有附件";
            }
            try
            {
                Random r = new Random();
                System.IO.MemoryStream MS = new System.IO.MemoryStream();
                // The zip is built in memory at compression level 6 before anything is written to
                // disk.
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream Out = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(MS);
                Out.SetLevel(6);
                foreach (string Filepath in HttpUrlList)
                {
                    // Blank entries are skipped and add no zip entry.
                    if (!string.IsNullOrWhiteSpace(Filepath))
                    {
                        // Each path is joined to the RootUrl app setting and URL-decoded, which
                        // gives the address to download from.
                        string path = HttpUtility.UrlDecode(System.Configuration.ConfigurationManager.AppSettings["RootUrl"] + Filepath.Replace('\\', '/'));
                        Console.WriteLine(path);
                        string Extension = System.IO.Path.GetExtension(path).ToLower();
                        string filenameEntry = System.IO.Path.GetFileNameWithoutExtension(path);
                        // The entry name is the file name without extension, plus a random number
                        // from 1000 to 9998, plus the lowercased extension; e.g. "a/Form.DOCX"
                        // gives "Form4821.docx".
                        string newFilename = filenameEntry.Substring(filenameEntry.LastIndexOf("/") + 1) + r.Next(1000, 9999).ToString() + Extension;
                        // The entry must be opened before its bytes are written, since Out.Write
                        // goes into the current entry.
                        Out.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(newFilename));
                        // The allowed TLS versions are set process-wide on ServicePointManager
                        // before the request is created.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        var httpRequest = (HttpWebRequest)WebRequest.Create(path);
                        httpRequest.AllowAutoRedirect = true;
                        // A new WebProxy with no address is set on the request, with local bypass
                        // and default credentials.
                        WebProxy proxy1 = new WebProxy(); proxy1.BypassProxyOnLocal = true;  //绕过代理服务器
                        proxy1.UseDefaultCredentials = true; httpRequest.Proxy = proxy1;
                        using (Stream httpWebSteam = httpRequest.GetResponse().GetResponseStream())
                        {
                            // The response is copied in 1024-byte chunks until Read returns 0.
                            byte[] buffer = new byte[1024];
                            int size = 0;
                            while ((size = httpWebSteam.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                Out.Write(buffer, 0, size);
                            }
                            Out.Flush();
                        }
                    }
                }
                // Finish writes the zip directory; the stream is then rewound and copied into a
                // byte array for saving.
                Out.Finish();
                MS.Position = 0;
                MemoryStream memoryStream = MS;
                byte[] data = new byte[memoryStream.Length];
                memoryStream.Read(data, 0, data.Length);
                memoryStream.Seek(0, SeekOrigin.Begin);
                // The zip is saved as Template_ plus a timestamp in this folder on the machine
                // running the code, and the folder is created if missing.
                string path2 = "C:/DownLoad";
                if (!System.IO.Directory.Exists(path2))
                {
                    System.IO.Directory.CreateDirectory(path2);
                }
                string DATETIME = DateTime.Now.ToString("yyyyMMddHHmmss");
                string fileName = "Template" + "_" + DATETIME + ".zip";
                using (System.IO.FileStream fs = new System.IO.FileStream(path2 + "\\" + fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                    return "已下载到C盘Download文件下！";
                }
            }
            catch (Exception ex)
            {
                // Any failure during download or saving is returned as text with the exception
                // details.
                return "下载失败：" + ex.ToString();
            }
        }

        /// <summary>
        /// Zips the folder into a sibling file with the same name plus .zip and sends it as an
        /// attachment.
        /// </summary>
        private void FileZipDownload(string destFilePath, string zipFileName)
        {
            var destZipPath = destFilePath + ".zip";
            System.IO.Compression.ZipFile.CreateFromDirectory(destFilePath, destZipPath);
            System.IO.FileInfo zipFileInfo = new System.IO.FileInfo(destZipPath);
            long fileSize = zipFileInfo.Length;//获取大小
            // Clear drops any page output already buffered, so only the zip is sent.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.ContentType = "application/x-zip-compressed";
            // The file name is URL-encoded as UTF-8 so non-ASCII names survive in the header.
            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(zipFileName + ".zip", System.Text.Encoding.UTF8));
            // Content-Length is the size read from disk, matching the bytes TransmitFile sends.
            HttpContext.Current.Response.AddHeader("Content-Length", fileSize.ToString());
            HttpContext.Current.Response.TransmitFile(destZipPath, 0, fileSize);
            HttpContext.Current.Response.Flush();
            // Close ends the response, so no page markup follows the zip.
            HttpContext.Current.Response.Close();
            // The temp folder and zip are removed only after the file has been transmitted and the
            // response flushed.
            BLL.Funs.DeleteDir(destFilePath);
            System.IO.File.Delete(destZipPath);
        }
        #endregion
    }
}
