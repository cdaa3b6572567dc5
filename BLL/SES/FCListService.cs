using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The framework contract list (FC_List).
    /// </summary>
    public static partial class FCListService
    {
        public static Model.FC_List GetFCListById(string id)
        {
            return Funs.DB.FC_List.FirstOrDefault(x => x.FCListId == id);
        }

        public static void AddFCList(Model.FC_List item)
        {
            Model.SGGLDB db = Funs.DB;
            db.FC_List.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateFCList(Model.FC_List item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_List.FirstOrDefault(x => x.FCListId == item.FCListId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteFCListById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_List.FirstOrDefault(x => x.FCListId == id);
            if (old != null)
            {
                db.FC_List.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.FC_List GetFCListDataByFoNo(string foNo)
        {
            return Funs.DB.FC_List.FirstOrDefault(x => x.FO_No == foNo);
        }
    }
}
