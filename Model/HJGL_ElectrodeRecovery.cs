/*
 * Maps the header rows of dbo.HJGL_ElectrodeRecovery, which carry compile and audit fields. Items
 * in HJGL_ElectrodeRecoveryItem refer to a header through ElectrodeRecoveryId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Electrode issue and recovery records.
    /// </summary>
    [Table(Name = "dbo.HJGL_ElectrodeRecovery")]
    public partial class HJGL_ElectrodeRecovery
    {
        [Column(IsPrimaryKey = true)] public string ElectrodeRecoveryId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string ElectrodeRecoveryCode { get; set; }
        [Column] public DateTime? ElectrodeRecoveryDate { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        /// <summary>
        /// AuditMan and AuditDate are separate nullable columns, so a record can exist with both
        /// left null.
        /// </summary>
        [Column] public string AuditMan { get; set; }
        [Column] public DateTime? AuditDate { get; set; }
    }
}
