/*
 * Stores, reads, changes and removes area concern rows through the data context Funs.DB, and each
 * write ends in its own SubmitChanges. Updates and deletes first reload the stored row by its key
 * and change that tracked row, so a key with no row makes them do nothing.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Area concerns of engineering projects (Editor_AreaConcern).
    /// </summary>
    public static class AreaConcernService
    {
        public static Model.Editor_AreaConcern GetAreaConcernById(string areaConcernId)
        {
            // Returns null when no row has this key, and the update and delete below rely on that
            // to skip missing rows.
            return Funs.DB.Editor_AreaConcern.FirstOrDefault(e => e.AreaConcernId == areaConcernId);
        }

        public static void AddAreaConcern(Model.Editor_AreaConcern areaConcern)
        {
            Funs.DB.Editor_AreaConcern.InsertOnSubmit(areaConcern);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes the edited fields (the project stays).
        /// </summary>
        public static void UpdateAreaConcern(Model.Editor_AreaConcern areaConcern)
        {
            // The key is not copied, so it only selects which stored row changes.
            var old = GetAreaConcernById(areaConcern.AreaConcernId);
            if (old != null)
            {
                old.SN = areaConcern.SN;
                old.EntryDate = areaConcern.EntryDate;
                old.CreatedById = areaConcern.CreatedById;
                old.CreatedByName = areaConcern.CreatedByName;
                old.CategoryCauseId = areaConcern.CategoryCauseId;
                old.CategoryCauseName = areaConcern.CategoryCauseName;
                old.Remark = areaConcern.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteAreaConcernById(string areaConcernId)
        {
            var old = GetAreaConcernById(areaConcernId);
            if (old != null)
            {
                Funs.DB.Editor_AreaConcern.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
