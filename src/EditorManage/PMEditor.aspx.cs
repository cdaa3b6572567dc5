/*
 * Lists project records from dbo.Editor_EProject in a paged, sortable, filterable grid, opens the
 * selected record in an edit or view window, and imports an Excel sheet that updates schedule
 * dates, delay and remark fields on records that already exist. Page_Load sets the grid's
 * row-filter callback on every request and fills the drop-downs on first load. Every grid event
 * ends in BindGrid, which runs a parameterized query built from the drop-downs and the job number
 * box, applies the grid's column filters through FilterDataRowItemImplement, and cuts out one
 * page. The import saves the upload, reads it into a DataSet, builds one Editor_EProject per sheet
 * row while collecting per-row error text, and writes to the database only when no row produced an
 * error.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Globalization;
using BLL.Common;

namespace FineUIPro.Web.EditorManage
{
    public partial class PMEditor : PageBase
    {
        /// <summary>
        /// 定义全局变量
        /// </summary>
        private string initPath = "File\\Excel\\";
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, and Page_Load runs before control
            // event handlers, so the callback is set whenever an event handler calls BindGrid and
            // the grid's column filters are applied.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;//过滤结果
            if (!IsPostBack)
            {
                // The job type list comes from the constant group "ProjectPlanner-JobType";
                // BindGrid sends the item's text as @JobType and uses the value only to test for
                // "null".
                drpJobType.DataTextField = "ConstText";
                drpJobType.DataValueField = "ConstId";
                drpJobType.DataSource = ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // BindGrid treats a selected value of "null" as no job type filter, and does the
                // same for the status list below.
                Funs.FineUIPleaseSelectJobType(drpJobType);
                drpJobStatus.DataTextField = "ConstText";
                drpJobStatus.DataValueField = "ConstId";
                drpJobStatus.DataSource = ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(drpJobStatus);
                // Makes the page size drop-down show the page size the grid starts with, so the
                // first render and the drop-down agree.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // The grid is bound only after both drop-downs are filled, because BindGrid reads
                // their selected values.
                this.BindGrid();
                // The import button and file picker are shown only to the user whose id equals
                // Const.sysglyUserId; every other user gets both hidden.
                if (CurrUser.UserId == BLL.Const.sysglyUserId)
                {
                    this.btnImport.Hidden = false;
                    this.fuAttachUrl.Hidden = false;
                }
                else
                {
                    this.btnImport.Hidden = true;
                    this.fuAttachUrl.Hidden = true;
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
            // The new filter needs no handling here; BindGrid reads it from Grid1.FilteredData and
            // applies it to the query result.
            BindGrid();
        }
        /// <summary>
        /// 过滤结果
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(Object sourceObj, string fillteredOperator, Object fillteredObj, string column)
        {
            // Decides whether one cell value passes a grid column filter. Seven columns are
            // handled, all by the same rule on the ToString forms: "equal" needs an exact,
            // case-sensitive match and "contain" a case-sensitive substring. For example, a source
            // value "J-1023" with filter "102" passes under "contain" but not under "equal". A
            // filter on a column not listed here, or with any other operator, rejects the row.
            if (column == "ProjectControl_JobNo")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            if (column == "ProjectControl_JobType")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }

            if (column == "ProjectControl_JobTitle")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            if (column == "ProjectControl_JobStatus")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            if (column == "ProjectControl_BUCode")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            // Priority and category are filtered by the same equal/contain rule as the
            // project-control columns above.
            if (column == "PM_General_Priority")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            if (column == "PM_General_Category")
            {
                string sourceStr = sourceObj.ToString();
                string fillteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == fillteredStr)
                {
                    return true;
                }
                else if (fillteredOperator == "contain"
                    && sourceStr.Contains(fillteredStr))
                {
                    return true;
                }
            }
            // Reached when the column is not one of the seven, the operator is neither "equal" nor
            // "contain", or the value did not match.
            return false;
        }
        #endregion

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before rebinding because BindGrid cuts out the page with
            // GetPagedDataTable, which receives Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 改变PageSize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values must be integer strings, since Convert.ToInt32 throws
            // otherwise; the current page index is kept as it is.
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
            // The sort field and direction are saved on the grid before rebinding; BindGrid's SQL
            // itself has no ORDER BY clause.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 重新加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the edit window closes makes changes saved in that window visible in
            // the grid.
            BindGrid();
        }
        /// <summary>
        /// 点击编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // SelectedRowID of the selected row is passed to PMEditorEdit.aspx as EProjectId; with
            // nothing selected the user gets an alert and nothing opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                if (project != null)
                {
                    // The window title carries the job number of the record that was looked up.
                    Window1.Title = "PM Editor(Job No. " + project.ProjectControl_JobNo + ")";
                }
                // Opens the editor inside Window1 with only the id in the query string; if the
                // lookup returned null the window is not opened at all.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PMEditorEdit.aspx?EProjectId={0}", id, ("编辑 - "))));
            }
        }
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit button handler; btnEdit_Click reads only the grid's selection and
            // never its sender or event args, so passing null works.
            btnEdit_Click(null, null);
        }
        /// <summary>
        /// 菜单编辑
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context-menu edit goes through the same path as the edit button and a double
            // click.
            btnEdit_Click(null, null);
        }
        /// <summary>
        /// Job Type改变，Project Status状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps statuses loaded for the previous job type from staying in the
            // list. The two conditions below exclude each other, so exactly one reload runs: the
            // job type text "Other" uses "3", any other text uses "2".
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }
        /// <summary>
        /// 点击查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The search button only rebinds; every filter value is read inside BindGrid.
            this.BindGrid();
        }
        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional condition below be appended with a leading AND,
            // whether or not an earlier one was added.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,
                                     ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,
                                     PM_General_Priority,PM_General_Category
                               FROM dbo.Editor_EProject 
                               WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Apart from the sysgly user and users with this fixed role id, rows are limited to
            // projects where the current user is the project manager or the EM manager; the one
            // @UserId parameter serves both comparisons.
            if (CurrUser.UserId != BLL.Const.sysglyUserId && CurrUser.RoleId != "39be6729-aecc-46cb-bfe2-08e6974c557f")
            {
                strSql += " AND (ProjectControl_ProjectManagerId = @UserId OR ProjectControl_EMManagerId = @UserId) ";
                listStr.Add(new SqlParameter("@UserId", CurrUser.UserId));
            }
            // The filter uses the selected item's text, not its ConstId, so ProjectControl_JobType
            // is compared with the displayed job type name.
            if (this.drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", this.drpJobType.SelectedItem.Text));
            }
            // SelectedValue is also checked for null, since the status list can be left with no
            // item selected after it is cleared and rebuilt on a job type change.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", this.drpJobStatus.SelectedItem.Text));
            }
            // The job number filter is a prefix match: typing "J10" sends "J10%", which matches
            // "J1001" but not "XJ10".
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The order of steps is fixed: query the database, apply the grid column filters, take
            // RecordCount from the filtered table, then cut out one page. RecordCount is taken
            // before paging so the pager counts every filtered row; 45 rows at a page size of 20
            // give three pages.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names the current user holds for this menu id. Only "Modify" is
            // checked here: it shows the edit button and menu item and turns on row double clicks,
            // while its absence turns double clicks off. An empty list leaves every control as the
            // markup set it.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "E65DBEA9-C4D1-4B80-A7A0-B69D7DF65095");
            if (buttonList.Count() > 0)
            {
                #region 编辑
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
                #endregion
            }
        }
        
        /// <summary>
        /// 菜单查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Same selection check and title as editing, but the window opens with view=1 added to
            // the query string. The script is registered outside the null check, so the window
            // opens even when no record was found.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one line!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var project = BLL.EProjectService.GeteProjectById(id);
            if (project != null)
            {
                if (project != null)
                {
                    Window1.Title = "PM Editor(Job No. " + project.ProjectControl_JobNo + ")";
                }
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PMEditorEdit.aspx?EProjectId={0}&view=1", id, ("查看 - "))));
        }
        /// <summary>
        /// 时间验证
        /// </summary>
        /// <param name="time"></param>
        private static string TimeValidation(object time)
        {
            // Returns an empty string when the value parses and an error message when it does not;
            // the parsed value itself is thrown away. A value containing a dot must match
            // dd.MM.yyyy exactly, so a single-digit day or month without a leading zero fails. Any
            // other value goes through Convert.ToDateTime, which uses the server's current
            // culture.
            string timeSS = string.Empty;
            try
            {
                if (time.ToString().Contains("."))
                {
                    DateTime.ParseExact(time.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                else
                {
                    Convert.ToDateTime(time);
                }
            }
            catch (Exception)
            {
                timeSS = "Please enter a valid time format！";
                return timeSS;
            }
            return timeSS;
        }
        /// <summary>
        /// 时间转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime TimeValue(object value)
        {
            // Converts a cell value with the same two rules as TimeValidation. The import calls it
            // only after TimeValidation returned an empty string for the same value, so the parse
            // here is expected to succeed.
            string strDate = string.Empty;
            if (value != null)
            {
                if (value.ToString().Contains("."))
                {
                    strDate = DateTime.ParseExact(value.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                }
                else
                {
                    strDate = DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd");
                }
            }
            // The round trip through "yyyy-MM-dd" keeps only the calendar date; any time of day in
            // the cell becomes midnight.
            return DateTime.Parse(strDate);
        }
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // timeSS is reused for every date column of every row and holds whatever the most
            // recent TimeValidation call returned.
            string timeSS = string.Empty;
            string errorInfos = string.Empty;
            List<Model.Editor_EProject> projectLists = new List<Model.Editor_EProject>();
            try
            {
                if (!this.fuAttachUrl.HasFile)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }
                // The extension is trimmed and lowered before the check, so ".XLSX" is accepted as
                // well as ".xlsx".
                string fileExtension = System.IO.Path.GetExtension(this.fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }

                if (projectLists != null)
                {
                    projectLists.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }
                // The upload folder is created under the site root if missing, before SaveAs
                // writes into it.
                var rootPath = Server.MapPath("~/");
                var initFullPath = rootPath + initPath;
                if (!Directory.Exists(initFullPath))
                {
                    Directory.CreateDirectory(initFullPath);
                }
                // The file is saved under a new name from Funs.GetNewFileName plus the original
                // extension; hdFileName keeps that name, and the path given to NPOIHelper is
                // rebuilt from the same root, folder and name.
                this.hdFileName.Text = Funs.GetNewFileName() + fileExtension;
                var excleFilePathName = initFullPath + hdFileName.Text;
                this.fuAttachUrl.PostedFile.SaveAs(excleFilePathName);
                ///读取excle文件，获取DataSet
                DataSet ds = NPOIHelper.ExcelToDataSet(rootPath + initPath + hdFileName.Text, ref errorInfos, true);
                // Any read error reported by NPOIHelper stops the import before a single row is
                // processed.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning, 15000);
                    return;
                }
                // Only the first table of the DataSet is read. Each column below is looked up by
                // its exact header text, such as "Job No."; a missing header makes the DataRow
                // indexer throw, which the outer catch shows as an alert.
                if (ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Model.Editor_EProject newEngineer = new Model.Editor_EProject();//创建对象
                        string jobNO = ds.Tables[0].Rows[i]["Job No."].ToString();
                        if (!string.IsNullOrEmpty(jobNO))
                        {
                            // A known job number gives the new object the existing record's
                            // EProjectId, which the update loop uses to find the record; an
                            // unknown or empty job number leaves the id unset and adds an error.
                            var pro = BLL.EProjectService.GeteProjectByJobNO(jobNO);
                            if (pro != null)
                            {
                                newEngineer.EProjectId = pro.EProjectId;
                            }
                            else
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Job No.] does not exist!</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [Job No.] cannot be empty!</br>";
                        }

                        // Each date column follows the same steps: a blank cell is skipped,
                        // otherwise the value is validated, then converted. A blank cell leaves
                        // the property at its default, and that default is what the update loop
                        // later copies onto the stored record.
                        if (ds.Tables[0].Rows[i]["Date_Plan EHS Review Files"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Plan EHS Review Files"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Plan EHS Review Files"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_PlanEHSReview_Files = TimeValue(ds.Tables[0].Rows[i]["Date_Plan EHS Review Files"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Plan EHS Review Files]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                // Catches a failure in the conversion; here timeSS holds whatever
                                // TimeValidation last returned for this column.
                                errorInfos += (i + 2).ToString() + " Line, [Date_Plan EHS Review Files]" + timeSS + "</br>";
                            }
                        }

                        if (ds.Tables[0].Rows[i]["Date_Act EHS Review Files"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Act EHS Review Files"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Act EHS Review Files"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_EHSReview_Files = TimeValue(ds.Tables[0].Rows[i]["Date_Act EHS Review Files"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Act EHS Review Files]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_Act EHS Review Files]" + timeSS + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Date_EHS Review Meeting"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_EHS Review Meeting"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_EHS Review Meeting"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_EHSReview_Meeting = TimeValue(ds.Tables[0].Rows[i]["Date_EHS Review Meeting"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_EHS Review Meeting]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_EHS Review Meeting]" + timeSS + "</br>";
                            }
                        }

                        if (ds.Tables[0].Rows[i]["Date_Estimate Worksheet"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Estimate Worksheet"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Estimate Worksheet"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_Estimate_Worksheet = TimeValue(ds.Tables[0].Rows[i]["Date_Estimate Worksheet"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Estimate Worksheet]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_Estimate Worksheet]" + timeSS + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Date_Budget"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Budget"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Budget"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_Budget = TimeValue(ds.Tables[0].Rows[i]["Date_Budget"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Budget]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_Budget]" + timeSS + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Date_Teco_Study"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Teco_Study"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Teco_Study"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_TecoAlarm_Study = TimeValue(ds.Tables[0].Rows[i]["Date_Teco_Study"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Teco_Study]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_Teco_Study]" + timeSS + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Date_Plan IFC"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Date_Plan IFC"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Date_Plan IFC"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_Plan_IFC = TimeValue(ds.Tables[0].Rows[i]["Date_Plan IFC"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Date_Plan IFC]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Date_Plan IFC]" + timeSS + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Hold_Date"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Hold_Date"].ToString()))
                        {
                            try
                            {
                                timeSS = TimeValidation(ds.Tables[0].Rows[i]["Hold_Date"]);
                                if (string.IsNullOrEmpty(timeSS))
                                {
                                    newEngineer.Job_Hold = TimeValue(ds.Tables[0].Rows[i]["Hold_Date"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Hold_Date]" + timeSS + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " Line, [Hold_Date]" + timeSS + "</br>";
                            }
                        }
                        // Text columns are copied as strings, and a blank cell is set to null on
                        // purpose, so the update loop clears the stored text for that field.
                        if (ds.Tables[0].Rows[i]["Delay by team 1"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by team 1"].ToString()))
                        {
                            newEngineer.Job_Delaybyteam1 = ds.Tables[0].Rows[i]["Delay by team 1"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybyteam1 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Delay by personel 1"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by personel 1"].ToString()))
                        {
                            newEngineer.Job_Delaybypersonel1 = ds.Tables[0].Rows[i]["Delay by personel 1"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybypersonel1 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Remark 1"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Remark 1"].ToString()))
                        {
                            newEngineer.Job_Remark1 = ds.Tables[0].Rows[i]["Remark 1"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Remark1 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Delay by team 2"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by team 2"].ToString()))
                        {
                            newEngineer.Job_Delaybyteam2 = ds.Tables[0].Rows[i]["Delay by team 2"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybyteam2 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Delay by personel 2"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by personel 2"].ToString()))
                        {
                            newEngineer.Job_Delaybypersonel2 = ds.Tables[0].Rows[i]["Delay by personel 2"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybypersonel2 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Remark 2"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Remark 2"].ToString()))
                        {
                            newEngineer.Job_Remark2 = ds.Tables[0].Rows[i]["Remark 2"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Remark2 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Delay by team 3"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by team 3"].ToString()))
                        {
                            newEngineer.Job_Delaybyteam3 = ds.Tables[0].Rows[i]["Delay by team 3"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybyteam3 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Delay by personel 3"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Delay by personel 3"].ToString()))
                        {
                            newEngineer.Job_Delaybypersonel3 = ds.Tables[0].Rows[i]["Delay by personel 3"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Delaybypersonel3 = null;
                        }
                        if (ds.Tables[0].Rows[i]["Remark 3"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Remark 3"].ToString()))
                        {
                            newEngineer.Job_Remark3 = ds.Tables[0].Rows[i]["Remark 3"].ToString();
                        }
                        else
                        {
                            newEngineer.Job_Remark3 = null;
                        }
                        // A row is added even when it produced errors; errors are checked once,
                        // after the whole sheet has been read.
                        projectLists.Add(newEngineer);
                    }
                    // Any error in any row cancels the whole import before anything is saved, and
                    // all collected messages are shown together in one notification.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowNotify(errorInfos, MessageBoxIcon.Warning, 10000);
                        return;
                    }
                    if (projectLists.Count>0)
                    {
                        foreach (var item in projectLists)
                        {
                            // Each record is looked up by EProjectId in the shared Funs.DB context
                            // and saved with its own SubmitChanges call, so records updated before
                            // a failing save stay saved.
                            var q = BLL.Funs.DB.Editor_EProject.FirstOrDefault(x => x.EProjectId == item.EProjectId);
                            if (q!=null)
                            {
                                // All seventeen imported fields are overwritten, including those
                                // left blank in the sheet.
                                q.Job_PlanEHSReview_Files = item.Job_PlanEHSReview_Files;
                                q.Job_EHSReview_Files = item.Job_EHSReview_Files;
                                q.Job_EHSReview_Meeting = item.Job_EHSReview_Meeting;
                                q.Job_Estimate_Worksheet = item.Job_Estimate_Worksheet;
                                q.Job_Budget = item.Job_Budget;
                                q.Job_TecoAlarm_Study = item.Job_TecoAlarm_Study;
                                q.Job_Plan_IFC = item.Job_Plan_IFC;
                                q.Job_Hold = item.Job_Hold;
                                q.Job_Delaybyteam1 = item.Job_Delaybyteam1;
                                q.Job_Delaybypersonel1 = item.Job_Delaybypersonel1;
                                q.Job_Remark1 = item.Job_Remark1;
                                q.Job_Delaybyteam2 = item.Job_Delaybyteam2;
                                q.Job_Delaybypersonel2 = item.Job_Delaybypersonel2;
                                q.Job_Remark2 = item.Job_Remark2;
                                q.Job_Delaybyteam3 = item.Job_Delaybyteam3;
                                q.Job_Delaybypersonel3 = item.Job_Delaybypersonel3;
                                q.Job_Remark3 = item.Job_Remark3;
                                BLL.Funs.DB.SubmitChanges();
                            }
                        }
                    }
                    // After the loop the window this page runs in is hidden with a postback, so
                    // the page that opened it can react.
                    ShowNotify("Import success!", MessageBoxIcon.Success);
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());//关闭窗体
                }
                else
                {
                    // Reached when the workbook produced no table at all.
                    ShowAlert("No data!", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception from saving the file, reading the sheet, a missing column or the
                // database is shown in quotes as a warning alert.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
                return;
            }
        }
    }
}
