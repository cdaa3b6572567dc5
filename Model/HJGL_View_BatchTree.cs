/*
 * Maps the rows of dbo.HJGL_View_BatchTree, which hold a batch code and NDT together with a
 * pipeline's ISO_ID and number.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_BatchTree")]
    public partial class HJGL_View_BatchTree
    {
        /// <summary>
        /// BatchId is marked as the key, so within one DataContext, rows with the same BatchId come
        /// back as one tracked object.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string BatchId { get; set; }
        [Column] public string BatchCode { get; set; }
        [Column] public string NDT { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public DateTime? ReportFeedback { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string Iso_IsoNo { get; set; }
    }
}
