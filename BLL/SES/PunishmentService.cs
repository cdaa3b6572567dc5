using System.Linq;

namespace BLL
{
    /// <summary>
    /// The contractor punishments as the SES pages (CSafePunish, CQualityPunish) record them.
    /// </summary>
    public static partial class PunishmentService
    {
        public static void AddPunishment(Model.EMC_Punishment punishment)
        {
            Model.SGGLDB db = Funs.DB;
            db.EMC_Punishment.InsertOnSubmit(punishment);
            db.SubmitChanges();
        }

        /// <summary>
        /// Whether another punishment (not punishmentId) of this flag has the SES number sesNo; an empty
        /// number is never taken.
        /// </summary>
        public static bool IsExistSES_NO(string punishmentId, string sesNo, string flag)
        {
            if (string.IsNullOrEmpty(sesNo))
            {
                return false;
            }
            return Funs.DB.EMC_Punishment.Any(x => x.SES_No == sesNo && x.Flag == flag && x.PunishmentId != punishmentId);
        }

        /// <summary>
        /// A safety punishment with the names of its contract and people.
        /// </summary>
        public static Model.View_EMC_Punishment GetPunishmentViewById(string punishmentId)
        {
            return Funs.DB.View_EMC_Punishment.FirstOrDefault(x => x.PunishmentId == punishmentId);
        }

        /// <summary>
        /// A quality punishment with the names of its contract and people.
        /// </summary>
        public static Model.View_EMC_Que_Punishment GetQuePunishmentViewById(string punishmentId)
        {
            return Funs.DB.View_EMC_Que_Punishment.FirstOrDefault(x => x.PunishmentId == punishmentId);
        }
    }
}
