/*
 * Lists material-to-procedure matches from the HJGL_View_MatchedProcedureMaterial view. A radio
 * choice splits rows with no welding procedure from rows that have one, and a steel-name search
 * narrows the list. Every grid event, search change, state change and the edit window's close
 * calls BindGrid. BindGrid rebuilds and runs the query, counts the rows, then passes the table
 * through GetFilteredTable and GetPagedDataTable before binding. Double-click or the menu edit
 * opens SelectWeldingProcedure.aspx in Window1 for the selected row; the menu delete, after a
 * button permission check, removes only rows with no welding procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class MatchedProcedureMaterial : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Setting the page-size drop-down from the grid's own PageSize keeps the two in
                // step before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }


        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT MatchedProcedureMaterial.MatchedProcedureMaterialId,MatchedProcedureMaterial.ProjectId,MatchedProcedureMaterial.STE_ID1,MatchedProcedureMaterial.STE_Name1,MatchedProcedureMaterial.STE_ID2,MatchedProcedureMaterial.STE_Name2,MatchedProcedureMaterial.MaterialClass1,MatchedProcedureMaterial.MaterialClass2,MatchedProcedureMaterial.MaterialGroup1,MatchedProcedureMaterial.MaterialGroup2,MatchedProcedureMaterial.Specifications,MatchedProcedureMaterial.WeldingMethodId,MatchedProcedureMaterial.WME_Name,MatchedProcedureMaterial.Thickness,MatchedProcedureMaterial.Dia,MatchedProcedureMaterial.IsHotTreatment,MatchedProcedureMaterial.IsHotTreatmentName,MatchedProcedureMaterial.WeldingProcedureId,MatchedProcedureMaterial.WeldingPosition,MatchedProcedureMaterial.WeldingProcedureCode,MatchedProcedureMaterial.EvaluationCriteria,MatchedProcedureMaterial.WeldingProcessCardId,MatchedProcedureMaterial.WeldingProcessCardCode,MatchedProcedureMaterial.State,MatchedProcedureMaterial.Remark FROM HJGL_View_MatchedProcedureMaterial AS MatchedProcedureMaterial  WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The search text is wrapped in % on both sides and sent as a parameter, so a term
            // matches any row whose first or second steel name contains it.
            if (!string.IsNullOrEmpty(this.txtSteels.Text.Trim()))
            {
                strSql += " AND ((MatchedProcedureMaterial.STE_Name1 LIKE @Steels) OR (MatchedProcedureMaterial.STE_Name2 LIKE @Steels)) ";
                listStr.Add(new SqlParameter("@Steels", "%" + this.txtSteels.Text.Trim() + "%"));
            }
            // "0" shows rows whose WeldingProcedureId is null. Any other value, including no
            // selection, shows rows that have one.
            if (rbState.SelectedValue == "0")
            {
                strSql += " AND MatchedProcedureMaterial.WeldingProcedureId is null ";

            }
            else
            {
                strSql += " AND MatchedProcedureMaterial.WeldingProcedureId is not null";
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb1 = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full query result before filtering and paging, so it
            // counts every row the SQL returned, not just the rows on the shown page.
            this.Grid1.RecordCount = tb1.Rows.Count;
            tb1 = GetFilteredTable(Grid1.FilteredData, tb1);
            // Only the table returned by GetPagedDataTable is bound to the grid.
            var table = this.GetPagedDataTable(Grid1, tb1);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before rebinding, because BindGrid hands the grid itself to
            // GetPagedDataTable.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The SQL has no ORDER BY. Sort field and direction are kept on the grid, which
            // BindGrid passes to its table helpers.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down's value is parsed as an integer and becomes the grid's page size
            // before the rebind.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after Window1 closes brings any change made in the edit page into the
            // list.
            BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void rbState_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region 双击时编辑
        /// <summary>
        /// 单击时只选中不编辑，双击时编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // A warning is shown and nothing opens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            if (!String.IsNullOrEmpty(id))
            {
                // The row ID is passed in the query string as MatchedProcedureMaterialId, which is
                // how the opened page receives the record.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SelectWeldingProcedure.aspx?MatchedProcedureMaterialId={0}", id, "编辑 - ")));
            }
        }
        #endregion

        #region 右击菜单
        /// <summary>
        /// 菜单编辑按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 菜单删除按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Permission is looked up for the login project, the user, the fixed menu ID and the
            // "删除" action. Without it nothing is deleted and a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B69007E6-A111-4A74-AC8C-80A9A726C730", "删除"))
            {

                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    // Messages from judgementDelete are shown only when exactly one row is
                    // selected, so a multi-row delete does not raise one alert per row.
                    if (this.Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }

                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the record ID used for the
                        // check, the lookup and the delete.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (judgementDelete(rowID, isShow))
                        {
                            var mm = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(rowID);
                            // Only a record that still exists and has an empty WeldingProcedureId
                            // is deleted. Each deletion writes its own log entry.
                            if (mm != null && (string.IsNullOrEmpty(mm.WeldingProcedureId)))
                            {
                                BLL.HJGL_MatchedProcedureMaterialService.DeleteMatchedProcedureMaterialById(rowID);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除材料匹配工艺评定");
                            }
                            else
                            {
                                Alert.ShowInTop("已匹配工艺评定的节点不能删除！");
                                // Returning here stops the loop at this row. Rows deleted before
                                // it stay deleted, later rows are left untouched, and the grid is
                                // neither rebound nor shown the success notice.
                                return;
                            }

                        }
                    }
                    // This point is reached only when every selected row was either deleted or
                    // passed over by judgementDelete.
                    this.BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 删除验证
        /// </summary>
        /// <param name="rowID"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            // An empty returnValue lets the delete go ahead. A non-empty one blocks the row and,
            // when isShow is set, is shown as an alert.
            string returnValue = string.Empty;
            if (string.IsNullOrEmpty(returnValue))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(returnValue);
                }
                return false;
            }
        }
    }
}
