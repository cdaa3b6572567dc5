/*
 * Shows a project manhour report in a paged grid and exports the same data to an Excel file built
 * from a template. On the first request the page applies button permissions, fills the job status
 * and name dropdowns, and binds the grid. Search, paging, page size, sort and filter-change
 * postbacks all go back to BindGrid. BindGrid turns the toolbar filters into SqlParameters, runs
 * the stored procedure Proc_ProjectManhourReport, and shows one page of the full result. The
 * export handler runs the same procedure, writes every row into a copy of the template, and
 * streams the saved file to the browser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using FineUIPro;
using System.IO;
using System.Text;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using BLL;

namespace FineUIPro.Web.Report
{
    public partial class ProjectManhourReport : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The delegate is set on every request, postbacks included, not only inside the
            // first-load branch. That way FilterDataRowItem always points at the per-column
            // matcher below whenever filtering runs.
            FilterDataRowItem = new FilterDataRowItemDelegate(FilterDataRowItemImplement);
            // Permission checks, dropdown setup and the first bind happen only on the initial
            // request. Later requests go through the postback branch or the event handlers.
            if (!IsPostBack)
            {
                // This runs before binding so the export button's visibility is settled on first
                // render. GetButtonPower can only un-hide the button, never hide it.
                this.GetButtonPower();

                // Keeps the page-size dropdown in step with the grid's configured PageSize. The
                // ddlPageSize handler later converts the chosen value straight back into
                // Grid1.PageSize.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // Fills the status dropdown from the constant values stored under the
                // "ProjectPlanner-JobStatus" group.
                BLL.ConstService.InitConstValueDropDownList(this.drpJobStatus, "ProjectPlanner-JobStatus", true);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.drpName, true);
                BindGrid();
            }
            else
            {
                // The event argument arrives as a plain string. Only the exact text "FilterChange"
                // triggers a rebind here; other postbacks are left to their own event handlers.
                var s = GetRequestEventArgument();
                if (s == "FilterChange")
                {
                    BindGrid();
                }
            }
        }
        #endregion
        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {

            // Only filters the user has actually set become parameters, and unset ones are left
            // out of the call altogether. btnExport_Click differs: it always sends all four
            // parameters and passes null for the unset ones.
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Both the literal string "null" and a real null count as "no selection". Either one
            // skips the parameter.
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                // The parameter carries the display texts of the selected items, not their values,
                // joined by commas. For example, two selected items with texts A and B give "A,B".
                var values = string.Join(",", this.drpJobStatus.SelectedItemArray.Select(e => e.Text));

                listStr.Add(new SqlParameter("@JobStatus", values));

            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The trimmed text is wrapped in % wildcards for a pattern match, so "123" becomes
                // "%123%". Input made only of spaces trims to empty and adds no parameter.
                listStr.Add(new SqlParameter("@JobNo", "%" + this.txtJobNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtAccount.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@Account", "%" + this.txtAccount.Text.Trim() + "%"));
            }
            // The name filter follows the same rule as the status filter: selected display texts
            // joined by commas, and "null" or null means no filter.
            if (this.drpName.SelectedValue != "null" && this.drpName.SelectedValue != null)
            {
                var values = string.Join(",", this.drpName.SelectedItemArray.Select(e => e.Text));

                listStr.Add(new SqlParameter("@Name", values));

            }

            SqlParameter[] parameter = listStr.ToArray();

            // The procedure returns the complete filtered result on every bind, and paging happens
            // afterwards in memory.
            DataTable tb = BLL.SQLHelper.GetDataTableRunProc("Proc_ProjectManhourReport", parameter);
            // RecordCount is set from the full row count before paging, so the pager reflects
            // every matching row. For example, 45 rows with a page size of 20 give three pages.
            Grid1.RecordCount = tb.Rows.Count;

            // The grid and the full table go to GetPagedDataTable, and only the table it returns
            // is bound. The grid therefore holds one page at a time.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

        }
        #endregion

        #region 过滤
        /// <summary>
        /// 过滤事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinding re-runs the procedure with the current toolbar filters.
            BindGrid();
        }

        /// <summary>
        /// Grid1行数据绑定特殊列 自定义过滤器 
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // The result starts as false, so any column not named below never matches and its rows
            // are filtered out.
            bool returnBool = false;
            // Every column block below uses the same rule. Both values are compared through
            // ToString. "equal" needs an exact, case-sensitive string match, and "contain" is a
            // case-sensitive substring test. Any other operator leaves the result false.
            if (column == "ProjectControl_JobNo")
            {
                // Both objects are converted with ToString before comparing. This means numbers
                // and dates are matched by their text form, not by value.
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            if (column == "ProjectControl_JobType")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            if (column == "ProjectControl_JobTitle")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            if (column == "ProjectControl_JobStatus")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            // Priority is matched as text in the same way as the job columns above.
            if (column == "PM_General_Priority")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            // For date-like columns such as this one, "contain" works on the date's string form. A
            // filter text matches only when it appears in that rendered text.
            if (column == "PM_MA_JobReveive")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            if (column == "ProjectControl_MS_Approval")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }
            if (column == "CM_MA_MC")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            if (column == "ProjectControl_BC_CloseDate")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }

            // The export writes this column as a number, but the filter still compares it as text.
            // A filter of "1" only "equals" a value whose string form is exactly "1".
            if (column == "AccountDisabled")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
                
            }
            // Roles uses the same equal/contain text rule as every other column here.
            if (column == "Roles")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            }
            if (column == "EngineerName")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
          
            }
            // Man-hour values are compared as strings. For example, "contain" with "2.5" matches a
            // value that renders as "12.5", and "equal" with "8" does not match a value rendered
            // as "8.0".
            if (column == "ManHours")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
            
            }
            // Like ManHours, the plan-hours total is matched by its text form, not by numeric
            // value.
            if (column == "PlanHoursSum")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
                
            }
            if (column == "ActualSum")
            {
                string sourceString = sourceObj.ToString();
                string currentstring = fillteredObj.ToString();

                if (fillteredOperator == "equal" && sourceString == currentstring)
                {
                    returnBool = true;
                }
                else if (fillteredOperator == "contain" && sourceString.Contains(currentstring))
                {
                    returnBool = true;
                }
           
            }
            // No block returns early. Because the column names are all different, at most one
            // block can set the result for a given call.
            return returnBool;

        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Search simply rebinds, reading the current toolbar values inside BindGrid.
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
            // The new page index is already on the grid when this runs, so a rebind is all that is
            // needed. The same holds for the sort handler below.
            this.BindGrid();
        }
        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is applied to the grid before rebinding, so GetPagedDataTable slices
            // with it. Every item value in ddlPageSize must be an integer string, or
            // Convert.ToInt32 throws.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        /// <summary>
        /// 列头排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also re-runs the procedure rather than reordering rows already loaded.
            this.BindGrid();
        }

        #endregion
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            //获取模板
            string rootPath = Server.MapPath("~/");
            // The template lives at a fixed path under File\Excel in the application root. It is
            // only read, never written.
            string initTemplatePath = rootPath + "File\\Excel\\" + "Project_Manhour_Report.xlsx";
            // Each export gets its own folder named after the current time stamp and a unique
            // suffix, and the output file inside it is always out.xlsx.
            string uploadfilepath = rootPath + "File\\Excel\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // The folder name includes a fresh Guid, so this check normally finds nothing and the
            // folder is created. Each export therefore writes into an empty folder.
            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            // Every export uses the same file name, out.xlsx. They are kept apart only by their
            // per-request folder.
            string filePath = uploadfilepath + "out.xlsx";
            //定义一个webbook
            IWorkbook workbook;
            // The template is opened read-only and its stream is closed as soon as the workbook is
            // loaded. All later edits happen on the in-memory copy.
            using (FileStream fileStream = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read))
            {
                workbook = new XSSFWorkbook(fileStream, false);
            }

            // The template must contain a sheet with this exact name. The loop below uses the
            // sheet without a null check.
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Project_Manhour_Report");//取得工作表
            // One 10-point font is created once and shared by both cell styles. The styles
            // themselves are also created once, outside the row loop, and reused for every cell.
            XSSFFont font0 = (XSSFFont)workbook.CreateFont();
            font0.FontName = "sans-serif";
            font0.FontHeightInPoints = 10;

            // This centered text style is applied to text and number cells.
            ICellStyle cs = workbook.CreateCellStyle();
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.Alignment = HorizontalAlignment.Center;
            cs.SetFont(font0);

            IDataFormat df = workbook.CreateDataFormat();
            // The date style copies the text style's alignment and font and adds the "yyyy/m/d"
            // format. Date cells show year/month/day without leading zeros on month or day.
            ICellStyle csDate = workbook.CreateCellStyle();
            csDate.VerticalAlignment = VerticalAlignment.Center;
            csDate.Alignment = HorizontalAlignment.Center;
            csDate.SetFont(font0);
            csDate.DataFormat = df.GetFormat("yyyy/m/d");

            // These filters mirror BindGrid, except that each of the four parameters is always
            // added. Filters the user has not set get a null value instead of being left out.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpJobStatus.SelectedValue != "null" && this.drpJobStatus.SelectedValue != null)
            {
                var values = string.Join(",", this.drpJobStatus.SelectedItemArray.Select(x => x.Text));

                listStr.Add(new SqlParameter("@JobStatus", values));
            }
            else
            {
                // With no status selected, the parameter is still sent, with a null value.
                listStr.Add(new SqlParameter("@JobStatus", null));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@JobNo", "%" + this.txtJobNo.Text.Trim() + "%"));
            }
            else
            {
                listStr.Add(new SqlParameter("@JobNo", null));
            }
            if (!string.IsNullOrEmpty(this.txtAccount.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@Account", "%" + this.txtAccount.Text.Trim() + "%"));
            }
            else
            {
                listStr.Add(new SqlParameter("@Account", null));
            }
            if (this.drpName.SelectedValue != "null" && this.drpName.SelectedValue != null)
            {
                var values = string.Join(",", this.drpName.SelectedItemArray.Select(x => x.Text));
                listStr.Add(new SqlParameter("@Name", values));
            }
            else
            {
                listStr.Add(new SqlParameter("@Name", null));
            }

            SqlParameter[] parameter = listStr.ToArray();

            // The export fetches the full result again with the current filters. It does not reuse
            // the grid's page, so every matching row is exported, not just the visible one.
            DataTable tb = BLL.SQLHelper.GetDataTableRunProc("Proc_ProjectManhourReport", parameter);

            // With zero rows, nothing is written and the template is saved and sent unchanged.
            if (tb.Rows.Count > 0)
            {
                // Writing starts at sheet row 1, so row 0 of the template is left as it is. Data
                // row i lands on sheet row i + 1; for example, the third result row goes to sheet
                // row 3.
                int rowInt = 1;
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Rows and cells that already exist in the template are reused, and missing
                    // ones are created. This get-or-create step is repeated for each column below.
                    if (sheet.GetRow(rowInt) == null)
                    {
                        sheet.CreateRow(rowInt);
                    }

                    if (sheet.GetRow(rowInt).GetCell(0) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(0);
                    }
                    // Each column name must exist in the procedure's result, or the DataRow
                    // indexer throws. A DBNull value writes an empty string.
                    sheet.GetRow(rowInt).GetCell(0).SetCellValue(tb.Rows[i]["ProjectControl_JobNo"].ToString());
                    sheet.GetRow(rowInt).GetCell(0).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(1) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(1);
                    }
                    sheet.GetRow(rowInt).GetCell(1).SetCellValue(tb.Rows[i]["ProjectControl_JobType"].ToString());
                    sheet.GetRow(rowInt).GetCell(1).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(2) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(2);
                    }
                    sheet.GetRow(rowInt).GetCell(2).SetCellValue(tb.Rows[i]["ProjectControl_JobTitle"].ToString());
                    // Unlike the other text columns, this cell is not given cs. Only the font of
                    // whatever style the cell already carries is changed, so its alignment comes
                    // from that existing style.
                    sheet.GetRow(rowInt).GetCell(2).CellStyle.SetFont(font0);

                    if (sheet.GetRow(rowInt).GetCell(3) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(3);
                    }
                    sheet.GetRow(rowInt).GetCell(3).SetCellValue(tb.Rows[i]["ProjectControl_JobStatus"].ToString());
                    sheet.GetRow(rowInt).GetCell(3).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(4) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(4);
                    }
                    sheet.GetRow(rowInt).GetCell(4).SetCellValue(tb.Rows[i]["PM_General_Priority"].ToString());
                    sheet.GetRow(rowInt).GetCell(4).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(5) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(5);
                    }
                    // Phase is written as plain text with the centered style.
                    sheet.GetRow(rowInt).GetCell(5).SetCellValue(tb.Rows[i]["Phase"].ToString());
                    sheet.GetRow(rowInt).GetCell(5).CellStyle = cs;
                    if (sheet.GetRow(rowInt).GetCell(6) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(6);
                    }
                    // Date columns follow one rule. An empty value leaves the cell blank with its
                    // existing style; DBNull is caught by the empty-string check because its
                    // ToString is empty. Otherwise the value is parsed into a DateTime and written
                    // as a real Excel date with csDate.
                    if (tb.Rows[i]["PM_MA_JobReveive"] != null && tb.Rows[i]["PM_MA_JobReveive"].ToString() != "")
                    {
                        // The value goes through its string form and back with Convert.ToDateTime,
                        // so the parse depends on the current culture's date format.
                        sheet.GetRow(rowInt).GetCell(6).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PM_MA_JobReveive"].ToString()));
                        sheet.GetRow(rowInt).GetCell(6).CellStyle = csDate;
                    }
                    if (sheet.GetRow(rowInt).GetCell(7) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(7);
                    }
                    // The project approval date follows the same empty-or-date rule as column 6.
                    if (tb.Rows[i]["PM_MA_ProjectApproval"] != null && tb.Rows[i]["PM_MA_ProjectApproval"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(7).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PM_MA_ProjectApproval"].ToString()));
                        sheet.GetRow(rowInt).GetCell(7).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(8) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(8);
                    }
                    // The mechanical completion date column follows the same rule.
                    if (tb.Rows[i]["CM_MA_MC"] != null && tb.Rows[i]["CM_MA_MC"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(8).SetCellValue(Convert.ToDateTime(tb.Rows[i]["CM_MA_MC"].ToString()));
                        sheet.GetRow(rowInt).GetCell(8).CellStyle = csDate;
                    }


                    if (sheet.GetRow(rowInt).GetCell(9) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(9);
                    }
                    // The close date follows the same rule.
                    if (tb.Rows[i]["ProjectControl_BC_CloseDate"] != null && tb.Rows[i]["ProjectControl_BC_CloseDate"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(9).SetCellValue(Convert.ToDateTime(tb.Rows[i]["ProjectControl_BC_CloseDate"].ToString()));
                        sheet.GetRow(rowInt).GetCell(9).CellStyle = csDate;
                    }

                    // Numeric columns differ from the others: the cell is only created and filled
                    // when the value is non-empty. Missing values therefore leave no cell at all
                    // unless the template already has one.
                    if (!string.IsNullOrEmpty(tb.Rows[i]["AccountDisabled"].ToString()))
                    {
                        if (sheet.GetRow(rowInt).GetCell(10) == null)
                        {
                            sheet.GetRow(rowInt).CreateCell(10);
                        }
                        sheet.GetRow(rowInt).GetCell(10).SetCellValue(Convert.ToDouble(tb.Rows[i]["AccountDisabled"]));
                        sheet.GetRow(rowInt).GetCell(10).CellStyle = cs;
                    }

                    if (sheet.GetRow(rowInt).GetCell(11) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(11);
                    }
                    // Roles is exported as text.
                    sheet.GetRow(rowInt).GetCell(11).SetCellValue(tb.Rows[i]["Roles"].ToString());
                    sheet.GetRow(rowInt).GetCell(11).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(12) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(12);
                    }
                    // Account is exported as text in the centered style.
                    sheet.GetRow(rowInt).GetCell(12).SetCellValue(tb.Rows[i]["Account"].ToString());
                    sheet.GetRow(rowInt).GetCell(12).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(13) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(13);
                    }
                    // The engineer name is exported as text.
                    sheet.GetRow(rowInt).GetCell(13).SetCellValue(tb.Rows[i]["EngineerName"].ToString());
                    sheet.GetRow(rowInt).GetCell(13).CellStyle = cs;

                    // Man hours use the numeric rule: skipped when empty, otherwise written as a
                    // double.
                    if (!string.IsNullOrEmpty(tb.Rows[i]["ManHours"].ToString()))
                    {
                        if (sheet.GetRow(rowInt).GetCell(14) == null)
                        {
                            sheet.GetRow(rowInt).CreateCell(14);
                        }
                        sheet.GetRow(rowInt).GetCell(14).SetCellValue(Convert.ToDouble(tb.Rows[i]["ManHours"]));
                        sheet.GetRow(rowInt).GetCell(14).CellStyle = cs;
                    }

                    // The plan-hours total is written as a number only when present.
                    if (!string.IsNullOrEmpty(tb.Rows[i]["PlanHoursSum"].ToString()))
                    {
                        if (sheet.GetRow(rowInt).GetCell(15) == null)
                        {
                            sheet.GetRow(rowInt).CreateCell(15);
                        }
                        sheet.GetRow(rowInt).GetCell(15).SetCellValue(Convert.ToDouble(tb.Rows[i]["PlanHoursSum"]));
                        sheet.GetRow(rowInt).GetCell(15).CellStyle = cs;
                    }

                    // The actual total is written as a number only when present.
                    if (!string.IsNullOrEmpty(tb.Rows[i]["ActualSum"].ToString()))
                    {
                        if (sheet.GetRow(rowInt).GetCell(16) == null)
                        {
                            sheet.GetRow(rowInt).CreateCell(16);
                        }
                        sheet.GetRow(rowInt).GetCell(16).SetCellValue(Convert.ToDouble(tb.Rows[i]["ActualSum"]));
                        sheet.GetRow(rowInt).GetCell(16).CellStyle = cs;
                    }
                    if (sheet.GetRow(rowInt).GetCell(17) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(17);
                    }
                    // This column is written as plain text.
                    sheet.GetRow(rowInt).GetCell(17).SetCellValue(tb.Rows[i]["PM_General_CDI"].ToString());
                    sheet.GetRow(rowInt).GetCell(17).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(18) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(18);
                    }
                    // The outsource type is written as plain text.
                    sheet.GetRow(rowInt).GetCell(18).SetCellValue(tb.Rows[i]["OutSourceType"].ToString());
                    sheet.GetRow(rowInt).GetCell(18).CellStyle = cs;

                    if (sheet.GetRow(rowInt).GetCell(19) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(19);
                    }
                    // Columns 19 to 38 are all optional dates, each using the same empty-or-date
                    // rule as column 6.
                    if (tb.Rows[i]["Process"] != null && tb.Rows[i]["Process"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(19).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Process"].ToString()));
                        sheet.GetRow(rowInt).GetCell(19).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(20) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(20);
                    }
                    // The column name is read exactly as the result set spells it. Renaming the
                    // column here without changing the procedure would throw.
                    if (tb.Rows[i]["Plumbling"] != null && tb.Rows[i]["Plumbling"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(20).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Plumbling"].ToString()));
                        sheet.GetRow(rowInt).GetCell(20).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(21) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(21);
                    }
                    if (tb.Rows[i]["Equipment"] != null && tb.Rows[i]["Equipment"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(21).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Equipment"].ToString()));
                        sheet.GetRow(rowInt).GetCell(21).CellStyle = csDate;
                    }
                    if (sheet.GetRow(rowInt).GetCell(22) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(22);
                    }
                    if (tb.Rows[i]["Piping"] != null && tb.Rows[i]["Piping"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(22).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Piping"].ToString()));
                        sheet.GetRow(rowInt).GetCell(22).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(23) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(23);
                    }
                    if (tb.Rows[i]["Electrical"] != null && tb.Rows[i]["Electrical"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(23).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Electrical"].ToString()));
                        sheet.GetRow(rowInt).GetCell(23).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(24) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(24);
                    }
                    if (tb.Rows[i]["Communication"] != null && tb.Rows[i]["Communication"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(24).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Communication"].ToString()));
                        sheet.GetRow(rowInt).GetCell(24).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(25) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(25);
                    }
                    if (tb.Rows[i]["Instrument"] != null && tb.Rows[i]["Instrument"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(25).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Instrument"].ToString()));
                        sheet.GetRow(rowInt).GetCell(25).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(26) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(26);
                    }
                    if (tb.Rows[i]["Civil"] != null && tb.Rows[i]["Civil"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(26).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Civil"].ToString()));
                        sheet.GetRow(rowInt).GetCell(26).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(27) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(27);
                    }
                    // The lookup key must match the procedure's column name character for
                    // character, including its spelling.
                    if (tb.Rows[i]["Architectral"] != null && tb.Rows[i]["Architectral"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(27).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Architectral"].ToString()));
                        sheet.GetRow(rowInt).GetCell(27).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(28) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(28);
                    }
                    if (tb.Rows[i]["HVAC"] != null && tb.Rows[i]["HVAC"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(28).SetCellValue(Convert.ToDateTime(tb.Rows[i]["HVAC"].ToString()));
                        sheet.GetRow(rowInt).GetCell(28).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(29) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(29);
                    }
                    // The mixed casing in this key must match the column name in the result set.
                    if (tb.Rows[i]["MasterpLanning"] != null && tb.Rows[i]["MasterpLanning"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(29).SetCellValue(Convert.ToDateTime(tb.Rows[i]["MasterpLanning"].ToString()));
                        sheet.GetRow(rowInt).GetCell(29).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(30) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(30);
                    }
                    if (tb.Rows[i]["IFC_All"] != null && tb.Rows[i]["IFC_All"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(30).SetCellValue(Convert.ToDateTime(tb.Rows[i]["IFC_All"].ToString()));
                        sheet.GetRow(rowInt).GetCell(30).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(31) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(31);
                    }
                    // From here on, the scheduled and actual start and end dates for the civil and
                    // mechanical phases fill columns 31 to 38.
                    if (tb.Rows[i]["Detail_Eng_Civil_Sch_Start"] != null && tb.Rows[i]["Detail_Eng_Civil_Sch_Start"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(31).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Detail_Eng_Civil_Sch_Start"].ToString()));
                        sheet.GetRow(rowInt).GetCell(31).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(32) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(32);
                    }
                    if (tb.Rows[i]["Detail_Eng_Civil_Sch_End"] != null && tb.Rows[i]["Detail_Eng_Civil_Sch_End"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(32).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Detail_Eng_Civil_Sch_End"].ToString()));
                        sheet.GetRow(rowInt).GetCell(32).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(33) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(33);
                    }
                    if (tb.Rows[i]["PROJ_DE_CIVIL_ACU_START_DATE"] != null && tb.Rows[i]["PROJ_DE_CIVIL_ACU_START_DATE"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(33).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PROJ_DE_CIVIL_ACU_START_DATE"].ToString()));
                        sheet.GetRow(rowInt).GetCell(33).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(34) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(34);
                    }
                    if (tb.Rows[i]["PROJ_DE_CIVIL_ACU_END_DATE"] != null && tb.Rows[i]["PROJ_DE_CIVIL_ACU_END_DATE"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(34).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PROJ_DE_CIVIL_ACU_END_DATE"].ToString()));
                        sheet.GetRow(rowInt).GetCell(34).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(35) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(35);
                    }
                    // Columns 35 to 38 alternate between two naming styles for the mechanical
                    // dates. When moving one, check the column name rather than its neighbours.
                    if (tb.Rows[i]["Detail_Eng_Mech_EI_Sch_Start"] != null && tb.Rows[i]["Detail_Eng_Mech_EI_Sch_Start"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(35).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Detail_Eng_Mech_EI_Sch_Start"].ToString()));
                        sheet.GetRow(rowInt).GetCell(35).CellStyle = csDate;
                    }
                    if (sheet.GetRow(rowInt).GetCell(36) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(36);
                    }
                    // This key sits between the two mechanical keys and fills cell 36. The cell
                    // indexes follow the template's column order, not the naming pattern.
                    if (tb.Rows[i]["PROJ_DE_ME_SCH_END_DATE"] != null && tb.Rows[i]["PROJ_DE_ME_SCH_END_DATE"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(36).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PROJ_DE_ME_SCH_END_DATE"].ToString()));
                        sheet.GetRow(rowInt).GetCell(36).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(37) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(37);
                    }
                    if (tb.Rows[i]["Detail_Eng_Mech_EI_Sch_End"] != null && tb.Rows[i]["Detail_Eng_Mech_EI_Sch_End"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(37).SetCellValue(Convert.ToDateTime(tb.Rows[i]["Detail_Eng_Mech_EI_Sch_End"].ToString()));
                        sheet.GetRow(rowInt).GetCell(37).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(38) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(38);
                    }
                    if (tb.Rows[i]["PROJ_DE_ME_ACU_END_DATE"] != null && tb.Rows[i]["PROJ_DE_ME_ACU_END_DATE"].ToString() != "")
                    {
                        sheet.GetRow(rowInt).GetCell(38).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PROJ_DE_ME_ACU_END_DATE"].ToString()));
                        sheet.GetRow(rowInt).GetCell(38).CellStyle = csDate;
                    }

                    if (sheet.GetRow(rowInt).GetCell(39) == null)
                    {
                        sheet.GetRow(rowInt).CreateCell(39);
                    }
                    // Column 39 is the last one filled. It holds the lead-by name as text.
                    sheet.GetRow(rowInt).GetCell(39).SetCellValue(tb.Rows[i]["ProjectControl_LeadByName"].ToString());
                    sheet.GetRow(rowInt).GetCell(39).CellStyle = cs;

                    // The row counter advances once per data row, so rows are written back to back
                    // with no gaps.
                    rowInt++;
                }
            }

            // This flag makes Excel recompute any template formulas when the file is opened, since
            // the workbook is written without recalculating them.
            sheet.ForceFormulaRecalculation = true;

            // File.OpenWrite does not truncate an existing file. This write relies on out.xlsx
            // being new in its freshly created folder.
            using (FileStream fs = File.OpenWrite(filePath))
            {

                //向打开的这个xls文件中写入数据            

                workbook.Write(fs);

            }
            // The saved file's length is read back for the Content-Length header below.
            System.IO.FileInfo info = new System.IO.FileInfo(filePath);


            // Clear discards any page output already buffered, so only the file bytes are sent.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名 
            Response.AddHeader("Content-Disposition", "attachment; filename=P05_Project_Manhour_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));

            // 添加头信息，指定文件大小，让浏览器能够显示下载进度 
            Response.AddHeader("Content-Length", info.Length.ToString());

            // 指定返回的是一个不能被客户端读取的流，必须被下载 
            Response.ContentType = "application/ms-excel";

            // 把文件流发送到客户端 
            Response.WriteFile(info.FullName);

            // Response.End stops the rest of the page lifecycle once the file is sent.
            Response.End();
        }


        #region 执行语句返回DataTable
        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="strSql">查询语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // The table is named only when a tableName is given; otherwise it keeps the default
            // name.
            DataTable dt = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            // A new connection is opened for each call and disposed by the using block.
            using (SqlConnection connection = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    connection.Open();
                    SqlCommand cmd = new SqlCommand(strSql, connection);
                    cmd.CommandType = CommandType.Text;
                    // Callers may pass no parameters. An explicit null array is skipped instead of
                    // being added.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill runs the text command and loads all returned rows into dt in one call.
                    da.Fill(dt);
                }
                finally
                {
                    connection.Close();
                }
            }
            // The table is returned even when it is empty, in which case it has zero rows.
            return dt;
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // The button list is looked up for the current user and this page's fixed menu
            // identifier.
            List<string> list = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "EBA376F1-48D6-410A-A873-43E2114E6817");
            if (list.Count() > 0)
            {
                // The button is only ever un-hidden here. Without the "Export" entry it keeps
                // whatever Hidden state the page markup gives it.
                if (list.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
