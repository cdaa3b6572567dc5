/*
 * Drives a web page with two grids: one lists projects from dbo.Editor_EProject, the other lists
 * punch (rectification) items from dbo.View_Punch. Page_Load registers the custom column filter,
 * fills the job type and status drop-downs, shows three punch counts and binds both grids. Each
 * paging, sorting, filter or search event stores its setting on the grid and then rebuilds that
 * grid from the database. Selecting a project decides whether the edit and import buttons are
 * shown, and those buttons open child windows keyed by the project id. Construction managers can
 * accept punch items in bulk, and the export action fills an Excel template with the filtered
 * punch list and sends it as a download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using FineUIPro;
using System.Data.SqlClient;
using System.Text;

namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditor : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers the row filter on every request, postbacks included, because
            // GetFilteredTable in BindGrid uses it whenever the grid's column filters are applied.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Runs only on the first load; the export button's visibility then stays as it was
                // set and is not checked again on postbacks.
                GetButtonPower();
                //项目类型
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // Adds the please-select entry after DataBind. BindGrid takes the value "null" to
                // mean that no job type was chosen.
                BLL.Funs.FineUIPleaseSelectJobType(this.drpJobType);
                //项目状态
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                BLL.Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);
                // Keeps the page-size drop-down in step with the grid's starting page size, so the
                // first ddlPageSize_SelectedIndexChanged starts from the same value.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                // 统计数据
                var A= from x in BLL.Funs.DB.Editor_Punch where x.PlanedFinishDate < DateTime.Now && (!x.CTECheckDate.HasValue) select x; // 整改单未完成(已过计划完成日期尚未确认)
                // Counts punches that are still open and not yet overdue: the planned finish date
                // is in the future or missing. Query A above counts open punches whose planned
                // date has already passed, and C counts every confirmed punch whatever its dates.
                var B= from x in BLL.Funs.DB.Editor_Punch where  (x.PlanedFinishDate > DateTime.Now || !x.PlanedFinishDate.HasValue) && (!x.CTECheckDate.HasValue) select x; // 整改单正在整改期内
                var C= from x in BLL.Funs.DB.Editor_Punch where x.CTECheckDate.HasValue select x; // 整改单已完成
                // Count() runs each query against the database at this point. The totals cover all
                // punches in every project, because none of the page filters are applied to them.
                this.lbNoFinish.Text = A.Count().ToString();
                this.lbOnFinish.Text = B.Count().ToString();
                this.lbFinished.Text = C.Count().ToString();

                this.BindGrid();
                this.BindGrid2();
            }
        }

        #region Punch整改单
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Starts with WHERE 1=1 so that each optional filter below can add its own " AND ..."
            // clause without checking whether a WHERE already exists.
            string strSql = @"SELECT EProjectId,
                ProjectControl_JobNo,
                ProjectControl_JobType,
                ProjectControl_JobStatus,
                ProjectControl_JobTitle,
                ProjectControl_BUCode,
                PM_General_Priority,
                PM_General_Category
                FROM dbo.Editor_EProject WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // Compares against the drop-down's selected text, not its value, so
            // ProjectControl_JobType must hold the display text of the constant.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // The status list is rebuilt by drpJobType_SelectedIndexChanged and can be empty, so a
            // null SelectedValue is also treated as no filter.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Matches by prefix. Typing "AB" binds "AB%", which returns job numbers that start
                // with AB, and the value is sent as a parameter, not joined into the SQL.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // Applies the grid's column filters in memory after the SQL query. Each cell goes
            // through FilterDataRowItemImplement.
            table = GetFilteredTable(Grid1.FilteredData, table);
            // RecordCount is set from the full filtered table before paging, so the pager shows
            // the total number of records and not just the rows on the current page.
            Grid1.RecordCount = table.Rows.Count;
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // SelectedRowID is the EProjectId of the clicked row. Every later action on Grid1
            // (edit, view, import) reads the same value again.
            string eProjectId = this.Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(eProjectId))
            {
                var project = BLL.EProjectService.GeteProjectById(eProjectId);
                //人时策划 设计工程师ID
                var S_Engineer = from x in BLL.Funs.DB.ManHours_Plan where x.EProjectId == eProjectId && x.Roles.StartsWith("S") select x.EngineerId;
                // CTE确认人ID
                var CTEChecker = from x in BLL.Funs.DB.Editor_Punch where x.EProjectId == eProjectId select x.CTECheckerId;
                // OnwerCheck 责任人ID
                var OwnerChecker = from x in BLL.Funs.DB.Editor_Punch where x.EProjectId == eProjectId select x.OwnerCheckerId;

                // Because && binds tighter than ||, this reads as: system administrator, or an
                // S-role engineer in the man-hour plan, or the project's construction manager, or
                // the CTE checker of any punch in this project, or the owner checker of any punch
                // in it. Any one of these is enough to show the edit and import actions.
                if (CurrUser.UserId == BLL.Const.sysglyUserId || S_Engineer.Count() > 0 && S_Engineer.Distinct().Contains(CurrUser.UserId)
                    || project.ProjectControl_ConstManagerId == CurrUser.UserId || CTEChecker.Count() > 0 && CTEChecker.Distinct().Contains(CurrUser.UserId)
                    || OwnerChecker.Count() > 0 && OwnerChecker.Distinct().Contains(CurrUser.UserId))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    this.btnImport.Hidden = false; 
                    // Row double-click is enabled only together with the buttons, because it calls
                    // the same edit handler.
                    Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    // When the user has none of those roles, every edit entry point is hidden, the
                    // double-click shortcut included.
                    this.btnEdit.Hidden = true;
                    this.btnMenuEdit.Hidden = true;
                    this.btnImport.Hidden = true;
                    Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }

        /// <summary>
        /// 过滤列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinding is enough here: BindGrid reads Grid1.FilteredData each time it runs.
            BindGrid();
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="sourceObj">数据对象</param>
        /// <param name="fillteredOperator">数据条件</param>
        /// <param name="fillteredObj">显示对象</param>
        /// <param name="column">显示列</param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts as false, so a column not listed below, or an operator other than "equal" or
            // "contain", always filters the row out.
            bool filterResult = false;
            if (column == "ProjectControl_JobNo")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                // Both operators compare strings exactly and are case-sensitive. With source
                // "J-1023" and filter "102", "contain" matches but "equal" does not.
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            // The next six blocks repeat the same equal/contain test for the other filterable
            // columns of Grid1.
            if (column == "ProjectControl_JobType")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            if (column == "ProjectControl_JobTitle")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            if (column == "PM_General_Priority")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            if (column == "PM_General_Category")
            {
                string sourceStr = sourceObj.ToString();
                string filterString = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filterString)
                {
                    filterResult = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filterString))
                {
                    filterResult = true;
                }
            }
            // Only one column name can match per call, so the result comes from the test in that
            // column's block.
            return filterResult;
        }

        /// <summary>
        /// 分页索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // PageIndex must be stored before rebinding, because GetPagedDataTable takes the page
            // slice from the grid's current index.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页显示数据条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values must parse as integers. Convert.ToInt32 throws on any other
            // text.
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
            // Sort field and direction are stored on the grid, and BindGrid builds the sorted and
            // paged table from them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds Grid1 after a child window closes, so changes made there show up in the
            // project list.
            BindGrid();
        }

        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // An empty selection does nothing, with no message shown.
            if (Grid2.SelectedRowIDArray.Count() > 0)
            {
                // The first pass only checks permissions. The acceptance is all or nothing: if any
                // selected punch belongs to a project whose construction manager is not the
                // current user, or has none, nothing is saved.
                var right = true;
                foreach (var id in Grid2.SelectedRowIDArray)
                {
                    var punch = BLL.PunchService.GetPunchById(id);
                    var project = BLL.EProjectService.GeteProjectById(punch.EProjectId);
                    if (!string.IsNullOrEmpty(project.ProjectControl_ConstManagerId))
                    {
                        if (project.ProjectControl_ConstManagerId == this.CurrUser.UserId)
                        {

                        }
                        else
                        {
                            right = false;
                            break;
                        }
                    }
                    else
                    {
                        right = false;
                        break;
                    }
                }
                if (right)
                {
                    // The second pass reloads each punch and sets its confirmation date to now.
                    // This moves it into the confirmed count and makes it unselectable in
                    // Grid2_RowDataBound.
                    foreach (var id in Grid2.SelectedRowIDArray)
                    {
                        var punch = BLL.PunchService.GetPunchById(id);
                        var project = BLL.EProjectService.GeteProjectById(punch.EProjectId);
                        punch.CTECheckDate = DateTime.Now;
                        // A checker that was already assigned is kept. Only an empty checker is
                        // filled with the project's construction manager name and id.
                        if (string.IsNullOrEmpty(punch.CTECheckerId))
                        {
                            punch.CTECheckerName = project.ProjectControl_ConstManager;
                            punch.CTECheckerId = project.ProjectControl_ConstManagerId;
                        }
                        // Saves each punch as soon as it is changed, so the rows are committed one
                        // by one and not in a single batch.
                        BLL.Funs.DB.SubmitChanges();
                    }
                    // Grid2 is rebound so the accepted rows get the confirmed color and can no
                    // longer be selected.
                    BindGrid2();
                    ShowNotify("Accept Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // Shown when the first pass finds any row the user may not confirm. The
                    // message says only the project's CM may confirm and asks the user to choose
                    // again.
                    ShowNotify("只有该项目的CM才能确认，您没有权限，请重新选择需要确认的项!", MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Guards against opening the editor when no project row is selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string eProjectId = Grid1.SelectedRowID;
            var project = BLL.EProjectService.GeteProjectById(eProjectId);
            if (project != null)
            {
                // The title shows the project's job number. If the project cannot be found, the
                // window keeps its previous title.
                this.Window1.Title = "Punch Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }
            // Opens the punch list editor in Window1 for this project. The extra "编辑 - " argument
            // has no placeholder in the format string, so it does not appear in the URL.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PunchEditorList.aspx?eProjectId={0}", eProjectId, "编辑 - ")));
        }
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The handler ignores sender and e, so passing nulls reuses the same selection check
            // and window logic.
            btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click is only enabled for authorised users (see Grid1_RowSelect), and it then
            // opens the same editor as the edit button.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 判断是否可删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }       
        #endregion

        #region 查询
        /// <summary>
        /// 项目类型下拉框选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is cleared first so that statuses from the previous job type do not
            // stay in the list.
            this.drpJobStatus.Items.Clear();
            // "Other" and every other job type load their statuses with different arguments, "3"
            // and "2". Exactly one of the two branches runs.
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the current user's button rights for a fixed menu identifier. Only the "Export"
            // right is checked here.
            List<string> strList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "B9B9ECE0-01B4-488C-BBE2-A4F9BCAEA8EA");
            if (strList.Count() > 0)
            {
                if (strList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion

        #region 整改单清单

        /// <summary>
        /// 加载整改单清单
        /// </summary>
        private void BindGrid2()
        {
            // Uses the same WHERE 1=1 pattern as BindGrid. Punches are read from the View_Punch
            // view, whose columns match those used by Grid2 and the export.
            string strSql = @"SELECT * FROM dbo.View_Punch WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrWhiteSpace(this.txtJobNos.Text.Trim()))
            {
                // CHARINDEX keeps a row when its job number appears anywhere inside the typed
                // text. For example, "J01,J02" keeps rows for J01 and for J02.
                strSql += " AND CHARINDEX(ProjectControl_JobNo,@eProjectId)>0";
                listStr.Add(new SqlParameter("@eProjectId", this.txtJobNos.Text.Trim()));
            }
            // The value "0" in the state drop-down means any state, so no States condition is
            // added for it.
            if (this.drpState.SelectedValue != "0")
            {
                strSql += " AND States = @States";
                listStr.Add(new SqlParameter("@States", this.drpState.SelectedValue));
            }
            // The SQL sorts by state and then by tag number. Grid2 has no in-memory column filter,
            // unlike Grid1.
            strSql += " ORDER BY States,TagNo";

            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // As in BindGrid, the total is taken before paging so that the pager counts every
            // matching punch.
            Grid2.RecordCount = table.Rows.Count;
            var tb = GetPagedDataTable(Grid2, table);
            Grid2.DataSource = tb;
            Grid2.DataBind();
        }

        /// <summary>
        /// 分页索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page before rebinding, because GetPagedDataTable pages by
            // Grid2.PageIndex.
            Grid2.PageIndex = e.NewPageIndex;
            BindGrid2();
        }

        /// <summary>
        /// 分页显示数据条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Throws if the selected page size is not an integer.
            Grid2.PageSize = Convert.ToInt32(ddlPageSize2.SelectedValue);
            BindGrid2();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the requested sort on Grid2 before BindGrid2 builds the table.
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;
            BindGrid2();
        }

        protected void btnFind_Click(object sender, EventArgs e)
        {
            // Rebuilds Grid2 with the current job number and state filters.
            BindGrid2();
        }

        protected void Grid2_RowDataBound(object sender, GridRowEventArgs e)
        {
            DataRowView rowView = e.DataItem as DataRowView;
            // Rows whose CTE confirmation date is set get style color1 and cannot be selected, so
            // btnAccept_Click cannot act on them again.
            if (rowView["CTECheckDate"].ToString() != string.Empty)
            {
                e.RowCssClass = "color1";
                e.RowSelectable = false;
            }
            else if (rowView["PlanedFinishDate"].ToString() != string.Empty && Convert.ToDateTime(rowView["PlanedFinishDate"].ToString()) < DateTime.Now)
            {
                // Rows that are not confirmed and whose planned finish date has passed get style
                // color2. Open rows still within their plan, or without a planned date, keep the
                // default style.
                e.RowCssClass = "color2";
            }
        }
        #endregion

        #region 导入清单
        /// <summary>
        /// 导入Excel清单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Import needs a selected project because the import page is opened for one
            // EProjectId.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string eProjectId = Grid1.SelectedRowID;
            // Opens PunchEditorIn.aspx in Window2 with the selected project id. As in
            // btnEdit_Click, the extra format argument is not used.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("PunchEditorIn.aspx?eProjectId={0}", eProjectId, "导入 - ")));
        }
        #endregion

        #region 导出整改单
        /// <summary>
        /// Fills the Excel template with punch rows from the view, saves it to a new timestamped
        /// folder, and streams the result to the browser as a download.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            //  填充数据
            string path = Server.MapPath("~/") + @"File\Excel\";
            // The template must already exist under File\Excel. It is opened read-only and is
            // never overwritten, because the output goes to out.xlsx in the new folder.
            string strPath = path + "PunchReport.xlsx";
            // A new subfolder named with the current timestamp is created for each export, so the
            // output file sits in its own folder.
            string filePath = path + DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            string newFileName = filePath + "out.xlsx";
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(strPath, FileMode.Open, FileAccess.Read), false);
            // The template must contain a sheet named "Punch_List". Otherwise sheet is null and
            // the first GetRow call fails.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("Punch_List");
            NPOI.XSSF.UserModel.XSSFFont font = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;
            // Loads every punch ordered by job number, state and tag, then filters in memory using
            // the same controls as Grid2.
            List<Model.View_Punch> punch = (from x in BLL.Funs.DB.View_Punch orderby x.ProjectControl_JobNo, x.States, x.TagNo select x).ToList();
            if (!string.IsNullOrWhiteSpace(this.txtJobNos.Text.Trim()))
            {
                // Splits on commas and keeps only exact job number matches. "J01, J02" with a
                // space keeps J01 but not " J02".
                string[] jobs = this.txtJobNos.Text.Trim().Split(',');
                punch = punch.Where(x => jobs.Contains(x.ProjectControl_JobNo)).ToList();
            }
            if (drpState.SelectedValue != "0")
            {
                // Applies the same "0 means any state" rule as BindGrid2.
                punch = punch.Where(x => x.States == drpState.SelectedValue).ToList();
            }
            if (punch.Count > 0)
            {
                // Data starts at row index 4, the fifth sheet row, below the template's header
                // rows.
                var rowIndex = 4;
                foreach (var item in punch)
                {
                    #region 
                    // Reuses any existing template rows and cells, so their formatting is kept,
                    // and creates them only where the template has none.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }
                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    // Writes the serial number in column 0 as text: rowIndex 4 gives "1", 5 gives
                    // "2", and so on.
                    sheet.GetRow(rowIndex).GetCell(0).SetCellValue((rowIndex - 3).ToString());
                    sheet.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(font);

                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex).GetCell(1).SetCellValue(item.ProjectControl_JobNo);
                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex).GetCell(2).SetCellValue(item.Area);
                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet.GetRow(rowIndex).GetCell(3).SetCellValue(item.DisciplineName);
                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex).GetCell(4).SetCellValue(item.Description);
                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex).GetCell(5).SetCellValue(item.ActionType);
                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    sheet.GetRow(rowIndex).GetCell(6).SetCellValue(item.ClassName);

                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    sheet.GetRow(rowIndex).GetCell(7).SetCellValue(item.RespUnitPerson);
                    if (sheet.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(8);
                    }
                    sheet.GetRow(rowIndex).GetCell(8).SetCellValue(item.BYC_Person);

                    if (sheet.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(9);
                    }
                    sheet.GetRow(rowIndex).GetCell(9).SetCellValue(item.InitiatedByName);
                    if (sheet.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(10);
                    }
                    // Writes dates as yyyy-MM-dd text. A missing date becomes an empty string, so
                    // the cell is not left empty with null.
                    sheet.GetRow(rowIndex).GetCell(10).SetCellValue(item.InitiatedByDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.InitiatedByDate) : "");
                    if (sheet.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(11);
                    }
                    sheet.GetRow(rowIndex).GetCell(11).SetCellValue(item.PlanedFinishDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.PlanedFinishDate) : "");

                    if (sheet.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(12);
                    }
                    sheet.GetRow(rowIndex).GetCell(12).SetCellValue(item.ResiedByName);
                    if (sheet.GetRow(rowIndex).GetCell(13) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(13);
                    }
                    sheet.GetRow(rowIndex).GetCell(13).SetCellValue(item.CTECheckerName);
                    if (sheet.GetRow(rowIndex).GetCell(14) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(14);
                    }
                    sheet.GetRow(rowIndex).GetCell(14).SetCellValue(item.CTECheckDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.CTECheckDate) : "");

                    if (sheet.GetRow(rowIndex).GetCell(15) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(15);
                    }
                    sheet.GetRow(rowIndex).GetCell(15).SetCellValue(item.Remark);
                    // Moves to the next sheet row for each punch, with no gaps.
                    rowIndex = rowIndex + 1;
                    #endregion
                }
            }
            // Marks the sheet so that Excel recalculates any template formulas when it opens the
            // filled file.
            sheet.ForceFormulaRecalculation = true;
            using (FileStream fs = File.OpenWrite(newFileName))
            {
                // Writes the workbook to the new file. The using block closes the stream before
                // the file's length is read below.
                workbook.Write(fs, false);// 向打开的这个Excel文件中写入表单并保存。 
            }

            //  输出
            FileInfo fileInfoNew = new FileInfo(newFileName);
            // 以字符流的形式下载文件
            Response.Clear();
            // Sets the response charset to GB2312 and the content encoding to UTF-8.
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，设置下载文件的属性
            Response.AddHeader("Content-Disposition", "attachment; filename=Punch_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // Content-Length comes from the file on disk, so the browser knows the download size
            // in advance.
            Response.AddHeader("Content-Length", fileInfoNew.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfoNew.FullName);
            // Response.End stops further page processing, so the file is the only response body.
            Response.End();
        }

        /// <summary>
        /// Builds an HTML table from a grid's column headers and the values of its current rows.
        /// The meta tag marks the text as Excel content in UTF-8.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // Raises the page size to 10000 and rebinds Grid1 first, so that up to 10000 rows are
            // on the page to be read.
            grid.PageSize = 10000;
            this.BindGrid();

            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each row's Values array is indexed by the column's position. Cell text is
                    // added as it is, without HTML encoding.
                    string html = ((object[])row.Values)[column.ColumnIndex].ToString();
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");

            return sb.ToString();
        }
        #endregion

        #region 编辑整改单
        /// <summary>
        /// 导出全部按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExportAll_Click(object sender, EventArgs e)
        {
            // Opens PunchEditorOut.aspx in Window3. The format string has no placeholder, so the
            // extra argument is ignored.
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("PunchEditorOut.aspx", "编辑 - ")));
        }
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // The view action has the same selection check as the edit action.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string eProjectId = Grid1.SelectedRowID;
            var project = BLL.EProjectService.GeteProjectById(eProjectId);
            if (project != null)
            {
                this.Window1.Title = "Punch Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }
            // Opens the same list page as btnEdit_Click with view=1 added to the URL, and uses the
            // same job number title.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PunchEditorList.aspx?eProjectId={0}&view=1", eProjectId, "编辑 - ")));
        }


        #endregion
    }
}
