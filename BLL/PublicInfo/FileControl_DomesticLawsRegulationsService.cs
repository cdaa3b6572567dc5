/*
 * Keeps the register rows of FileControl_DomesticLawsRegulations through Funs.DB, with lookup by
 * id, insert, update and delete. Each write that finds or inserts its row submits at once. Each
 * row stores code, name, abstract, compiler, compile date and remarks, and codes are not checked
 * for duplicates in this class.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Standards and laws file register FileControl_DomesticLawsRegulations; the files hang on the record as attachments.
    /// </summary>
    public static class FileControl_DomesticLawsRegulationsService
    {
        public static Model.FileControl_DomesticLawsRegulations GetDomesticLawsRegulationsById(string domesticLawsRegulationsId)
        {
            // Returns null when no record has this id.
            return Funs.DB.FileControl_DomesticLawsRegulations.FirstOrDefault(x => x.DomesticLawsRegulationsId == domesticLawsRegulationsId);
        }

        public static void AddDomesticLawsRegulations(Model.FileControl_DomesticLawsRegulations domesticLawsRegulations)
        {
            // The entity is inserted exactly as passed, so its id must already be set.
            Funs.DB.FileControl_DomesticLawsRegulations.InsertOnSubmit(domesticLawsRegulations);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDomesticLawsRegulations(Model.FileControl_DomesticLawsRegulations domesticLawsRegulations)
        {
            var old = Funs.DB.FileControl_DomesticLawsRegulations.FirstOrDefault(x => x.DomesticLawsRegulationsId == domesticLawsRegulations.DomesticLawsRegulationsId);
            if (old != null)
            {
                // Code, name, abstract, compiler, compile date and remarks are copied, and other
                // columns keep their stored values. If the id is unknown, nothing is written.
                old.DomesticLawsRegulationsCode = domesticLawsRegulations.DomesticLawsRegulationsCode;
                old.DomesticLawsRegulationsName = domesticLawsRegulations.DomesticLawsRegulationsName;
                old.Abstract = domesticLawsRegulations.Abstract;
                old.CompileMan = domesticLawsRegulations.CompileMan;
                old.CompileDate = domesticLawsRegulations.CompileDate;
                old.Remarks = domesticLawsRegulations.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDomesticLawsRegulationsById(string domesticLawsRegulationsId)
        {
            var old = Funs.DB.FileControl_DomesticLawsRegulations.FirstOrDefault(x => x.DomesticLawsRegulationsId == domesticLawsRegulationsId);
            // An unknown id is ignored and nothing is submitted. Only the register row is deleted
            // here.
            if (old != null)
            {
                Funs.DB.FileControl_DomesticLawsRegulations.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
