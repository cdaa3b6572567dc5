using System.Linq;

namespace BLL
{
    /// <summary>
    /// Menus granted to users within projects (Project_UserPower).
    /// </summary>
    public static class Project_UserPowerService
    {
        /// <summary>
        /// Ids of the menus granted to the user in the project.
        /// </summary>
        public static string[] GetProject_UserPowerMenuIdByUserId(string userId, string projectId)
        {
            return (from x in Funs.DB.Project_UserPower where x.UserId == userId && x.ProjectId == projectId select x.MenuId).ToArray();
        }

        public static void SaveProject_UserPower(Model.Project_UserPower power)
        {
            if (string.IsNullOrEmpty(power.UserPowerId))
            {
                power.UserPowerId = SQLHelper.GetNewID(typeof(Model.Project_UserPower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_UserPower.InsertOnSubmit(power);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the user's menu rights of the menu module in the project.
        /// </summary>
        public static void DeleteUserPower(string userId, string menuModule, string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Project_UserPower where x.UserId == userId && x.ProjectId == projectId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Project_UserPower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }
    }
}
