/*
 * Maps dbo.HJGL_EMaterialRegist rows through LINQ to SQL, keyed by EMaterialRegistId and tied to a
 * project by ProjectId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Weld material issue registers (焊材发放情况记录).
    /// </summary>
    [Table(Name = "dbo.HJGL_EMaterialRegist")]
    public partial class HJGL_EMaterialRegist
    {
        [Column(IsPrimaryKey = true)] public string EMaterialRegistId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitName { get; set; }
        [Column] public string EMaterialRegistCode { get; set; }
        /// <summary>
        /// EMaterialRegistDate and CompileDate are separate nullable dates, each null until
        /// written.
        /// </summary>
        [Column] public DateTime? EMaterialRegistDate { get; set; }
        [Column] public string DeliveryMan { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
    }
}
