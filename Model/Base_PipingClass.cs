/*
 * Maps dbo.Base_PipingClass, keyed by PipingClassId. Each row holds a code, name, PNO and remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Piping classes.
    /// </summary>
    [Table(Name = "dbo.Base_PipingClass")]
    public partial class Base_PipingClass
    {
        [Column(IsPrimaryKey = true)] public string PipingClassId { get; set; }
        [Column] public string PipingClassCode { get; set; }
        [Column] public string PipingClassName { get; set; }
        [Column] public string PNO { get; set; }
        [Column] public string Remark { get; set; }
    }
}
