/*
 * Lists the Area Concern records of one project, taken from eProjectId in the query string, in a
 * paged grid, and drives the edit page in Window1 for new, edit and view. BindGrid reloads every
 * record of the project on each call, sets the total count and binds the current page; paging,
 * sorting, closing the window and deleting all end by calling it. Deletes go row by row through
 * DeleteData, which enforces the same creator-or-Const.sysglyUserId rule as the edit page. Button
 * visibility comes either from type=2, which is read-only, or from the user's button permissions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.EditorManage
{
    public partial class AreaConcernEditorList : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Wiring and the first bind happen only on first load; later postbacks rebind through
            // their own handlers.
            if (!IsPostBack)
            {
                // In read-only mode every add, edit and delete control is hidden and
                // GetButtonPower is skipped; View stays available.
                if (Request.Params["type"] == "2")
                {
                    this.btnNew.Hidden = true;
                    this.btnEdit.Hidden = true;
                    this.btnMenuEdit.Hidden = true;
                    this.btnDelete.Hidden = true;
                    this.btnMenuDelete.Hidden = true;
                }
                else
                {
                    GetButtonPower();
                }

                // The appended "return false;" cancels the postback, so the window opens purely on
                // the client; eProjectId is passed on so the edit page creates the record under
                // the same project.
                this.btnNew.OnClientClick = Window1.GetShowReference(string.Format("AreaConcernEditorEdit.aspx?eProjectId={0}", Request.Params["eProjectId"])) + "return false;";
                // With no row selected, Delete is stopped on the client with an alert and never
                // posts back.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The confirmation embeds a client-side script evaluated at click time, so it
                // shows the number of rows currently selected.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());

                // Keeps the page-size dropdown in step with the grid's configured page size before
                // the first bind.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT AreaConcernId, 
                                     EProjectId, 
                                     SN, 
                                     EntryDate, 
                                     CreatedById, 
                                     CreatedByName, 
                                     CategoryCauseId, 
                                     CategoryCauseName, 
                                     Remark
                            FROM dbo.Editor_AreaConcern WHERE EProjectId=@eProjectId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@eProjectId", Request.Params["eProjectId"]));            
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the total number of the project's rows, not the page's, so the pager
            // can work out the pages, e.g. 45 rows at 20 per page gives 3 pages.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item share DeleteData.
            DeleteData();
        }
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // Rows are deleted one at a time; the first row not owned by the user stops the
                // loop. E.g. selecting A (own), B (another user's) and C (own) deletes A, alerts
                // on B and keeps C.
                foreach (var item in Grid1.SelectedRowIndexArray)
                {
                    string id = Grid1.DataKeys[item][0].ToString();

                    var model= BLL.AreaConcernService.GetAreaConcernById(id);
                    // A row whose record no longer exists is skipped without a message.
                    if (model!=null)
                    {
                        if (model.CreatedByName== this.CurrUser.UserName || this.CurrUser.UserId== BLL.Const.sysglyUserId)
                        {
                            // isShow is false, so a refusal here shows nothing and the row is
                            // simply kept.
                            if (judgementDelete(id, false))
                            {
                                BLL.AreaConcernService.DeleteAreaConcernById(id);
                                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Area Concern Editor information");
                                ShowNotify("Deleted successfully!");
                            }
                        }
                        else
                        {
                            // The grid is rebound before the alert so rows already deleted in this
                            // pass disappear from it.
                            BindGrid();
                            this.ShowAlert("该Arae Concern的Created By不是您，不能删除！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                BindGrid();
            }
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each paging or sorting handler stores the new state on Grid1 and then reruns the
            // full query through BindGrid.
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
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender">"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Also fires when the edit page closes the window after a save, so new or changed
            // records appear.
            BindGrid();
        }
        #endregion 

        #region 编辑
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // With nothing selected, the message is shown in the parent page and no window opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // SelectedRowID names a single row, so only one record opens even when several are
            // selected.
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AreaConcernEditorEdit.aspx?areaConcernId={0}", id, "编辑 - ")));
        }
        /// <summary>
        /// The context-menu edit and the row double-click both call btnEdit_Click with null
        /// arguments, which it never reads.
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        #region 是否允许删除
        /// <summary>
        /// 是否允许删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow">返回类型 true：弹出提示；false：无提示</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            #region
            string strInfo = string.Empty;
            if (string.IsNullOrEmpty(strInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(strInfo);
                }
                return false;
            }
            #endregion
        }
        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮
        /// </summary>
        private void GetButtonPower()
        {
            // Maps permission names to controls: Add shows New, Modify shows both edit controls
            // and Delete shows both delete controls; any name missing from the list leaves its
            // controls as they were.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A9FC3DF6-A176-4FED-AA8F-F3BB4144D147");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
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
            // type=2 makes the edit page hide Save, so the record opens read-only.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("AreaConcernEditorEdit.aspx?areaConcernId={0}&type=2", id, "编辑 - ")));
        }
    }
}
