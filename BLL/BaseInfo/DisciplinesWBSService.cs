/*
 * Keeps Base_DisciplinesWBS rows, each tagged with a Type that splits the table into separate
 * lists. Listing and the name check are both scoped by Type, while lookup, update and delete go by
 * DisciplinesWBSId alone. GetDisciplinesWBSListByType returns one Type's rows ordered by
 * DisciplinesWBSCode. Every write submits immediately through Funs.DB.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Disciplines and WBS (Base_DisciplinesWBS), one list per Type (Resource_PlanType).
    /// </summary>
    public static class DisciplinesWBSService
    {
        public static Model.Base_DisciplinesWBS GetDisciplinesWBSById(string disciplinesWBSId)
        {
            return Funs.DB.Base_DisciplinesWBS.FirstOrDefault(e => e.DisciplinesWBSId == disciplinesWBSId);
        }

        public static List<Model.Base_DisciplinesWBS> GetDisciplinesWBSListByType(string type)
        {
            // Only rows of exactly this type are returned. An unknown type gives an empty list
            // rather than null.
            return (from x in Funs.DB.Base_DisciplinesWBS where x.Type == type orderby x.DisciplinesWBSCode select x).ToList();
        }

        /// <summary>
        /// True when another row of the same type already has this name.
        /// </summary>
        public static bool IsExitDisciplinesWBSName(string disciplinesWBSName, string type, string disciplinesWBSId)
        {
            // The same name under another Type is allowed: "Piping" in type A does not block
            // "Piping" in type B. A null disciplinesWBSId means the row is being added, so its own
            // row is not excluded.
            return Funs.DB.Base_DisciplinesWBS.FirstOrDefault(e => e.DisciplinesWBSName == disciplinesWBSName && e.Type == type
                && (disciplinesWBSId == null || e.DisciplinesWBSId != disciplinesWBSId)) != null;
        }

        public static void AddDisciplinesWBS(Model.Base_DisciplinesWBS disciplinesWBS)
        {
            Funs.DB.Base_DisciplinesWBS.InsertOnSubmit(disciplinesWBS);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDisciplinesWBS(Model.Base_DisciplinesWBS disciplinesWBS)
        {
            var old = Funs.DB.Base_DisciplinesWBS.FirstOrDefault(e => e.DisciplinesWBSId == disciplinesWBS.DisciplinesWBSId);
            if (old != null)
            {
                // Every listed field is overwritten, Type included, so an update can move a row
                // into another type's list. DepartName is stored as given and is not looked up
                // from DepartId.
                old.DisciplinesWBSCode = disciplinesWBS.DisciplinesWBSCode;
                old.DisciplinesWBSName = disciplinesWBS.DisciplinesWBSName;
                old.WBS = disciplinesWBS.WBS;
                old.DepartId = disciplinesWBS.DepartId;
                old.DepartName = disciplinesWBS.DepartName;
                old.Designer = disciplinesWBS.Designer;
                old.Checker = disciplinesWBS.Checker;
                old.Approver = disciplinesWBS.Approver;
                old.Leader = disciplinesWBS.Leader;
                old.Roles = disciplinesWBS.Roles;
                old.Remark = disciplinesWBS.Remark;
                old.Type = disciplinesWBS.Type;
                old.NetworkOper = disciplinesWBS.NetworkOper;
                old.NetworkOper1 = disciplinesWBS.NetworkOper1;
                old.WorkorderOper = disciplinesWBS.WorkorderOper;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDisciplinesWBSById(string disciplinesWBSId)
        {
            // An unknown id leaves the table as it is.
            var old = Funs.DB.Base_DisciplinesWBS.FirstOrDefault(e => e.DisciplinesWBSId == disciplinesWBSId);
            if (old != null)
            {
                Funs.DB.Base_DisciplinesWBS.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
