/*
 * Maps dbo.HJGL_CH_HardTestReport rows through LINQ to SQL, keyed by HardTestReportId;
 * HJGL_CH_HardTestReportItem and HJGL_CH_HardTestResult both carry a column of that name.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_CH_HardTestReport")]
    public partial class HJGL_CH_HardTestReport
    {
        [Column(IsPrimaryKey = true)] public string HardTestReportId { get; set; }
        /// <summary>
        /// ISO_ID, EquipmentId, TrustUnitId and STE_ID hold string ids; EquipmentId and STE_ID
        /// share names and type with the keys of HJGL_BS_Equipment and HJGL_BS_Steel.
        /// </summary>
        [Column] public string ISO_ID { get; set; }
        [Column] public string EquipmentId { get; set; }
            [Column] public string ProjectId { get; set; }
        [Column] public string HotHardCode { get; set; }
        [Column] public string HardTestReportCode { get; set; }
        [Column] public string ReportName { get; set; }
        [Column] public string TrustName { get; set; }
        [Column] public string TrustUnitId { get; set; }
        [Column] public string STE_ID { get; set; }
        [Column] public DateTime? TestDate { get; set; }
        [Column] public string TestStandard { get; set; }
        [Column] public string InstrumentType { get; set; }
        [Column] public string ContractUnit { get; set; }
        [Column] public string TestMethod { get; set; }
        [Column] public string FileType { get; set; }
        [Column] public string HotProessState { get; set; }
        /// <summary>
        /// TestCount is an int?, while TestRate is a string, so the rate is kept as text.
        /// </summary>
        [Column] public int? TestCount { get; set; }
        [Column] public string TestRate { get; set; }
        [Column] public string ExecStandard { get; set; }
        [Column] public string MaterialStandard { get; set; }
        [Column] public string SurfaceAppearance { get; set; }
        /// <summary>
        /// Each print flag comes with its own date: IsPrintTrust with PrintTrustDate and
        /// IsPrintReport with PrintReportDate; all four are nullable and set independently.
        /// </summary>
        [Column] public bool? IsPrintTrust { get; set; }
        [Column] public DateTime? PrintTrustDate { get; set; }
        [Column] public bool? IsPrintReport { get; set; }
        [Column] public DateTime? PrintReportDate { get; set; }
}
}
