using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Qualified items of Welder_Welder welders (Welder_WelderQualify).
    /// </summary>
    public static class WelderQualifyService
    {
        /// <summary>
        /// The welder's items that are to be shown on the printed card (all unless marked otherwise), by check date.
        /// </summary>
        public static List<Model.Welder_WelderQualify> GetShowWelderQualifysByWelderId(string welderId)
        {
            return Funs.DB.Welder_WelderQualify.Where(x => x.WelderId == welderId && (x.IsPrintShow == null || x.IsPrintShow == true))
                .OrderBy(x => x.CheckDate).ToList();
        }
    }
}
