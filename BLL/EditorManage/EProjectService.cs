using System.Linq;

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
    }
}
