/*
 * Maps rows of dbo.View_NDTBacklogList for LINQ to SQL queries, with every column read as a string
 * by name. No member is a primary key, so SubmitChanges can't write these rows and they are not
 * tracked by identity.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): view View_NDTBacklogList.
    /// </summary>
    [Table(Name = "dbo.View_NDTBacklogList")]
    public partial class View_NDTBacklogList
    {
        [Column] public string ProjectId { get; set; }
        [Column] public string DetectionTypeId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string PipelineCode { get; set; }
        [Column] public string TrustBatchCode { get; set; }
        [Column] public string TrustBatchItemId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string WeldJointCode { get; set; }
    }
}
