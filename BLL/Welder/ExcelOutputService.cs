using System.Linq;

namespace BLL
{
    /// <summary>
    /// Which printed report a unit uses for a menu's output (Sys_ExcelOutput).
    /// </summary>
    public static class ExcelOutputService
    {
        /// <summary>
        /// The unit's report for the menu, else any unit's, else an empty one (no report id).
        /// </summary>
        public static Model.Sys_ExcelOutput getOutPutModelByMenuId(string unitId, string menuId)
        {
            return Funs.DB.Sys_ExcelOutput.FirstOrDefault(x => x.MenuId == menuId && x.UnitId == unitId)
                ?? Funs.DB.Sys_ExcelOutput.FirstOrDefault(x => x.MenuId == menuId)
                ?? new Model.Sys_ExcelOutput { MenuId = menuId, UnitId = unitId };
        }
    }
}
