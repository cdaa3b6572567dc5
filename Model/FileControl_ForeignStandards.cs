using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Standards and laws file register (ForeignStandards): a document record; its files are attachments (AttachFile, ToKeyId = the id).
    /// </summary>
    [Table(Name = "dbo.FileControl_ForeignStandards")]
    public partial class FileControl_ForeignStandards
    {
        [Column(IsPrimaryKey = true)] public string ForeignStandardsId { get; set; }
        [Column] public string ForeignStandardsCode { get; set; }
        [Column] public string ForeignStandardsName { get; set; }
        [Column] public string Abstract { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string Remarks { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
