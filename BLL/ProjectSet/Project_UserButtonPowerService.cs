/*
 * Inserts a user's button rights one row at a time, and deletes every row of a user and project
 * whose menu lies in one menu module.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Buttons granted to users within projects (Project_UserButtonPower).
    /// </summary>
    public static class Project_UserButtonPowerService
    {
        public static void SaveProject_UserButtonPower(Model.Project_UserButtonPower power)
        {
            // A row without an id gets a new one before the insert; an id already set is kept.
            if (string.IsNullOrEmpty(power.ButtonPowerId))
            {
                power.ButtonPowerId = SQLHelper.GetNewID(typeof(Model.Project_UserButtonPower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_UserButtonPower.InsertOnSubmit(power);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the user's button rights of the menu module in the project.
        /// </summary>
        public static void DeleteProject_UserButtonPower(string userId, string menuModule, string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            // This query is not run on its own but becomes a subquery of the next one, so a module
            // with no menus deletes nothing.
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Project_UserButtonPower where x.UserId == userId && x.ProjectId == projectId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Project_UserButtonPower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }
    }
}
