using System.Linq;

namespace BLL
{
    /// <summary>
    /// The service entry sheets (FC_SESReport), as far as SSREdit reads them.
    /// </summary>
    public static partial class SESReportService
    {
        public static Model.FC_SESReport GetSESReportBySESNo(string sesNo)
        {
            return Funs.DB.FC_SESReport.FirstOrDefault(x => x.SES_No == sesNo);
        }
    }
}
