/*
 * Reads, checks and writes Base_TaxRate rows through the shared Funs.DB context, and each write is
 * submitted at once. IsExitTaxRate is the duplicate check. It compares the parsed number rather
 * than the typed text. UpdateTaxRate and DeleteTaxRateById look the row up by id first and do
 * nothing when it is missing.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Tax rates (Base_TaxRate).
    /// </summary>
    public static class TaxRateService
    {
        public static Model.Base_TaxRate GetTaxRateById(string taxRateId)
        {
            return Funs.DB.Base_TaxRate.FirstOrDefault(e => e.TaxRateId == taxRateId);
        }

        /// <summary>
        /// True when a row other than taxRateId already has this rate (given as typed).
        /// </summary>
        public static bool IsExitTaxRate(string taxRate, string taxRateId)
        {
            // Text that GetNewDecimal turns into no value is reported as not existing, so this
            // check never rejects an unparseable rate.
            decimal? rate = Funs.GetNewDecimal(taxRate);
            if (!rate.HasValue)
            {
                return false;
            }
            decimal value = rate.Value;
            // A null taxRateId (a new row) checks every row. Otherwise the row being edited is
            // left out, so saving it with its own rate does not count as a duplicate.
            return Funs.DB.Base_TaxRate.FirstOrDefault(e => e.TaxRate == value && (taxRateId == null || e.TaxRateId != taxRateId)) != null;
        }

        public static void AddTaxRate(Model.Base_TaxRate taxRate)
        {
            Funs.DB.Base_TaxRate.InsertOnSubmit(taxRate);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateTaxRate(Model.Base_TaxRate taxRate)
        {
            var old = Funs.DB.Base_TaxRate.FirstOrDefault(e => e.TaxRateId == taxRate.TaxRateId);
            if (old != null)
            {
                // Only the rate and the remarks change; the id stays as it was.
                old.TaxRate = taxRate.TaxRate;
                old.Remarks = taxRate.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteTaxRateById(string taxRateId)
        {
            var old = Funs.DB.Base_TaxRate.FirstOrDefault(e => e.TaxRateId == taxRateId);
            if (old != null)
            {
                Funs.DB.Base_TaxRate.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
