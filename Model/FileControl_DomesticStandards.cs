using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Standards and laws file register (DomesticStandards): a document record; its files are attachments (AttachFile, ToKeyId = the id).
    /// </summary>
    [Table(Name = "dbo.FileControl_DomesticStandards")]
    public partial class FileControl_DomesticStandards
    {
        [Column(IsPrimaryKey = true)] public string DomesticStandardsId { get; set; }
        [Column] public string DomesticStandardsCode { get; set; }
        [Column] public string DomesticStandardsName { get; set; }
        [Column] public string Abstract { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string Remarks { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
