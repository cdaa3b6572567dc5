/*
 * Maps one uploaded file record of dbo.FilesManagement, keyed by a caller-assigned string FileId
 * and grouped by the FO string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A file uploaded to a CCP (CCPUpload).
    /// </summary>
    [Table(Name = "dbo.FilesManagement")]
    public partial class FilesManagement
    {
        [Column(IsPrimaryKey = true)] public string FileId { get; set; }
        [Column] public string FO { get; set; }
        [Column] public string FileName { get; set; }
        [Column] public string FileType { get; set; }
        /// <summary>
        /// FileLength is stored as a string, so sizes must be converted before any arithmetic or
        /// numeric sorting.
        /// </summary>
        [Column] public string FileLength { get; set; }
        [Column] public string FileUrl { get; set; }
        [Column] public string UploadUser { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
    }
}
