/*
 * Maps the view dbo.HJGL_View_CH_RepairItemRecord for LINQ to SQL queries, keyed by
 * RepairItemRecordId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CH_RepairItemRecord")]
    public partial class HJGL_View_CH_RepairItemRecord
    {
        [Column(IsPrimaryKey = true)] public string RepairItemRecordId { get; set; }
        [Column] public string BatchId { get; set; }
        [Column] public string CheckPerson { get; set; }
        [Column] public string DefectNature { get; set; }
        /// <summary>
        /// ExtendedNum and FilmNum are text, so sorting compares characters and '10' comes before
        /// '9'.
        /// </summary>
        [Column] public string ExtendedNum { get; set; }
        [Column] public string FilmNum { get; set; }
        /// <summary>
        /// These ids are stored as strings, so a join to another table's key compares text and
        /// leaves out null values.
        /// </summary>
        [Column] public string ISO_ID { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string NDT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string TrustItemID { get; set; }
    }
}
