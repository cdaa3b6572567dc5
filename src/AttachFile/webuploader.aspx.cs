/*
 * Manages the attachment list for one record, identified by a key id and a menu id, and lets the
 * user download, delete and save the files on that list. On first load the query string fills the
 * ViewState properties, and the file type picks one of three session slots; all three slots are
 * cleared and the grid is bound. The list is a JArray held in that session slot. It is loaded
 * lazily from the AttachSource JSON of the matching AttachFile row. Deletes change this session
 * list and remove files from disk, and save writes it back together with a comma-joined AttachUrl.
 * A separate button creates attachment rows from the AttachUrl values of two other tables.
 */
using System;
using System.IO;
using System.Linq;
using BLL;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Text;

namespace FineUIPro.Web.AttachFile
{
    public partial class webuploader : PageBase
    {
        #region 属性
        /// <summary>
        /// 外键ID
        /// </summary>
        public string ToKeyId
        {
            get
            {
                // ViewState carries the value across postbacks; the getter returns null if the
                // page was opened without the matching query-string value.
                return (string)ViewState["ToKeyId"];
            }
            set
            {
                ViewState["ToKeyId"] = value;
            }
        }

        /// <summary>
        /// 文件存放路径
        /// </summary>
        public string AttachPath
        {
            get
            {
                return (string)ViewState["AttachPath"];
            }
            set
            {
                ViewState["AttachPath"] = value;
            }
        }

        /// <summary>
        /// Key of the session slot that holds this page's JArray; it is set only on the first load
        /// and read by every list operation.
        /// </summary>
        public string sessionName
        {
            get
            {
                return (string)ViewState["sessionName"];
            }
            set
            {
                ViewState["sessionName"] = value;
            }
        }

        /// <summary>
        /// Session name and attach path joined by "|", for example "AttachFile.webuploader1|Docs"
        /// when fileType is "1" and path is "Docs".
        /// </summary>
        public string ParamStr
        {
            get
            {
                return (string)ViewState["ParamStr"];
            }

            set
            {
                ViewState["ParamStr"] = value;
            }
        }

        /// <summary>
        /// 附件类型：1 最终附件，2 会签附件 3操作日志也是2.0
        /// </summary>
        public string FileType
        {
            get
            {
                return (string)ViewState["FileType"];
            }

            set
            {
                ViewState["FileType"] = value;
            }
        }
        public string MenuId
        {
            get
            {
                return (string)ViewState["MenuId"];
            }

            set
            {
                ViewState["MenuId"] = value; 
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The toolbar is shown only when the edit query-string value is exactly "1".
                this.GetButtonPower(Request.QueryString["edit"]);

                this.btnDelete.OnClientClick = this.Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // The confirm text embeds a client-side expression so the dialog shows the current
                // number of selected rows.
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;个文件吗？", this.Grid1.GetSelectedCountReference());
                this.ToKeyId = Request.QueryString["toKeyId"];
                this.AttachPath = Request.QueryString["path"];
                this.MenuId = Request.QueryString["menuId"];
                this.FileType = Request.QueryString["fileType"];
                // Only "1" and "2" get their own slots; any other value, including a missing
                // fileType, falls through to slot 3.
                if (FileType == "1") {
                    this.sessionName = "AttachFile.webuploader1";
                } else if (FileType == "2") {
                    this.sessionName = "AttachFile.webuploader2";
                } else {
                    this.sessionName = "AttachFile.webuploader3";
                }
                this.ParamStr = sessionName + "|" + this.AttachPath;
                // Clearing all three slots forces GetSourceData to reload from the database
                // instead of reusing a list left from an earlier visit, which discards any unsaved
                // edits held in session.
                Session["AttachFile.webuploader1"] = null;
                Session["AttachFile.webuploader2"] = null;
                Session["AttachFile.webuploader3"] = null;
                this.BindGrid();
            }
            else
            {
                // A client postback with the argument "RebindGrid" redraws the grid from the
                // session list without reloading it from the database.
                if (GetRequestEventArgument() == "RebindGrid")
                {
                    BindGrid();
                }
            }
        }

