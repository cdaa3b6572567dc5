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
            Model.Weld_RecycleMatTop item = db.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatId == id);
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
            Model.Weld_RecycleMatTop item = db.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }
    }
}
