/*
 * Backs a grid page that lists Editor_EProject rows and lets users filter, page, sort, open,
 * delete and bulk-update them. BindGrid is the single refresh point that every search, filter,
 * paging, sort, window-close and delete handler ends in. BindGrid builds a parameterized query
 * from the toolbar dropdowns and job-number box, then applies the grid's header filters through
 * FilterDataRowItemImplement, then cuts out the current page. Deletes are blocked for projects
 * referenced by PM or Resource Plan records. An import reads an uploaded text listing of file
 * paths, pulls a job number and folder path out of each line, and writes that path into the
 * matching project's FilesLink field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using BLL;
using Model;
using System.Data;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using System.Text.RegularExpressions;

namespace FineUIPro.Web.EditorManage
{
    public partial class ProjectControlEditor : PageBase
    {
        /// <summary>
        /// 导入
        /// </summary>
        private string initPath = "File\\Excel\\";
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter delegate is assigned on every request, not just the first load, because
            // header-filter postbacks call GetFilteredTable in BindGrid and need it set then.
            this.FilterDataRowItem = new FilterDataRowItemDelegate(FilterDataRowItemImplement);
            if (!IsPostBack)
            {
                // Permission lookup runs only on first load; the Hidden and double-click settings
                // it changes are kept across postbacks by the control state.
                this.GetButtonPower();
                //同步隐藏
                this.btnSync.Hidden = true;
                //导入显示
                if(CurrUser.Account == "gly")
                {
                    // Only the account whose name is exactly gly sees Toolbar2, the import
                    // toolbar; every other account has it hidden.
                    this.Toolbar2.Hidden = false;
                }
                else
                {
                    this.Toolbar2.Hidden = true;
                }
             

                //作业票类型
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                // Both dropdowns are filled from constant groups, and a placeholder item is then
                // added by the Funs helpers; BindGrid later compares against the value "null" to
                // skip unset filters.
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                Funs.FineUIPleaseSelectJobType(this.drpJobType);
                ///状态
                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // Appending "return false;" stops the client click from also posting back, so New
                // only opens Window1 on the edit page with no id.
                this.btnNew.OnClientClick = Window1.GetShowReference("ProjectControlEditorEdit.aspx") + "return false;";
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The confirm text embeds a client script reference that the grid replaces with
                // the live count of selected rows when the dialog is shown.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // The page-size dropdown is synced to the grid's configured size before the first
                // bind, so the two agree from the start.
                BindGrid();
            }
            else
            {
                // Postbacks raised with the event argument reloadGrid rebind the grid; any other
                // argument falls through with no refresh here.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }

        #region 数据绑定




        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter below be appended uniformly as " AND ...",
            // whether or not an earlier filter was added.
            string strSql = @"SELECT EProjectId,ProjectControl_JobNo,ProjectControl_JobType,ProjectControl_JobStatus,ProjectControl_JobTitle,ProjectControl_BUCode,PM_General_Priority,PM_General_Category "
                   + @" FROM dbo.Editor_EProject WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The filter is compared against the item's display text, not its value, so the stored
            // JobType column must hold the same text the dropdown shows.
            if (drpJobType.SelectedValue != "null")
            {
                strSql += " AND ProjectControl_JobType=@JobType ";
                listStr.Add(new SqlParameter("@JobType", drpJobType.SelectedItem.Text));
            }
            // The null check matters after drpJobType_SelectedIndexChanged clears and refills this
            // list, when it may have no selected value.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                strSql += " AND ProjectControl_JobStatus=@Status ";
                listStr.Add(new SqlParameter("@Status", drpJobStatus.SelectedItem.Text));
            }           
            if (!string.IsNullOrEmpty(this.txtJobNO.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @jobNO ";
                // Prefix match only: typing 123 produces the pattern 123%, matching 12345 but not
                // A123.
                listStr.Add(new SqlParameter("@jobNO", this.txtJobNO.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Header-row filters from the grid are applied in memory after the SQL query, row by
            // row through FilterDataRowItemImplement.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // RecordCount is taken from the fully filtered table before paging, so the pager
            // reflects all matching rows rather than just the current page.
            Grid1.RecordCount = tb.Rows.Count;

            // Paging and the sort field and direction set in Grid1_Sort are applied through the
            // grid passed in here, after filtering.
            DataTable table = this.GetPagedDataTable(Grid1, tb);            
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 过滤表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Any header filter change rebuilds the whole query; there is no cached result set.
            BindGrid();
        }

        /// <summary>
        /// 过滤条件
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Each supported column uses the same two operators. equal is an exact, case-sensitive
            // match; contain is a case-sensitive substring test. For example, a source of ABC-12
            // with the filter C-1 passes contain but fails equal.
            if (column == "ProjectControl_JobNo") //工号
            {
                // ToString is called on both values directly, so a null cell or filter value here
                // would throw rather than be treated as a non-match.
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "ProjectControl_JobType") //类别
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "ProjectControl_JobTitle") //标题
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "ProjectControl_JobStatus") //状态
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "ProjectControl_BUCode") //BU代码
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "PM_General_Priority") //优先级
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }

            if (column == "PM_General_Category") //分类
            {
                string _sourceValue = sourceObj.ToString();
                string _filterValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && _sourceValue == _filterValue)
                {
                    return true;
                }
                else if (fillteredOperator == "contain" && _sourceValue.Contains(_filterValue))
                {
                    return true;
                }
            }
            // Falling through to false means rows are rejected for any column not listed above, or
            // any operator other than equal or contain.
            return false;
        }





        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item share DeleteData, so both follow the
            // same usage checks.
            this.DeleteData();
        }

        /// <summary>
        /// 删除右击事件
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
            // With nothing selected, nothing is deleted and nothing is logged; the client-side
            // no-selection alert normally prevents reaching here.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int r in Grid1.SelectedRowIndexArray)
                {
                    // Selected indices refer to rows on the current page, and DataKeys maps each
                    // one to its EProjectId.
                    string rowID = Grid1.DataKeys[r][0].ToString();
                    Editor_EProject eProject = BLL.EProjectService.GeteProjectById(rowID);
                    if (eProject != null)
                    {
                        // isShow is false, so a blocked row is skipped silently, with no warning;
                        // only rows that pass produce a notification each.
                        if (this.judgementDelete(rowID, false))
                        {
                            BLL.EProjectService.DeleteEproejctById(rowID);
                            ShowNotify("Deleted successfully!");
                        }
                    }
                }
                // The grid is rebound and the log entry written once after the loop, even if every
                // selected row was blocked.
                BindGrid();               
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Project control editor information");
            }
        }




        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored first, because BindGrid reads it when cutting out the
            // page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变分页数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size keeps the current PageIndex, and BindGrid then pages using
            // the new size.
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
            // 设置GridView的排序列和排序方向
            Grid1.SortDirection = e.SortDirection;
            // Sort settings are stored on the grid before rebinding; the SQL itself has no ORDER
            // BY, so ordering comes from GetPagedDataTable.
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
            // Closing the edit window refreshes the grid so saved or deleted changes show without
            // a manual search.
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Only one record is edited even when several are selected; SelectedRowID gives the
            // grid's current selected row.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid1.SelectedRowID;
            // The current date-time is added to the query string so that each open produces a
            // different URL.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectControlEditorEdit.aspx?eProjectId={0}&ran=" + DateTime.Now.ToString(), rowID, "编辑 - ")));
        }
        
        /// <summary>
        /// 右击编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context-menu edit reuses the toolbar handler unchanged, including its selection
            // check.
            this.btnEdit_Click(sender, e);
        }

        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // The selection check still applies on double-click, but the row id comes from the
            // clicked row in the event arguments rather than from the selection.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = e.RowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectControlEditorEdit.aspx?eProjectId={0}&?ranparam=random()", rowID, "编辑 - ")));
        }

        /// <summary>
        /// Runs the sync helper over a fixed local folder and then rebinds; the button is hidden on
        /// first load, so it is only reachable if shown elsewhere.
        /// </summary>
        protected void btnSync_Click(object sender, EventArgs e)
        {
            BLL.SyncFilePathHelper.GetList("D:\\Projects_Transmittals");

            BindGrid();
            ShowNotify("Sync success!", MessageBoxIcon.Success);
        }

        #region 判断某表中是否使用了数据
        /// <summary>
        /// 判断某表中是否使用了数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // An empty message means the project is free to delete; any usage check that finds
            // rows sets a message.
            string strMessage = string.Empty;
            if (BLL.PMService.GetPMByEprojectId(id).Count > 0)
            {
                strMessage = "Cannot be deleted, already used in PM";
            }
            // This check runs after the PM check, so when both find rows, the Resource Plan
            // message replaces the PM one.
            if (BLL.ResourcePlanService.GetResourcePlanByEProjectId(id).Count > 0)
            {
                strMessage = "Cannot be deleted, already used in Resource Plan";
            }
            if (string.IsNullOrEmpty(strMessage))
            {
                return true;
            }
            else
            {
                // The warning is shown only when the caller asks for it; the method still returns
                // false to block deletion either way.
                if (isShow)
                {
                    Alert.ShowInTop(strMessage, MessageBoxIcon.Warning);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // The second argument is the fixed menu identifier passed to the permission service;
            // the result lists button names such as Add, Modify and Delete.
            List<string> lisPower = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "DF08D995-70C6-4FFB-9619-08D9B7AE4EA0");
            // This only ever un-hides buttons. With an empty permission list nothing is changed,
            // so the buttons keep their markup state and double-click is left as configured.
            if (lisPower.Count() > 0)
            {
                if (lisPower.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (lisPower.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    // Double-click opens the editor, so it is turned on only with Modify and
                    // turned off explicitly otherwise.
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                if (lisPower.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is cleared and refilled from the same constant group with a
            // different third argument, 3 for Other and 2 for every other job type; the grid is
            // not rebound until a search.
            this.drpJobStatus.Items.Clear();
            if (drpJobType.SelectedText == "Other")
            {
                ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }
            if (drpJobType.SelectedText != "Other")
            {
                ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }
        }

        /// <summary>
        /// 查询，根据搜索框中的内容绑定到表格中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Search just rebinds; all criteria are read fresh from the controls inside BindGrid.
            BindGrid();
        }
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid1.SelectedRowID;
            // Same as edit, but with view=1 added to the query string, which the edit page
            // receives alongside the id.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectControlEditorEdit.aspx?eProjectId={0}&ran=" + DateTime.Now.ToString() + "&view=1", rowID, "编辑 - ")));
        }
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Only a confirm dialog is shown here; choosing OK raises the custom event Confirm_OK,
            // handled in PageManager1_CustomEvent, and Cancel raises Confirm_Cancel, which that
            // handler ignores.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", "", MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// 弹出框，是否下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "Confirm_OK")
            {
                string rootPath = Server.MapPath("~/");

                // The template is a fixed workbook under the site root; its FileInfo length is
                // read before writing headers, so a missing file throws before anything is sent.
                string filePath = rootPath + "File\\Excel\\FilesLink.xlsx";
                // Only the bare name FilesLink.xlsx is sent to the browser, URL-encoded in UTF-8
                // for the Content-Disposition header.
                string fileName = Path.GetFileName("File\\Excel\\FilesLink.xlsx");
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                long fileSize = fileInfo.Length;
                Response.ClearContent();
                Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                // The file is streamed from offset 0 for its full length, matching the
                // Content-Length header set just above.
                Response.TransmitFile(filePath, 0, fileSize);

                // Response.End stops the rest of the page lifecycle, so no page markup is appended
                // after the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// 导入Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // errorInfos is initialised empty and nothing in this method assigns it, so the branch
            // that clears it is never taken.
            string newFileName = string.Empty;
            string errorInfos = string.Empty;
            if (!this.fuAttachUrl.HasFile)
            {
                ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                return;
            }

            // The extension is trimmed and lower-cased, so .TXT is accepted too; any extension
            // other than .txt is rejected with the warning.
            string fileExtension = Path.GetExtension(this.fuAttachUrl.FileName).ToString().Trim().ToLower();
            if (fileExtension != ".txt")
            {
                ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                return;
            }
            if (!string.IsNullOrEmpty(errorInfos))
            {
                errorInfos = string.Empty;

            }

            string rootPath = Server.MapPath("~/");
            string initTemplatePath = rootPath + initPath;

            // The import folder under the site root is created on first use, so SaveAs below does
            // not fail on a missing directory.
            if (!Directory.Exists(initTemplatePath))
            {
                Directory.CreateDirectory(initTemplatePath);
            }

            newFileName = Funs.GetNewFileName() + fileExtension;
            // The generated name is kept in hdFileName, and the read path below is rebuilt from
            // it, so the two must stay equal.
            this.hdFileName.Text = newFileName;
            string templateFile = initTemplatePath + newFileName;

            fuAttachUrl.PostedFile.SaveAs(templateFile);

            var uploadfilepath = rootPath + initPath + hdFileName.Text;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Keys are job numbers and values are full folder paths; an empty result, from no
            // matching lines, ends with the "No data!" alert and no updates.
            dic = GetFilePathList(uploadfilepath);
            if (dic.Count() > 0)
            {

                foreach (var item in dic)
                {
                    // Job numbers with no matching project are skipped silently; only existing
                    // projects have FilesLink overwritten.
                    Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectByJobNO(item.Key);
                    if (eProject != null)
                    {
                        eProject.ProjectControl_FilesLink = item.Value;
                        BLL.EProjectService.UpdateEprojectFileLink(eProject);
                    }
                }

                BindGrid();
                ShowNotify("Import success!", MessageBoxIcon.Success);
            }
            else
            {
                ShowAlert("No data!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 根据文件路径读取数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetFilePathList(string fileName)
        {
            // Parses a text listing of paths, one per line, read as GB2312. It echoes every line
            // HTML-encoded into the response, and finally writes the count of lines containing
            // Transmittals.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string str = "";
            int l = 0;
            StreamReader tr = new StreamReader(fileName, System.Text.Encoding.GetEncoding("GB2312"));
            str = tr.ReadLine();
            while (str != null)
            {
                Response.Write(HttpUtility.HtmlEncode(str) + "<br>");
                str = tr.ReadLine();
                if (!string.IsNullOrEmpty(str))
                {
                    if (str.Contains("Transmittals"))
                    {
                        // Only the text after the first occurrence of Transmittals is used; if the
                        // word appears again, anything after that second occurrence is dropped.
                        string[] arr = Regex.Split(str, "Transmittals");
                        if (arr.Count() > 1)
                        {
                            // Example trace: arr[1] = \C100\Area\12345\Docs splits into an empty
                            // string, C100, Area, 12345 and Docs. The empty segment at index 0 is
                            // skipped. C100 contains C, so collecting starts. Area is appended.
                            // 12345 is appended and becomes the job number if NumberOfDigits gives
                            // 5 or more for it, giving the value C100\Area\12345.
                            string[] arrays = arr[1].Split('\\');
                            int k = 0;
                            bool b = false;
                            bool adds = false;
                            string value = string.Empty;
                            string jobNo = string.Empty;
                            // At least three segments are required; after the leading empty
                            // segment, that is a first folder plus one more to test.
                            if (arrays.Length > 2)
                            {
                                foreach (var item in arrays)
                                {
                                    if (k > 0)
                                    {
                                        if (k == 1)
                                        {
                                            // Collecting starts only when the first folder
                                            // contains an uppercase C; otherwise adds stays false
                                            // and the line yields nothing.
                                            if (item.Contains("C"))
                                            {
                                                adds = true;
                                                value = item;
                                            }
                                        }
                                        else
                                        {
                                            if (adds)
                                            {
                                                value = value + "\\" + item;
                                                // The job-number segment is included in the value
                                                // before the break, so the stored path ends at the
                                                // job folder, and any deeper segments are ignored.
                                                if (BLL.SyncFilePathHelper.NumberOfDigits(item) >= 5 && !item.Contains("-"))
                                                {
                                                    b = true;
                                                    jobNo = item;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    k++;
                                }
                            }
                            if (b)
                            {
                                if (!string.IsNullOrEmpty(jobNo))
                                {
                                    // For duplicate job numbers the first line wins; later lines
                                    // with the same number are ignored.
                                    if (!dic.ContainsKey(jobNo))
                                    {
                                        // The stored value is the collected relative path prefixed
                                        // with a fixed network share root.
                                        dic.Add(jobNo, "\\\\fileserver.example\\Projects_Transmittals\\" + value);
                                    }
                                }
                            }
                        }
                        // l counts every line containing Transmittals, whether or not it produced
                        // an entry; that total is what gets written to the response at the end.
                        l++;
                    }
                }

            }
            Response.Write(l);
            // The reader is closed only after the loop completes; an exception while reading or
            // calling the helper leaves it open.
            tr.Dispose();
            tr.Close();
            return dic;
        }
    }
}
