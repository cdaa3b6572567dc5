/*
 * Adds, reads, updates and deletes Base_HyperLinkSet rows holding a name and URL, plus a name
 * clash test. There is no list or drop-down here. Each write submits through Funs.DB.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Hyperlink sets (Base_HyperLinkSet).
    /// </summary>
    public static class HyperLinkSetService
    {
        public static Model.Base_HyperLinkSet GetHyperLinkSetById(string hyperLinkId)
        {
            return Funs.DB.Base_HyperLinkSet.FirstOrDefault(e => e.HyperLinkId == hyperLinkId);
        }

        /// <summary>
        /// True when another row than hyperLinkId already has this hyperLinkName.
        /// </summary>
        public static bool IsExitHyperLinkName(string hyperLinkName, string hyperLinkId)
        {
            // Only HyperLinkName is compared, so two rows may share a URL. A null id counts every
            // row.
            return Funs.DB.Base_HyperLinkSet.FirstOrDefault(e => e.HyperLinkName == hyperLinkName && (hyperLinkId == null || e.HyperLinkId != hyperLinkId)) != null;
        }

        public static void AddHyperLinkSet(Model.Base_HyperLinkSet hyperLinkSet)
        {
            Funs.DB.Base_HyperLinkSet.InsertOnSubmit(hyperLinkSet);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateHyperLinkSet(Model.Base_HyperLinkSet hyperLinkSet)
        {
            // The name, URL and Remark are overwritten. A missing row means nothing happens.
            var old = Funs.DB.Base_HyperLinkSet.FirstOrDefault(e => e.HyperLinkId == hyperLinkSet.HyperLinkId);
            if (old != null)
            {
                old.HyperLinkName = hyperLinkSet.HyperLinkName;
                old.HyperLinkUrl = hyperLinkSet.HyperLinkUrl;
                old.Remark = hyperLinkSet.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteHyperLinkSetById(string hyperLinkId)
        {
            // An unknown id is ignored.
            var old = Funs.DB.Base_HyperLinkSet.FirstOrDefault(e => e.HyperLinkId == hyperLinkId);
            if (old != null)
            {
                Funs.DB.Base_HyperLinkSet.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
