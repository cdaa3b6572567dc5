using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material in stock (Weld_StockIn).
    /// </summary>
    public static class StockInService
    {
        /// <summary>
        /// Adds material given back to the stock record: its amount and its given-back total grow by the amount.
        /// </summary>
        public static void UpdateStockInAmount(string stockInId, decimal amount)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn stockIn = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (stockIn != null)
            {
                stockIn.Amount = (stockIn.Amount ?? 0) + amount;
                stockIn.RecycleAmount = (stockIn.RecycleAmount ?? 0) + amount;
                db.SubmitChanges();
            }
        }
    }
}
