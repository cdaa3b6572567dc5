/*
 * Maps the header rows of dbo.HJGL_HotProess. HJGL_HotProessItem rows carry the same HotProessId
 * as their link. Each header also holds project, installation, unit and check unit keys, plus the
 * HotProessTrustId it refers to.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_HotProess")]
    public partial class HJGL_HotProess
    {
        /// <summary>
        /// The string key is not database-generated, so it must be assigned on the object before
        /// the insert is submitted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string HotProessId { get; set; }
        [Column] public string HotProessNo { get; set; }
            [Column] public string ProjectId { get; set; }
        [Column] public string InstallationId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string CheckUnitId { get; set; }
        [Column] public string HotProessTrustId { get; set; }
        [Column] public string Tabler { get; set; }
        /// <summary>
        /// ProessDate is the only typed column besides the key. Every other value is a string, so
        /// rates and counts such as NDTRate and CheckNum are stored as text and must be parsed
        /// before any arithmetic.
        /// </summary>
        [Column] public DateTime? ProessDate { get; set; }
        [Column] public string ProessMethod { get; set; }
        [Column] public string ProessEquipment { get; set; }
        [Column] public string Standards { get; set; }
        [Column] public string NDTMethod { get; set; }
        [Column] public string NDTRate { get; set; }
        [Column] public string InspectionNum { get; set; }
        [Column] public string TestWeldNum { get; set; }
        [Column] public string CheckNum { get; set; }
        [Column] public string Sendee { get; set; }
        [Column] public string Remark { get; set; }
}
}
