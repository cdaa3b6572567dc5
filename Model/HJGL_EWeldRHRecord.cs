/*
 * Maps the header rows of dbo.HJGL_EWeldRHRecord for LINQ to SQL. Readings in
 * HJGL_EWeldRHRecordItem point back to a header by holding the same EWeldRHRecordId string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Temperature and humidity records of the weld material store.
    /// </summary>
    [Table(Name = "dbo.HJGL_EWeldRHRecord")]
    public partial class HJGL_EWeldRHRecord
    {
        /// <summary>
        /// The key is not database-generated, so it must be set on the object before the insert is
        /// submitted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string EWeldRHRecordId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string EWeldRHRecordCode { get; set; }
        [Column] public DateTime? EWeldRHRecordDate { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
    }
}
