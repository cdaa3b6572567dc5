/*
 * Manages daily weld reports in HJGL_BO_WeldReportMain and builds the rows of a report's grid from
 * HJGL_PW_JointInfo. Joints belong to a report through their DReportID, and the report for a
 * welder and day is found by joining the two. Grid rows come either from joints already on a
 * report or from a '#'-separated string of joints picked in the joint window, and both paths go
 * through ToItem, which adds the pipeline number and welder codes. Deleting a report does not
 * touch its joints, so callers clear their DReportID first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Daily weld reports (HJGL_BO_WeldReportMain); a report's joints carry its DReportID and their welders.
    /// </summary>
    public static class HJGL_WeldReportService
    {
        public static Model.HJGL_BO_WeldReportMain GetWeldReportByDReportID(string dReportId)
        {
            return Funs.DB.HJGL_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == dReportId);
        }

        /// <summary>
        /// The report of this welder's joints on that date in the project, as its id (empty when there is none).
        /// </summary>
        public static string GetDailyReportByWelder(string welderId, DateTime weldDate, string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            // Joins reports to joints on DReportID and keeps only joints whose cell welder
            // matches; a floor-welder match alone finds nothing. weldDate.Date drops the time, so
            // a weldDate at any hour of a day is compared with midnight of that day.
            var id = (from x in db.HJGL_BO_WeldReportMain
                      join y in db.HJGL_PW_JointInfo on x.DReportID equals y.DReportID
                      where x.JOT_WeldDate == weldDate.Date && y.JOT_CellWelder == welderId && x.ProjectId == projectId
                      select x.DReportID).FirstOrDefault();
            // No match yields null from FirstOrDefault, turned into an empty string so callers can
            // test with string.IsNullOrEmpty.
            return id ?? string.Empty;
        }

        public static bool IsExistDailyReportNO(string dailyReportNo, string dReportId, string projectId)
        {
            // Numbers are unique per project only; a null dReportId counts every row, while any
            // other value, even an empty string, leaves out the row with that id.
            return Funs.DB.HJGL_BO_WeldReportMain.Any(x => x.JOT_DailyReportNo == dailyReportNo && x.ProjectId == projectId
                && (dReportId == null || x.DReportID != dReportId));
        }

        public static void AddWeldReport(Model.HJGL_BO_WeldReportMain report)
        {
            Model.SGGLDB db = Funs.DB;
            // DReportID is not generated here, so the caller sets it before inserting.
            db.HJGL_BO_WeldReportMain.InsertOnSubmit(report);
            db.SubmitChanges();
        }

        public static void UpdateWeldReport(Model.HJGL_BO_WeldReportMain report)
        {
            Model.SGGLDB db = Funs.DB;
            var r = db.HJGL_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == report.DReportID);
            if (r != null)
            {
                // Seven header fields are copied, including ProjectId; DReportID and unlisted
                // columns stay as stored, and an unknown id changes nothing.
                r.ProjectId = report.ProjectId;
                r.BSU_ID = report.BSU_ID;
                r.JOT_DailyReportNo = report.JOT_DailyReportNo;
                r.JOT_WeldDate = report.JOT_WeldDate;
                r.CHT_Tabler = report.CHT_Tabler;
                r.CHT_TableDate = report.CHT_TableDate;
                r.JOT_Remark = report.JOT_Remark;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the report (its joints are freed by the caller first).
        /// </summary>
        public static void DeleteWeldReportByDReportID(string dReportId)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the report row is removed; joints pointing to it keep their DReportID unless
            // the caller cleared it.
            var r = db.HJGL_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == dReportId);
            if (r != null)
            {
                db.HJGL_BO_WeldReportMain.DeleteOnSubmit(r);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The joints of the report as rows of the report's grid.
        /// </summary>
        public static List<Model.HJGL_SpRpWeldReportItem> GetWeldReportItem(string dReportId)
        {
            // The dReportId != null test makes a null id return an empty list rather than joints
            // with no report; each joint's own cell and floor welders are used.
            var joints = Funs.DB.HJGL_PW_JointInfo.Where(x => x.DReportID == dReportId && dReportId != null).ToList();
            return joints.Select(x => ToItem(x, x.JOT_CellWelder, x.JOT_FloorWelder)).ToList();
        }

        /// <summary>
        /// Rows for the joints chosen in the joint window: "jotId|cellWelderId|floorWelderId#..." .
        /// </summary>
        public static List<Model.HJGL_SpRpWeldReportItem> GetWeldReportAddItem(string itemsString)
        {
            List<Model.HJGL_SpRpWeldReportItem> items = new List<Model.HJGL_SpRpWeldReportItem>();
            foreach (string s in Funs.GetStrListByStr(itemsString, '#'))
            {
                // Each piece reads "jotId|cellWelderId|floorWelderId"; for example
                // "J1|W1|W2#J2|W3" gives two pieces, the second with no floor welder.
                string[] parts = s.Split('|');
                // A joint id with no joint row is skipped, so the result may be shorter than the
                // number of pieces.
                var jot = HJGL_PW_JointInfoService.GetJointInfoByJotID(parts[0]);
                if (jot != null)
                {
                    // Missing parts become null, so a piece holding only a joint id gives a row
                    // with neither welder.
                    items.Add(ToItem(jot, parts.Length > 1 ? parts[1] : null, parts.Length > 2 ? parts[2] : null));
                }
            }
            return items;
        }

        private static Model.HJGL_SpRpWeldReportItem ToItem(Model.HJGL_PW_JointInfo x, string cellWelderId, string floorWelderId)
        {
            Model.SGGLDB db = Funs.DB;
            // Three look-ups per joint: the pipeline for its number and the two welders for their
            // codes; any that is not found leaves its field null.
            var iso = db.HJGL_PW_IsoInfo.FirstOrDefault(i => i.ISO_ID == x.ISO_ID);
            var cell = db.HJGL_BS_Welder.FirstOrDefault(w => w.WED_ID == cellWelderId);
            var floor = db.HJGL_BS_Welder.FirstOrDefault(w => w.WED_ID == floorWelderId);
            // WLO_CodeID keeps the raw location code while WLO_Code holds its display text: F
            // becomes 安装 (installation), S becomes 预制 (prefabrication), and any other code is
            // shown unchanged.
            return new Model.HJGL_SpRpWeldReportItem
            {
                JOT_ID = x.JOT_ID,
                ISO_IsoNo = iso == null ? null : iso.ISO_IsoNo,
                JOT_JointNo = x.JOT_JointNo,
                JOT_CellWelderID = cellWelderId,
                JOT_CellWelder = cell == null ? null : cell.WED_Code,
                JOT_FloorWelderID = floorWelderId,
                JOT_FloorWelder = floor == null ? null : floor.WED_Code,
                WLO_CodeID = x.WLO_Code,
                WLO_Code = x.WLO_Code == "F" ? "安装" : (x.WLO_Code == "S" ? "预制" : x.WLO_Code),
                JOT_JointAttribute = x.JOT_JointAttribute,
                JOT_Location = x.JOT_Location,
                JOT_DoneDin = x.JOT_DoneDin,
                JOT_Dia = x.JOT_Dia,
                JOT_Sch = x.JOT_Sch,
                JOT_Size = x.JOT_Size,
                WME_ID = x.WME_ID,
                JOT_WeldMat = x.JOT_WeldMat,
                JOT_WeldSilk = x.JOT_WeldSilk,
            };
        }
    }
}
