/*
 * Maps two upload tables of the same shape, a guide manual and a document template, each keyed by
 * its own string id with uploader, nullable upload date and AttachUrl. The two share no base type,
 * so code handling both must treat them separately.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// An uploaded guide manual (SupportDocument/GuideManual).
    /// </summary>
    [Table(Name = "dbo.SupportDocument_GuideManual")]
    public partial class SupportDocument_GuideManual
    {
        [Column(IsPrimaryKey = true)] public string GuideManualId { get; set; }
        [Column] public string GuideManual { get; set; }
        [Column] public string UploadBy { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string AttachUrl { get; set; }
    }

    /// <summary>
    /// An uploaded document template (SupportDocument/Template).
    /// </summary>
    [Table(Name = "dbo.SupportDocument_Template")]
    public partial class SupportDocument_Template
    {
        /// <summary>
        /// This TemplateId is a separate key from StandardTemplate.TemplateId, and the shared name
        /// does not relate their rows.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string TemplateId { get; set; }
        [Column] public string Template { get; set; }
        [Column] public string UploadBy { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
