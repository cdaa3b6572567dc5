using System.Collections.Generic;
using System.Linq;

namespace BLL.Email_Send
{
    /// <summary>
    /// The mail templates (Email_SendTemplate) with their receivers (Email_ToPeople).
    /// </summary>
    public static class Email_SendTemplateService
    {
        public static List<Model.Email_SendTemplate> GetEmail_SendTemplateList()
        {
            return Funs.DB.Email_SendTemplate.OrderBy(x => x.EmailParamsID).ToList();
        }

        public static Model.Email_SendTemplate GetEmail_SendTemplate(string id)
        {
            return Funs.DB.Email_SendTemplate.FirstOrDefault(x => x.EmailId == id);
        }

        /// <summary>
        /// The templates of one mail parameter (MailClassID).
        /// </summary>
        public static List<Model.Email_SendTemplate> GetEmailNotifierList(string emailParamsId)
        {
            return Funs.DB.Email_SendTemplate.Where(x => x.EmailParamsID == emailParamsId).ToList();
        }

        public static void Add(Model.Email_SendTemplate template, List<Model.Email_ToPeople> to)
        {
            Model.SGGLDB db = Funs.DB;
            db.Email_SendTemplate.InsertOnSubmit(template);
            if (to != null)
            {
                db.Email_ToPeople.InsertAllOnSubmit(to);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves a template (read in this request, or new) and replaces its receivers by to.
        /// </summary>
        public static void Update(Model.Email_SendTemplate template, List<Model.Email_ToPeople> to)
        {
            Model.SGGLDB db = Funs.DB;
            if (db.Email_SendTemplate.FirstOrDefault(x => x.EmailId == template.EmailId) == null)
            {
                db.Email_SendTemplate.InsertOnSubmit(template);
            }
            db.Email_ToPeople.DeleteAllOnSubmit(db.Email_ToPeople.Where(x => x.EmtempID == template.EmailId));
            if (to != null)
            {
                db.Email_ToPeople.InsertAllOnSubmit(to);
            }
            db.SubmitChanges();
        }

        public static void Delete(string id)
        {
            Model.SGGLDB db = Funs.DB;
            db.Email_ToPeople.DeleteAllOnSubmit(db.Email_ToPeople.Where(x => x.EmtempID == id));
            var old = db.Email_SendTemplate.FirstOrDefault(x => x.EmailId == id);
            if (old != null)
            {
                db.Email_SendTemplate.DeleteOnSubmit(old);
            }
            db.SubmitChanges();
        }
    }

    /// <summary>
    /// The receivers of a mail template: EMPeopleType "0" the send list, "1" the copy list.
    /// </summary>
    public static class Email_ToPeopleService
    {
        public static List<Model.Email_ToPeople> GetSenderTopeopleList(string templateId)
        {
            return SendEmail.SendEmailTemplateService.GetSenderTopeopleList(templateId, "0");
        }

        public static List<Model.Email_ToPeople> GetCCTopeopleList(string templateId)
        {
            return SendEmail.SendEmailTemplateService.GetSenderTopeopleList(templateId, "1");
        }
    }
}

namespace BLL.SendEmail
{
    /// <summary>
    /// The mail templates as the SES pages name them.
    /// </summary>
    public static class SendEmailTemplateService
    {
        /// <summary>
        /// The receivers of template templateId of one type ("0" send, "1" copy).
        /// </summary>
        public static List<Model.Email_ToPeople> GetSenderTopeopleList(string templateId, string peopleType)
        {
            return Funs.DB.Email_ToPeople.Where(x => x.EmtempID == templateId && x.EMPeopleType == peopleType).ToList();
        }
    }
}
