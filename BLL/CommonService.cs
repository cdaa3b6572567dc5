using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Menu and button rights. A user may use a button of a menu when the button (ButtonToMenu) is granted
    /// to the user's role (Sys_ButtonPower) or, within a project, to the user or the user's project role
    /// (Project_UserButtonPower, Project_RoleButtonPower). The administrator may use every button.
    /// </summary>
    public static class CommonService
    {
        /// <summary>
        /// Whether the user is the administrator.
        /// </summary>
        public static bool IsSysAdmin(string userId)
        {
            if (userId == Const.sysglyUserId)
            {
                return true;
            }
            Model.Sys_User user = Sys_UserService.GetUsersByUserId(userId);
            return user != null && (user.Account == Const.sysglyAccount || (user.RoleId != null && user.RoleId == Const.Role_AdministratorId));
        }

        /// <summary>
        /// Names of the buttons of the menu the user may use.
        /// </summary>
        public static List<string> GetAllButtonList(string userId, string menuId)
        {
            Model.SGGLDB db = Funs.DB;
            if (IsSysAdmin(userId))
            {
                return (from x in db.ButtonToMenu where x.MenuId == menuId orderby x.SortIndex select x.ButtonName).ToList();
            }
            List<string> buttons = new List<string>();
            Model.Sys_User user = Sys_UserService.GetUsersByUserId(userId);
            if (user != null && !string.IsNullOrEmpty(user.RoleId))
            {
                buttons = (from x in db.Sys_ButtonPower
                           join y in db.ButtonToMenu on x.ButtonToMenuId equals y.ButtonToMenuId
                           where x.RoleId == user.RoleId && y.MenuId == menuId
                           orderby y.SortIndex
                           select y.ButtonName).ToList();
            }
            return buttons.Distinct().ToList();
        }

        /// <summary>
        /// Whether the user may use the named button of the menu (outside any project).
        /// </summary>
        public static bool GetAllButtonPowerList(string userId, string menuId, string buttonName)
        {
            return GetAllButtonPowerList(null, userId, menuId, buttonName);
        }

        /// <summary>
        /// Whether the user may use the named button of the menu (in the project, when given).
        /// </summary>
        public static bool GetAllButtonPowerList(string projectId, string userId, string menuId, string buttonName)
        {
            if (IsSysAdmin(userId))
            {
                return true;
            }
            Model.SGGLDB db = Funs.DB;
            List<string> buttonIds = (from x in db.ButtonToMenu where x.MenuId == menuId && x.ButtonName == buttonName select x.ButtonToMenuId).ToList();
            if (buttonIds.Count == 0)
            {
                return false;
            }
            Model.Sys_User user = Sys_UserService.GetUsersByUserId(userId);
            if (user == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(projectId))
            {
                if (db.Project_UserButtonPower.Any(x => x.ProjectId == projectId && x.UserId == userId && buttonIds.Contains(x.ButtonToMenuId)))
                {
                    return true;
                }
                List<string> roleIds = (from x in db.Project_User where x.ProjectId == projectId && x.UserId == userId && x.RoleId != null select x.RoleId).ToList();
                if (!string.IsNullOrEmpty(user.RoleId))
                {
                    roleIds.Add(user.RoleId);
                }
                if (roleIds.Count > 0 && db.Project_RoleButtonPower.Any(x => x.ProjectId == projectId && roleIds.Contains(x.RoleId) && buttonIds.Contains(x.ButtonToMenuId)))
                {
                    return true;
                }
            }
            return !string.IsNullOrEmpty(user.RoleId) && db.Sys_ButtonPower.Any(x => x.RoleId == user.RoleId && buttonIds.Contains(x.ButtonToMenuId));
        }

        /// <summary>
        /// Whether the id is a menu.
        /// </summary>
        public static bool IsExistMenu(string menuId)
        {
            return Funs.DB.Sys_Menu.Any(x => x.MenuId == menuId);
        }

        /// <summary>
        /// Whether the id is a button of a menu.
        /// </summary>
        public static bool isExistButtonToMenu(string buttonToMenuId)
        {
            return Funs.DB.ButtonToMenu.Any(x => x.ButtonToMenuId == buttonToMenuId);
        }

        /// <summary>
        /// The project systems (those that hold several projects), as list items (text name, value id).
        /// </summary>
        public static FineUIPro.ListItem[] GetIsMoreProjectSystemList()
        {
            var systems = (from x in Funs.DB.Sys_System
                           where x.SystemType == "1" && x.IsMoreProject == true && x.IsEnable == true
                           orderby x.SorIndex
                           select x).ToList();
            return systems.Select(x => new FineUIPro.ListItem(x.SystemName, x.SystemId)).ToArray();
        }
    }
}
