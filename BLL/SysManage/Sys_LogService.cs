/*
 * Writes and removes operation log rows. The three public AddLog overloads fill in what they lack
 * with null and all end in the private overload. That overload gives the row a new Guid key and
 * the current server time, adds the client address and host name when a web request is present,
 * and saves the row at once.
 */
using System;
using System.Linq;
using System.Web;

namespace BLL
{
    /// <summary>
    /// The operation log (Sys_Log).
    /// </summary>
    public static class Sys_LogService
    {
        /// <summary>
        /// Logs an operation of the user.
        /// </summary>
        public static void AddLog(string userId, string operationLog)
        {
            // System, project, menu, button and record all stay null, so only the user and the
            // text are logged.
            AddLog(null, null, userId, null, null, null, operationLog);
        }

        /// <summary>
        /// Logs an operation of the user in a system and project.
        /// </summary>
        public static void AddLog(string systemId, string projectId, string userId, string operationLog)
        {
            AddLog(systemId, projectId, userId, null, null, null, operationLog);
        }

        /// <summary>
        /// Logs a button operation on a menu's record (dataId).
        /// </summary>
        public static void AddLog(string systemId, string projectId, string userId, string menuId, string buttonName, string dataId)
        {
            string menuName = null;
            if (!string.IsNullOrEmpty(menuId))
            {
                Model.Sys_Menu menu = Funs.DB.Sys_Menu.FirstOrDefault(x => x.MenuId == menuId);
                if (menu != null)
                {
                    menuName = menu.MenuName;
                }
            }
            // The text is the menu name with the button name appended and no separator: menu Users
            // and button Delete give UsersDelete, and an empty or unknown menuId leaves only the
            // button name.
            AddLog(systemId, projectId, userId, menuId, buttonName, dataId, (menuName ?? string.Empty) + buttonName);
        }

        private static void AddLog(string systemId, string projectId, string userId, string menuId, string buttonName, string dataId, string operationLog)
        {
            Model.Sys_Log log = new Model.Sys_Log
            {
                LogId = SQLHelper.GetNewID(typeof(Model.Sys_Log)),
                SystemId = systemId,
                ProjectId = projectId,
                UserId = userId,
                MenuId = menuId,
                ButtonName = buttonName,
                DataId = dataId,
                OperationLog = operationLog,
                OperationTime = DateTime.Now
            };
            // Outside a web request there is no context, so Ip and HostName stay unset and the row
            // is still saved.
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                // If reading the request throws an HttpException, the row is saved without these
                // two fields.
                try
                {
                    log.Ip = context.Request.UserHostAddress;
                    log.HostName = context.Request.UserHostName;
                }
                catch (HttpException)
                {
                }
            }
            Model.SGGLDB db = Funs.DB;
            db.Sys_Log.InsertOnSubmit(log);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the user's log rows (before the user is deleted).
        /// </summary>
        public static void DeleteLogByUserId(string userId)
        {
            Model.SGGLDB db = Funs.DB;
            var logs = db.Sys_Log.Where(x => x.UserId == userId).ToList();
            // When the user has no log rows, no SubmitChanges is made.
            if (logs.Count > 0)
            {
                db.Sys_Log.DeleteAllOnSubmit(logs);
                db.SubmitChanges();
            }
        }
    }
}
