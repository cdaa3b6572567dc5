/*
 * Sends a quality punishment back one step from a dialog. On confirm, a record in State_2 is moved
 * to State_1. The current user's audit entry, if any, is marked not passed with the entered
 * reason, and a new audit entry with AuditMan "SSR" is added. Users whose role name contains
 * "SSRC" are then mailed with the inspector copied, and the dialog closes whether or not anything
 * changed.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using BLL;
using Newtonsoft.Json.Linq;
using System.Data;
namespace FineUIPro.Web.ContractorQuality
{
    public partial class ReturnReason : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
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
            // An empty or missing id skips all work, but the dialog is still closed at the end.
            string punishmentId = Request.Params["punishmentId"];
            if (!string.IsNullOrEmpty(punishmentId))
            {
                //质量事件
                var pun = BLL.PunishmentService.GetPunishmentById(punishmentId);
                if (pun != null)
                {
                    // Only records in State_2 are sent back. For any other state nothing is
                    // changed, yet the success notice is still shown.
                    if (pun.States == Const.State_2)
                    {
                        pun.States = Const.State_1;
                        var result = BLL.PunishmentAuditService.GetAuditByAuditMan(punishmentId, this.CurrUser.UserId);
                        if (result != null)
                        {
                            result.AuditDate = DateTime.Now;
                            result.IsPass = false;
                            result.AuditResult = this.txtContents.Text.Trim();
                            BLL.PunishmentAuditService.UpdatePunishmentAudit(result);
                        }

                        // A new audit row with auditor "SSR" and no date or result is added.
                        // NoPassEdit looks up exactly such a row when the rejecting user has no
                        // entry of their own.
                        BLL.PunishmentAuditService.AddPunishmentAudit(new Model.EMC_PunishmentAudit
                        {
                            AuditId = BLL.SQLHelper.GetNewID(typeof(Model.EMC_PunishmentAudit)),
                            PunishmentId = punishmentId,
                            AuditMan = "SSR"
                        });
                        var eModel = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                        string[] toAddress = null;
                        string[] CCAddress = null;
                        string messErr = "";
                        if (eModel != null && Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("填写完成后退回上一流程通知")).Count() > 0)
                        {
                            // The To list is every user whose role name contains "SSRC" and who
                            // has an email. The CC list is the inspector's addresses,
                            // de-duplicated.
                            var users = from x in Funs.DB.Sys_User
                                        join y in Funs.DB.Sys_Role
                                        on x.RoleId equals y.RoleId
                                        where y.RoleName.Contains("SSRC") && x.Email != null && x.Email != ""
                                        select x;
                            if (users != null)
                            {
                                toAddress = users.Select(x => x.Email).ToArray();
                            }
                            var users2 = Funs.DB.Sys_User.Where(x => x.UserId.Contains(pun.Violation_Inspector) && x.Email != null && x.Email != "");
                            if (users2 != null)
                            {
                                CCAddress = users2.Select(x => x.Email).Distinct().ToArray();
                            }
                            if (toAddress.Length > 0)
                            {
                                NameValueCollection otherInfo = new NameValueCollection();
                                otherInfo.Add("发现日期", pun.PunishDate.HasValue ? pun.PunishDate.Value.ToString(@"yyyy-MM-dd") : "");
                                otherInfo.Add("位置", pun.Location);
                                otherInfo.Add("质量事件描述", pun.Description);
                                // The reason is taken straight from the text box, because
                                // pun.AuditResult is not set on this path.
                                otherInfo.Add("拒绝原因", this.txtContents.Text.Trim());
                                //调用发送邮件方法
                                BLL.Common.MailHelper.SendPunishSesMail(eModel, otherInfo, "填写完成后退回上一流程通知", toAddress, CCAddress, ref messErr);
                            }
                        }
                    }
                    // No service update call is made for pun above; this submits the pending
                    // changes tracked by Funs.DB.
                    Funs.DB.SubmitChanges();
                    ShowNotify("操作成功！", MessageBoxIcon.Success);
                }
            }
            // Closes the dialog and posts back its parent in every case, including a missing id or
            // record.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
