/*
 * Reads, checks codes of, inserts and updates HJGL_PW_WeldingProcedure rows, the update handing
 * the column copy to HJGL_EntityCopy.CopyColumns.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding procedure qualifications of the older record form (HJGL_PW_WeldingProcedure).
    /// </summary>
    public static class HJGL_WeldingProcedureService
    {
        public static Model.HJGL_PW_WeldingProcedure GetWeldingProcedureByWeldingProcedureId(string id)
        {
            return Funs.DB.HJGL_PW_WeldingProcedure.FirstOrDefault(x => x.WeldingProcedureId == id);
        }

        /// <summary>
        /// Another record with this code (null when the code is free).
        /// </summary>
        public static Model.HJGL_PW_WeldingProcedure GetIsExitWeldingProcedureCode(string code, string id)
        {
            // Only a null id skips the exclusion; an empty string is compared against each row's
            // id like any other value.
            return Funs.DB.HJGL_PW_WeldingProcedure.FirstOrDefault(x => x.WeldingProcedureCode == code && (id == null || x.WeldingProcedureId != id));
        }

        public static void AddWeldProcedure(Model.HJGL_PW_WeldingProcedure procedure)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(procedure.WeldingProcedureId))
            {
                procedure.WeldingProcedureId = SQLHelper.GetNewID(typeof(Model.HJGL_PW_WeldingProcedure));
            }
            db.HJGL_PW_WeldingProcedure.InsertOnSubmit(procedure);
            db.SubmitChanges();
        }

        public static void UpdateWeldProcedure(Model.HJGL_PW_WeldingProcedure procedure)
        {
            Model.SGGLDB db = Funs.DB;
            var p = db.HJGL_PW_WeldingProcedure.FirstOrDefault(x => x.WeldingProcedureId == procedure.WeldingProcedureId);
            // When the caller passes the very row this context already tracks, the copy is skipped
            // and SubmitChanges alone saves the edits made on it.
            if (p != null && !ReferenceEquals(p, procedure))
            {
                HJGL_EntityCopy.CopyColumns(procedure, p);
            }
            // SubmitChanges runs even when no row was found.
            db.SubmitChanges();
        }
    }
}
