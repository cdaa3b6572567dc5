using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material in stock (Weld_StockIn).
    /// </summary>
    public static class StockInService
    {
        /// <summary>
        /// Material given back returns to the stock record: the amount in use shrinks by it.
        /// </summary>
        public static void UpdateStockInAmount(string stockInId, decimal amount)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn stockIn = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (stockIn != null)
            {
                stockIn.UsingAmount = (stockIn.UsingAmount ?? 0) - amount;
                db.SubmitChanges();
            }
        }
    }
}
