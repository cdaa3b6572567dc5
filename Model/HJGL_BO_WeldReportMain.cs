/*
 * Maps rows of dbo.HJGL_BO_WeldReportMain through LINQ to SQL, keyed by DReportID and holding
 * project and installation ids as strings.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Daily welding reports of the welding module.
    /// </summary>
    [Table(Name = "dbo.HJGL_BO_WeldReportMain")]
    public partial class HJGL_BO_WeldReportMain
    {
        [Column(IsPrimaryKey = true)] public string DReportID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string JOT_DailyReportNo { get; set; }
        /// <summary>
        /// Unlike CHT_TableDate, JOT_WeldDate is a non-nullable DateTime, so an unset instance
        /// holds DateTime.MinValue.
        /// </summary>
        [Column] public DateTime JOT_WeldDate { get; set; }
        [Column] public string BSU_ID { get; set; }
        [Column] public DateTime? CHT_TableDate { get; set; }
        [Column] public string CHT_Tabler { get; set; }
        [Column] public string JOT_Remark { get; set; }

    }
}
