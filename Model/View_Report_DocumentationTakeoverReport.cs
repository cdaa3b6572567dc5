/*
 * Maps rows of dbo.View_Report_DocumentationTakeoverReport by column name. Apart from the job
 * columns, each name joins a prefix BUILT_, Construction_, IFC_ or Vendor_ with a storage kind
 * such as Hard_Copy, PDF_in_DCTM or Native_in_X_Drive. No primary key is set, so the rows are
 * read-only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_DocumentationTakeoverReport (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_DocumentationTakeoverReport")]
    public partial class View_Report_DocumentationTakeoverReport
    {
        /// <summary>
        /// The two page counts are decimal?, so they can hold fractions and read as null when
        /// absent; Enumerable.Sum over decimal? skips nulls, so 3, null and 2 total 5.
        /// </summary>
        [Column] public decimal? BUILT_HC_A1_Pages { get; set; }
        [Column] public string BUILT_Hard_Copy { get; set; }
        [Column] public string BUILT_Native_in_DCTM { get; set; }
        [Column] public string BUILT_Native_in_X_Drive { get; set; }
        [Column] public string BUILT_PDF_in_DCTM { get; set; }
        [Column] public string BUILT_PDF_in_X_Drive { get; set; }
        [Column] public string Construction_Hard_Copy { get; set; }
        [Column] public string Construction_PDF_in_X_Drive { get; set; }
        [Column] public decimal? IFC_HC_A1_Pages { get; set; }
        [Column] public string IFC_Hard_Copy { get; set; }
        [Column] public string IFC_Native_in_X_Drive { get; set; }
        [Column] public string IFC_PDF_in_DCTM { get; set; }
        [Column] public string IFC_PDF_in_X_Drive { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string Vendor_Hard_Copy { get; set; }
        [Column] public string Vendor_Native_in_DCTM { get; set; }
        [Column] public string Vendor_Native_in_X_Drive { get; set; }
        [Column] public string Vendor_PDF_in_DCTM { get; set; }
        [Column] public string Vendor_PDF_in_X_Drive { get; set; }
    }
}
