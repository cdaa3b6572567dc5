/*
 * Adds two mail tables to the SGGLDB context and maps them through LINQ to SQL attributes.
 * Email_Pop holds mail account settings and the user and time of the last create and update.
 * Email_SendLog holds one row per logged mail with its title, content, link, receiver name and
 * status.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// Each property calls GetTable on every access, so it keeps no state of its own.
        /// </summary>
        public Table<Email_Pop> Email_Pop => GetTable<Email_Pop>();
        public Table<Email_SendLog> Email_SendLog => GetTable<Email_SendLog>();
    }

    [Table(Name = "dbo.Email_Pop")]
    public partial class Email_Pop
    {
        /// <summary>
        /// EmailID is a string key without IsDbGenerated, so the caller supplies it before
        /// inserting.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string EmailID { get; set; }
        [Column] public string EmailFwq { get; set; }
        [Column] public string EmailDk { get; set; }
        [Column] public string EmailYx { get; set; }
        [Column] public string EmailUsername { get; set; }
        [Column] public string EmailPass { get; set; }
        /// <summary>
        /// CreateTime and UpdateTime are strings here, unlike the DateTime? CreateTime of
        /// Email_SendLog. Ordering or range filters on them compare text.
        /// </summary>
        [Column] public string CreateTime { get; set; }
        [Column] public string CreateName { get; set; }
        [Column] public string UpdateTime { get; set; }
        [Column] public string UpdateName { get; set; }
    }

    [Table(Name = "dbo.Email_SendLog")]
    public partial class Email_SendLog
    {
        /// <summary>
        /// EmailId is the log key and is set by the caller. EmailTile is spelled as its column is.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string EmailId { get; set; }
        [Column] public string EmailTile { get; set; }
        [Column] public string EmailContent { get; set; }
        [Column] public string EmailURL { get; set; }
        [Column] public string EmailName { get; set; }
        /// <summary>
        /// EmailStatus is a string, so its values are whatever the sending code writes.
        /// </summary>
        [Column] public string EmailStatus { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        [Column] public string CreateName { get; set; }
    }
}
