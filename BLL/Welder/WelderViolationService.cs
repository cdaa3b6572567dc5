/*
 * Reads, inserts and edits welder violation rows through the Funs.DB data context, one row per
 * WelderViolationId. Each write submits its change at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Violations recorded against welders (Welder_Violation).
    /// </summary>
    public static class WelderViolationService
    {
        public static Model.Welder_Violation GetViolationById(string welderViolationId)
        {
            return Funs.DB.Welder_Violation.FirstOrDefault(x => x.WelderViolationId == welderViolationId);
        }

        /// <summary>
        /// The caller must set WelderViolationId before adding, because no id is made here.
        /// </summary>
        public static void AddWelderViolation(Model.Welder_Violation violation)
        {
            Model.SGGLDB db = Funs.DB;
            db.Welder_Violation.InsertOnSubmit(violation);
            db.SubmitChanges();
        }

        public static void UpdateWelderViolation(Model.Welder_Violation violation)
        {
            Model.SGGLDB db = Funs.DB;
            // The row is looked up again by id and only the listed columns are copied, so the key
            // and any unlisted column keep their stored values; an unknown id changes nothing.
            Model.Welder_Violation old = db.Welder_Violation.FirstOrDefault(x => x.WelderViolationId == violation.WelderViolationId);
            if (old != null)
            {
                old.WelderId = violation.WelderId;
                old.UnitId = violation.UnitId;
                old.ViolationDate = violation.ViolationDate;
                old.WelderViolationTypeId = violation.WelderViolationTypeId;
                old.Results = violation.Results;
                old.SpecialNote = violation.SpecialNote;
                old.Project = violation.Project;
                old.RecordMan = violation.RecordMan;
                db.SubmitChanges();
            }
        }
    }
}
