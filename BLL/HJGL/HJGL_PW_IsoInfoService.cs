/*
 * Stores and queries pipeline rows: counts by work area or steel, lookups by id or by number
 * within a project, a project-scoped duplicate-number check, and an add, update and delete that
 * each submit through the context taken into db.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipelines (iso drawings) of the welding module (HJGL_PW_IsoInfo).
    /// </summary>
    public static class HJGL_PW_IsoInfoService
    {
        /// <summary>
        /// How many pipelines lie in the work area (BAW_ID).
        /// </summary>
        public static int GetIsoInfoByBawId(string workAreaId)
        {
            // The count is zero when no pipeline uses the work area; the steel count below works
            // the same way.
            return Funs.DB.HJGL_PW_IsoInfo.Count(x => x.BAW_ID == workAreaId);
        }

        /// <summary>
        /// How many pipelines are of this steel (STE_ID).
        /// </summary>
        public static int GetIsoInfoBySteId(string steId)
        {
            return Funs.DB.HJGL_PW_IsoInfo.Count(x => x.STE_ID == steId);
        }

        public static Model.HJGL_PW_IsoInfo GetIsoInfoByIsoInfoId(string isoId)
        {
            return Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.ISO_ID == isoId);
        }

        public static Model.HJGL_PW_IsoInfo GetIsoInfoByIsoNo(string isoNo, string projectId)
        {
            // The number is matched together with the project, so the same pipeline number in
            // another project is not found.
            return Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.ISO_IsoNo == isoNo && x.ProjectId == projectId);
        }

        /// <summary>
        /// Whether another pipeline of the project has this number.
        /// </summary>
        public static bool IsExistIsoInfoCode(string isoNo, string projectId, string isoId)
        {
            // Only a null isoId drops the exclusion; with an id set, that pipeline's own number
            // does not count, so re-saving it unchanged gives false.
            return Funs.DB.HJGL_PW_IsoInfo.Any(x => x.ISO_IsoNo == isoNo && x.ProjectId == projectId && (isoId == null || x.ISO_ID != isoId));
        }

        public static void AddIsoInfo(Model.HJGL_PW_IsoInfo isoInfo)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(isoInfo.ISO_ID))
            {
                isoInfo.ISO_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_IsoInfo));
            }
            db.HJGL_PW_IsoInfo.InsertOnSubmit(isoInfo);
            db.SubmitChanges();
        }

        public static void UpdateIsoInfo(Model.HJGL_PW_IsoInfo isoInfo)
        {
            Model.SGGLDB db = Funs.DB;
            var i = db.HJGL_PW_IsoInfo.FirstOrDefault(x => x.ISO_ID == isoInfo.ISO_ID);
            if (i != null)
            {
                // The values go onto the row loaded from db, and that tracked row is what
                // SubmitChanges writes; when no row has the id nothing happens.
                HJGL_EntityCopy.CopyColumns(isoInfo, i);
                db.SubmitChanges();
            }
        }

        public static void DeleteIsoInfo(string isoId)
        {
            Model.SGGLDB db = Funs.DB;
            var i = db.HJGL_PW_IsoInfo.FirstOrDefault(x => x.ISO_ID == isoId);
            if (i != null)
            {
                db.HJGL_PW_IsoInfo.DeleteOnSubmit(i);
                db.SubmitChanges();
            }
        }
    }
}
