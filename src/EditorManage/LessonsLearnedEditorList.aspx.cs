/*
 * Lists the lessons-learned records of one project, named by the eProjectId query parameter, in a
 * paged, sortable grid, and lets the user add, edit, view or delete them through a popup window.
 * Page_Load sets button visibility and client scripts once. After that, every handler that changes
 * what is shown (paging, page size, sort, popup close, delete) calls BindGrid, which re-queries
 * the database and pages the result using the grid's current state. DeleteData lets a row be
 * removed only by the user named in its PostBy or by the user whose id equals
 * BLL.Const.sysglyUserId.
 */
using BLL;
using NPOI.HSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web;

namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditorList : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on first load; on postbacks the controls keep their state and each
            // handler rebinds when it needs to.
            if (!IsPostBack)
            {
                // With view=1 the page is read-only: the add, edit and delete buttons and menu
                // items are hidden, and permissions are not looked up.
                if (Request.Params["view"] == "1")
                {
                    this.btnNew.Hidden = true;
                    this.btnEdit.Hidden = true;
                    this.btnMenuEdit.Hidden = true;
                    this.btnDelete.Hidden = true;
                    this.btnMenuDelete.Hidden = true;
                }
                else
                {
                    //按钮权限
                    this.GetButtonPower();
                }

                // The project id is handed on to the edit page so that a new record is created
                // under the same project this list shows.
                string eProjectId = Request.Params["eProjectId"];
                // The trailing return false stops the button from posting back after the client
                // script has opened the window.
                this.btnNew.OnClientClick = this.Window1.GetShowReference("LessonsLearnedEditorEdit.aspx?eProjectId=" + eProjectId) + "return false;";
                // The check runs in the browser, so clicking delete with nothing selected shows
                // the alert and makes no request to btnDelete_Click.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The script tag is filled in by the grid's selected-count reference, so the
                // confirm shows how many rows are selected at click time, e.g. 3.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", this.Grid1.GetSelectedCountReference());
                // Puts the page-size dropdown in step with the grid's configured size before the
                // first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }

        }
        /// <summary>
        /// 绑定数据源
        /// </summary>
        private void BindGrid()
        {
            // Fetches every record of the project; sorting and paging are applied to the result in
            // memory, not in SQL.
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
            listStr.Add(new SqlParameter("@eProjectId", Request.Params["eProjectId"]));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before paging so the pager shows the
            // total; e.g. 45 rows at page size 20 gives 3 pages.
            Grid1.RecordCount = table.Rows.Count;
            // GetPagedDataTable cuts the table down to the current page using the grid's paging
            // and sort state, which the handlers set before calling BindGrid.
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item share this one delete path.
            this.DeleteData();
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }


        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no selected row nothing happens.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // All IDs are read from DataKeys before any delete, because BindGrid inside the
                // loop rebinds the grid and would change which record each index points to.
                List<string> rowIDs = new List<string>();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    rowIDs.Add(Grid1.DataKeys[rowIndex][0].ToString());
                }
                foreach (string rowID in rowIDs)
                {
                    // Each record is reloaded by id; one that is no longer found is skipped
                    // without a message.
                    Model.Editor_LessonsLearned Lessons = BLL.LessonsLearnedService.GetLessonsLearnedById(rowID);
                    if(Lessons!=null)
                    {
                        // Only the poster, matched by user name against PostBy, or the user whose
                        // id equals BLL.Const.sysglyUserId may delete the row.
                        if (Lessons.PostBy == this.CurrUser.UserName || this.CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            // judgementDelete is called with isShow false, so it shows no message
                            // box itself; a false result skips this row without notice.
                            if (judgementDelete(rowID, false))
                            {
                                BLL.LessonsLearnedService.DeleteLessonsLearnedById(rowID);
                                // Log entry, notification and rebind happen once per deleted row,
                                // so deleting three rows writes three log entries.
                                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Lessons Learned Editor information");
                                ShowNotify("Deleted successfully!");
                                BindGrid();
                            }
                        }
                        else
                        {
                            // On the first row the user may not delete, the loop stops: rows
                            // deleted earlier stay deleted and the remaining selected rows are not
                            // processed.
                            ShowAlert("该Lessons Learned的Post By不是您，不能删除！", MessageBoxIcon.Warning);
                            return;
                        }
                    }

                }
            }
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index for BindGrid to read when it slices the data.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Field and direction are kept on the grid, so later paging keeps the same order.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 弹出窗口关闭后事件
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the popup closes shows any record added or changed there.
            BindGrid();
        }
        #endregion

        #region 编辑方法，按钮/菜单方法，双击方法
        /// <summary>
        /// 编辑按钮方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Server-side check, needed because the menu and double-click handlers reach this
            // method without the client-side selection alert.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // The selected row's id is passed to the edit page as lessonsLearnedId.
            string rowID = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("LessonsLearnedEditorEdit.aspx?lessonsLearnedId={0}", rowID, "编辑 - ")));
        }

        /// <summary>
        /// 修改菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // btnEdit_Click reads neither argument, so nulls are passed.
            btnEdit_Click(null, null);
        }
        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            // Double-click opens the same edit window; GetButtonPower turns this event on only for
            // users granted Modify.
            btnEdit_Click(null, null);
        }
        #endregion


        #region 判断能否删除

        /// <summary>
        /// 判断Lessons Learned是否能删除方法
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow">true/false提示删除消息框</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // The result depends only on whether errorInfo is empty; isShow decides whether a
            // non-empty message is shown in the top-level page before false is returned.
            string errorInfo = string.Empty;

            if (string.IsNullOrEmpty(errorInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errorInfo);
                }

                return false;
            }
        }
        #endregion


        #region 按钮权限
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the button names granted to the current user for the fixed menu id; an empty
            // list leaves every button as it was.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "94400031-F93E-48FC-8838-BB4951D55847");
            if (buttonList.Count() > 0)
            {
                // Each grant only un-hides its controls; nothing is hidden here, so controls
                // without a grant keep the Hidden state they already had.
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    // Row double-click opens the editor, so it follows the Modify grant as well.
                    Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    Grid1.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }

            }
        }
        #endregion

        /// <summary>
        /// Opens the same edit page as btnEdit_Click, with view=1 added to the query string.
        /// </summary>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("LessonsLearnedEditorEdit.aspx?lessonsLearnedId={0}&view=1", rowID, "编辑 - ")));
        }
    }
}
