using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace BLL
{
    /// <summary>
    /// Engineering projects (Editor_EProject).
    /// </summary>
    public static class EProjectService
    {
        public static Model.Editor_EProject GeteProjectById(string eProjectId)
        {
            return Funs.DB.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
        }

        /// <summary>
        /// The project with this job number.
        /// </summary>
        public static Model.Editor_EProject GeteProjectByJobNO(string jobNo)
        {
            return Funs.DB.Editor_EProject.FirstOrDefault(x => x.ProjectControl_JobNo == jobNo);
        }

        /// <summary>
        /// All projects by job number.
        /// </summary>
        public static List<Model.Editor_EProject> GetEProjectList()
        {
            return (from x in Funs.DB.Editor_EProject orderby x.ProjectControl_JobNo select x).ToList();
        }

        /// <summary>
        /// Writes the project's cost figures of its latest cost report (budgets, actual, committed, cost to complete).
        /// </summary>
        public static void UpdateOrginalBudget(Model.Editor_EProject eProject)
        {
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                old.ProjectControl_OrginalBudget = eProject.ProjectControl_OrginalBudget;
                old.ProjectControl_ChangedBudget = eProject.ProjectControl_ChangedBudget;
                old.ProjectControl_Actual = eProject.ProjectControl_Actual;
                old.ProjectControl_CommittedPRPO = eProject.ProjectControl_CommittedPRPO;
                old.ProjectControl_CommittedSSRs = eProject.ProjectControl_CommittedSSRs;
                old.PM_General_CostToComplete = eProject.PM_General_CostToComplete;
                old.ModifyDate = eProject.ModifyDate;
                old.ModifyPerson = eProject.ModifyPerson;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Writes the project as one editor (type: CM, PM, Permit, SQIB ...) has changed it: every column but the key.
        /// </summary>
        public static void UpdateProject(Model.Editor_EProject eProject, string type)
        {
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                if (!ReferenceEquals(old, eProject))
                {
                    foreach (PropertyInfo property in typeof(Model.Editor_EProject).GetProperties())
                    {
                        var column = property.GetCustomAttribute<ColumnAttribute>();
                        if (column != null && !column.IsPrimaryKey)
                        {
                            property.SetValue(old, property.GetValue(eProject));
                        }
                    }
                }
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Writes the project's job status and closing date.
        /// </summary>
        public static void UpdateProjectJobStatus(Model.Editor_EProject eProject)
        {
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                old.ProjectControl_JobStatus = eProject.ProjectControl_JobStatus;
                old.ProjectControl_ClosedDate = eProject.ProjectControl_ClosedDate;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
