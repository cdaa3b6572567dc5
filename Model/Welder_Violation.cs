/*
 * LINQ to SQL entity for dbo.Welder_Violation, with one property per column and WelderViolationId
 * as the string primary key. ViolationDate is nullable, so a row may have no date.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Violations recorded against a welder.
    /// </summary>
    [Table(Name = "dbo.Welder_Violation")]
    public partial class Welder_Violation
    {
        [Column(IsPrimaryKey = true)] public string WelderViolationId { get; set; }
        /// <summary>
        /// The welder is held as a plain string key; no association to Welder_Welder is mapped
        /// here.
        /// </summary>
        [Column] public string WelderId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public DateTime? ViolationDate { get; set; }
        [Column] public string WelderViolationTypeId { get; set; }
        [Column] public string Results { get; set; }
        [Column] public string SpecialNote { get; set; }
        [Column] public string Project { get; set; }
        [Column] public string RecordMan { get; set; }
    }
}
