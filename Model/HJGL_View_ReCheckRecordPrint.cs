/*
 * Maps the view dbo.HJGL_View_ReCheckRecordPrint for LINQ to SQL, with one row per CH_TrustID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_ReCheckRecordPrint")]
    public partial class HJGL_View_ReCheckRecordPrint
    {
        [Column(IsPrimaryKey = true)] public string CH_TrustID { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// Null when no print date is stored.
        /// </summary>
        [Column] public DateTime? ReRecord_PrintDate { get; set; }
    }
}
