using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welder violation types; Flag sorts them into kinds (WelderViolationEdit).
    /// </summary>
    [Table(Name = "dbo.WelderViolationType")]
    public partial class WelderViolationType
    {
        [Column(IsPrimaryKey = true)] public string WelderViolationTypeId { get; set; }
        [Column] public string WelderViolationTypeCode { get; set; }
        [Column] public string WelderViolationTypeName { get; set; }
        [Column] public string Flag { get; set; }
    }
}
