/*
 * Lists the login project's HJGL_EMaterialRegist records in a paged grid that can be filtered by
 * code and by a date range, and lets the user add, edit or delete them. BindGrid does all of the
 * loading: it builds a parameterised query from the current filter controls, runs it, and cuts out
 * the current page in memory. The first load, a "reloadGrid" postback, paging, page-size changes,
 * sorting, filter text changes and a completed delete all call it again. The add, edit and delete
 * actions each check CommonService.GetAllButtonPowerList for the same menu id, asking for the
 * action names "增加", "提交" and "删除".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EMaterialRegist : PageBase
    {
        #region 定义项
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first load, the page-size dropdown is set to the grid's configured PageSize,
            // so both show the same value before the first bind.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // Most postbacks rebind through their own event handlers; here only the event
                // argument "reloadGrid" causes a rebind.
                if (GetRequestEventArgument() == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOINs keep registrations whose compiler user or project row is missing;
            // those name columns then come back null. The WHERE clause limits rows to the login
            // project.
            string strSql = @"SELECT EMaterialRegist.EMaterialRegistId,EMaterialRegist.EMaterialRegistCode,EMaterialRegist.EMaterialRegistDate,EMaterialRegist.DeliveryMan,EMaterialRegist.UnitName,
                              EMaterialRegist.CompileDate,CompileManUser.UserName AS CompileManName,Project.ProjectId,Project.ProjectName 
                              FROM HJGL_EMaterialRegist AS EMaterialRegist LEFT JOIN Sys_User AS CompileManUser ON EMaterialRegist.CompileMan=CompileManUser.UserId
                              LEFT JOIN Base_Project AS Project ON EMaterialRegist.ProjectId=Project.ProjectId WHERE EMaterialRegist.ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            // The code filter is a substring match. Input " A1 " is trimmed and sent as "%A1%".
            // Blank or whitespace-only input adds no condition.
            if (!string.IsNullOrEmpty(this.txtEMaterialRegistCode.Text.Trim()))
            {
                strSql += " AND EMaterialRegist.EMaterialRegistCode LIKE @EMaterialRegistCode";
                listStr.Add(new SqlParameter("@EMaterialRegistCode", "%" + this.txtEMaterialRegistCode.Text.Trim() + "%"));
            }
            // The start bound is inclusive (>=). The empty check looks at the raw text, but the
            // trimmed text is what Funs.GetNewDateTime converts.
            if (!string.IsNullOrEmpty(this.txtStartTime.Text))
            {
                strSql += " AND EMaterialRegist.EMaterialRegistDate >= @StartDate";
                listStr.Add(new SqlParameter("@StartDate", BLL.Funs.GetNewDateTime(this.txtStartTime.Text.Trim())));
            }
            // The end bound is also inclusive (<=). Each filter adds a SQL fragment and a matching
            // parameter together, so the two lists stay in step.
            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND EMaterialRegist.EMaterialRegistDate <= @EndDate";
                listStr.Add(new SqlParameter("@EndDate", BLL.Funs.GetNewDateTime(this.txtEndTime.Text.Trim())));
            }
            // User input reaches the query only as SqlParameter values; only fixed text is
            // appended to strSql.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result before grid filtering and paging, so
            // the pager counts every matching row. For example, 45 rows with PageSize 20 gives 3
            // pages.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The whole project result is loaded on each bind, and the base page's
            // GetPagedDataTable takes the current page from it in memory.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 新增按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The add window opens only if the user has the "增加" right on this menu; otherwise a
            // warning notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7308FFE7-1C6F-4023-6666-0B9F103E289D", "增加"))
            {
                // The edit page is opened with an empty EMaterialRegistId in the query string.
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("EMaterialRegistEdit.aspx?EMaterialRegistId={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // Deleting requires the "删除" right on the same menu id used by add and edit.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7308FFE7-1C6F-4023-6666-0B9F103E289D", "删除"))
            {
                // With no rows selected, nothing is deleted and no message is shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is used as the record id for
                        // both delete calls.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        // The child items are deleted before the header record. One log entry is
                        // written for each deleted record.
                        BLL.HJGL_EMaterialRegistService.DeleteEMaterialRegistItem(this.CurrUser.LoginProjectId, id);
                        BLL.HJGL_EMaterialRegistService.DeleteEMaterialRegist(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊丝烘烤记录！");
                    }
                    // The grid is rebound once, after all selected records are gone.
                    BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Grid行双击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        private void EditData()
        {
            // Editing requires the "提交" right. Both the double-click and the edit menu come
            // through this method.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7308FFE7-1C6F-4023-6666-0B9F103E289D", "提交"))
            {
                // Stops with a warning when no row is selected; otherwise Grid1.SelectedRowID is
                // passed as the id to edit.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("EMaterialRegistEdit.aspx?EMaterialRegistId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 分页，排序
        /// <summary>
        /// Grid行索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页下拉索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 requires every dropdown value to be an integer string. The new size
            // takes effect on the rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sorting reloads from the database with the current filters.
            this.BindGrid();
        }

        /// <summary>
        /// Any control wired to this handler causes a fresh query built from all current filter
        /// values.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
    }
}
