/*
 * Reads, edits and totals service entry sheet rows of FC_SESReport. GetSESReportById converts the
 * text id to the integer key before querying. UpdateSESReport overwrites a stored row column by
 * column from a form-filled entity. getSumSSRActualCostByFo adds up a contract's actual costs in
 * the database.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The service entry sheets (FC_SESReport): editing one and the sum of a contract's actual costs.
    /// </summary>
    public static partial class SESReportService
    {
        public static Model.FC_SESReport GetSESReportById(string id)
        {
            // ID is an integer column while callers pass text, so the id is converted first.
            int? key = Funs.GetNewInt(id);
            // When the conversion yields no value, the database is not queried and null comes
            // back; a number that matches no row also gives null.
            return key.HasValue ? Funs.DB.FC_SESReport.FirstOrDefault(x => x.ID == key.Value) : null;
        }

        /// <summary>
        /// Saves the values of the edit form that item carries (blank ones too) on the record of its id.
        /// </summary>
        public static void UpdateSESReport(Model.FC_SESReport item)
        {
            // The context is kept in a local so that the row tracked below and the SubmitChanges
            // that saves it belong to the same context.
            Model.SGGLDB db = Funs.DB;
            var old = db.FC_SESReport.FirstOrDefault(x => x.ID == item.ID);
            // An id with no stored row leaves everything as it is and raises no error.
            if (old != null)
            {
                // Each listed column is overwritten, null and empty values included, so item must
                // carry the whole record and not only the changed fields; ID only finds the row,
                // and columns not listed keep their stored values.
                old.SES_No = item.SES_No;
                old.Short_Descrption = item.Short_Descrption;
                old.Start_Date = item.Start_Date;
                old.End_Date = item.End_Date;
                old.Created_by = item.Created_by;
                old.Created_on = item.Created_on;
                old.TECO_Date = item.TECO_Date;
                old.TECO_Format = item.TECO_Format;
                old.Requisitioner = item.Requisitioner;
                old.FO = item.FO;
                old.Item = item.Item;
                old.Vendor_Name = item.Vendor_Name;
                old.Discipline = item.Discipline;
                old.SSR_budget = item.SSR_budget;
                old.Currency = item.Currency;
                old.Contractor_quotation = item.Contractor_quotation;
                old.SSR_Actual_cost = item.SSR_Actual_cost;
                old.Cost_checker = item.Cost_checker;
                old.Tax_rate = item.Tax_rate;
                old.Changed_by = item.Changed_by;
                old.Deviation = item.Deviation;
                old.Deviation_Percentage = item.Deviation_Percentage;
                old.Overrun = item.Overrun;
                old.Long_text = item.Long_text;
                old.Work_Order = item.Work_Order;
                old.Function_location = item.Function_location;
                old.Main_work_center = item.Main_work_center;
                old.Work_Center = item.Work_Center;
                old.Cost_center = item.Cost_center;
                old.WBS = item.WBS;
                old.Network = item.Network;
                old.TODAY = item.TODAY;
                old.Claim_sheets_receive = item.Claim_sheets_receive;
                old.CS_REC_Format = item.CS_REC_Format;
                old.No_SUBM_To_today = item.No_SUBM_To_today;
                old.Contractor_duration = item.Contractor_duration;
                old.Engineer_confirmed_o = item.Engineer_confirmed_o;
                old.ENG_CONF_Format = item.ENG_CONF_Format;
                old.No_BoQ_CONF_to_today = item.No_BoQ_CONF_to_today;
                old.BoQ_confirmation_dur = item.BoQ_confirmation_dur;
                old.SES_Confirmed_on = item.SES_Confirmed_on;
                old.SES_CONF_Format = item.SES_CONF_Format;
                old.No_SES_to_today = item.No_SES_to_today;
                old.Settlement_duration = item.Settlement_duration;
                old.Invoiced_on = item.Invoiced_on;
                old.Invoice_duration = item.Invoice_duration;
                old.Payment_made_on = item.Payment_made_on;
                old.Payment_duration = item.Payment_duration;
                old.Remark1 = item.Remark1;
                old.Accepted = item.Accepted;
                old.Deleted = item.Deleted;
                old.Blocked = item.Blocked;
                // The tracking context writes only the columns whose values changed, and sends no
                // update when none did.
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The sum of the SSR actual costs of the SES entries of contract foNo (null when it has none).
        /// </summary>
        public static decimal? getSumSSRActualCostByFo(string foNo)
        {
            // The sum runs in SQL, where rows with a null SSR_Actual_cost are skipped: costs of
            // 100, null and 50 give 150.
            return Funs.DB.FC_SESReport.Where(x => x.FO == foNo).Sum(x => x.SSR_Actual_cost);
        }
    }
}
