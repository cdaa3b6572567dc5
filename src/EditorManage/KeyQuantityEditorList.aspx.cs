/*
 * Lists the key-quantity records of one project in a paged, sortable grid and opens
 * KeyQuantityEditorEdit.aspx in Window1 to add, edit or view them. BindGrid runs the
 * Proc_KeyQuantityLists stored procedure with the eProjectId query value and pages the full result
 * in memory. The paging, page-size, sort and window-close handlers each change grid state and then
 * rebind. Button visibility follows view mode and the user's rights, and both delete buttons go
 * through DeleteData.
 */
using BLL;
using FineUIPro;
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.EditorManage
{
    /// <summary>
    /// 关键工程量管理
    /// </summary>
    public partial class KeyQuantityEditorList : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // view=1 hides every add, edit and delete control, so the page can only show
                // records.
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
                    GetButtonPower();
                }               
                // The project id is URL-encoded into the new-record address. The trailing "return
                // false;" stops the click from posting back, so the window opens on the client
                // only.
                this.btnNew.OnClientClick = Window1.GetShowReference("KeyQuantityEditorEdit.aspx?eProjectId=" + System.Web.HttpUtility.UrlEncode(Request.Params["eProjectId"])) + "return false;";
                // The grid alerts on the client when no row is selected, before any delete reaches
                // the server.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The confirm text embeds a script reference, so it shows the live count of
                // selected rows.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                // Keeps the page-size list in step with the grid's configured page size.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            var parms = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>() {
                new System.Data.SqlClient.SqlParameter("@eprojectId", Request.Params["eProjectId"])
            };
            var table = SQLHelper.GetDataTableRunProc("Proc_KeyQuantityLists", parms.ToArray());
            // RecordCount is set from the whole table before paging, so the pager counts every
            // row. GetPagedDataTable then cuts out the rows for the current page.
            Grid1.RecordCount = table.Rows.Count;
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind(); 
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        private void DeleteData()
        {
            // With no selected rows, nothing happens.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // All ids are read first: BindGrid rebinds the grid after each delete, and the
                // selected indexes would then point at other rows.
                var ids = new System.Collections.Generic.List<string>();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // All ids are collected before any delete.
                    ids.Add(Grid1.DataKeys[rowIndex][0].ToString());
                }
                foreach (string keyQuantityId in ids)
                {
                    var q = KeyQuantityService.GetKeyQuantityById(keyQuantityId);
                    // A record is deleted only if it still exists and judgementDelete allows it.
                    // Each delete logs, notifies and rebinds the grid.
                    if (q != null && judgementDelete(keyQuantityId, false))
                    {
                        KeyQuantityService.DeleteKeyQuantityById(keyQuantityId);
                        Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Key Quantity Editor information");
                        ShowNotify("Deleted successfully!");
                        this.BindGrid();
                    }
                }
            }
        }
        #endregion

        #region 分页 排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be set before the rebind, because BindGrid pages by the
            // grid's current state.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is applied to the grid, then the data is re-paged.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before the rebind.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Runs when the edit popup closes, for example after its save posts back, so new or
            // changed records appear.
            BindGrid();
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // Only the single SelectedRowID is opened, even when several rows are selected.
            string keyQuantityId = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("KeyQuantityEditorEdit.aspx?keyQuantityId={0}", keyQuantityId, "编辑 - ")));
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // btnEdit_Click ignores its arguments, so passing null is enough to reuse it from the
            // menu.
            btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            // A double-click edits the selected row. This event is enabled only when the user has
            // the "Modify" right.
            btnEdit_Click(null, null);
        }
        #endregion

        #region 删除判断
        /// <summary>
        /// 删除判断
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

            if (isShow)
            {
                Alert.ShowInTop(content);
            }
            return false;
        }
        #endregion

        #region 按钮权限
        private void GetButtonPower()
        {
            // Buttons are only revealed, never hidden, according to the "Add", "Modify" and
            // "Delete" rights. Row double-click is turned off when "Modify" is absent.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "070C3436-1408-430B-B8BD-C6D2CCB80103");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    btnEdit.Hidden = false;
                    btnMenuEdit.Hidden = false;
                    Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    Grid1.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string keyQuantityId = Grid1.SelectedRowID;
            // view=1 opens the edit page read-only, with its Save button hidden.
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("KeyQuantityEditorEdit.aspx?keyQuantityId={0}&view=1", keyQuantityId, "编辑 - ")));
        }
    }
}
