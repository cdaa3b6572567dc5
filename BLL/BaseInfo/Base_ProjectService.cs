using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Projects. ProjectSoft tells the system a project belongs to ("1" welding, "2" pressure vessels);
    /// a project is "on" while it is not closed.
    /// </summary>
    public static class Base_ProjectService
    {
        public static Model.Base_Project GetProjectByProjectId(string projectId)
        {
            return Funs.DB.Base_Project.FirstOrDefault(x => x.ProjectId == projectId);
        }

        public static string GetProjectCode(string projectId)
        {
            Model.Base_Project project = GetProjectByProjectId(projectId);
            return project != null ? project.ProjectCode : string.Empty;
        }

        /// <summary>
        /// The projects the user belongs to (Project_User); the administrator sees every project.
        /// </summary>
        private static IQueryable<Model.Base_Project> ProjectsOfUser(string userId)
        {
            Model.SGGLDB db = Funs.DB;
            if (userId == Const.sysglyUserId)
            {
                return db.Base_Project;
            }
            var projectIds = from y in db.Project_User where y.UserId == userId select y.ProjectId;
            return from x in db.Base_Project where projectIds.Contains(x.ProjectId) select x;
        }

        /// <summary>
        /// Filters by the second argument the callers pass: "True"/"False" is the closed state,
        /// other text the project system (ProjectSoft), null or empty nothing.
        /// </summary>
        private static IQueryable<Model.Base_Project> Filter(IQueryable<Model.Base_Project> q, string value)
        {
            if (value == "True")
            {
                return q.Where(x => x.IsClosed == true);
            }
            if (value == "False")
            {
                return q.Where(x => x.IsClosed == null || x.IsClosed == false);
            }
            if (!string.IsNullOrEmpty(value) && value != Const._Null)
            {
                return q.Where(x => x.ProjectSoft == value);
            }
            return q;
        }

        private static IQueryable<Model.Base_Project> OnProjects(string userId, string projectSoft)
        {
            return Filter(ProjectsOfUser(userId), projectSoft).Where(x => x.IsClosed == null || x.IsClosed == false);
        }

        /// <summary>
        /// The user's open projects of the system, by code.
        /// </summary>
        public static List<Model.Base_Project> GetOnProjectListByUserId(string userId, string projectSoft)
        {
            return OnProjects(userId, projectSoft).OrderBy(x => x.ProjectCode).ToList();
        }

        public static List<Model.Base_Project> GetOnProjectListByUserId(string userId)
        {
            return GetOnProjectListByUserId(userId, null);
        }

        public static List<Model.Base_Project> GetOnProjectListByUser(string userId, string projectSoft)
        {
            return GetOnProjectListByUserId(userId, projectSoft);
        }

        /// <summary>
        /// The user's pressure vessel projects (open ones).
        /// </summary>
        public static List<Model.Base_Project> GetYlrqProjectListByUserId(string userId, string projectSoft)
        {
            return GetOnProjectListByUserId(userId, projectSoft);
        }

        /// <summary>
        /// The user's projects of the system, open or closed, by code.
        /// </summary>
        public static List<Model.Base_Project> GetProjectListByUserId(string userId, string projectSoft)
        {
            return Filter(ProjectsOfUser(userId), projectSoft).OrderBy(x => x.ProjectCode).ToList();
        }

        /// <summary>
        /// The user's projects in the closed state ("True"/"False"; anything else: all), of the system when given.
        /// </summary>
        public static List<Model.Base_Project> GetProjectListByUserIdAndState(string userId, string isClosed, string projectSoft = null)
        {
            var q = ProjectsOfUser(userId);
            if (isClosed == "True" || isClosed == "False")
            {
                q = Filter(q, isClosed);
            }
            q = Filter(q, projectSoft);
            return q.OrderBy(x => x.ProjectCode).ToList();
        }

        /// <summary>
        /// The user's project ids joined by commas.
        /// </summary>
        public static string GetStrProjectIds(string userId, string value)
        {
            return string.Join(",", Filter(ProjectsOfUser(userId), value).Select(x => x.ProjectId).ToList());
        }

        /// <summary>
        /// The user's open project ids of the system joined by commas.
        /// </summary>
        public static string GetStrOnProjectIds(string userId, string projectSoft)
        {
            return string.Join(",", OnProjects(userId, projectSoft).Select(x => x.ProjectId).ToList());
        }

        public static bool IsExistProjectCode(string projectId, string projectCode)
        {
            return Funs.DB.Base_Project.Any(x => x.ProjectCode == projectCode && (projectId == null || x.ProjectId != projectId));
        }

        /// <summary>
        /// The user's projects (text ProjectName, value ProjectId).
        /// </summary>
        public static void InitProjectDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string userId, string value, string pleaseText)
        {
            dropName.DataValueField = "ProjectId";
            dropName.DataTextField = "ProjectName";
            dropName.DataSource = Filter(ProjectsOfUser(userId), value).OrderBy(x => x.ProjectCode).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// The projects that use the test standard.
        /// </summary>
        public static List<Model.Base_Project> GetProjectByTestStandardId(string testStandardId)
        {
            return (from x in Funs.DB.Base_Project where x.TestStandardId == testStandardId select x).ToList();
        }

        /// <summary>
        /// The user's projects of the project type (and closed state "True"/"False"; "null": any).
        /// </summary>
        public static void InitProjectListByType(FineUIPro.DropDownList dropName, bool isShowPlease, string projectTypeId, string userId, string isClosed, string pleaseText)
        {
            var q = Filter(ProjectsOfUser(userId), isClosed);
            if (!string.IsNullOrEmpty(projectTypeId) && projectTypeId != Const._Null)
            {
                q = q.Where(x => x.ProjectTypeId == projectTypeId);
            }
            dropName.DataValueField = "ProjectId";
            dropName.DataTextField = "ProjectName";
            dropName.DataSource = q.OrderBy(x => x.ProjectCode).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// Saves the fields of the project forms.
        /// </summary>
        public static void UpdateProject(Model.Base_Project project)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Base_Project newProject = db.Base_Project.FirstOrDefault(x => x.ProjectId == project.ProjectId);
            if (newProject != null)
            {
                newProject.ProjectCode = project.ProjectCode;
                newProject.ProjectName = project.ProjectName;
                newProject.ShortName = project.ShortName;
                newProject.ProjectSoft = project.ProjectSoft;
                newProject.StartDate = project.StartDate;
                newProject.EndDate = project.EndDate;
                newProject.ProjectPrincipal = project.ProjectPrincipal;
                newProject.ProjectManager = project.ProjectManager;
                newProject.SecurePrincipal = project.SecurePrincipal;
                newProject.TechnicalPrincipal = project.TechnicalPrincipal;
                newProject.ConstructionPrincipal = project.ConstructionPrincipal;
                newProject.CreateManId = project.CreateManId;
                newProject.IsClosed = project.IsClosed;
                newProject.TestStandardId = project.TestStandardId;
                newProject.CheckUnitId = project.CheckUnitId;
                newProject.WatchUnit = project.WatchUnit;
                newProject.TestEngineeringCode = project.TestEngineeringCode;
                newProject.ProjectTypeId = project.ProjectTypeId;
                newProject.ProjectAddress = project.ProjectAddress;
                newProject.EquipmentName = project.EquipmentName;
                newProject.ProductNum = project.ProductNum;
                newProject.TagNum = project.TagNum;
                newProject.BodyMaterial = project.BodyMaterial;
                newProject.Remark = project.Remark;
                db.SubmitChanges();
            }
        }

        public static void AddProject(Model.Base_Project project)
        {
            Model.SGGLDB db = Funs.DB;
            db.Base_Project.InsertOnSubmit(project);
            db.SubmitChanges();
        }

        public static void DeleteProject(string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Base_Project project = db.Base_Project.FirstOrDefault(x => x.ProjectId == projectId);
            if (project != null)
            {
                db.Base_Project.DeleteOnSubmit(project);
                db.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Whether another project (not projectId) of the same kind (ProjectSoft) has the code.
        /// </summary>
        public static bool IsExistProjectCode(string projectId, string projectCode, string projectSoft)
        {
            return Funs.DB.Base_Project.Any(x => x.ProjectCode == projectCode && x.ProjectSoft == projectSoft && (projectId == null || x.ProjectId != projectId));
        }

        /// <summary>
        /// The user's open projects for the check record print; isExists is 1 where a request of the project
        /// has not been printed yet, else 0.
        /// </summary>
        public static List<BaseProjectOutput> GetOnProjectListByRT(string userId, string projectSoft)
        {
            var unprinted = Funs.DB.HJGL_CH_Trust.Where(x => x.CH_PrintDate == null).Select(x => x.ProjectId).Distinct().ToList();
            return GetOnProjectListByUserId(userId, projectSoft).Select(x => new BaseProjectOutput
            {
                ProjectId = x.ProjectId,
                ProjectCode = x.ProjectCode,
                ProjectName = x.ProjectName,
                isExists = unprinted.Contains(x.ProjectId) ? 1 : 0
            }).ToList();
        }
    }
}
