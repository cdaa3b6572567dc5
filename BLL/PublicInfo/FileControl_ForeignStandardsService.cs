/*
 * Keeps the register rows of FileControl_ForeignStandards through Funs.DB, with lookup by id,
 * insert, update and delete. Each write that finds or inserts its row submits at once. Rows hold
 * code, name, abstract, compiler, compile date and remarks, and duplicate codes are not checked
 * here.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Standards and laws file register FileControl_ForeignStandards; the files hang on the record as attachments.
    /// </summary>
    public static class FileControl_ForeignStandardsService
    {
        public static Model.FileControl_ForeignStandards GetForeignStandardsById(string foreignStandardsId)
        {
            // Returns null when no record has this id.
            return Funs.DB.FileControl_ForeignStandards.FirstOrDefault(x => x.ForeignStandardsId == foreignStandardsId);
        }

        public static void AddForeignStandards(Model.FileControl_ForeignStandards foreignStandards)
        {
            // The entity goes in as passed, so its id must already be filled.
            Funs.DB.FileControl_ForeignStandards.InsertOnSubmit(foreignStandards);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateForeignStandards(Model.FileControl_ForeignStandards foreignStandards)
        {
            var old = Funs.DB.FileControl_ForeignStandards.FirstOrDefault(x => x.ForeignStandardsId == foreignStandards.ForeignStandardsId);
            if (old != null)
            {
                // These six fields are copied, and the id and any other column keep their stored
                // values. An unknown id writes nothing.
                old.ForeignStandardsCode = foreignStandards.ForeignStandardsCode;
                old.ForeignStandardsName = foreignStandards.ForeignStandardsName;
                old.Abstract = foreignStandards.Abstract;
                old.CompileMan = foreignStandards.CompileMan;
                old.CompileDate = foreignStandards.CompileDate;
                old.Remarks = foreignStandards.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteForeignStandards(string foreignStandardsId)
        {
            var old = Funs.DB.FileControl_ForeignStandards.FirstOrDefault(x => x.ForeignStandardsId == foreignStandardsId);
            // An unknown id is ignored. This deletes only the register row.
            if (old != null)
            {
                Funs.DB.FileControl_ForeignStandards.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
