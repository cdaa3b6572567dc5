/*
 * Maps dbo.PV_HardProessItem rows for LINQ to SQL, one hard-test line that carries the ids of its
 * trust, its result and the related hot trust and item.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_HardProessItem")]
    public partial class PV_HardProessItem
    {
        [Column(IsPrimaryKey = true)] public string HardProessItemId { get; set; }
        /// <summary>
        /// It is paired with PV_CH_HardProessResult, which stores a HardProessItemId in turn. Each
        /// side holds the other's id as a plain string.
        /// </summary>
        [Column] public string HardProessResultId { get; set; }
        [Column] public string HardProessTrustId { get; set; }
        [Column] public string HotId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string HotProessTrustItemId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public DateTime? TrustDate { get; set; }
        [Column] public string WeldingCode { get; set; }
    }
}
