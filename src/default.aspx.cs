using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using BLL;

namespace FineUIPro.Web
{
    /// <summary>
    /// The shell: the menu tree of the chosen module (menuModule) and the pages opened from it in tabs,
    /// the user's name, links to the other modules and the log-off button.
    /// Arguments: menuModule (Sys_System.SystemId = Sys_Menu.MenuModule), projectId, ispop=1 (opened
    /// from a module's project list).
    /// </summary>
    public partial class _default : PageBase
    {
        /// <summary>
        /// The start page of each module, shown in the first tab.
        /// </summary>
        private static readonly Dictionary<string, string> MainPages = new Dictionary<string, string>
        {
            { Const.System_1, "~/Common/Main.aspx" },
            { Const.System_2, "~/Common/mainGarlanor.aspx" },
            { Const.System_3, "~/Common/MainGarlanorServer.aspx" },
            { Const.System_4, "~/Common/mainYlrqServer.aspx" },
            { Const.System_5, "~/Common/mainYlrq.aspx" },
            { Const.System_6, "~/Common/MainWelder.aspx" },
            { Const.System_7, "~/Common/MainWeldMat.aspx" },
        };

        /// <summary>
        /// Address of the module's start page (first tab).
        /// </summary>
        protected string MainUrl { get; private set; }

        /// <summary>
        /// Name of the module shown.
        /// </summary>
        protected string ModuleName { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (CurrUser == null)
            {
                return;
            }
            // The interface language that pages read from the "SelectLan" cookie.
            if (Request.Cookies["SelectLan"] == null)
            {
                HttpCookie lan = new HttpCookie("SelectLan");
                lan["lan"] = GetLanguage;
                Response.Cookies.Add(lan);
            }
            string menuModule = Request.QueryString["menuModule"];
            string projectId = Request.QueryString["projectId"];
            List<Model.Sys_System> systems = GetUserSystems();
            if (!string.IsNullOrEmpty(menuModule))
            {
                CurrUser.LoginSystemId = menuModule;
                if (projectId != null)
                {
                    CurrUser.LoginProjectId = projectId;
                }
            }
            else if (string.IsNullOrEmpty(CurrUser.LoginSystemId) || !systems.Any(x => x.SystemId == CurrUser.LoginSystemId))
            {
                CurrUser.LoginSystemId = systems.Count > 0 ? systems[0].SystemId : Const.System_1;
            }
            string module = CurrUser.LoginSystemId;

            var system = Funs.DB.Sys_System.FirstOrDefault(x => x.SystemId == module);
            ModuleName = system != null ? system.SystemName : module;
            string mainPage;
            if (!MainPages.TryGetValue(module, out mainPage))
            {
                mainPage = "~/Common/Main.aspx";
            }
            // Until the start page is there, the first tab stays empty.
            MainUrl = System.IO.File.Exists(Server.MapPath(mainPage)) ? ResolveUrl(mainPage) : string.Empty;

            lbUserName.Text = HttpUtility.HtmlEncode(CurrUser.UserName);
            if (!string.IsNullOrEmpty(CurrUser.LoginProjectId) && system != null && system.SystemType == "1")
            {
                var project = Funs.DB.Base_Project.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId);
                if (project != null)
                {
                    ModuleName += " - " + project.ProjectName;
                }
            }

            // Links to the other modules the user may enter.
            StringBuilder sb = new StringBuilder();
            foreach (var s in systems)
            {
                string url = ResolveUrl("~/default.aspx?menuModule=" + s.SystemId);
                sb.AppendFormat("<a href=\"{0}\" class=\"module{1}\">{2}</a>", HttpUtility.HtmlAttributeEncode(url),
                    s.SystemId == module ? " current" : "", HttpUtility.HtmlEncode(s.SystemName));
            }
            litModules.Text = sb.ToString();

            litMenu.Text = BuildMenu(module, CurrUser.LoginProjectId);
        }

