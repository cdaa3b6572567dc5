using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A service entry sheet (SES) of a contract (FO): the columns the mail pages and the SSR, contract and punishment pages of SES read.
    /// </summary>
    [Table(Name = "dbo.FC_SESReport")]
    public partial class FC_SESReport
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public string FO { get; set; }
        [Column] public decimal? Work_Order { get; set; }
        [Column] public string Work_Center { get; set; }
        [Column] public string Network { get; set; }
        [Column] public string Requisitioner { get; set; }
        [Column] public DateTime? Claim_sheets_receive { get; set; }
        [Column] public DateTime? TECO_Date { get; set; }
        [Column] public string Deleted { get; set; }
        [Column] public string Blocked { get; set; }
    }
}
