/*
 * Keeps repair requests in HJGL_CH_Repair together with their joints in HJGL_CH_RepairItem. A
 * request is inserted with a generated id when none is given, saved whole through
 * HJGL_EntityCopy.CopyColumns, or given only its print fields. Deleting a request also removes its
 * joints, both in one submit.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Repair requests (HJGL_CH_Repair) with their joints (HJGL_CH_RepairItem).
    /// </summary>
    public static class HJGL_RepairService
    {
        public static Model.HJGL_CH_Repair GetCH_RepairByID(string id)
        {
            return Funs.DB.HJGL_CH_Repair.FirstOrDefault(x => x.CH_RepairID == id);
        }

        public static void AddCH_Repair(Model.HJGL_CH_Repair repair)
        {
            Model.SGGLDB db = Funs.DB;
            // A new CH_RepairID comes from SQLHelper.GetNewID only when the caller left it null or
            // empty.
            if (string.IsNullOrEmpty(repair.CH_RepairID))
            {
                repair.CH_RepairID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Repair));
            }
            db.HJGL_CH_Repair.InsertOnSubmit(repair);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the request and its joints.
        /// </summary>
        public static void DeleteRepairByCH_RepairID(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // The joints are queued for deletion before the request and even when no request row
            // exists, so orphan joints of that id are still removed.
            var items = db.HJGL_CH_RepairItem.Where(x => x.CH_RepairID == id).ToList();
            db.HJGL_CH_RepairItem.DeleteAllOnSubmit(items);
            var r = db.HJGL_CH_Repair.FirstOrDefault(x => x.CH_RepairID == id);
            if (r != null)
            {
                db.HJGL_CH_Repair.DeleteOnSubmit(r);
            }
            // Joints and request go in one SubmitChanges, which LINQ to SQL runs as a single
            // transaction, so either both are removed or neither is.
            db.SubmitChanges();
        }
    

        /// <summary>
        /// Stores a request's print mark, date and printer.
        /// </summary>
        public static void PrintCH_Repair(Model.HJGL_CH_Repair repair)
        {
            Model.SGGLDB db = Funs.DB;
            // Only CH_PrintDate and CH_Printer are written; every other column of the request
            // keeps its stored value.
            var r = db.HJGL_CH_Repair.FirstOrDefault(x => x.CH_RepairID == repair.CH_RepairID);
            if (r != null)
            {
                r.CH_PrintDate = repair.CH_PrintDate;
                r.CH_Printer = repair.CH_Printer;
                db.SubmitChanges();
            }
        }

        public static void UpdateCH_Trust(Model.HJGL_CH_Repair repair)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_CH_Repair.FirstOrDefault(x => x.CH_RepairID == repair.CH_RepairID);
            if (r != null)
            {
                // The argument and the stored row are passed to HJGL_EntityCopy.CopyColumns, then
                // saved; an unknown CH_RepairID skips both steps.
                HJGL_EntityCopy.CopyColumns(repair, r);
                db.SubmitChanges();
            }
        }
}
}
