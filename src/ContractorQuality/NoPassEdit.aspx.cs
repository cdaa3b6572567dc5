/*
 * Records a rejection of a quality punishment record from a dialog. On confirm it marks the
 * punishment as not passed with the entered reason. It then updates the current user's audit row
 * or, when the user has none, takes over a pending audit row whose auditor is "SSR". Each path
 * sends a rejection email through its own template, picking recipients by its own rules, and then
 * closes the dialog. The punishment id comes from the request parameters and the reason from
 * txtContents; nothing is kept between requests.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.ContractorQuality
{
    public partial class NoPassEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing is prepared on first load; all work happens in btnSure_Click.
            if (!IsPostBack)
            {

            }
        }
        #endregion
        #region 确定
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            // The id is read from the query string or form. When no record matches it, nothing is
            // saved, no mail is sent and this handler does not close the dialog.
            var rect = Request.Params["punishmentId"];
            var pun = PunishmentService.GetPunishmentById(rect);
            if (pun != null)
            {
                // The punishment is saved as rejected before any audit row is looked up, so it is
                // updated even when neither audit lookup below finds a row.
                pun.IsPass = false;
                pun.AuditMan = this.CurrUser.UserId;
                pun.AuditResult = this.txtContents.Text.Trim();
                pun.States = Const.State_7;
                PunishmentService.UpdatePunishment(pun);
                // First path: the current user already has an audit entry for this punishment, so
                // that entry gets the current time and the rejection reason.
                var resultTow = PunishmentAuditService.GetAuditByAuditMan(rect, this.CurrUser.UserId);
                if (resultTow != null)
                {
                    resultTow.AuditDate = DateTime.Now;
                    resultTow.IsPass = false;
                    resultTow.AuditResult = this.txtContents.Text.Trim();
                    PunishmentAuditService.UpdatePunishmentAudit(resultTow);
                    // The mail settings are fetched by a fixed id. When no row matches, the
                    // rejection is still saved but no mail is sent.
                    var eModel = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                    string[] toAddress = null;
                    string[] CCAddress = null;
                    string messErr = "";
                    // A template whose name contains this text must also exist. Because the test
                    // uses Contains, a template named "SSR管理员填写完成后拒绝通知" also satisfies it.
                    if (eModel != null && Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("填写完成后拒绝通知")).Count() > 0)
                    {
                        // The department leader of the inspector (Violation_Inspector) stays empty
                        // when the user, their department id or the department is missing. An
                        // empty leader selects the recipient query below that leaves the leader
                        // out.
                        string departLeader = string.Empty;
                        //获取责任人部门的部门经理
                        var user = BLL.Sys_UserService.GetUsersByUserId(pun.Violation_Inspector);
                        if (user != null && !string.IsNullOrEmpty(user.DepartId))
                        {
                            var depart = BLL.DepartService.GetDepartById(user.DepartId);
                            if (depart != null)
                            {
                                departLeader = depart.DepartLeader; //部门经理
                            }
                        }
                        if (!string.IsNullOrEmpty(departLeader))
                        {
                            // Recipients are rows of the mail view for this punishment that
                            // already have an audit date, a fixed user matched by Chinese name,
                            // the inspector and the department leader. Distinct collapses an
                            // address that several matching rows share.
                            var users = Funs.DB.View_EMail_UserTo.Where(x => x.PunishmentId == rect && x.AuditDate != null
                                    || x.ChineseName.Contains("张晓明") || x.UserId.Contains(pun.Violation_Inspector) || x.UserId.Contains(departLeader) && x.Email != null && x.Email != "");
                            if (users != null)
                            {
                                toAddress = users.Select(x => x.Email).Distinct().ToArray();
                            }
                        }
                        else
                        {
                            // Same selection as above, without the department leader.
                            var users = Funs.DB.View_EMail_UserTo.Where(x => x.PunishmentId == rect && x.AuditDate != null
                                     || x.ChineseName.Contains("张晓明") || x.UserId.Contains(pun.Violation_Inspector) && x.Email != null && x.Email != "");
                            if (users != null)
                            {
                                toAddress = users.Select(x => x.Email).Distinct().ToArray();
                            }
                        }
                        // Mail goes out only when at least one address was found.
                        if (toAddress.Length > 0)
                        {
                            NameValueCollection otherInfo = new NameValueCollection();
                            // The template fills these named fields. The discovery date is written
                            // as yyyy-MM-dd, or left empty when PunishDate has no value. The
                            // reason is read back from pun.AuditResult, which was set from the
                            // text box above.
                            otherInfo.Add("发现日期", pun.PunishDate.HasValue ? pun.PunishDate.Value.ToString(@"yyyy-MM-dd") : "");
                            otherInfo.Add("位置", pun.Location);
                            otherInfo.Add("质量事件描述", pun.Description);
                            otherInfo.Add("拒绝原因", pun.AuditResult);
                            //调用发送邮件方法
                            BLL.Common.MailHelper.SendPunishSesMail(eModel, otherInfo, "填写完成后拒绝通知", toAddress, CCAddress, ref messErr);
                        }

                    }
                }
                else
                {
                    // Second path: the current user has no audit entry, so the row whose AuditMan
                    // is "SSR" is looked up. ReturnReason adds such a row. If it is missing, only
                    // the punishment update above takes effect.
                    var resultThree = PunishmentAuditService.GetAuditByAuditMan(rect, "SSR");
                    if (resultThree != null)
                    {
                        // The current user takes over this row as its auditor, together with the
                        // time and the reason.
                        resultThree.AuditMan = this.CurrUser.UserId;
                        resultThree.AuditDate = DateTime.Now;
                        resultThree.IsPass = false;
                        resultThree.AuditResult = this.txtContents.Text.Trim();
                        PunishmentAuditService.UpdatePunishmentAudit(resultThree);
                        var eModel = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                        string[] toAddress = null;
                        string[] CCAddress = null;
                        string messErr = "";
                        // This path sends only when a template with this longer name exists.
                        if (eModel != null && Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("SSR管理员填写完成后拒绝通知")).Count() > 0)
                        {

                            // Records with SeType "1" and IsFrame set use the same recipient rules
                            // as the first path. They read Sys_User directly, so audited view rows
                            // are not included and addresses are not de-duplicated.
                            if (pun.SeType == "1" && pun.IsFrame == true)
                            {
                                string departLeader = string.Empty;
                                //获取责任人部门的部门经理
                                var user = BLL.Sys_UserService.GetUsersByUserId(pun.Violation_Inspector);
                                if (user != null && !string.IsNullOrEmpty(user.DepartId))
                                {
                                    var depart = BLL.DepartService.GetDepartById(user.DepartId);
                                    if (depart != null)
                                    {
                                        departLeader = depart.DepartLeader; //部门经理
                                    }
                                }
                                if (!string.IsNullOrEmpty(departLeader))
                                {
                                    var users = Funs.DB.Sys_User.Where(x => x.ChineseName.Contains("张晓明")
                                    || x.UserId.Contains(pun.Violation_Inspector) || x.UserId.Contains(departLeader) && x.Email != null && x.Email != "");
                                    if (users != null)
                                    {
                                        toAddress = users.Select(x => x.Email).ToArray();
                                    }
                                }
                                else
                                {
                                    var users = Funs.DB.Sys_User.Where(x => x.ChineseName.Contains("张晓明")
                                    || x.UserId.Contains(pun.Violation_Inspector) && x.Email != null && x.Email != "");
                                    if (users != null)
                                    {
                                        toAddress = users.Select(x => x.Email).ToArray();
                                    }
                                }
                            }
                            else
                            {
                                // For all other records, the inspector's addresses are the To
                                // list.
                                var users = Funs.DB.Sys_User.Where(x => x.UserId.Contains(pun.Violation_Inspector) && x.Email != null && x.Email != "");
                                if (users != null)
                                {
                                    toAddress = users.Select(x => x.Email).ToArray();
                                }
                                // The fixed user matched by Chinese name is copied instead of
                                // addressed.
                                var users2 = Funs.DB.Sys_User.Where(x => x.ChineseName.Contains("张晓明") && x.Email != null && x.Email != "");
                                if (users2 != null)
                                {
                                    CCAddress = users2.Select(x => x.Email).ToArray();
                                }
                            }
                            // As above, mail is skipped when no To address was found; CC addresses
                            // alone never trigger a send.
                            if (toAddress.Length > 0)
                            {
                                NameValueCollection otherInfo = new NameValueCollection();
                                otherInfo.Add("发现日期", pun.PunishDate.HasValue ? pun.PunishDate.Value.ToString(@"yyyy-MM-dd") : "");
                                otherInfo.Add("位置", pun.Location);
                                otherInfo.Add("质量事件描述", pun.Description);
                                otherInfo.Add("拒绝原因", pun.AuditResult);
                                //调用发送邮件方法
                                BLL.Common.MailHelper.SendPunishSesMail(eModel, otherInfo, "SSR管理员填写完成后拒绝通知", toAddress, CCAddress, ref messErr);
                            }
                        }
                    }
                }
                // Runs for both paths once the punishment was found: it closes the dialog window
                // and posts back its parent so the parent can reload.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion
    }
}
