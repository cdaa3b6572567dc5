/*
 * Reads, adds and edits records of returned welding material. The two confirm methods each set one
 * flag on the record found by RecycleMatId and leave the other flag untouched, while
 * UpdateRecycleMat rewrites both flags along with the rest of the record. A record can also be
 * found by the UsingMatId it came from.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material given back (Weld_RecycleMat); the welder and the storeman each confirm the record.
    /// </summary>
    public static class RecycleMatService
    {
        public static Model.Weld_RecycleMat GetRecycleMatById(string id)
        {
            return Funs.DB.Weld_RecycleMat.FirstOrDefault(x => x.RecycleMatId == id);
        }

        /// <summary>
        /// Records whether the welder has confirmed the record.
        /// </summary>
        public static void WelderConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id leaves the database unchanged; false is saved as well, so a
            // confirmation can be withdrawn.
            Model.Weld_RecycleMat item = db.Weld_RecycleMat.FirstOrDefault(x => x.RecycleMatId == id);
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
            // Same lookup as WelderConfirm, but only the storeman flag changes.
            Model.Weld_RecycleMat item = db.Weld_RecycleMat.FirstOrDefault(x => x.RecycleMatId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Returns the first match, or null when nothing has been returned for that use.
        /// </summary>
        public static Model.Weld_RecycleMat GetRecycleMatByUsingMatId(string usingMatId)
        {
            return Funs.DB.Weld_RecycleMat.FirstOrDefault(x => x.UsingMatId == usingMatId);
        }

        public static void AddRecycleMat(Model.Weld_RecycleMat recycleMat)
        {
            Model.SGGLDB db = Funs.DB;
            // Inserted as given: no id is generated here.
            db.Weld_RecycleMat.InsertOnSubmit(recycleMat);
            db.SubmitChanges();
        }

        public static void UpdateRecycleMat(Model.Weld_RecycleMat recycleMat)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_RecycleMat old = db.Weld_RecycleMat.FirstOrDefault(x => x.RecycleMatId == recycleMat.RecycleMatId);
            if (old != null)
            {
                // UsingMatId is not copied, so an edit keeps the link to the use record.
                old.ProjectId = recycleMat.ProjectId;
                old.WeldId = recycleMat.WeldId;
                old.UsingPlanId = recycleMat.UsingPlanId;
                old.RecycleAmount = recycleMat.RecycleAmount;
                old.ReturnMatTop = recycleMat.ReturnMatTop;
                old.RecycleMan = recycleMat.RecycleMan;
                old.StockMan = recycleMat.StockMan;
                old.RecycleDate = recycleMat.RecycleDate;
                old.Warrantybook = recycleMat.Warrantybook;
                old.Number = recycleMat.Number;
                old.UsePosition = recycleMat.UsePosition;
                // Both confirmation flags are overwritten from the passed object, so whatever it
                // holds replaces the saved confirmations; a caller editing the record must carry
                // the current flags.
                old.IsWelderConfirm = recycleMat.IsWelderConfirm;
                old.IsStoreManConfirm = recycleMat.IsStoreManConfirm;
                db.SubmitChanges();
            }
        }
    }
}
