using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A mail template: its parameter (EmailParamsID = Email_Params.MailClassID), title, condition, content and
    /// how its receivers are chosen (EmailUserYN: 0 none, 1 users, 2 roles; see Email_ToPeople).
    /// </summary>
    [Table(Name = "dbo.Email_SendTemplate")]
    public partial class Email_SendTemplate
    {
        [Column(IsPrimaryKey = true)] public string EmailId { get; set; }
        [Column] public string EmailParamsID { get; set; }
        [Column] public string EmailTitle { get; set; }
        [Column] public string EailTiaoJian { get; set; }
        [Column] public string EmailContext { get; set; }
        [Column] public int? EmailUserYN { get; set; }
        [Column] public string CreateName { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string UpdateName { get; set; }
        [Column] public DateTime? UpdateTime { get; set; }
    }

    /// <summary>
    /// The same table as Email_SendTemplate under the name the SES, Evaluation, SendEmail and ContractorQuality
    /// pages use: a template found by its name (the title) with its content.
    /// </summary>
    [Table(Name = "dbo.Email_SendTemplate")]
    public partial class SendEmailTemplate
    {
        [Column(IsPrimaryKey = true)] public string EmailId { get; set; }
        [Column(Name = "EmailTitle")] public string EmailName { get; set; }
        [Column] public string EmailContext { get; set; }
    }
}
