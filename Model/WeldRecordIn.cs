/*
 * Maps the table dbo.WeldRecordIn, keyed by WeldRecordInId, so LINQ to SQL can insert, update and
 * delete rows and tracks one object per id. Every other column is nullable text except
 * WeldingDate, which is DateTime?.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding records of welders taken in from Excel (WeldRecordIn).
    /// </summary>
    [Table(Name = "dbo.WeldRecordIn")]
    public partial class WeldRecordIn
    {
        [Column(IsPrimaryKey = true)] public string WeldRecordInId { get; set; }
        [Column] public string WelderId { get; set; }
        [Column] public string WeldMothed { get; set; }
        [Column] public string QualifiedProjectCode { get; set; }
        [Column] public DateTime? WeldingDate { get; set; }
        [Column] public string ProjectCode { get; set; }
        [Column] public string WeldJoint { get; set; }
    }
}
