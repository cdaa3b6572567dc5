using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld joints of the pipelines (HJGL_PW_JointInfo).
    /// </summary>
    public static class HJGL_PW_JointInfoService
    {
        public static Model.HJGL_PW_JointInfo GetJointInfoByJotID(string id)
        {
            return Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(e => e.JOT_ID == id);
        }

        /// <summary>
        /// How many joints use this steel as their first material.
        /// </summary>
        public static int GetJointInfoBySTEID(string steId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.STE_ID == steId);
        }

        /// <summary>
        /// How many joints use this steel as their second material.
        /// </summary>
        public static int GetJointInfoBySTEID2(string steId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.STE_ID2 == steId);
        }

        /// <summary>
        /// How many joints this welder welded as cover (cell) welder.
        /// </summary>
        public static int GetJointInfoByCellWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.JOT_CellWelder == welderId);
        }

        /// <summary>
        /// How many joints this welder welded as root (floor) welder.
        /// </summary>
        public static int GetJointInfoByFloorWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(e => e.JOT_FloorWelder == welderId);
        }


        /// <summary>
        /// The heat treatment steps a joint may need, by code (ProessTypes / HeatTreatmentType hold the codes, "|"-separated).
        /// </summary>
        public static List<Model.HandleStep> GetProessTypes()
        {
            return new List<Model.HandleStep>
            {
                new Model.HandleStep { Id = "1", Name = "预热" },
                new Model.HandleStep { Id = "2", Name = "消氢" },
                new Model.HandleStep { Id = "3", Name = "后热" },
                new Model.HandleStep { Id = "4", Name = "消应力热处理" },
                new Model.HandleStep { Id = "5", Name = "稳定化处理" },
            };
        }

        /// <summary>
        /// The names of a "|"-separated list of step codes, e.g. "1|4" gives "预热,消应力热处理".
        /// </summary>
        public static string ConvertProessTypes(string proessTypes)
        {
            if (string.IsNullOrEmpty(proessTypes))
            {
                return string.Empty;
            }
            var steps = GetProessTypes();
            return string.Join(",", proessTypes.Split('|').Select(c => steps.FirstOrDefault(x => x.Id == c)).Where(x => x != null).Select(x => x.Name));
        }
    }
}
