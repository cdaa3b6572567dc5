using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The signed contract files of the one-time contracts.
    /// </summary>
    public static partial class OneTimeSignedContractsService
    {
        public static Model.EMC_OneTimeSignedContracts GetOneTimeSignedContractsById(string id)
        {
            return Funs.DB.EMC_OneTimeSignedContracts.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddOneTimeSignedContracts(Model.EMC_OneTimeSignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_OneTimeSignedContracts.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateOneTimeSignedContracts(Model.EMC_OneTimeSignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_OneTimeSignedContracts.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteOneTimeSignedContractsById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_OneTimeSignedContracts.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.EMC_OneTimeSignedContracts.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The files of contract id.
        /// </summary>
        public static List<Model.EMC_OneTimeSignedContracts> GetOneTimeSignedContractsByOneTimeId(string id)
        {
            return Funs.DB.EMC_OneTimeSignedContracts.Where(x => x.OneTimeContractsId == id).ToList();
        }

        /// <summary>
        /// Deletes the files of contract id.
        /// </summary>
        public static void DeleteOneTimeSignedContractsList(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_OneTimeSignedContracts.DeleteAllOnSubmit(db.EMC_OneTimeSignedContracts.Where(x => x.OneTimeContractsId == id));
            db.SubmitChanges();
        }
    }
}
