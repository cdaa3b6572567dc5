using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material handed out (Weld_UsingMat); the welder and the storeman each confirm the record.
    /// </summary>
    public static class UsingMatService
    {
        public static Model.Weld_UsingMat GetUsingMatById(string id)
        {
            return Funs.DB.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
        }

        /// <summary>
        /// Records whether the welder has confirmed the record.
        /// </summary>
        public static void WelderConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat item = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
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
            Model.Weld_UsingMat item = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }
    }
}
