/*
 * Adds properties to three partial classes. FC_SESRelatedData and EMC_Punishment gain mapped
 * columns, which LINQ to SQL reads and writes with the rest of their tables. View_EMC_Punishment
 * gains plain properties with no Column attribute, so LINQ to SQL neither loads nor saves them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contract's evaluation fields (ContractorEvaluationEdit).
    /// </summary>
    public partial class FC_SESRelatedData
    {
        [Column] public string Enumeration { get; set; }
        [Column] public decimal? Forecasted { get; set; }
        [Column] public int? InquiryNum { get; set; }
        [Column] public int? NCRReviewNum { get; set; }
        [Column] public int? OthersNum { get; set; }
        [Column] public string PriceEvaluation1 { get; set; }
        [Column] public string PriceEvaluation2 { get; set; }
        [Column] public string PriceLevel { get; set; }
        [Column] public string Proposed { get; set; }
        [Column] public string ReviewOfFC { get; set; }
        [Column] public string SafetyBonus { get; set; }
        [Column] public string TechnicalBonus { get; set; }
        /// <summary>
        /// These colour counts are strings, unlike the int? counts above, so any sum or comparison
        /// on them needs parsing first.
        /// </summary>
        [Column] public string RectificationTimes { get; set; }
        [Column] public string GreenTimes { get; set; }
        [Column] public string YellowGreenTimes { get; set; }
        [Column] public string YellowTimes { get; set; }
        [Column] public string RedYellowTimes { get; set; }
        [Column] public string RedTimes { get; set; }
    }

    /// <summary>
    /// Whether a punishment has been taken into a user's / a department's evaluation.
    /// </summary>
    public partial class EMC_Punishment
    {
        /// <summary>
        /// Each bool? flag pairs with a DateTime? column of the same stem, and either may be null.
        /// </summary>
        [Column] public bool? IsUserEvaluated { get; set; }
        [Column] public DateTime? IsUserEvaluatedTime { get; set; }
        [Column] public bool? IsDepEvaluated { get; set; }
        [Column] public DateTime? IsDepEvaluatedTime { get; set; }
    }

    /// <summary>
    /// Columns the performance report's export writes; not in the view (left empty).
    /// </summary>
    public partial class View_EMC_Punishment
    {
        /// <summary>
        /// With no Column attribute these are not filled by a query, so code must set them before
        /// the export reads them.
        /// </summary>
        public string BYCRU { get; set; }
        public string ContractorCN { get; set; }
        public string ContractorEn { get; set; }
        public string ContractorShortName { get; set; }
        public string DisciplineCN { get; set; }
        public string DisciplineEn { get; set; }
        public string Violation_Inspector_Name { get; set; }
    }
}
