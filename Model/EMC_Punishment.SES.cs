using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The columns of a contractor safety (Flag "1") or quality (Flag "2") punishment that the SES pages
    /// (CSafePunish, CQualityPunish and their edit pages) write: the money, the departments, the SES and the
    /// mails already sent.
    /// </summary>
    public partial class EMC_Punishment
    {
        [Column] public string ItemNo { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public decimal? Company { get; set; }
        [Column] public decimal? Individual { get; set; }
        [Column] public string ViolationDegree { get; set; }
        [Column] public string ViolationPerson { get; set; }
        [Column] public string BYC_RU { get; set; }
        [Column] public string Requisitioner { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public DateTime? CompletionDate { get; set; }
        [Column] public string ViolationRelatedSes { get; set; }
        [Column] public bool? SelectYesNo { get; set; }
        [Column] public string Def { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public bool? IsAudit { get; set; }
        [Column] public bool? EmailIsSend { get; set; }
        [Column] public bool? AuditEmailIsSend { get; set; }
        [Column] public bool? RelatedSesMailIsSend { get; set; }
    }
}
