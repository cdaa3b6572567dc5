/*
 * Sends contractor evaluation reminder emails to users picked from a checkbox tree. On first load
 * it shows the Send button only for users with that right, builds the tree from the combined user
 * and leader email views, and lists last month's report requisitioners who match no user account.
 * Each tree node keeps its user's email in NavigateUrl and marks safety-evaluation users with a
 * text suffix. btnSave_Click reads the checked nodes, splits their emails into two groups by that
 * suffix, and mails each non-empty group with its own template and subject.
 */
using BLL;
using BLL.Common;
using Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.SendEmail
{
    public partial class SendEmail : PageBase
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
                this.GetButtonPower();
                this.InitMenuTree();
                // Finds report requisitioners with no matching Sys_User account, compared without
                // regard to case. A report's date is Claim_sheets_receive, else TECO_Date, and it
                // must fall in the previous month: in month 1 of year Y the query looks at month
                // 12 of year Y-1, otherwise at the month before in year Y. Deleted, blocked and
                // blank-requisitioner rows are excluded, and the outer GROUP BY leaves each name
                // once.
                DataTable table = SQLHelper.GetDataTableRunText(@"SELECT t.Requisitioner FROM 
                                  (SELECT b.UserId,a.Requisitioner
                                   FROM FC_SESReport AS a 
                                   LEFT JOIN Sys_User AS b ON LOWER(a.Requisitioner)=LOWER(b.Account)
                                   WHERE YEAR(CASE WHEN a.Claim_sheets_receive IS NULL THEN a.TECO_Date ELSE a.Claim_sheets_receive END)=(CASE MONTH(GETDATE()) WHEN 1 THEN YEAR(GETDATE())-1 ELSE YEAR(GETDATE()) END)
                                   AND MONTH(CASE WHEN a.Claim_sheets_receive IS NULL THEN a.TECO_Date ELSE a.Claim_sheets_receive END)=(CASE MONTH(GETDATE()) WHEN 1 THEN 12 ELSE MONTH(GETDATE())-1 END)
                                   AND ISNULL(a.Requisitioner,'')!='' 
                                   AND ISNULL(a.Deleted,'')='' AND ISNULL(a.Blocked,'')=''
                                   AND (a.Claim_sheets_receive IS NOT NULL OR a.TECO_Date IS NOT NULL)
                                   GROUP BY a.Requisitioner,a.FO,YEAR(CASE WHEN a.Claim_sheets_receive IS NULL THEN a.TECO_Date ELSE a.Claim_sheets_receive END),MONTH(CASE WHEN a.Claim_sheets_receive IS NULL THEN a.TECO_Date ELSE a.Claim_sheets_receive END),b.Email,b.UserId
                                   )t
                                  WHERE t.UserId IS NULL
                                  GROUP BY t.Requisitioner", (SqlParameter[])null);
                string userLists = string.Empty;
                if (table.Rows.Count > 0)
                {
                    for (int i=0;i<table.Rows.Count;i++)
                    {
                        userLists += table.Rows[i]["Requisitioner"].ToString() + ",";
                    }
                    // Joins the names with commas and drops the trailing one, so rows A and B give
                    // A,B; with no rows the label is not set here.
                    lbUser.Text = userLists.Substring(0,userLists.Length-1);
                }
            }
        }

        private void InitMenuTree()
        {
            // Clearing first lets btnSave_Click rebuild the tree after a send, which also drops
            // every check.
            this.tvMenu.Nodes.Clear();

            TreeNode root = new TreeNode();
            root.Text = "ALL People";
            root.NodeID = "0";
            root.Expanded = true;
            //允许选中复选框
            root.EnableCheckEvent = true;
            root.EnableCheckBox = true;
            this.tvMenu.Nodes.Add(root);
            GetNodes(root.Nodes, root.NodeID);
        }
        private void GetNodes(TreeNodeCollection nodes, string parentId)
        {
            // Merges rows from both views, then groups on user id, name, email and
            // IsSafetyEvaluate so each such combination appears once; a user listed with both
            // IsSafetyEvaluate values gets two nodes.
            var sysUser = UserEmail().Select(p => new { UserId = p.UserId, UserName = p.UserName, Email = p.Email, IsSafetyEvaluate=p.IsSafetyEvaluate }).GroupBy(p => new { p.UserId, p.UserName, p.Email, p.IsSafetyEvaluate }).Select(p => new { UserId = p.Key.UserId, UserName = p.Key.UserName, Email = p.Key.Email, IsSafetyEvaluate = p.Key.IsSafetyEvaluate }).ToList();

            if (sysUser.Count() > 0)
            {
                sysUser = sysUser.OrderBy(x => x.UserName).ToList();
                foreach (var item in sysUser)
                {
                    // The department code and the on-post flag come from View_Sys_Users, read with
                    // First() for each user.
                    var appointworkTask = from x in Funs.DB.View_Sys_Users where x.UserId == item.UserId select x;
                    string isSafetyEvaluateName =string.Empty;
                    // The suffix added for IsSafetyEvaluate 1 is the text btnSave_Click looks for
                    // in node labels to choose the safety template.
                    if (item.IsSafetyEvaluate==1)
                    {
                        isSafetyEvaluateName = "-特殊作业安全评估";
                    }
                    TreeNode tn = new TreeNode();
                    // The finished label reads department code and a dash, then name with the
                    // email in brackets, then the suffix, then -OFF when IsPost is false.
                    string text= item.UserName + "（" + item.Email + ")"+ isSafetyEvaluateName;
                    if (!string.IsNullOrEmpty(appointworkTask.First().DepartCode))
                    {
                        text = appointworkTask.First().DepartCode+"-"+ text;
                    }
                    if (appointworkTask.First().IsPost == false)
                    {
                        text += "-OFF";
                    }
                    tn.Text = text;
                    tn.NodeID = item.UserId;
                    // NavigateUrl carries the email address, which btnSave_Click reads back from
                    // the checked nodes.
                    tn.NavigateUrl = item.Email;
                    tn.EnableCheckEvent = true;
                    tn.EnableCheckBox = true;
                    // A node without email cannot be selected and starts unchecked; btnSave_Click
                    // skips it even if checked, because its NavigateUrl is empty.
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        tn.Selectable = true;
                    }
                    else
                    {
                        tn.Selectable = false;
                        tn.Checked = false;
                    }
                    nodes.Add(tn);
                }
                // Shows the number of grouped entries, which can exceed the number of distinct
                // users.
                lbUserNum.Text = sysUser.Count().ToString();
            }
        }
        /// <summary>
        /// Copies rows from the user view and the leader view into one EmailUser list, keeping rows
        /// whose EmailType is not 2 and IsEvaluateType is not 1; a person found in both views
        /// appears twice here.
        /// </summary>
        public List<EmailUser> UserEmail()
        {
            List<View_EmailUser_Send> listUser = (from x in Funs.DB.View_EmailUser_Send where x.EmailType != 2 && x.IsEvaluateType != 1 select x).ToList();
            List<View_EmailUserLeader_Send> listLeader = (from x in Funs.DB.View_EmailUserLeader_Send where x.EmailType != 2 && x.IsEvaluateType != 1 select x).ToList();

            List<EmailUser> list = new List<EmailUser>();
            foreach (var item in listUser)
            {
                EmailUser person = new EmailUser();
                person.ConGuid = item.ConGuid.ToString();
                person.UserId = item.UserId;
                person.UserName = item.UserName;
                person.FO_NO = item.FO_NO;
                person.Email = item.Email;
                person.UserType = item.UserType;
                person.dateYear = item.DateYear;
                person.dateMonth = item.DateMonth;
                person.emailType = item.EmailType;
                person.emailName = item.EmailName;
                person.IsEvaluateType = item.IsEvaluateType;
                person.IsEvaluateName = item.IsEvaluateName;
                person.IsSafetyEvaluate = item.IsSafetyEvaluate;
                list.Add(person);
            }
            foreach (var item in listLeader)
            {
                EmailUser person = new EmailUser();
                person.ConGuid = item.ConGuid.ToString();
                person.UserId = item.UserId;
                person.UserName = item.UserName;
                person.FO_NO = item.FO_NO;
                person.Email = item.Email;
                person.UserType = item.UserType;
                person.dateYear = item.DateYear;
                person.dateMonth = item.DateMonth;
                person.emailType = item.EmailType;
                person.emailName = item.EmailName;
                person.IsEvaluateType = item.IsEvaluateType;
                person.IsEvaluateName = item.IsEvaluateName;
                person.IsSafetyEvaluate = item.IsSafetyEvaluate;
                list.Add(person);
            }
            return list;
        }
        #endregion

        protected void tvMenu_NodeCheck(object sender, TreeCheckEventArgs e)
        {
            // Checking a node checks its whole subtree and then its ancestors below the root;
            // unchecking clears only the subtree and leaves ancestors as they are.
            if (e.Checked)
            {
                this.tvMenu.CheckAllNodes(e.Node.Nodes);
                SetCheckParentNode(e.Node);
            }
            else
            {
                this.tvMenu.UncheckAllNodes(e.Node.Nodes);
            }
        }

        /// <summary>
        /// Walks upward, checking each parent, until it reaches a child of the root, whose NodeID
        /// is "0". In the two-level tree built here a user's parent is the root, so nothing
        /// changes.
        /// </summary>
        private void SetCheckParentNode(TreeNode node)
        {
            if (node.ParentNode != null && node.ParentNode.NodeID != "0")
            {
                node.ParentNode.Checked = true;
                if (node.ParentNode.ParentNode.NodeID != "0")
                {
                    SetCheckParentNode(node.ParentNode);
                }
            }
        }
        #region 发送邮件
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Loads the sender mailbox settings by a fixed id; without them no mail is sent.
            Email_Pop emailPop=BLL.Common.MailHelper.getEmailPop("7EC5E991-B7A0-495A-90ED-2BE15370C959");
            if (emailPop == null)
            {
                ShowNotify("Please configure mailbox sender!", MessageBoxIcon.Warning);
                return;
            }
            string mailFrom = emailPop.EmailYx;
            string[] to = null;
            string[] to1 = null;
            string sub = string.Empty;
            string intext = string.Empty;
            string To = string.Empty;
            string Cc = string.Empty;
            string Attach = string.Empty;
            string[] Bcc = null;
            string strErrorMessage = "";
            List<string> Email = new List<string>();
            List<string> EmailYear = new List<string>();
            // Checked nodes are split by the safety suffix in their text: matching nodes go to
            // EmailYear, the rest to Email. The root and nodes with no email are skipped.
            foreach (TreeNode node in tvMenu.GetCheckedNodes())
            {
                if (node.NodeID != "0" && !string.IsNullOrEmpty(node.NavigateUrl))
                {
                    if (node.Text.Contains("特殊作业安全评估"))
                    {
                        EmailYear.Add(node.NavigateUrl);
                    }
                    else
                    {
                        Email.Add(node.NavigateUrl);
                    }
                }
            }

            // Distinct means an address checked on more than one node is mailed once per group.
            to = Email.ToList().Distinct().ToArray();
            to1 = EmailYear.ToList().Distinct().ToArray();
            try
            {
                if (to.Count() > 0)
                {
                    // The ordinary template is any whose name contains Evaluation but not Safety,
                    // and the first one's content is used.
                    var role = Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("Evaluation") && !x.EmailName.Contains("Safety"));
                    if (role.Count() > 0)
                    {
                        List<EmailUser> listU = UserEmail();
                        string strContent = role.Select(p => p.EmailContext).FirstOrDefault();
                        NameValueCollection datably = new NameValueCollection();
                        // The body is built from the template content with an empty
                        // NameValueCollection.
                        intext = common.TemplateHelper.BulidByFile2(strContent, datably);
                        // The full EmailUser list goes along with the recipients; on failure the
                        // message placed in strErrorMessage is shown.
                        if (MailHelper.SendNetMail(emailPop, mailFrom, to, "［提醒］承包商绩效评估", intext, To, Cc, Attach, Bcc, listU, ref strErrorMessage))
                        {
                            // Rebuilding the tree after a successful send clears all checks.
                            this.InitMenuTree();
                            ShowNotify("Send Successfully!", MessageBoxIcon.Success);
                        }
                        else
                        {
                            ShowNotify(strErrorMessage, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        ShowNotify("Template free", MessageBoxIcon.Warning);
                    }
                }
                // Runs whether or not the first group was sent, so with both groups checked two
                // notifications follow in turn and the same strErrorMessage variable is reused.
                if (to1.Count() > 0)
                {
                    // The safety template is one whose name contains both Evaluation and Safety.
                    var role = Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("Evaluation") && x.EmailName.Contains("Safety"));
                    if (role.Count() > 0)
                    {
                        List<EmailUser> listU = UserEmail();
                        string strContent = role.Select(p => p.EmailContext).FirstOrDefault();
                        NameValueCollection datably = new NameValueCollection();
                        intext = common.TemplateHelper.BulidByFile2(strContent, datably);
                        if (MailHelper.SendNetMail(emailPop, mailFrom, to1, "［提醒］特殊作业安全监护服务-承包商绩效评估", intext, To, Cc, Attach, Bcc, listU, ref strErrorMessage))
                        {
                            this.InitMenuTree();
                            ShowNotify("Send Successfully!", MessageBoxIcon.Success);
                        }
                        else
                        {
                            ShowNotify(strErrorMessage, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        ShowNotify("Template free", MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from template lookup, body building or sending is shown as a
                // notification; a send already made for the first group still stands.
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
            
    }
        #endregion

        #region 权限按钮方法
        private void GetButtonPower()
        {
            // Send is made visible only if the user's button list for this fixed menu id includes
            // Send; otherwise the button keeps the state set in markup.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "6D7D7BFC-57CD-40D5-BF4C-66C53C26B833");

            if (buttonList.Count() > 0)
            {
                //发送
                if (buttonList.Contains("Send"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }        
        #endregion
    }
}
