/*
 * Reads and writes engineering project rows through Funs.DB. Lookups go by key or job number and
 * return null when nothing matches. Each update method reloads the stored row by key, copies a
 * chosen set of columns from the given object onto it and submits, doing nothing for an unknown
 * key. The sets differ: cost figures, job status, file link, pressure vessel date, an explicit
 * column list for the project control editor, or every mapped non-key column found by reflection.
 * The two job number checks report whether a number is free; no other method here keeps job
 * numbers distinct.
 */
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
            // If several projects share the job number, the first one the query finds is returned.
            return Funs.DB.Editor_EProject.FirstOrDefault(x => x.ProjectControl_JobNo == jobNo);
        }

        /// <summary>
        /// All projects by job number.
        /// </summary>
        public static List<Model.Editor_EProject> GetEProjectList()
        {
            // Job numbers are ordered as text, so for example 10001 sorts before 9001.
            return (from x in Funs.DB.Editor_EProject orderby x.ProjectControl_JobNo select x).ToList();
        }

        /// <summary>
        /// Writes the project's cost figures of its latest cost report (budgets, actual, committed, cost to complete).
        /// </summary>
        public static void UpdateOrginalBudget(Model.Editor_EProject eProject)
        {
            // Only the cost columns and the modify stamp are copied; every other column of the
            // stored row keeps its value.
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
                // When the caller passes the very object the lookup returned, its edits already
                // sit on the tracked row, so copying is skipped and only SubmitChanges runs.
                if (!ReferenceEquals(old, eProject))
                {
                    // Copies each property that carries a LINQ to SQL Column mapping except the
                    // primary key; properties without that attribute, such as associations, are
                    // left alone. A column the editor did not fill is copied too, overwriting the
                    // stored value with whatever the object holds.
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
                // Status and closing date are written together, so clearing the date on the given
                // object clears it in the store.
                old.ProjectControl_ClosedDate = eProject.ProjectControl_ClosedDate;
                Funs.DB.SubmitChanges();
            }
        }
            /// <summary>
        /// Deletes the project.
        /// </summary>
        public static void DeleteEproejctById(string eProjectId)
        {
            // Removes the project row itself; this method issues no deletes for rows of other
            // tables.
            var old = GeteProjectById(eProjectId);
            if (old != null)
            {
                Funs.DB.Editor_EProject.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Writes the project's link to its files.
        /// </summary>
        public static void UpdateEprojectFileLink(Model.Editor_EProject eProject)
        {
            // The folder sync calls this with a project whose link it has just set; only this
            // column is written.
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                old.ProjectControl_FilesLink = eProject.ProjectControl_FilesLink;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// True when no project has this job number (a new one may take it).
        /// </summary>
        public static bool IsExitJobNo(string jobNo)
        {
            // Example: with one project holding job number 12345, passing 12345 gives false and
            // 12346 gives true.
            return !Funs.DB.Editor_EProject.Any(x => x.ProjectControl_JobNo == jobNo);
        }

        /// <summary>
        /// True when no other project than this one has this job number.
        /// </summary>
        public static bool IsExitJobNoById(string jobNo, string eProjectId)
        {
            // Example: editing project A, which already holds 12345, gives true because A itself
            // is excluded; if project B holds 12345 the result is false.
            return !Funs.DB.Editor_EProject.Any(x => x.ProjectControl_JobNo == jobNo && x.EProjectId != eProjectId);
        }

        public static void AddProjectControlEditor(Model.Editor_EProject eProject)
        {
            // The row is added as given, key included, and no job number check is made here.
            Funs.DB.Editor_EProject.InsertOnSubmit(eProject);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes the columns the project control editor sets.
        /// </summary>
        public static void UpdateProjectControlEditor(Model.Editor_EProject eProject)
        {
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                // Names must match Editor_EProject property names exactly; a name that matches no
                // property is never hit in the loop below, so that column silently stays
                // unchanged. Columns not listed, including those other editors own, keep their
                // stored values.
                string[] columns = { "CAPEXPlanNo", "CM_CC_AcutalProgress", "CM_CC_RevisedEnd", "CM_CC_RevisedStart", "CM_CM_AcutalProgress", "CM_CM_RevisedEnd",
                    "CM_CM_RevisedStart", "CTEInvolved", "Job_Hold", "ModifyDate", "ModifyPerson", "PM_General_CostToComplete",
                    "PM_General_Priority", "PM_LLEP_ActualProgress", "PM_LLEP_RevisedEnd", "PM_LLEP_RevisedStart",
                    "PM_SC_ApprovedCost", "PM_SC_ApprovedQty", "PM_SC_PendingCost", "PM_SC_PendingQty", "ProjectControl_Account",
                    "ProjectControl_Actual", "ProjectControl_BC_CloseDate", "ProjectControl_BUCode", "ProjectControl_CC_Progress",
                    "ProjectControl_CC_SchEnd", "ProjectControl_CC_SchStart", "ProjectControl_CI_Civil",
                    "ProjectControl_CI_CivilName", "ProjectControl_CI_Electrical", "ProjectControl_CI_ElectricalName",
                    "ProjectControl_CI_Equipment", "ProjectControl_CI_EquipmentName", "ProjectControl_CI_Instrument",
                    "ProjectControl_CI_InstrumentName", "ProjectControl_CI_Process", "ProjectControl_CI_ProcessName",
                    "ProjectControl_CM_Progress", "ProjectControl_CM_SchEnd", "ProjectControl_CM_SchStart",
                    "ProjectControl_ChangedBudget", "ProjectControl_CommittedPRPO", "ProjectControl_CommittedSSRs",
                    "ProjectControl_ConstManager", "ProjectControl_ConstManagerId", "ProjectControl_CostEffectvitity",
                    "ProjectControl_EMManager", "ProjectControl_EMManagerId", "ProjectControl_FilesLink", "ProjectControl_JobNo",
                    "ProjectControl_JobStatus", "ProjectControl_JobTitle", "ProjectControl_JobType", "ProjectControl_LP_Progress",
                    "ProjectControl_LP_SchEnd", "ProjectControl_LP_SchStart", "ProjectControl_LeadBy", "ProjectControl_LeadByName",
                    "ProjectControl_MOCFormNo", "ProjectControl_MS_Approval", "ProjectControl_MS_Close", "ProjectControl_MS_MC",
                    "ProjectControl_MS_ResourcePlanReceived", "ProjectControl_MS_SR", "ProjectControl_NetworkNo",
                    "ProjectControl_NotesLink", "ProjectControl_OperationRep", "ProjectControl_OperationRepId",
                    "ProjectControl_OrginalBudget", "ProjectControl_PC_CancelDate", "ProjectControl_PVIPrediction",
                    "ProjectControl_ProjectManager", "ProjectControl_ProjectManagerId", "ProjectControl_ProjectType",
                    "ProjectControl_RFSU_CloseDate", "ProjectControl_Remarks", "ProjectControl_Revised_MC_Date", "StudyWo" };
                // Each property is checked against the list by a linear search, and its value from
                // the given object is copied onto the tracked row.
                foreach (PropertyInfo property in typeof(Model.Editor_EProject).GetProperties())
                {
                    if (columns.Contains(property.Name))
                    {
                        property.SetValue(old, property.GetValue(eProject));
                    }
                }
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Writes the project's pressure vessel registration date.
        /// </summary>
        public static void UpdateProjectJobTime(Model.Editor_EProject eProject)
        {
            // Only the pressure vessel column is copied; the modify stamp is not touched here.
            var old = GeteProjectById(eProject.EProjectId);
            if (old != null)
            {
                old.PM_PP_PressureVessel = eProject.PM_PP_PressureVessel;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
