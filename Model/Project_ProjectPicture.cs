/*
 * Maps each row of dbo.Project_ProjectPicture to one picture record keyed by ProjectPictureId;
 * unlike most mappings here, it has no ProjectId column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Project pictures.
    /// </summary>
    [Table(Name = "dbo.Project_ProjectPicture")]
    public partial class Project_ProjectPicture
    {
        [Column(IsPrimaryKey = true)] public string ProjectPictureId { get; set; }
        [Column] public string ProjectPictureCode { get; set; }
        [Column] public string ProjectPictureName { get; set; }
        [Column] public DateTime? CreateDate { get; set; }
        /// <summary>
        /// IsShow is bool?, so null is distinct from false.
        /// </summary>
        [Column] public bool? IsShow { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
