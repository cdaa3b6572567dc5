using System.Linq;

namespace BLL
{
    /// <summary>
    /// Audit steps of a document (AuditFlowApprove): who handles which step, with opinion and date; ToKey is the document.
    /// </summary>
    public static class AuditFlowApproveService
    {
        /// <summary>
        /// The open (not yet handled) step of the document.
        /// </summary>
        public static Model.AuditFlowApprove GetAuditFlowApproveByToKey(string toKey)
        {
            return Funs.DB.AuditFlowApprove.FirstOrDefault(x => x.ToKey == toKey && x.HandleDate == null);
        }

        public static void AddAuditFlowApprove(Model.AuditFlowApprove approve)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(approve.AuditFlowApproveId))
            {
                approve.AuditFlowApproveId = SQLHelper.GetNewID(typeof(Model.AuditFlowApprove));
            }
            db.AuditFlowApprove.InsertOnSubmit(approve);
            db.SubmitChanges();
        }

        public static void UpdateAuditFlowApprove(Model.AuditFlowApprove approve)
        {
            Model.SGGLDB db = Funs.DB;
            var a = db.AuditFlowApprove.FirstOrDefault(x => x.AuditFlowApproveId == approve.AuditFlowApproveId);
            if (a != null)
            {
                a.HandleDate = approve.HandleDate;
                a.HandleStep = approve.HandleStep;
                a.HandleUser = approve.HandleUser;
                a.IsAgree = approve.IsAgree;
                a.MenuId = approve.MenuId;
                a.MyOpinions = approve.MyOpinions;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Removes every step of the document.
        /// </summary>
        public static void DeleteAuditFlowApprove(string toKey)
        {
            Model.SGGLDB db = Funs.DB;
            var list = db.AuditFlowApprove.Where(x => x.ToKey == toKey).ToList();
            if (list.Count > 0)
            {
                db.AuditFlowApprove.DeleteAllOnSubmit(list);
                db.SubmitChanges();
            }
        }
    }
}
