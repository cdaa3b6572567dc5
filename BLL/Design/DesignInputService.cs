/*
 * Stores a project's design inputs, the notices issued for them and each notice's flow steps, plus
 * three flags on the project record (Editor_EProject), through the context Funs.DB returns. Most
 * update methods find the row by id, set the given fields and call SubmitChanges at once; when no
 * row matches they change and submit nothing. Deletions queue flows first, then notices, then the
 * input, and write them all in one SubmitChanges. GetNoticeFlow treats only a step whose
 * HandleState is 待办理 as pending, so UpdateDesignFlow with any other state takes that step out of
 * its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Design inputs of a project (Design_Input, made from the matrix rows of Design_Rect_Init), their
    /// issued notices (Design_Notice) and the notices' flow steps (Design_NoticeFlow).
    /// </summary>
    public static class DesignInputService
    {
        /// <summary>
        /// Returns null when no input has the id.
        /// </summary>
        public static Model.Design_Input GetDesignInputById(string designInputId)
        {
            return Funs.DB.Design_Input.FirstOrDefault(x => x.DesignInputId == designInputId);
        }

        public static List<Model.Design_Input> GetDesignInputByProject(string eProjectId)
        {
            // ToList runs the query here, so the result is an empty list, not null, when the
            // project has no inputs.
            return Funs.DB.Design_Input.Where(x => x.EProjectId == eProjectId).ToList();
        }

        /// <summary>
        /// The matrix row key is an int, unlike the string ids of the other tables.
        /// </summary>
        public static Model.Design_Rect_Init GetDesignRectById(int designRectId)
        {
            return Funs.DB.Design_Rect_Init.FirstOrDefault(x => x.DesignRectId == designRectId);
        }

        /// <summary>
        /// An input is identified by project, matrix row and the pair of issuing and receiving
        /// disciplines; AddDesignInput does not call this, so a caller that wants one input per
        /// combination checks here first.
        /// </summary>
        public static bool IsExistDesignInput(string eProjectId, int designRectId, string issuedDiscipline, string receivedDiscipline)
        {
            return Funs.DB.Design_Input.Any(x => x.EProjectId == eProjectId && x.DesignRectId == designRectId
                && x.IssuedDiscipline == issuedDiscipline && x.ReceivedDiscipline == receivedDiscipline);
        }

        public static void AddDesignInput(Model.Design_Input input)
        {
            Model.SGGLDB db = Funs.DB;
            // A caller-set id is kept; a new one is only made when the id is null or empty.
            if (string.IsNullOrEmpty(input.DesignInputId))
            {
                input.DesignInputId = SQLHelper.GetNewID();
            }
            db.Design_Input.InsertOnSubmit(input);
            // SubmitChanges writes the insert immediately, together with any other change pending
            // on the same context.
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the input with its notices and their flows.
        /// </summary>
        public static void DeleteDesignInputById(string designInputId)
        {
            Model.SGGLDB db = Funs.DB;
            // ToList loads the notices before the loop marks rows for deletion; each notice's flow
            // steps are queued before the notice itself.
            foreach (var notice in db.Design_Notice.Where(x => x.DesignInputId == designInputId).ToList())
            {
                db.Design_NoticeFlow.DeleteAllOnSubmit(db.Design_NoticeFlow.Where(x => x.DesignNoticeId == notice.DesignNoticeId).ToList());
                db.Design_Notice.DeleteOnSubmit(notice);
            }
            // Notices and flows of the id are still deleted when the input row itself is missing.
            var input = db.Design_Input.FirstOrDefault(x => x.DesignInputId == designInputId);
            if (input != null)
            {
                db.Design_Input.DeleteOnSubmit(input);
            }
            // Every deletion queued above is written by this one call.
            db.SubmitChanges();
        }

        /// <summary>
        /// All four fields are overwritten, so passing null clears a plan date or person.
        /// </summary>
        public static void UpdateDesignInputPlan(string designInputId, string issuedMan, string receivedMan, DateTime? planStartDate, DateTime? planEndDate)
        {
            Model.SGGLDB db = Funs.DB;
            var input = db.Design_Input.FirstOrDefault(x => x.DesignInputId == designInputId);
            if (input != null)
            {
                input.IssuedMan = issuedMan;
                input.ReceivedMan = receivedMan;
                input.PlanStartDate = planStartDate;
                input.PlanEndDate = planEndDate;
                db.SubmitChanges();
            }
        }

        public static void UpdateDesignInputActStartDate(string designInputId, DateTime? actStartDate)
        {
            Model.SGGLDB db = Funs.DB;
            var input = db.Design_Input.FirstOrDefault(x => x.DesignInputId == designInputId);
            if (input != null)
            {
                input.ActStartDate = actStartDate;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The flag and the actual end date are set together; passing false with null undoes a
        /// completion.
        /// </summary>
        public static void UpdateDesignInputComplete(string designInputId, bool isComplete, DateTime? actEndDate)
        {
            Model.SGGLDB db = Funs.DB;
            var input = db.Design_Input.FirstOrDefault(x => x.DesignInputId == designInputId);
            if (input != null)
            {
                input.IsComplete = isComplete;
                input.ActEndDate = actEndDate;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Marks the project's design input plan complete (Editor_EProject.DesignPlanIsComplete).
        /// </summary>
        public static void DesignInputPlanComplete(string eProjectId, bool isComplete)
        {
            // Project-wide flag, separate from the IsComplete each input carries.
            Model.SGGLDB db = Funs.DB;
            var project = db.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
            if (project != null)
            {
                project.DesignPlanIsComplete = isComplete;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The project's design inputs submitted for filing (DesignInputIsFile).
        /// </summary>
        public static void UpdateProjectFiling(string eProjectId, bool isFile)
        {
            Model.SGGLDB db = Funs.DB;
            var project = db.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
            if (project != null)
            {
                project.DesignInputIsFile = isFile;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The filed design input documents confirmed (DesignDocumentIsConfirm).
        /// </summary>
        public static void UpdateDesignDocumentIsConfirm(string eProjectId, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            var project = db.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
            if (project != null)
            {
                project.DesignDocumentIsConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        public static Model.Design_Notice GetDesignNotice(string designNoticeId)
        {
            // Returns null when no notice has the id.
            return Funs.DB.Design_Notice.FirstOrDefault(x => x.DesignNoticeId == designNoticeId);
        }

        /// <summary>
        /// The notice of the design input.
        /// </summary>
        public static Model.Design_Notice GetDesignNoticeById(string designInputId)
        {
            // Matches on DesignInputId, not on the notice id; with several notices for one input,
            // FirstOrDefault returns one of them in no given order.
            return Funs.DB.Design_Notice.FirstOrDefault(x => x.DesignInputId == designInputId);
        }

        public static void AddDesignNotice(Model.Design_Notice notice)
        {
            Model.SGGLDB db = Funs.DB;
            // The notice id is not filled here, unlike inputs and flow steps, so the caller sets
            // it before adding.
            db.Design_Notice.InsertOnSubmit(notice);
            db.SubmitChanges();
        }

        public static void UpdateDesignNotice(Model.Design_Notice notice)
        {
            Model.SGGLDB db = Funs.DB;
            // When the argument is the very object the context tracks (read through
            // GetDesignNotice on the same context), its changes are already tracked and the copy
            // is skipped; otherwise only the ten fields below are copied, so ConfirmResult,
            // ReceivedManDef and DesignInputId keep their stored values.
            var stored = db.Design_Notice.FirstOrDefault(x => x.DesignNoticeId == notice.DesignNoticeId);
            if (stored != null && !ReferenceEquals(stored, notice))
            {
                stored.DesignStage = notice.DesignStage;
                stored.MutualIssuedNo = notice.MutualIssuedNo;
                stored.MutualIssuedName = notice.MutualIssuedName;
                stored.MutualIssuedDef = notice.MutualIssuedDef;
                stored.PlanMutualIssuedDate = notice.PlanMutualIssuedDate;
                stored.ActMutualIssuedDate = notice.ActMutualIssuedDate;
                stored.IsNeedConfirm = notice.IsNeedConfirm;
                stored.IssuedMan = notice.IssuedMan;
                stored.ReceivedMan = notice.ReceivedMan;
                stored.ProjectManagerId = notice.ProjectManagerId;
            }
            // Runs even when no stored notice matched, in which case nothing of this notice is
            // written.
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes the notice with its flow.
        /// </summary>
        public static void DeleteDesignNoticeById(string designNoticeId)
        {
            Model.SGGLDB db = Funs.DB;
            // Flow steps are queued for deletion even when the notice row itself no longer exists.
            db.Design_NoticeFlow.DeleteAllOnSubmit(db.Design_NoticeFlow.Where(x => x.DesignNoticeId == designNoticeId).ToList());
            var notice = db.Design_Notice.FirstOrDefault(x => x.DesignNoticeId == designNoticeId);
            if (notice != null)
            {
                db.Design_Notice.DeleteOnSubmit(notice);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// The project manager's opinion on the notice (ConfirmResult).
        /// </summary>
        public static void UpdateProjectDef(string designNoticeId, string def)
        {
            Model.SGGLDB db = Funs.DB;
            var notice = db.Design_Notice.FirstOrDefault(x => x.DesignNoticeId == designNoticeId);
            if (notice != null)
            {
                // Only the opinion text is set; the flow steps are left as they are.
                notice.ConfirmResult = def;
                db.SubmitChanges();
            }
        }

        public static void UpdateReceivedManDef(string designNoticeId, string def)
        {
            Model.SGGLDB db = Funs.DB;
            var notice = db.Design_Notice.FirstOrDefault(x => x.DesignNoticeId == designNoticeId);
            if (notice != null)
            {
                notice.ReceivedManDef = def;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The notice's step waiting to be handled (HandleState 待办理); null when its flow has ended.
        /// </summary>
        public static Model.Design_NoticeFlow GetNoticeFlow(string designNoticeId)
        {
            // A plain string match on the state 待办理; if several steps of one notice are pending,
            // one of them is returned in no given order.
            return Funs.DB.Design_NoticeFlow.FirstOrDefault(x => x.DesignNoticeId == designNoticeId && x.HandleState == "待办理");
        }

        public static void AddNoticeFlow(Model.Design_NoticeFlow flow)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(flow.NoticeFlowId))
            {
                // As with inputs, an id is only generated when the step has none.
                flow.NoticeFlowId = SQLHelper.GetNewID();
            }
            db.Design_NoticeFlow.InsertOnSubmit(flow);
            db.SubmitChanges();
        }

        public static void UpdateDesignFlow(string noticeFlowId, string handleState, string handleIdea, DateTime? submitDate)
        {
            Model.SGGLDB db = Funs.DB;
            var flow = db.Design_NoticeFlow.FirstOrDefault(x => x.NoticeFlowId == noticeFlowId);
            if (flow != null)
            {
                // Writing a state other than 待办理 removes this step from what GetNoticeFlow
                // returns; the idea and submit date are overwritten, null included.
                flow.HandleState = handleState;
                flow.HandleIdea = handleIdea;
                flow.SubmitDate = submitDate;
                db.SubmitChanges();
            }
        }
    }
}
