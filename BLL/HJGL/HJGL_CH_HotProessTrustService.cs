using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment trusts: the step codes and names of their check lists.
    /// </summary>
    public static class HJGL_CH_HotProessTrustService
    {
        /// <summary>
        /// The code of a step given its name (a check list bound to names has the name as its value); a code stays as it is.
        /// </summary>
        public static string GetProessTypesId(string name)
        {
            var step = HJGL_PW_JointInfoService.GetProessTypes().FirstOrDefault(x => x.Name == name);
            return step != null ? step.Id : name;
        }

        /// <summary>
        /// The name of a step code.
        /// </summary>
        public static string GetProessTypesName(string id)
        {
            var step = HJGL_PW_JointInfoService.GetProessTypes().FirstOrDefault(x => x.Id == id);
            return step != null ? step.Name : id;
        }

        /// <summary>
        /// The names of the steps the weld needs (its "|"-separated heat treatment types) that no other trust has done yet.
        /// </summary>
        public static List<string> GetWeldNeedProessTypes(string heatTreatmentType, List<string> used, string hotProessTrustId, string hotId, string hotProessTrustItemId)
        {
            if (string.IsNullOrEmpty(heatTreatmentType))
            {
                return new List<string>();
            }
            return heatTreatmentType.Split('|').Where(x => !string.IsNullOrEmpty(x) && (used == null || !used.Contains(x))).Select(GetProessTypesName).ToList();
        }

        public static List<Model.HJGL_CH_HotProessTrustItem> GetCH_HotProessTrustItemByJOT_ID(string jotId)
        {
            return Funs.DB.HJGL_CH_HotProessTrustItem.Where(x => x.JOT_ID == jotId).ToList();
        }
    }
}
