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
            // The records name their joint; the pipeline is the joint's.
            return (from x in Funs.DB.HJGL_BO_PreWeldReportMain
                    join j in Funs.DB.HJGL_PW_JointInfo on x.JOT_ID equals j.JOT_ID
                    where x.ProjectId == projectId && j.ISO_ID == isoId
                    select x).FirstOrDefault();
        }

        public static void UpdatePreWeldReport(Model.HJGL_BO_PreWeldReportMain report)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_PreWeldReportMain.FirstOrDefault(x => x.PreWeldReportId == report.PreWeldReportId);
            if (r != null)
            {
                r.AuditDate = report.AuditDate;
                r.AuditMan = report.AuditMan;
                db.SubmitChanges();
            }
        }
    }
}
