/*
 * Maps dbo.Common_LawRegulation for LINQ to SQL: one law or regulation per row, with its number,
 * grade, four nullable dates, notes and attachment path.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Laws and regulations (Type: the kind of list; IsModel: 1 built in, 2 checked, 0 not checked).
    /// </summary>
    [Table(Name = "dbo.Common_LawRegulation")]
    public partial class Common_LawRegulation
    {
        [Column(IsPrimaryKey = true)] public string LawRegulationId { get; set; }
        /// <summary>
        /// The code is a nullable int, unlike the string key.
        /// </summary>
        [Column] public int? LawRegulationCode { get; set; }
        [Column] public string LawRegulationName { get; set; }
        [Column] public string LawRegulationGrade { get; set; }
        [Column] public DateTime? ApproveDate { get; set; }
        [Column] public DateTime? AffectiveDate { get; set; }
        [Column] public DateTime? RevisionDate { get; set; }
        [Column] public DateTime? ImplementationDate { get; set; }
        [Column] public string AttentionItem { get; set; }
        [Column] public string Type { get; set; }
        /// <summary>
        /// IsModel holds its code as a string, so comparisons use "1", "2" or "0", not numbers.
        /// </summary>
        [Column] public string IsModel { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
