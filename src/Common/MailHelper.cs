using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using BLL.Email_Send;

namespace FineUIPro.Web.common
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
            smtp.UseDefaultCredentials = true;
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
                                EmailName = item,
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
                                EmailName = item,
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
    }
}
