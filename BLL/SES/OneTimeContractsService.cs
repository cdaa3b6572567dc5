/*
 * Reads, adds, updates and deletes one-time contract records in EMC_OneTimeContracts by their
 * OneTimeContractsId, and each write commits at once with SubmitChanges. An update merges the
 * posted object into the stored record through EntityCopy.SetValues, so only non-null columns
 * overwrite stored ones. Update and delete do nothing when no record has the id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The one-time contracts (EMC_OneTimeContracts).
    /// </summary>
    public static partial class OneTimeContractsService
    {
        public static Model.EMC_OneTimeContracts GetOneTimeContractsById(string id)
        {
            // Null when no contract has this id.
            return Funs.DB.EMC_OneTimeContracts.FirstOrDefault(x => x.OneTimeContractsId == id);
        }

        public static void AddOneTimeContracts(Model.EMC_OneTimeContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_OneTimeContracts.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateOneTimeContracts(Model.EMC_OneTimeContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            // The lookup and SubmitChanges run on the one context held in db, the one tracking
            // old, so the copied values are what gets written.
            var old = db.EMC_OneTimeContracts.FirstOrDefault(x => x.OneTimeContractsId == item.OneTimeContractsId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteOneTimeContractsById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_OneTimeContracts.FirstOrDefault(x => x.OneTimeContractsId == id);
            if (old != null)
            {
                db.EMC_OneTimeContracts.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
