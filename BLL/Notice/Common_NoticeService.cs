using System.Collections.Generic;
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

        public static Model.Common_Notice GetNoticeByNoticeId(string noticeId)
        {
            return Funs.DB.Common_Notice.FirstOrDefault(x => x.NoticeId == noticeId);
        }

        /// <summary>
        /// The notices of a project.
        /// </summary>
        public static List<Model.Common_Notice> GetNoticeByProjectId(string projectId)
        {
            return Funs.DB.Common_Notice.Where(x => x.ProjectId == projectId).ToList();
        }

        public static void AddNotice(Model.Common_Notice notice)
        {
            Funs.DB.Common_Notice.InsertOnSubmit(notice);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes the fields of the given notice over the stored one (the pages fill the whole record); the compile
        /// date and the final-file flag stay when the page leaves them empty.
        /// </summary>
        public static void UpdateNotice(Model.Common_Notice notice)
        {
            var old = Funs.DB.Common_Notice.FirstOrDefault(x => x.NoticeId == notice.NoticeId);
            if (old != null)
            {
                old.NoticeCode = notice.NoticeCode;
                old.NoticeTitle = notice.NoticeTitle;
                old.MainContent = notice.MainContent;
                old.ClearUpMan = notice.ClearUpMan;
                old.ProjectId = notice.ProjectId;
                old.SystemId = notice.SystemId;
                old.AccessProjectId = notice.AccessProjectId;
                old.AccessProjectText = notice.AccessProjectText;
                old.AccessSystemId = notice.AccessSystemId;
                old.AccessSystemText = notice.AccessSystemText;
                old.IsRelease = notice.IsRelease;
                old.State = notice.State;
                if (notice.CompileDate.HasValue)
                {
                    old.CompileDate = notice.CompileDate;
                }
                if (notice.Flag != null)
                {
                    old.Flag = notice.Flag;
                }
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteNotice(string noticeId)
        {
            var old = Funs.DB.Common_Notice.FirstOrDefault(x => x.NoticeId == noticeId);
            if (old != null)
            {
                Funs.DB.Common_Notice.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The steps a notice in the given state can go to: back to compiling (first), or on to the next state.
        /// </summary>
        public static List<NoticeSignStep> GetNetSignStepByState(string state)
        {
            string next = (Funs.GetNewIntOrZero(state) + 1).ToString();
            return new List<NoticeSignStep>
            {
                new NoticeSignStep { Id = Const.Common_Notice_Compile, Name = StateName(Const.Common_Notice_Compile) },
                new NoticeSignStep { Id = next, Name = StateName(next) }
            };
        }

        /// <summary>
        /// The name of a notice state.
        /// </summary>
        public static string StateName(string state)
        {
            switch (state)
            {
                case Const.Common_Notice_Compile: return "编制";
                case Const.Common_Notice_Check: return "审核";
                case Const.Common_Notice_Sign: return "签发";
                case Const.Common_Notice_ApproveCompleted: return "审批完成";
                default: return string.Empty;
            }
        }
    }

    /// <summary>
    /// A step a notice can be sent to (value Id, text Name).
    /// </summary>
    public class NoticeSignStep
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
