/*
 * Maps dbo.PV_CH_HotProessTrust rows for LINQ to SQL. Its HotProessTrustId key is repeated as a
 * plain string in the item, result and hard-test tables.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_HotProessTrust")]
    public partial class PV_CH_HotProessTrust
    {
        [Column(IsPrimaryKey = true)] public string HotProessTrustId { get; set; }
        [Column] public string ConstructionNo { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        [Column] public string HotProessTrustCode { get; set; }
        /// <summary>
        /// This is bool? here but int? in PV_EntrustRecord.
        /// </summary>
        [Column] public bool? IsPrint { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ProjectName { get; set; }
        [Column] public string TrstManId { get; set; }
        [Column] public string TrustUnitId { get; set; }
    }
}
