using System.Linq;

namespace BLL
{
    /// <summary>
    /// Projects as list items.
    /// </summary>
    public static class ProjectService
    {
        /// <summary>
        /// The open projects the user works in (text name, value id); the logged-in project is not a filter.
        /// </summary>
        public static FineUIPro.ListItem[] GetProjectListByHealthSafetyUser(string userId, string projectId)
        {
            return Base_ProjectService.GetOnProjectListByUserId(userId).Select(x => new FineUIPro.ListItem(x.ProjectName, x.ProjectId)).ToArray();
        }
    }
}
