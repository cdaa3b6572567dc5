using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment requests (HJGL_CH_HotProessTrust and their joints HJGL_CH_HotProessTrustItem).
    /// </summary>
    public static class HJGL_CH_HotProessTrustService
    {
        public static List<Model.HJGL_CH_HotProessTrustItem> GetCH_HotProessTrustItemByJOT_ID(string jotId)
        {
            return Funs.DB.HJGL_CH_HotProessTrustItem.Where(x => x.JOT_ID == jotId).ToList();
        }
    }
}
