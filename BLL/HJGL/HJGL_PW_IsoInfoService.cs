using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipelines (iso drawings) of the welding module (HJGL_PW_IsoInfo).
    /// </summary>
    public static class HJGL_PW_IsoInfoService
    {
        /// <summary>
        /// How many pipelines lie in the work area (BAW_ID).
        /// </summary>
        public static int GetIsoInfoByBawId(string workAreaId)
        {
            return Funs.DB.HJGL_PW_IsoInfo.Count(x => x.BAW_ID == workAreaId);
        }

        /// <summary>
        /// How many pipelines are of this steel (STE_ID).
        /// </summary>
        public static int GetIsoInfoBySteId(string steId)
        {
            return Funs.DB.HJGL_PW_IsoInfo.Count(x => x.STE_ID == steId);
        }
    }
}
