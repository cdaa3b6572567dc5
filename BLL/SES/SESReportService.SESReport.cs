using System.Linq;

namespace BLL
{
    /// <summary>
    /// The service entry sheets (FC_SESReport): editing one and the sum of a contract's actual costs.
    /// </summary>
    public static partial class SESReportService
    {
        public static Model.FC_SESReport GetSESReportById(string id)
        {
            int? key = Funs.GetNewInt(id);
            return key.HasValue ? Funs.DB.FC_SESReport.FirstOrDefault(x => x.ID == key.Value) : null;
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateSESReport(Model.FC_SESReport item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_SESReport.FirstOrDefault(x => x.ID == item.ID);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The sum of the SSR actual costs of the SES entries of contract foNo (null when it has none).
        /// </summary>
        public static decimal? getSumSSRActualCostByFo(string foNo)
        {
            return Funs.DB.FC_SESReport.Where(x => x.FO == foNo).Sum(x => x.SSR_Actual_cost);
        }
    }
}
