/*
 * Maps dbo.Base_WeldingLocation, just a string key and a code, for LINQ to SQL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Base_WeldingLocation.
    /// </summary>
    [Table(Name = "dbo.Base_WeldingLocation")]
    public partial class Base_WeldingLocation
    {
        /// <summary>
        /// Assigned by the caller; nothing here generates it.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldingLocationId { get; set; }
        [Column] public string WeldingLocationCode { get; set; }
    }
}
