using System.Linq;

namespace BLL
{
    /// <summary>
    /// Contractor punishments and quality incidents (EMC_Punishment).
    /// </summary>
    public static partial class PunishmentService
    {
        public static Model.EMC_Punishment GetPunishmentById(string punishmentId)
        {
            return Funs.DB.EMC_Punishment.FirstOrDefault(x => x.PunishmentId == punishmentId);
        }

        /// <summary>
        /// Saves a punishment read through GetPunishmentById in this request, or the values a new object
        /// carries (the SES edit pages) onto the punishment of its id.
        /// </summary>
        public static void UpdatePunishment(Model.EMC_Punishment punishment)
        {
            Model.SGGLDB db = Funs.DB;
            if (db.EMC_Punishment.GetOriginalEntityState(punishment) == null)
            {
                var old = db.EMC_Punishment.FirstOrDefault(x => x.PunishmentId == punishment.PunishmentId);
                if (old != null)
                {
                    EntityCopy.SetValues(punishment, old);
                }
            }
            db.SubmitChanges();
        }

        public static void DeletePunishmentById(string punishmentId)
        {
            var old = Funs.DB.EMC_Punishment.FirstOrDefault(x => x.PunishmentId == punishmentId);
            if (old != null)
            {
                Funs.DB.EMC_Punishment.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// The audit steps of a punishment or quality incident (EMC_PunishmentAudit).
    /// </summary>
    public static class PunishmentAuditService
    {
        /// <summary>
        /// The open or done step of punishmentId waiting on auditMan (a user id, a department id or "SSR").
        /// </summary>
        public static Model.EMC_PunishmentAudit GetAuditByAuditMan(string punishmentId, string auditMan)
        {
            return Funs.DB.EMC_PunishmentAudit.FirstOrDefault(x => x.PunishmentId == punishmentId && x.AuditMan == auditMan);
        }

        public static void AddPunishmentAudit(Model.EMC_PunishmentAudit audit)
        {
            Funs.DB.EMC_PunishmentAudit.InsertOnSubmit(audit);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Saves a step read through GetAuditByAuditMan in this request.
        /// </summary>
        public static void UpdatePunishmentAudit(Model.EMC_PunishmentAudit audit)
        {
            Funs.DB.SubmitChanges();
        }

        public static void DeletePunishmentAuditByPunishmentId(string punishmentId)
        {
            var db = Funs.DB;
            db.EMC_PunishmentAudit.DeleteAllOnSubmit(db.EMC_PunishmentAudit.Where(x => x.PunishmentId == punishmentId));
            db.SubmitChanges();
        }
    }

    /// <summary>
    /// The contracts (FC_SESRelatedData), as far as the quality incident pages read them.
    /// </summary>
    public static partial class SESRelatedDataService
    {
        public static Model.FC_SESRelatedData GetSESRelatedDataByFoNo(string foNo)
        {
            return Funs.DB.FC_SESRelatedData.FirstOrDefault(x => x.FO_NO == foNo);
        }
    }
}
