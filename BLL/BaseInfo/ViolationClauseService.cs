/*
 * Maintains the violation clauses in EMC_ViolationClause as a two-level tree. Headings carry
 * SupViolationClause "0", and the clauses under them carry a parent value. GetSupViolationClause
 * lists the headings, and InitViolationClause binds the lower-level clauses to a drop-down; both
 * are ordered by SortIndex. Adds, updates and deletes go through the shared Funs.DB context and
 * are submitted at once. UpdateViolationClause never changes SupViolationClause.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Violation clauses (EMC_ViolationClause): top-level clauses have SupViolationClause "0",
    /// the clauses under them name their parent.
    /// </summary>
    public static class ViolationClauseService
    {
        public static Model.EMC_ViolationClause GetViolationClause(string violationClauseId)
        {
            return Funs.DB.EMC_ViolationClause.FirstOrDefault(e => e.ViolationClauseId == violationClauseId);
        }

        public static List<Model.EMC_ViolationClause> GetSupViolationClause()
        {
            // Only rows whose parent is the literal "0" count as headings. A row with a null
            // parent appears neither here nor in InitViolationClause.
            return (from x in Funs.DB.EMC_ViolationClause where x.SupViolationClause == "0" orderby x.SortIndex select x).ToList();
        }

        public static void AddViolationClause(Model.EMC_ViolationClause violationClause)
        {
            Funs.DB.EMC_ViolationClause.InsertOnSubmit(violationClause);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Changes texts, deductions and sort index; the parent stays.
        /// </summary>
        public static void UpdateViolationClause(Model.EMC_ViolationClause violationClause)
        {
            // The clause is looked up by id, and an id with no row is skipped without an error.
            var old = Funs.DB.EMC_ViolationClause.FirstOrDefault(e => e.ViolationClauseId == violationClause.ViolationClauseId);
            if (old != null)
            {
                old.ClauseDef = violationClause.ClauseDef;
                old.ApplicationDef = violationClause.ApplicationDef;
                // The three pairs of individual and company deductions are copied as given, nulls
                // included, so a null in the passed object clears the stored value.
                old.DeductionIndividual1 = violationClause.DeductionIndividual1;
                old.DeductionComPany1 = violationClause.DeductionComPany1;
                old.DeductionIndividual2 = violationClause.DeductionIndividual2;
                old.DeductionComPany2 = violationClause.DeductionComPany2;
                old.DeductionIndividual3 = violationClause.DeductionIndividual3;
                old.DeductionComPany3 = violationClause.DeductionComPany3;
                // SortIndex decides the place of the clause in both the heading list and the
                // drop-down.
                old.SortIndex = violationClause.SortIndex;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteViolationClause(string violationClauseId)
        {
            var old = Funs.DB.EMC_ViolationClause.FirstOrDefault(e => e.ViolationClauseId == violationClauseId);
            if (old != null)
            {
                Funs.DB.EMC_ViolationClause.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The violation clauses under a heading (text ClauseDef, value ViolationClauseId).
        /// </summary>
        public static void InitViolationClause(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "ViolationClauseId";
            dropName.DataTextField = "ClauseDef";
            // Both null and "0" parents are left out, so only clauses under a heading are offered.
            // For example, heading A with clauses A1 and A2 shows just A1 and A2, in SortIndex
            // order.
            dropName.DataSource = (from x in Funs.DB.EMC_ViolationClause where x.SupViolationClause != null && x.SupViolationClause != "0" orderby x.SortIndex select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
