/*
 * Maps dbo.PV_CH_HotProessResult rows for LINQ to SQL, recording the completion date, the outcome
 * and whether a hard test is needed for a hot trust item.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_HotProessResult")]
    public partial class PV_CH_HotProessResult
    {
        [Column(IsPrimaryKey = true)] public string HotProessResultId { get; set; }
        [Column] public DateTime? CompleteDate { get; set; }
        [Column] public string HardProessTrustId { get; set; }
        [Column] public string HotId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string HotProessTrustItemId { get; set; }
        [Column] public bool? IsNeedHardTest { get; set; }
        /// <summary>
        /// This is bool? here but int? in PV_CH_HardProessResult, so code that handles both results
        /// needs a conversion.
        /// </summary>
        [Column] public bool? IsOK { get; set; }
        [Column] public string ProessTypes { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public DateTime? ResultDate { get; set; }
    }
}
