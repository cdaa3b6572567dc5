using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Standards and laws file register (DomesticLawsRegulations): a document record; its files are attachments (AttachFile, ToKeyId = the id).
    /// </summary>
    [Table(Name = "dbo.FileControl_DomesticLawsRegulations")]
    public partial class FileControl_DomesticLawsRegulations
    {
        [Column(IsPrimaryKey = true)] public string DomesticLawsRegulationsId { get; set; }
        [Column] public string DomesticLawsRegulationsCode { get; set; }
        [Column] public string DomesticLawsRegulationsName { get; set; }
        [Column] public string Abstract { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string Remarks { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
