/*
 * Reads, adds, updates and deletes framework contract list rows in FC_List, found by FCListId or
 * by FO number, and each write commits at once with SubmitChanges. Unlike the SES services that
 * merge through EntityCopy, the update here assigns each edited column by hand. It writes nulls
 * too, and it leaves every column it does not name as stored.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The framework contract list (FC_List).
    /// </summary>
    public static partial class FCListService
    {
        public static Model.FC_List GetFCListById(string id)
        {
            // Null when no row has this id.
            return Funs.DB.FC_List.FirstOrDefault(x => x.FCListId == id);
        }

        public static void AddFCList(Model.FC_List item)
        {
            Model.SGGLDB db = Funs.DB;
            db.FC_List.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values of the edit form that item carries (blank ones too) on the record of its id.
        /// </summary>
        public static void UpdateFCList(Model.FC_List item)
        {
            Model.SGGLDB db = Funs.DB;
            // When no row has item's id, nothing is written and no error is raised.
            var old = db.FC_List.FirstOrDefault(x => x.FCListId == item.FCListId);
            if (old != null)
            {
                // Each assignment copies item's value as it is, null included, so a field cleared
                // on the form clears the stored one; FCListId and any column not assigned here
                // keep their stored values.
                old.No = item.No;
                old.ContractTitle = item.ContractTitle;
                old.Contractor = item.Contractor;
                old.FO_No = item.FO_No;
                old.Contract_Admin = item.Contract_Admin;
                old.Cost_Checker = item.Cost_Checker;
                old.Buyer = item.Buyer;
                old.Main_Coordinator = item.Main_Coordinator;
                old.Pricing_Scheme = item.Pricing_Scheme;
                old.Item = item.Item;
                old.Material_Group = item.Material_Group;
                old.Purchase_Group = item.Purchase_Group;
                old.Cost_Element = item.Cost_Element;
                old.Vendor_No = item.Vendor_No;
                old.Currency = item.Currency;
                old.OriginalW = item.OriginalW;
                old.Type = item.Type;
                old.User_Representative = item.User_Representative;
                old.Applicant = item.Applicant;
                old.Validate_Date = item.Validate_Date;
                old.Expire_Date = item.Expire_Date;
                old.FC_Status = item.FC_Status;
                old.Contact_Person = item.Contact_Person;
                old.Tel = item.Tel;
                old.Total_Budget = item.Total_Budget;
                old.FC_Definition = item.FC_Definition;
                old.Actual_Budget = item.Actual_Budget;
                old.Key_Contractor = item.Key_Contractor;
                old.First_Meeting = item.First_Meeting;
                old.Second_Meeting = item.Second_Meeting;
                old.Third_Meeting = item.Third_Meeting;
                old.Fourth_Meeting = item.Fourth_Meeting;
                // One SubmitChanges writes all the assigned columns together.
                db.SubmitChanges();
            }
        }

        public static void DeleteFCListById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id is ignored silently.
            var old = db.FC_List.FirstOrDefault(x => x.FCListId == id);
            if (old != null)
            {
                db.FC_List.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.FC_List GetFCListDataByFoNo(string foNo)
        {
            // Matches FO_No exactly and returns null when none matches; when several rows match,
            // the one returned is the first the query yields.
            return Funs.DB.FC_List.FirstOrDefault(x => x.FO_No == foNo);
        }
    }
}
