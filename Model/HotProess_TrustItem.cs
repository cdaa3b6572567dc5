/*
 * Maps the table dbo.HotProess_TrustItem, with each item's key and its WeldJointId, for LINQ to
 * SQL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table HotProess_TrustItem.
    /// </summary>
    [Table(Name = "dbo.HotProess_TrustItem")]
    public partial class HotProess_TrustItem
    {
        [Column(IsPrimaryKey = true)] public string HotProessTrustItemId { get; set; }
        /// <summary>
        /// Not a key, so one joint id may recur.
        /// </summary>
        [Column] public string WeldJointId { get; set; }
    }
}
