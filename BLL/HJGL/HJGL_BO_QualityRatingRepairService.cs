/*
 * Reads, updates and deletes repair quality ratings in HJGL_BO_QualityRatingRepair through
 * Funs.DB. The update loads the stored row by id and moves the column values onto it with
 * HJGL_EntityCopy.CopyColumns before submitting. Updates and deletes do nothing when no row
 * matches the id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Quality ratings of repaired joints (HJGL_BO_QualityRatingRepair), one a film of a repair item.
    /// </summary>
    public static class HJGL_BO_QualityRatingRepairService
    {
        public static Model.HJGL_BO_QualityRatingRepair GetQualityRatingRepairById(string id)
        {
            return Funs.DB.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.QualityRatingRepairId == id);
        }

        public static Model.HJGL_BO_QualityRatingRepair GetQualityRatingRepairByRepairItemId(string repairItemId)
        {
            return Funs.DB.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.CH_RepairItemId == repairItemId);
        }

        /// <summary>
        /// Filters on CH_RepairItemId like the method above, but returns every match instead of the
        /// first.
        /// </summary>
        public static List<Model.HJGL_BO_QualityRatingRepair> GetQualityRatingRepairByTrustDetailId(string repairItemId)
        {
            return Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => x.CH_RepairItemId == repairItemId).ToList();
        }

        public static void UpadteQualityRatingRepair(Model.HJGL_BO_QualityRatingRepair rating)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.QualityRatingRepairId == rating.QualityRatingRepairId);
            if (r != null)
            {
                // Only r is tracked by the context, so SubmitChanges writes only the values that
                // end up on r.
                HJGL_EntityCopy.CopyColumns(rating, r);
                db.SubmitChanges();
            }
        }

        public static void DeleteQualityRatingRepairByQualityRatingRepairId(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.QualityRatingRepairId == id);
            if (r != null)
            {
                db.HJGL_BO_QualityRatingRepair.DeleteOnSubmit(r);
                db.SubmitChanges();
            }
        }
    }
}
