using System.Linq;

namespace BLL
{
    /// <summary>
    /// Menus granted to roles within projects (Project_RolePower).
    /// </summary>
    public static class Project_RolePowerService
    {
        /// <summary>
        /// Ids of the menus granted to the role in the project.
        /// </summary>
        public static string[] GetProject_RolePowerMenuIdByRoleId(string roleId, string projectId)
        {
            return (from x in Funs.DB.Project_RolePower where x.RoleId == roleId && x.ProjectId == projectId select x.MenuId).ToArray();
        }

        public static void SaveProject_RolePower(Model.Project_RolePower power)
        {
            if (string.IsNullOrEmpty(power.RolePowerId))
            {
                power.RolePowerId = SQLHelper.GetNewID(typeof(Model.Project_RolePower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_RolePower.InsertOnSubmit(power);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the role's menu rights of the menu module in the project.
        /// </summary>
        public static void DeleteRolePower(string roleId, string menuModule, string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Project_RolePower where x.RoleId == roleId && x.ProjectId == projectId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Project_RolePower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }
    }
}
