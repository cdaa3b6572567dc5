/*
 * Maps the view dbo.HJGL_View_CheckResult for LINQ to SQL queries, with one object per
 * CH_TrustItemID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CheckResult")]
    public partial class HJGL_View_CheckResult
    {
        /// <summary>
        /// With object tracking on, view rows that repeat this key all come back as the first
        /// object read.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string CH_TrustItemID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ISC_ID { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public string SER_ID { get; set; }
        [Column] public string JOTY_Group { get; set; }
        [Column] public string States { get; set; }
        [Column] public string SysType { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string BatchId { get; set; }
        /// <summary>
        /// Nullable decimal; comparing it with a number leaves out rows where it is null.
        /// </summary>
        [Column] public decimal? JOT_Dia { get; set; }
    }
}
