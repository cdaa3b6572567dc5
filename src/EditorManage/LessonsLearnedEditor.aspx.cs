/*
 * Runs a master-detail web page that lists project records in one grid and the lessons-learned
 * rows of the selected project in a second grid. The master query is built from the job type, job
 * status and job number search controls. The grid's own column filters, paging and sorting then
 * apply to that result. Selecting a master row loads its detail rows, and the selected row's id is
 * the key that the edit, view, import and detail export actions pass on to dialog windows or to
 * the download. Buttons start hidden or shown according to the current user's permissions, which
 * are read once on first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using System.Data;
using System.Text;

namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditor : PageBase
    {
        #region Load

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page object is created fresh for each request, so the filter callback is
            // assigned before the IsPostBack check; otherwise column filtering on later postbacks
            // would run without it.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Permissions are applied only on the first request, and the buttons' Hidden state
                // persists across postbacks.
                GetButtonPower();
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // Keeps the page-size dropdown in step with the grid's starting PageSize, so the
                // first selection the user sees matches the rows actually shown.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #endregion

        #region 表数据排序和分页
        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinding runs the whole query again, and BindGrid then applies the grid's current
            // filters to the fresh table.
            this.BindGrid();
        }

        /// <summary>
        /// Decides whether one cell value passes a grid column filter. Only the seven listed
        /// columns and the operators "equal" and "contain" can return true, and any other column or
        /// operator hides the row. For example, data "J1234" with filter "23" passes "contain" but
        /// fails "equal". Both values are turned into strings with ToString, so neither may be
        /// null. Comparisons are case-sensitive.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool displayTheDataItem = false;
            // The same equal/contain test is repeated below for each filterable column, and the
            // column checks are independent of one another.
            if (column == "ProjectControl_JobNo")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }

            if (column == "ProjectControl_JobTitle")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }

            if (column == "ProjectControl_JobStatus")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }

            if (column == "ProjectControl_BUCode")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }

            if (column == "PM_General_Priority")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string dataValue = sourceObj.ToString();
                string filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && dataValue == filterValue)
                {
                    displayTheDataItem = true;
                }
                else if (fillteredOperator == "contain" && dataValue.Contains(filterValue))
                {
                    displayTheDataItem = true;
                }
            }
            // Stays false when the column isn't one of those handled above.
            return displayTheDataItem;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional condition below be added as "AND ...", whether or not
            // any other condition was added first.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A dropdown value of "null" means no job type filter. The item's display text, not
            // its value, is what gets compared with the stored column.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // Status also guards against a null SelectedValue, because changing the job type
            // clears and refills this list.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue!=null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match: entering "J12" becomes the pattern "J12%", which matches "J1200"
                // but not "AJ12". The text is sent as a parameter rather than spliced into the
                // SQL.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Grid column filters are applied in memory after the database query, using the
            // callback set in Page_Load.
            tb = this.GetFilteredTable(Grid1.FilteredData, tb);
            // RecordCount is taken from the full filtered table before paging, so the pager counts
            // every matching row and not just the current page.
            Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable receives Grid1 together with the table, so the PageIndex, PageSize
            // and sort settings stored by the handlers below must be set before this call.
            var table = this.GetPagedDataTable(Grid1, tb);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored first, because BindGrid reads the grid's state and takes no
            // arguments.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integers, or Convert.ToInt32 throws.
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
            // Sort settings are stored on the grid so that this bind and later rebinds for paging
            // or filtering keep the same order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #endregion

        #region 添加,修改,删除,关闭
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the master list after the edit or view dialog closes, so changes made in
            // the dialog become visible.
            BindGrid();
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Only SelectedRowID is used afterwards, so with several rows selected just that one
            // row is opened.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(id);
            if (eProject != null)
            {                
                // If no project is found for the id, the window keeps its previous title, but it
                // is still opened below.
                this.Window1.Title = "Lessons Learned Editor(Job No. "+eProject.ProjectControl_JobNo+")";
            }

            string url = "LessonsLearnedEditorList.aspx?eProjectId={0}";
            // The dialog receives the project id through the query string, and the window's title
            // set above is shown with it.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format(url, id, "编辑 - ")));
        }

        /// <summary>
        /// 菜单编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // btnEdit_Click doesn't read its sender or event arguments, so passing nulls is enough
            // to reuse it here.
            this.btnEdit_Click(null, null);
        }

        /// <summary>
        /// 双击编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.btnEdit_Click(null, null);
        }
        #endregion

        #region 删除
        private bool judgementDelete(string id, bool isShow)
        {
            string returnValue = string.Empty;
            if (!string.IsNullOrEmpty(returnValue))
            {
                if (isShow)
                {
                    Alert.ShowInTop(returnValue);
                }
                return false;
            }
            return true;
        }
        #endregion

        #region 类型修改
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps status items from the previous job type from remaining next to
            // the new ones.
            this.drpJobStatus.Items.Clear();
            // The two conditions are complementary, so exactly one of the two fill calls runs,
            // with "3" for "Other" and "2" for every other type.
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }
        #endregion
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching rebinds the grid with the current search controls, and the grid's existing
            // filters, page and sort are kept.
            this.BindGrid();
        }

        #region 权限按钮方法
        private void GetButtonPower()
        {
            // The GUID identifies this page's menu entry when permissions are looked up for the
            // current user.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "94400031-F93E-48FC-8838-BB4951D55847");
            // With an empty list nothing is changed, so every button keeps the Hidden state it has
            // in the markup.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    // Double-click editing is switched on only together with the Modify buttons,
                    // so it never gives edit access that the buttons would not.
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("Import"))
                {
                    this.btnImport.Hidden = false;
                }
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                    this.btnExportAll.Hidden = false;
                }
            }          
        }
        #endregion

        #region 子表
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            string eProjectId = this.Grid1.SelectedRowID;
            // Each selection reloads the detail grid for the newly selected master row.
            this.BindGrid2(eProjectId);
        }
        private void BindGrid2(string eProjectId)
        {
            string strSql = @"SELECT LessonsLearnedId, 
                                     EProjectId, 
                                     Id, 
                                     JobNo, 
                                     PostBy, 
                                     EntryDate, 
                                     AppliedDiscip, 
                                     Stage, 
                                     Keyword, 
                                     Description, 
                                     RootCause, 
                                     LessonLearned
                                FROM Editor_LessonsLearned WHERE EProjectId=@eProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project id is passed as a parameter. The detail query has no extra filters, so
            // every lesson row of the project is loaded.
            listStr.Add(new SqlParameter("@eProjectId", eProjectId));
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // As in BindGrid, the total is set from the full table before the current page is
            // taken.
            Grid2.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            // The detail grid has no key of its own, so it rebinds using the project row that is
            // still selected in Grid1.
            BindGrid2(Grid1.SelectedRowID);
        }

        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size reloads the details of the current master selection, as
            // paging and sorting do.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            BindGrid2(Grid1.SelectedRowID);
        }
        #endregion
        #region 导入

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // The import page needs a project to attach rows to, so a selection is required first.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string id = Grid1.SelectedRowID;
            // The import dialog is told which project to import into through the eProjectId query
            // parameter.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("LessonsLearnedEditorIn.aspx?eProjectId={0}", id, "导入 - ")));
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Clears any page output already buffered, so the download contains only the table
            // written below.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is URL-encoded as UTF-8 so that non-ASCII characters survive in the
            // header, and the .xls extension lets a spreadsheet program open the HTML table.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("LessonsLearned" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Returning to page 0 with a page size of 100000 puts up to that many detail rows on
            // one page, so the export covers more than the page currently on screen.
            this.Grid2.PageIndex = 0;
            this.Grid2.PageSize = 100000;           
            string eProjectId = this.Grid1.SelectedRowID;
            BindGrid2(eProjectId);
            Response.Write(GetGridTableHtml(Grid2));
            // Ending the response stops the normal page rendering, which would otherwise be
            // appended to the file.
            Response.End();
        }

        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder strBuilder = new StringBuilder();

            grid.PageSize = 10000;
            this.BindGrid();
            // The meta tag tells the spreadsheet program to read the HTML as UTF-8, so non-ASCII
            // text is not garbled.
            strBuilder.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strBuilder.Append("<table cellspacing=\"0\" rules=\"all\" " +
                "border=\"1\" style=\"border-collapse:collapse;\">");

            strBuilder.Append("<tr>");

            // The header row uses each column's HeaderText in the grid's column order, which
            // matches the order of cells in the data rows below.
            foreach (GridColumn column in grid.Columns)
            {
                strBuilder.AppendFormat("<td>{0}</td>", column.HeaderText);
            }

            strBuilder.Append("</tr>");
            // Only rows currently bound to the grid are written, which is why the caller widens
            // the page before calling.
            foreach (GridRow row in grid.Rows)
            {
                strBuilder.Append("<tr>");

                foreach (GridColumn column in grid.Columns)
                {
                    //确定每行指定列的单值
                    string dataValue = row.Values[column.ColumnIndex].ToString();
                    strBuilder.AppendFormat("<td>{0}</td>", dataValue);
                }

                strBuilder.Append("</tr>");
            }
            strBuilder.Append("</table>");
            return strBuilder.ToString();
        }
        #endregion

        #region 导出所有
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // Exporting everything is handled by a separate dialog page and needs no row
            // selection.
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("LessonsLearnedOut.aspx", "编辑 - ")));
        }
        #endregion

        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(id);
            if (eProject != null)
            {
                this.Window1.Title = "Lessons Learned Editor(Job No. " + eProject.ProjectControl_JobNo + ")";
            }

            // Same as editing except for the view=1 flag, which is passed to the dialog page in
            // the query string.
            string url = "LessonsLearnedEditorList.aspx?eProjectId={0}&view=1";
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format(url, id, "编辑 - ")));
        }
    }
}
