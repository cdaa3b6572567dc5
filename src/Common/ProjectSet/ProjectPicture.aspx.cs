/*
 * Lists every row of dbo.Project_ProjectPicture in a paged grid and opens ProjectPictureEdit.aspx
 * or ProjectPictureView.aspx in Window1 for adding, editing and viewing. Every action is gated by
 * GetButtonPower, which asks CommonService about one button name under this page's fixed menu id;
 * the same id tags the delete log entries. Paging, page-size, sort and popup-close events all
 * re-run BindGrid, which reloads the whole table and binds only the current page. Deletion loops
 * over the selected rows, deletes each one that exists and passes judgementDelete, then rebinds
 * and reports either the blocked rows or success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectPicture : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request sets up the grid; postbacks rebind from their own handlers.
            if (!IsPostBack)
            {
                // Syncs the page-size dropdown with the grid's configured page size before the
                // first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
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
            // No filter: each bind reads the full picture table.
            string strSql = @"SELECT * FROM dbo.Project_ProjectPicture";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            // The pager's total comes from the full table, and only the page returned by
            // GetPagedDataTable is bound to the grid.
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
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
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen size is applied and the grid rebound in the same request; a non-numeric
            // value makes Convert.ToInt32 throw.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing the popup rebinds so records added or changed there show up in the list.
            this.BindGrid();
        }
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding needs the 增加 right; without it only a warning is shown and no window opens.
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(
               Window1.GetShowReference(String.Format("ProjectPictureEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 编辑下拉按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // An empty selection stops here with a warning, before any permission is checked.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Rights are tried in order: 修改 opens the editable page, then 查看 opens the read-only
            // page, and with neither the user is warned. Example: a user holding only 查看 gets
            // ProjectPictureView.aspx for the selected row.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectPictureEdit.aspx?ProjectPictureId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectPictureView.aspx?ProjectPictureId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // With the delete right but no selected rows, nothing happens and no message appears.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string strProjectPicture = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is used as the picture id.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        var Project_ProjectPicture=BLL.Project_ProjectPictureService.GetProjectPictureById(rowID);
                        // Ids that no longer match a record are skipped without a message.
                        if (Project_ProjectPicture != null)
                        {
                            string isOut = judgementDelete(rowID);
                            if (string.IsNullOrEmpty(isOut))
                            {
                                // Each row is deleted and logged inside the loop, so rows already
                                // handled stay deleted even if a later row is blocked.
                                BLL.Project_ProjectPictureService.DeleteProjectPictureById(rowID);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "36B10E8B-3DBA-4244-9996-746C90B4B710", "删除", rowID);
                            }
                            else
                            {
                                // Blocked rows add their localized label, picture name and reason
                                // to one combined warning text.
                                strProjectPicture = strProjectPicture +Resources.Lan.ProjectPicture+ "：" + Project_ProjectPicture.ProjectPictureName + isOut;
                            }
                        }
                    }
                    // Rebinding after the loop removes the deleted rows from view whatever the
                    // outcome.
                    this.BindGrid();
                    // A non-empty text means at least one row was blocked and is reported as a
                    // warning; otherwise the success notice is shown.
                    if (!string.IsNullOrEmpty(strProjectPicture))

                    {
                        Alert.ShowInTop(strProjectPicture, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断该项是否使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string strIsOut = string.Empty;

            return strIsOut;
        }
        #endregion
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the read-only view in Window1 for the id in Grid1.SelectedRowID.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectPictureView.aspx?ProjectPictureId={0}", Grid1.SelectedRowID, "查看 - ")));
        }

        #region 是否导出数据
        /// <param name="isShow"></param>
        /// <returns></returns>
        protected String ConvertIsShow(object isShow)
        {
            // Turns the stored show flag into localized yes or no text; a null value gives null
            // rather than either word.
            if (isShow != null)
            {
                // The comparison is on the text form. A boolean true, whose ToString is "True",
                // maps to Yes and any other non-null value maps to No.
                if (isShow.ToString() == "True")
                {
                    return Resources.Lan.Yes;
                }
                else
                {
                    return Resources.Lan.No;
                }
            }
            else
                return null;
        }
        #endregion

        /// <summary>
        /// 权限按钮方法
        /// </summary>
        /// <param name="buttonId"></param>
        /// <returns></returns>
        private bool GetButtonPower(string buttonId)
        {
            // Every permission check on this page goes through here with the same menu id, so only
            // the button name varies between actions.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "36B10E8B-3DBA-4244-9996-746C90B4B710", buttonId);
        }
    }
}
