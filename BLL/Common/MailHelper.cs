using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using BLL.Email_Send;

namespace BLL.Common
{
    public class MailHelper
    {
        private MailHelper()
        {
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="mailFrom"></param>
        /// <param name="mailTo"></param>
        /// <param name="mailSubject"></param>
        /// <param name="mailBody"></param>
        /// <param name="mailAttch"></param>
        /// <param name="mailCode"></param>
        /// <param name="mailPriority"></param>
        /// <param name="mailCC"></param>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        public static bool SendNetMail(Model.Email_Pop ps, string mailFrom, string[] mailTo, string mailSubject,
                                      string mailBody,
                                      string mailAttch, string mailCode, string mailPriority, string[] mailCC,
                                      out string resultMessage)
        {
            return Send(ps, mailFrom, mailTo, mailSubject, mailBody, mailAttch, mailCode, mailPriority, mailCC, null, out resultMessage);
        }

        /// <summary>
        /// Sends and logs each receiver; a receiver among users is logged by the user's name (else by the address).
        /// </summary>
        private static bool Send(Model.Email_Pop ps, string mailFrom, string[] mailTo, string mailSubject, string mailBody,
                                 string mailAttch, string mailCode, string mailPriority, string[] mailCC,
                                 List<Model.EmailUser> users, out string resultMessage)
        {
            resultMessage = "";
            if (string.IsNullOrEmpty(ps.EmailYx) || mailTo == null)
            {
                resultMessage = "Please Fill Email Addresser Or Addressee . ";
                return false;
            }

            if (!string.IsNullOrEmpty(ps.EmailYx))
            {
                mailFrom = ps.EmailYx;
            }

            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(mailFrom, ps.EmailYx);
            if (mailTo != null && mailTo.Length != 0)
            {
                foreach (var item in mailTo)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        mail.To.Add(item);
                    }
                }
            }
            if (mailCC != null && mailCC.Length != 0)
            {
                foreach (var item in mailCC)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        mail.CC.Add(item);
                    }
                }
            }
            mail.Subject = mailSubject;
            mail.Body = mailBody;


            if (!string.IsNullOrEmpty(mailAttch))
            {
                foreach (string MailAttachFile in mailAttch.Split(';'))
                {
                    Attachment mailAttachFile = new Attachment(MailAttachFile, "application/octet-stream");
                    System.Net.Mime.ContentDisposition disposition = mailAttachFile.ContentDisposition;
                    disposition.CreationDate = System.IO.File.GetCreationTime(MailAttachFile);
                    disposition.ModificationDate = System.IO.File.GetLastWriteTime(MailAttachFile);
                    disposition.ReadDate = System.IO.File.GetLastAccessTime(MailAttachFile);

                    mail.Attachments.Add(mailAttachFile);
                }
            }

            // 设置邮件优先级
            mail.Priority = mailPriority == "High" ? MailPriority.High : MailPriority.Normal;
            mail.BodyEncoding = Encoding.UTF8;
            mail.IsBodyHtml = true;

            SmtpClient smtp = new SmtpClient(ps.EmailFwq);
            // The port of the settings (EmailDk); the default 25 when it has none.
            int port;
            if (int.TryParse(ps.EmailDk, out port))
            {
                smtp.Port = port;
            }
            // The account below replaces the default credentials (Mono's SmtpClient refuses
            // UseDefaultCredentials = true with NotImplementedException, so it isn't set first).
            NetworkCredential Credentials = new NetworkCredential();
            Credentials.UserName = mailFrom;
            Credentials.Password = ps.EmailPass;
            smtp.Credentials = Credentials;
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            try
            {
                smtp.Send(mail);
                if (mailTo != null && mailTo.Length != 0)
                {
                    foreach (var item in mailTo)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            Model.Email_SendLog newEmail_SendLog = new Model.Email_SendLog
                            {
                                EmailId = Guid.NewGuid().ToString(),
                                EmailTile = mailSubject,
                                EmailContent = mailBody,
                                EmailURL = item,
                                EmailName = users?.FirstOrDefault(u => u.Email == item)?.UserName ?? item,
                                EmailStatus = "发送成功",
                                CreateTime = DateTime.Now,
                                CreateName = "sys"
                            };
                            Email_SendLogService.AddEmail_SendLog(newEmail_SendLog);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (mailTo != null && mailTo.Length != 0)
                {
                    foreach (var item in mailTo)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            Model.Email_SendLog newEmail_SendLog1 = new Model.Email_SendLog
                            {
                                EmailId = Guid.NewGuid().ToString(),
                                EmailTile = mailSubject,
                                EmailContent = mailBody,
                                EmailURL = item,
                                EmailName = users?.FirstOrDefault(u => u.Email == item)?.UserName ?? item,
                                EmailStatus = "发送失败",
                                CreateTime = DateTime.Now,
                                CreateName = "sys"
                            };
                            Email_SendLogService.AddEmail_SendLog(newEmail_SendLog1);
                        }
                    }
                }
                resultMessage = ex.Message;
                return false;
            }
            finally
            {
                mail.Attachments.Clear();
                mail.Attachments.Dispose();
            }
        }

        public static bool getDateNow()
        {
            bool flag = false;
            string dateDay = DateTime.Now.ToString("dd");
            Model.Sys_Set sysSet = new Model.Sys_Set();
            sysSet = BLL.Sys_SetService.GetSetById(3);
            if (sysSet != null && sysSet.SetValue.Equals(dateDay))
            {
                flag = true;
            }

            return flag;
        }

        public static Model.Email_Pop getEmailPop(string EmailID)
        {
            var q = Email_PopService.GetEmail_Pop(EmailID);
            return q;
        }
            /// <summary>
        /// Sends as SendNetMail does (the To list, mailCC the copy list) and logs it; users are the receivers the page
        /// picked them from (the evaluation reminder's): each one reached is logged by name, which marks the user as
        /// reminded this month (View_EmailUser_Send's EmailType 2).
        /// </summary>
        public static bool SendNetMail(Model.Email_Pop ps, string mailFrom, string[] mailTo, string mailSubject, string mailBody,
                                       string mailAttch, string mailCode, string mailPriority, string[] mailCC,
                                       List<Model.EmailUser> users, ref string resultMessage)
        {
            string message;
            bool sent = Send(ps, mailFrom, mailTo, mailSubject, mailBody, mailAttch, mailCode, mailPriority, mailCC, users, out message);
            resultMessage = message;
            return sent;
        }

        /// <summary>
        /// Sends one mail (mailCC the copy list) and logs it, as SendNetMail does.
        /// </summary>
        public static bool SendNetMail1(Model.Email_Pop ps, string mailFrom, string[] mailTo, string mailSubject, string mailBody,
                                        string mailAttch, string mailCode, string mailPriority, string[] mailCC,
                                        List<Model.EmailUser> users, ref string resultMessage)
        {
            return SendNetMail(ps, mailFrom, mailTo, mailSubject, mailBody, mailAttch, mailCode, mailPriority, mailCC, users, ref resultMessage);
        }

        /// <summary>
        /// Sends the punishment notice (mailCC the copy list) for the punishments listed, and logs it.
        /// </summary>
        public static bool SendPunishMail<T>(Model.Email_Pop ps, string mailFrom, string[] mailTo, string mailSubject, string mailBody,
                                             string mailAttch, string mailCode, string mailPriority, string[] mailCC,
                                             List<T> punishments, ref string resultMessage)
        {
            string message;
            bool sent = SendNetMail(ps, mailFrom, mailTo, mailSubject, mailBody, mailAttch, mailCode, mailPriority, mailCC, out message);
            resultMessage = message;
            return sent;
        }

        /// <summary>
        /// Sends the mail of the template whose name contains templateName: the name is the subject, the content
        /// the body, each key of values in them replaced by its value. False (with the reason) when there is no
        /// such template or the sending fails.
        /// </summary>
        public static bool SendPunishSesMail(Model.Email_Pop ps, NameValueCollection values, string templateName,
                                             string[] mailTo, string[] mailCC, ref string resultMessage)
        {
            var template = Funs.DB.SendEmailTemplate.FirstOrDefault(x => x.EmailName.Contains(templateName));
            if (template == null)
            {
                resultMessage = "No mail template " + templateName;
                return false;
            }
            string message;
            bool sent = SendNetMail(ps, ps.EmailYx, mailTo, Fill(template.EmailName, values), Fill(template.EmailContext, values),
                                    string.Empty, string.Empty, string.Empty, mailCC, out message);
            resultMessage = message;
            return sent;
        }

        /// <summary>
        /// The text with each key of values replaced by its value (as FineUIPro.Web.common.TemplateHelper does).
        /// </summary>
        public static string Fill(string text, NameValueCollection values)
        {
            string result = text ?? string.Empty;
            if (values != null)
            {
                foreach (string key in values.AllKeys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        result = result.Replace(key, values[key] ?? string.Empty);
                    }
                }
            }
            return result;
        }
    }
}
