/*
 * Keeps steel-grade rows: lookups by id, class or group and in code order, an add that fills in a
 * missing id, an update, a delete and a duplicate-code check, each write submitting through the
 * Funs.DB context it took into db.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Steel grades (materials) (HJGL_BS_Steel).
    /// </summary>
    public static class HJGL_MaterialService
    {
        public static Model.HJGL_BS_Steel GetSteelBySteID(string id)
        {
            return Funs.DB.HJGL_BS_Steel.FirstOrDefault(e => e.STE_ID == id);
        }

        public static void AddSteel(Model.HJGL_BS_Steel item)
        {
            // A new STE_ID comes from SQLHelper.GetNewID only when the caller left it null or
            // empty; a given id is kept.
            if (string.IsNullOrEmpty(item.STE_ID))
            {
                item.STE_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_Steel));
            }
            var db = Funs.DB;
            db.HJGL_BS_Steel.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateSteel(Model.HJGL_BS_Steel item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_Steel.FirstOrDefault(e => e.STE_ID == item.STE_ID);
            // No row with this id means no change; the eight copied fields are the only ones
            // written, so any other column of the steel keeps its stored value.
            if (old != null)
            {
                old.STE_Code = item.STE_Code;
                old.STE_Name = item.STE_Name;
                old.STE_SteelType = item.STE_SteelType;
                old.STE_Remark = item.STE_Remark;
                old.MaterialType = item.MaterialType;
                old.MaterialGroup = item.MaterialGroup;
                old.HardQuaStandard = item.HardQuaStandard;
                old.IsUse = item.IsUse;
                db.SubmitChanges();
            }
        }

        public static void DeleteSteel(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_Steel.FirstOrDefault(e => e.STE_ID == id);
            if (old != null)
            {
                db.HJGL_BS_Steel.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitSteelCode(string code, string id)
        {
            // Same rule as the group check: a null or empty id counts every row with the code, a
            // set id leaves that row out.
            return Funs.DB.HJGL_BS_Steel.Any(e => e.STE_Code == code && (string.IsNullOrEmpty(id) || e.STE_ID != id));
        }

        public static List<Model.HJGL_BS_Steel> GetSteelList()
        {
            return (from x in Funs.DB.HJGL_BS_Steel orderby x.STE_Code select x).ToList();
        }

        /// <summary>
        /// Steels of a material class (MaterialType holds the class id).
        /// </summary>
        public static List<Model.HJGL_BS_Steel> GetSteelByMaterialType(string materialClassId)
        {
            // Unlike GetSteelList, neither this nor the group filter below orders its result.
            return (from x in Funs.DB.HJGL_BS_Steel where x.MaterialType == materialClassId select x).ToList();
        }

        public static List<Model.HJGL_BS_Steel> GetSteelByMaterialGroup(string materialGroupId)
        {
            return (from x in Funs.DB.HJGL_BS_Steel where x.MaterialGroup == materialGroupId select x).ToList();
        }

    }
}
