/*
 * Stores the joints of repair requests in HJGL_CH_RepairItem. Rows are added one at a time with a
 * generated id when none is given, updated by handing the argument and the stored row to
 * HJGL_EntityCopy.CopyColumns, deleted all at once per repair request, and marked passed all at
 * once per repair record.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Joints of a repair request (HJGL_CH_RepairItem).
    /// </summary>
    public static class HJGL_RepairItemService
    {
        public static Model.HJGL_CH_RepairItem GetRepairItemByID(string id)
        {
            return Funs.DB.HJGL_CH_RepairItem.FirstOrDefault(x => x.CH_RepairItemId == id);
        }

        public static void AddCH_RepairItem(Model.HJGL_CH_RepairItem item)
        {
            Model.SGGLDB db = Funs.DB;
            // SQLHelper.GetNewID supplies the id only when CH_RepairItemId is null or empty.
            if (string.IsNullOrEmpty(item.CH_RepairItemId))
            {
                item.CH_RepairItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
            }
            db.HJGL_CH_RepairItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }
    

        public static void UpdateCH_TrustItem(Model.HJGL_CH_RepairItem item)
        {
            Model.SGGLDB db = Funs.DB;
            // The row is matched by CH_RepairItemId; when none matches, nothing is copied and
            // nothing is submitted.
            var r = db.HJGL_CH_RepairItem.FirstOrDefault(x => x.CH_RepairItemId == item.CH_RepairItemId);
            if (r != null)
            {
                HJGL_EntityCopy.CopyColumns(item, r);
                db.SubmitChanges();
            }
        }

        public static void DeleteCH_RepairItemByCH_RepairID(string repairId)
        {
            Model.SGGLDB db = Funs.DB;
            // Every item whose CH_RepairID equals repairId is queued for deletion and removed in
            // one submit; no match leaves the table unchanged.
            db.HJGL_CH_RepairItem.DeleteAllOnSubmit(db.HJGL_CH_RepairItem.Where(x => x.CH_RepairID == repairId));
            db.SubmitChanges();
        }

        /// <summary>
        /// A repair record passed: every repair item of it passes (state 2).
        /// </summary>
        public static void UpdateAllStates(string repairItemRecordId)
        {
            Model.SGGLDB db = Funs.DB;
            // Items are matched by RepairItemRecordId, not by repair request, and each gets
            // Const.State_2; with no match the submit has nothing to save.
            foreach (var item in db.HJGL_CH_RepairItem.Where(x => x.RepairItemRecordId == repairItemRecordId))
            {
                item.States = Const.State_2;
            }
            db.SubmitChanges();
        }
}
}
