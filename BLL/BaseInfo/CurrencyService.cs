/*
 * Keeps the Base_Currency table through Funs.DB: lookup by id, a duplicate-name check, add,
 * update, delete and a drop-down filler. Each write method ends in its own SubmitChanges, so no
 * change waits for another call. The writes do not test for duplicates, so IsExitCurrency is the
 * check to run before adding or renaming.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Currencies (Base_Currency).
    /// </summary>
    public static class CurrencyService
    {
        public static Model.Base_Currency GetCurrencyById(string currencyId)
        {
            return Funs.DB.Base_Currency.FirstOrDefault(e => e.CurrencyId == currencyId);
        }

        /// <summary>
        /// True when another row than currencyId already has this currency.
        /// </summary>
        public static bool IsExitCurrency(string currency, string currencyId)
        {
            // A null currencyId (a new row) counts every row with this name. A given id leaves out
            // its own row, so saving currency "USD" unchanged on that row returns false.
            return Funs.DB.Base_Currency.FirstOrDefault(e => e.Currency == currency && (currencyId == null || e.CurrencyId != currencyId)) != null;
        }

        public static void AddCurrency(Model.Base_Currency currency)
        {
            Funs.DB.Base_Currency.InsertOnSubmit(currency);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateCurrency(Model.Base_Currency currency)
        {
            // Only Currency and Remark are copied onto the stored row. An unknown CurrencyId
            // leaves the table untouched and raises no error.
            var old = Funs.DB.Base_Currency.FirstOrDefault(e => e.CurrencyId == currency.CurrencyId);
            if (old != null)
            {
                old.Currency = currency.Currency;
                old.Remark = currency.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteCurrencyById(string currencyId)
        {
            // An id that is not found means nothing is deleted and no error is raised.
            var old = Funs.DB.Base_Currency.FirstOrDefault(e => e.CurrencyId == currencyId);
            if (old != null)
            {
                Funs.DB.Base_Currency.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Fills dropName with the currencies (Base_Currency).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "CurrencyId";
            dropName.DataTextField = "Currency";
            // The rows are sorted by currency text. The value and text field names must be set
            // before DataBind reads them.
            dropName.DataSource = (from x in Funs.DB.Base_Currency orderby x.Currency select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
