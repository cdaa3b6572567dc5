/*
 * Maps dbo.HJGL_BS_WeldControl rows through LINQ to SQL, each tying an ExecStandardId and an
 * ISC_ID to joint type settings.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_WeldControl")]
    public partial class HJGL_BS_WeldControl
    {
        [Column(IsPrimaryKey = true)] public string WeldControlId { get; set; }
        [Column] public string ExecStandardId { get; set; }
        [Column] public string ISC_ID { get; set; }
        /// <summary>
        /// Three parallel groups follow, JotyId, JotyId_C and JotyId_D, each with its own rate and
        /// level; the rates and levels are strings, not numbers.
        /// </summary>
        [Column] public string JotyId { get; set; }
        [Column] public string Joty_Rate { get; set; }
        [Column] public string Joty_Level { get; set; }
        [Column] public string JotyId_C { get; set; }
        [Column] public string Joty_C_Rate { get; set; }
        [Column] public string Joty_C_Level { get; set; }
        [Column] public string JotyId_D { get; set; }
        [Column] public string Joty_D_Rate { get; set; }
        [Column] public string Joty_D_Level { get; set; }
    }
}
