using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web
{
    /// <summary>
    /// Base class of the pages: the logged-in user, paging and filtering of grid data in memory,
    /// short messages, and sending the whole browser window to another address.
    /// </summary>
    public class PageBase : System.Web.UI.Page
    {
        /// <summary>
        /// Decides whether a row stays in the table for one column filter of a grid:
        /// the cell value, the filter's operator, the filter's value and the column name.
        /// </summary>
        public delegate bool FilterDataRowItemDelegate(object sourceObj, string fillteredOperator, object fillteredObj, string column);

        /// <summary>
        /// The row matcher that GetFilteredTable calls; pages assign it on every request.
        /// </summary>
        public FilterDataRowItemDelegate FilterDataRowItem { get; set; }

        #region 当前用户
        /// <summary>
        /// The user logged in on this session (set by Sys_UserService.UserLogOn).
        /// </summary>
        public Model.Sys_User CurrUser
        {
            get
            {
                return Session["CurrUser"] as Model.Sys_User;
            }
        }

        /// <summary>
        /// A page opened without a logged-in user sends the browser to the login page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (CurrUser == null && !(this is Login))
            {
                ZXRefresh(ResolveUrl("~/Login.aspx"));
            }
            base.OnInit(e);
        }

        /// <summary>
        /// The project last chosen in a project tree, kept in the cookie "SelectedProject" (empty when none).
        /// </summary>
        public string GetCookiesProjectId
        {
            get
            {
                HttpCookie cookie = Request.Cookies["SelectedProject"];
                if (cookie != null && !string.IsNullOrEmpty(cookie.Values["projectId"]))
                {
                    return cookie.Values["projectId"];
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Whether the current user has the button right on the menu whose Url is this page
        /// (the administrator has every button).
        /// </summary>
        protected bool GetButtonPower(string button)
        {
            if (BLL.CommonService.IsSysAdmin(CurrUser.UserId))
            {
                return true;
            }
            string path = Request.AppRelativeCurrentExecutionFilePath.TrimStart('~', '/');
            var menu = BLL.Funs.DB.Sys_Menu.FirstOrDefault(x => x.Url == path);
            return menu != null && BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, menu.MenuId, button);
        }
        #endregion

        #region 窗口
        /// <summary>
        /// The dialog window this page runs in (closing it, writing values back to the page under it).
        /// </summary>
        protected PageWindow ActiveWindow
        {
            get { return new PageWindow(); }
        }

        /// <summary>
        /// Script references of FineUIPro.ActiveWindow, reached through the page's ActiveWindow property.
        /// </summary>
        public class PageWindow
        {
            public string GetHideReference()
            {
                return FineUIPro.ActiveWindow.GetHideReference();
            }

            public string GetHidePostBackReference()
            {
                return FineUIPro.ActiveWindow.GetHidePostBackReference();
            }

            public string GetHidePostBackReference(string argument)
            {
                return FineUIPro.ActiveWindow.GetHidePostBackReference(argument);
            }

            public string GetHideRefreshReference()
            {
                return FineUIPro.ActiveWindow.GetHideRefreshReference();
            }

            public string GetWriteBackValueReference(params string[] values)
            {
                return FineUIPro.ActiveWindow.GetWriteBackValueReference(values);
            }

            public string GetWriteBackValueReference(List<string> values)
            {
                return FineUIPro.ActiveWindow.GetWriteBackValueReference(values);
            }
        }

        /// <summary>
        /// FineUIPro.PageContext, also reachable as this.PageContext.
        /// </summary>
        protected PageScript PageContext
        {
            get { return new PageScript(); }
        }

        public class PageScript
        {
            public void RegisterStartupScript(string script)
            {
                FineUIPro.PageContext.RegisterStartupScript(script);
            }

            public void Redirect(string url)
            {
                FineUIPro.PageContext.Redirect(url);
            }
        }
        #endregion

        #region 提示
        /// <summary>
        /// Shows a short message that disappears by itself.
        /// </summary>
        public void ShowNotify(string message)
        {
            ShowNotify(message, MessageBoxIcon.Information);
        }

        public void ShowNotify(string message, MessageBoxIcon icon)
        {
            ShowNotify(message, icon, 3000);
        }

        public void ShowNotify(string message, MessageBoxIcon icon, int displayMilliseconds)
        {
            Notify n = new Notify();
            n.Message = message;
            n.MessageBoxIcon = icon;
            n.Target = Target.Top;
            n.DisplayMilliseconds = displayMilliseconds;
            n.Show();
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        public void ShowAlert(string message, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            Alert.Show(message, icon);
        }

        /// <summary>
        /// Sends the whole browser window (the top window, not only the tab or dialog) to url.
        /// </summary>
        public static void ZXRefresh(string url)
        {
            if (url != null && url.StartsWith("//"))
            {
                // Request.ApplicationPath + "/x.aspx" at the site root.
                url = url.Substring(1);
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/html";
            response.Write("<html><head><script type=\"text/javascript\">top.location.href="
                + HttpUtility.JavaScriptStringEncode(url, true) + ";</script></head><body></body></html>");
            response.End();
        }

        /// <summary>
        /// The argument of the current postback (__EVENTARGUMENT), e.g. the one that a closing window posts back.
        /// </summary>
        public string GetRequestEventArgument()
        {
            return Request.Form["__EVENTARGUMENT"] ?? string.Empty;
        }
        #endregion

        /// <summary>
        /// Sends a file of the site (path from the site root, either slash) to the browser as an attachment,
        /// or tells that it is not there.
        /// </summary>
        protected void ShowFile(string filePath)
        {
            string relative = (filePath ?? string.Empty).Replace('\\', '/').TrimStart('~', '/');
            string path = Server.MapPath("~/" + relative);
            if (string.IsNullOrEmpty(relative) || !System.IO.File.Exists(path))
            {
                ShowNotify("文件不存在！", MessageBoxIcon.Warning);
                return;
            }
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(Path.GetFileName(path), System.Text.Encoding.UTF8));
            Response.TransmitFile(path);
            Response.End();
        }

        /// <summary>
        /// The interface language ("zh-CN" unless the "SelectLan" cookie names another).
        /// </summary>
        public string GetLanguage
        {
            get
            {
                HttpCookie cookie = Request.Cookies["SelectLan"];
                return cookie != null && !string.IsNullOrEmpty(cookie["lan"]) ? cookie["lan"] : "zh-CN";
            }
        }

        /// <summary>
        /// Keeps a value in the application cache for the given number of seconds.
        /// </summary>
        public void CacheSet(string key, object value, int seconds)
        {
            if (value == null)
            {
                HttpRuntime.Cache.Remove(key);
                return;
            }
            HttpRuntime.Cache.Insert(key, value, null, DateTime.Now.AddSeconds(seconds), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        public object CacheGet(string key)
        {
            return HttpRuntime.Cache[key];
        }

        #region 文件类型
        private static readonly string[] ImageTypes = { ".jpg", ".jpeg", ".gif", ".png", ".bmp" };

        private static readonly string[] ForbiddenTypes = { ".exe", ".bat", ".cmd", ".com", ".msi", ".dll", ".js", ".vbs",
            ".asp", ".aspx", ".ascx", ".ashx", ".asmx", ".asax", ".config", ".cs", ".php", ".jsp", ".sh" };

        /// <summary>
        /// Whether the file is a picture that may be uploaded (photos, signatures).
        /// </summary>
        public static bool ValidateFileType(string fileName)
        {
            string ext = Path.GetExtension(fileName ?? "").ToLowerInvariant();
            return ImageTypes.Contains(ext);
        }

        /// <summary>
        /// Whether the file is of a type that must not be uploaded as an attachment (true = rejected).
        /// </summary>
        public static bool ValidateFileTypes(string fileName)
        {
            string ext = Path.GetExtension(fileName ?? "").ToLowerInvariant();
            return ForbiddenTypes.Contains(ext);
        }
        #endregion

        #region 表格数据
        /// <summary>
        /// Sorts the table by the grid's SortField/SortDirection and cuts out the grid's current page.
        /// Callers set Grid.RecordCount to the full count themselves.
        /// </summary>
        public DataTable GetPagedDataTable(Grid grid, DataTable source)
        {
            if (source == null)
            {
                return null;
            }
            DataTable table = GetSortTable(grid, source);
            if (!grid.AllowPaging || grid.PageSize <= 0)
            {
                return table;
            }
            int pageSize = grid.PageSize;
            int pageIndex = grid.PageIndex;
            if (pageIndex * pageSize >= table.Rows.Count && pageIndex > 0)
            {
                // A page beyond the end (e.g. after a filter) shows the last page.
                pageIndex = Math.Max(0, (table.Rows.Count - 1) / pageSize);
                grid.PageIndex = pageIndex;
            }
            DataTable paged = table.Clone();
            int end = Math.Min(table.Rows.Count, (pageIndex + 1) * pageSize);
            for (int i = pageIndex * pageSize; i < end; i++)
            {
                paged.ImportRow(table.Rows[i]);
            }
            return paged;
        }

        /// <summary>
        /// Sorts the table by the grid's SortField/SortDirection (no paging).
        /// </summary>
        public DataTable GetSortTable(Grid grid, DataTable source)
        {
            if (source == null || string.IsNullOrEmpty(grid.SortField) || !source.Columns.Contains(grid.SortField))
            {
                return source;
            }
            DataView view = source.DefaultView;
            view.Sort = "[" + grid.SortField + "] " + (string.Equals(grid.SortDirection, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC");
            return view.ToTable();
        }

        /// <summary>
        /// The same for a list: it is turned into a table first.
        /// </summary>
        public DataTable GetPagedDataTable<T>(Grid grid, IEnumerable<T> source)
        {
            return GetPagedDataTable(grid, LINQToDataTable(source));
        }

        /// <summary>
        /// Keeps the rows that pass every column filter of the grid (FilteredData), asking FilterDataRowItem
        /// about each cell. Without filters or without a row matcher the table comes back unchanged.
        /// </summary>
        public DataTable GetFilteredTable(JArray filteredData, DataTable source)
        {
            if (source == null || filteredData == null || filteredData.Count == 0 || FilterDataRowItem == null)
            {
                return source;
            }
            DataTable result = source.Clone();
            foreach (DataRow row in source.Rows)
            {
                bool keep = true;
                foreach (JObject filteredItem in filteredData.OfType<JObject>())
                {
                    string column = (string)filteredItem["column"];
                    if (string.IsNullOrEmpty(column) || !source.Columns.Contains(column))
                    {
                        continue;
                    }
                    JArray filters = filteredItem["filters"] as JArray;
                    bool multi = filteredItem["multi"] != null && (bool)filteredItem["multi"];
                    bool matchAll = filteredItem["matchType"] == null || (string)filteredItem["matchType"] != "any";
                    if (filters == null)
                    {
                        filters = new JArray(filteredItem);
                    }
                    bool? itemResult = null;
                    foreach (JObject filter in filters.OfType<JObject>())
                    {
                        string op = (string)filter["op"] ?? (string)filter["operator"];
                        object value = filter["value"] == null ? null : ((JValue)filter["value"]).Value;
                        bool ok = FilterDataRowItem(row[column], op, value ?? string.Empty, column);
                        if (itemResult == null)
                        {
                            itemResult = ok;
                        }
                        else
                        {
                            itemResult = (multi && !matchAll) ? (itemResult.Value || ok) : (itemResult.Value && ok);
                        }
                    }
                    if (itemResult == false)
                    {
                        keep = false;
                        break;
                    }
                }
                if (keep)
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a list of objects into a table with one column per public property.
        /// </summary>
        public DataTable LINQToDataTable<T>(IEnumerable<T> varlist)
        {
            DataTable table = new DataTable();
            if (varlist == null)
            {
                return table;
            }
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            foreach (PropertyDescriptor prop in props)
            {
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in varlist)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
        #endregion
            #region 邮件模板发送
        /// <summary>
        /// Sends the mail of the template of mail parameter emailParamsId to users (and the template's own
        /// receivers), cc the addresses in ccAddress (split at ; or ,). sendType is the callers' flag, kept as given.
        /// </summary>
        public bool EmailSendMessage(string emailParamsId, NameValueCollection values, string sendType, List<Model.Sys_User> users, string ccAddress)
        {
            string[] to = users == null ? new string[0] : users.Where(x => x != null && !string.IsNullOrEmpty(x.Email)).Select(x => x.Email).ToArray();
            string[] cc = (ccAddress ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return SendTemplateMail(emailParamsId, values, to, cc);
        }

        /// <summary>
        /// Sends the mail of the template of mail parameter emailParamsId about eProject to the template's receivers.
        /// sendType and receiverType are the callers' flags, kept as given.
        /// </summary>
        public bool EmailSendMessage(Model.Editor_EProject eProject, string emailParamsId, NameValueCollection values, string sendType, string receiverType = "0")
        {
            return SendTemplateMail(emailParamsId, values, new string[0], new string[0]);
        }

        /// <summary>
        /// Sends the mail of the template of mail parameter emailParamsId to toUsers, cc ccUsers (addresses).
        /// </summary>
        public bool EmailSendMessage(string emailParamsId, NameValueCollection values, string[] toUsers, string[] ccUsers)
        {
            return SendTemplateMail(emailParamsId, values, toUsers ?? new string[0], ccUsers ?? new string[0]);
        }

        /// <summary>
        /// Sends the template mail of emailParamsId about a project whose account is to be closed (its number and title).
        /// </summary>
        public bool HCEmailSendMessage(Model.Editor_EProject eProject, string emailParamsId)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("projectNo", eProject.ProjectControl_JobNo);
            values.Add("projectName", eProject.ProjectControl_JobTitle);
            return SendTemplateMail(emailParamsId, values, new string[0], new string[0]);
        }

        /// <summary>
        /// The template of emailParamsId (Email_SendTemplate.EmailParamsID): its title and content with values
        /// filled in, sent to "to" and its send list (EMPeopleType 0), cc "cc" and its copy list (1); receivers
        /// are users (EmailUserYN 1) or the users of roles (2). False when there is no template or no receiver.
        /// </summary>
        private static bool SendTemplateMail(string emailParamsId, NameValueCollection values, string[] to, string[] cc)
        {
            var db = BLL.Funs.DB;
            var template = db.Email_SendTemplate.FirstOrDefault(x => x.EmailParamsID == emailParamsId);
            var pop = BLL.Common.MailHelper.getEmailPop("7EC5E991-B7A0-495A-90ED-2BE15370C959");
            if (template == null || pop == null)
            {
                return false;
            }
            var people = db.Email_ToPeople.Where(x => x.EmtempID == template.EmailId).ToList();
            Func<string, IEnumerable<string>> addresses = type =>
            {
                var ids = people.Where(x => x.EMPeopleType == type).Select(x => x.EmuserID).ToList();
                if (template.EmailUserYN == 2)
                {
                    return db.Sys_User.Where(x => ids.Contains(x.RoleId) && x.Email != null && x.Email != "").Select(x => x.Email).ToList();
                }
                return people.Where(x => x.EMPeopleType == type && !string.IsNullOrEmpty(x.EmuaerEmailAddress)).Select(x => x.EmuaerEmailAddress);
            };
            string[] mailTo = to.Concat(addresses("0")).Distinct().ToArray();
            string[] mailCC = cc.Concat(addresses("1")).Distinct().ToArray();
            if (mailTo.Length == 0)
            {
                return false;
            }
            string message;
            return BLL.Common.MailHelper.SendNetMail(pop, pop.EmailYx, mailTo, BLL.Common.MailHelper.Fill(template.EmailTitle, values),
                BLL.Common.MailHelper.Fill(template.EmailContext, values), string.Empty, string.Empty, string.Empty, mailCC, out message);
        }
        #endregion
    }
}
