using System.Linq;

namespace BLL
{
    /// <summary>
    /// The framework contracts (FC_SESRelatedData): adding, editing and deleting (SESRelatedData, SESRelatedDataEdit).
    /// </summary>
    public static partial class SESRelatedDataService
    {
        /// <summary>
        /// Whether another contract (not id) has the FO number foNo.
        /// </summary>
        public static bool IsExistFO_NO(string id, string foNo)
        {
            int? key = Funs.GetNewInt(id);
            if (!key.HasValue)
            {
                return Funs.DB.FC_SESRelatedData.Any(x => x.FO_NO == foNo);
            }
            int k = key.Value;
            return Funs.DB.FC_SESRelatedData.Any(x => x.FO_NO == foNo && x.ID != k);
        }

        public static void AddSESRelatedData(Model.FC_SESRelatedData item)
        {
            Model.SGGLDB db = Funs.DB;
            db.FC_SESRelatedData.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateSESRelatedData(Model.FC_SESRelatedData item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_SESRelatedData.FirstOrDefault(x => x.ID == item.ID);
            if (old != null && !ReferenceEquals(old, item))
            {
                EntityCopy.SetValues(item, old);
            }
            db.SubmitChanges();
        }

        public static void DeleteSESRelatedDataById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = GetSESRelatedDataById(id);
            if (old != null)
            {
                db.FC_SESRelatedData.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
