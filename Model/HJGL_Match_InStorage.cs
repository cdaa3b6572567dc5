/*
 * Maps the receipt headers of dbo.HJGL_Match_InStorage. Rows of HJGL_Match_InStorageItem carry the
 * matching InStorageId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Material receipts (进料单).
    /// </summary>
    [Table(Name = "dbo.HJGL_Match_InStorage")]
    public partial class HJGL_Match_InStorage
    {
        [Column(IsPrimaryKey = true)] public string InStorageId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string InStorageCode { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public DateTime? InTime { get; set; }
        [Column] public string CompileMan { get; set; }
        /// <summary>
        /// State is free text, and nothing in this class limits the values it can take.
        /// </summary>
        [Column] public string State { get; set; }
    }
}
