/*
 * Maintains rows that give, for one pipeline, a component with its needed and used counts. Rows
 * are found by id or by the component and pipeline pair, and update and delete skip silently when
 * the id is unknown.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The components each pipeline needs (HJGL_Match_PipeMaterial).
    /// </summary>
    public static class HJGL_Match_PipeMaterialService
    {
        public static Model.HJGL_Match_PipeMaterial GetHJGL_Match_PipeMaterialByPipeMaterialId(string id)
        {
            return Funs.DB.HJGL_Match_PipeMaterial.FirstOrDefault(x => x.PipeMaterialId == id);
        }

        public static void AddHJGL_Match_PipeMaterial(Model.HJGL_Match_PipeMaterial x)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Match_PipeMaterial.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateHJGL_Match_PipeMaterial(Model.HJGL_Match_PipeMaterial x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_PipeMaterial.FirstOrDefault(y => y.PipeMaterialId == x.PipeMaterialId);
            if (old != null)
            {
                // Both counts are overwritten with the caller's values; nothing here adds to
                // UsedCount or compares it with NeedCount.
                old.ProjectId = x.ProjectId;
                old.ISO_ID = x.ISO_ID;
                old.MaterialId = x.MaterialId;
                old.NeedCount = x.NeedCount;
                old.UsedCount = x.UsedCount;
                db.SubmitChanges();
            }
        }

        public static void DeleteHJGL_Match_PipeMaterial(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_PipeMaterial.FirstOrDefault(x => x.PipeMaterialId == id);
            if (old != null)
            {
                db.HJGL_Match_PipeMaterial.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_Match_PipeMaterial GetHJGL_Match_PipeMaterialByMaterialIdpipelineId(string materialId, string isoId)
        {
            // The isoId argument is compared with the ISO_ID column, together with MaterialId;
            // returns null when the pipeline has no row for that component.
            return Funs.DB.HJGL_Match_PipeMaterial.FirstOrDefault(x => x.MaterialId == materialId && x.ISO_ID == isoId);
        }
    }
}
