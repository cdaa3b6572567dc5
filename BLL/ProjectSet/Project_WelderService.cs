using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welders taken into a project (Project_Welder).
    /// </summary>
    public static class Project_WelderService
    {
        public static void AddProjectWelder(Model.Project_Welder projectWelder)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_Welder.InsertOnSubmit(projectWelder);
            db.SubmitChanges();
        }

        /// <summary>
        /// The welders of a project.
        /// </summary>
        public static System.Collections.Generic.List<Model.Project_Welder> GetProjectWelder(string projectId)
        {
            return Funs.DB.Project_Welder.Where(x => x.ProjectId == projectId).ToList();
        }
    }
}
