/*
 * Reads, adds, updates and deletes CT sales contract records in EMC_CTSalesContracts by their
 * CTSalesContractsId, and each write commits at once with SubmitChanges. An update merges the
 * posted object into the stored record through EntityCopy.SetValues, so only non-null columns
 * overwrite stored ones. Update and delete do nothing when no record has the id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The CT sales contracts (EMC_CTSalesContracts).
    /// </summary>
    public static partial class CTSalesContractsService
    {
        public static Model.EMC_CTSalesContracts GetCTSalesContractsById(string id)
        {
            // Null when no contract has this id.
            return Funs.DB.EMC_CTSalesContracts.FirstOrDefault(x => x.CTSalesContractsId == id);
        }

        public static void AddCTSalesContracts(Model.EMC_CTSalesContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_CTSalesContracts.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateCTSalesContracts(Model.EMC_CTSalesContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            // The lookup and SubmitChanges run on the one context held in db, the one tracking
            // old, so the copied values are what gets written.
            var old = db.EMC_CTSalesContracts.FirstOrDefault(x => x.CTSalesContractsId == item.CTSalesContractsId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteCTSalesContractsById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_CTSalesContracts.FirstOrDefault(x => x.CTSalesContractsId == id);
            if (old != null)
            {
                db.EMC_CTSalesContracts.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
