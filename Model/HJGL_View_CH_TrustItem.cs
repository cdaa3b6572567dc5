/*
 * Maps the view dbo.HJGL_View_CH_TrustItem for LINQ to SQL queries.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CH_TrustItem")]
    public partial class HJGL_View_CH_TrustItem
    {
        [Column(IsPrimaryKey = true)] public string CH_TrustItemID { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// Not a key, so many rows may hold the same CH_TrustID.
        /// </summary>
        [Column] public string CH_TrustID { get; set; }
    }
}
