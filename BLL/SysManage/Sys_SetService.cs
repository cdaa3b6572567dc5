/*
 * Reads, adds and edits system settings keyed by the integer SetId; AddSysSet inserts the object
 * as given, so the caller supplies its SetId.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// System settings (Sys_Set rows by number).
    /// </summary>
    public static class Sys_SetService
    {
        public static Model.Sys_Set GetSetById(int setId)
        {
            return Funs.DB.Sys_Set.FirstOrDefault(x => x.SetId == setId);
        }

        public static void AddSysSet(Model.Sys_Set set)
        {
            Model.SGGLDB db = Funs.DB;
            db.Sys_Set.InsertOnSubmit(set);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the setting's name and value.
        /// </summary>
        public static void UpdateSysSet(Model.Sys_Set set)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the name and value are copied; when no row has the SetId, nothing is inserted
            // and nothing is saved.
            Model.Sys_Set newSet = db.Sys_Set.FirstOrDefault(x => x.SetId == set.SetId);
            if (newSet != null)
            {
                newSet.SetName = set.SetName;
                newSet.SetValue = set.SetValue;
                db.SubmitChanges();
            }
        }
    }
}
