/*
 * Keeps a per-session list of uploaded attachments as a JSON array, and lets the user view,
 * download and delete them, then save them against a record. GetSourceData loads the array once
 * from the first AttachFile row whose ToKeyId matches and caches it in Session. Page_Load clears
 * that cache on first load, so each opening starts from the database. Grid binding, row deletion
 * and download all work on that same cached array. btnSave_Click then either inserts one
 * AttachFile row per entry plus a record chosen by MenuId ("add" mode), or updates one existing
 * entry. ToKeyId, AttachPath and MenuId come from the query string on first load and are kept in
 * ViewState for later postbacks.
 */
using BLL;
using System;
using System.IO;
using System.Linq;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.AttachFile
{
    public partial class webuploader3 : PageBase
    {
        /// <summary>
        /// Key that links the attachment list to its owning record. It filters the AttachFile
        /// lookup in GetSourceData, and in edit mode it is the key of the record being updated. It
        /// is read once on first load and kept in ViewState, so later postback handlers see the
        /// value captured then.
        /// </summary>
        public string ToKeyId
        {
            get
            {
                return (string)ViewState["ToKeyId"];
            }
            set
            {
                ViewState["ToKeyId"] = value;
            }
        }
        /// <summary>
        /// Folder, relative to the site root, that holds the uploaded files. Each entry's savedName
        /// is appended to it with a backslash. The result is the physical path used for download
        /// and delete, and the AttachUrl stored in the database. It also chooses between the
        /// signed-contract and contract-management tables when it contains "SignedContracts".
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
        //菜单Id
        public string MenuId
        {
            get
            {
                // Compared against fixed id strings in btnSave_Click to decide which business
                // table gets a record next to the AttachFile row.
                return (string)ViewState["MenuId"];
            }
            set
            {
                ViewState["MenuId"] = value;
            }
        }

        /// <summary>
        /// Session key for the cached JArray. The key is static, so the list belongs to the user
        /// session rather than to one page instance.
        /// </summary>
        private static readonly string sessionName = "AttachFile.webuploader";

        /// <summary>
        /// Set only on first load, to sessionName + "|" + AttachPath; a path of "Docs" gives
        /// "AttachFile.webuploader|Docs". It is a plain field, not ViewState, so on postbacks it
        /// keeps its default value.
        /// </summary>
        protected string ParamStr;//WEBUPLOADER 参数

        protected void Page_Load(object sender, EventArgs e)
        {
            // First request: configure the delete prompt, reset the cached list, capture the query
            // parameters and bind. On a postback, only an event argument equal to "RebindGrid"
            // rebinds here; other postbacks rely on their own handlers to rebind.
            if (!IsPostBack)
            {
                // 删除选中行
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // The selected-count expression sits inside a script tag, so the number in the
                // prompt is worked out on the client when the prompt is shown.
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;个文件吗？", Grid1.GetSelectedCountReference());
                // Clearing the cache makes GetSourceData reload from the database, dropping any
                // list left in this session by an earlier opening of the page.
                Session[sessionName] = null;
                this.ToKeyId = Request.QueryString["toKeyId"];
                this.AttachPath = Request.QueryString["path"];
                //数据绑定webuploader及FineUI隐藏域的值ParamStr
                // AttachPath 固定文件夹位置
                this.ParamStr = sessionName + "|" + this.AttachPath;
                this.MenuId = Request.QueryString["menuId"];
                // Must come after ToKeyId is assigned, because GetSourceData filters by ToKeyId
                // when the cache is empty.
                this.BindGrid();
            }
            else
            {
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "RebindGrid")
                {
                    this.BindGrid();
                }
            }
        }
        /// <summary>
        /// Binds Grid1 to the cached JArray. Delete and download find entries by comparing the grid
        /// row id with each entry's "id" value, so row ids must equal those values for either to
        /// find anything.
        /// </summary>
        private void BindGrid()
        {
            this.Grid1.DataSource = this.GetSourceData();
            this.Grid1.DataBind();
        }

        // 删除选中行
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // 通过 SelectedRowIDArray 获取在客户端选中的行ID
            foreach (string rowId in Grid1.SelectedRowIDArray)
            {
                // DeleteRow rereads the session list on each call, so each removal is already
                // reflected when the next selected id is processed.
                DeleteRow(rowId);
            }

            // The grid is rebound once, after every selected row has been removed.
            this.BindGrid();
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Delete removes the entry and its file, then refreshes the grid, in the same way as
            // the toolbar delete but for one row.
            if (e.CommandName == "Delete")
            {
                // 将该行数据从数据源中删除
                DeleteRow(e.RowID);
                this.BindGrid();
            }
            // Attach streams the stored file of the matching entry to the browser as a download.
            if (e.CommandName == "Attach")
            {
                JArray files = GetSourceData();
                // The count is captured before the loop; nothing is removed here, so it stays
                // valid.
                for (int i = 0, count = files.Count; i < count; i++)
                {
                    JObject file = files[i] as JObject;
                    // 当键为空时返回null或者在指定类型中的默认值
                    if (file.Value<string>("id") == e.RowID)
                    {
                        // Any exception while building the response is swallowed, so that request
                        // ends with no download and no message.
                        try
                        {
                            string savedName = file.Value<string>("savedName");
                            //文件存放物理路径
                            string filePath = BLL.Funs.RootPath + this.AttachPath + "\\" + savedName;
                            FileInfo fileInfo = new FileInfo(filePath);
                            // Falls back to a placeholder image when the file is missing, when
                            // savedName is empty, or when the combined path resolves outside the
                            // attachment folder or the site root. For example, a savedName
                            // starting with "..\" resolves outside the folder. An empty savedName
                            // points at the folder itself, which FileInfo.Exists reports as false.
                            if (!fileInfo.Exists || string.IsNullOrEmpty(savedName)
                                || !IsUnderFolder(filePath, BLL.Funs.RootPath + this.AttachPath)
                                || !IsUnderFolder(filePath, BLL.Funs.RootPath))
                            {
                                // Under Windows path rules the doubled slash resolves as a single
                                // separator.
                                filePath = BLL.Funs.RootPath + "Images//Null.jpg";
                                fileInfo = new FileInfo(filePath);
                            }

                            string filename = Path.GetFileName(filePath);
                            // The length comes from whichever path was finally chosen, so
                            // Content-Length matches the bytes that TransmitFile sends.
                            long fileSize = fileInfo.Length;

                            System.Web.HttpContext.Current.Response.Clear();
                            // The content type is the same for every file; it is the attachment
                            // disposition below that makes the browser save the file rather than
                            // display it.
                            System.Web.HttpContext.Current.Response.ContentType = "application/x-zip-compressed";
                            // UTF-8 URL-encoding lets non-ASCII names travel in the header as
                            // percent escapes; spaces become "+".
                            System.Web.HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(filename, System.Text.Encoding.UTF8));
                            System.Web.HttpContext.Current.Response.AddHeader("Content-Length", fileSize.ToString());
                            // Sends bytes 0 to fileSize of the file straight from disk, without
                            // reading it into page memory first.
                            System.Web.HttpContext.Current.Response.TransmitFile(filePath, 0, fileSize);
                            System.Web.HttpContext.Current.Response.Flush();
                            // Ends the response here, so no page markup is appended to the file
                            // bytes.
                            System.Web.HttpContext.Current.Response.Close();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cached array, loading it on first use. The loaded array is the AttachSource
        /// JSON of the first AttachFile row with a matching ToKeyId, or an empty array when there
        /// is no such row. The returned JArray is the same object held in Session, so changes made
        /// by a caller persist for later calls.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray GetSourceData()
        {
            if (Session[sessionName] == null)
            {
                IQueryable<Model.AttachFile> q = Funs.DB.AttachFile.Where(x => x.ToKeyId == this.ToKeyId);
                // Count and First each run their own query against the database.
                if (q.Count() > 0)
                {
                    Session[sessionName] = JArray.Parse(q.First().AttachSource);
                }
                else
                {
                    // JSON 数组
                    Session[sessionName] = new Newtonsoft.Json.Linq.JArray();
                }
            }

            return (Newtonsoft.Json.Linq.JArray)Session[sessionName];
        }

        /// <summary>
        /// Removes the first entry whose "id" equals rowId, after trying to delete its file on
        /// disk. If no entry matches, the list and the disk are left untouched.
        /// </summary>
        private void DeleteRow(string rowId)
        {
            // 删除选中行
            JArray files = GetSourceData();
            for (int i = 0, count = files.Count; i < count; i++)
            {
                JObject file = files[i] as JObject;
                // 当键为空时返回null或者在指定类型中的默认值
                if (file.Value<string>("id") == rowId)
                {
                    // 先删除文件
                    try
                    {
                        string savedName = file.Value<string>("savedName");
                        // Maps the application-relative path to a physical path under the site's
                        // root.
                        string physicalPath = Server.MapPath("~/" + this.AttachPath + "\\" + savedName);
                        // The file is deleted only when the mapped path stays inside both the
                        // attachment folder and the application root. Otherwise it is skipped
                        // silently.
                        if (IsUnderFolder(physicalPath, Server.MapPath("~/" + this.AttachPath))
                            && IsUnderFolder(physicalPath, Server.MapPath("~/")))
                        {
                            System.IO.File.Delete(physicalPath);
                        }
                    }
                    catch
                    {
                    }

                    // The entry is removed from the list even if the file deletion failed or was
                    // skipped. The break that follows is required: it keeps the loop from going on
                    // with the count captured before RemoveAt.
                    files.RemoveAt(i);
                    break;
                }
            }
            // Writes the list back under the session key, so later binds, downloads and saves see
            // the removal.
            Session[sessionName] = files;
        }

        /// <summary>
        /// Turns both arguments into absolute paths, trims trailing separators from the folder and
        /// appends exactly one, then tests for a case-insensitive prefix. Example with folder
        /// "C:\site\Docs": it becomes "C:\site\Docs\", so "C:\site\Docs\a.pdf" passes.
        /// "C:\site\DocsOld\a.pdf" fails because the added separator blocks sibling-name matches.
        /// "C:\site\Docs\..\web.config" normalises to "C:\site\web.config" and fails. The folder
        /// path itself fails. An empty folder means the current directory.
        /// </summary>
        private static bool IsUnderFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Model.SGGLDB db = Funs.DB;
            JArray files = this.GetSourceData();
            // A type of "add" inserts a record for every entry. Any other value, including a
            // missing one, takes the edit branch, which accepts exactly one entry.
            string type = Request.QueryString["type"];
            string mainTableId = Request.QueryString["mainTableId"];
            if (type == "add")
            {
                //附件里禁止包含这些字符,否则报错  Unable to find backing
                for (int i = 0, count = files.Count; i < count; i++)
                {
                    JObject file = files[i] as JObject;
                    // 当键为空时返回null或者在指定类型中的默认值
                    #region 安全隐患（附件名称不能包含 &；>；<；%；?；：；/ 等，否则报 附件找不到 错误）

                    string aaa = file.Value<string>("savedName");
                    // The names are checked in a separate pass before anything is written, so one
                    // bad name aborts the whole save with no rows inserted.
                    if (aaa.Contains("&") || aaa.Contains(">") || aaa.Contains("<") || aaa.Contains("%") || aaa.Contains("?") || aaa.Contains(":") || aaa.Contains("/"))
                    {
                        Alert.ShowInParent("文件名不能包含 &，>，<，%，?，:，/ 等字符");
                        return;
                    }

                    #endregion
                }

                for (int i = 0, count = files.Count; i < count; i++)
                {
                    JObject file = files[i] as JObject;
                    // 当键为空时返回null或者在指定类型中的默认值
                    #region 上传文件

                    string savedName = file.Value<string>("savedName").Replace('/', '\\');//不知道为什么不替换有问题
                    // Builds the stored URL from the folder and the saved name; "Docs" and "a.pdf"
                    // give "Docs\a.pdf".
                    string fileUrl = this.AttachPath + @"\" + savedName;
                    string fileName = file.Value<string>("name");
                    int dotIndex = fileName.LastIndexOf(".");
                    // Drops only the last extension: "report.v2.pdf" gives "report.v2", and a name
                    // without a dot is used unchanged.
                    string title = dotIndex >= 0 ? fileName.Substring(0, dotIndex) : fileName;
                    //保存模板信息
                    string keyId = string.Empty;
                    // keyId starts empty. Each matching menu branch sets it: to a new record id,
                    // or to ToKeyId for the two document menus. It then becomes the ToKeyId of the
                    // AttachFile row, so an unmatched MenuId stores an empty key. The branches are
                    // separate ifs, but the ids differ, so at most one matches.
                    if (MenuId == "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")
                    {
                        //保存模板信息
                        Model.StandardTemplate newTemplate = new Model.StandardTemplate();
                        // Each template gets a fresh id, and the page's ToKeyId is stored as its
                        // TemplateTypeId, grouping templates under that type.
                        keyId = SQLHelper.GetNewID(typeof(Model.StandardTemplate));
                        newTemplate.TemplateId = keyId;
                        newTemplate.TemplateTypeId = this.ToKeyId;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.UploadMan = this.CurrUser.UserId;
                        newTemplate.AttachUrl = fileUrl;
                        StandardTemplateService.AddStandardTemplate(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Standard Template!");
                    }

                    //财务付款审签版合同 - 附件上传
                    if (MenuId == "1F13D624-91E5-42FD-95F2-E77F0AF7B744")
                    {
                        // A folder path containing "SignedContracts" routes the file to the
                        // signed-contract table; any other path goes to the contract-management
                        // table. The same test repeats in each contract menu below.
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.FC_SignedContracts newTable = new Model.FC_SignedContracts();
                            keyId = SQLHelper.GetNewID(typeof(Model.FC_SignedContracts));
                            newTable.FileId = keyId;
                            // These tables store the main-table key as an int, so mainTableId must
                            // be numeric here. The EMC tables below store it as a string.
                            newTable.FC_ID = Convert.ToInt32(mainTableId);
                            newTable.FileName = fileName;
                            newTable.FileType = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            SignedContractsService.AddSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add FC Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.FC_ContractManagement newTable = new Model.FC_ContractManagement();
                            keyId = SQLHelper.GetNewID(typeof(Model.FC_ContractManagement));
                            newTable.FileId = keyId;
                            newTable.FC_ID = Convert.ToInt32(mainTableId);
                            newTable.FileName = fileName;
                            newTable.FileTypeId = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            ContractManagementService.AddContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add FC Contract Management!");
                        }
                    }

                    //EMC 一般合同付款审签版合同 - 附件上传
                    if (MenuId == "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")
                    {
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.EMC_OneTimeSignedContracts newTable = new Model.EMC_OneTimeSignedContracts();
                            keyId = SQLHelper.GetNewID(typeof(Model.EMC_OneTimeSignedContracts));
                            newTable.FileId = keyId;
                            newTable.OneTimeContractsId = mainTableId;
                            newTable.FileName = fileName;
                            newTable.FileType = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            OneTimeSignedContractsService.AddOneTimeSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add One Time Contracts Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.EMC_OneTimeContractManagement newTable = new Model.EMC_OneTimeContractManagement();
                            keyId = SQLHelper.GetNewID(typeof(Model.EMC_OneTimeContractManagement));
                            newTable.FileId = keyId;
                            newTable.OneTimeContractsId = mainTableId;
                            newTable.FileName = fileName;
                            newTable.FileTypeId = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            OneTimeContractManagementService.AddOneTimeContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add One Time Contracts Contract Management!");
                        }
                    }

                    //EMC FIDIC施工类销购合同付款审签版合同 - 附件上传
                    if (MenuId == "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")
                    {
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.EMC_CTSalesSignedContracts newTable = new Model.EMC_CTSalesSignedContracts();
                            keyId = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesSignedContracts));
                            newTable.FileId = keyId;
                            newTable.CTSalesContractsId = mainTableId;
                            newTable.FileName = fileName;
                            newTable.FileType = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            CTSalesSignedContractsService.AddCTSalesSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add CT Sales Contracts Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.EMC_CTSalesContractManagement newTable = new Model.EMC_CTSalesContractManagement();
                            keyId = SQLHelper.GetNewID(typeof(Model.EMC_CTSalesContractManagement));
                            newTable.FileId = keyId;
                            newTable.CTSalesContractsId = mainTableId;
                            newTable.FileName = fileName;
                            newTable.FileTypeId = this.ToKeyId;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            CTSalesContractManagementService.AddCTSalesContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add CT Sales Contracts Signed Contract Management!");
                        }
                    }

                    //保存文档模板
                    if (MenuId == "BD66323D-7257-4D9D-8F4A-7D0F8724AB79")
                    {
                        Model.SupportDocument_Template newTemplate = new Model.SupportDocument_Template();
                        // Unlike the branches above, the document menus use ToKeyId itself as the
                        // record id and store the name without its extension as the title.
                        keyId = this.ToKeyId;
                        newTemplate.TemplateId = keyId;
                        newTemplate.Template = title;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.UploadBy = this.CurrUser.UserId;
                        newTemplate.AttachUrl = fileUrl;
                        TemplateService.AddTemplate(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Template!");
                    }

                    if (MenuId == "4B9183A5-35CB-4FED-BFA9-E0869684B1B4")
                    {
                        Model.SupportDocument_GuideManual newTemplate = new Model.SupportDocument_GuideManual();
                        keyId = this.ToKeyId;
                        newTemplate.GuideManualId = keyId;
                        newTemplate.GuideManual = title;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.UploadBy = this.CurrUser.UserId;
                        newTemplate.AttachUrl = fileUrl;
                        GuideManualService.AddGuideManual(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Guide Manual!");
                    }

                    Model.AttachFile newitem = new Model.AttachFile();
                    // One AttachFile row is inserted per entry. AttachSource wraps the single
                    // entry in brackets so that it still parses as a one-element array in
                    // GetSourceData.
                    newitem.AttachFileId = SQLHelper.GetNewID(typeof(Model.AttachFile));
                    newitem.ToKeyId = keyId;
                    newitem.AttachSource = "[" + files[i].ToString() + "]";
                    newitem.AttachUrl = fileUrl;
                    newitem.MenuId = MenuId;

                    db.AttachFile.InsertOnSubmit(newitem);
                    // Changes are submitted per entry. If a later entry throws, the rows already
                    // saved for earlier entries stay saved.
                    db.SubmitChanges();

                    #endregion
                }
            }
            else
            {
                // Edit mode replaces one existing attachment: more than one entry is rejected, and
                // none at all is reported below.
                if (files.Count > 1)
                {
                    Alert.ShowInParent("只能对该附件编辑后重新上传!");
                    return;
                }
                if (files.Count() > 0)
                {
                    JObject file = files[0] as JObject;
                    // 当键为空时返回null或者在指定类型中的默认值
                    #region 上传文件

                    //附件里禁止包含这些字符,否则报错  Unable to find backing
                    #region 安全隐患（附件名称不能包含 &；>；<；%；?；：；/ 等，否则报 附件找不到 错误）

                    string aaa = file.Value<string>("savedName");
                    // Same character check as in add mode, applied to the single entry.
                    if (aaa.Contains("&") || aaa.Contains(">") || aaa.Contains("<") || aaa.Contains("%") || aaa.Contains("?") || aaa.Contains(":") || aaa.Contains("/"))
                    {
                        Alert.ShowInParent("文件名不能包含 &，>，<，%，?，:，/ 等字符");
                        return;
                    }

                    #endregion

                    string savedName = file.Value<string>("savedName").Replace('/', '\\');
                    string fileUrl = this.AttachPath + @"\" + savedName;
                    string fileName = file.Value<string>("name");
                    //保存模板信息
                    if (MenuId == "E59D41DB-1509-4236-9CC8-DA56E9E3E5D1")
                    {
                        Model.StandardTemplate newTemplate = new Model.StandardTemplate();
                        // The update object carries only the key and the changed fields, with
                        // ToKeyId as the key of the existing record.
                        newTemplate.TemplateId = this.ToKeyId;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.AttachUrl = fileUrl;
                        newTemplate.UploadMan = this.CurrUser.UserId;
                        StandardTemplateService.UpdateStandardTemplate(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Standard Template!");
                    }

                    //财务付款审签版合同 - 附件上传
                    if (MenuId == "1F13D624-91E5-42FD-95F2-E77F0AF7B744")
                    {
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.FC_SignedContracts newTable = new Model.FC_SignedContracts();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            SignedContractsService.UpdateSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify FC Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.FC_ContractManagement newTable = new Model.FC_ContractManagement();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            ContractManagementService.UpdateContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify FC Contract Management!");
                        }
                    }

                    //EMC 一般合同付款审签版合同 - 附件上传
                    if (MenuId == "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")
                    {
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.EMC_OneTimeSignedContracts newTable = new Model.EMC_OneTimeSignedContracts();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            OneTimeSignedContractsService.UpdateOneTimeSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify One Time Contracts Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.EMC_OneTimeContractManagement newTable = new Model.EMC_OneTimeContractManagement();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            OneTimeContractManagementService.UpdateOneTimeContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify One Time Contracts Contract Management!");
                        }
                    }

                    //EMC FIDIC施工类销购合同付款审签版合同 - 附件上传
                    if (MenuId == "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")
                    {
                        if (AttachPath.Contains("SignedContracts"))
                        {
                            Model.EMC_CTSalesSignedContracts newTable = new Model.EMC_CTSalesSignedContracts();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            CTSalesSignedContractsService.UpdateCTSalesSignedContracts(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify CT Sales Contracts Signed Signed Contracts!");
                        }
                        else
                        {
                            //保存记录信息
                            Model.EMC_CTSalesContractManagement newTable = new Model.EMC_CTSalesContractManagement();
                            newTable.FileId = this.ToKeyId;
                            newTable.FileName = fileName;
                            newTable.UploadMan = this.CurrUser.UserId;
                            newTable.UploadDate = System.DateTime.Now;
                            newTable.AttachUrl = fileUrl;
                            CTSalesContractManagementService.UpdateCTSalesContractManagement(newTable);

                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify CT Sales Contracts Signed Contract Management!");
                        }
                    }

                    //保存文档模板
                    if (MenuId == "BD66323D-7257-4D9D-8F4A-7D0F8724AB79")
                    {
                        Model.SupportDocument_Template newTemplate = new Model.SupportDocument_Template();
                        newTemplate.TemplateId = this.ToKeyId;
                        // In edit mode the stored name is the full file name including its
                        // extension, whereas add mode stores it without the extension.
                        newTemplate.Template = fileName;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.UploadBy = this.CurrUser.UserId;
                        newTemplate.AttachUrl = fileUrl;
                        TemplateService.UpdateTemplate(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Template!");
                    }

                    if (MenuId == "4B9183A5-35CB-4FED-BFA9-E0869684B1B4")
                    {
                        Model.SupportDocument_GuideManual newTemplate = new Model.SupportDocument_GuideManual();
                        newTemplate.GuideManualId = this.ToKeyId;
                        newTemplate.GuideManual = fileName;
                        newTemplate.UploadDate = System.DateTime.Now;
                        newTemplate.UploadBy = this.CurrUser.UserId;
                        newTemplate.AttachUrl = fileUrl;
                        GuideManualService.UpdateGuideManual(newTemplate);

                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Guide Manual!");
                    }

                    // First needs at least one matching row, so edit mode expects an AttachFile
                    // row for ToKeyId to exist already.
                    var q = from x in db.AttachFile
                            where x.ToKeyId == this.ToKeyId
                            select x;

                    Model.AttachFile updateitem = db.AttachFile.FirstOrDefault(p => p.AttachFileId == q.First().AttachFileId);

                    if (updateitem != null)
                    {
                        updateitem.ToKeyId = this.ToKeyId;
                        // The whole one-entry array is stored, keeping AttachSource in the array
                        // form that GetSourceData parses.
                        updateitem.AttachSource = files.ToString();
                        updateitem.AttachUrl = fileUrl;
                        updateitem.MenuId = MenuId;

                        db.SubmitChanges();
                    }

                    #endregion
                }
                else
                {
                    Alert.ShowInParent("请上传附件!");
                    return;
                }
            }
            // Reached only when no validation returned early. The dialog is then hidden and a
            // postback is triggered in the page that opened it.
            ShowNotify("保存成功!");
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {

        }

        #endregion
    }
}
