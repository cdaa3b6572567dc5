/*
 * Shows rows from the View_EMC_PunishmentReport view in a paged, sortable grid filtered by three
 * toolbar fields, and exports the same filtered rows into an Excel template for download. BindGrid
 * builds parameterized SQL text from txtFoNo, txtOriginal_WC and drpSeType. Every grid event (page
 * change, page size, sort, search) calls BindGrid again, so the filters are read fresh from the
 * controls on each postback. The export instead reads the view through Funs.DB, orders it by
 * PunishDate descending and applies the same three filters in memory. It then fills Sheet1 of the
 * template from row 1 down, saves the result under a timestamped folder and streams it back to the
 * browser. GetDataTableNameRunText is a static helper that runs a parameterized text query into an
 * optionally named DataTable.
 */
using BLL;
using Model;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace FineUIPro.Web.ContractorQuality
{
    /// <summary>
    /// 质量事件报告
    /// </summary>
    public partial class IncidentInvestigationReport : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's configured
            // PageSize and binds data; on postbacks the grid is refilled only when one of the
            // event handlers below calls BindGrid.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            // The "1=1" condition lets every optional filter be appended the same way as " AND
            // ...", whether or not an earlier filter was added.
            strSql = @"select * from View_EMC_PunishmentReport where 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtFoNo.Text.Trim()))
            {
                // A contains match: input "AB" is sent as the parameter "%AB%" and so matches an
                // FO_NO such as "X-AB-1"; the text goes in as a parameter, not spliced into the
                // SQL.
                strSql += " AND FO_NO like @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.txtFoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtOriginal_WC.Text.Trim()))
            {
                // Original_WC must equal the trimmed input exactly; there are no wildcards here.
                strSql += " AND Original_WC =@Original_WC";
                listStr.Add(new SqlParameter("@Original_WC", this.txtOriginal_WC.Text.Trim()));
            }
            // A selected value of "0" means no type filter. Otherwise the view's SeType is
            // compared with the item's displayed text, not its value, so the dropdown texts must
            // match the stored SeType strings.
            if (drpSeType.SelectedValue != "0")
            {
                strSql += " AND SeType =@SeType";
                listStr.Add(new SqlParameter("@SeType", drpSeType.SelectedText.Trim()));
            }
            

            // When no filter is set, the list is empty and an empty parameter array is passed with
            // the bare query.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);


            // The pager needs the total row count, so it is taken from the full result before
            // GetPagedDataTable replaces tb with the table handed back for the grid.
            this.Grid1.RecordCount = tb.Rows.Count;
            tb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = tb;
            Grid1.DataBind();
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
            // The new index is stored on the grid first, because BindGrid passes Grid1 to
            // GetPagedDataTable and the index has to be in place by then.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页显示数量事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integer strings, or Convert.ToInt32 throws; the grid is
            // then rebound with the new page size.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The SQL in BindGrid has no ORDER BY; the sort field and direction are stored on
            // Grid1, which is then handed to GetPagedDataTable during the rebind.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 搜索事件
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching simply rebinds with whatever the three filter controls hold now; the
            // current PageIndex is left as it was.
            BindGrid();
        }
        #endregion

        #region Excel导出
        /// <summary>
        /// Excel导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Every path is built from the site root, so the template 质量事件报告模板.xlsx has to exist
            // under File\Excel in the web application.
            string rootPath = Server.MapPath("~/") + "File\\Excel\\";
            string excelPath = rootPath + "质量事件报告模板.xlsx";
            // The output folder is named from the current time down to the second, so exports
            // normally land in separate folders even though each file is called out.xlsx.
            string saveFoldPath = rootPath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(saveFoldPath))
            {
                Directory.CreateDirectory(saveFoldPath);
            }

            string savePath = saveFoldPath + "out.xlsx";

            XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(excelPath, FileMode.Open, FileAccess.Read), false);
            // The sheet is looked up by the name "Sheet1", so a renamed sheet in the template
            // leaves sheet null and the first row access fails.
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Sheet1");

            //设置单元格内容为此字体
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            // This font is applied only to column 0 (the punish date) further down; the other
            // columns keep the template's styling.
            font.FontName = "sans-serif";
            //字体大小
            font.FontHeightInPoints = 10;

            //设置日期格式
            IDataFormat format = workbook.CreateDataFormat();
            ICellStyle styleDate = workbook.CreateCellStyle();
            styleDate.DataFormat = format.GetFormat("yyyy/m/d");

            // 获取处罚单列表
            var listPunishmentReport = Funs.DB.View_EMC_PunishmentReport.OrderByDescending(x=>x.PunishDate).ToList();
            if (!string.IsNullOrEmpty(this.txtFoNo.Text.Trim()))
            {
                // The filter here is string.Contains, an ordinal, case-sensitive test run in
                // memory, while the grid uses SQL LIKE, whose matching depends on the database
                // collation.
                listPunishmentReport = listPunishmentReport.Where(x => x.FO_NO.Contains(this.txtFoNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtOriginal_WC.Text.Trim()))
            {
                listPunishmentReport = listPunishmentReport.Where(x => x.Original_WC == this.txtOriginal_WC.Text.Trim()).ToList();
            }
            if (drpSeType.SelectedValue != "0")
            {
                // The same rule as the grid applies: the type is matched by the dropdown's display
                // text, and "0" skips the filter.
                listPunishmentReport = listPunishmentReport.Where(x => x.SeType == drpSeType.SelectedText.Trim()).ToList();
            }

            // With no matching rows, the template is saved and sent back unchanged apart from the
            // recalculation flag.
            if (listPunishmentReport.Count() > 0)
            {
                // Row 0 is left alone as the template's header row; data starts at row 1, one
                // sheet row per report.
                var startRowIndex = 1;//开始行
                //循环插入数据
                foreach (var item in listPunishmentReport)
                {


                    //处罚日期
                    if (sheet.GetRow(startRowIndex) is null)
                    {
                        sheet.CreateRow(startRowIndex);
                    }
                    if (sheet.GetRow(startRowIndex).GetCell(0) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(0);
                    }
                    // Dates are written as "yyyy-MM-dd" text, not as Excel date values, and a
                    // missing date gives an empty string. The same pattern is used for every date
                    // column below.
                    sheet.GetRow(startRowIndex).GetCell(0).SetCellValue(item.PunishDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.PunishDate) : "");
                    // SetFont changes the style object the cell already refers to, so any other
                    // cells in the workbook that share that style pick up the same font.
                    sheet.GetRow(startRowIndex).GetCell(0).CellStyle.SetFont(font);
                    //罚单号
                    if (sheet.GetRow(startRowIndex).GetCell(1) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(1);
                    }
                    sheet.GetRow(startRowIndex).GetCell(1).SetCellValue(item.FO_NO);
                    //原单位
                    if (sheet.GetRow(startRowIndex).GetCell(2) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(2);
                    }
                    sheet.GetRow(startRowIndex).GetCell(2).SetCellValue(item.Original_WC);
                    //类型
                    if (sheet.GetRow(startRowIndex).GetCell(3) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(3);
                    }
                    sheet.GetRow(startRowIndex).GetCell(3).SetCellValue(item.SeType);
                    //承包商
                    if (sheet.GetRow(startRowIndex).GetCell(4) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(4);
                    }
                    sheet.GetRow(startRowIndex).GetCell(4).SetCellValue(item.Contractor);
                    //地点
                    if (sheet.GetRow(startRowIndex).GetCell(5) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(5);
                    }
                    sheet.GetRow(startRowIndex).GetCell(5).SetCellValue(item.Location);
                    //描述
                    if (sheet.GetRow(startRowIndex).GetCell(6) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(6);
                    }
                    sheet.GetRow(startRowIndex).GetCell(6).SetCellValue(item.Description);
                    //违规程度
                    if (sheet.GetRow(startRowIndex).GetCell(7) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(7);
                    }
                    sheet.GetRow(startRowIndex).GetCell(7).SetCellValue(item.ViolationDegree);
                    //个人处罚人
                    if (sheet.GetRow(startRowIndex).GetCell(8) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(8);
                    }
                    sheet.GetRow(startRowIndex).GetCell(8).SetCellValue(item.IndividualPerson);
                    //公司罚款
                    if (sheet.GetRow(startRowIndex).GetCell(9) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(9);
                    }
                    // Nullable money amounts are written as text via ToString, with an empty
                    // string for null, so Excel sees them as text and not as numbers.
                    sheet.GetRow(startRowIndex).GetCell(9).SetCellValue(item.Company.HasValue ? item.Company.ToString() : "");
                    //个人罚款
                    if (sheet.GetRow(startRowIndex).GetCell(10) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(10);
                    }
                    sheet.GetRow(startRowIndex).GetCell(10).SetCellValue(item.Individual.HasValue ? item.Individual.ToString() : "");
                    //合同管理员
                    if (sheet.GetRow(startRowIndex).GetCell(11) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(11);
                    }
                    sheet.GetRow(startRowIndex).GetCell(11).SetCellValue(item.ContractAdminName);
                    //主协调人
                    if (sheet.GetRow(startRowIndex).GetCell(12) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(12);
                    }
                    sheet.GetRow(startRowIndex).GetCell(12).SetCellValue(item.Main_CoordinatorName);
                    //主协调人部门
                    if (sheet.GetRow(startRowIndex).GetCell(13) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(13);
                    }
                    sheet.GetRow(startRowIndex).GetCell(13).SetCellValue(item.MCDpartment);
                    //用户部门
                    if (sheet.GetRow(startRowIndex).GetCell(14) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(14);
                    }
                    sheet.GetRow(startRowIndex).GetCell(14).SetCellValue(item.UserDepName);
                    //部门领导
                    if (sheet.GetRow(startRowIndex).GetCell(15) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(15);
                    }
                    sheet.GetRow(startRowIndex).GetCell(15).SetCellValue(item.DepartLeaderName);
                    //检查人
                    if (sheet.GetRow(startRowIndex).GetCell(16) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(16);
                    }
                    sheet.GetRow(startRowIndex).GetCell(16).SetCellValue(item.Violation_InspectorName);
                    //检查人部门
                    if (sheet.GetRow(startRowIndex).GetCell(17) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(17);
                    }
                    sheet.GetRow(startRowIndex).GetCell(17).SetCellValue(item.Violation_InspectorDepart);
                    //关联SES
                    if (sheet.GetRow(startRowIndex).GetCell(18) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(18);
                    }
                    sheet.GetRow(startRowIndex).GetCell(18).SetCellValue(item.ViolationRelatedSes);
                    //SES编号
                    if (sheet.GetRow(startRowIndex).GetCell(19) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(19);
                    }
                    sheet.GetRow(startRowIndex).GetCell(19).SetCellValue(item.SES_No);
                    //完成日期
                    if (sheet.GetRow(startRowIndex).GetCell(20) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(20);
                    }
                    sheet.GetRow(startRowIndex).GetCell(20).SetCellValue(item.CompletionDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.CompletionDate) : "");
                    //状态
                    if (sheet.GetRow(startRowIndex).GetCell(21) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(21);
                    }
                    sheet.GetRow(startRowIndex).GetCell(21).SetCellValue(item.States);
                    //待办人
                    if (sheet.GetRow(startRowIndex).GetCell(22) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(22);
                    }
                    // Columns 22 to 25 hold one workflow stage: person, start date, end date and
                    // stay days. Columns 26 to 29 repeat this layout for the main coordinator and
                    // columns 30 to 33 for the user department, matching the template's repeated
                    // headers.
                    sheet.GetRow(startRowIndex).GetCell(22).SetCellValue(item.SSRAdminName);


                    //开启时间
                    if (sheet.GetRow(startRowIndex).GetCell(23) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(23);
                    }
                    sheet.GetRow(startRowIndex).GetCell(23).SetCellValue(item.SSRStaratDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.SSRStaratDate):"");
                    //完成时间
                    if (sheet.GetRow(startRowIndex).GetCell(24) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(24);
                    }
                    sheet.GetRow(startRowIndex).GetCell(24).SetCellValue(item.SSREndDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.SSREndDate) : "");
                    //停留时间
                    if (sheet.GetRow(startRowIndex).GetCell(25) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(25);
                    }
                    // Stay-day counts are also written as strings through ToString.
                    sheet.GetRow(startRowIndex).GetCell(25).SetCellValue(item.SSRStayDays.ToString());

                    //待办人
                    if (sheet.GetRow(startRowIndex).GetCell(26) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(26);
                    }
                    sheet.GetRow(startRowIndex).GetCell(26).SetCellValue(item.Main_CoordinatorName);
                    //开启时间
                    if (sheet.GetRow(startRowIndex).GetCell(27) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(27);
                    }
                    sheet.GetRow(startRowIndex).GetCell(27).SetCellValue(item.MainCoordinatorStartDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.MainCoordinatorStartDate) : "");
                    //完成时间
                    if (sheet.GetRow(startRowIndex).GetCell(28) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(28);
                    }
                    sheet.GetRow(startRowIndex).GetCell(28).SetCellValue(item.MainCoordinatorEndDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.MainCoordinatorEndDate) : "");
                    //停留时间
                    if (sheet.GetRow(startRowIndex).GetCell(29) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(29);
                    }
                    sheet.GetRow(startRowIndex).GetCell(29).SetCellValue(item.MainCoordinatorStayDays.ToString());

                    //待办人
                    if (sheet.GetRow(startRowIndex).GetCell(30) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(30);
                    }
                    sheet.GetRow(startRowIndex).GetCell(30).SetCellValue(item.UserDepName);
                    //开启时间
                    if (sheet.GetRow(startRowIndex).GetCell(31) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(31);
                    }
                    sheet.GetRow(startRowIndex).GetCell(31).SetCellValue(item.UserDepStartDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.UserDepStartDate) : "");
                    //完成时间
                    if (sheet.GetRow(startRowIndex).GetCell(32) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(32);
                    }
                    sheet.GetRow(startRowIndex).GetCell(32).SetCellValue(item.UserDepEndDate.HasValue ? string.Format("{0:yyyy-MM-dd}", item.UserDepEndDate) : "");
                    //停留时间
                    if (sheet.GetRow(startRowIndex).GetCell(33) is null)
                    {
                        sheet.GetRow(startRowIndex).CreateCell(33);
                    }
                    sheet.GetRow(startRowIndex).GetCell(33).SetCellValue(item.UserDepStayDays.ToString());
                    // Moving the index after all 34 columns (0 to 33) are filled gives each report
                    // exactly one sheet row, in the list's date order.
                    startRowIndex++;
                }

            }

            //目地文件
            sheet.ForceFormulaRecalculation = true;
            // The workbook is written into the freshly created folder. The using block closes the
            // file before FileInfo reads its length and the response streams it.
            using (var files = File.OpenWrite(savePath))
            {
                workbook.Write(files, false);
            }

            FileInfo fileInfo = new FileInfo(savePath);

            // Any page output buffered so far is cleared, so the response body holds only the
            // Excel file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // Only the timestamp and extension go through UrlEncode; the Chinese prefix is joined
            // into the header as it is. The download name's timestamp is taken separately from the
            // folder name's, so the two can differ.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "质量事件报告" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // Content-Length comes from the size of the saved file on disk, which is why the file
            // has to be fully written and closed before this point.
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            // Response.End stops the request here, so no page markup is added after the file
            // bytes.
            Response.End();
        }


        #region 执行sql语句
        /// <summary>
        /// 执行sql语句，返回table
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">sql语句参数</param>
        /// <returns></returns>
        public static DataTable GetDataTableNameRunText(string strSql,string tableName="", params SqlParameter[] parameters)
        {
            // An empty or omitted tableName gives an unnamed DataTable; otherwise the table
            // carries the given name.
            DataTable tb = string.IsNullOrEmpty(tableName)? new DataTable():new DataTable(tableName);
            using (SqlConnection conn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.CommandType = CommandType.Text;
                    // A null parameter array is skipped, so a statement without parameters can be
                    // run with no extra arguments.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter ad = new SqlDataAdapter(cmd);
                    // Fill runs on the connection opened above and loads every result row into tb.
                    // An exception leaves the method through the finally block, which closes the
                    // connection before the caller sees the error.
                    ad.Fill(tb);
                }
                finally
                {
                    conn.Close();
                }
            }

            // The table is returned only after the connection is closed and disposed; the caller
            // gets a table whose data is already held in memory.
            return tb;
        }

        #endregion
        #endregion


    }
}
