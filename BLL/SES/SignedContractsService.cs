using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The signed contract files of the framework contracts (FC_SignedContracts).
    /// </summary>
    public static partial class SignedContractsService
    {
        public static Model.FC_SignedContracts GetSignedContractsById(string id)
        {
            return Funs.DB.FC_SignedContracts.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddSignedContracts(Model.FC_SignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            db.FC_SignedContracts.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateSignedContracts(Model.FC_SignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_SignedContracts.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteSignedContractsById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_SignedContracts.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.FC_SignedContracts.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
