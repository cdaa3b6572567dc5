/*
 * Maps the table dbo.HJGL_WeldingProcedure_JointImageItem for LINQ to SQL.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_JointImageItem")]
    public partial class HJGL_WeldingProcedure_JointImageItem
    {
        [Column(IsPrimaryKey = true)] public string JointImageItemId { get; set; }
        /// <summary>
        /// Same name and type as the JointImage key, so many items can hold one JointImageId.
        /// </summary>
        [Column] public string JointImageId { get; set; }
        [Column] public string Code { get; set; }
        [Column] public string WME_ID { get; set; }
        /// <summary>
        /// Current, voltage and speed are stored as text.
        /// </summary>
        [Column] public string WeldCurrent { get; set; }
        [Column] public string WeldVoltage { get; set; }
        [Column] public string WeldSpeed { get; set; }
    }
}
