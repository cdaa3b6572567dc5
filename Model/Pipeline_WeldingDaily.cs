/*
 * Maps each row of dbo.Pipeline_WeldingDaily to one record keyed by WeldingDailyId, the id
 * Pipeline_WeldJoint rows hold in their WeldingDailyId column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Pipeline_WeldingDaily.
    /// </summary>
    [Table(Name = "dbo.Pipeline_WeldingDaily")]
    public partial class Pipeline_WeldingDaily
    {
        [Column(IsPrimaryKey = true)] public string WeldingDailyId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark { get; set; }
        /// <summary>
        /// TableDate and WeldingDate are separate DateTime? columns, either of which may be null.
        /// </summary>
        [Column] public DateTime? TableDate { get; set; }
        [Column] public string Tabler { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WeldingDailyCode { get; set; }
        [Column] public DateTime? WeldingDate { get; set; }
    }
}
