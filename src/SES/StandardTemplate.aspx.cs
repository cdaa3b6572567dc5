/*
 * Lists uploaded standard template files grouped by template type, and lets permitted users add,
 * edit, delete and batch-download them. A tree built on first load holds a root node with id "0"
 * and one clickable node per template type. The selected node id is the filter BindGrid applies to
 * a parameterised query, and every action that changes data or paging rebinds through it. Adding
 * and editing open a shared upload window, and closing it rebinds the grid. Batch download copies
 * the selected rows' files into a temporary folder, and FileZipDownload zips that folder and
 * streams the zip to the browser.
 */
using BLL;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class StandardTemplate : PageBase
    {
        /// <summary>
        /// Button rights and the tree are set up only on the first request. BindGrid is not called
        /// here, so no rows load until a node is clicked or Search is used.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.GetButtonPower();
                InitTreeMenu();
            }
        }

        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps repeated calls from duplicating nodes. The root id "0" is what
            // BindGrid and btnAdd_Click treat as no particular type.
            this.tvStandardTemp.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "Template Type";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvStandardTemp.Nodes.Add(rootNode);
            this.BoundTree(rootNode.Nodes);
        }

        /// <summary>
        /// Adds one flat, click-enabled child per template type, in the order the service returns
        /// them. An empty list leaves only the root.
        /// </summary>
        private void BoundTree(TreeNodeCollection nodes)
        {
            List<Model.Base_TemplateType> list = BLL.TemplateTypeService.GetTemplateTypeList();
            if (list.Count() > 0)
            {
                TreeNode singleNode = null;
                foreach (var item in list)
                {
                    singleNode = new TreeNode();
                    singleNode.Text = item.TemplateType;
                    singleNode.NodeID = item.TemplateTypeId;
                    singleNode.EnableClickEvent = true;
                    nodes.Add(singleNode);
                }
            }
        }
        #endregion

        #region 选中模板类型
        /// <summary>
        /// 选中模板类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvStandardTemp_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Clicking a type node rebinds the grid filtered to that type.
            this.BindGrid(tvStandardTemp.SelectedNodeID);
        }
        #endregion

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="temp"></param>
        private void BindGrid(string temp)
        {
            // WHERE 1=1 lets optional filters be appended with AND. The type id is passed as a
            // parameter rather than concatenated. The root, null or no selection returns templates
            // of all types, newest upload first.
            string strSql = @"SELECT t.TemplateId, 
                                     t.UploadMan, 
                                     t.UploadDate, 
                                     t.AttachUrl,
                                     U.UserName AS UploadManName,
									 typ.TemplateType
                                FROM dbo.StandardTemplate AS t
                                LEFT JOIN Sys_User AS U ON U.UserId = t.UploadMan
								LEFT JOIN dbo.Base_TemplateType typ ON typ.TemplateTypeId = t.TemplateTypeId
                                WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.tvStandardTemp.SelectedNodeID != "0" && this.tvStandardTemp.SelectedNodeID != null)
            {
                strSql += " AND t.TemplateTypeId = @TemplateTypeId";
                listStr.Add(new SqlParameter("@TemplateTypeId", this.tvStandardTemp.SelectedNodeID));
            }
            strSql += " ORDER BY t.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // All matching rows are fetched, RecordCount gets the full count for the pager, and
            // GetPagedDataTable cuts out the current page. PageIndex and PageSize must therefore
            // be set before this call.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
            // 获取行绑定对象，动态绑定hyperlink控件
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // Each row's LinkButton carries the attachment path in CommandArgument.
                // Backslashes become forward slashes before ShowAttachment builds the link text
                // with the "../" prefix, and rows with no path keep their bound text.
                System.Web.UI.WebControls.LinkButton link = (System.Web.UI.WebControls.LinkButton)Grid1.Rows[i].FindControl("lbtnUrl1");
                string attAchUrl1 = link.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(attAchUrl1))
                {
                    attAchUrl1 = attAchUrl1.Replace('\\', '/');
                    link.Text = UploadAttachmentService.ShowAttachment("../",  attAchUrl1);
                }
            }
        }

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Search rebinds for any selected node, including the root; with nothing selected it
            // does nothing.
            if (!string.IsNullOrEmpty(this.tvStandardTemp.SelectedNodeID))
            {
                BindGrid(this.tvStandardTemp.SelectedNodeID);
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // A concrete type must be selected because its id becomes toKeyId for the upload. The
            // root or no selection only shows a warning.
            if (this.tvStandardTemp.SelectedNodeID != "0" && this.tvStandardTemp.SelectedNodeID != null && this.tvStandardTemp.SelectedNodeID != string.Empty)
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/StandardTemplate&menuId={1}", this.tvStandardTemp.SelectedNodeID, "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")));
            }
            else
            {
                Alert.ShowInTop("Please Select Template Type！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit passes the selected template's row id as toKeyId, with type=edit. Add instead
            // passes the type id with type=add.
            string id = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/StandardTemplate&menuId={1}", id, "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")));
            }
            else
            {
                Alert.ShowInTop("Please select the record to modify！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除点击事件
        /// <summary>
        /// 删除点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Each selected index is mapped to its first data key, the template id, and ids whose
            // record is already gone are skipped. The grid is rebound once after the loop, and one
            // log entry covers the whole batch.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    var anTemplate = BLL.StandardTemplateService.GetStandardTemplateById(id);
                    if (anTemplate != null)
                    {
                        BLL.StandardTemplateService.DeleteStandardTemplateById(id);
                    }
                }
                BindGrid(tvStandardTemp.SelectedNodeID);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Standard Template");
                ShowNotify("Deleted successfully!");
            }
            else
            {
                Alert.ShowInTop("Please select the record to Delete！", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, EventArgs e)
        {
            // Double-click opens the same edit window as btnEdit_Click.
            string id = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(id))
            {
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/StandardTemplate&menuId={1}", id, "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")));
            }
            else
            {
                Alert.ShowInTop("Please select the record to modify！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging only changes the grid's state and rebinds; BindGrid does the slicing.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(tvStandardTemp.SelectedNodeID);
        }
        #endregion

        #region 设置行数
        /// <summary>
        /// 设置行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen size is applied before rebinding so GetPagedDataTable slices with it. A
            // list value that is not an integer makes Convert.ToInt32 throw.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid(tvStandardTemp.SelectedNodeID);
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>      
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds on close so that files added or changed in the upload window show up.
            this.BindGrid(this.tvStandardTemp.SelectedNodeID);
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Each of the four buttons is shown only when its right name is in the user's list for
            // this menu id. None is ever hidden here.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                }
                if (buttonList.Contains("BatchDownload"))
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

        #region 批量下载
        /// <summary>
        /// 批量下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBatchDownload_Click(object sender, EventArgs e)
        {
            // 项目根目录
            var rootPath = Server.MapPath("~/").Replace('\\', '/');
            // Nothing happens without a selected row. The selected ids are matched against
            // StandardTemplate rows, and only rows with a non-empty AttachUrl are kept.
            if (Grid1.SelectedRowIDArray.Count() == 0)
            {
                Alert.ShowInParent("Please select Download Row!");
                return;
            }
            else
            {
                var rowList = Grid1.SelectedRowIDArray; // 选择行
                List<string> fileUrlSource = new List<string>();

                fileUrlSource = (from x in BLL.Funs.DB.StandardTemplate
                                 where rowList.Contains(x.TemplateId) && x.AttachUrl != null && x.AttachUrl != ""
                                 select x.AttachUrl).ToList();

                // The second-resolution timestamp, 14 digits, names both the temporary folder
                // under FileUpload\Temp and the zip.
                string newFileDir = DateTime.Now.ToString("yyyyMMddHHmmss");
                string destFilePath = rootPath + "FileUpload\\Temp" + "\\" + "StandardTemplate_" + newFileDir;
                string zipFileName = "StandardTemplate_" + newFileDir;
                if (!Directory.Exists(destFilePath))
                {
                    Directory.CreateDirectory(destFilePath);
                }
                // 拷贝文件
                foreach (var item in fileUrlSource)
                {
                    // The stored relative path is joined to the site root with forward slashes,
                    // and the last segment is the stored file name.
                    var aturl = rootPath + item.Replace('\\', '/');
                    var attStr = aturl.Split('/');
                    var fileName = attStr[attStr.Count() - 1];
                    // The display name starts after the first "~"; with no "~", IndexOf gives -1
                    // and the whole name is kept. A name that then starts with "_" loses that
                    // character. Otherwise the part before the first "_" and the underscore itself
                    // are dropped, so abc_report.docx becomes report.docx. A name without "_" is
                    // used unchanged.
                    string backName = fileName.Substring(fileName.IndexOf("~") + 1);
                    if (backName.Contains("_"))
                    {
                        if (backName.Substring(0, 1) == "_")
                        {
                            backName = backName.Substring(1, backName.Length - 1);
                        }
                        else
                        {
                            backName = backName.Replace(backName.Split('_')[0], "");
                            backName = backName.Substring(1);
                        }
                    }
                    var destFile = destFilePath + "/" + backName;
                    // For example, a second report.docx becomes report(1).docx and a third becomes
                    // report(2).docx.
                    int dupIndex = 1;
                    while (System.IO.File.Exists(destFile))
                    {
                        destFile = destFilePath + "/" + Path.GetFileNameWithoutExtension(backName) + "(" + dupIndex++ + ")" + Path.GetExtension(backName);
                    }
                    // Files missing on disk are skipped without notice. Two sources that reduce to
                    // the same name get a numbered suffix, so each keeps its own file.
                    if (System.IO.File.Exists(aturl))
                    {
                        // Copy is allowed to overwrite, although the loop above has already picked
                        // a free name.
                        System.IO.File.Copy(aturl, destFile, true);
                    }
                }
                // 压缩
                FileZipDownload(destFilePath.Replace('\\', '/'), zipFileName);
                // FileZipDownload has already closed the response, so nothing else is sent.
                return;
            }
        }

        /// <summary>
        /// 批量下载http文件
        /// </summary>
        /// <param name="HttpUrlList">文件集合</param>
        /// <returns></returns>
        public string DownloadFileByHttpUrl(List<string> HttpUrlList)
        {
            // Builds a zip in memory from files fetched over HTTP and writes it to a folder on the
            // server's disk. It returns a status message instead of throwing. Null or empty input
            // returns a message at once.
            if (HttpUrlList == null || HttpUrlList.Count == 0)
            {
                return "没有附件";
            }
            try
            {
                //记录写入一个随机数
                Random rand1 = new Random();
                MemoryStream ms = new MemoryStream();
                var zipStream = new ZipOutputStream(ms);

                // Level 6 is a middle setting on SharpZipLib's 0 to 9 scale, trading speed against
                // size.
                zipStream.SetLevel(6);

                foreach (var item in HttpUrlList)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        // Each URL is the RootUrl app setting plus the item with slashes
                        // normalised, then URL-decoded. Blank items are skipped.
                        string url = System.Web.HttpUtility.UrlDecode(System.Configuration.ConfigurationManager.AppSettings["RootUrl"] + item.Replace('\\', '/'));
                        
                        Console.WriteLine(url);
                        //设置压缩文件中文件名
                        string strSuffix = System.IO.Path.GetExtension(url).ToLower();
                        string strFileOnly = System.IO.Path.GetFileNameWithoutExtension(url);
                        // The entry name is the file name without extension, then a random number
                        // from 1000 to 9999 (the upper bound 10000 is exclusive), then the
                        // lowercased extension. Plan.PDF might become Plan4821.pdf, and the random
                        // part lowers the chance of equal names clashing inside the zip.
                        string strEntryName = strFileOnly.Substring(strFileOnly.LastIndexOf("/") + 1) + rand1.Next(1000, 9999).ToString() + strSuffix; 
                        zipStream.PutNextEntry(new ZipEntry(strEntryName));

                        //获取需要下载的文件的流
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                        request.AllowAutoRedirect = true;
                        WebProxy _wp = new WebProxy();
                        _wp.BypassProxyOnLocal = true;
                        _wp.UseDefaultCredentials = true;
                        request.Proxy = _wp;
                        using (Stream stream = request.GetResponse().GetResponseStream())
                        {
                            byte[] buffer = new byte[1024];
                            int n = 0;
                            // The response is copied into the current zip entry in 1 KB chunks
                            // until Read returns 0.
                            while ((n = stream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                zipStream.Write(buffer, 0, n);
                            }
                            // 写文件
                            zipStream.Flush();
                        }
                    }
                }
                // Finish writes the zip's central directory. The stream is then rewound and copied
                // into a byte array of its full length.
                zipStream.Finish();
                ms.Position = 0;

                MemoryStream stream1 = new MemoryStream();
                stream1 = ms;
                byte[] buffer1 = new byte[stream1.Length];
                stream1.Read(buffer1, 0, buffer1.Length);
                stream1.Seek(0, SeekOrigin.Begin);

                //设置路径
                string _FilePath = "C:/DownLoad";
                // The zip is saved on the server under a fixed folder, which is created if
                // missing. It is named with the same timestamp pattern as the batch download.
                if (!Directory.Exists(_FilePath))
                {
                    Directory.CreateDirectory(_FilePath);
                }
                //保存到文件
                string saveTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                string strFileName = "StandardTemplate" + "_" + saveTime + ".zip";
                var tempFile = _FilePath + "\\" + strFileName;
                using (FileStream stream = new FileStream(tempFile, FileMode.Create, FileAccess.Write))
                {
                    stream.Write(buffer1, 0, buffer1.Length);
                    stream.Close();
                    return "已下载到C盘Download文件下！";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one HTTP request, ends the whole batch and returns the
                // exception text inside the message.
                return "下载失败：" + ex.ToString();
            }
        }

        /// <summary>
        /// 下载服务器文件
        /// </summary>
        /// <param name="destFilePath">文件路径</param>
        /// <param name="zipFileName">文件名</param>
        private void FileZipDownload(string destFilePath, string zipFileName)
        {
            // The zip is created beside the folder and named after it plus .zip, so the folder
            // must already hold every copied file. An empty folder gives a zip with no entries.
            string zipFileDir = destFilePath + ".zip";

            System.IO.Compression.ZipFile.CreateFromDirectory(destFilePath, zipFileDir);
            System.IO.FileInfo file = new System.IO.FileInfo(zipFileDir);
            long fileLength = file.Length;

            // The response is cleared and then sent as an attachment with a UTF-8 URL-encoded file
            // name and an explicit length. It is then flushed and closed, which ends the request.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.ContentType = "application/x-zip-compressed";
            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(zipFileName + ".zip", System.Text.Encoding.UTF8));
            HttpContext.Current.Response.AddHeader("Content-Length", fileLength.ToString());
            HttpContext.Current.Response.TransmitFile(zipFileDir, 0, fileLength);
            HttpContext.Current.Response.Flush();
            HttpContext.Current.Response.Close();

            // The temporary folder and zip are deleted only after Flush has pushed the transmitted
            // file out; deleting them earlier would leave nothing to send.
            BLL.Funs.DeleteDir(destFilePath);
            System.IO.File.Delete(zipFileDir);
        }
        #endregion
    }
}
