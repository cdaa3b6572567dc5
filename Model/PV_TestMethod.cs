/*
 * Maps each row of dbo.PV_TestMethod to one object through LINQ to SQL attributes, and each column
 * takes its property's name because no Name is given.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_TestMethod")]
    public partial class PV_TestMethod
    {
        /// <summary>
        /// Identity key. The context matches updates and deletes on this value alone, so it must be
        /// set before an insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string Ndt_Id { get; set; }
        [Column] public string Ndt_Level { get; set; }
        [Column] public string Ndt_NdtCode { get; set; }
        [Column] public string Ndt_NdtName { get; set; }
        [Column] public string Ndt_NdtrId { get; set; }
        [Column] public int? Ndt_NdtrRate { get; set; }
        [Column] public string Ndt_ProjectSoft { get; set; }
        [Column] public string Ndt_Remarks { get; set; }
        [Column] public string Ndt_TestStandardCode { get; set; }
        [Column] public string Ndt_TestStandardId { get; set; }
    }
}
