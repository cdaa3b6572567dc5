/*
 * Lists all media sorted by SER_Code, or finds one by SER_ID; the lookup gives null when no row
 * has that id.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Media (services) that pipelines carry (HJGL_BS_Service).
    /// </summary>
    public static class HJGL_MediumService
    {
        public static List<Model.HJGL_BS_Service> GetBSServiceList()
        {
            return Funs.DB.HJGL_BS_Service.OrderBy(x => x.SER_Code).ToList();
        }

        public static Model.HJGL_BS_Service GetServiceBySERID(string serId)
        {
            return Funs.DB.HJGL_BS_Service.FirstOrDefault(x => x.SER_ID == serId);
        }
    }
}
