/*
 * Lists contractor quality incident records, the EMC_Punishment rows flagged '2', in a paged,
 * sortable grid and controls who may open them. BindGrid builds the SQL from the current user's
 * role and the rblState choice, and every paging, sorting, filter or window-close event rebinds
 * through it. The edit paths all funnel into btnEdit_Click, which reloads the selected record and
 * opens the edit window only for the person or department that the record's state, SeType and
 * IsFrame point to. ConvertAudit repeats that routing to name the current handler for display, and
 * ConvertState maps the state to a status label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.ContractorQuality
{
    public partial class IncidentInvestigation : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Button visibility is decided once, on first load, from the buttons granted to
                // the current user.
                this.GetButtonPower();
                // New opens the edit window purely on the client, and the trailing return false
                // stops the click from posting back.
                this.btnNew.OnClientClick = Window1.GetShowReference("IncidentInvestigationEdit.aspx") + "return false;";
                // With no row selected, the grid's client-side alert fires instead of the delete.
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请选择一条记录！");
                // The confirm text embeds a client script reference that fills in the count of
                // selected rows when the dialog shows.
                btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                // Keeps the page-size dropdown in step with the grid's initial PageSize, so the
                // first change starts from the shown value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// Rebuilds the whole result set on every call. The base query joins the inspector, their
        /// department and the FO related data, and the role and filter checks then append extra
        /// conditions with their parameters.
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;

            strSql = @"select p.PunishmentId,
                                     p.PunishDate,
                                     p.Description,
                                     p.Violation_Inspector,
                                     p.CreateDate,
                                     p.Flag,
                                     p.States,
                                     u.UserName as CreateName,
                                     d.DepartLeader
                                     from EMC_Punishment p
                           left join Sys_User as u on u.UserId = p.Violation_Inspector
                           left join Base_Depart as d on d.DepartId = u.DepartId
                           left join Sys_User as du on du.UserId = d.DepartLeader
                           left join FC_SESRelatedData fo on fo.FO_NO = p.FO_NO
                           where Flag='2'  ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            var role = Sys_RoleService.GetRole(this.CurrUser.RoleId);
            // The system admin and users whose role name contains Contractor_Leader or CTE/D
            // Manager get the unfiltered list with the filter radio hidden; everyone else is
            // narrowed by the radio value.
            if (CurrUser.UserId == Const.sysglyUserId || role.RoleName.Contains("Contractor_Leader") || role.RoleName.Contains("CTE/D Manager"))
            {
                this.rblState.Hidden = true;
            }
            else
            {
                // Value 1 lists records waiting on this user. SSRC sees open audits addressed to
                // SSR; others see open audits addressed to their department or to themselves, plus
                // state-3 records whose coordinator step has ended, whose user-department step has
                // not started, and whose FO names them as main coordinator.
                if (rblState.SelectedValue == "1")
                {
                    if (role != null)
                    {
                        if (role.RoleName == "SSRC")
                        {
                            strSql += " and p.PunishmentId in (select PunishmentId from EMC_PunishmentAudit where AuditMan='SSR' and AuditDate is null)";

                        }
                        else
                        {
                            var user = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
                            if (user != null)
                            {
                                strSql += " and p.PunishmentId in (select PunishmentId from EMC_PunishmentAudit where ((AuditMan=@departId or AuditMan=@userid) and AuditDate is null) or (p.States='3' and p.MainCoordinatorEndDate is not null and p.UserDepStartDate is null and fo.Main_Coordinator=@userid))";
                                // Null department or user IDs become empty strings, so both
                                // parameters always carry a value.
                                listStr.Add(new SqlParameter("@departId", user.DepartId ?? string.Empty));
                                listStr.Add(new SqlParameter("@userid", this.CurrUser.UserId ?? string.Empty));
                            }
                        }
                    }
                }
                else if (rblState.SelectedValue == "2")
                {
                    // Value 2 lists records whose audit this user has already completed, meaning
                    // the audit row has an AuditDate.
                    strSql += " and p.PunishmentId in (select PunishmentId from EMC_PunishmentAudit where AuditMan=@userid and AuditDate is not null)";
                    listStr.Add(new SqlParameter("@userid", this.CurrUser.UserId.ToString()));
                }
                else if (rblState.SelectedValue == "3")
                {
                    // Value 3 lists records this user raised as Violation_Inspector; any other
                    // radio value adds no condition at all.
                    strSql += " AND p.Violation_Inspector=@userid";
                    listStr.Add(new SqlParameter("@userid", this.CurrUser.UserId.ToString()));
                }
            }

            // Each branch adds distinct parameter names, so no name repeats in the array.
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount takes the full row count before paging, so the pager knows the total
            // while the grid binds the table that GetPagedDataTable returns.
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Decides from the record's state whether the current user may open it for editing. A
        /// permitted user gets the edit window through a startup script, and anyone else gets an
        /// alert naming who should act. Every branch returns after its single action.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string punishmentId = Grid1.SelectedRowID;
            var punishment = BLL.PunishmentService.GetPunishmentById(punishmentId);
            if (punishment != null)
            {
                // The system admin may open any record except those in State_6 or State_7, and
                // skips all the role checks below.
                if (CurrUser.UserId == Const.sysglyUserId)
                {
                    if (punishment.States == Const.State_6)
                    {
                        ShowAlert("流程已结束，不能操作！");
                        return;
                    }
                    else if (punishment.States == Const.State_7)
                    {
                        ShowAlert("已拒绝，不能操作！");
                        return;
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                        return;
                    }
                }
                var role = BLL.Sys_RoleService.GetRole(this.CurrUser.RoleId);
                // In State_0 only the inspector who raised the record may edit; any other user in
                // that state gets neither a window nor an alert, since no later branch matches.
                if (CurrUser.UserId == punishment.Violation_Inspector && punishment.States == Const.State_0)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                    return;
                }
                else if (punishment.States == Const.State_1)
                {
                    // RoleName is trimmed, so a stored role with trailing spaces still matches
                    // SSRC.
                    if (role != null && role.RoleName.Trim() == "SSRC")
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                        return;
                    }
                    else
                    {
                        ShowAlert("您不是SSR，不能操作！");
                        return;
                    }
                }
                else if (punishment.States == Const.State_2)
                {
                    // State_2 routes by SeType and IsFrame. A SeType 1 framed record goes to the
                    // FO's main coordinator, a SeType 1 unframed record to the contract requester,
                    // and any other SeType to the PVT requester. A framed record without related
                    // data ends with no message.
                    if (punishment.SeType == "1")
                    {
                        if (punishment.IsFrame == true)
                        {
                            var sesReated = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                            if (sesReated != null)
                            {
                                if (CurrUser.UserId == sesReated.Main_Coordinator)
                                {
                                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                                    return;
                                }
                                else
                                {
                                    ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(sesReated.Main_Coordinator) + "，不能操作！");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (CurrUser.UserId == punishment.ContractRequester)
                            {
                                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                                return;
                            }
                            else
                            {
                                ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(punishment.ContractRequester) + "，不能操作！");
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (CurrUser.UserId == punishment.PVTRequester)
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                            return;
                        }
                        else
                        {
                            ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(punishment.PVTRequester) + "，不能操作！");
                            return;
                        }
                    }
                }
                else if (punishment.States == Const.State_3)
                {
                    var user = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
                    if (user != null)
                    {
                        // && binds tighter than ||, so the user-department step applies when the
                        // coordinator step ended more than three days ago or the department step
                        // has already started. A coordinator end four days back qualifies; two
                        // days back with no department start does not.
                        if (punishment.MainCoordinatorEndDate != null && punishment.MainCoordinatorEndDate.Value.AddDays(3) < DateTime.Now || punishment.UserDepStartDate != null)
                        {
                            // At that point only the user department of a framed record may act;
                            // an unframed record always gets the department alert.
                            if (punishment.IsFrame == true && user.DepartId == punishment.UserDep)
                            {
                                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                                return;
                            }
                            else
                            {
                                var depart = BLL.DepartService.GetDepartNameById(punishment.UserDep);
                                ShowAlert("您不是" + depart + "部门用户,不能操作！");
                                return;
                            }
                        }
                        else
                        {
                            var model = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                            if (model != null)
                            {
                                // Before that point, the FO's main coordinator or any user holding
                                // the contractor leader role may edit.
                                if (CurrUser.UserId == model.Main_Coordinator || CurrUser.RoleId == Const.Role_Contractor_LeaderId)
                                {
                                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                                    return;
                                }
                                else
                                {
                                    ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(model.Main_Coordinator) + "，不能操作！");
                                    return;
                                }
                            }
                        }
                    }
                }
                else if (punishment.States == Const.State_4)
                {
                    // State_4 belongs to the contract admin, and only for framed records.
                    if (punishment.IsFrame == true && CurrUser.UserId == punishment.ContractAdmin)
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                        return;
                    }
                    else
                    {
                        ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(punishment.ContractAdmin) + "，不能操作！");
                        return;
                    }
                }
                else if (punishment.States == Const.State_5)
                {
                    // The buyer acts in State_5 for an unframed SeType 1 or any SeType 2 record;
                    // every other case, including a framed SeType 1 record, falls through to the
                    // alert below.
                    if ((punishment.SeType == "1" && punishment.IsFrame == false) || punishment.SeType == "2")
                    {
                        if (CurrUser.UserId == punishment.Buyer)
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}", punishmentId, "编辑 - ")));
                            return;
                        }
                    }
                    ShowAlert("您不是" + BLL.Sys_UserService.GetUserNameByUserId(punishment.Buyer) + "，不能操作！");
                    return;
                }
                else if (punishment.States == Const.State_6)
                {
                    ShowAlert("流程已结束，不能操作！");
                    return;
                }
                else if (punishment.States == Const.State_7)
                {
                    ShowAlert("已拒绝，不能操作！");
                }
            }
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The menu and the double-click reuse the edit checks; btnEdit_Click ignores its
            // arguments, so nulls are passed.
            this.btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.btnEdit_Click(null, null);
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// Audit rows tied to the selected record are deleted first, then the record itself.
        /// </summary>
        private void DeleteData()
        {
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                string punishmentId = Grid1.SelectedRowID;
                var punishment = BLL.PunishmentService.GetPunishmentById(punishmentId);
                if (punishment != null)
                {
                    if (this.judgementDelete(punishmentId, false))
                    {
                        BLL.PunishmentAuditService.DeletePunishmentAuditByPunishmentId(punishmentId);
                        BLL.PunishmentService.DeletePunishmentById(punishmentId);
                    }
                }
                // Whenever a row was selected, the grid rebinds, a log entry is written and the
                // success notice shows.
                this.BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除承包商质量事件调查");
                ShowNotify("删除成功！");
            }
        }

        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请选择一行记录！");
                return;
            }
            string punishmentId = Grid1.SelectedRowID;
            // The view path only adds view=1 to the query string; unlike edit, it runs no state or
            // user check.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("IncidentInvestigationEdit.aspx?punishmentId={0}&view=1", punishmentId, "查看 - ")));
        }

        private bool judgementDelete(string id, bool isShow)
        {
            string alertInfo = string.Empty;
            if (string.IsNullOrEmpty(alertInfo))
            {
                return true;
            }
            if (isShow)
            {
                Alert.ShowInTop(alertInfo);
            }
            return false;
        }

        /// <summary>
        /// Closing the edit window rebinds the grid, so changes made there show in the list.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging, page-size and sort handlers only store the new grid setting and rebind,
            // since BindGrid queries afresh each time.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }

        private void GetButtonPower()
        {
            // Fetches the buttons granted to this user for this menu. New is unhidden when Add is
            // granted, and both delete buttons are unhidden when Delete is granted; an empty list
            // changes nothing.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "493D726E-FF86-4A76-A65B-CB14F02195D2");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains(BLL.Const.BtnAdd))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains(BLL.Const.BtnDelete))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }

        /// <summary>
        /// Names the current handler for a grid row by reloading its record and following the same
        /// routing as btnEdit_Click. It gives SSR for State_1, the coordinator, requester or PVT
        /// requester for State_2, the user department or main coordinator for framed State_3, the
        /// contract admin for framed State_4, and the buyer for State_5. Other states, and unframed
        /// State_3 or State_4, give an empty string.
        /// </summary>
        protected string ConvertAudit(object punishmentId)
        {
            string audit = string.Empty;
            if (!string.IsNullOrEmpty(punishmentId.ToString()))
            {
                var punishment = BLL.PunishmentService.GetPunishmentById(punishmentId.ToString());
                if (punishment != null)
                {
                    if (punishment.States == Const.State_1)
                    {
                        audit = "SSR";
                    }
                    else if (punishment.States == Const.State_2)
                    {
                        if (punishment.SeType == "1")
                        {
                            if (punishment.IsFrame == true)
                            {
                                var sesReated = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                                if (sesReated != null)
                                {
                                    audit = BLL.Sys_UserService.GetUserNameByUserId(sesReated.Main_Coordinator);
                                }
                            }
                            else
                            {
                                audit = BLL.Sys_UserService.GetUserNameByUserId(punishment.ContractRequester);
                            }
                        }
                        else
                        {
                            audit = BLL.Sys_UserService.GetUserNameByUserId(punishment.PVTRequester);
                        }
                    }
                    else if (punishment.States == Const.State_3)
                    {
                        if (punishment.IsFrame == true)
                        {
                            // Uses the same three-day rule as the edit check: the department name
                            // once the coordinator step is over three days past or the department
                            // step has started, otherwise the coordinator's name.
                            if (punishment.MainCoordinatorEndDate != null && punishment.MainCoordinatorEndDate.Value.AddDays(3) < DateTime.Now || punishment.UserDepStartDate != null)
                            {
                                audit = BLL.DepartService.GetDepartNameById(punishment.UserDep);
                            }
                            else
                            {
                                var model = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                                if (model != null)
                                {
                                    audit = BLL.Sys_UserService.GetUserNameByUserId(model.Main_Coordinator);
                                }
                            }
                        }

                    }
                    else if (punishment.States == Const.State_4)
                    {
                        if (punishment.IsFrame == true)
                        {
                            audit = BLL.Sys_UserService.GetUserNameByUserId(punishment.ContractAdmin);
                        }
                    }
                    else if (punishment.States == Const.State_5)
                    {
                        audit = BLL.Sys_UserService.GetUserNameByUserId(punishment.Buyer);
                    }
                }
            }
            return audit;
        }

        /// <summary>
        /// Gives the status label for a row by reloading its record: fixed texts for State_0,
        /// State_6 and State_7, and for every other state a paused or in-progress label chosen by
        /// the Pause flag.
        /// </summary>
        protected string ConvertState(object punishmentId)
        {
            string state = string.Empty;
            if (!string.IsNullOrEmpty(punishmentId.ToString()))
            {
                var punishment = BLL.PunishmentService.GetPunishmentById(punishmentId.ToString());
                if (punishment != null)
                {
                    if (punishment.States == Const.State_0)
                    {
                        state = "发起";
                    }
                    else if (punishment.States == Const.State_6)
                    {
                        state = "已完成";
                    }
                    else if (punishment.States == Const.State_7)
                    {
                        state = "已拒绝";
                    }
                    else
                    {
                        if (punishment.Pause == true)
                        {
                            state = "已暂停";
                        }
                        else
                        {
                            state = "进行中";
                        }
                    }
                }
            }
            return state;
        }
        /// <summary>
        /// Changing the filter radio rebinds the grid with the newly selected condition.
        /// </summary>
        protected void rblState_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
