/*
 * Maps the component list of dbo.HJGL_Match_Material. Receipt rows and pipe need rows refer to a
 * component through its MaterialId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Pipe components (管道组成件) of a project.
    /// </summary>
    [Table(Name = "dbo.HJGL_Match_Material")]
    public partial class HJGL_Match_Material
    {
        [Column(IsPrimaryKey = true)] public string MaterialId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Code { get; set; }
        [Column] public string Name { get; set; }
        [Column] public string Standard { get; set; }
        [Column] public string SteelName { get; set; }
        /// <summary>
        /// The property name is used as the column name, so the upper-case UNIT must stay exactly
        /// as written.
        /// </summary>
        [Column] public string UNIT { get; set; }
    }
}
