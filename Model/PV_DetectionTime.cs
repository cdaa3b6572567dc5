/*
 * Maps dbo.PV_DetectionTime rows for LINQ to SQL. Even DetectionTime is stored as text, so the
 * mapping does no date parsing.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_DetectionTime")]
    public partial class PV_DetectionTime
    {
        [Column(IsPrimaryKey = true)] public string Id { get; set; }
        [Column] public string DetectionTime { get; set; }
        [Column] public string ProjectSoft { get; set; }
        [Column] public string Remark { get; set; }
    }
}
