/*
 * Keeps electrode issue and recovery records and their rows in the Funs.DB context, submitting
 * each change at once. Records and rows are handled by separate calls. DeleteElectrodeRecovery
 * removes only the record, and DeleteElectrodeRecoveryItem removes every row with the given
 * ElectrodeRecoveryId. Inserts keep the ids the caller set.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Electrode issue and recovery records and their rows (HJGL_ElectrodeRecovery, HJGL_ElectrodeRecoveryItem).
    /// </summary>
    public static class HJGL_ElectrodeRecoveryService
    {
        public static Model.HJGL_ElectrodeRecovery GetElectrodeRecoveryByID(string id)
        {
            // Null when no record has this id.
            return Funs.DB.HJGL_ElectrodeRecovery.FirstOrDefault(x => x.ElectrodeRecoveryId == id);
        }

        public static void AddElectrodeRecovery(Model.HJGL_ElectrodeRecovery x)
        {
            Model.SGGLDB db = Funs.DB;
            // No id is generated here; the caller sets ElectrodeRecoveryId.
            db.HJGL_ElectrodeRecovery.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateElectrodeRecovery(Model.HJGL_ElectrodeRecovery x)
        {
            Model.SGGLDB db = Funs.DB;
            // Only project, code, date, compile and audit fields are copied onto the stored
            // record; an unknown id changes nothing.
            var old = db.HJGL_ElectrodeRecovery.FirstOrDefault(y => y.ElectrodeRecoveryId == x.ElectrodeRecoveryId);
            if (old != null)
            {
                old.ProjectId = x.ProjectId;
                old.ElectrodeRecoveryCode = x.ElectrodeRecoveryCode;
                old.ElectrodeRecoveryDate = x.ElectrodeRecoveryDate;
                old.CompileMan = x.CompileMan;
                old.CompileDate = x.CompileDate;
                old.AuditMan = x.AuditMan;
                old.AuditDate = x.AuditDate;
                db.SubmitChanges();
            }
        }

        public static void DeleteElectrodeRecovery(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Removes the record only, leaving its rows; an unknown id does nothing.
            var old = db.HJGL_ElectrodeRecovery.FirstOrDefault(x => x.ElectrodeRecoveryId == id);
            if (old != null)
            {
                db.HJGL_ElectrodeRecovery.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void AddElectrodeRecoveryItem(Model.HJGL_ElectrodeRecoveryItem x)
        {
            Model.SGGLDB db = Funs.DB;
            // Rows are inserted as given and linked to their record by ElectrodeRecoveryId.
            db.HJGL_ElectrodeRecoveryItem.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes every row of the record.
        /// </summary>
        public static void DeleteElectrodeRecoveryItem(string projectId, string electrodeRecoveryId)
        {
            Model.SGGLDB db = Funs.DB;
            // Rows are chosen by record id alone, with projectId not part of the filter; an empty
            // result skips SubmitChanges.
            var rows = db.HJGL_ElectrodeRecoveryItem.Where(x => x.ElectrodeRecoveryId == electrodeRecoveryId).ToList();
            if (rows.Count > 0)
            {
                db.HJGL_ElectrodeRecoveryItem.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }
    }
}
