/*
 * Returns every material standard read from the Funs.DB context, sorted by MaterialStandardCode;
 * an empty table gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Material standards of pipelines (HJGL_BS_MaterialStandard).
    /// </summary>
    public static class HJGL_MaterialStandardService
    {
        public static List<Model.HJGL_BS_MaterialStandard> GetMaterialStandardList()
        {
            return Funs.DB.HJGL_BS_MaterialStandard.OrderBy(x => x.MaterialStandardCode).ToList();
        }
    }
}
