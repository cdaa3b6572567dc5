/*
 * Keeps temperature and humidity records and their readings in the Funs.DB context, submitting
 * each change at once. Header and readings are handled by separate calls. DeleteEWeldRHRecord
 * removes only the record, and DeleteEWeldRHRecordItem removes all readings with the given
 * EWeldRHRecordId. Inserts keep the ids the caller set.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Temperature and humidity records of the weld material store and their readings (HJGL_EWeldRHRecord, HJGL_EWeldRHRecordItem).
    /// </summary>
    public static class HJGL_EWeldRHRecordService
    {
        public static Model.HJGL_EWeldRHRecord GetEWeldRHRecordByID(string id)
        {
            // Null when no record has this id.
            return Funs.DB.HJGL_EWeldRHRecord.FirstOrDefault(x => x.EWeldRHRecordId == id);
        }

        public static void AddEWeldRHRecord(Model.HJGL_EWeldRHRecord x)
        {
            Model.SGGLDB db = Funs.DB;
            // No id is generated here; the caller sets EWeldRHRecordId.
            db.HJGL_EWeldRHRecord.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateEWeldRHRecord(Model.HJGL_EWeldRHRecord x)
        {
            Model.SGGLDB db = Funs.DB;
            // Only project, unit, code, date and compile fields are copied onto the stored record;
            // an unknown id changes nothing.
            var old = db.HJGL_EWeldRHRecord.FirstOrDefault(y => y.EWeldRHRecordId == x.EWeldRHRecordId);
            if (old != null)
            {
                old.ProjectId = x.ProjectId;
                old.UnitId = x.UnitId;
                old.EWeldRHRecordCode = x.EWeldRHRecordCode;
                old.EWeldRHRecordDate = x.EWeldRHRecordDate;
                old.CompileMan = x.CompileMan;
                old.CompileDate = x.CompileDate;
                db.SubmitChanges();
            }
        }

        public static void DeleteEWeldRHRecord(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Removes the record only, leaving its readings; an unknown id does nothing.
            var old = db.HJGL_EWeldRHRecord.FirstOrDefault(x => x.EWeldRHRecordId == id);
            if (old != null)
            {
                db.HJGL_EWeldRHRecord.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void AddEWeldRHRecordItem(Model.HJGL_EWeldRHRecordItem x)
        {
            Model.SGGLDB db = Funs.DB;
            // Readings are inserted as given and linked to their record by EWeldRHRecordId.
            db.HJGL_EWeldRHRecordItem.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes every row of the record.
        /// </summary>
        public static void DeleteEWeldRHRecordItem(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Loaded as a list, so a record with no readings skips SubmitChanges.
            var rows = db.HJGL_EWeldRHRecordItem.Where(x => x.EWeldRHRecordId == id).ToList();
            if (rows.Count > 0)
            {
                db.HJGL_EWeldRHRecordItem.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }
    }
}
