/*
 * Maps a row of dbo.HJGL_BO_PreWeldReportMain: one joint (JOT_ID, ISO_ID, ProjectId) with a set of
 * JOT_ columns, the audit date and person, and an attachment URL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_PreWeldReportMain")]
    public partial class HJGL_BO_PreWeldReportMain
    {
        /// <summary>
        /// PreWeldReportId is a string key that the caller sets before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string PreWeldReportId { get; set; }
        [Column] public DateTime? AuditDate { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string AuditMan { get; set; }
        [Column] public string ISO_ID { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string JOT_CellWelderID { get; set; }
        /// <summary>
        /// JOT_Dia and JOT_Sch are nullable decimals while JOT_Size is a string, so JOT_Size
        /// compares as text and the other two compare as numbers.
        /// </summary>
        [Column] public decimal? JOT_Dia { get; set; }
        [Column] public string JOT_FloorWelderID { get; set; }
        [Column] public string JOT_JointAttribute { get; set; }
        [Column] public string JOT_Location { get; set; }
        [Column] public decimal? JOT_Sch { get; set; }
        [Column] public DateTime? JOT_WeldDate { get; set; }
        [Column] public string JOT_WeldMat { get; set; }
        [Column] public string JOT_WeldSilk { get; set; }
        [Column] public string WLO_CodeID { get; set; }
        [Column] public string WME_ID { get; set; }
        [Column] public string JOT_Size { get; set; }
        [Column] public string JOT_Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public string WelderHardMan { get; set; }
    }
}
