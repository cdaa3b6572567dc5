using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A mail parameter: the class id (MailClassID) that a mail template and the sending code name.
    /// </summary>
    [Table(Name = "dbo.Email_Params")]
    public partial class Email_Params
    {
        [Column(IsPrimaryKey = true)] public string EmailParamsId { get; set; }
        [Column] public string MailClassName { get; set; }
        [Column] public string MailClassID { get; set; }
        [Column] public string CreateName { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string UpdateName { get; set; }
        [Column] public DateTime? UpdateTime { get; set; }
    }
}
