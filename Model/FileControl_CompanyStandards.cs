using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Standards and laws file register (CompanyStandards): a document record; its files are attachments (AttachFile, ToKeyId = the id).
    /// </summary>
    [Table(Name = "dbo.FileControl_CompanyStandards")]
    public partial class FileControl_CompanyStandards
    {
        [Column(IsPrimaryKey = true)] public string CompanyStandardsId { get; set; }
        [Column] public string CompanyStandardsCode { get; set; }
        [Column] public string CompanyStandardsName { get; set; }
        [Column] public string Abstract { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string Remarks { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
