/*
 * Lists welding-material usage plans in a paged, filterable grid and lets users add, edit,
 * confirm, audit, finish, import and delete them. On first load it cancels overdue plans that have
 * no issued material, then binds the grid. Every filter, sort, page-size, page-change and
 * Window1-close event funnels into BindGrid, which builds one SQL query from the current control
 * values and binds the filtered, paged result to Grid1. Add, edit, confirm, audit and delete first
 * check button permission through CommonService with the same menu id plus an action name, then
 * act on Grid1's selected or checked rows and rebind.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlan : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup, overdue cancellation and the first bind run only on the initial GET;
            // postbacks keep control state and rebind through their own handlers.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's configured PageSize, so
                // ddlPageSize_SelectedIndexChanged starts from the real value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Fills the project filter from the projects returned for the current user, then
                // adds the please-select entry via Funs.FineUIPleaseSelect.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                // Picks plans whose OrderDate is before today (style 120 gives the date part as
                // yyyy-mm-dd), that are not cancelled and have no Weld_UsingMat row. For example,
                // a plan ordered yesterday with nothing issued is selected; one with an issue
                // record is not.
                string sql = @"SELECT p.UsingPlanId FROM dbo.Weld_UsingPlan p 
                                    WHERE p.OrderDate<CONVERT(char(10),GetDate(),120) 
                                          AND p.IsCancel=0 
                                          AND (SELECT COUNT(*) FROM dbo.Weld_UsingMat u WHERE u.UsingPlanId=p.UsingPlanId)=0";
                DataTable tb = SQLHelper.GetDataTableRunText(sql, null);
                if (tb.Rows.Count > 0)
                {
                    // Each overdue plan is cancelled with the given reason text before BindGrid
                    // runs, so the first grid already shows them as cancelled.
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        string useId = tb.Rows[i]["UsingPlanId"].ToString();
                        BLL.UsingPlanService.UpdateIsCancel(useId,"超时未领用");
                    }
                }
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The user's project ids come back as one string; it is matched with CHARINDEX below
            // instead of an IN list.
            string CurUnitId = BLL.Project_UserService.GetStrProjectIds(this.CurrUser.UserId);
            // UsedAmount is total issued minus total recycled for the plan, each ISNULL-guarded to
            // 0. For example, issues of 10 and 2 with a recycle of 3 give 9. InPutMan shows the
            // system user's name, else the welder's name, else an empty string when no one is set.
            string strSql = @"SELECT UsingPlan.UsingPlanId, UsingPlan.WeldId, UsingPlan.ProjectId, UsingPlan.UsePosition,team.TeamGroupName,UsingPlan.STE_Name,
                                     unit.UnitName AS UsingUnit,UsingPlan.Amount, UsingPlan.UsingManOne,  UsingPlan.InPutDate,
                                     UsingPlan.OrderDate,UsingPlan.OrderTime, UsingPlan.CancelDate,UsingPlan.IsNeedConfirm,
                                     (CASE UsingPlan.IsSteelStru WHEN 1 THEN '是' WHEN 0 THEN '否' ELSE '' END) AS IsSteelStru,
                                     (CASE UsingPlan.IsSubmit WHEN 1 THEN '是' WHEN 0 THEN '否' ELSE '' END) AS IsSubmit,
                                     (CASE UsingPlan.IsCancel WHEN 1 THEN '是' WHEN 0 THEN '否' ELSE '' END) AS IsCancel,
                                     Weld.WeldCode,Weld.WeldName,Weld.WeldSpec,WeldType.WeldUnit,WeldType.WeldTypeName,
                                     Project.ProjectCode,Welder.WED_Name AS UsingManOneName,UsingPlan.IsSubmit AS WelderAudit,
									 (CASE WHEN UsingPlan.InPutMan IS NOT NULL THEN (CASE WHEN userInput.UserName IS NOT NULL THEN userInput.UserName ELSE welderInput.WED_Name END)
									           ELSE '' END) AS InPutMan,
									 --man.UserName AS InPutMan,
                                     ((SELECT ISNULL(SUM(ISNULL(us.Amount,0)),0) FROM dbo.Weld_UsingMat us WHERE us.UsingPlanId=UsingPlan.UsingPlanId)-
                                     (SELECT ISNULL(SUM(ISNULL(re.RecycleAmount,0)),0) FROM dbo.Weld_RecycleMat re WHERE re.UsingPlanId=UsingPlan.UsingPlanId))
                                     AS UsedAmount,(CASE UsingPlan.IsFinish WHEN 1 THEN '是' WHEN 0 THEN '否' ELSE NULL END) AS IsFinish
                              FROM dbo.Weld_UsingPlan AS UsingPlan
                                   LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=UsingPlan.WeldId
                                   LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId =UsingPlan.ProjectId
                                   LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                                   LEFT JOIN dbo.HJGL_BS_Welder AS Welder ON Welder.WED_ID = UsingPlan.UsingManOne
								   LEFT JOIN dbo.Base_Unit unit ON unit.UnitId=UsingPlan.UsingUnit
								   LEFT JOIN dbo.Sys_User AS userInput ON userInput.UserId=UsingPlan.InPutMan
								   LEFT JOIN dbo.HJGL_BS_Welder AS welderInput ON welderInput.WED_ID=UsingPlan.InPutMan
								   LEFT JOIN dbo.Base_TeamGroup team ON team.TeamGroupId = UsingPlan.TeamGroupId
                             WHERE Project.IsClosed=0";

            // User-typed values go in as SqlParameters rather than being concatenated into strSql.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Value "0" keeps plans that are not cancelled and have no issue record, "1" keeps
            // plans with at least one issue record, and any other value keeps cancelled plans.
            if (this.rblUsed.SelectedValue == "0")
            {
                strSql += " AND IsCancel=0 AND (SELECT COUNT(*) FROM dbo.Weld_UsingMat u WHERE u.UsingPlanId=UsingPlan.UsingPlanId)=0 ";
            }
            else if (this.rblUsed.SelectedValue == "1")
            {
                strSql += " AND (SELECT COUNT(*) FROM dbo.Weld_UsingMat u WHERE u.UsingPlanId=UsingPlan.UsingPlanId)>0 ";
            }
            else
            {
                strSql += " AND IsCancel=1";
            }
            // The project filter is skipped while the dropdown's selected value is the string
            // "null".
            if (this.drpProjectId.SelectedValue != "null")
            {
                strSql += " AND UsingPlan.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.drpProjectId.SelectedValue));
            }
            // For any account other than "gly", rows are kept only when their ProjectId occurs
            // somewhere inside the user's project-id string.
            if (this.CurrUser.Account != "gly")
            {
                strSql += " AND CHARINDEX(UsingPlan.ProjectId,@ProjectIds)>0";
                listStr.Add(new SqlParameter("@ProjectIds", CurUnitId));
            }

            // Each text filter is trimmed and wrapped in % wildcards, so it matches anywhere in
            // the field; empty boxes add no condition.
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND Weld.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtUsingMan.Text.Trim()))
            {
                strSql += " AND Welder.WED_Name LIKE @UsingMan";
                listStr.Add(new SqlParameter("@UsingMan", "%" + this.txtUsingMan.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtInputMan.Text.Trim()))
            {
                // Repeats the select-list CASE expression, because a WHERE clause cannot refer to
                // the InPutMan alias.
                strSql += " AND (CASE WHEN UsingPlan.InPutMan IS NOT NULL THEN (CASE WHEN userInput.UserName IS NOT NULL THEN userInput.UserName ELSE welderInput.WED_Name END) ELSE '' END) LIKE @InputMan";
                listStr.Add(new SqlParameter("@InputMan", "%" + this.txtInputMan.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtUsingUnit.Text.Trim()))
            {
                strSql += " AND unit.UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUsingUnit.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before the grid's column filters
            // are applied by GetFilteredTable.
            Grid1.RecordCount = tb.Rows.Count;
            // The filtered table is handed to GetPagedDataTable with Grid1, and its result becomes
            // the grid's data source.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 下拉框change事件
        /// <summary>
        /// 项目change事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 排序、分页
        /// <summary>
        /// 领用状态选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblUsed_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_RowCommand(object sender, FineUIPro.GridCommandEventArgs e)
        {
            if (e.CommandName == "ConfirmFinish")
            {
                // Acts on the grid's selected row id, not on the row whose link was clicked.
                if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
                {
                    var usingPlan = BLL.UsingPlanService.GetUsingPlanById(Grid1.SelectedRowID);
                    // A plan with IsFinish null or false can still be finished; a true value only
                    // shows a notice.
                    if (usingPlan.IsFinish ==null || usingPlan.IsFinish == false)
                    {
                        string url = string.Format("../../FingerMark/FingerConfirm.aspx?keyId={0}&flag=2&grid=4", Grid1.SelectedRowID, "编辑 - ");
                        // Saves the plan id into Window2's state, then shows the FingerConfirm
                        // page in it with that id as keyId plus the flag and grid query values.
                        PageContext.RegisterStartupScript(Window2.GetSaveStateReference(Grid1.SelectedRowID) + Window2.GetShowReference(url));
                    }
                    else
                    {
                        ShowNotify("该领料计划已完成");
                    }
                }
            }
        }

        protected void Grid1_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            DataRowView row = e.DataItem as DataRowView;
            // Runs one database lookup per bound row to fetch the plan by its row id.
            var usingPlan = BLL.UsingPlanService.GetUsingPlanById(e.RowID);
            if (usingPlan != null)
            {
                // When InPutMan does not resolve to a welder, the WelderAudit checkbox cell gets
                // the hidethis class; btnAudit_Click uses the same welder test when deciding which
                // rows to submit.
                var user = BLL.HJGL_PersonManageService.GetWelderByWenId(usingPlan.InPutMan);
                if (user == null)
                {
                    CheckBoxField col = Grid1.FindColumn("WelderAudit") as CheckBoxField;
                    e.CellCssClasses[col.ColumnIndex] = "hidethis";
                }
            }
        }

        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // The grid's page state is updated first because BindGrid reads Grid1 when paging the
            // table.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding, so the paging step
            // can use them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value must parse as an integer; Convert.ToInt32 throws otherwise.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, FineUIPro.WindowCloseEventArgs e)
        {
            // Rebinds after the edit window closes so new or changed plans appear.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Shared by the filter text boxes so a text change reruns the query with the new
            // filter values.
            this.BindGrid();
        }

        #region 增加页面
        /// <summary>
        /// 增加页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Opens UsingPlanEdit with an empty UsingPlanId in Window1 only when the user holds
            // the add permission; otherwise nothing happens.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E7D2D4F1-99D7-4920-8D16-C802F37E2D17", "增加"))
            {
                string url = "UsingPlanEdit.aspx?UsingPlanId={0}";
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format(url, string.Empty, "编辑 - ")));
            }
        }
        #endregion

        #region 双击事件
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            this.EditData();
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Both the row double-click and the context-menu edit route here, so the permission
            // and issued-material checks apply to both paths.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E7D2D4F1-99D7-4920-8D16-C802F37E2D17", "修改"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string cId = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(cId))
                {
                    // A plan that already has an issue record cannot be edited; only plans with no
                    // Weld_UsingMat record open in Window1.
                    var Using = BLL.UsingMatService.GetUsingMatByPlanId(cId);
                    if (Using==null)
                    {
                        string url = "UsingPlanEdit.aspx?UsingPlanId={0}";
                        PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format(url, cId, "编辑 - ")));
                    }
                    else
                    {
                        Alert.ShowInTop("已有领用，不能修改！", MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 领用审核确认按钮事件（领用方操作）
        /// <summary>
        /// 领用审核确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            // Needs the audit permission on the same menu id used by the other buttons.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E7D2D4F1-99D7-4920-8D16-C802F37E2D17", "审核"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                // The variable holds the selected plan id, which is used to load the plan.
                string weldId = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(weldId))
                {
                    var usingPlan = BLL.UsingPlanService.GetUsingPlanById(weldId);
                    // Only the unit named as the plan's using unit may confirm it.
                    if (usingPlan.UsingUnit == this.CurrUser.UnitId)
                    {
                        if (usingPlan!=null && usingPlan.IsNeedConfirm==true)
                        {
                            // Clears IsNeedConfirm for plans flagged as needing confirmation, then
                            // rebinds so the grid shows the new state.
                            BLL.UsingPlanService.UpdateIsNeedConfirm(usingPlan.UsingPlanId,false);
                            Alert.ShowInTop("已审核确认！", MessageBoxIcon.Success);
                            this.BindGrid();
                        }
                        else
                        {
                            Alert.ShowInTop("正常计划不用确认！", MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        Alert.ShowInTop("非本单位数据，不能审核确认！", MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 审核按钮事件(施工方操作）
        /// <summary>
        /// 单找施工人员复选框审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            // Audits by checkbox rather than by row selection: every row of the current page is
            // inspected.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E7D2D4F1-99D7-4920-8D16-C802F37E2D17", "审核"))
            {
                bool isChecked = false;
                CheckBoxField col = Grid1.FindColumn("WelderAudit") as CheckBoxField;
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    // DataKeys is indexed by the row position on the current page, matching
                    // GetCheckedState(i) below.
                    string id = Grid1.DataKeys[i][0].ToString();
                    Model.Weld_UsingPlan plan = BLL.UsingPlanService.GetUsingPlanById(id);
                    var welder = BLL.HJGL_PersonManageService.GetWelderByWenId(plan.InPutMan);
                    // A row is submitted only when its WelderAudit box is checked and its InPutMan
                    // resolves to a welder, so rows entered by system users are skipped even if
                    // checked.
                    if (col.GetCheckedState(i)&&welder!=null)
                    {
                        BLL.UsingPlanService.UpdateIsSubmit(id);
                        isChecked = true;
                    }
                }
                // isChecked turns true only if at least one row passed; otherwise the user is told
                // to pick records and no rebind happens.
                if (isChecked)
                {
                    this.BindGrid();
                    ShowNotify("所选记录已审核!",MessageBoxIcon.Success);
                }
                else
                {
                    Alert.ShowInTop("请选择要审核的记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除方法
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E7D2D4F1-99D7-4920-8D16-C802F37E2D17", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    // The validation message is shown only for a single-row delete, so a multi-row
                    // delete does not raise one alert per row.
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // Each selected row index is mapped to its plan id through DataKeys.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();                        
                        if (judgementDelete(id, isShow))
                        {
                            // Deletes the plan and writes one log entry per deleted row.
                            BLL.UsingPlanService.DeleteUsingPlanById(id);

                            BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除领料计划录入");
                        }
                    }
                    // The grid is rebound and success is reported after the loop, whatever
                    // individual rows were rejected.
                    this.BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除验证方法
        /// </summary>
        /// <param name="rowID"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID,bool isShow)
        {
            string delMes=string.Empty;
            if (string.IsNullOrEmpty(delMes)) return true;
            // The message is shown only when the caller passed isShow; the method then returns
            // false so the row is kept.
            if (isShow)
            {
                Alert.ShowInTop(delMes);
            }
            return false;
        }
        #endregion
        
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Opens the import page in Window2 with no permission check.
            PageContext.RegisterStartupScript(Window2.GetShowReference(string.Format("UsingPlanImport.aspx", "导入 - ")));
        }
    }
}