        /// <summary>
        /// The enabled modules the user may enter: all for the administrator, otherwise those in
        /// Sys_User.AllowLoginSystem ("1|2|3"), or all when that is empty.
        /// </summary>
        private List<Model.Sys_System> GetUserSystems()
        {
            var systems = (from x in Funs.DB.Sys_System where x.IsEnable == true orderby x.SorIndex select x).ToList();
            if (!CommonService.IsSysAdmin(CurrUser.UserId) && !string.IsNullOrEmpty(CurrUser.AllowLoginSystem))
            {
                string[] allowed = CurrUser.AllowLoginSystem.Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries);
                systems = systems.Where(x => allowed.Contains(x.SystemId)).ToList();
            }
            return systems;
        }

        /// <summary>
        /// Menu ids the user has power for in the module: by role (Sys_RolePower) and, within the project,
        /// by user or project role (Project_UserPower, Project_RolePower). Null means every menu (administrator).
        /// </summary>
        private HashSet<string> GetPowerMenuIds(string projectId)
        {
            if (CommonService.IsSysAdmin(CurrUser.UserId))
            {
                return null;
            }
            var db = Funs.DB;
            HashSet<string> ids = new HashSet<string>();
            List<string> roleIds = new List<string>();
            if (!string.IsNullOrEmpty(CurrUser.RoleId))
            {
                roleIds.Add(CurrUser.RoleId);
                ids.UnionWith(from x in db.Sys_RolePower where x.RoleId == CurrUser.RoleId select x.MenuId);
            }
            if (!string.IsNullOrEmpty(projectId))
            {
                ids.UnionWith(from x in db.Project_UserPower where x.UserId == CurrUser.UserId && x.ProjectId == projectId select x.MenuId);
                roleIds.AddRange(from x in db.Project_User where x.UserId == CurrUser.UserId && x.ProjectId == projectId && x.RoleId != null select x.RoleId);
                if (roleIds.Count > 0)
                {
                    ids.UnionWith(from x in db.Project_RolePower where x.ProjectId == projectId && roleIds.Contains(x.RoleId) select x.MenuId);
                }
            }
            return ids;
        }

        /// <summary>
        /// The module's menus as nested lists (SuperMenu "0" at the top, ordered by SortIndex). A menu shows
        /// when the user has power for it or for a menu below it; a menu with a Url opens it in a tab.
        /// </summary>
        private string BuildMenu(string module, string projectId)
        {
            var menus = (from x in Funs.DB.Sys_Menu where x.MenuModule == module orderby x.SortIndex select x).ToList();
            HashSet<string> power = GetPowerMenuIds(projectId);
            var children = menus.ToLookup(x => string.IsNullOrEmpty(x.SuperMenu) ? "0" : x.SuperMenu);
            StringBuilder sb = new StringBuilder();
            AppendMenus(sb, children, "0", power, new HashSet<string>());
            return sb.Length == 0 ? "<div class=\"empty\">没有可用的菜单</div>" : sb.ToString();
        }

        private bool AppendMenus(StringBuilder sb, ILookup<string, Model.Sys_Menu> children, string parentId, HashSet<string> power, HashSet<string> seen)
        {
            StringBuilder items = new StringBuilder();
            foreach (var m in children[parentId])
            {
                if (!seen.Add(m.MenuId))
                {
                    continue;
                }
                StringBuilder sub = new StringBuilder();
                bool hasChildren = AppendMenus(sub, children, m.MenuId, power, seen);
                if (!hasChildren && power != null && !power.Contains(m.MenuId))
                {
                    continue;
                }
                string name = HttpUtility.HtmlEncode(m.MenuName);
                if (!string.IsNullOrEmpty(m.Url))
                {
                    items.AppendFormat("<li><a href=\"{0}\" data-id=\"{1}\" onclick=\"return openTab(this);\">{2}</a>{3}</li>",
                        HttpUtility.HtmlAttributeEncode(MenuUrl(m.Url)), HttpUtility.HtmlAttributeEncode(m.MenuId), name, sub);
                }
                else
                {
                    items.AppendFormat("<li><span class=\"folder\" onclick=\"toggleMenu(this);\">{0}</span>{1}</li>", name, sub);
                }
            }
            if (items.Length == 0)
            {
                return false;
            }
            sb.Append("<ul>").Append(items).Append("</ul>");
            return true;
        }

        /// <summary>
        /// Sys_Menu.Url is relative to the site root ("BaseInfo/ActType.aspx").
        /// </summary>
        private string MenuUrl(string url)
        {
            if (url.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("/"))
            {
                return url;
            }
            return ResolveUrl(url.StartsWith("~/") ? url : "~/" + url.TrimStart('.', '/'));
        }

        /// <summary>
        /// Log off: the session ends and the browser goes to the log-off page.
        /// </summary>
        protected void btnLogOff_Click(object sender, EventArgs e)
        {
            if (CurrUser != null)
            {
                Sys_LogService.AddLog(CurrUser.LoginSystemId, CurrUser.LoginProjectId, CurrUser.UserId, "退出系统");
            }
            Session.Clear();
            Session.Abandon();
            Response.Redirect("~/LogOff.aspx");
        }
    }
}
