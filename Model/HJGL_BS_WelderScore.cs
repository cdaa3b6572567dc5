/*
 * Maps dbo.HJGL_BS_WelderScore rows through LINQ to SQL, keyed by WelderScoreId and linked by
 * WED_ID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A welder's past work (焊工业绩).
    /// </summary>
    [Table(Name = "dbo.HJGL_BS_WelderScore")]
    public partial class HJGL_BS_WelderScore
    {
        [Column(IsPrimaryKey = true)] public string WelderScoreId { get; set; }
        [Column] public string WED_ID { get; set; }
        [Column] public string ProjectName { get; set; }
        [Column] public string UnitName { get; set; }
        /// <summary>
        /// TotalJot and QualifiedJot are int? and either may be null; a ratio such as 18 of 20 =
        /// 90% needs both set and TotalJot above zero.
        /// </summary>
        [Column] public int? TotalJot { get; set; }
        [Column] public int? QualifiedJot { get; set; }
        [Column] public string WeldRange { get; set; }
        [Column] public string Remark { get; set; }
    }
}
