/*
 * Keeps the reasons a film was shot again, one row looked up per quality rating. Add fills a
 * missing RemakeId before inserting, and Update writes the given values over the stored row found
 * by RemakeId.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Reasons a film was shot again (HJGL_BO_RemakeReason), one per quality rating.
    /// </summary>
    public static class HJGL_RemakeReasonService
    {
        public static Model.HJGL_BO_RemakeReason GetRemakeReasonByQualityRatingId(string qualityRatingId)
        {
            // If several rows share the rating, the first one the query returns is taken; null is
            // returned when there is none.
            return Funs.DB.HJGL_BO_RemakeReason.FirstOrDefault(x => x.QualityRatingId == qualityRatingId);
        }

        public static void AddRemakeReason(Model.HJGL_BO_RemakeReason reason)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(reason.RemakeId))
            {
                reason.RemakeId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_RemakeReason));
            }
            db.HJGL_BO_RemakeReason.InsertOnSubmit(reason);
            db.SubmitChanges();
        }

        public static void UpdateRemakeReason(Model.HJGL_BO_RemakeReason reason)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_RemakeReason.FirstOrDefault(x => x.RemakeId == reason.RemakeId);
            if (r != null)
            {
                // When the caller passes the very row this context already tracks, copying onto
                // itself is skipped and SubmitChanges alone saves the edits made on it.
                if (!ReferenceEquals(r, reason))
                {
                    HJGL_EntityCopy.CopyColumns(reason, r);
                }
                db.SubmitChanges();
            }
        }
    }
}
