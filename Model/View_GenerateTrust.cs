/*
 * Maps rows of dbo.View_GenerateTrust for LINQ to SQL queries by column name. No member is marked
 * IsPrimaryKey, so rows have no identity and can be read but not written back through
 * SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_GenerateTrust.
    /// </summary>
    [Table(Name = "dbo.View_GenerateTrust")]
    public partial class View_GenerateTrust
    {
        [Column] public string ProjectId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public bool? IsCheckRepair { get; set; }
        [Column] public string PointState { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WorkAreaId { get; set; }
    }
}
