/*
 * Reads, checks and writes Base_ActType rows through Funs.DB; each write calls SubmitChanges at
 * once, and an update or delete of an unknown id does nothing.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Act types (Base_ActType).
    /// </summary>
    public static class ActTypeService
    {
        public static Model.Base_ActType GetActTypeById(string actTypeId)
        {
            return Funs.DB.Base_ActType.FirstOrDefault(e => e.ActTypeId == actTypeId);
        }

        /// <summary>
        /// True when another row than actTypeId already has this actType.
        /// </summary>
        public static bool IsExitActType(string actType, string actTypeId)
        {
            // A null actTypeId checks every row, as for a new entry. With an id, that row is
            // skipped, so keeping an act type's own name returns false. An empty id is not treated
            // as null.
            return Funs.DB.Base_ActType.FirstOrDefault(e => e.ActType == actType && (actTypeId == null || e.ActTypeId != actTypeId)) != null;
        }

        public static void AddActType(Model.Base_ActType actType)
        {
            Funs.DB.Base_ActType.InsertOnSubmit(actType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateActType(Model.Base_ActType actType)
        {
            var old = Funs.DB.Base_ActType.FirstOrDefault(e => e.ActTypeId == actType.ActTypeId);
            if (old != null)
            {
                // Only ActType and Remark are copied; other fields of the argument are ignored.
                old.ActType = actType.ActType;
                old.Remark = actType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteActTypeById(string actTypeId)
        {
            var old = Funs.DB.Base_ActType.FirstOrDefault(e => e.ActTypeId == actTypeId);
            if (old != null)
            {
                Funs.DB.Base_ActType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
