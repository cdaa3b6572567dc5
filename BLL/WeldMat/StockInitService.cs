using System.Linq;

namespace BLL
{
    /// <summary>
    /// Opening stock (Weld_StockIn rows with Flag 0, the 质保书自编号 records).
    /// </summary>
    public static class StockInitService
    {
        /// <summary>
        /// How many opening stock records hold the material.
        /// </summary>
        public static int GetStockInitByWeldId(string weldId)
        {
            return Funs.DB.Weld_StockIn.Count(x => x.WeldId == weldId && x.Flag == "0");
        }
    }
}
