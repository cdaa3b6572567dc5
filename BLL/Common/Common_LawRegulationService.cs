/*
 * Keeps the laws and regulations list in Common_LawRegulation. It offers a lookup by id, a check
 * that a code is unique within its type, and insert, update and delete through the shared Funs.DB
 * context, each submitted at once. The add and update methods do not call IsExistLawRegulationCode
 * themselves, so unique codes depend on callers checking first.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Laws and regulations (Common_LawRegulation).
    /// </summary>
    public static class Common_LawRegulationService
    {
        public static Model.Common_LawRegulation GetLawRegulationByLawRegulationId(string lawRegulationId)
        {
            return Funs.DB.Common_LawRegulation.FirstOrDefault(x => x.LawRegulationId == lawRegulationId);
        }

        /// <summary>
        /// Whether another regulation (not lawRegulationId) of the same type has the code.
        /// </summary>
        public static bool IsExistLawRegulationCode(string lawRegulationId, int? lawRegulationCode, string type)
        {
            // Codes only have to be unique within one Type, so code 3 may exist once under each
            // type. The row with lawRegulationId is left out, so editing a regulation without
            // changing its code passes.
            return Funs.DB.Common_LawRegulation.Any(x => x.LawRegulationCode == lawRegulationCode && x.Type == type && x.LawRegulationId != lawRegulationId);
        }

        public static void AddLawRegulation(Model.Common_LawRegulation lawRegulation)
        {
            Funs.DB.Common_LawRegulation.InsertOnSubmit(lawRegulation);
            // The object is inserted as given, so its id must already be set by the caller.
            Funs.DB.SubmitChanges();
        }

        public static void UpdateLawRegulation(Model.Common_LawRegulation lawRegulation)
        {
            var old = Funs.DB.Common_LawRegulation.FirstOrDefault(x => x.LawRegulationId == lawRegulation.LawRegulationId);
            if (old != null)
            {
                // Every editable field is copied, the dates and IsModel included, so nulls in the
                // passed object clear the stored values. Type can change too, which moves the code
                // into another type's range.
                old.LawRegulationCode = lawRegulation.LawRegulationCode;
                old.LawRegulationName = lawRegulation.LawRegulationName;
                old.LawRegulationGrade = lawRegulation.LawRegulationGrade;
                old.ApproveDate = lawRegulation.ApproveDate;
                old.AffectiveDate = lawRegulation.AffectiveDate;
                old.RevisionDate = lawRegulation.RevisionDate;
                old.ImplementationDate = lawRegulation.ImplementationDate;
                old.AttentionItem = lawRegulation.AttentionItem;
                old.Type = lawRegulation.Type;
                old.IsModel = lawRegulation.IsModel;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteLawRegulation(string lawRegulationId)
        {
            // An id with no row leaves the table untouched and raises no error.
            var old = Funs.DB.Common_LawRegulation.FirstOrDefault(x => x.LawRegulationId == lawRegulationId);
            if (old != null)
            {
                Funs.DB.Common_LawRegulation.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
