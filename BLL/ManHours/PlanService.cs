using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Planned man hours (ManHours_Plan, one row per project, discipline and engineer; its months in
    /// ManHours_PlanDetail) and the actual hours booked against them (ManHours_Actual).
    /// </summary>
    public static class PlanService
    {
        /// <summary>
        /// The plan row with the project's job number and title (View_NewManHours_Plan).
        /// </summary>
        public static Model.View_NewManHours_Plan GetPlanById(string manHoursPlanId)
        {
            return Funs.DB.View_NewManHours_Plan.FirstOrDefault(x => x.ManHoursPlanId == manHoursPlanId);
        }

        public static Model.ManHours_Plan GetPlanByIds(string manHoursPlanId)
        {
            return Funs.DB.ManHours_Plan.FirstOrDefault(x => x.ManHoursPlanId == manHoursPlanId);
        }

        /// <summary>
        /// The resource plan's man-hour row of the discipline.
        /// </summary>
        public static Model.ManHours_Plan GetPlanByIds(string resourcePlanId, string disciplineId)
        {
            return Funs.DB.ManHours_Plan.FirstOrDefault(x => x.ResourcePlanId == resourcePlanId && x.DisciplineId == disciplineId);
        }

        /// <summary>
        /// The engineer's plans with the hours booked in the month (yyyyMM).
        /// </summary>
        public static DataTable GetList(string manHoursDate, string userId)
        {
            string strSql = @"SELECT p.ManHoursPlanId,p.EProjectId,p.ProjectControl_JobNo,p.ProjectControl_JobTitle,p.Discipline,p.Roles,
                                     p.Account,p.ManHours,
                                     (SELECT SUM(a.Hours) FROM dbo.ManHours_Actual a WHERE a.ManHoursPlanId=p.ManHoursPlanId AND a.ManHoursDate=@ManHoursDate) AS Hours
                              FROM dbo.View_NewManHours_Plan p
                              WHERE p.EngineerId=@UserId
                              ORDER BY p.ProjectControl_JobNo";
            return SQLHelper.GetDataTableRunText(strSql, new[] { new SqlParameter("@ManHoursDate", manHoursDate), new SqlParameter("@UserId", userId) });
        }

        /// <summary>
        /// Replaces the user's actual hours of the month (yyyyMM) with the list.
        /// </summary>
        public static bool AddTran(string userId, List<Model.ManHours_Actual> mans, string manHoursDate)
        {
            Model.SGGLDB db = Funs.DB;
            try
            {
                db.ManHours_Actual.DeleteAllOnSubmit(db.ManHours_Actual.Where(x => x.UserId == userId && x.ManHoursDate == manHoursDate).ToList());
                db.ManHours_Actual.InsertAllOnSubmit(mans);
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
        /// Deletes the plan row and its months.
        /// </summary>
        public static void DeletePlanById(string manHoursPlanId)
        {
            Model.SGGLDB db = Funs.DB;
            db.ManHours_PlanDetail.DeleteAllOnSubmit(db.ManHours_PlanDetail.Where(x => x.PlanManHoursId == manHoursPlanId).ToList());
            var plan = db.ManHours_Plan.FirstOrDefault(x => x.ManHoursPlanId == manHoursPlanId);
            if (plan != null)
            {
                db.ManHours_Plan.DeleteOnSubmit(plan);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Sets AccountDisabled on every man-hour row of the resource plan.
        /// </summary>
        public static void UpdateManHourPlanAccountDisabled(string resourcePlanId, int accountDisabled)
        {
            Model.SGGLDB db = Funs.DB;
            foreach (var plan in db.ManHours_Plan.Where(x => x.ResourcePlanId == resourcePlanId))
            {
                plan.AccountDisabled = accountDisabled;
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Writes the man-hour plan row's account.
        /// </summary>
        public static void UpdateManHourPlanAccount(string manHoursPlanId, string account)
        {
            var plan = Funs.DB.ManHours_Plan.FirstOrDefault(x => x.ManHoursPlanId == manHoursPlanId);
            if (plan != null)
            {
                plan.Account = account;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
