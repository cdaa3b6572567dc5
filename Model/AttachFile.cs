using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Attachments of a record (ToKeyId): the uploaded files as JSON (AttachSource) and their paths (AttachUrl).
    /// </summary>
    [Table(Name = "dbo.AttachFile")]
    public partial class AttachFile
    {
        [Column(IsPrimaryKey = true)] public string AttachFileId { get; set; }
        [Column] public string ToKeyId { get; set; }
        [Column] public string AttachSource { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public string MenuId { get; set; }
    }
}
