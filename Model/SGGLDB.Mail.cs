/*
 * Gives SGGLDB thirteen tables: email parameter, template and recipient types, several user views,
 * punishment audit and report types, SES-related data and the two support document types. Each is
 * exposed as a deferred query on this context.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<Email_Params> Email_Params => GetTable<Email_Params>();
        public Table<Email_SendTemplate> Email_SendTemplate => GetTable<Email_SendTemplate>();
        public Table<SendEmailTemplate> SendEmailTemplate => GetTable<SendEmailTemplate>();
        public Table<Email_ToPeople> Email_ToPeople => GetTable<Email_ToPeople>();
        public Table<View_EmailUser_Send> View_EmailUser_Send => GetTable<View_EmailUser_Send>();
        public Table<View_EmailUserLeader_Send> View_EmailUserLeader_Send => GetTable<View_EmailUserLeader_Send>();
        public Table<View_Sys_Users> View_Sys_Users => GetTable<View_Sys_Users>();
        public Table<EMC_PunishmentAudit> EMC_PunishmentAudit => GetTable<EMC_PunishmentAudit>();
        public Table<View_EMail_UserTo> View_EMail_UserTo => GetTable<View_EMail_UserTo>();
        public Table<View_EMC_PunishmentReport> View_EMC_PunishmentReport => GetTable<View_EMC_PunishmentReport>();
        public Table<FC_SESRelatedData> FC_SESRelatedData => GetTable<FC_SESRelatedData>();
        /// <summary>
        /// Both support document types carry Table attributes, so GetTable resolves them to
        /// dbo.SupportDocument_GuideManual and dbo.SupportDocument_Template.
        /// </summary>
        public Table<SupportDocument_GuideManual> SupportDocument_GuideManual => GetTable<SupportDocument_GuideManual>();
        public Table<SupportDocument_Template> SupportDocument_Template => GetTable<SupportDocument_Template>();
    }
}
