/*
 * Lists the current user's projects in Grid1, paged and optionally filtered by project code, and
 * on a row click loads that project's piping isometric records into Grid2 with every row selected.
 * BindGrid rebuilds the project list, and the paging, page-size, sort, search and window-close
 * handlers all call it. BindGrid1 queries the records for one project ID and applies Grid2's
 * current sort, and both Grid2 sorting and Grid1 row clicks pass it Grid1's selected row ID. The
 * remaining helpers lay out NPOI worksheet rows for an Excel export and cut a row range out of a
 * DataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FineUIPro.Web.TransRectificationEngineering;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class PipingSingleDiagramPrint : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request, so postbacks keep the grid state and rebind through
            // their event handlers.
            if (!IsPostBack)
            {
                BindGrid();
            }
        }

        #region 数据绑定
        /// <summary>
        /// 主表数据绑定
        /// </summary>
        public void BindGrid()
        {
            // The search filter below is applied in memory to this list, after it has been loaded.
            var list = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            //根据检索查询
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // The emptiness check uses the untrimmed text, so input of only spaces trims to an
                // empty string, and Contains("") then matches every project.
                list = list.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }

            // The total is set from the whole filtered list before paging, so the pager can work
            // out the page count while only the current page is bound.
            Grid1.RecordCount = list.Count;
            var table = this.GetPagedDataTable(Grid1, list);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 子表数据绑定
        /// </summary>
        /// <param name="ProjectId"></param>
        public void BindGrid1(string ProjectId)
        {
            // ProjectId is passed as a SQL parameter rather than joined into the query text.
            string strSql = @"SELECT ProjectId,ISO_ID,STE_ID,SER_ID,SERName,ISO_IsoNo,ISO_TotalDin
                              ,ISO_Insulator,STECode,ISO_Executive,ISO_Specification,ISO_JointQty,IDName
                              ,ISO_DesignPress,ISO_DesignTemperature,ISO_TestPress,ISO_TestTemperature
                              ,ISO_Remark,MaterialStandardId,PressureTestPackageNo,OperatingPressure
                              ,OperatingTemperature,PipeLineClass,PipeLineLength,LeakageTest
                              ,TestCategoryNum,MaterialStandardCode
                            FROM HJGL_View_IsoInfo WHERE ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tab =  BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            DataView view = tab.DefaultView;
            // Sorting happens only when a sort field is set and rows exist, and SortField goes
            // into the sort expression exactly as the grid reports it.
            if (!String.IsNullOrEmpty(Grid2.SortField) && view.Count > 0)
            {
                view.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
            }
            // ToTable copies the view in its sorted order, so the grid binds the sorted rows.
            DataTable newtable = view.ToTable();
            Grid2.DataSource = newtable;
            Grid2.DataBind();
            Grid2.SelectAllRows();
        }
        #endregion

        #region 分页排序

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 项目列表排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 单线图历史记录排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting rebuilds Grid2 for whichever project row is currently selected in Grid1.
            BindGrid1(Grid1.SelectedRowID);
        }

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        protected void Window1_Close(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Creates rows sRows to eRows inclusive, each 18.8 points high, with styled cells in
        /// columns cStart to cEnd. On every row it merges columns 1–2, 8–9 and 10–14, whatever
        /// cStart and cEnd are. For example, sRows 5 and eRows 7 give three rows and nine merged
        /// regions.
        /// </summary>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, NPOI.SS.UserModel.ICellStyle style, int cStart, int cEnd)
        {
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = (float)18.8;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
                //合并单元格
                CellRangeAddress region2 = new CellRangeAddress(i, i, 1, 2);
                ws.AddMergedRegion(region2);

                CellRangeAddress region4 = new CellRangeAddress(i, i, 8, 9);
                ws.AddMergedRegion(region4);
                CellRangeAddress region5 = new CellRangeAddress(i, i, 10, 14);
                ws.AddMergedRegion(region5);
            }
            return ws;
        }

        /// <summary>
        /// 拆线图标题
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows"></param>
        /// <param name="eRows"></param>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, NPOI.SS.UserModel.ICellStyle style, int cStart, int cEnd, bool xuTitle = false)
        {
            // This borderless, centred style is used only for the first row of the range.
            NPOI.SS.UserModel.ICellStyle newStyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 7, true, false, "宋体");

            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                if (xuTitle)
                {
                    // Heights depend on the offset from sRows, and only offsets 0–5 have set
                    // heights. For example, with sRows 10, row 12 is 27.8 points high and row 16
                    // is 18.8.
                    ws.GetRow(i).HeightInPoints = i == sRows ? (float)16.5 : i == sRows + 1 ? (float)17.3 : i == sRows + 2 ? (float)27.8 : i == sRows + 3 ? (float)20.3 : i == sRows + 4 ? (float)20.3 : i == sRows + 5 ? (float)28.5 : (float)18.8;
                }
                else { 
                    // Without xuTitle there are set heights for offsets 0–13. Offset 6 is 28.5
                    // points, offset 13 is 27, and later rows are 18.8.
                    ws.GetRow(i).HeightInPoints = i == sRows ? (float)16.5 : i == sRows + 1 ? (float)18 : i == sRows + 2 ? (float)27.8 : i == sRows + 3 ? (float)20.3 : i == sRows + 4 ? (float)20.3 : i == sRows + 5 ? (float)21.8 : i == sRows + 6 ? (float)28.5 : i == sRows + 7 ? (float)21 : i == sRows + 8 ? (float)24.8 : i == sRows + 9 ? (float)21 : i == sRows + 10 ? (float)21 : i == sRows + 11 ? (float)21.8 : i == sRows + 12 ? (float)21 : i == sRows + 13 ? (float)27 : (float)18.8;
                }
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = i == sRows ? newStyle : style;
                }
            }

            return ws;
        }


        /// <summary>
        /// 游标转换DataTable
        /// </summary>
        /// <param name="dt">数据源DataTable</param>
        /// <param name="StartNum">起始行</param>
        /// <param name="EndNum">结束行</param>
        /// <returns>转换后DataTable</returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // This check comes before the null check, so EndNum 0 returns dt itself, even when dt
            // is null, and StartNum is ignored.
            if (EndNum == 0) return dt;
            if (dt == null) return new DataTable();

            // Copy followed by Clear keeps the columns and schema but leaves no rows.
            DataTable newdt = dt.Copy();
            newdt.Clear();

            if (StartNum >= dt.Rows.Count) return newdt;

            // EndNum is exclusive. For example, with 25 rows, StartNum 20 and EndNum 30, EndNum is
            // clamped to 25 and rows 20–24 are copied, five rows in all.
            if (EndNum > dt.Rows.Count) EndNum = dt.Rows.Count;
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are copied column by column by name, which works because newdt has
                    // the same columns as dt.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }

            return newdt;
        }




    }
}
