/*
 * Lists managed files in a paged, filterable grid, deletes selected rows, and opens a popup editor
 * for new or existing documents. Filter, page, sort, page-size, window-close and delete events all
 * end in BindGrid, which re-runs the full query on each call. BindGrid then filters the rows
 * through FilterDataRowItemImplement and cuts out the current page. Page_Load must assign the
 * filter delegate on every request, before any handler calls BindGrid. ConvertSize formats a raw
 * size value as text for display.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common.FileManage
{
    public partial class FileManageList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on postbacks too, not only the first load, so GetFilteredTable inside
            // BindGrid has the row matcher when an event handler runs.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Blocks the delete postback in the browser when nothing is selected. The confirm
                // text embeds a script reference, so the selected count is worked out at click
                // time.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？",
                    Grid1.GetSelectedCountReference());
                // Keeps the dropdown in step with the grid's page size, so the first change event
                // starts from the value the grid is really using.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The left joins keep files whose BigType has no type row or whose creator has no user
            // row; FileType or FileCreate then come back null. Rows are ordered by the type's
            // SortIndex, then BigType.
            string strSql = @"select f.FileId,f.FileCode,f.FileName,f.FileSize,f.BigType,f.SmallType,f.FileDate,
                             t.FileType,
                             u.UserName as FileCreate
                             from dbo.Common_FileManage f left join dbo.Common_FileManageType t on t.FileCode=f.BigType left join Sys_User u on u.UserId=f.FileCreate  order by t.SortIndex,f.BigType";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);

            // Filtering comes before the count, so RecordCount and the pager's page total describe
            // only the filtered rows.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            // 2.获取当前分页数据
            DataTable table = GetPagedDataTable(Grid1, tb);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 表格筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 数据表筛选
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, String fillteredOperator, object fillteredObj, string column)
        {
            // Stays false for any column other than FileName and FileType, and for any operator
            // other than "equal" and "contain". Both tests are case-sensitive: with source
            // "Report.docx", "contain" and "port" match, but "PORT" does not.
            bool isMatch = false;
            if (column == "FileName")
            {
                String sourceStr = sourceObj.ToString();
                String filteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filteredStr)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filteredStr))
                {
                    isMatch = true;
                }
            }
            // FileType follows the same equal/contain rules as FileName.
            if (column == "FileType")
            {
                String sourceStr = sourceObj.ToString();
                String filteredStr = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceStr == filteredStr)
                {
                    isMatch = true;
                }
                else if (fillteredOperator == "contain" && sourceStr.Contains(filteredStr))
                {
                    isMatch = true;
                }
            }
            return isMatch;
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Server-side guard that matches the client alert. The grid is rebound, and one log
            // entry written, once after all selected rows are deleted, however many there were.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int row in Grid1.SelectedRowIndexArray)
                {
                    // The row's first data key is converted to an int for the delete call, so it
                    // must hold an integer id.
                    string rowID = Grid1.DataKeys[row][0].ToString();

                    BLL.Common_FileManageService.DeleteFileTById(Convert.ToInt32(rowID));
                }
                this.BindGrid();
                //写入操作日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除模板！");
                ShowNotify("删除数据成功!（表格数据已重新绑定）");
            }
        }

        /// <summary>
        /// 表格RowCommand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The key is read before the command name is checked, so it is looked up for every row
            // command.
            string rowID = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "Delete")
            {
                BLL.Common_FileManageService.DeleteFileTById(Convert.ToInt32(rowID));
                this.BindGrid();
                //写入操作日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除模板！");
                ShowNotify("删除数据成功!（表格数据已重新绑定）");
            }
        }

        /// <summary>
        /// 表格分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 条件分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set before rebinding, so GetPagedDataTable slices with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 表格排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 页面Close事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the popup closes shows files that were added or edited there.
            BindGrid();
        }

        /// <summary>
        /// 选中时，触发RowIndex
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectRows_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The alert is shown in the parent page and nothing is opened.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请至少选择一条记录！");
                return;
            }
            // Only this single row ID is passed to the editor, even when several rows are
            // selected.
            string rowID = Grid1.SelectedRowID;
            // Opens the editor in Window1 in edit mode, with the row ID as docId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../FileManage/EditOffice.aspx?ispop=1&oper=edit&typeFlag=00&docId="+ rowID, "EditOffice")));
        }

        /// <summary>
        /// 双击事件-编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit handler; it ignores its sender and args, so passing nulls is
            // harmless.
            this.btnEdit_Click(null, null);
        }
        #endregion

        /// <summary>
        /// 转化大小
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        protected string ConvertSize(object size)
        {
            // Null input, or input that cannot be converted to a double, returns an empty string
            // because the exception is swallowed.
            string result = string.Empty;
            if (size != null)
            {
                try
                {
                    // Uses decimal units of 1000. For example, 2,500,000 gives 2500, which is
                    // above 1000, so it becomes 2.5 and "2.5M"; 45,000 gives "45K"; 0 gives
                    // "0bytes".
                    double resultLen = (Convert.ToDouble(size)) / (1000);
                    if (resultLen > 0)
                    {
                        if (resultLen > 1000)
                        {
                            resultLen = resultLen / 1000;
                            result = resultLen.ToString() + "M";
                        }
                        else
                        {
                            result = resultLen.ToString() + "K";
                        }
                    }
                    else
                    {
                        result = resultLen.ToString() + "bytes";
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // "0" means no template type is chosen, and then the click does nothing.
            if (this.DrpTemplateType.SelectedValue != "0")
            {
                string type = this.DrpTemplateType.SelectedValue.Trim();
                // The chosen type is passed as newofficetype, so the editor opens a new document
                // of that type.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../FileManage/EditOffice.aspx?ispop=1&newofficetype=" + type, "EditOffice")));
            }
        }
    }
}
