/*
 * Maps dbo.Base_Material, keyed by MaterialId. A weld joint's Material1Id is resolved to
 * MaterialCode from here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Base_Material.
    /// </summary>
    [Table(Name = "dbo.Base_Material")]
    public partial class Base_Material
    {
        [Column(IsPrimaryKey = true)] public string MaterialId { get; set; }
        [Column] public string MaterialCode { get; set; }
        [Column] public string MaterialType { get; set; }
    }
}
