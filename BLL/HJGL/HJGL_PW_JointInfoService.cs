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

    }
}
