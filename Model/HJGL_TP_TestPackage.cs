/*
 * Maps the test package rows of dbo.HJGL_TP_TestPackage, keyed by PTP_ID and scoped by ProjectId
 * and InstallationId. Four check items are bool?, while the other check items are free strings, so
 * the two kinds must be tested differently.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_TP_TestPackage")]
    public partial class HJGL_TP_TestPackage
    {
        /// <summary>
        /// The key is not database-generated, so it must be set before the insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string PTP_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string PTP_TestPackageNo { get; set; }
        /// <summary>
        /// Each of these bool? checks can be true, false, or null when nothing is stored.
        /// </summary>
        [Column] public bool? ComponentReinspection { get; set; }
        [Column] public bool? OpenValve { get; set; }
        [Column] public bool? PressureTest { get; set; }
        [Column] public bool? StainlessTestWater { get; set; }
        /// <summary>
        /// These check items are strings, so their accepted values are whatever text the writing
        /// code uses.
        /// </summary>
        [Column] public string ConstructionPlanAsk { get; set; }
        [Column] public string Cover { get; set; }
        [Column] public string HotConform { get; set; }
        [Column] public string InstallationCorrectness { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string InstallationSpecification { get; set; }
        [Column] public string IsolationOpening { get; set; }
        [Column] public string IsolationRemoval { get; set; }
        [Column] public string MarkClearly { get; set; }
        [Column] public string MeetRequirements { get; set; }
        [Column] public string NDTConform { get; set; }
        [Column] public string PTP_CleaningMedium { get; set; }
        [Column] public string PTP_OperationMedium { get; set; }
        [Column] public string PTP_PurgingMedium { get; set; }
        /// <summary>
        /// Test temperatures are strings, so they cannot be compared as numbers in a query.
        /// </summary>
        [Column] public string PTP_TestAmbientTemp { get; set; }
        [Column] public string PTP_TestMediumTemp { get; set; }
        [Column] public string PTP_TestPackageName { get; set; }
        [Column] public string PTP_TestService { get; set; }
        [Column] public string WaterSpecification { get; set; }
        [Column] public string WorkRecord { get; set; }
    }
}
