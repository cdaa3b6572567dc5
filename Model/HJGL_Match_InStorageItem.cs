/*
 * Maps each receipt row, which names one component by MaterialId together with its quantity.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rows of a material receipt.
    /// </summary>
    [Table(Name = "dbo.HJGL_Match_InStorageItem")]
    public partial class HJGL_Match_InStorageItem
    {
        [Column(IsPrimaryKey = true)] public string InStorageItemId { get; set; }
        [Column] public string InStorageId { get; set; }
        [Column] public string MaterialId { get; set; }
        /// <summary>
        /// A decimal, so fractional quantities are kept, and null means no quantity is stored.
        /// </summary>
        [Column] public decimal? InCount { get; set; }
    }
}
