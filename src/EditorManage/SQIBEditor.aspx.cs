/*
 * Lists Editor_EProject rows in a paged FineUI grid and opens a popup window to edit or view the
 * selected row. On the first request, Page_Load applies the user's button permissions, fills the
 * job type and status dropdowns and binds the grid. The search, paging, page-size, sort,
 * column-filter and popup-close handlers each end in BindGrid. BindGrid queries the table with the
 * dropdown and job-number conditions, then narrows the rows in memory through the grid's column
 * filters, which FilterDataRowItemImplement decides cell by cell, and returns one page. Changing
 * the job type only reloads the status list; the grid is not requeried until another event rebinds
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;
using Model;
using BLL;

namespace FineUIPro.Web.EditorManage
{
    public partial class SQIBEditor : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter callback is assigned before the IsPostBack check, so it is in place on
            // every request, including the postbacks raised by column filtering.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                GetButtonPower();
                // Both dropdowns show ConstText and carry ConstId as their value, but BindGrid
                // filters on the displayed text, not on this id.
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstId";
                this.drpJobType.DataSource = ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                Funs.FineUIPleaseSelectJobType(this.drpJobType);


                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstId";
                this.drpJobStatus.DataSource = ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // Makes the page-size dropdown start out matching the grid's configured page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region FilterChanged
        /// <summary>
        /// 过滤只能筛选显示出来的下拉里的数值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 过滤FilteredData
        /// <summary>
        /// Returns true when a cell in one of the seven listed columns matches the filter value
        /// under "equal" or "contain". Any other column or operator returns false. For example,
        /// source "J1001" with filter "J10" gives true for "contain" and false for "equal".
        /// Contains is an ordinal, case-sensitive match, so "j10" would not match "J1001".
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool shouldBeFiltered = false;

            if (column == "ProjectControl_JobNo")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "ProjectControl_JobType")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "ProjectControl_JobTitle")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "ProjectControl_JobStatus")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "ProjectControl_BUCode")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "PM_General_Priority")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            if (column == "PM_General_Category")
            {
                string source = sourceObj.ToString();
                string filtered = fillteredObj.ToString();

                // fillteredOperator 为所筛选的表达式，可以为 equal, great, less, contain...
                if (fillteredOperator == "equal" && source == filtered)
                {
                    shouldBeFiltered = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(filtered))
                {
                    shouldBeFiltered = true;
                }
            }

            return shouldBeFiltered;
        }
        #endregion

        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be set before BindGrid, because BindGrid passes Grid1 to
            // GetPagedDataTable to pick the page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value is taken as an integer, so every item in ddlPageSize needs a numeric
            // value.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding so that the paging
            // step can read them from Grid1.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Reloads the grid after the popup closes, so the list shows the current database
            // rows.
            BindGrid();
        }
        #endregion

        #region 编辑
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Any number of selected rows passes this check, but only Grid1.SelectedRowID is
            // opened.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }

            string id = Grid1.SelectedRowID;
            Editor_EProject eProject = EProjectService.GeteProjectById(id);
            if (eProject != null)
            {
                // If no record is found for the id, the window keeps whatever title it already
                // had, and it still opens.
                Window1.Title = "QIB Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            // Only the first format argument is used, giving SQIBEditorEdit.aspx?EProjectId=<id>;
            // without the view flag the popup opens in edit mode.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SQIBEditorEdit.aspx?EProjectId={0}", id, "编辑 - ")));
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Passing null is fine because btnEdit_Click reads only the grid's selection and never
            // its arguments.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 菜单编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        /// <summary>
        /// 类型下拉事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the status list first drops the old status options. It can also leave
            // drpJobStatus.SelectedValue null, which is why BindGrid checks for null as well as
            // "null".
            drpJobStatus.Items.Clear();
            if (drpJobType.SelectedText == "Other")
            {
                // The "Other" job type loads the status list with "3"; every other type loads it
                // with "2".
                ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            else if (drpJobType.SelectedText != "Other")
            {
                ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region 数据绑定
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional condition below be appended with a leading AND,
            // whichever of them apply.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A selected value of the string "null" means no job type filter. When a type is
            // chosen, its display text is compared with the column.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // The status is skipped both for the "null" value and when the list has just been
            // cleared and has no selection.
            if (this.drpJobStatus.SelectedValue != "null" && drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Trimmed input becomes a prefix pattern: "J10" is sent as "J10%", which matches
                // "J1001" but not "AJ10". The value goes in as a parameter, not as SQL text.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Column filters from the grid header are applied in memory to the query result, after
            // the SQL conditions.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The record count is taken after filtering but before paging, so the pager counts
            // every matching row and not just the current page.
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the button names this user may use under the fixed menu id.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "F1CBF2DD-D977-4C82-966B-643570773C5D");
            // If the list is empty, nothing here changes, so the edit buttons and double-click
            // keep their markup settings.
            if (buttonList.Count() > 0)
            {
                // The "Modify" right shows both edit entries and turns on row double-click, which
                // also opens the edit popup.
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    Grid1.EnableRowDoubleClickEvent = true;                 
                }
                else
                {
                    Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 菜单查看事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Works like btnEdit_Click, but the URL adds view=1, so the same edit page opens in
            // view mode.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Editor_EProject eProject = EProjectService.GeteProjectById(id);
            if (eProject != null)
            {
                Window1.Title = "QIB Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SQIBEditorEdit.aspx?EProjectId={0}&view=1", id, "编辑 - ")));
        }
    }
}
