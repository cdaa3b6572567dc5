using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Specs of a welding material type, with the most that one plan may take.
    /// </summary>
    [Table(Name = "dbo.Weld_Specifications")]
    public partial class Weld_Specifications
    {
        [Column(IsPrimaryKey = true)] public string SpecificationsId { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string Specifications { get; set; }
        [Column] public decimal? MaxUsingNum { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string CreateMan { get; set; }
        [Column] public string ModifyMan { get; set; }
    }
}
