/*
 * Lists welding procedure qualification records in Grid1, with a code filter, grid paging, sorting
 * and filtering, edit and delete from a context menu, and an HTML table sent as an .xls download.
 * Most handlers end by calling BindGrid, which reruns the SQL query with the current code filter
 * and binds one page of the result. Because of that, the grid's page, size and sort properties
 * must be set before BindGrid is called. Editing opens WeldingProcedureEdit in Window1, and
 * closing that window rebinds the grid. Edit and delete first check a button permission for the
 * current user and project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FineUIPro;
using BLL;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcedure : PageBase
    {
        #region 加载页面
        /// <summary>
        /// On the first request only, the page-size dropdown is set to Grid1's PageSize so the two
        /// agree before the first bind; later postbacks rebind through the event handlers below
        /// instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();              
                this.BindGrid();
            }
        }

        /// <summary>
        /// Builds the list query, runs it, and binds one page of rows to Grid1. Grid1 itself is
        /// handed to GetPagedDataTable, so the PageIndex, PageSize and sort settings that the
        /// handlers below store on Grid1 are available to that step.
        /// </summary>
        private void BindGrid()
        {          
            // The LEFT JOINs keep a procedure in the list even when its steels, method or standard
            // are missing, leaving those name columns null. IsHotTreatment becomes yes/no text:
            // only 'TRUE' gives '是', and anything else, NULL included, gives '否'. "WHERE 1=1" lets
            // each filter append " AND ..." without tracking whether it is the first condition.
            string strSql = @"SELECT WeldingProcedure.WeldingProcedureId,WeldingProcedure.WeldingProcedureCode,WeldingProcedure.CompileDate
                            ,WeldingProcedure.STE_ID1,WeldingProcedure.STE_ID2,WeldingProcedure.Specifications,WeldingProcedure.WeldingModel,
                            WeldingProcedure.WeldingGrade,WeldingProcedure.WeldingSpecifications,WeldingProcedure.WeldingPosition,WeldingProcedure.WeldingMethodId,WeldingProcedure.MinImpactDia,
                            WeldingProcedure.MaxImpactDia,WeldingProcedure.MinImpactThickness,WeldingProcedure.MaxImpactThickness,WeldingProcedure.NoMinImpactThickness,WeldingProcedure.NoMaxImpactThickness,
                            (CASE WeldingProcedure.IsHotTreatment WHEN 'TRUE' THEN '是' ELSE '否' END) AS IsHotTreatment,
                            WeldingProcedure.StandardId,WeldingProcedure.Remark,WeldingProcedure.JointType,
                            WeldingProcedure.Motorization,WeldingProcedure.ProtectiveGas,WeldingProcedure.Stretching,WeldingProcedure.Bend,WeldingProcedure.ToAttack,WeldingProcedure.Others,
                            Steel1.STE_Name AS SteelName1,Steel2.STE_Name AS SteelName2,
                            MaterialClass1.MaterialClass AS MaterialClass1,MaterialClass2.MaterialClass AS MaterialClass2,
                            MaterialGroup1.MaterialGroup AS MaterialGroup1,MaterialGroup2.MaterialGroup AS MaterialGroup2,
                            WeldMethod.WME_Name AS WeldMethodName,Standard.StandardCode FROM HJGL_WeldingProcedure_WeldingProcedure AS WeldingProcedure 
                            LEFT JOIN HJGL_BS_Steel AS Steel1 ON Steel1.STE_ID =WeldingProcedure.STE_ID1
                            LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID =WeldingProcedure.STE_ID2
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass1 ON MaterialClass1.MaterialClassId =Steel1.MaterialType
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass2 ON MaterialClass2.MaterialClassId =Steel2.MaterialType
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup1 ON MaterialGroup1.MaterialGroupId =Steel1.MaterialGroup
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup2 ON MaterialGroup2.MaterialGroupId =Steel2.MaterialGroup
                            LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID =WeldingProcedure.WeldingMethodId
                            LEFT JOIN HJGL_BS_Standard AS Standard ON Standard.StandardId =WeldingProcedure.StandardId
                            WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The code filter is added only when the trimmed box is non-empty. Its value is sent
            // as a parameter wrapped in % signs, so typing "WPS" matches every code that contains
            // "WPS" anywhere.
            if (!string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingProcedureCode LIKE @WeldingProcedureCode";
                listStr.Add(new SqlParameter("@WeldingProcedureCode", "%" + this.txtWeldingProcedureCode.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tblGrid = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before the grid's own column
            // filters are applied to the table.
            Grid1.RecordCount = tblGrid.Rows.Count;
            tblGrid = GetFilteredTable(Grid1.FilteredData, tblGrid);
            var table = this.GetPagedDataTable(Grid1, tblGrid);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
            // The new index is stored on Grid1 before rebinding because BindGrid works from the
            // grid's current state, not from the event arguments.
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
            // Direction and field are stored on Grid1 for the same reason, so the next BindGrid
            // sees them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer page size; PageIndex is left as it is.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 重新加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, FineUIPro.WindowCloseEventArgs e)
        {
            // Window1 hosts the edit page, so rebinding when it closes shows any change saved
            // there.
            this.BindGrid();
        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {          
            // BindGrid reads txtWeldingProcedureCode again, so the code filter takes effect
            // whenever this runs.
            this.BindGrid();
        }
        #region grid双击事件
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click and the menu's edit item share EditData, so both paths get the same
            // permission and selection checks.
            EditData();
        }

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
        /// Checks the "提交" button permission for the current user and project, then requires a
        /// selected row. It then opens WeldingProcedureEdit in Window1 with the selected row's id
        /// in the query string; the edit page reads that id on its first load.
        /// </summary>
        private void EditData()
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1D8517D6-9EB3-44C8-A416-78099AE0C138", "提交"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string weldingProcedureId = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(weldingProcedureId))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../HJGLServer/WeldingManage/WeldingProcedureEdit.aspx?WeldingProcedureId={0}", weldingProcedureId, "编辑 - ")));
            }
        }
        #endregion

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        /// <summary>
        /// Checks the "删除" permission, then deletes each selected row in turn, writes one log entry
        /// per deleted row, and finally rebinds. An empty selection returns without any message.
        /// </summary>
        private void DeleteData()
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1D8517D6-9EB3-44C8-A416-78099AE0C138", "删除"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                return;
            }
            bool isShow = false;
            // isShow is true only when exactly one row is selected. judgementDelete uses it to
            // decide whether to show its message, so a multi-row delete shows none.
            if (Grid1.SelectedRowIndexArray.Length == 1)
            {
                isShow = true;
            }
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                // The id comes from the first DataKeys entry of each selected index rather than
                // from SelectedRowID, so every selected row is handled.
                string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                if (judgementDelete(rowID, isShow))  //判断该工艺评定有没有被引用，若引用，将不能删除
                {
                    BLL.HJGL_WeldingManage_WeldingProcedureService.DeleteWeldingProcedureById(rowID);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接工艺评定台账");
                }
            }
            BindGrid();
            ShowNotify("删除数据成功!", MessageBoxIcon.Success);
        }
        /// <summary>
        /// 判断焊接工艺评定能不能被删除
        /// </summary>
        /// <param name="rowID">焊接工艺评定Id</param>
        /// <param name="isShow">是否显示提示信息</param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string strText = string.Empty;
            if (string.IsNullOrEmpty(strText))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(strText);
                }
                return false;
            }
        }

        /// <summary>
        /// 批量导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // ClearContent drops any output already buffered, so the response carries only the
            // table written below.
            Response.ClearContent();
            string fileName = Funs.GetNewFileName();
            // The name is a fixed prefix plus Funs.GetNewFileName, URL-encoded as UTF-8 so the
            // Chinese text survives in the header. The ".xls" suffix is appended outside the
            // encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("焊接工艺评定台账" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The export writes only the rows bound to Grid1, so the grid goes back to its first
            // page and the page size is raised to the record count (at least 500) before rebinding.
            this.Grid1.PageIndex = 0;
            // This first bind refreshes RecordCount under the current code filter, and the next
            // line sizes the page from it. For example, 1,200 records give a page size of 1,200
            // and 80 records give 500; the second bind then loads those rows into Grid1.
            BindGrid();
            this.Grid1.PageSize = Math.Max(this.Grid1.RecordCount, 500);
            BindGrid();
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops page processing so no page markup follows the table in the
            // download.
            Response.End();
        }
        /// <summary>
        /// 转换Html内容
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            // Builds an HTML table that spreadsheet programs open as a sheet: a meta tag declaring
            // UTF-8, one header row of column titles, then one row per bound grid row, with cells
            // in column order.
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // 输出表头
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            // 输出每行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    string html = row.Values[column.ColumnIndex].ToString();

                    // The tfNumber column's value is taken from the row's lblNumber label instead
                    // of from row.Values.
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
    }
}
