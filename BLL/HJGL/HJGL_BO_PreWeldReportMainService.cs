using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding records sent in ahead of the daily report (HJGL_BO_PreWeldReportMain), audited into daily reports.
    /// </summary>
    public static class HJGL_BO_PreWeldReportMainService
    {
        public static Model.HJGL_BO_PreWeldReportMain GetPreWeldReportMainById(string id)
        {
            return Funs.DB.HJGL_BO_PreWeldReportMain.FirstOrDefault(x => x.PreWeldReportId == id);
        }

        public static Model.HJGL_BO_PreWeldReportMain GetPreWeldReportMainByIsoId(string projectId, string isoId)
        {
            return Funs.DB.HJGL_BO_PreWeldReportMain.FirstOrDefault(x => x.ProjectId == projectId && x.ISO_ID == isoId);
        }

        public static void UpdatePreWeldReport(Model.HJGL_BO_PreWeldReportMain report)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_PreWeldReportMain.FirstOrDefault(x => x.PreWeldReportId == report.PreWeldReportMainId);
            if (r != null)
            {
                r.AuditDate = report.AuditDate;
                r.AuditMan = report.AuditMan;
                db.SubmitChanges();
            }
        }
    }
}
