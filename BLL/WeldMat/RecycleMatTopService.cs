/*
 * Reads, adds and edits records of returned material ends, in the same way as RecycleMatService.
 * The welder and storeman flags are set one at a time by RecycleMatTopId, and a record can also be
 * found by its UsingMatId.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Material ends given back (Weld_RecycleMatTop); the welder and the storeman each confirm the record.
    /// </summary>
    public static class RecycleMatTopService
    {
        /// <summary>
        /// Records whether the welder has confirmed the record.
        /// </summary>
        public static void WelderConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id changes nothing; passing false withdraws the confirmation.
            Model.Weld_RecycleMatTop item = db.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatTopId == id);
            if (item != null)
            {
                item.IsWelderConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Records whether the storeman has confirmed the record.
        /// </summary>
        public static void StoreManConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the storeman flag changes; the welder flag stays as saved.
            Model.Weld_RecycleMatTop item = db.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatTopId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// How many returned ends the storeman took.
        /// </summary>
        public static int GetRecycleMatTopByStockMan(string stockMan)
        {
            // Counts rows, not amounts: three records of any size give 3.
            return Funs.DB.Weld_RecycleMatTop.Count(x => x.StockMan == stockMan);
        }

        public static Model.Weld_RecycleMatTop GetRecycleMatTopByUsingMatId(string usingMatId)
        {
            // Null when no end came back from that use; otherwise the first match.
            return Funs.DB.Weld_RecycleMatTop.FirstOrDefault(x => x.UsingMatId == usingMatId);
        }

        public static void AddRecycleMatTop(Model.Weld_RecycleMatTop recycleMatTop)
        {
            Model.SGGLDB db = Funs.DB;
            // Inserted as given, with no id generated here.
            db.Weld_RecycleMatTop.InsertOnSubmit(recycleMatTop);
            db.SubmitChanges();
        }

        public static void UpdateRecycleMatTop(Model.Weld_RecycleMatTop recycleMatTop)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id saves nothing.
            Model.Weld_RecycleMatTop old = db.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatTopId == recycleMatTop.RecycleMatTopId);
            if (old != null)
            {
                // Unlike UpdateRecycleMat, this copies UsingMatId and leaves both confirmation
                // flags as saved, so editing a record does not undo its confirmations.
                old.ProjectId = recycleMatTop.ProjectId;
                old.WeldId = recycleMatTop.WeldId;
                old.UsingPlanId = recycleMatTop.UsingPlanId;
                old.RecycleAmount = recycleMatTop.RecycleAmount;
                old.RecycleMan = recycleMatTop.RecycleMan;
                old.StockMan = recycleMatTop.StockMan;
                old.RecycleDate = recycleMatTop.RecycleDate;
                old.UsePosition = recycleMatTop.UsePosition;
                old.UsingMatId = recycleMatTop.UsingMatId;
                db.SubmitChanges();
            }
        }
    }
}
