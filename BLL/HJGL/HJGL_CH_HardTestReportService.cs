/*
 * Reads and writes hardness test requests and their rows through the Funs.DB data context,
 * submitting after each change. Adds give a record a new id from SQLHelper.GetNewID only when the
 * caller left the id empty, then insert it. Updates load the stored record by its id and pass the
 * incoming and stored objects to HJGL_EntityCopy.CopyColumns. Rows belong to a request through
 * HardTestReportId and to a joint and heat treatment trust through JOT_ID and HotProessTrustId, so
 * rows can be removed by request or by joint and trust.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Hardness test requests/reports (HJGL_CH_HardTestReport) and their rows (HJGL_CH_HardTestReportItem).
    /// </summary>
    public static class HJGL_CH_HardTestReportService
    {
        public static Model.HJGL_CH_HardTestReport GetCH_HardTestReportByID(string id)
        {
            // FirstOrDefault gives null when no request has this id, so callers must check the
            // result before using it.
            return Funs.DB.HJGL_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == id);
        }

        public static void AddCH_HardTestReport(Model.HJGL_CH_HardTestReport report)
        {
            // One context held in db serves both the insert and SubmitChanges, so the queued
            // insert is the one written.
            Model.SGGLDB db = Funs.DB;
            // A caller-supplied id is kept and only a null or empty id is replaced, so an id set
            // beforehand can already be used as HardTestReportId on rows.
            if (string.IsNullOrEmpty(report.HardTestReportId))
            {
                report.HardTestReportId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReport));
            }
            db.HJGL_CH_HardTestReport.InsertOnSubmit(report);
            db.SubmitChanges();
        }

        public static void UpdateCH_HardTestReport(Model.HJGL_CH_HardTestReport report)
        {
            Model.SGGLDB db = Funs.DB;
            // The stored request is matched by id; when none matches, nothing is copied or
            // submitted and no error is raised.
            var r = db.HJGL_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == report.HardTestReportId);
            if (r != null)
            {
                HJGL_EntityCopy.CopyColumns(report, r);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the request with its rows.
        /// </summary>
        public static void DeleteCH_HardTestReportByCH_HardTestReportID(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // The request's rows and the request itself are queued and sent in one SubmitChanges;
            // when no request has the id, its rows are still deleted.
            db.HJGL_CH_HardTestReportItem.DeleteAllOnSubmit(db.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == id));
            var r = db.HJGL_CH_HardTestReport.FirstOrDefault(x => x.HardTestReportId == id);
            if (r != null)
            {
                db.HJGL_CH_HardTestReport.DeleteOnSubmit(r);
            }
            db.SubmitChanges();
        }

        public static Model.HJGL_CH_HardTestReportItem GetCH_HardTestReportItemByID(string id)
        {
            return Funs.DB.HJGL_CH_HardTestReportItem.FirstOrDefault(x => x.HardTestReportItemId == id);
        }

        /// <summary>
        /// The rows of a request (the callers pass the request id).
        /// </summary>
        public static List<Model.HJGL_CH_HardTestReportItem> GetCH_HardTestReportItemByHotProessTrustID(string hardTestReportId)
        {
            // Returns an empty list, never null, when the request has no rows.
            return Funs.DB.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == hardTestReportId).ToList();
        }

        /// <summary>
        /// A row of a joint made for a heat treatment trust (null when the joint has no hardness row for it yet).
        /// </summary>
        public static Model.HJGL_CH_HardTestReportItem GetHardTestReportItemByJotIDAndHotProessTrustId(string jotId, string hotProessTrustId)
        {
            return Funs.DB.HJGL_CH_HardTestReportItem.FirstOrDefault(x => x.JOT_ID == jotId && x.HotProessTrustId == hotProessTrustId);
        }

        public static List<Model.HJGL_View_CH_HardTestReportItem> GetView_CH_HardTestReportItemByCH_HardTestReportID(string hardTestReportId)
        {
            // Reads the HJGL_View_CH_HardTestReportItem view rather than the row table, filtered
            // on the same request id.
            return Funs.DB.HJGL_View_CH_HardTestReportItem.Where(x => x.HardTestReportId == hardTestReportId).ToList();
        }

        public static void AddCH_HardTestReportItem(Model.HJGL_CH_HardTestReportItem item)
        {
            Model.SGGLDB db = Funs.DB;
            // Same id rule as for requests: only an empty HardTestReportItemId gets a new one.
            if (string.IsNullOrEmpty(item.HardTestReportItemId))
            {
                item.HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem));
            }
            db.HJGL_CH_HardTestReportItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateCH_HardTestReportItem(Model.HJGL_CH_HardTestReportItem item)
        {
            Model.SGGLDB db = Funs.DB;
            // Matched by HardTestReportItemId; an unknown id leaves the table as it is.
            var r = db.HJGL_CH_HardTestReportItem.FirstOrDefault(x => x.HardTestReportItemId == item.HardTestReportItemId);
            if (r != null)
            {
                HJGL_EntityCopy.CopyColumns(item, r);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the rows of a request (the page writes them again from its grid).
        /// </summary>
        public static void DeleteCH_HardTestReportItemByCH_HardTestReportID(string hardTestReportId)
        {
            Model.SGGLDB db = Funs.DB;
            // SubmitChanges runs even when no row matches, and then writes nothing.
            db.HJGL_CH_HardTestReportItem.DeleteAllOnSubmit(db.HJGL_CH_HardTestReportItem.Where(x => x.HardTestReportId == hardTestReportId));
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes every hardness row of a joint made for a heat treatment trust.
        /// </summary>
        public static void DeleteCH_HardTestReportItemByHotProessTrustId(string hotProessTrustId, string jotId)
        {
            Model.SGGLDB db = Funs.DB;
            // Both keys must match, so rows of the same joint under another trust are kept.
            db.HJGL_CH_HardTestReportItem.DeleteAllOnSubmit(db.HJGL_CH_HardTestReportItem.Where(x => x.HotProessTrustId == hotProessTrustId && x.JOT_ID == jotId));
            db.SubmitChanges();
        }
    }
}
