/*
 * Adds the FC list columns of a contract to the FC_SESRelatedData entity. As a partial class,
 * these members merge with its other declarations, and each maps to the column named like the
 * property. Most are strings. Only the two dates and the three amounts are nullable value types,
 * so a missing value reads as null.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The columns of a framework contract that the FC list (FCList, FCListEdit) and the punishments read.
    /// </summary>
    public partial class FC_SESRelatedData
    {
        [Column] public string Contract_Title { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Buyer { get; set; }
        [Column] public string Pricing_Scheme { get; set; }
        [Column] public string Item { get; set; }
        [Column] public string Material_Group { get; set; }
        [Column] public string Purchase_Group { get; set; }
        [Column] public string Cost_Element { get; set; }
        [Column] public string Vendor_NO { get; set; }
        [Column] public string Currency { get; set; }
        [Column] public string Original_WC { get; set; }
        [Column] public string Type { get; set; }
        [Column] public string User_Representative { get; set; }
        [Column] public string Applicant { get; set; }
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public string Contract_Person { get; set; }
        [Column] public string Contract_Tel { get; set; }
        [Column] public decimal? Total_Budget { get; set; }
        /// <summary>
        /// Proportion_of_FC_Definition is a nullable decimal, unlike the string FC_Definition of
        /// FC_List, so copying between them needs a conversion.
        /// </summary>
        [Column] public decimal? Proportion_of_FC_Definition { get; set; }
        [Column] public decimal? Actual_Budget { get; set; }
    }
}
