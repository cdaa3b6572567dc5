using System.Linq;

namespace BLL
{
    /// <summary>
    /// Print settings of an RT/UT/MT/PT testing report (HJGL_CH_TestingReportPrint), one per pipeline, size,
    /// method, batch, steels and welding method.
    /// </summary>
    public static class HJGL_TestingReportPrintService
    {
        public static Model.HJGL_CH_TestingReportPrint GetTestingReportPrint(string isoId, string specifications, string ndtId, string batchId, string steId, string steId2, string wmeId)
        {
            return Funs.DB.HJGL_CH_TestingReportPrint.FirstOrDefault(x => x.ISO_ID == isoId && x.Specifications == specifications
                && x.NDT_ID == ndtId && x.BatchId == batchId && x.STE_ID == steId && x.STE_ID2 == steId2 && x.WME_ID == wmeId);
        }

        public static void AddTestingReportPrint(Model.HJGL_CH_TestingReportPrint report)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_CH_TestingReportPrint.InsertOnSubmit(report);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves every column; the report type, set when the row was added, stays when none is given.
        /// </summary>
        public static void UpdateTestingReportPrint(Model.HJGL_CH_TestingReportPrint report)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_CH_TestingReportPrint.FirstOrDefault(x => x.TestingReportPrintId == report.TestingReportPrintId);
            if (r != null && !ReferenceEquals(r, report))
            {
                string type = r.Type;
                HJGL_EntityCopy.CopyColumns(report, r);
                if (r.Type == null)
                {
                    r.Type = type;
                }
            }
            db.SubmitChanges();
        }
    }
}
