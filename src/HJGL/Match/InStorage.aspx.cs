/*
 * Lists the current project's incoming-material (进料单) records in a paged grid and lets the user
 * add, edit, view, delete and export them. Every event handler ends in BindGrid, which queries the
 * database again using the login project and the two search boxes, so the grid always reflects the
 * current filters, page and page size. Add, edit and delete each check a button permission for the
 * same menu ID before acting, and edit falls back to a read-only view page. Export calls BindGrid
 * with an enlarged page size and writes the grid rows as an HTML table that Excel opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using System.Text;
using Model;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class InStorage : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request seeds the page-size dropdown from the grid's markup value and
            // loads data; postbacks rebind from their own event handlers.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The query always limits rows to the login project; State '1' shows as 完成 and any
            // other value, null included, shows as 未完成.
            string strSql = "SELECT InStorageId,InStorageCode,ProjectId,InStorage.InTime,Unit.UnitName,(CASE WHEN State= '1' THEN '完成' ELSE '未完成' END) AS StateName  FROM dbo.HJGL_Match_InStorage AS InStorage LEFT JOIN Base_Unit AS Unit ON InStorage.UnitId =Unit.UnitId WHERE ProjectId=@ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            // Each search box adds a LIKE clause only when its trimmed text is non-blank. The text
            // is wrapped in % so it matches anywhere: typing A1 matches a code such as RK-A1-03.
            // Values are passed as parameters, not joined into the SQL text.
            if (!string.IsNullOrEmpty(this.txtInStorageCode.Text.Trim()))
            {
                strSql += " AND InStorageCode LIKE @InStorageCode";
                listStr.Add(new SqlParameter("@InStorageCode", "%" + this.txtInStorageCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtUnitName.Text.Trim()))
            {
                strSql += " AND UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUnitName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is counted before the grid's column filters are applied. The filtered
            // table is then passed with the grid to GetPagedDataTable, and only that result is
            // bound.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        #endregion

        #region 分页选择
        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must parse as an integer; the new size takes effect in the rebind
            // that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // With the 增加 permission, InStorageEdit.aspx opens in Window1 with an empty
            // InStorageId; without it, only a warning appears in the top window.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "A7EEF633-E9D4-4331-8E06-BB212A95F199", "增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("InStorageEdit.aspx?InStorageId={0}", string.Empty, "新增 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region 编辑数据
       /// <summary>
       /// Grid行双击事件
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // Both the row double-click and the context-menu edit lead here; with no row selected,
            // a warning is shown in the parent and nothing opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            var getInStorageByInStorageId = BLL.HJGL_Match_InStorageService.GetHJGL_Match_InStorageByInStorageId(id);
            // If no record matches the selected ID, nothing opens and no message is shown.
            if (getInStorageByInStorageId != null)
            {
                bool isShowButton = BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "A7EEF633-E9D4-4331-8E06-BB212A95F199", "编辑");
                // A completed record (State '1'), or a user without 编辑 permission, gets the
                // read-only InStorageView page. Only an unfinished record with edit permission
                // opens InStorageEdit. For example, a completed record opens in view mode even for
                // a user who may edit.
                if (getInStorageByInStorageId.State == "1" || !isShowButton)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("InStorageView.aspx?InStorageId={0}", id, "查看 - ")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("InStorageEdit.aspx?InStorageId={0}", id, "编辑 - ")));
                }
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 右键删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Deletion needs the 删除 permission; with no rows selected, nothing happens and no
            // message appears.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "A7EEF633-E9D4-4331-8E06-BB212A95F199", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int index in Grid1.SelectedRowIndexArray)
                    {
                        // DataKeys is indexed by the selected row's index on the current page, and
                        // its first key value is the record ID.
                        string id = Grid1.DataKeys[index][0].ToString();
                        // Item rows are removed before their header, so no items remain for a
                        // deleted header. One log entry is written per deleted record.
                        BLL.HJGL_Match_InStorageItemService.DelInStorageItemByInStorageId(id);
                        BLL.HJGL_Match_InStorageService.DeleteHJGL_Match_InStorage(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "删除进料单信息");
                    }
                    // The grid is rebound once after the whole loop, not once per record.
                    BindGrid();
                    ShowNotify("删除数据成功!");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 关闭窗口刷新

        /// <summary>
        /// Closing the add, edit or view window rebinds, so changes made there appear in the list.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 导出按钮事件
        /// <summary>
        /// 输出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // ClearContent discards anything already buffered, so the download holds only the
            // table HTML.
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The Chinese file name is URL-encoded as UTF-8 so it survives in the header. The body
            // is HTML saved under an .xls extension, which Excel opens as a sheet.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("进料单" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Raising the page size to 100000 before rebinding puts up to that many filtered rows
            // on one page, so the export covers the whole result and not just the visible page.
            // The size is not restored, because Response.End finishes the request.
            Grid1.PageSize = 100000;
            BindGrid();
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the rest of the page lifecycle, so no page markup is added after
            // the table.
            Response.End();
        }

        /// <summary>
        /// 自定义导出Html样式
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // The meta tag declares UTF-8 so Excel reads the Chinese headers and values correctly.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // 输出列头
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            // 输出数据行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell takes the row value at the column's index and writes it into the
                    // cell as it is.
                    string html = row.Values[column.ColumnIndex].ToString();

                    // For the row-number column, the text shown on the page is read from the row's
                    // lblNumber label instead of the row values.
                    if (column.ColumnID == "tfNumber")
                    {
                        // 取得前端页面序号
                        html = (row.FindControl("lblNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }
        #endregion
    }
}
