/*
 * Maps dbo.StandardTemplate rows keyed by TemplateId, each carrying a TemplateTypeId, code, name,
 * uploader, nullable upload date, remark and AttachUrl string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A standard template file of a template type (Base_TemplateType).
    /// </summary>
    [Table(Name = "dbo.StandardTemplate")]
    public partial class StandardTemplate
    {
        /// <summary>
        /// TemplateId must be unique per row, since LINQ to SQL tracks and updates these entities
        /// by it.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string TemplateId { get; set; }
        [Column] public string TemplateTypeId { get; set; }
        [Column] public string TemplateCode { get; set; }
        [Column] public string TemplateName { get; set; }
        [Column] public string UploadMan { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
