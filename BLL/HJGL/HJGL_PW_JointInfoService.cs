using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld joints (HJGL_PW_JointInfo).
    /// </summary>
    public static class HJGL_PW_JointInfoService
    {
        /// <summary>
        /// How many joints the welder welded the cover pass of.
        /// </summary>
        public static int GetJointInfoByCellWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(x => x.JOT_CellWelder == welderId);
        }

        /// <summary>
        /// How many joints the welder welded the root pass of.
        /// </summary>
        public static int GetJointInfoByFloorWelder(string welderId)
        {
            return Funs.DB.HJGL_PW_JointInfo.Count(x => x.JOT_FloorWelder == welderId);
        }
    }
}
