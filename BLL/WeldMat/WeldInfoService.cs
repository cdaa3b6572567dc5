/*
 * Reads and maintains Weld_WeldInfo material rows and answers two checks: whether a name and spec
 * pair is taken by another material, and how many materials belong to a type. Writers load the row
 * by WeldId and submit on the same context reference, doing nothing when no row matches.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding materials (Weld_WeldInfo).
    /// </summary>
    public static class WeldInfoService
    {
        public static Model.Weld_WeldInfo GetWeldInfoById(string weldId)
        {
            return Funs.DB.Weld_WeldInfo.FirstOrDefault(x => x.WeldId == weldId);
        }

        /// <summary>
        /// How many materials are of the type.
        /// </summary>
        public static int GetWeldInfoByWeldTypeId(string weldTypeId)
        {
            // A non-zero count means materials still use the type.
            return Funs.DB.Weld_WeldInfo.Count(x => x.WeldTypeId == weldTypeId);
        }

        /// <summary>
        /// Whether another material (not the one with the id) has the name and spec.
        /// </summary>
        public static bool IsExitWeld(string weldName, string weldSpec, string weldId)
        {
            // Name and spec are checked as a pair, so the same name with another spec is allowed;
            // the caller's own row is excluded so an unchanged edit is not a duplicate.
            return Funs.DB.Weld_WeldInfo.Any(x => x.WeldName == weldName && x.WeldSpec == weldSpec && x.WeldId != weldId);
        }

        public static void AddWeldInfo(Model.Weld_WeldInfo weldInfo)
        {
            Model.SGGLDB db = Funs.DB;
            db.Weld_WeldInfo.InsertOnSubmit(weldInfo);
            db.SubmitChanges();
        }

        public static void UpdateWeldInfo(Model.Weld_WeldInfo weldInfo)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_WeldInfo old = db.Weld_WeldInfo.FirstOrDefault(x => x.WeldId == weldInfo.WeldId);
            if (old != null)
            {
                old.WeldCode = weldInfo.WeldCode;
                old.WeldName = weldInfo.WeldName;
                old.WeldSpec = weldInfo.WeldSpec;
                old.WeldTypeId = weldInfo.WeldTypeId;
                old.SteelType = weldInfo.SteelType;
                old.ConvertValue = weldInfo.ConvertValue;
                old.WarnAmount = weldInfo.WarnAmount;
                // ModifyMan is taken from the caller; fields not listed here keep their stored
                // values.
                old.ModifyMan = weldInfo.ModifyMan;
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldInfoById(string weldId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_WeldInfo old = db.Weld_WeldInfo.FirstOrDefault(x => x.WeldId == weldId);
            if (old != null)
            {
                db.Weld_WeldInfo.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
