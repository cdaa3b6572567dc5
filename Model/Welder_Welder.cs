/*
 * LINQ to SQL entity for dbo.Welder_Welder, with one property per column and WelderId as the
 * string primary key. The class is partial, so other parts can add members without touching the
 * mapping.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welders of the welding-process module (WelderManageEdit, WelderPrint, SeeQRImage, mainFullViews).
    /// </summary>
    [Table(Name = "dbo.Welder_Welder")]
    public partial class Welder_Welder
    {
        [Column(IsPrimaryKey = true)] public string WelderId { get; set; }
        [Column] public string WelderCode { get; set; }
        [Column] public string WelderName { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string ProjectTypeId { get; set; }
        [Column] public string Sex { get; set; }
        [Column] public DateTime? Birthday { get; set; }
        [Column] public string IdentityCard { get; set; }
        [Column] public string CertificateNum { get; set; }
        /// <summary>
        /// Nullable, so a welder without a recorded expiry reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [Column] public DateTime? CertificateValidity { get; set; }
        [Column] public string WelderLevel { get; set; }
        /// <summary>
        /// Nullable flag: null is a third state beside true and false, and callers must handle it.
        /// </summary>
        [Column] public bool? IsOnDuty { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string PhotoUrl { get; set; }
        [Column] public string QRCodeAttachUrl { get; set; }
    }
}
