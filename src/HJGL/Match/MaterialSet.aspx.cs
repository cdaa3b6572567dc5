/*
 * Lists the logged-in project's materials with filters on code and name, paging, sorting and Excel
 * export. BindGrid is the single load path: every filter, page, sort, page-size change, delete and
 * close of the edit window calls it again. Add, edit and delete first pass a permission check for
 * the current user. Add and edit open MaterialSetEdit in Window1, passing the selected id or an
 * empty one.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class MaterialSet : PageBase
    {

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Sets the page-size dropdown to the grid's configured size so the two agree on
                // first load.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid
        private void BindGrid()
        {
            // Every query is limited to the logged-in project; the filters below add AND clauses
            // to this base.
            string strSql = "SELECT MaterialId,ProjectId,Code,Name,Standard,UNIT,SteelName  FROM dbo.HJGL_Match_Material"
                                + " WHERE ProjectId=@ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A null project id becomes an empty string, so the parameter always has a value.
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId ?? string.Empty));
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                // A filter clause and its parameter are added together, so the SQL and the
                // parameter list always match.
                strSql += " AND Code LIKE @Code";
                // The text is wrapped in % so it matches anywhere in the code: "12" matches
                // "A12B". Any % or _ the user types keeps its LIKE wildcard meaning.
                listStr.Add(new SqlParameter("@Code", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND Name LIKE @Name";
                listStr.Add(new SqlParameter("@Name", "%" + this.txtName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();


            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the count before filtering and paging.
            this.Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Only the current page's rows are bound; the export below depends on this by raising
            // PageSize first.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// TextBox_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs a fresh query with both text boxes' current values.
            this.BindGrid();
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
            this.BindGrid();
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
            this.BindGrid();
        }
        #endregion

        #region DropDownList选择事件
        /// <summary>
        /// DropDownList选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size takes effect on the rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 新增
        /// <summary>
        ///新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // All three permission checks use the same fixed menu identifier and differ only in
            // the action name: add, edit or delete.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EC70A4C1-4662-49CF-B249-33401D0E4B4E", "增加"))

            {
                // An empty MaterialId makes MaterialSetEdit treat the form as a new material.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("MaterialSetEdit.aspx?MaterialId={0}", "", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region 双击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EC70A4C1-4662-49CF-B249-33401D0E4B4E", "编辑"))
            {
                // A double-click and the context-menu edit both pass the same edit-permission
                // check and then share EditData.
                EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 菜单事件

        #region 修改
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EC70A4C1-4662-49CF-B249-33401D0E4B4E", "编辑"))
            {
                EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 详细页面
        /// <summary>
        /// 详细页面
        /// </summary>
        private void EditData()
        {
            // Without a selected row there is no id to pass, so the user is warned and nothing
            // opens.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = this.Grid1.SelectedRowID;
            // SelectedRowID is the id of the grid row, which the edit page loads as MaterialId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("MaterialSetEdit.aspx?MaterialId={0}", id, "编辑 - ")));

        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EC70A4C1-4662-49CF-B249-33401D0E4B4E", "删除"))
            {
                // With permission but no selection, nothing is deleted and no message is shown.
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is its MaterialId; each row is
                        // deleted and logged on its own.
                        string MaterialId = Grid1.DataKeys[rowIndex][0].ToString();
                        HJGL_Match_MaterialService.DeleteMaterial(MaterialId);
                        BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除管道组成件信息信息");
                    }
                    // The grid is rebound once, after all deletions.
                    this.BindGrid();
                    ShowNotify("删除数据成功!");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }


        #endregion

        #region  窗体关闭事件
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding when the edit window closes shows any insert or update made there.
            this.BindGrid();
        }


        #endregion

        #region  导出
        /// <summary>
        /// 导出EXCEL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears any output already buffered, so the response holds only the exported table.
            Response.ClearContent();
            string fileName = Funs.GetNewFileName();
            // The file name is URL-encoded as UTF-8 so the non-ASCII prefix survives in the
            // header; the .xls extension is added after encoding.
            Response.AddHeader("content-disposition",
                "attachment; filename=" + System.Web.HttpUtility.UrlEncode("管道组成件信息" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // A page size of 100000 makes the rebind put up to that many filtered rows on one
            // page, so the export is not limited to the visible page.
            this.Grid1.PageSize = 100000;
            this.BindGrid();
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the request here, so no page markup follows the table.
            Response.End();
        }
        /// <summary>
        /// 获得表格HTML
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            // Builds an HTML table with a charset meta tag; the .xls file name and content type
            // let Excel open it as a spreadsheet.
            System.Text.StringBuilder strHtmlTable = new System.Text.StringBuilder();
            strHtmlTable.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            strHtmlTable.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");

            // 输出表头
            strHtmlTable.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                // One header cell per grid column, in column order.
                strHtmlTable.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            strHtmlTable.Append("</tr>");

            // 输出表体
            foreach (GridRow row in grid.Rows)
            {
                strHtmlTable.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cell text comes from the row's values by column index.
                    string html = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        // The tfNumber column takes its text from the row's lblNumber label
                        // instead of the row values.
                        html = (row.FindControl("lblNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    strHtmlTable.AppendFormat("<td>{0}</td>", html);
                }

                strHtmlTable.Append("</tr>");
            }
            strHtmlTable.Append("</table>");
            return strHtmlTable.ToString();

        }

        #endregion
        #endregion
    }
}
