using System.Linq;

namespace BLL
{
    /// <summary>
    /// Settings of a project (Project_SysSet), by number: "5" is the batching condition of weld joints.
    /// </summary>
    public static class Project_SysSetService
    {
        public static Model.Project_SysSet GetSysSetBySetId(string setId, string projectId)
        {
            return Funs.DB.Project_SysSet.FirstOrDefault(x => x.SetId == setId && x.ProjectId == projectId);
        }
    }
}
