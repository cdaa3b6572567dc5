using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The contract management files of the CT sales contracts.
    /// </summary>
    public static partial class CTSalesContractManagementService
    {
        public static Model.EMC_CTSalesContractManagement GetCTSalesContractManagementById(string id)
        {
            return Funs.DB.EMC_CTSalesContractManagement.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddCTSalesContractManagement(Model.EMC_CTSalesContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_CTSalesContractManagement.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateCTSalesContractManagement(Model.EMC_CTSalesContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_CTSalesContractManagement.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteCTSalesContractManagementById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_CTSalesContractManagement.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.EMC_CTSalesContractManagement.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The files of contract id.
        /// </summary>
        public static List<Model.EMC_CTSalesContractManagement> GetCTSalesContractManagementByCTId(string id)
        {
            return Funs.DB.EMC_CTSalesContractManagement.Where(x => x.CTSalesContractsId == id).ToList();
        }

        /// <summary>
        /// Deletes the files of contract id.
        /// </summary>
        public static void DeleteCTSalesContractManagementList(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_CTSalesContractManagement.DeleteAllOnSubmit(db.EMC_CTSalesContractManagement.Where(x => x.CTSalesContractsId == id));
            db.SubmitChanges();
        }
    }
}
