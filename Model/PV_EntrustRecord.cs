/*
 * Maps dbo.PV_EntrustRecord rows for LINQ to SQL, one entrust for each key, with its code, number,
 * type and print state.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_EntrustRecord")]
    public partial class PV_EntrustRecord
    {
        [Column(IsPrimaryKey = true)] public string Id { get; set; }
        [Column] public string CreateId { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string EntrustCode { get; set; }
        [Column] public DateTime? EntrustData { get; set; }
        /// <summary>
        /// EntrustNo is numeric while EntrustCode is text, so the two are stored separately.
        /// </summary>
        [Column] public int? EntrustNo { get; set; }
        [Column] public int? EntrustType { get; set; }
        [Column] public string GrooveType { get; set; }
        /// <summary>
        /// This is int? rather than bool, so queries test a number, and null, 0 and any other value
        /// are all distinct.
        /// </summary>
        [Column] public int? IsPrint { get; set; }
        [Column] public string NdtId { get; set; }
        [Column] public string PrinterId { get; set; }
        [Column] public DateTime? PrintTime { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string TestStandardId { get; set; }
        [Column] public string WmeId { get; set; }
    }
}
