/*
 * Keeps the register rows of FileControl_DomesticStandards through Funs.DB, with lookup by id,
 * insert, update and delete. Each write that takes effect submits immediately. The stored fields
 * are code, name, abstract, compiler, compile date and remarks, and this class does not check
 * codes for duplicates.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Standards and laws file register FileControl_DomesticStandards; the files hang on the record as attachments.
    /// </summary>
    public static class FileControl_DomesticStandardsService
    {
        public static Model.FileControl_DomesticStandards GetDomesticStandardsById(string domesticStandardsId)
        {
            // Returns null when no record has this id.
            return Funs.DB.FileControl_DomesticStandards.FirstOrDefault(x => x.DomesticStandardsId == domesticStandardsId);
        }

        public static void AddDomesticStandards(Model.FileControl_DomesticStandards domesticStandards)
        {
            // The caller supplies the id and fields, and the row is inserted as given.
            Funs.DB.FileControl_DomesticStandards.InsertOnSubmit(domesticStandards);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDomesticStandards(Model.FileControl_DomesticStandards domesticStandards)
        {
            var old = Funs.DB.FileControl_DomesticStandards.FirstOrDefault(x => x.DomesticStandardsId == domesticStandards.DomesticStandardsId);
            if (old != null)
            {
                // Only these six fields are copied onto the stored row. An unknown id leaves the
                // table unchanged.
                old.DomesticStandardsCode = domesticStandards.DomesticStandardsCode;
                old.DomesticStandardsName = domesticStandards.DomesticStandardsName;
                old.Abstract = domesticStandards.Abstract;
                old.CompileMan = domesticStandards.CompileMan;
                old.CompileDate = domesticStandards.CompileDate;
                old.Remarks = domesticStandards.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDomesticStandardsById(string domesticStandardsId)
        {
            var old = Funs.DB.FileControl_DomesticStandards.FirstOrDefault(x => x.DomesticStandardsId == domesticStandardsId);
            // An unknown id is ignored. Only the register row itself is removed by this method.
            if (old != null)
            {
                Funs.DB.FileControl_DomesticStandards.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
