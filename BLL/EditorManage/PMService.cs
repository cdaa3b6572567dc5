using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The disciplines supporting an engineering project with their schedule (Editor_PM).
    /// </summary>
    public static class PMService
    {
        public static List<Model.Editor_PM> GetPMByEprojectId(string eProjectId)
        {
            return (from x in Funs.DB.Editor_PM where x.EProjectId == eProjectId orderby x.DisciplinesWBSCode select x).ToList();
        }
    }
}
