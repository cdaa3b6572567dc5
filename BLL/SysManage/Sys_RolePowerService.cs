using System.Linq;

namespace BLL
{
    /// <summary>
    /// Menus granted to roles (Sys_RolePower).
    /// </summary>
    public static class Sys_RolePowerService
    {
        /// <summary>
        /// Ids of the menus granted to the role.
        /// </summary>
        public static string[] GetMenuIdByRoleId(string roleId)
        {
            return (from x in Funs.DB.Sys_RolePower where x.RoleId == roleId select x.MenuId).ToArray();
        }

        public static void SaveRolePower(Model.Sys_RolePower rolePower)
        {
            if (string.IsNullOrEmpty(rolePower.RolePowerId))
            {
                rolePower.RolePowerId = SQLHelper.GetNewID(typeof(Model.Sys_RolePower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Sys_RolePower.InsertOnSubmit(rolePower);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the role's menu rights within the menu module (system).
        /// </summary>
        public static void DeleteRolePower(string roleId, string menuModule)
        {
            Model.SGGLDB db = Funs.DB;
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Sys_RolePower where x.RoleId == roleId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Sys_RolePower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }
    }
}
