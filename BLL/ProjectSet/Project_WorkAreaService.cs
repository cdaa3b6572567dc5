using System.Linq;

namespace BLL
{
    /// <summary>
    /// Work areas of a project (Project_WorkArea). Two generations of pages call it under two sets of names.
    /// </summary>
    public static class Project_WorkAreaService
    {
        public static Model.Project_WorkArea GetProject_WorkAreaByWorkAreaId(string workAreaId)
        {
            return Funs.DB.Project_WorkArea.FirstOrDefault(x => x.WorkAreaId == workAreaId);
        }

        public static Model.Project_WorkArea getWorkAreaByWorkAreaId(string workAreaId)
        {
            return GetProject_WorkAreaByWorkAreaId(workAreaId);
        }

        /// <summary>
        /// True when another work area of the project and installation has the code.
        /// </summary>
        public static bool IsExistWorkAreaCode(string projectId, string workAreaCode, string workAreaId, string installationId)
        {
            return Funs.DB.Project_WorkArea.Any(x => x.ProjectId == projectId && x.InstallationId == installationId
                && x.WorkAreaCode == workAreaCode && (workAreaId == null || x.WorkAreaId != workAreaId));
        }

        /// <summary>
        /// True when another work area of the installation has the code.
        /// </summary>
        public static bool IsExitWorkAreaCodeToIns(string workAreaCode, string installationId, string workAreaId)
        {
            return Funs.DB.Project_WorkArea.Any(x => x.InstallationId == installationId
                && x.WorkAreaCode == workAreaCode && (workAreaId == null || x.WorkAreaId != workAreaId));
        }

        public static void AddProject_WorkArea(Model.Project_WorkArea workArea)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_WorkArea.InsertOnSubmit(workArea);
            db.SubmitChanges();
        }

        /// <summary>
        /// Adds the work area; a new id is given when it has none.
        /// </summary>
        public static void AddWorkArea(Model.Project_WorkArea workArea)
        {
            if (string.IsNullOrEmpty(workArea.WorkAreaId))
            {
                workArea.WorkAreaId = SQLHelper.GetNewID(typeof(Model.Project_WorkArea));
            }
            AddProject_WorkArea(workArea);
        }

        /// <summary>
        /// Saves the work area's fields, its remark included (WorkAreaEdit by installation).
        /// </summary>
        public static void UpdateProject_WorkArea(Model.Project_WorkArea workArea)
        {
            Update(workArea, false);
        }

        /// <summary>
        /// Saves the work area's fields, its description included (WorkAreaEdit by project).
        /// </summary>
        public static void updateWorkArea(Model.Project_WorkArea workArea)
        {
            Update(workArea, true);
        }

        private static void Update(Model.Project_WorkArea workArea, bool def)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_WorkArea old = db.Project_WorkArea.FirstOrDefault(x => x.WorkAreaId == workArea.WorkAreaId);
            if (old != null)
            {
                old.ProjectId = workArea.ProjectId;
                old.InstallationId = workArea.InstallationId;
                old.WorkAreaCode = workArea.WorkAreaCode;
                old.WorkAreaName = workArea.WorkAreaName;
                old.UnitId = workArea.UnitId;
                old.SupervisorUnitId = workArea.SupervisorUnitId;
                if (def)
                {
                    old.Def = workArea.Def;
                }
                else
                {
                    old.Remark = workArea.Remark;
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteProject_WorkAreaByWorkAreaId(string workAreaId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_WorkArea old = db.Project_WorkArea.FirstOrDefault(x => x.WorkAreaId == workAreaId);
            if (old != null)
            {
                db.Project_WorkArea.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void DeleteWorkArea(string workAreaId)
        {
            DeleteProject_WorkAreaByWorkAreaId(workAreaId);
        }

        /// <summary>The work areas of the project, narrowed by installation, unit and supervisor unit when given.</summary>
        public static System.Collections.Generic.List<Model.Project_WorkArea> GetProject_WorkAreaLists(string projectId, string installationId, string unitId, string supervisorUnitId)
        {
            var q = Funs.DB.Project_WorkArea.Where(x => x.ProjectId == projectId);
            if (!string.IsNullOrEmpty(installationId) && installationId != Const._Null) q = q.Where(x => x.InstallationId == installationId);
            if (!string.IsNullOrEmpty(unitId) && unitId != Const._Null) q = q.Where(x => x.UnitId == unitId);
            if (!string.IsNullOrEmpty(supervisorUnitId) && supervisorUnitId != Const._Null) q = q.Where(x => x.SupervisorUnitId == supervisorUnitId);
            return q.OrderBy(x => x.WorkAreaCode).ToList();
        }

        public static void InitWorkAreaDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string projectId, string installationId, string unitId, string supervisorUnitId, string pleaseText)
        {
            dropName.DataValueField = "WorkAreaId";
            dropName.DataTextField = "WorkAreaCode";
            dropName.DataSource = GetProject_WorkAreaLists(projectId, installationId, unitId, supervisorUnitId);
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    }
}
