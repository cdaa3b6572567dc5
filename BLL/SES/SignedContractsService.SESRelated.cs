/*
 * Lists and deletes the signed contract files and the contract management files of one contract,
 * matched on the integer FC_ID that each row carries; the contract id arrives as text and is
 * converted first.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The signed contract files of one contract (FC_ID), as the contract's delete reads and removes them.
    /// </summary>
    public static partial class SignedContractsService
    {
        public static List<Model.FC_SignedContracts> GetSignedContractsByDataId(string dataId)
        {
            int? key = Funs.GetNewInt(dataId);
            // ToList runs the query now, so the list is a snapshot of the rows at the time of the
            // call.
            return Funs.DB.FC_SignedContracts.Where(x => x.FC_ID == key).ToList();
        }

        public static void DeleteSignedContractsByDataId(string dataId)
        {
            Model.SGGLDB db = Funs.DB;
            int? key = Funs.GetNewInt(dataId);
            // Every matching row is marked, and one SubmitChanges removes them all; with no
            // matches nothing is deleted.
            db.FC_SignedContracts.DeleteAllOnSubmit(db.FC_SignedContracts.Where(x => x.FC_ID == key));
            db.SubmitChanges();
        }
    }

    /// <summary>
    /// The contract management files of one contract (FC_ID).
    /// </summary>
    public static partial class ContractManagementService
    {
        public static List<Model.FC_ContractManagement> GetContractManagementByDataId(string dataId)
        {
            int? key = Funs.GetNewInt(dataId);
            return Funs.DB.FC_ContractManagement.Where(x => x.FC_ID == key).ToList();
        }

        public static List<Model.FC_ContractManagement> GetContractManagementByDataIdFileType(string dataId, string fileTypeId)
        {
            int? key = Funs.GetNewInt(dataId);
            // Both the contract and the file type must match, and FileTypeId is compared as exact
            // text.
            return Funs.DB.FC_ContractManagement.Where(x => x.FC_ID == key && x.FileTypeId == fileTypeId).ToList();
        }

        public static void DeleteContractManagementByDataId(string dataId)
        {
            Model.SGGLDB db = Funs.DB;
            int? key = Funs.GetNewInt(dataId);
            db.FC_ContractManagement.DeleteAllOnSubmit(db.FC_ContractManagement.Where(x => x.FC_ID == key));
            db.SubmitChanges();
        }
    }
}
