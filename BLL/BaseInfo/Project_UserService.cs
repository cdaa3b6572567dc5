using System.Linq;

namespace BLL
{
    /// <summary>
    /// Members of projects (Project_User).
    /// </summary>
    public static class Project_UserService
    {
        /// <summary>
        /// Ids of the user's projects joined by commas (all projects for the administrator).
        /// </summary>
        public static string GetStrProjectIds(string userId)
        {
            if (userId == Const.sysglyUserId)
            {
                return string.Join(",", Funs.DB.Base_Project.Select(x => x.ProjectId).ToList());
            }
            return string.Join(",", (from x in Funs.DB.Project_User where x.UserId == userId select x.ProjectId).Distinct().ToList());
        }

        /// <summary>
        /// Adds the member; a new id is given when it has none.
        /// </summary>
        public static void AddProject_User(Model.Project_User projectUser)
        {
            if (string.IsNullOrEmpty(projectUser.ProjectUserId))
            {
                projectUser.ProjectUserId = SQLHelper.GetNewID(typeof(Model.Project_User));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_User.InsertOnSubmit(projectUser);
            db.SubmitChanges();
        }

        public static void DeleteProject_UserByProjectUserId(string projectUserId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_User projectUser = db.Project_User.FirstOrDefault(x => x.ProjectUserId == projectUserId);
            if (projectUser != null)
            {
                db.Project_User.DeleteOnSubmit(projectUser);
                db.SubmitChanges();
            }
        }
    }
}
