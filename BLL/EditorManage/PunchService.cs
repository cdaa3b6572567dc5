/*
 * Keeps a project's punch items through Funs.DB: lookup by key, insert, update and delete, and
 * each write is submitted at once. Update and delete reload the stored row by its key and do
 * nothing when it is missing.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// A project's punch items (Editor_Punch).
    /// </summary>
    public static class PunchService
    {
        public static Model.Editor_Punch GetPunchById(string punchId)
        {
            // Returns null when no row has this key.
            return Funs.DB.Editor_Punch.FirstOrDefault(x => x.PunchId == punchId);
        }

        public static void AddPunch(Model.Editor_Punch punch)
        {
            Funs.DB.Editor_Punch.InsertOnSubmit(punch);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes what the edit page holds (all but the project and the owner's check).
        /// </summary>
        public static void UpdatePunch(Model.Editor_Punch punch)
        {
            var old = GetPunchById(punch.PunchId);
            if (old != null)
            {
                // When the caller hands in the very object the lookup returned, its edits are
                // already on the tracked row, so the copying is skipped.
                if (!ReferenceEquals(old, punch))
                {
                    // Ids and names are copied in pairs, such as ClassId with ClassName, so the
                    // stored name is whatever the given object holds, even if it no longer fits
                    // the id.
                    old.TagNo = punch.TagNo;
                    old.ClassId = punch.ClassId;
                    old.ClassName = punch.ClassName;
                    old.DisciplineId = punch.DisciplineId;
                    old.DisciplineName = punch.DisciplineName;
                    old.Area = punch.Area;
                    old.Description = punch.Description;
                    old.ActionType = punch.ActionType;
                    old.RespUnitPerson = punch.RespUnitPerson;
                    old.BYC_Person = punch.BYC_Person;
                    old.InitiatedByDate = punch.InitiatedByDate;
                    old.InitiatedByName = punch.InitiatedByName;
                    old.ResiedById = punch.ResiedById;
                    old.ResiedByName = punch.ResiedByName;
                    old.PlanedFinishDate = punch.PlanedFinishDate;
                    old.CTECheckerId = punch.CTECheckerId;
                    old.CTECheckerName = punch.CTECheckerName;
                    old.CTECheckDate = punch.CTECheckDate;
                    old.Remark = punch.Remark;
                }
                // This runs in both cases, so edits made directly on the tracked object are saved
                // too.
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeletePunshById(string punchId)
        {
            var old = GetPunchById(punchId);
            if (old != null)
            {
                Funs.DB.Editor_Punch.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
