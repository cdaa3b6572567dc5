/*
 * Maps the header rows of dbo.HJGL_ElectrodeBake. The baking rows in HJGL_ElectrodeBakeItem carry
 * the same ElectrodeID as their link to a header.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Electrode baking records (EType 2: of the weld material store).
    /// </summary>
    [Table(Name = "dbo.HJGL_ElectrodeBake")]
    public partial class HJGL_ElectrodeBake
    {
        [Column(IsPrimaryKey = true)] public string ElectrodeID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string ElectrodeCode { get; set; }
        [Column] public DateTime? ElectrodeDate { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        /// <summary>
        /// EType is held as a string, so type codes such as the 2 in the class summary are compared
        /// as text and not as numbers.
        /// </summary>
        [Column] public string EType { get; set; }
    }
}
