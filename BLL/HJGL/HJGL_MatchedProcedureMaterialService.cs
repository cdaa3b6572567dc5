/*
 * Maintains materials matched to welding procedures and links them to project joints. A matched
 * row can be read directly or through a view that adds its steel's data.
 * GetJointInfoByMatchedProcedureMaterialId reads the row first, then searches joints by its
 * project, steel, welding method and specification. Adds generate a key when it is missing, and
 * updates copy every mapped non-key column through HJGL_EntityCopy.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Materials matched to welding procedures (pipe material, specification and welding method the procedure covers) (HJGL_WeldingProcedure_MatchedProcedureMaterial).
    /// </summary>
    public static class HJGL_MatchedProcedureMaterialService
    {
        public static Model.HJGL_WeldingProcedure_MatchedProcedureMaterial GetMatchedProcedureMaterialById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_MatchedProcedureMaterial.FirstOrDefault(x => x.MatchedProcedureMaterialId == id);
        }

        /// <summary>
        /// The matched material with its steel's name, class and group (view HJGL_View_MatchedProcedureMaterial).
        /// </summary>
        public static Model.HJGL_View_MatchedProcedureMaterial GetMatchedProcedureMaterialViewById(string id)
        {
            return Funs.DB.HJGL_View_MatchedProcedureMaterial.FirstOrDefault(x => x.MatchedProcedureMaterialId == id);
        }

        /// <summary>
        /// A joint of the project welded with the matched material: same steel, welding method and specification.
        /// </summary>
        public static Model.HJGL_PW_JointInfo GetJointInfoByMatchedProcedureMaterialId(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // The matched row is read first so its fields can drive the joint search; a missing
            // row ends the lookup with null.
            var m = db.HJGL_WeldingProcedure_MatchedProcedureMaterial.FirstOrDefault(x => x.MatchedProcedureMaterialId == id);
            if (m == null)
            {
                return null;
            }
            // Only the first steel, STE_ID1, is compared with the joint's STE_ID, and
            // WeldSpecification must equal Specifications exactly. Returns null when no joint of
            // the project matches all four.
            return db.HJGL_PW_JointInfo.FirstOrDefault(x => x.ProjectId == m.ProjectId && x.STE_ID == m.STE_ID1 && x.WME_ID == m.WeldingMethodId && x.WeldSpecification == m.Specifications);
        }

        public static void AddMatchedProcedureMaterial(Model.HJGL_WeldingProcedure_MatchedProcedureMaterial card)
        {
            Model.SGGLDB db = Funs.DB;
            // A key set by the caller is kept; only a null or empty one gets a new id from
            // SQLHelper.GetNewID.
            if (string.IsNullOrEmpty(card.MatchedProcedureMaterialId))
            {
                card.MatchedProcedureMaterialId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_MatchedProcedureMaterial));
            }
            db.HJGL_WeldingProcedure_MatchedProcedureMaterial.InsertOnSubmit(card);
            db.SubmitChanges();
        }

        public static void UpdateMatchedProcedureMaterial(Model.HJGL_WeldingProcedure_MatchedProcedureMaterial card)
        {
            Model.SGGLDB db = Funs.DB;
            var c = db.HJGL_WeldingProcedure_MatchedProcedureMaterial.FirstOrDefault(x => x.MatchedProcedureMaterialId == card.MatchedProcedureMaterialId);
            if (c != null)
            {
                // Overwrites every mapped non-key column with the incoming values, nulls included,
                // so the caller passes the whole record.
                HJGL_EntityCopy.CopyColumns(card, c);
                db.SubmitChanges();
            }
        }

        public static void DeleteMatchedProcedureMaterialById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var c = db.HJGL_WeldingProcedure_MatchedProcedureMaterial.FirstOrDefault(x => x.MatchedProcedureMaterialId == id);
            if (c != null)
            {
                db.HJGL_WeldingProcedure_MatchedProcedureMaterial.DeleteOnSubmit(c);
                db.SubmitChanges();
            }
        }
    }
}
