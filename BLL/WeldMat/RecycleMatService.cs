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
            Model.Weld_RecycleMat item = db.Weld_RecycleMat.FirstOrDefault(x => x.RecycleMatId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }
    }
}
