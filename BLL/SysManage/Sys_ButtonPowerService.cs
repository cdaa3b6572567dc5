using System.Linq;

namespace BLL
{
    /// <summary>
    /// Buttons granted to roles (Sys_ButtonPower).
    /// </summary>
    public static class Sys_ButtonPowerService
    {
        public static void SaveButtonPower(Model.Sys_ButtonPower buttonPower)
        {
            if (string.IsNullOrEmpty(buttonPower.ButtonPowerId))
            {
                buttonPower.ButtonPowerId = SQLHelper.GetNewID(typeof(Model.Sys_ButtonPower));
            }
            Model.SGGLDB db = Funs.DB;
            db.Sys_ButtonPower.InsertOnSubmit(buttonPower);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the role's button rights within the menu module (system).
        /// </summary>
        public static void DeleteButtonPower(string roleId, string menuModule)
        {
            Model.SGGLDB db = Funs.DB;
            var menuIds = from y in db.Sys_Menu where y.MenuModule == menuModule select y.MenuId;
            var powers = (from x in db.Sys_ButtonPower where x.RoleId == roleId && menuIds.Contains(x.MenuId) select x).ToList();
            db.Sys_ButtonPower.DeleteAllOnSubmit(powers);
            db.SubmitChanges();
        }

        /// <summary>
        /// The user, when the user's role has any button right; otherwise null.
        /// </summary>
        public static Model.Sys_User GetButtonPowerByUserId(string userId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_User user = db.Sys_User.FirstOrDefault(x => x.UserId == userId);
            if (user != null && !string.IsNullOrEmpty(user.RoleId) && db.Sys_ButtonPower.Any(x => x.RoleId == user.RoleId))
            {
                return user;
            }
            return null;
        }
    }
}
