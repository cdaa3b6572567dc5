using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The contract management files of the framework contracts (FC_ContractManagement).
    /// </summary>
    public static partial class ContractManagementService
    {
        public static Model.FC_ContractManagement GetContractManagementById(string id)
        {
            return Funs.DB.FC_ContractManagement.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddContractManagement(Model.FC_ContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            db.FC_ContractManagement.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateContractManagement(Model.FC_ContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_ContractManagement.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteContractManagementById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_ContractManagement.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.FC_ContractManagement.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
