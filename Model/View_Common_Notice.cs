/*
 * Maps a view of notices keyed by NoticeId. Several raw columns come paired with a text column
 * from the view, such as IsRelease with IsReleaseName and State with StateName.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Notices with the names of the compiler, the state and the release flag.
    /// </summary>
    [Table(Name = "dbo.View_Common_Notice")]
    public partial class View_Common_Notice
    {
        [Column(IsPrimaryKey = true)] public string NoticeId { get; set; }
        [Column] public string NoticeCode { get; set; }
        [Column] public string NoticeTitle { get; set; }
        [Column] public string MainContent { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string ClearUpMan { get; set; }
        [Column] public string ClearUpManName { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string SystemId { get; set; }
        /// <summary>
        /// AccessProjectId and AccessSystemId are mapped as plain strings, not links, so matching
        /// them to projects or systems happens in the querying code.
        /// </summary>
        [Column] public string AccessProjectId { get; set; }
        [Column] public string AccessProjectText { get; set; }
        [Column] public string AccessSystemId { get; set; }
        [Column] public string AccessSystemText { get; set; }
        /// <summary>
        /// IsRelease is nullable, so a filter on == true leaves out both unreleased notices and
        /// notices where the value is unset.
        /// </summary>
        [Column] public bool? IsRelease { get; set; }
        [Column] public string IsReleaseName { get; set; }
        [Column] public string State { get; set; }
        [Column] public string StateName { get; set; }
        [Column] public string Flag { get; set; }
    }
}
