/*
 * Maps dbo.PV_CH_AgainHotInfo rows for LINQ to SQL, joining a WeldingId to a nullable repair
 * count, a trust type and a hot-process flag.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_AgainHotInfo")]
    public partial class PV_CH_AgainHotInfo
    {
        [Column(IsPrimaryKey = true)] public string AgainId { get; set; }
        [Column] public bool? IsHotProessTrust { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public int? RepairNum { get; set; }
        [Column] public int? TrustType { get; set; }
        [Column] public string WeldingId { get; set; }
    }
}
