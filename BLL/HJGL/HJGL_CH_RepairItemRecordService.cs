/*
 * Reads, adds, updates and deletes repair records one at a time, and finds the record made for one
 * film of a repair item. A record links to a joint by JOT_ID and to a repair item through
 * TrustItemID together with FilmNum.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Repair records of joints that failed a test (HJGL_CH_RepairItemRecord).
    /// </summary>
    public static class HJGL_CH_RepairItemRecordService
    {
        public static Model.HJGL_CH_RepairItemRecord GetRepairItemRecordById(string id)
        {
            // Null when no record has this id.
            return Funs.DB.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == id);
        }

        public static void UpdateCH_RepairItemRecord(Model.HJGL_CH_RepairItemRecord record)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the joint and the print fields (IsPrint, PrintDate, PrintMan) are copied onto
            // the stored record; every other column keeps its stored value, and an unknown id
            // changes nothing.
            var r = db.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == record.RepairItemRecordId);
            if (r != null)
            {
                r.JOT_ID = record.JOT_ID;
                r.IsPrint = record.IsPrint;
                r.PrintDate = record.PrintDate;
                r.PrintMan = record.PrintMan;
                db.SubmitChanges();
            }
        }

        public static void AddCH_RepairItemRecord(Model.HJGL_CH_RepairItemRecord record)
        {
            Model.SGGLDB db = Funs.DB;
            // An empty id is replaced with one from SQLHelper.GetNewID; a set id is kept.
            if (string.IsNullOrEmpty(record.RepairItemRecordId))
            {
                record.RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItemRecord));
            }
            db.HJGL_CH_RepairItemRecord.InsertOnSubmit(record);
            db.SubmitChanges();
        }
    

        public static void DeleteRepairItemRecordById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id deletes nothing and skips SubmitChanges.
            var r = db.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == id);
            if (r != null)
            {
                db.HJGL_CH_RepairItemRecord.DeleteOnSubmit(r);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The repair record made for a repair item's film (null when none).
        /// </summary>
        public static Model.HJGL_CH_RepairItemRecord GetRepairItemRecordByCH_RepairItemIdAndFilmNum(string repairItemId, string filmNum)
        {
            // Both the repair item id and the film number must match; if several records match,
            // the first one returned is used.
            return Funs.DB.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.TrustItemID == repairItemId && x.FilmNum == filmNum);
        }
}
}
