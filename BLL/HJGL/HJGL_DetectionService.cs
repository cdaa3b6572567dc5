/*
 * Reads testing rates, either one by NDTR_ID or all of them ordered by NDTR_Code.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing rates (HJGL_BS_NDTRate).
    /// </summary>
    public static class HJGL_DetectionService
    {
        public static Model.HJGL_BS_NDTRate GetNDTRateByNDTRID(string id)
        {
            // Null when the id is unknown.
            return Funs.DB.HJGL_BS_NDTRate.FirstOrDefault(e => e.NDTR_ID == id);
        }

        public static List<Model.HJGL_BS_NDTRate> GetNDTRateNameList()
        {
            // An empty table gives an empty list.
            return (from x in Funs.DB.HJGL_BS_NDTRate orderby x.NDTR_Code select x).ToList();
        }

    }
}
