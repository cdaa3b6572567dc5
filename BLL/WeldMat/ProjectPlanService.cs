using System.Linq;

namespace BLL
{
    /// <summary>
    /// Planned welding material of the projects (Weld_ProjectPlan).
    /// </summary>
    public static class ProjectPlanService
    {
        /// <summary>
        /// How many project plans name the material.
        /// </summary>
        public static int GetProjectPlanNumByWeldId(string weldId)
        {
            return Funs.DB.Weld_ProjectPlan.Count(x => x.WeldId == weldId);
        }
    }
}
