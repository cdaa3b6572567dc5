/*
 * Reads and writes weld reports and turns weld joints into display rows, all through the LINQ to
 * SQL context reached as Funs.DB. The private Items method is the shared step: it takes a joint
 * query, reads the joints, then looks up each joint's pipeline, weld type, location, method,
 * welders, material and consumable codes, and yields one SpWeldingDailyItem per joint.
 * GetWeldingDailyItem, GetWeldReportItemFind and GetWeldReportAddItem each build a joint query and
 * pass it through Items. The report methods read, check codes, insert or update rows, and submit
 * each change at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld reports (Pipeline_WeldingDaily) and the joint rows they hold.
    /// </summary>
    public static class Pipeline_WeldingDailyService
    {
        public static Model.Pipeline_WeldingDaily GetPipeline_WeldingDailyByWeldingDailyId(string weldingDailyId)
        {
            // Returns null when no report has this ID.
            return Funs.DB.Pipeline_WeldingDaily.FirstOrDefault(x => x.WeldingDailyId == weldingDailyId);
        }

        /// <summary>
        /// True when some other report in the same project already uses the code. A null
        /// weldingDailyId means a new report, so any match counts; otherwise the report itself is
        /// left out, so report "A" saving its own code "WD-01" finds no clash.
        /// </summary>
        public static bool IsExistWeldingDailyCode(string weldingDailyCode, string weldingDailyId, string projectId)
        {
            return Funs.DB.Pipeline_WeldingDaily.Any(x => x.WeldingDailyCode == weldingDailyCode && x.ProjectId == projectId && (weldingDailyId == null || x.WeldingDailyId != weldingDailyId));
        }

        /// <summary>
        /// Inserts the new report and submits it at once, so a failing insert throws here.
        /// </summary>
        public static void AddPipeline_WeldingDaily(Model.Pipeline_WeldingDaily daily)
        {
            Funs.DB.Pipeline_WeldingDaily.InsertOnSubmit(daily);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Copies the editable columns onto the stored row; if no row has the given ID, nothing is
        /// written and no error is raised.
        /// </summary>
        public static void UpdatePipeline_WeldingDaily(Model.Pipeline_WeldingDaily daily)
        {
            // Keeps one context reference, so the row loaded here is the one whose changes
            // SubmitChanges writes.
            var db = Funs.DB;
            var old = db.Pipeline_WeldingDaily.FirstOrDefault(x => x.WeldingDailyId == daily.WeldingDailyId);
            if (old != null)
            {
                old.WeldingDailyCode = daily.WeldingDailyCode;
                old.ProjectId = daily.ProjectId;
                old.InstallationId = daily.InstallationId;
                old.UnitId = daily.UnitId;
                old.WeldingDate = daily.WeldingDate;
                old.Tabler = daily.Tabler;
                old.TableDate = daily.TableDate;
                old.Remark = daily.Remark;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Runs lazily: no query is made until the caller enumerates the result, which each caller
        /// does with ToList.
        /// </summary>
        private static IEnumerable<Model.SpWeldingDailyItem> Items(IQueryable<Model.Pipeline_WeldJoint> joints)
        {
            var db = Funs.DB;
            // All joints are read first, so each per-joint lookup below runs as its own query
            // after the joint query has finished.
            var list = joints.ToList();
            foreach (var j in list)
            {
                // Each joint costs eight more lookups, so N joints take 1 + 8N queries. A missing
                // reference gives a null code, except for weld type and welding method, which give
                // "".
                var pipe = db.Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == j.PipelineId);
                var wt = db.Base_WeldType.FirstOrDefault(x => x.WeldTypeId == j.WeldTypeId);
                var loc = db.Base_WeldingLocation.FirstOrDefault(x => x.WeldingLocationId == j.WeldingLocationId);
                var wm = db.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == j.WeldingMethodId);
                var cover = db.Welder_Welder.FirstOrDefault(x => x.WelderId == j.CoverWelderId);
                var backing = db.Welder_Welder.FirstOrDefault(x => x.WelderId == j.BackingWelderId);
                // Only the joint's first material (Material1Id) is looked up.
                var mat = db.Base_Material.FirstOrDefault(x => x.MaterialId == j.Material1Id);
                var weldMat = db.Base_Consumables.FirstOrDefault(x => x.ConsumablesId == j.WeldMatId);
                yield return new Model.SpWeldingDailyItem
                {
                    WeldJointId = j.WeldJointId,
                    PipelineId = j.PipelineId,
                    PipelineCode = pipe != null ? pipe.PipelineCode : null,
                    WeldJointCode = j.WeldJointCode,
                    CoverWelderId = j.CoverWelderId,
                    CoverWelderCode = cover != null ? cover.WelderCode : null,
                    BackingWelderId = j.BackingWelderId,
                    BackingWelderCode = backing != null ? backing.WelderCode : null,
                    WeldTypeId = j.WeldTypeId,
                    WeldTypeCode = wt != null ? wt.WeldTypeCode : "",
                    JointAttribute = j.JointAttribute,
                    JointArea = j.JointArea,
                    WeldingLocationId = j.WeldingLocationId,
                    WeldingLocationCode = loc != null ? loc.WeldingLocationCode : null,
                    Size = j.Size,
                    Dia = j.Dia,
                    Thickness = j.Thickness,
                    WeldingMethodId = j.WeldingMethodId,
                    WeldingMethodCode = wm != null ? wm.WeldingMethodCode : "",
                    Material1Code = mat != null ? mat.MaterialCode : null,
                    WeldMatCode = weldMat != null ? weldMat.ConsumablesCode : null,
                };
            }
        }

        /// <summary>The joints on a weld report.</summary>
        public static List<Model.SpWeldingDailyItem> GetWeldingDailyItem(string weldingDailyId)
        {
            return Items(Funs.DB.Pipeline_WeldJoint.Where(x => x.WeldingDailyId == weldingDailyId)).ToList();
        }

        /// <summary>
        /// The joints a weld report may take: of the installation, not welded (or on this report), not cancelled,
        /// of the chosen pipeline when one is chosen.
        /// </summary>
        public static List<Model.SpWeldingDailyItem> GetWeldReportItemFind(string installationId, string weldingDailyId, string pipelineId)
        {
            // The join with the pipeline table is what limits the joints to the installation. A
            // joint qualifies when it is on no report or already on this one, and when IsCancel is
            // null or false.
            var db = Funs.DB;
            var q = from j in db.Pipeline_WeldJoint
                    join p in db.Pipeline_Pipeline on j.PipelineId equals p.PipelineId
                    where p.InstallationId == installationId && (j.WeldingDailyId == null || j.WeldingDailyId == weldingDailyId)
                          && (j.IsCancel == null || j.IsCancel == false)
                    select j;
            // A null or empty pipelineId leaves every pipeline of the installation in the list.
            if (!string.IsNullOrEmpty(pipelineId))
            {
                q = q.Where(j => j.PipelineId == pipelineId);
            }
            return Items(q).ToList();
        }

        /// <summary>
        /// The rows of "id|cover welder|backing welder|...@..." (the picks of WeldReportItemEdit): each joint
        /// with the welders given ("null" keeps the joint's own).
        /// </summary>
        public static List<Model.SpWeldingDailyItem> GetWeldReportAddItem(string itemsString)
        {
            // Null or empty input gives an empty list.
            var result = new List<Model.SpWeldingDailyItem>();
            if (string.IsNullOrEmpty(itemsString)) return result;
            // Example: "J1|W2|null@J2" gives J1 with cover welder W2 and its own backing welder.
            // "J2" has only one field, so it keeps both of its own welders.
            foreach (var entry in itemsString.Split('@'))
            {
                var f = entry.Split('|');
                var id = f[0];
                var item = Items(Funs.DB.Pipeline_WeldJoint.Where(x => x.WeldJointId == id)).FirstOrDefault();
                // An ID with no joint is skipped. A repeated ID is also skipped, so its first
                // entry wins.
                if (item == null || result.Any(x => x.WeldJointId == id)) continue;
                // The welder fields are read only when there are at least three fields, so "J1|W2"
                // keeps both of the joint's own welders.
                if (f.Length > 2)
                {
                    // "null" or an empty field keeps the joint's welder. Otherwise the ID is
                    // replaced, and the code becomes null if no welder has that ID.
                    if (f[1] != "null" && f[1] != "") { item.CoverWelderId = f[1]; item.CoverWelderCode = WelderCode(f[1]); }
                    if (f[2] != "null" && f[2] != "") { item.BackingWelderId = f[2]; item.BackingWelderCode = WelderCode(f[2]); }
                }
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Returns null when no welder has the ID. Each call is one query.
        /// </summary>
        private static string WelderCode(string welderId)
        {
            var w = Funs.DB.Welder_Welder.FirstOrDefault(x => x.WelderId == welderId);
            return w != null ? w.WelderCode : null;
        }
    }
}
