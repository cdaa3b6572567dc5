using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The contract management files of the one-time contracts.
    /// </summary>
    public static partial class OneTimeContractManagementService
    {
        public static Model.EMC_OneTimeContractManagement GetOneTimeContractManagementById(string id)
        {
            return Funs.DB.EMC_OneTimeContractManagement.FirstOrDefault(x => x.FileId == id);
        }

        public static void AddOneTimeContractManagement(Model.EMC_OneTimeContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_OneTimeContractManagement.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateOneTimeContractManagement(Model.EMC_OneTimeContractManagement item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_OneTimeContractManagement.FirstOrDefault(x => x.FileId == item.FileId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteOneTimeContractManagementById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.EMC_OneTimeContractManagement.FirstOrDefault(x => x.FileId == id);
            if (old != null)
            {
                db.EMC_OneTimeContractManagement.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The files of contract id.
        /// </summary>
        public static List<Model.EMC_OneTimeContractManagement> GetOneTimeContractManagementByOneTimeId(string id)
        {
            return Funs.DB.EMC_OneTimeContractManagement.Where(x => x.OneTimeContractsId == id).ToList();
        }

        /// <summary>
        /// Deletes the files of contract id.
        /// </summary>
        public static void DeleteOneTimeContractManagementList(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_OneTimeContractManagement.DeleteAllOnSubmit(db.EMC_OneTimeContractManagement.Where(x => x.OneTimeContractsId == id));
            db.SubmitChanges();
        }
    }
}
