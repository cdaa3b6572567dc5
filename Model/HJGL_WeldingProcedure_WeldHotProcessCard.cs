/*
 * Maps the table dbo.HJGL_WeldingProcedure_WeldHotProcessCard for LINQ to SQL, with one card per
 * WeldHpcId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_WeldHotProcessCard")]
    public partial class HJGL_WeldingProcedure_WeldHotProcessCard
    {
        /// <summary>
        /// Only WeldHpcId is the key; HpcId below is an ordinary column and may repeat across
        /// cards.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldHpcId { get; set; }
        /// <summary>
        /// Every column in this class is a string, so numeric-looking settings are saved as typed
        /// text; ordering '80' and '100' puts '100' first.
        /// </summary>
        [Column] public string Buchangdx { get; set; }
        [Column] public string Bwcailao { get; set; }
        [Column] public string Bwdianshu { get; set; }
        [Column] public string Bwkuandu { get; set; }
        [Column] public string Bwshijian { get; set; }
        [Column] public string Bwwendu { get; set; }
        [Column] public string BzPerson { get; set; }
        [Column] public string Cewendianshc { get; set; }
        [Column] public string Cewenyq { get; set; }
        [Column] public string Ewailq { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public string Guandaocz { get; set; }
        [Column] public string Guandaogg { get; set; }
        [Column] public string Hanhouchl { get; set; }
        /// <summary>
        /// HpcCode is text, and this mapping does not make it unique.
        /// </summary>
        [Column] public string HpcCode { get; set; }
        [Column] public string HpcId { get; set; }
        [Column] public string Jiaredaigd { get; set; }
        [Column] public string Jiareqixh { get; set; }
        [Column] public string Jiaresd { get; set; }
        [Column] public string Jietouxs { get; set; }
        [Column] public string Kzxtxh { get; set; }
        [Column] public string Lenquesd { get; set; }
        [Column] public string Lilunhanhou { get; set; }
        /// <summary>
        /// ProjectId and UnitId are not keys, so one project or unit can hold many cards.
        /// </summary>
        [Column] public string ProjectId { get; set; }
        [Column] public string Qishuyq { get; set; }
        [Column] public string Shejiwj { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string Yijuhanpin { get; set; }
    }
}
