using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Resource plans (Resource_Plan) of a project: the people per discipline/WBS (Resource_PlanDetail),
    /// the schedule per WBS (Editor_PM) and the man hours they give each engineer (ManHours_Plan).
    /// </summary>
    public static class ResourcePlanService
    {
        public static Model.Resource_Plan GetModelsResourcePlan(string resourcePlanId)
        {
            return Funs.DB.Resource_Plan.FirstOrDefault(x => x.ResourcePlanId == resourcePlanId);
        }

        public static Model.Resource_Plan GetModelsResourcePlans(string resourcePlanId)
        {
            return GetModelsResourcePlan(resourcePlanId);
        }

        public static List<Model.Resource_Plan> GetResourcePlanByEProjectId(string eProjectId)
        {
            return Funs.DB.Resource_Plan.Where(x => x.EProjectId == eProjectId).OrderBy(x => x.CreateDate).ToList();
        }

        /// <summary>
        /// The plan's detail rows (Types 1 design, 2 management, 3 others; ISort their order) with their
        /// discipline's network and work order operations.
        /// </summary>
        public static DataTable GetDataTable(string resourcePlanId, string eProjectId)
        {
            string strSql = @"SELECT d.*, w.NetworkOper, w.WorkorderOper FROM dbo.Resource_PlanDetail AS d
                              LEFT JOIN dbo.Base_DisciplinesWBS AS w ON w.DisciplinesWBSId = d.DisciplinesWBSId
                              WHERE d.ResourcePlanId=@ResourcePlanId AND d.EProjectId=@EProjectId ORDER BY d.Types,d.ISort";
            return SQLHelper.GetDataTableRunText(strSql, new[] { new SqlParameter("@ResourcePlanId", resourcePlanId), new SqlParameter("@EProjectId", eProjectId) });
        }

        /// <summary>
        /// Saves a new plan with its rows and the project fields the page set.
        /// </summary>
        public static bool AddTran(Model.Resource_Plan plan, Model.Editor_EProject eproject, List<Model.Resource_PlanDetail> details,
            List<Model.Editor_PM> pms, List<Model.ManHours_Plan> manHoursPlans)
        {
            Model.SGGLDB db = Funs.DB;
            try
            {
                db.Resource_Plan.InsertOnSubmit(plan);
                CopyProject(db, plan.EProjectId, eproject);
                db.Resource_PlanDetail.InsertAllOnSubmit(details);
                SavePMs(db, plan.EProjectId, pms);
                db.ManHours_Plan.InsertAllOnSubmit(manHoursPlans);
                db.SubmitChanges();
                return true;
            }
            catch (Exception ex)
            {
                ErrLogInfo.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Saves an edited plan: its rows are replaced; an engineer's man-hour row of the same discipline
        /// and role keeps its id (the actual hours point at it), rows no longer planned go.
        /// </summary>
        public static bool EditTran(Model.Resource_Plan plan, Model.Editor_EProject eproject, List<Model.Resource_PlanDetail> details,
            List<Model.Editor_PM> pms, List<Model.ManHours_Plan> manHoursPlans)
        {
            Model.SGGLDB db = Funs.DB;
            try
            {
                var old = db.Resource_Plan.FirstOrDefault(x => x.ResourcePlanId == plan.ResourcePlanId);
                if (old == null)
                {
                    db.Resource_Plan.InsertOnSubmit(plan);
                }
                else if (!ReferenceEquals(old, plan))
                {
                    foreach (var p in typeof(Model.Resource_Plan).GetProperties())
                    {
                        p.SetValue(old, p.GetValue(plan, null), null);
                    }
                }
                CopyProject(db, plan.EProjectId, eproject);
                db.Resource_PlanDetail.DeleteAllOnSubmit(db.Resource_PlanDetail.Where(x => x.ResourcePlanId == plan.ResourcePlanId).ToList());
                db.Resource_PlanDetail.InsertAllOnSubmit(details);
                SavePMs(db, plan.EProjectId, pms);
                var oldPlans = db.ManHours_Plan.Where(x => x.ResourcePlanId == plan.ResourcePlanId).ToList();
                foreach (var item in manHoursPlans)
                {
                    var same = oldPlans.FirstOrDefault(x => x.DisciplineId == item.DisciplineId && x.EngineerId == item.EngineerId && x.Roles == item.Roles);
                    if (same != null)
                    {
                        oldPlans.Remove(same);
                        same.ManHours = item.ManHours;
                        same.Account = item.Account;
                        same.Discipline = item.Discipline;
                        same.EngineerName = item.EngineerName;
                    }
                    else
                    {
                        db.ManHours_Plan.InsertOnSubmit(item);
                    }
                }
                db.ManHours_Plan.DeleteAllOnSubmit(oldPlans);
                db.SubmitChanges();
                return true;
            }
            catch (Exception ex)
            {
                ErrLogInfo.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the fields the page set (not null) onto the stored project.
        /// </summary>
        private static void CopyProject(Model.SGGLDB db, string eProjectId, Model.Editor_EProject eproject)
        {
            var stored = db.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
            if (stored == null || eproject == null)
            {
                return;
            }
            foreach (var p in typeof(Model.Editor_EProject).GetProperties())
            {
                object v = p.GetValue(eproject, null);
                if (v != null && p.Name != "EProjectId")
                {
                    p.SetValue(stored, v, null);
                }
            }
        }

        /// <summary>
        /// The project's WBS schedule rows: those of the same WBS code are replaced.
        /// </summary>
        private static void SavePMs(Model.SGGLDB db, string eProjectId, List<Model.Editor_PM> pms)
        {
            var codes = pms.Select(x => x.DisciplinesWBSCode).ToList();
            db.Editor_PM.DeleteAllOnSubmit(db.Editor_PM.Where(x => x.EProjectId == eProjectId && codes.Contains(x.DisciplinesWBSCode)).ToList());
            foreach (var pm in pms)
            {
                if (string.IsNullOrEmpty(pm.PMId))
                {
                    pm.PMId = SQLHelper.GetNewID();
                }
                if (string.IsNullOrEmpty(pm.EProjectId))
                {
                    pm.EProjectId = eProjectId;
                }
            }
            db.Editor_PM.InsertAllOnSubmit(pms);
        }

        /// <summary>
        /// Writes the resource plan's work order (the project's network number).
        /// </summary>
        public static void UpdateRPWO(string resourcePlanId, string wo)
        {
            var plan = Funs.DB.Resource_Plan.FirstOrDefault(x => x.ResourcePlanId == resourcePlanId);
            if (plan != null)
            {
                plan.WO = wo;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
