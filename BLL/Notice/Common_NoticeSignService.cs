/*
 * Keeps the signing steps of notices: each row is one step for a notice, with signer, step, idea,
 * agreement and a sign date that stays null while the step is open. The lookup prefers an open
 * step, and steps are added, rewritten in place or removed for a whole notice at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The handling steps of notices (Common_NoticeSign).
    /// </summary>
    public static class Common_NoticeSignService
    {
        /// <summary>
        /// The notice's open step (not signed yet), or else its last one.
        /// </summary>
        public static Model.Common_NoticeSign GetNoticeSignByNoticeId(string noticeId)
        {
            var signs = Funs.DB.Common_NoticeSign.Where(x => x.NoticeId == noticeId);
            // An open step wins; only when none is open does the latest SinaDate win, so with
            // steps signed on day 1 and day 3 the day-3 step is returned, and with no steps at all
            // null comes back.
            return signs.FirstOrDefault(x => x.SinaDate == null) ?? signs.OrderByDescending(x => x.SinaDate).FirstOrDefault();
        }

        public static void AddNoticeSign(Model.Common_NoticeSign noticeSign)
        {
            if (string.IsNullOrEmpty(noticeSign.NoticeSignId))
            {
                noticeSign.NoticeSignId = SQLHelper.GetNewID(typeof(Model.Common_NoticeSign));
            }
            Funs.DB.Common_NoticeSign.InsertOnSubmit(noticeSign);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateNoticeSign(Model.Common_NoticeSign noticeSign)
        {
            var old = Funs.DB.Common_NoticeSign.FirstOrDefault(x => x.NoticeSignId == noticeSign.NoticeSignId);
            // An unknown id is ignored without error.
            if (old != null)
            {
                old.SignMan = noticeSign.SignMan;
                old.SignStep = noticeSign.SignStep;
                old.SignIdea = noticeSign.SignIdea;
                old.IsAgree = noticeSign.IsAgree;
                old.SinaDate = noticeSign.SinaDate;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteNoticeSignByNoticeId(string noticeId)
        {
            var signs = Funs.DB.Common_NoticeSign.Where(x => x.NoticeId == noticeId).ToList();
            if (signs.Count > 0)
            {
                Funs.DB.Common_NoticeSign.DeleteAllOnSubmit(signs);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
