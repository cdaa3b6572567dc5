/*
 * Keeps the register rows of FileControl_CompanyStandards through Funs.DB, with lookup by id,
 * insert, update and delete. Each write that takes effect calls SubmitChanges at once. The rows
 * carry code, name, abstract, compiler, compile date and remarks, and nothing here checks codes
 * for duplicates.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Standards and laws file register FileControl_CompanyStandards; the files hang on the record as attachments.
    /// </summary>
    public static class FileControl_CompanyStandardsService
    {
        public static Model.FileControl_CompanyStandards GetCompanyStandardsById(string companyStandardsId)
        {
            // Returns null when no record has this id.
            return Funs.DB.FileControl_CompanyStandards.FirstOrDefault(x => x.CompanyStandardsId == companyStandardsId);
        }

        public static void AddCompanyStandards(Model.FileControl_CompanyStandards companyStandards)
        {
            // The caller fills in the id and all fields before the insert.
            Funs.DB.FileControl_CompanyStandards.InsertOnSubmit(companyStandards);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateCompanyStandards(Model.FileControl_CompanyStandards companyStandards)
        {
            var old = Funs.DB.FileControl_CompanyStandards.FirstOrDefault(x => x.CompanyStandardsId == companyStandards.CompanyStandardsId);
            if (old != null)
            {
                // Only these six fields are copied. The id and any other column stay as stored,
                // and an unknown id writes nothing.
                old.CompanyStandardsCode = companyStandards.CompanyStandardsCode;
                old.CompanyStandardsName = companyStandards.CompanyStandardsName;
                old.Abstract = companyStandards.Abstract;
                old.CompileMan = companyStandards.CompileMan;
                old.CompileDate = companyStandards.CompileDate;
                old.Remarks = companyStandards.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteCompanyStandardsById(string companyStandardsId)
        {
            var old = Funs.DB.FileControl_CompanyStandards.FirstOrDefault(x => x.CompanyStandardsId == companyStandardsId);
            // An unknown id is ignored. This method removes only the register row.
            if (old != null)
            {
                Funs.DB.FileControl_CompanyStandards.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
