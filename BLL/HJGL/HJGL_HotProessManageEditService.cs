using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment record rows of a trust (HJGL_HotProessItem).
    /// </summary>
    public static class HJGL_HotProessManageEditService
    {
        /// <summary>
        /// The next sort index of a joint's step in a trust (1 for the first).
        /// </summary>
        public static int? GetSortIndex(string hotProessTrustId, string jotId, string proessTypes)
        {
            return Funs.DB.HJGL_HotProessItem.Count(x => x.HotProessTrustId == hotProessTrustId && x.JOT_ID == jotId && x.ProessTypes == proessTypes) + 1;
        }

        /// <summary>
        /// Adds a row, under the heat treatment record hotProessId when one is given, done on hotProessDate when given.
        /// </summary>
        public static void AddHotProessItem(Model.HJGL_HotProessItem item, string hotProessId, DateTime? hotProessDate)
        {
            Model.SGGLDB db = Funs.DB;
            if (!string.IsNullOrEmpty(hotProessId))
            {
                item.HotProessId = hotProessId;
            }
            if (hotProessDate.HasValue)
            {
                item.HotProessDate = hotProessDate;
            }
            db.HJGL_HotProessItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }
    }
}
