/*
 * Maps each row of dbo.SESList to one object keyed by the SES string itself, so within one context
 * every row read with a given SES value resolves to the same tracked object.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// An SES of a CPT report with its computed days and amounts.
    /// </summary>
    [Table(Name = "dbo.SESList")]
    public partial class SESList
    {
        [Column(IsPrimaryKey = true)] public string SES { get; set; }
        [Column] public string CPT_No { get; set; }
        [Column] public string Requistioner { get; set; }
        [Column] public string Short_Description { get; set; }
        [Column] public DateTime? Start_Date { get; set; }
        [Column] public DateTime? End_Date { get; set; }
        /// <summary>
        /// Money values are decimal?, which keeps stored digits without the rounding a double would
        /// add; null means no value, not zero.
        /// </summary>
        [Column] public decimal? Budget { get; set; }
        [Column] public decimal? Quotation { get; set; }
        [Column] public decimal? Net_Value { get; set; }
        [Column] public decimal? Punishment { get; set; }
        [Column] public decimal? Tax_Value { get; set; }
        /// <summary>
        /// Deviation, By_Perc and Deduction are strings, so any percentage or amount in them must
        /// be parsed before use.
        /// </summary>
        [Column] public string Deviation { get; set; }
        [Column] public string By_Perc { get; set; }
        [Column] public string Deduction { get; set; }
        /// <summary>
        /// Con_Days, BoQ_Days and SES_Days are int?, so each may be null when not filled.
        /// </summary>
        [Column] public int? Con_Days { get; set; }
        [Column] public int? BoQ_Days { get; set; }
        [Column] public int? SES_Days { get; set; }
        [Column] public DateTime? Submit_Date { get; set; }
        [Column] public string UserId { get; set; }
    }
}