        private void BindGrid()
        {
            Grid1.DataSource = this.GetSourceData();
            Grid1.DataBind();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Each selected row is deleted in turn; DeleteRow stores the updated list back in
            // session after every call, so the removals accumulate before the single rebind.
            foreach (string rowID in Grid1.SelectedRowIDArray)
            {
                DeleteRow(rowID);
            }
            BindGrid();
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // A row-level delete is allowed only when the current URL carries edit=1;
                // otherwise only a notice is shown.
                if (Request.QueryString["edit"] == "1")
                {
                    DeleteRow(e.RowID);
                    BindGrid();
                }
                else
                {
                    ShowNotify("您没有删除附件权限，请与管理员联系!");
                }
            }
            if (e.CommandName == "Attach")
            {
                //文件名
                JArray data = GetSourceData();
                // Finds the list entry whose "id" equals the clicked row id and streams its saved
                // file.
                for (int rowIndex = 0, count = data.Count; rowIndex < count; rowIndex++)
                {
                    JObject extendedProperty = data[rowIndex] as JObject;
                    if (extendedProperty.Value<string>("id") == e.RowID)
                    {
                        try
                        {
                            //保存后的文件名
                            string saveShowName = extendedProperty.Value<string>("savedName");
                            string filePath = Funs.RootPath + AttachPath + "\\" + saveShowName;
                            FileInfo DownloadFile = new FileInfo(filePath);
                            // The placeholder image is sent instead when savedName is empty, the
                            // combined path resolves outside Funs.RootPath (for example a
                            // savedName containing "..\\..\\"), or the file does not exist.
                            if (string.IsNullOrEmpty(saveShowName) || !IsUnderFolder(filePath, Funs.RootPath) || !DownloadFile.Exists)
                            {
                                filePath = Funs.RootPath + "Images//Null.jpg";
                                DownloadFile = new FileInfo(filePath);
                            }
                            string showName = Path.GetFileName(filePath);
                            long fileLength = DownloadFile.Length;
                            HttpContext.Current.Response.Clear();
                            HttpContext.Current.Response.ContentType = "application/x-zip-compressed";
                            // The file name is URL-encoded as UTF-8 so that non-ASCII names reach
                            // the browser intact; the content type is the same for every file.
                            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(showName, Encoding.UTF8));
                            HttpContext.Current.Response.AddHeader("Content-Length", fileLength.ToString());
                            // Transmitting, flushing and closing ends the response here; any
                            // exception in this block is caught and ignored, so a failed download
                            // shows no message.
                            HttpContext.Current.Response.TransmitFile(filePath, 0, fileLength);
                            HttpContext.Current.Response.Flush();
                            HttpContext.Current.Response.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first call for a slot queries rows by ToKeyId and MenuId and parses the AttachSource
        /// of the first match; with no match an empty JArray is stored. Later calls return whatever
        /// is in the slot without touching the database.
        /// </summary>
        private JArray GetSourceData()
        {
            if (Session[this.sessionName] == null)
            {
                //文件列表页面数据源
                var attachFile = from x in Funs.DB.AttachFile where x.ToKeyId == ToKeyId && x.MenuId == MenuId select x;
                if (attachFile.Count() > 0)
                {
                    Session[this.sessionName] = JArray.Parse(attachFile.First().AttachSource);
                }
                else
                {
                    Session[this.sessionName] = new JArray();
                }
            }
            return (JArray)Session[this.sessionName];
        }

        private void DeleteRow(string rowId)
        {
            JArray data = GetSourceData();
            // The count is read once, so the loop relies on the break after RemoveAt; only the
            // first entry with the given id is removed.
            for (int rowIndex = 0, count = data.Count; rowIndex < count; rowIndex++)
            {
                JObject extendedProperty = data[rowIndex] as JObject;
                if (extendedProperty.Value<string>("id") == rowId)
                {
                    try
                    {
                        string saveShowName = extendedProperty.Value<string>("savedName");
                        // The delete path is built from Server.MapPath of the application root,
                        // whereas downloads use Funs.RootPath. The file is removed only if it
                        // resolves inside that root. If the delete fails, the entry is still taken
                        // off the list.
                        string deletePath = Server.MapPath("~/" + this.AttachPath + "\\" + saveShowName);
                        if (IsUnderFolder(deletePath, Server.MapPath("~/")))
                        {
                            File.Delete(deletePath);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    data.RemoveAt(rowIndex);
                    break;
                }
            }
            Session[this.sessionName] = data;
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, which resolves ".." segments. The appended
        /// separator stops "C:\\Web" from matching "C:\\Website\\a.txt", and the comparison ignores
        /// case.
        /// </summary>
        private static bool IsUnderFolder(string filePath, string folder)
        {
            string basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Model.SGGLDB db = Funs.DB;
            JArray data = GetSourceData();
            string attachUrl = string.Empty;
            // Builds one "path\\savedName," item per entry. For example, AttachPath "Up/Doc" with
            // files a.pdf and b.pdf gives "Up\\Doc\\a.pdf,Up\\Doc\\b.pdf" after the slashes are
            // replaced and the trailing comma is trimmed. An empty list leaves an empty string.
            for (int rowIndex = 0, count = data.Count; rowIndex < count; rowIndex++)
            {
                JObject extendedProperty = data[rowIndex] as JObject;
                attachUrl += AttachPath + "\\" + extendedProperty.Value<string>("savedName") + ",";
            }
            if (!string.IsNullOrEmpty(attachUrl))
            {
                attachUrl = attachUrl.Replace('/', '\\');
                attachUrl = attachUrl.Substring(0, attachUrl.LastIndexOf(","));
            }

            var attachFile = from x in db.AttachFile where x.ToKeyId == ToKeyId && x.MenuId == MenuId select x;
            // Inserts a row when none matches the key and menu; otherwise it updates the first
            // match. Either way AttachSource receives the session list serialised as JSON text.
            if (attachFile.Count() == 0)
            {
                Model.AttachFile newAttachFile = new Model.AttachFile
                {
                    ToKeyId = ToKeyId,
                    AttachSource = data.ToString(),
                    AttachUrl = attachUrl,
                    MenuId = MenuId
                };
                AttachFileService.AddAttachFile(newAttachFile);
            }
            else
            {
                Model.AttachFile updateAttachFile = db.AttachFile.FirstOrDefault(x => x.AttachFileId == attachFile.First().AttachFileId);
                if (updateAttachFile != null)
                {
                    updateAttachFile.ToKeyId = ToKeyId;
                    updateAttachFile.AttachSource = data.ToString();
                    updateAttachFile.AttachUrl = attachUrl;
                    updateAttachFile.MenuId = MenuId;
                    AttachFileService.updateAttachFile(updateAttachFile);
                }
            }
            ShowNotify("提交成功!");
            // The startup script hides the active window and posts back to the page that opened
            // it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        #region 保存、关闭、刷新父页面的方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="isEnabelEdit"></param>
        private void GetButtonPower(string isEnabelEdit)
        {
            if (isEnabelEdit == "1")
            {
                this.toolBar1.Hidden = false;
            }
            else
            {
                this.toolBar1.Hidden = true;
            }
        }

        protected void btnChange_Click(object sender, EventArgs e)
        {
            // Both loops call InsertAttachFile with a fixed menu id per table; that method skips
            // empty URLs and records that already have an attachment row.
            var Common_LawRegulation = from x in Funs.DB.Common_LawRegulation select x;

            foreach (var item in Common_LawRegulation)
            {
                this.InsertAttachFile(item.LawRegulationId, item.AttachUrl, "96DE448F-0629-40BC-2222-3E79686D3343");
            }

            var Common_ConstructionStandardList = from x in Funs.DB.Common_ConstructionStandardList select x;

            foreach (var item in Common_ConstructionStandardList)
            {
                this.InsertAttachFile(item.StandardId, item.AttachUrl, "46EE9F79-64CF-4BF4-2222-67E73B1ECB2F");
            }

        }
        
        /// <summary>
        /// 对附件的处理
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="attachUrl"></param>
        private void InsertAttachFile(string ID, string attachUrl, string menuId)
        {
            if (!string.IsNullOrEmpty(attachUrl))
            {
                // The lookup uses ToKeyId only; an existing row is changed only when its MenuId is
                // empty, in which case it is given this menu id.
                var getattach = (from x in Funs.DB.AttachFile where x.ToKeyId == ID select x).FirstOrDefault();
                if (getattach == null)
                {

                    Model.AttachFile newAttachFile = new Model.AttachFile();
                    newAttachFile.AttachFileId = SQLHelper.GetNewID(typeof(Model.AttachFile));
                    newAttachFile.ToKeyId = ID;
                    string attachSource = string.Empty;

                    // The display name is taken after the last "~", or after the last backslash if
                    // there is none. For example, "Law\\ab~rule.pdf" gives showName "rule.pdf",
                    // type "pdf" and savedName "ab~rule.pdf". With neither character present, the
                    // index is -1 and the whole string is used.
                    int tempSplitLocation = attachUrl.LastIndexOf("~");                 

                    if (tempSplitLocation < 0)
                    {
                        tempSplitLocation = attachUrl.LastIndexOf("\\");
                    }

                    string showName = attachUrl.Substring(tempSplitLocation + 1);
                    string type = attachUrl.Substring(attachUrl.LastIndexOf(".") + 1);
                    string savedName = attachUrl.Substring(attachUrl.LastIndexOf("\\") + 1);
                    string id = SQLHelper.GetNewID(typeof(Model.AttachFile));

                    // The one-entry JSON array is built by string concatenation, with size fixed
                    // at 100 and the entry id taken from a fresh GetNewID call.
                    attachSource = "[  {    \"name\": \"" + showName + "\",    \"type\": \"" + type + "\",    \"savedName\": \"" + savedName + "\",    \"size\": 100,    \"id\": \"" + SQLHelper.GetNewID(typeof(Model.AttachFile)) + "\"  }]";
                    newAttachFile.AttachSource = attachSource;

                    // For this one menu id, "\\File\\" in the stored URL becomes
                    // "FileUpload\\HSSE\\"; for every other menu id, "\\Law\\" becomes
                    // "\\Common\\".
                    if (menuId == "9D99A981-7380-4085-3333-8C3B1AFA6202")
                    {
                        newAttachFile.AttachUrl = attachUrl.Replace("\\File\\", "FileUpload\\HSSE\\");                        
                    }
                    else
                    {
                        newAttachFile.AttachUrl = attachUrl.Replace("\\Law\\", "\\Common\\");                        
                    }

                    newAttachFile.MenuId = menuId;
                    Funs.DB.AttachFile.InsertOnSubmit(newAttachFile);
                    Funs.DB.SubmitChanges();
                }
                else
                {
                    if (string.IsNullOrEmpty(getattach.MenuId))
                    {
                        getattach.MenuId = menuId;
                        Funs.DB.SubmitChanges();
                    }
                }
            }
        }
        #endregion
    }
}
