/*
 * Reads, adds, updates and deletes joint quality ratings in HJGL_BO_QualityRating through Funs.DB,
 * submitting each change at once. A missing id makes the update and delete do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Quality ratings (films / results) of a checked joint (HJGL_BO_QualityRating).
    /// </summary>
    public static class HJGL_BO_QualityRatingService
    {
        public static Model.HJGL_BO_QualityRating GetQualityRatingById(string id)
        {
            return Funs.DB.HJGL_BO_QualityRating.FirstOrDefault(x => x.QualityRatingId == id);
        }

        public static List<Model.HJGL_BO_QualityRating> GetQualityRatingByTrustDetailId(string trustItemId)
        {
            // Ordered by FilmNum, so the films of one trust item are listed in film order.
            return Funs.DB.HJGL_BO_QualityRating.Where(x => x.CH_TrustItemID == trustItemId).OrderBy(x => x.FilmNum).ToList();
        }

        public static void AddQualityRating(Model.HJGL_BO_QualityRating rating)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_BO_QualityRating.InsertOnSubmit(rating);
            db.SubmitChanges();
        }

        public static void UpadteQualityRating(Model.HJGL_BO_QualityRating rating)
        {
            Model.SGGLDB db = Funs.DB;
            var q = db.HJGL_BO_QualityRating.FirstOrDefault(x => x.QualityRatingId == rating.QualityRatingId);
            if (q != null)
            {
                // When the caller passes the same object the context returned in this request, its
                // changes are already tracked and the copy is skipped. Otherwise the values are
                // copied onto the tracked row q.
                if (!ReferenceEquals(q, rating))
                {
                    HJGL_EntityCopy.CopyColumns(rating, q);
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteQualityRating(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var q = db.HJGL_BO_QualityRating.FirstOrDefault(x => x.QualityRatingId == id);
            if (q != null)
            {
                db.HJGL_BO_QualityRating.DeleteOnSubmit(q);
                db.SubmitChanges();
            }
        }
    }
}
