using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Stock of each component, raised by receipts.
    /// </summary>
    [Table(Name = "dbo.HJGL_Match_Storage")]
    public partial class HJGL_Match_Storage
    {
        [Column(IsPrimaryKey = true)] public string StorageId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string MaterialId { get; set; }
        [Column] public decimal? InCount { get; set; }
    }
}
