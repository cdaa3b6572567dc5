/*
 * Maps each row of dbo.HJGL_EMaterialRegistItem to one object for LINQ to SQL, and each property
 * reads and writes the column of the same name. A row reaches its register only through the
 * EMaterialRegistId value, because no association is declared here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rows of a weld material issue register.
    /// </summary>
    [Table(Name = "dbo.HJGL_EMaterialRegistItem")]
    public partial class HJGL_EMaterialRegistItem
    {
        [Column(IsPrimaryKey = true)] public string EMaterialRegistItemId { get; set; }
        [Column] public string EMaterialRegistId { get; set; }
        [Column] public string SpecificationsModel { get; set; }
        [Column] public string UnitName { get; set; }
        /// <summary>
        /// MaterialCount is an int?, so it holds whole quantities only, and null means no count is
        /// stored rather than zero.
        /// </summary>
        [Column] public int? MaterialCount { get; set; }
        [Column] public string ItemCode { get; set; }
        [Column] public string Testrecords { get; set; }
        [Column] public string Models { get; set; }
        [Column] public string WMT_ID { get; set; }
    }
}
