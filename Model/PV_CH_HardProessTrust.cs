/*
 * Maps dbo.PV_CH_HardProessTrust rows for LINQ to SQL, one trust header for each
 * HardProessTrustId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_CH_HardProessTrust")]
    public partial class PV_CH_HardProessTrust
    {
        [Column(IsPrimaryKey = true)] public string HardProessTrustId { get; set; }
        [Column] public string ConstructionNo { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        /// <summary>
        /// It is kept apart from CreateDate, and the two nullable dates are set independently.
        /// </summary>
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string HardProessTrustCode { get; set; }
        [Column] public bool? IsPrint { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ProjectName { get; set; }
        [Column] public string TrstManId { get; set; }
        /// <summary>
        /// This is text here, while the TrustType columns of PV_CH_AgainHotInfo and
        /// PV_CH_HotProessTrustItem are int?.
        /// </summary>
        [Column] public string TrustType { get; set; }
        [Column] public string TrustUnitId { get; set; }
    }
}
