/*
 * Reads a Sp_WelderOKRateStatistics row by RateId and overwrites its counts, rate and remark with
 * values from a passed object, submitting on the same context it loaded from.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Monthly pass rates of certified welders (Sp_WelderOKRateStatistics).
    /// </summary>
    public static class WelderOKRateStatisticsService
    {
        public static Model.Sp_WelderOKRateStatistics GetWelderOKRateStatistics(string rateId)
        {
            return Funs.DB.Sp_WelderOKRateStatistics.FirstOrDefault(x => x.RateId == rateId);
        }

        /// <summary>
        /// Saves the film counts, the rate and the remark (welder and month stay).
        /// </summary>
        public static void UpdateWelderOKRateStatistics(Model.Sp_WelderOKRateStatistics table)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sp_WelderOKRateStatistics old = db.Sp_WelderOKRateStatistics.FirstOrDefault(x => x.RateId == table.RateId);
            // A missing RateId leaves the table untouched and raises no error.
            if (old != null)
            {
                old.TotalFilmNum = table.TotalFilmNum;
                old.OneToatalFilmNum = table.OneToatalFilmNum;
                old.OneRepairFilmNum = table.OneRepairFilmNum;
                old.OnePassFilmNum = table.OnePassFilmNum;
                old.TwoRepairFilmNum = table.TwoRepairFilmNum;
                old.ThreeRepairFilmNum = table.ThreeRepairFilmNum;
                old.CRepairFilmNum = table.CRepairFilmNum;
                old.NoRepairFilmNum = table.NoRepairFilmNum;
                old.KPassFilmNum = table.KPassFilmNum;
                old.RMaterialFilmNum = table.RMaterialFilmNum;
                // OKRate is stored as passed and is not worked out from the film counts here, so
                // the caller must keep it consistent with them.
                old.OKRate = table.OKRate;
                old.Remark = table.Remark;
                db.SubmitChanges();
            }
        }
    }
}
