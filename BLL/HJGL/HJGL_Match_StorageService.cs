/*
 * Maintains stock rows per component: lookup by id or by component, insert, update and delete.
 * Each write submits at once on the context held in a local; update and delete skip silently when
 * the id is unknown.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Stock of each component (HJGL_Match_Storage).
    /// </summary>
    public static class HJGL_Match_StorageService
    {
        public static Model.HJGL_Match_Storage GetHJGL_Match_StorageByStorageId(string id)
        {
            return Funs.DB.HJGL_Match_Storage.FirstOrDefault(x => x.StorageId == id);
        }

        public static void AddHJGL_Match_Storage(Model.HJGL_Match_Storage x)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Match_Storage.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateHJGL_Match_Storage(Model.HJGL_Match_Storage x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_Storage.FirstOrDefault(y => y.StorageId == x.StorageId);
            if (old != null)
            {
                old.ProjectId = x.ProjectId;
                old.MaterialId = x.MaterialId;
                // InCount is replaced, not added to, so any increment must be computed before the
                // call.
                old.InCount = x.InCount;
                db.SubmitChanges();
            }
        }

        public static void DeleteHJGL_Match_Storage(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_Storage.FirstOrDefault(x => x.StorageId == id);
            if (old != null)
            {
                db.HJGL_Match_Storage.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_Match_Storage GetHJGL_Match_StorageByMaterialId(string materialId)
        {
            // Filters by component only, not by project, and returns the first matching row or
            // null.
            return Funs.DB.HJGL_Match_Storage.FirstOrDefault(x => x.MaterialId == materialId);
        }
    }
}
