/*
 * Maps dbo.Base_Discipline, each discipline with its Chinese name and a remark.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_Discipline")]
    public partial class Base_Discipline
    {
        [Column(IsPrimaryKey = true)] public string DisciplineId { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string DisciplineCN { get; set; }
        [Column] public string Remark { get; set; }
    }
}
