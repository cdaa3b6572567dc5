/*
 * Lists welding procedure records in a FineUIPro grid, searchable by procedure code, with
 * filtering, sorting, paging, add, edit, delete, import and Excel export. BindGrid runs one SQL
 * query that joins each procedure to its two steels, their material classes and groups, the weld
 * method and the standard. The filter, page, sort, page-size, search and window-close handlers
 * each end by calling BindGrid. Add and edit open WeldingProcedureEdit.aspx in Window1, and import
 * opens WeldingProcedureIn.aspx in Window2. Export rebinds the grid with all rows on one page and
 * writes them as an HTML table sent as an .xls download.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class WeldingProcedure : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 主页面Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's starting size
            // and loads data; later requests rebind from the event handlers.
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
            // IsHotTreatment is compared with the string 'TRUE', giving '是' on a match and '否'
            // otherwise. Each steel is joined separately as Steel1 and Steel2, and its material
            // class and group are joined through that steel. A missing steel therefore leaves its
            // name, class and group NULL, and the LEFT JOINs keep the procedure row. WHERE 1=1
            // lets the optional code condition be appended with AND.
            string strSql = @"SELECT WeldingProcedure.WeldingProcedureId
                            ,WeldingProcedure.WeldingProcedureCode
                            ,WeldingProcedure.CompileDate
                            ,WeldingProcedure.STE_ID1,WeldingProcedure.STE_ID2,WeldingProcedure.Specifications,WeldingProcedure.WeldingModel,WeldingProcedure.WeldingGrade,WeldingProcedure.WeldingSpecifications
                            ,WeldingProcedure.WeldingPosition,WeldingProcedure.WeldingMethodId,WeldingProcedure.MinImpactDia,WeldingProcedure.MaxImpactDia,WeldingProcedure.MinImpactThickness,WeldingProcedure.MaxImpactThickness
                            ,WeldingProcedure.NoMinImpactThickness,WeldingProcedure.NoMaxImpactThickness,(CASE WeldingProcedure.IsHotTreatment WHEN 'TRUE' THEN '是' ELSE '否' END) as IsHotTreatment
                            ,WeldingProcedure.StandardId,WeldingProcedure.Remark,WeldingProcedure.JointType,WeldingProcedure.Motorization,WeldingProcedure.ProtectiveGas,WeldingProcedure.Stretching
                            ,WeldingProcedure.Bend,WeldingProcedure.ToAttack,WeldingProcedure.Others
                            ,Steel1.STE_Name AS SteelName1,Steel2.STE_Name AS SteelName2,MaterialClass1.MaterialClass AS MaterialClass1,MaterialClass2.MaterialClass AS MaterialClass2
                            ,MaterialGroup1.MaterialGroup AS MaterialGroup1,MaterialGroup2.MaterialGroup AS MaterialGroup2,Steel2.STE_Name AS SteelName2,Steel2.STE_Name AS SteelName2
                            ,WeldMethod.WME_Name AS WeldMethodName,Standard.StandardCode FROM HJGL_WeldingProcedure_WeldingProcedure AS WeldingProcedure 
                            LEFT JOIN HJGL_BS_Steel AS Steel1 ON Steel1.STE_ID=WeldingProcedure.STE_ID1
                            LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID=WeldingProcedure.STE_ID2
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass1 ON MaterialClass1.MaterialClassId=Steel1.MaterialType
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass2 ON MaterialClass2.MaterialClassId=Steel2.MaterialType
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup1 ON MaterialGroup1.MaterialGroupId=Steel1.MaterialGroup
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup2 ON MaterialGroup2.MaterialGroupId=Steel2.MaterialGroup
                            LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=WeldingProcedure.WeldingMethodId
                            LEFT JOIN HJGL_BS_Standard AS Standard ON Standard.StandardId=WeldingProcedure.StandardId
                              WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Trimmed search text becomes a %text% LIKE parameter, so entering A1 matches any
            // procedure code containing A1. Empty or blank text adds no condition.
            if (!string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingProcedureCode LIKE @WeldingProcedureCode";
                listStr.Add(new SqlParameter("@WeldingProcedureCode", "%" + this.txtWeldingProcedureCode.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the query result before the grid's column filters run. The
            // page is then cut from the filtered table.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();

        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored before rebinding so the paging step uses it.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on Grid1, which BindGrid hands to
            // GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value becomes the page size. For example, 50 means 50 rows per page
            // from this bind onward.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 关闭（编辑和新增）窗口后触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 文本框内容改变时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        #region 增加事件
        protected void btnNew_Click(object sender, EventArgs e)//新增
        {
            // Permission is checked with the page's identifier string and the action 增加; a denied
            // user gets no message.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", "增加"))
            {
                // An empty WeldingProcedureId opens the edit page for a new record. Closing
                // Window1 triggers Window1_Close, which rebinds the grid.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingProcedureEdit.aspx?WeldingProcedureId={0}", string.Empty, "编辑 - ")));
            }
        }
        #endregion

        #region 双击事件
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 编辑事件
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)//编辑
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // An empty selection gets a warning. Otherwise only the id from SelectedRowID is
            // passed to the edit page.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            String id = Grid1.SelectedRowID;
            if (!String.IsNullOrEmpty(id))
            {
                //转到另外页面修改的写法
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingProcedureEdit.aspx?WeldingProcedureId={0}", id, "编辑 - ")));
            }

        }
        #endregion

        #region 删除事件
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Deleting needs permission for the action 删除; without it a warning alert is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    return;
                }
                bool isShow = false;
                // isShow is true only for a single selected row, so refusal messages from
                // judgementDelete appear only then. In a multi-row delete, refused rows are
                // skipped silently.
                if (Grid1.SelectedRowIndexArray.Length == 1)
                {
                    isShow = true;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // DataKeys[rowIndex][0] holds the record id. Every row that passes is deleted
                    // and logged separately.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_WeldingManage_WeldingProcedureService.DeleteWeldingProcedureById(rowID);
                        ////删除操作日志
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接工艺评定台账");
                    }
                }
                // The grid is rebound once after all deletes, and the success notice follows.
                BindGrid();
                ShowNotify("删除数据成功!", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 验证是否可以删除
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string content = string.Empty;

            // An empty content allows the delete. A non-empty content blocks it and is shown as an
            // alert only when isShow is set.
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion


        #region 导入导出
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Import needs permission for the action 导入. On success it opens
            // WeldingProcedureIn.aspx in Window2; a denied user gets no message.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "63CD1C52-1A87-4946-9CA7-8C3C2CB0CA2E", "导入"))
            {
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WeldingProcedureIn.aspx", "导入 - ")));
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {

            // Buffered output is cleared so the download contains only the table. The file name
            // joins a fixed prefix with BLL.Funs.GetNewFileName(), is URL-encoded as UTF-8 so the
            // non-ASCII text fits in the header, and ends in .xls.
            Response.ClearContent();
            string filename = BLL.Funs.GetNewFileName();
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("焊接工艺评定台账" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The first bind, on page 0, sets RecordCount from the current query. The page size
            // then becomes that total but at least 500: 1,200 records give a 1,200-row page, and
            // 30 records give a 500-row page. The second bind then puts every row into Grid1.Rows
            // for export.
            Grid1.PageIndex = 0;
            BindGrid();
            Grid1.PageSize = Math.Max(Grid1.RecordCount, 500);
            BindGrid();
            // Response.End stops the rest of the page lifecycle, so nothing is written after the
            // table.
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The meta tag declares UTF-8, so the HTML table is decoded correctly when it is
            // opened as a spreadsheet.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            // 1.Build Head
            sb.Append("<tr>");
            // The header row uses each column's HeaderText, in grid column order.
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cell text comes from the row's stored values by column index. The tfNumber
                    // column is read from the text of the row's lblNumber label instead.
                    string html = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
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
