using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The signed contract files of the CT sales contracts.
    /// </summary>
    public static partial class CTSalesSignedContractsService
    {
        public static Model.EMC_CTSalesSignedContracts GetCTSalesSignedContractsById(string id)
        {
            return Funs.DB.EMC_CTSalesSignedContracts.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddCTSalesSignedContracts(Model.EMC_CTSalesSignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_CTSalesSignedContracts.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateCTSalesSignedContracts(Model.EMC_CTSalesSignedContracts item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_CTSalesSignedContracts.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteCTSalesSignedContractsById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_CTSalesSignedContracts.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.EMC_CTSalesSignedContracts.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The files of contract id.
        /// </summary>
        public static List<Model.EMC_CTSalesSignedContracts> GetCTSalesSignedContractsByCTId(string id)
        {
            return Funs.DB.EMC_CTSalesSignedContracts.Where(x => x.CTSalesContractsId == id).ToList();
        }

        /// <summary>
        /// Deletes the files of contract id.
        /// </summary>
        public static void DeleteCTSalesSignedContractsList(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_CTSalesSignedContracts.DeleteAllOnSubmit(db.EMC_CTSalesSignedContracts.Where(x => x.CTSalesContractsId == id));
            db.SubmitChanges();
        }
    }
}
