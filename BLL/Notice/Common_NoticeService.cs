using System.Linq;

namespace BLL
{
    /// <summary>
    /// Notices (Common_Notice).
    /// </summary>
    public static class Common_NoticeService
    {
        /// <summary>
        /// How many notices the user compiled.
        /// </summary>
        public static int GetNoticeCountByUserId(string userId)
        {
            return Funs.DB.Common_Notice.Count(x => x.ClearUpMan == userId);
        }
    }
}
