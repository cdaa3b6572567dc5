/*
 * Lists the FCR log records of one project, chosen by eProjectId in the query string, and opens
 * FCRLogEditorEdit in Window1 to add, edit or view them. BindGrid reloads every matching row on
 * each call and runs again after paging, page-size changes, sorting, deletes and the closing of
 * the window. Button visibility comes from the same permission list the edit page uses, while
 * view=1 hides every action that changes data. Deletion goes row by row and is limited to the
 * record's initiator or the sysglyUserId account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using FineUIPro.Web.common;

namespace FineUIPro.Web.EditorManage
{
    public partial class FCRLogEditorList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // view=1 hides add, edit and delete in both the toolbar and the context menu, and
                // skips the permission lookup.
                if (Request.Params["view"] == "1")
                {
                    btnNew.Hidden = true;
                    btnEdit.Hidden = true;
                    btnMenuEdit.Hidden = true;
                    btnDelete.Hidden = true;
                    btnMenuDelete.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }

                // The add window receives only eProjectId, so the edit page knows which project to
                // attach the new record to. The appended "return false" stops the button from also
                // posting back.
                this.btnNew.OnClientClick = Window1.GetShowReference("FCRLogEditorEdit.aspx?eProjectId="+ Request.Params["eProjectId"]) + "return false;";
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The confirmation embeds the grid's selected-count script so that the prompt
                // shows how many rows are selected.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());             
                // 每页记录数
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The SQL does no paging or ordering; the full result goes to GetPagedDataTable
            // together with the grid.
            string strSql = @"SELECT FCRLogId, EProjectId, FCRNo, DisciplineId, DisciplineName, CategoryId, 
                                     CategoryName, InitiatorName, DesignReason, CDIId, CDIName, TDCRecDate, 
                                     FCRIssueDate, ConReturnDate, CostYorN, CostCNY, SchYorN, SchDays, 
                                     Editor_FCRLog.Remark, DesignReason
                                FROM Editor_FCRLog 
                               WHERE EProjectId=@eProjectId";

            // The project id is sent as a parameter rather than concatenated into the SQL text.
            SqlParameter[] parameter = new List<SqlParameter>
                {
                    new SqlParameter("@eProjectId", Request.Params["eProjectId"])
                }.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the full row count before paging, so the pager can offer every page
            // while only one page is bound.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 浮动菜单删除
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
            // With no row selected, nothing happens.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<string> ids = new List<string>();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Selected row indexes are turned into record ids, through the first data key,
                    // before any delete rebinds the grid and shifts those indexes.
                    ids.Add(Grid1.DataKeys[rowIndex][0].ToString());
                }
                foreach (string id in ids)
                {
                    Model.Editor_FCRLog batch = BLL.FCRLogService.GetFCRLogById(id);
                    if (batch != null)
                    {
                        // Only the record's initiator may delete it, matched by display name
                        // against the current user's name, or the sysglyUserId account.
                        if (batch.InitiatorName == CurrUser.UserName || CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            // judgementDelete is called without showing a message, so a false
                            // result skips the row silently.
                            if (judgementDelete(id, false))
                            {
                                BLL.FCRLogService.DeleteFCRLogById(id);
                                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete FCR Log Editor information");
                                ShowNotify("Deleted successfully!");
                                // The grid is rebound after each deleted row, so deleting three
                                // rows rebinds three times.
                                BindGrid();
                            }
                        }
                        else
                        {
                            // The first record the user may not delete stops the loop with a
                            // warning. Rows earlier in the selection are already deleted, and
                            // later ones are left untouched.
                            ShowAlert("该FCR Log的Initiator不是您，不能删除！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the page index changes here; BindGrid reloads the data and binds the new page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }


        /// <summary>
        /// 前往指定页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size takes effect on the rebind that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before rebinding, because
            // BindGrid passes the grid to GetPagedDataTable.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }


        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Runs when the edit window closes, including after a save, so new or changed rows
            // appear.
            this.BindGrid();
        }

        /// <summary>
        /// 弹出窗口修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // SelectedRowID supplies the id of the selected row. The edit page opens with FCRLogId
            // only and finds the project through the stored record.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FCRLogEditorEdit.aspx?FCRLogId={0}", id, "编辑 - ")));
        }


        /// <summary>
        /// 浮动菜单修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The null arguments do not matter because btnEdit_Click reads only the grid
            // selection.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// DataGrid双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // This fires only when GetButtonPower has enabled row double-click for users with the
            // Modify right.
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// 删除验证
        /// </summary>
        private bool judgementDelete(string id, bool isShow)
        {
            string returnValue = String.Empty;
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

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Uses the same menu id as the edit page. Buttons are only ever unhidden here,
            // double-click is switched by the Modify right, and an empty list changes nothing.
            List<string> buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "BAFC1DBF-CA33-43A8-8338-AB3510B77BCB");
            if (buttonList.Count() > 0)
            {
                //增加权限
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                //修改权限
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                //删除权限
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 编辑弹出浮动菜单权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Opens the same edit page with view=1, which keeps its Save button hidden.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FCRLogEditorEdit.aspx?FCRLogId={0}&view=1", id, "编辑 - ")));
        }
    }
}
