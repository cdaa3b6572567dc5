/*
 * Inserts a role's button rights one row at a time, and deletes every row of a role and project
 * whose menu lies in one menu module.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Buttons granted to roles within projects (Project_RoleButtonPower).
    /// </summary>
    public static class Project_RoleButtonPowerService
    {
        public static void SaveProject_RoleButtonPower(Model.Project_RoleButtonPower power)
        {
            // A row without an id gets a new one before the insert; an id already set is kept.
            if (string.IsNullOrEmpty(power.ButtonPowerId))
            {
                power.ButtonPowerId = SQLHelper.GetNewID(typeof(Model.Project_RoleButtonPower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_RoleButtonPower.InsertOnSubmit(power);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the role's button rights of the menu module in the project.
        /// </summary>
        public static void DeleteProject_RoleButtonPower(string roleId, string menuModule, string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            // This query is not run on its own but becomes a subquery of the next one, so a module
            // with no menus deletes nothing.
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Project_RoleButtonPower where x.RoleId == roleId && x.ProjectId == projectId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Project_RoleButtonPower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }
    }
}
