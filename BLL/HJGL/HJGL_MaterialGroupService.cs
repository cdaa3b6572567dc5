/*
 * Reads and writes material-group rows through the Funs.DB data context: lookups by id or class,
 * an add, an update, a delete and a duplicate-code check. Each write method takes the context once
 * into db and submits through that same reference, so the change is stored before the method
 * returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding-procedure material groups, each under a class (HJGL_BS_MaterialGroup).
    /// </summary>
    public static class HJGL_MaterialGroupService
    {
        public static Model.HJGL_BS_MaterialGroup GetMaterialGroupById(string id)
        {
            return Funs.DB.HJGL_BS_MaterialGroup.FirstOrDefault(e => e.MaterialGroupId == id);
        }

        public static void AddMaterialGroup(Model.HJGL_BS_MaterialGroup item)
        {
            var db = Funs.DB;
            // The item is inserted as given; no id is filled in here, so MaterialGroupId must
            // already be set by the caller.
            db.HJGL_BS_MaterialGroup.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateMaterialGroup(Model.HJGL_BS_MaterialGroup item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialGroup.FirstOrDefault(e => e.MaterialGroupId == item.MaterialGroupId);
            // When no row has this id, nothing is changed or submitted; only code, name, remark
            // and class id are copied, so other columns keep their stored values.
            if (old != null)
            {
                old.MaterialGroupCode = item.MaterialGroupCode;
                old.MaterialGroup = item.MaterialGroup;
                old.Remark = item.Remark;
                old.MaterialClassId = item.MaterialClassId;
                db.SubmitChanges();
            }
        }

        public static void DeleteMaterialGroupById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialGroup.FirstOrDefault(e => e.MaterialGroupId == id);
            if (old != null)
            {
                db.HJGL_BS_MaterialGroup.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitMaterialGroupCode(string code, string id)
        {
            // A null or empty id counts every row with the code; a set id leaves that row out, so
            // re-saving group "x" with its own code gives false.
            return Funs.DB.HJGL_BS_MaterialGroup.Any(e => e.MaterialGroupCode == code && (string.IsNullOrEmpty(id) || e.MaterialGroupId != id));
        }

        public static List<Model.HJGL_BS_MaterialGroup> GetMaterialGroupByMaterialClassId(string materialClassId)
        {
            return (from x in Funs.DB.HJGL_BS_MaterialGroup where x.MaterialClassId == materialClassId orderby x.MaterialGroupCode select x).ToList();
        }

    }
}
