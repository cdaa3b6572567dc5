/*
 * Keeps each user's chosen grid columns. GetColumnsByUserId finds the row for a user and grid and
 * returns null when none is saved. AddUserShowColumns creates a row with a generated id, and
 * UpdateUserShowColumns then rewrites its Columns by ShowColumnId.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The grid columns each user chose to see (Sys_UserShowColumns), one row per user and grid (ShowType).
    /// </summary>
    public static class UserShowColumnsService
    {
        public static Model.Sys_UserShowColumns GetColumnsByUserId(string userId, string showType)
        {
            return Funs.DB.Sys_UserShowColumns.FirstOrDefault(x => x.UserId == userId && x.ShowType == showType);
        }

        public static void AddUserShowColumns(Model.Sys_UserShowColumns showColumns)
        {
            // An id already set by the caller is kept; only an empty one is replaced by a new id.
            if (string.IsNullOrEmpty(showColumns.ShowColumnId))
            {
                showColumns.ShowColumnId = SQLHelper.GetNewID(typeof(Model.Sys_UserShowColumns));
            }
            Model.SGGLDB db = Funs.DB;
            db.Sys_UserShowColumns.InsertOnSubmit(showColumns);
            db.SubmitChanges();
        }

        public static void UpdateUserShowColumns(Model.Sys_UserShowColumns showColumns)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_UserShowColumns old = db.Sys_UserShowColumns.FirstOrDefault(x => x.ShowColumnId == showColumns.ShowColumnId);
            if (old != null)
            {
                // Only Columns changes; the user and the grid (ShowType) stay as first saved.
                old.Columns = showColumns.Columns;
                db.SubmitChanges();
            }
        }

        public static void DeleteUserShowColumns(string showColumnId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_UserShowColumns old = db.Sys_UserShowColumns.FirstOrDefault(x => x.ShowColumnId == showColumnId);
            // An unknown id saves nothing.
            if (old != null)
            {
                db.Sys_UserShowColumns.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
