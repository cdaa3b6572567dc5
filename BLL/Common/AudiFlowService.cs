using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Approval flows (AudiFlow): the numbered steps of a menu (FlowModule); the step marked IsFlowEnd ends the flow.
    /// </summary>
    public static class AudiFlowService
    {
        /// <summary>
        /// The step audiFlowId of the flow.
        /// </summary>
        public static Model.AudiFlow GetAudiFlowsByFlowModuleAndAudiFlowId(string flowModule, string audiFlowId)
        {
            return Funs.DB.AudiFlow.FirstOrDefault(x => x.FlowModule == flowModule && x.AudiFlowId == audiFlowId);
        }

        /// <summary>
        /// The step with the number.
        /// </summary>
        public static Model.AudiFlow GetAuditFlow(string flowModule, int audiFlowStep)
        {
            return Funs.DB.AudiFlow.FirstOrDefault(x => x.FlowModule == flowModule && x.AudiFlowStep == audiFlowStep);
        }

        public static Model.AudiFlow GetFristAuditFlowStep(string flowModule)
        {
            return Funs.DB.AudiFlow.Where(x => x.FlowModule == flowModule).OrderBy(x => x.AudiFlowStep).FirstOrDefault();
        }

        /// <summary>
        /// The step that ends the flow.
        /// </summary>
        public static Model.AudiFlow GetEndAuditFlowStep(string flowModule)
        {
            return Funs.DB.AudiFlow.FirstOrDefault(x => x.FlowModule == flowModule && x.IsFlowEnd == true);
        }

        /// <summary>
        /// The end step as a list (for a drop-down).
        /// </summary>
        public static List<Model.AudiFlow> GetEndAuditFlowStepList(string flowModule)
        {
            return Funs.DB.AudiFlow.Where(x => x.FlowModule == flowModule && x.IsFlowEnd == true).ToList();
        }

        /// <summary>
        /// The step after the given one (for a drop-down).
        /// </summary>
        public static List<Model.AudiFlow> GetNextAuditFlowStep(string flowModule, int audiFlowStep)
        {
            return Funs.DB.AudiFlow.Where(x => x.FlowModule == flowModule && x.AudiFlowStep > audiFlowStep)
                .OrderBy(x => x.AudiFlowStep).Take(1).ToList();
        }

        /// <summary>
        /// The number of the step before the end step (0 when there is none).
        /// </summary>
        public static int GetPreStepOfEndStep(string flowModule)
        {
            var end = GetEndAuditFlowStep(flowModule);
            if (end == null)
            {
                return 0;
            }
            var pre = Funs.DB.AudiFlow.Where(x => x.FlowModule == flowModule && x.AudiFlowStep < end.AudiFlowStep)
                .OrderByDescending(x => x.AudiFlowStep).FirstOrDefault();
            return pre != null ? pre.AudiFlowStep : 0;
        }

        /// <summary>
        /// Whether the flow already has an end step other than audiFlowId.
        /// </summary>
        public static bool IsAuditFlowEnd(string flowModule, string audiFlowId)
        {
            return Funs.DB.AudiFlow.Any(x => x.FlowModule == flowModule && x.IsFlowEnd == true && (audiFlowId == null || x.AudiFlowId != audiFlowId));
        }

        public static void AddAuditFlow(Model.AudiFlow audiFlow)
        {
            if (string.IsNullOrEmpty(audiFlow.AudiFlowId))
            {
                audiFlow.AudiFlowId = SQLHelper.GetNewID(typeof(Model.AudiFlow));
            }
            Funs.DB.AudiFlow.InsertOnSubmit(audiFlow);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateAuditFlow(Model.AudiFlow audiFlow)
        {
            var old = Funs.DB.AudiFlow.FirstOrDefault(x => x.AudiFlowId == audiFlow.AudiFlowId);
            if (old != null)
            {
                old.AudiFlowStep = audiFlow.AudiFlowStep;
                old.AuditFlowName = audiFlow.AuditFlowName;
                old.FlowModule = audiFlow.FlowModule;
                old.RoleId = audiFlow.RoleId;
                old.IsFlowEnd = audiFlow.IsFlowEnd;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteAuditFlow(string audiFlowId)
        {
            var old = Funs.DB.AudiFlow.FirstOrDefault(x => x.AudiFlowId == audiFlowId);
            if (old != null)
            {
                Funs.DB.AudiFlow.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
