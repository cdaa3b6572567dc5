/*
 * Lists notices in a paged grid and dispatches the row and toolbar actions that open, release or
 * delete them. BindGrid filters the notice view by the scope radio, notice code and compile-date
 * range, sets the pager's record count, then asks GetPagedDataTable for the current page, which
 * rebuilds the same filtered list and slices it. Row commands and buttons check button permissions
 * through GetRolePowerBySystemMenuId, which always uses one fixed menu id. Each action then opens
 * a popup page, toggles release, or deletes a notice with its sign records. Every data change,
 * page change and popup close ends with a rebind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.Notice
{
    public partial class Notice : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, because postbacks keep the control state they
            // already have.
            if (!IsPostBack)
            {
                // Hides toolbar buttons the user lacks rights for before the first render.
                GetButtonPower();
                // Appending "return false" stops the button from posting back, so the click only
                // opens Window2 on the client.
                this.btnFinalFile.OnClientClick = Window2.GetShowReference("NoticeFinalFile.aspx") + "return false";

                // Makes the dropdown show the grid's current page size so both agree before the
                // first bind.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 类型更改事件
        /// <summary>
        /// 类型更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 文本更改事件
        /// <summary>
        /// 文本更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Computes the filtered row count for the pager, then takes the page slice from
        /// GetPagedDataTable, which repeats this query; the two filter chains must stay identical
        /// or RecordCount will not match the rows being paged.
        /// </summary>
        private void BindGrid()
        {
            // Loads the whole view, ordered by NoticeCode, into memory; every later filter runs on
            // this list, not in the database.
            List<Model.View_Common_Notice> getView = (from x in Funs.DB.View_Common_Notice orderby x.NoticeCode select x).ToList();
            // Scope "0" keeps only notices owned by the login system, and also by the login
            // project when one is set.
            if (this.rblType.SelectedValue == "0")
            {
                if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
                {
                    getView = getView.Where(e => e.SystemId == this.CurrUser.LoginSystemId && e.ProjectId == this.CurrUser.LoginProjectId).ToList();
                }
                else
                {
                    getView = getView.Where(e => e.SystemId == this.CurrUser.LoginSystemId).ToList();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
                {
                    // The other scope with a project keeps released notices whose access lists
                    // name this system (id followed by "#") and this project. It also keeps the
                    // user's own system-and-project notices whether released or not. For example,
                    // system id "S1" matches an AccessSystemId of "S1#S2#".
                    getView = getView.Where(e => (e.IsRelease == true && e.AccessSystemId.Contains(this.CurrUser.LoginSystemId + "#") && e.AccessProjectId.Contains(this.CurrUser.LoginProjectId)) || (e.SystemId == this.CurrUser.LoginSystemId && e.ProjectId == this.CurrUser.LoginProjectId)).ToList();
                }
                else
                {
                    // Without a project, IsRelease must be true in both branches, so unreleased
                    // notices of the own system are not shown here.
                    getView = getView.Where(e => e.IsRelease == true && (e.AccessSystemId.Contains(this.CurrUser.LoginSystemId + "#") || e.SystemId == this.CurrUser.LoginSystemId)).ToList();
                }
                
            }
            // Notice code is trimmed and matched as a substring, so "01" also matches "2301".
            if (!string.IsNullOrEmpty(this.txtNoticeCode.Text.Trim()))
            {
                getView = getView.Where(e => e.NoticeCode.Contains(this.txtNoticeCode.Text.Trim())).ToList();
            }

            // Both date bounds are inclusive and are parsed through Funs.GetNewDateTime for each
            // row compared.
            if (!string.IsNullOrEmpty(this.txtSartTime.Text.Trim()))
            {
                getView = getView.Where(e => e.CompileDate >= Funs.GetNewDateTime(this.txtSartTime.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text.Trim()))
            {
                getView = getView.Where(e => e.CompileDate <= Funs.GetNewDateTime(this.txtEndTime.Text.Trim())).ToList();
            }

            // The total after filtering drives the pager's page count, not the size of the page
            // shown.
            Grid1.RecordCount = getView.Count();
            // PageIndex and PageSize are set by the paging handlers before they call BindGrid, so
            // the slice reflects the latest choice.
            List<Model.View_Common_Notice> tb = GetPagedDataTable(Grid1.PageIndex, Grid1.PageSize);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 获取分页后的数据
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        private List<Model.View_Common_Notice> GetPagedDataTable(int pageIndex, int pageSize)
        {
            List<Model.View_Common_Notice> table = new List<Model.View_Common_Notice>();

            // Same query and filter order as BindGrid, so the indexes below refer to the same
            // ordered rows that were counted.
            table = (from x in Funs.DB.View_Common_Notice orderby x.NoticeCode select x).ToList();
            if (this.rblType.SelectedValue == "0")
            {
                if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
                {
                    table = table.Where(e => e.SystemId == this.CurrUser.LoginSystemId && e.ProjectId == this.CurrUser.LoginProjectId).ToList();
                }
                else
                {
                    table = table.Where(e => e.SystemId == this.CurrUser.LoginSystemId).ToList();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
                {
                    table = table.Where(e => (e.IsRelease == true && e.AccessSystemId.Contains(this.CurrUser.LoginSystemId + "#") && e.AccessProjectId.Contains(this.CurrUser.LoginProjectId)) || (e.SystemId == this.CurrUser.LoginSystemId && e.ProjectId == this.CurrUser.LoginProjectId)).ToList();
                }
                else
                {
                    table = table.Where(e => e.IsRelease == true && (e.AccessSystemId.Contains(this.CurrUser.LoginSystemId + "#") || e.SystemId == this.CurrUser.LoginSystemId)).ToList();
                }

            }
            if (!string.IsNullOrEmpty(this.txtNoticeCode.Text.Trim()))
            {
                table = table.Where(e => e.NoticeCode.Contains(this.txtNoticeCode.Text.Trim())).ToList();
            }

            if (!string.IsNullOrEmpty(this.txtSartTime.Text.Trim()))
            {
                table = table.Where(e => e.CompileDate >= Funs.GetNewDateTime(this.txtSartTime.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text.Trim()))
            {
                table = table.Where(e => e.CompileDate <= Funs.GetNewDateTime(this.txtEndTime.Text.Trim())).ToList();
            }

            List<Model.View_Common_Notice> getPagedTable = new List<Model.View_Common_Notice>();
            // For example, pageIndex 2 and pageSize 10 give rows 20 to 29. With 25 rows, rowend is
            // clamped to 25 and rows 20 to 24 are returned. If rowbegin is at or past the count,
            // the loop never runs and the page is empty.
            int rowbegin = pageIndex * pageSize;
            int rowend = (pageIndex + 1) * pageSize;
            if (rowend > table.Count())
            {
                rowend = table.Count();
            }
            for (int i = rowbegin; i < rowend; i++)
            {
                getPagedTable.Add(table[i]);
            }

            return getPagedTable;
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before rebinding, because GetPagedDataTable reads it
            // from the grid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        #endregion

        #region 分页下拉选择
        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is applied with the existing PageIndex, and then the grid is rebound.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 表头筛选
        /// <summary>
        /// 表头筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinds with the page's current filter controls.
            BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the list after a popup that may have added or edited a notice is closed.
            this.BindGrid();
        }
        #endregion

        #region 行命令
        /// <summary>
        /// 行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The row's first data key is the notice id; the notice is reloaded so state checks
            // use stored values, not grid text.
            string noticeId = Grid1.DataKeys[e.RowIndex][0].ToString();
            Model.Common_Notice notice = BLL.Common_NoticeService.GetNoticeByNoticeId(noticeId);
            // If the notice no longer exists, the command does nothing and the grid is not
            // rebound.
            if (notice != null)
            {
                // Opening requires the 审核 right. A completed notice only raises an alert. A notice
                // in the compile state opens AddNotice. Any other state opens NoticeSign, and only
                // for the notice's designated signer or the system-admin user id.
                if (e.CommandName == "click")     //编辑
                {
                    if (GetRolePowerBySystemMenuId("审核"))
                    {
                        if (notice.State == BLL.Const.Common_Notice_ApproveCompleted)
                        {
                            // A browser alert is raised through the ASP.NET ScriptManager here
                            // instead of ShowNotify.
                            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "_alert", "alert('此通知已经办理完结！')", true);
                        }
                        else
                        {
                            if (notice.State == BLL.Const.Common_Notice_Compile)
                            {
                                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AddNotice.aspx?noticeId={0}", noticeId, "编辑 - ")));
                            }
                            else
                            {
                                // The sign record is looked up by notice id so its SignMan can be
                                // compared with the current user.
                                Model.Common_NoticeSign noticeSign = BLL.Common_NoticeSignService.GetNoticeSignByNoticeId(noticeId);
                                if (this.CurrUser.UserId == noticeSign.SignMan || this.CurrUser.UserId == BLL.Const.sysglyUserId)
                                {
                                    if (notice.State == BLL.Const.Common_Notice_Compile)
                                    {
                                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AddNotice.aspx?noticeId={0}", noticeId, "编辑 - ")));
                                    }
                                    else
                                    {
                                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("NoticeSign.aspx?noticeId={0}", noticeId, "编辑 - ")));
                                    }
                                }
                                else
                                {
                                    ShowNotify("你不是指定的办理人,不能操作此条信息！", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                        return;
                    }
                   
                }

                // Release toggling requires the 发布 right and an approval-completed state. A null
                // IsRelease converts to false, so the first toggle sets it to true.
                if (e.CommandName == "upIsRelease")         //发布/取消发布
                {
                    if (GetRolePowerBySystemMenuId("发布"))
                    {
                        if (notice.State == BLL.Const.Common_Notice_ApproveCompleted)       //判断是否已办理完成，true:可以发布，false：不能发布
                        {
                            if (Convert.ToBoolean(notice.IsRelease))
                            {
                                notice.IsRelease = false;
                            }
                            else
                            {
                                notice.IsRelease = true;
                            }
                            // Saves first, then rebinds so the release column and the
                            // released-only scope show the new value.
                            BLL.Common_NoticeService.UpdateNotice(notice);
                            BindGrid();
                        }
                        else
                        {
                            ShowNotify("此条信息未办理完成，不能发布！", MessageBoxIcon.Warning);
                            return;
                        }

                    }
                    else
                    {
                        ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Viewing details needs no permission check. Flag "1" opens the final-file page in
                // Window2; any other flag opens the sign details in Window1.
                if (e.CommandName == "particular")     //显示详细
                {
                    if (notice.Flag == "1")
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("NoticeFinalFile.aspx?noticeId={0}", noticeId, "编辑 - ")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("NoticeSignParticular.aspx?noticeId={0}", noticeId, "编辑 - ")));
                    }
                }

                // Deletion needs the 删除 right and is allowed only in scope "0", the user's own
                // notices.
                if (e.CommandName == "del")     //删除
                {
                    if (GetRolePowerBySystemMenuId("删除") && this.rblType.SelectedValue == "0")
                    {
                        var path = Server.MapPath("~/");
                        path = path.Substring(0, path.Length - 1);
                        // Sign records are deleted before their notice, and one log entry is
                        // written per deleted notice.
                        BLL.Common_NoticeSignService.DeleteNoticeSignByNoticeId(noticeId);
                        BLL.Common_NoticeService.DeleteNotice(noticeId);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除通知");
                        BindGrid();
                    }
                    else
                    {
                        ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
        }
        #endregion

        #region 新建按钮
        /// <summary>
        /// 新建按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Needs the 编制 right; AddNotice is opened without a notice id to create a new notice.
            if (GetRolePowerBySystemMenuId("编制"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AddNotice.aspx", "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 删除
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Uses the same rule as the row delete. Each selected row is deleted and logged
            // separately, and the grid is rebound once after the loop.
            if (GetRolePowerBySystemMenuId("删除") && this.rblType.SelectedValue == "0")
            {
                // Returns without any message when no rows are selected.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    return;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string noticeId = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.Common_NoticeSignService.DeleteNoticeSignByNoticeId(noticeId);
                    BLL.Common_NoticeService.DeleteNotice(noticeId);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除通知");
                }
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Button hiding applies only when logged into System_1; in other systems the delete
            // button stays visible.
            if (CurrUser.LoginSystemId == BLL.Const.System_1)
            {
                if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5", "删除"))
                {
                    this.btnMenuDelete.Hidden = true;
                }

                if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5", "修改"))
                {
                    this.btnMenuDelete.Hidden = true;
                }
            }
        }

        /// <summary>
        /// 判断有没有相应的权限
        /// </summary>
        /// <param name="btnType">菜单功能按钮类型</param>
        /// <returns></returns>
        private bool GetRolePowerBySystemMenuId(string btnType)
        {
            // All permission checks use this one fixed menu id, so the result depends only on
            // project, user and button label.
            bool flag = BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5", btnType);
            return flag;
        }
        #endregion
    }
}
