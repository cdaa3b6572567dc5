/*
 * Maps dbo.Common_FileManage for LINQ to SQL: file metadata rows sorted into BigType and
 * SmallType, with a database-generated key.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Files kept in the database (the office documents of the file manager).
    /// </summary>
    [Table(Name = "dbo.Common_FileManage")]
    public partial class Common_FileManage
    {
        /// <summary>
        /// Left out of the INSERT and filled in after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int FileId { get; set; }
        [Column] public string FileCode { get; set; }
        [Column] public string FileName { get; set; }
        /// <summary>
        /// FileSize is stored as a string, not a number.
        /// </summary>
        [Column] public string FileSize { get; set; }
        [Column] public string FileType { get; set; }
        [Column] public string BigType { get; set; }
        [Column] public string SmallType { get; set; }
        [Column] public string FileCreate { get; set; }
        [Column] public DateTime? FileDate { get; set; }
    }
}
