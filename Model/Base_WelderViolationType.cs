using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welder violation types; Flag 1 general, 2 serious, 3 zero tolerance.
    /// </summary>
    [Table(Name = "dbo.Base_WelderViolationType")]
    public partial class Base_WelderViolationType
    {
        [Column(IsPrimaryKey = true)] public string WelderViolationTypeId { get; set; }
        [Column] public string WelderViolationType { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public string Remark { get; set; }
    }
}
