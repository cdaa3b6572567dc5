/*
 * Shows FCR log rows joined to their project data in a paged, filterable, sortable grid, and
 * exports matching records into an Excel template. BindGrid is the one path that fills the grid.
 * It queries with an optional job number prefix, applies the grid's column filters through
 * FilterDataRowItemImplement, then pages the result. Every search, page, page size, sort and
 * filter event first sets grid state and then calls BindGrid. The export reads View_FCR_Report
 * instead, fills a copy of the template row by row and streams the saved file back.
 */
using BLL;
using FineUIPro;
using FineUIPro.Web.CQMS.HJGL;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace FineUIPro.Web.Report
{
    public partial class FCRReport : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A page object is created anew for each request, so the filter delegate must be
            // assigned on every load. This includes postbacks, and it must happen before BindGrid
            // runs the grid filters through it.
            FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                GetButtonPower();
                // Sets the dropdown from the grid's configured page size so both agree on first
                // display. After that, ddlPageSize_SelectedIndexChanged copies the dropdown back
                // into the grid.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                string eventArgument = GetRequestEventArgument();
                // Only a "FilterChange" event argument rebinds here. Other postbacks, such as
                // search, paging and sorting, reach their own handlers, and each of those calls
                // BindGrid.
                switch (eventArgument)
                {
                    case "FilterChange":
                        this.BindGrid();
                        break;
                    default:
                        break;
                }
            }
        } 
        #endregion

        #region 数据绑定
        private void BindGrid()
        {
            // The LEFT JOIN keeps FCR rows that have no matching project; their project columns
            // come back as NULL. CONVERT style 23 turns the two project dates into yyyy-mm-dd
            // text. "WHERE 1=1" lets optional conditions be appended, each starting with AND.
            string strSql = @"SELECT fcrLog.FCRLogId,
                                     eproject.ProjectControl_JobNo,
                                     fcrLog.DisciplineName,
                                     fcrLog.FCRNo,
                                     fcrLog.CostYorN AS FCR_COST,
                                     fcrLog.CostCNY AS FCR_COST_CNY,
                                     fcrLog.SchYorN AS FCR_SCH,
                                     fcrLog.SchDays AS FCR_SCH_DAY,
                                     fcrLog.InitiatorName AS FCR_INITATOR,
                                     fcrLog.CategoryName AS FCR_CATETORY,
                                     fcrLog.TDCRecDate AS DATE_RECEIVE,
                                     fcrLog.FCRIssueDate AS DATE_ISSUE,
                                     fcrLog.ConReturnDate AS DATE_RETURN,
									 fcrLog.DesignReason AS Design_Reason_Related_With,
                                     fcrLog.CDIName AS FCR_CDI,
                                     fcrLog.Remark,
									 eproject.ProjectControl_JobStatus,
									 eproject.ProjectControl_LeadByName,
									 CONVERT(VARCHAR(10), eproject.CM_MA_MC, 23) AS MC_Date,
									 CONVERT(VARCHAR(10), ProjectControl_ClosedDate, 23) AS Closed_Date
                            FROM Editor_FCRLog AS fcrLog
                            LEFT JOIN dbo.Editor_EProject AS eproject ON eproject.EProjectId = fcrLog.EProjectId
                            WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The job number condition is a prefix match. For example, typing "AB12" binds
                // "AB12%", which matches "AB12-7" but not "XAB12". The value is passed as a
                // parameter rather than concatenated into the SQL text.
                strSql += " AND eproject.ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();

            // The whole matching result set is loaded here. Column filtering and paging below both
            // happen in memory on this table.
            var table = SQLHelper.GetDataTableRunText(strSql, parameter);



            // Applies the filters the user set in the grid header to the loaded table. Each row
            // and column test goes through the delegate assigned in Page_Load.
            table = GetFilteredTable(Grid1.FilteredData, table);
            // The record count is taken after filtering but before paging. This way the pager
            // shows the total number of filtered rows, not just the rows on the current page.
            Grid1.RecordCount = table.Rows.Count;
            // Passes Grid1, whose PageIndex, PageSize, SortField and SortDirection are set by the
            // event handlers before they call BindGrid.
            var tb = GetPagedDataTable(Grid1, table);

            Grid1.DataSource = tb;
            Grid1.DataBind();
        } 
        #endregion

        /// <summary>
        /// Rebinds so the grid reflects the newly changed column filters.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// Decides whether one cell value passes one grid filter. Both values are compared through
        /// ToString, so numbers and dates match on their text form. "equal" is an exact,
        /// case-sensitive string match. "contain" is a substring test; for example, "12" passes for
        /// FCRNo "X-123".
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool blFlag = false;

            #region JobNo
            // Each column block below follows the same rule. A column can only set the flag to
            // true, and only when its name matches the column currently being tested.
            if (column == "ProjectControl_JobNo")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region DisciplineName
            if (column == "DisciplineName")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCRNo
            if (column == "FCRNo")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_COST
            if (column == "FCR_COST")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_COST_CNY
            if (column == "FCR_COST_CNY")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_SCH
            if (column == "FCR_SCH")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_SCH_DAY
            if (column == "FCR_SCH_DAY")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_INITATOR
            if (column == "FCR_INITATOR")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_CATETORY
            if (column == "FCR_CATETORY")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region DATE_RECEIVE
            // Date columns are compared as the text ToString produces for the cell value. That
            // text follows the current culture's date format, so a "contain" filter must match
            // that format.
            if (column == "DATE_RECEIVE")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region DATE_ISSUE
            if (column == "DATE_ISSUE")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region DATE_RETURN
            if (column == "DATE_RETURN")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region FCR_CDI
            if (column == "FCR_CDI")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            #region Remark
            if (column == "Remark")
            {
                string sv = sourceObj.ToString();
                string fv = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sv == fv)
                {
                    blFlag = true;
                }
                else if (fillteredOperator == "contain" && sv.Contains(fv))
                {
                    blFlag = true;
                }
            }
            #endregion

            // Any operator other than "equal" or "contain", and any column not listed above,
            // leaves the flag false. In those cases the row does not pass that filter.
            return blFlag;
        }

        #region 统计23年查询功能
        /// <summary>
        /// 查询功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Re-reads the job number box through BindGrid. The grid's column filters and current
            // page settings still apply.
            this.BindGrid();
        }
        #endregion

        #region 统计23年分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be stored on the grid before BindGrid. GetPagedDataTable
            // reads it from the grid.
            Grid1.PageIndex = e.NewPageIndex;
            // 刷新表格数据
            BindGrid();
        }
        #endregion

        #region 统计23年改变分页条数
        /// <summary>
        /// 分页条数改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integers, because they are converted directly into the
            // grid's page size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            // 刷新表格数据
            BindGrid();
        }
        #endregion

        #region 统计23年排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the requested sort on the grid so the rebind can order rows by it.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 导出事件
        /// <summary>
        /// 导出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Paths are built under the site root's File\Excel folder. The template
            // FCR_Report.xlsx must already exist there.
            string tfile = Server.MapPath("~/") + "File\\Excel\\";
            string tempFile = tfile + "FCR_Report.xlsx";
            // Each export writes to its own folder, named from the current time plus a GUID in "N"
            // format (32 hex digits, no hyphens). This keeps concurrent exports apart even within
            // the same second.
            string filePath = tfile + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // 创建存储的文件
            string filePaths = filePath + "out.xlsx";
            // The template is only read here. The result is written to a separate out.xlsx, so the
            // template itself stays unchanged.
            FileStream filess = new FileStream(tempFile, FileMode.Open, FileAccess.Read);

            // 创建 Excel
            XSSFWorkbook workbookss = new XSSFWorkbook(filess, false);
            // The template must contain a sheet named exactly "FCR_Report"; every cell write below
            // goes to it.
            var sheet = (XSSFSheet)workbookss.GetSheet("FCR_Report");
            // 创建样式
            XSSFFont styles = (XSSFFont)workbookss.CreateFont();
            // This font is applied below only to the job number column of each data row.
            styles.FontName = "sans-serif"; // 或者其他的字体名称，如 sans-serif
            styles.FontHeightInPoints = 10; // 字体大小
            // 创建日期格式
            var dateFormat = workbookss.CreateDataFormat();
            //创建日期格式
            var dateStyle = workbookss.CreateCellStyle();
            // "yyyy/m/d" displays dates with a four-digit year and unpadded month and day. It is
            // applied to each date cell that receives a value.
            dateStyle.DataFormat = dateFormat.GetFormat("yyyy/m/d");

            // 数据
            List<Model.View_FCR_Report> fcrInfoData = BLL.Funs.DB.View_FCR_Report.OrderByDescending(x => x.ProjectControl_JobNo).ToList();

            // Only the job number box narrows the exported rows, as a prefix, as in the grid.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // Rows with a null job number are dropped whenever the box is filled. The
                // comparison ignores case.
                fcrInfoData = fcrInfoData.Where(x => x.ProjectControl_JobNo != null && x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            }

            // With no matching rows, the loop is skipped, and the template is still saved and sent
            // back with only its own content.
            if (fcrInfoData.Count() > 0)
            {
                // Data starts at row index 1. Row 0 is left as the template's header row.
                int num = 1;
                foreach (var item in fcrInfoData)
                {
                    // Job No
                    if (sheet.GetRow(num) == null)
                    {
                        // Rows and cells are reused when the template already has them and created
                        // otherwise. Reusing them keeps whatever formatting the template gives
                        // that position.
                        sheet.CreateRow(num);
                    }
                    if (sheet.GetRow(num).GetCell(0) == null)
                    {
                        sheet.GetRow(num).CreateCell(0);
                    }
                    sheet.GetRow(num).GetCell(0).SetCellValue(item.ProjectControl_JobNo);
                    // This changes the font on the cell's existing style object, so any other
                    // cells sharing that style get the same font.
                    sheet.GetRow(num).GetCell(0).CellStyle.SetFont(styles);

                    //Discipline
                    if (sheet.GetRow(num).GetCell(1) == null)
                    {
                        sheet.GetRow(num).CreateCell(1);
                    }
                    sheet.GetRow(num).GetCell(1).SetCellValue(item.DisciplineName);

                    //FCR No
                    if (sheet.GetRow(num).GetCell(2) == null)
                    {
                        sheet.GetRow(num).CreateCell(2);
                    }
                    sheet.GetRow(num).GetCell(2).SetCellValue(item.FCRNo);

                    //FCR_COST
                    if (sheet.GetRow(num).GetCell(3) == null)
                    {
                        sheet.GetRow(num).CreateCell(3);
                    }
                    // Text columns like this one are written as they come from the view, with no
                    // null check.
                    sheet.GetRow(num).GetCell(3).SetCellValue(item.FCR_COST);

                    //FCR_COST(CNY)
                    if (sheet.GetRow(num).GetCell(4) == null)
                    {
                        sheet.GetRow(num).CreateCell(4);
                    }
                    // A null cost leaves the cell as created or as it was in the template.
                    if (item.FCR_COST_CNY != null)
                    {
                        // The amount is written as text, formatted with the "N" pattern: group
                        // separators and two decimals under the current culture. For example,
                        // 12345.6 becomes "12,345.60" where the culture uses comma grouping.
                        sheet.GetRow(num).GetCell(4).SetCellValue(string.Format("{0:N}",item.FCR_COST_CNY));

                    }

                    //FCR_SCH
                    if (sheet.GetRow(num).GetCell(5) == null)
                    {
                        sheet.GetRow(num).CreateCell(5);

                    }
                    sheet.GetRow(num).GetCell(5).SetCellValue(item.FCR_SCH);

                    //FCR_SCH(DAY)
                    if (sheet.GetRow(num).GetCell(6) == null)
                    {
                        sheet.GetRow(num).CreateCell(6);
                    }
                    if (item.FCR_SCH_DAY != null)
                    {
                        // Schedule days go in as a number, so Excel can calculate with them. A
                        // null value leaves the cell as it was.
                        sheet.GetRow(num).GetCell(6).SetCellValue(Convert.ToDouble(item.FCR_SCH_DAY));
                    }

                    //FCR_INITATOR
                    if (sheet.GetRow(num).GetCell(7) == null)
                    {
                        sheet.GetRow(num).CreateCell(7);
                    }
                    sheet.GetRow(num).GetCell(7).SetCellValue(item.FCR_INITATOR);

                    //FCR_CATETORY
                    if (sheet.GetRow(num).GetCell(8) == null)
                    {
                        sheet.GetRow(num).CreateCell(8);
                    }
                    sheet.GetRow(num).GetCell(8).SetCellValue(item.FCR_CATETORY);

                    //DATE_RECEIVE
                    if (sheet.GetRow(num).GetCell(9) == null)
                    {
                        sheet.GetRow(num).CreateCell(9);
                    }
                    if (item.DATE_RECEIVE != null)
                    {                        
                        // The nullable date is cast to DateTime only after the null check. Each
                        // written date cell then gets the shared date style.
                        sheet.GetRow(num).GetCell(9).SetCellValue((DateTime)item.DATE_RECEIVE);
                        sheet.GetRow(num).GetCell(9).CellStyle = dateStyle;
                    }

                    //DATE_ISSUE
                    if (sheet.GetRow(num).GetCell(10) == null)
                    {
                        sheet.GetRow(num).CreateCell(10);
                    }
                    if (item.DATE_ISSUE != null)
                    {                       
                        sheet.GetRow(num).GetCell(10).SetCellValue((DateTime)item.DATE_ISSUE);
                        // Date columns that have no value keep the cell's template style instead
                        // of the date style.
                        sheet.GetRow(num).GetCell(10).CellStyle = dateStyle; ;
                    }
                   

                    //DATE_RETURN
                    if (sheet.GetRow(num).GetCell(11) == null)
                    {
                        sheet.GetRow(num).CreateCell(11);
                    }
                    if (item.DATE_RETURN != null)
                    {                   
                        sheet.GetRow(num).GetCell(11).SetCellValue((DateTime)item.DATE_RETURN);
                        sheet.GetRow(num).GetCell(11).CellStyle = dateStyle;
                    }

                    //Design_Reason_Related_With
                    if (sheet.GetRow(num).GetCell(12) == null)
                    {
                        sheet.GetRow(num).CreateCell(12);
                    }
                    sheet.GetRow(num).GetCell(12).SetCellValue(item.Design_Reason_Related_With);

                    //FCR_CDI
                    if (sheet.GetRow(num).GetCell(13) == null)
                    {
                        sheet.GetRow(num).CreateCell(13);
                    }
                    sheet.GetRow(num).GetCell(13).SetCellValue(item.FCR_CDI);

                    //Remark
                    if (sheet.GetRow(num).GetCell(14) == null)
                    {
                        sheet.GetRow(num).CreateCell(14);
                    }
                    sheet.GetRow(num).GetCell(14).SetCellValue(item.Remark);

                    //项目状态
                    if (sheet.GetRow(num).GetCell(15) == null)
                    {
                        sheet.GetRow(num).CreateCell(15);
                    }
                    sheet.GetRow(num).GetCell(15).SetCellValue(item.ProjectControl_JobStatus);


                    //Closed日期
                    if (sheet.GetRow(num).GetCell(16) == null)
                    {
                        sheet.GetRow(num).CreateCell(16);
                    }
                    // Closed and MC dates arrive as strings. Empty or null strings are skipped,
                    // and the rest are parsed with Convert.ToDateTime under the current culture.
                    if (!string.IsNullOrEmpty(item.Closed_Date))
                    {                      
                        sheet.GetRow(num).GetCell(16).SetCellValue(Convert.ToDateTime(item.Closed_Date.ToString()));
                        sheet.GetRow(num).GetCell(16).CellStyle = dateStyle;
                    }

                    //MC日期
                    if (sheet.GetRow(num).GetCell(17) == null)
                    {
                        sheet.GetRow(num).CreateCell(17);
                    }
                    if (!string.IsNullOrEmpty(item.MC_Date))
                    {                       
                        sheet.GetRow(num).GetCell(17).SetCellValue(Convert.ToDateTime(item.MC_Date.ToString()));
                        sheet.GetRow(num).GetCell(17).CellStyle = dateStyle;
                    }

                    //文件项目经理
                    if (sheet.GetRow(num).GetCell(18) == null)
                    {
                        sheet.GetRow(num).CreateCell(18);
                    }
                    sheet.GetRow(num).GetCell(18).SetCellValue(item.ProjectControl_LeadByName);
                    // Advances to the next sheet row, so each view record fills exactly one row.
                    num++;
                }
            }
            // Makes Excel recalculate the template's formulas on open, so they reflect the newly
            // written rows.
            sheet.ForceFormulaRecalculation = true;//强制Excel重新计算公式
            // Saves the filled workbook into the per-export folder. The file must be closed before
            // its length is read and it is streamed back.
            using (var fsss = File.OpenWrite(filePaths))
            {
                workbookss.Write(fsss, false);
            }
            var file = new FileInfo(filePaths);
            // Clears any buffered page output so the response carries only the Excel file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name uses the "hh" pattern, a 12-hour clock hour. The folder name above
            // uses the 24-hour "HH".
            Response.AddHeader("Content-Disposition", "attachment; filename=P23_FCR_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // The header length comes from the saved file's size on disk.
            Response.AddHeader("Content-Length", file.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(file.FullName);
            // Ends the response here so no page markup is appended after the file bytes.
            Response.End();
        }
        #endregion

        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the current user's allowed button names for the fixed identifier string passed
            // here.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "F321476F-2B38-47D4-953F-44ABF7BB719E");
            if (buttonList.Count() > 0)
            {
                // The Export button becomes visible only when "Export" is in the list. Otherwise
                // its Hidden setting is left as it is.
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
    }
}
