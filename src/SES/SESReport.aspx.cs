/*
 * Serves a page that lists SES report records from the FC_SESReport table in a paged, filterable
 * grid. It can also replace the whole table from an uploaded Excel sheet and export the records
 * into a copy of an Excel template. BindGrid is the one path to the grid: the first load, the
 * search boxes, column filters, sorting, paging, page size, the edit window closing and a
 * successful import all end in it. It applies the two search boxes in SQL, then the grid's column
 * filters through FilterDataRowItemImplement, then paging. Import checks every cell with
 * TimeValidation, TimeValue, IsNumber, IsWholeNumber and DecibelConversion, gathers all row errors
 * into errorInfos, and writes to the database only when no error was found.
 */
using System;
using System.Data;
using BLL;
using System.Linq;
using System.Collections.Generic;
using FineUIPro;
using System.Data.SqlClient;
using System.IO;
using NPOI.XSSF.UserModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using System.Threading.Tasks;
using System.Collections.Concurrent;
namespace FineUIPro.Web.SES
{
    public partial class SESReport : PageBase
    {
        /// <summary>
        /// Relative folder under the site root where uploaded sheets are saved; the import appends
        /// it to Server.MapPath("~/") and creates it when missing. The export and the template
        /// download build the same folder from their own literal text, so changing this value does
        /// not move those files.
        /// </summary>
        private string initPath = "File\\Excel\\";
        /// <summary>
        /// Excel 数据信息
        /// </summary>
        public static List<Model.FC_SESReport> sesReports = new List<Model.FC_SESReport>();

        /// <summary>
        /// 异常信息
        /// </summary>
        public string errorInfos = string.Empty;
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, because each request builds a new page
            // instance; a delegate set only on the first load would be gone on the postbacks where
            // filters, paging and sorting rebind the grid.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            // Only the first load binds here; on a postback the handler that raised it calls
            // BindGrid itself, so binding here too would run the query twice.
            if (!IsPostBack)
            {
                // GetButtonPower only ever unhides the import and template buttons, and it runs
                // once, before the first bind.
                this.GetButtonPower();
                // Puts the page-size list in step with the grid's own page size, so the list shows
                // the size the first page is cut to.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 is always true, so each optional search box below can append its condition
            // with a leading AND whatever came before. Only the listed columns reach the grid and
            // its filters; Reduced_by_quantity and User_field, which the export writes, are not
            // selected.
            string strSql = @"SELECT ID, 
                                     SES_No, 
                                     Short_Descrption, 
                                     Start_Date, 
                                     End_Date, 
                                     Created_by, 
                                     Created_on, 
                                     TECO_Date, 
                                     TECO_Format, 
                                     Requisitioner, 
                                     FO, 
                                     Item, 
                                     Vendor_Name, 
                                     Discipline, 
                                     SSR_budget, 
                                     Currency, 
                                     Contractor_quotation, 
                                     SSR_Actual_cost, 
                                     Cost_checker, 
                                     Tax_rate, 
                                     Changed_by, 
                                     Deviation, 
                                     Deviation_Percentage, 
                                     Overrun, 
                                     Long_text, 
                                     Work_Order, 
                                     Function_location, 
                                     Main_work_center, 
                                     Work_Center, 
                                     Dep, 
                                     Section, 
                                     Cost_center, 
                                     WBS, 
                                     Network, 
                                     TODAY, 
                                     Claim_sheets_receive, 
                                     CS_REC_Format, 
                                     No_SUBM_To_today, 
                                     Contractor_duration, 
                                     Engineer_confirmed_o, 
                                     ENG_CONF_Format, 
                                     No_BoQ_CONF_to_today, 
                                     BoQ_confirmation_dur, 
                                     SES_Confirmed_on, 
                                     SES_CONF_Format, 
                                     No_SES_to_today, 
                                     Settlement_duration, 
                                     Invoiced_on, 
                                     Invoice_duration, 
                                     Payment_made_on, 
                                     Payment_duration, 
                                     DateIn, 
                                     Remark1, 
                                     Remark2, 
                                     Accepted, 
                                     Deleted, 
                                     Blocked 
                                     FROM FC_SESReport WHERE 1=1 ";
            // Parameters collected alongside the SQL text; each search box adds its condition and
            // its parameter together, so the two stay in step and an empty box adds neither.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                strSql += " AND SES_No LIKE @SES_No";
                // The typed text goes in as a parameter wrapped in % on both sides, so it matches
                // anywhere in SES_No; a % or _ typed by the user still acts as a LIKE wildcard
                // inside the value. Trim means a box holding only spaces adds no condition.
                listStr.Add(new SqlParameter("@SES_No", "%" + this.txtSES_No.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtShort_Descrption.Text.Trim()))
            {
                strSql += " AND Short_Descrption LIKE @Short_Descrption";
                // Same substring match for Short_Descrption; with both boxes filled a row must
                // match both, since the conditions are joined by AND. Whether the match ignores
                // case follows the column's collation.
                listStr.Add(new SqlParameter("@Short_Descrption", "%" + this.txtShort_Descrption.Text.Trim() + "%"));
            }


            // An empty list gives an empty array, so with both boxes blank the query runs with no
            // parameters and returns the whole table.
            SqlParameter[] parameter = listStr.ToArray();

            // Every matching row is read into memory; the column filters and paging below work on
            // this full table, so the whole result is loaded on each bind.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Column filters run on the full result first, and paging runs after, so a page holds
            // only filtered rows. RecordCount is taken after the column filters.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable is given the grid itself, whose PageIndex, PageSize, SortField and
            // SortDirection are set by the event handlers before they call BindGrid.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }


        #region 查询
        /// <summary>
        /// 过滤表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Column filters are applied inside BindGrid, so a filter change needs only a rebind.
            this.BindGrid();
        }

        /// <summary>
        /// 自定义查询方法
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts false, so the result is true only when the column has a block below and its
            // value passes the chosen operator. A column with no block, such as Dep, Section,
            // Invoice_duration, DateIn, Remark1 or Remark2, and any operator other than equal or
            // contain, always gives false. Every block compares text: equal is an exact,
            // case-sensitive string match and contain an ordinal, case-sensitive substring test.
            bool filtered = false;

            //自定义搜索过滤 SES_No
            if (column == "SES_No")
            {
                // If the cell value is a database NULL it arrives as DBNull, whose text is empty,
                // so it equals only an empty filter value; contain with an empty filter value
                // matches every row, since every string contains the empty string.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                // Example: with source text 5000123, equal with 5000123 gives true, contain with
                // 0012 gives true, and contain with 0013 gives false.
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Short_Descrption
            if (column == "Short_Descrption")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Start_Date
            if (column == "Start_Date")
            {
                // When the value is a DateTime its text comes from ToString under the current
                // culture, so a filter value must be typed in that same text form; contain with
                // just the year part matches every date in that year.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 End_Date
            if (column == "End_Date")
            {
                // Same text comparison as Start_Date; the import never compares End_Date with
                // Start_Date, so the two filters are independent.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Created_by
            if (column == "Created_by")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Created_on
            if (column == "Created_on")
            {
                // Created_on is a date set from the sheet's Created on cell, compared here as text
                // like the other dates.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 TECO_Date
            if (column == "TECO_Date")
            {
                // Imported rows carry the same DateTime in TECO_Date and TECO_Format, so a filter
                // on either column sees the same value for them.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 TECO_Format
            if (column == "TECO_Format")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Requisitioner
            if (column == "Requisitioner")
            {
                // Import keeps only the part before the slash when the cell has exactly one slash,
                // so an equal filter holding the original text with its slash does not match such
                // rows.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 FO
            if (column == "FO")
            {
                // FO is required on import, so imported rows never hold an empty FO here.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Item
            if (column == "Item")
            {
                // Item is stored as an integer with no separators in its text, so contain with 1
                // matches items 1, 10 and 21.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Vendor_Name
            if (column == "Vendor_Name")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Discipline
            if (column == "Discipline")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 SSR_budget
            if (column == "SSR_budget")
            {
                // Budget values are decimals turned to text under the current culture, so contain
                // works on digits: a filter of 12 matches 12, 112 and 120.5.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Currency
            if (column == "Currency")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Contractor_quotation
            if (column == "Contractor_quotation")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 SSR_Actual_cost
            if (column == "SSR_Actual_cost")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Cost_checker
            if (column == "Cost_checker")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Tax_rate
            if (column == "Tax_rate")
            {
                // Tax rates are stored without the percent sign, so a filter of 13% never matches
                // a rate imported from 13%; typing 13 does.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Changed_by
            if (column == "Changed_by")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Deviation
            if (column == "Deviation")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Deviation_Percentage
            if (column == "Deviation_Percentage")
            {
                // Deviation_Percentage is stored as the plain number from the sheet, so filters
                // compare against that number's text, not a percent form.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Overrun
            if (column == "Overrun")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Long_text
            if (column == "Long_text")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Work_Order
            if (column == "Work_Order")
            {
                // Work_Order is stored as an integer, so its text has no leading zeros or
                // separators even if the sheet showed them.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Function_location
            if (column == "Function_location")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Main_work_center
            if (column == "Main_work_center")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Work_Center
            if (column == "Work_Center")
            {
                // Filters on Work_Center see the original cell text; the Dep and Section derived
                // from it on import have no block here, so filters on those two columns give
                // false.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Cost_center
            if (column == "Cost_center")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 WBS
            if (column == "WBS")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Network
            if (column == "Network")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 TODAY
            if (column == "TODAY")
            {
                // TODAY, No_SUBM_To_today, No_BoQ_CONF_to_today and No_SES_to_today are not set by
                // this page's import, so their values are whatever the table holds.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Claim_sheets_receive
            if (column == "Claim_sheets_receive")
            {
                // Imported rows carry the same date in Claim_sheets_receive and CS_REC_Format, so
                // filters on either see the same value.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 CS_REC_Format
            if (column == "CS_REC_Format")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 No_SUBM_To_today
            if (column == "No_SUBM_To_today")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Contractor_duration
            if (column == "Contractor_duration")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Engineer_confirmed_o
            if (column == "Engineer_confirmed_o")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 ENG_CONF_Format
            if (column == "ENG_CONF_Format")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 No_BoQ_CONF_to_today
            if (column == "No_BoQ_CONF_to_today")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 BoQ_confirmation_dur
            if (column == "BoQ_confirmation_dur")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 SES_Confirmed_on
            if (column == "SES_Confirmed_on")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 SES_CONF_Format
            if (column == "SES_CONF_Format")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 No_SES_to_today
            if (column == "No_SES_to_today")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Settlement_duration
            if (column == "Settlement_duration")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Invoiced_on
            if (column == "Invoiced_on")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Payment_made_on
            if (column == "Payment_made_on")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Payment_duration
            if (column == "Payment_duration")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Accepted
            if (column == "Accepted")
            {
                // Accepted, Deleted and Blocked hold the sheet's text as typed, so equal must
                // match that text exactly, case included.
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Deleted
            if (column == "Deleted")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            //自定义搜索过滤 Blocked
            if (column == "Blocked")
            {
                string sourceValue = sourceObj.ToString();
                string fillteredValue = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceValue == fillteredValue)
                {
                    filtered = true;
                }
                else if (fillteredOperator == "contain" && sourceValue.Contains(fillteredValue))
                {
                    filtered = true;
                }
            }

            // True only when one of the blocks above matched; for a column with no block this is
            // still false.
            return filtered;
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index comes from the pager event; BindGrid applies it after the column
            // filters, so the index and RecordCount both refer to the filtered rows.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns the selected item's value into the page size; the list's
            // values must be whole numbers or the conversion throws.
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
            // BindGrid's SQL has no ORDER BY of its own; the field and direction are kept on the
            // grid, which BindGrid hands to GetPagedDataTable.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region Text_TextChanged
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Rebinding is enough here because BindGrid reads the two search boxes itself rather
            // than taking them as arguments.
            this.BindGrid();
        }
        #endregion

        #region Window1_Close
        /// <summary>
        /// Window1_Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the edit window closes, so the grid shows the table as it stands after
            // whatever that window did.
            this.BindGrid();
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // An empty index array means no row is selected; the warning is shown in the parent
            // page and no window opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // The selected row's id goes into the query string of SESReportEdit.aspx; the third
            // argument to String.Format is not referenced by the {0} format and does not reach the
            // URL.
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SESReportEdit.aspx?id={0}", id, "编辑 - ")));
        }
        /// <summary>
        /// 菜单编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Passes null for sender and args; btnEdit_Click reads neither, so the menu item
            // behaves exactly like the edit button.
            btnEdit_Click(null, null);
        }
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Uses the grid's current selection through btnEdit_Click rather than the row index in
            // e, so the row opened is the one SelectedRowID reports.
            btnEdit_Click(null, null);
        }
        #endregion




        #endregion

        #region 上传Excel
        /// <summary>
        /// 导入按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            string foID = string.Empty;
            // mes holds the message from the most recent TimeValidation call and is shared by all
            // rows; the catch blocks below append whatever it holds at that moment.
            string mes = string.Empty;
            // errorInfos is an instance field and each request gets a new page, so this only
            // clears text from earlier in the same request; below it gathers every row's messages.
            errorInfos = string.Empty;
            // The bag collects the models built in the parallel loop; its contents go to the bulk
            // insert as one list.
            ConcurrentBag<Model.FC_SESReport> fcSesList = new ConcurrentBag<Model.FC_SESReport>();
            try
            {
                // Stops with a warning before anything is saved when no file was chosen.
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }
                // The extension is compared after ToLower, so .XLSX and .Xls pass; only the file
                // name is checked, not the content.
                string fileExtension = System.IO.Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }
                // sesReports is static, so one copy is shared by every request and user of the
                // application. Clearing it here affects all users at once.
                if (sesReports != null)
                {
                    sesReports.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                // Files go under the site root in initPath; the folder is created on first use.
                string rootPath = Server.MapPath("~/");
                string uploadpath = rootPath + initPath;
                if (!Directory.Exists(uploadpath))
                {
                    Directory.CreateDirectory(uploadpath);
                }

                // The saved name is a generated name plus the uploaded extension, so the user's
                // file name is not used on disk; the name is also kept in hdFileName.
                this.hdFileName.Text = Funs.GetNewFileName() + fileExtension;
                string filename = uploadpath + this.hdFileName.Text;
                // The upload is written to disk before it is read, and it stays there whether or
                // not the import succeeds.
                fuAttachUrl.PostedFile.SaveAs(filename);
                // fileUrl is the same full path as filename, built a second time from the same
                // parts.
                string fileUrl = rootPath + initPath + this.hdFileName.Text;

                // errorInfos is passed by ref so the reader can report problems with the file
                // itself.
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(fileUrl, ref errorInfos, true);
                // A read error stops the import with a notice and no database change.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                // Only the first table of the DataSet is imported; a DataSet with no tables ends
                // the method without any message.
                if (ds.Tables.Count > 0)
                {
                    // Rows are built in parallel, so they are handled in no fixed order, and the
                    // bag that collects them does not keep sheet order either. The order of rows
                    // given to the bulk insert is therefore arbitrary.
                    // One row at a time holds the lock, as errorInfos and mes are shared by all rows.
                    Parallel.For(0, ds.Tables[0].Rows.Count, i =>
                    {
                      // Every column below is read by its header text, so a sheet missing any of
                      // these headers throws from the DataRow indexer; Parallel.For gathers that
                      // into an AggregateException, which the outer catch shows as its message.
                      lock (fcSesList)
                      {
                        Model.FC_SESReport ses = new Model.FC_SESReport();
                        // Empty cells in a DataTable are DBNull rather than null; DBNull's text is
                        // empty, so IsNullOrEmpty is what rejects a blank cell. A blank SES No.
                        // adds an error but the row is still built and added; any error stops the
                        // import before the database is touched.
                        if (ds.Tables[0].Rows[i]["SES No."] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["SES No."].ToString()))
                        {
                            ses.SES_No = ds.Tables[0].Rows[i]["SES No."].ToString();
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [SES No.] cannot be empty";
                        }
                        // Optional text columns fall back to an empty string, not null, when the
                        // cell is blank.
                        ses.Short_Descrption = ds.Tables[0].Rows[i]["Short Descrption"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Short Descrption"].ToString()) ? ds.Tables[0].Rows[i]["Short Descrption"].ToString() : "";
                        // Dates take two steps: TimeValidation returns an empty message when the
                        // cell parses, then TimeValue converts it. A blank date cell is skipped
                        // with no error and leaves Start_Date unset.
                        if (ds.Tables[0].Rows[i]["Start Date"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Start Date"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Start Date"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Start_Date = TimeValue(ds.Tables[0].Rows[i]["Start Date"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " Line, [Start Date]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                // TimeValidation catches its own parse errors, so this catch is
                                // reached when TimeValue throws after validation passed; mes is
                                // then the empty message from that validation, and only the line
                                // and column name are reported.
                                errorInfos += (i + 2).ToString() + " Line, [Start Date]" + mes + "</br>";
                            }
                        }
                        // Same steps as Start Date; nothing here compares End Date with Start
                        // Date, so an end before the start is accepted.
                        if (ds.Tables[0].Rows[i]["End Date"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["End Date"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["End Date"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.End_Date = TimeValue(ds.Tables[0].Rows[i]["End Date"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [End Date]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [End Date]" + mes + "</br>";
                            }
                        }
                        ses.Created_by = ds.Tables[0].Rows[i]["Created by"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Created by"].ToString()) ? ds.Tables[0].Rows[i]["Created by"].ToString() : "";
                        // Created on follows the same two date steps; a blank cell leaves
                        // Created_on unset.
                        if (ds.Tables[0].Rows[i]["Created on"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Created on"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Created on"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Created_on = TimeValue(ds.Tables[0].Rows[i]["Created on"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [Created on]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Created on]" + mes + "</br>";
                            }
                        }
                        // TECO Date fills both TECO_Date and TECO_Format with the same DateTime,
                        // so the two columns agree for every imported row.
                        if (ds.Tables[0].Rows[i]["TECO Date"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["TECO Date"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["TECO Date"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.TECO_Date = TimeValue(ds.Tables[0].Rows[i]["TECO Date"]);
                                    ses.TECO_Format = TimeValue(ds.Tables[0].Rows[i]["TECO Date"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [TECO Date]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [TECO Date]" + mes + "</br>";
                            }
                        }
                        // Keeps only the part before the slash when the cell contains exactly one
                        // slash: X/Y becomes X, while X, X/Y/Z and text without a slash are kept
                        // whole. A blank cell gives an empty string.
                        if (ds.Tables[0].Rows[i]["Requisitioner"] != null && ds.Tables[0].Rows[i]["Requisitioner"].ToString() != "")
                        {
                            string dep = ds.Tables[0].Rows[i]["Requisitioner"].ToString();
                            string[] deps = dep.Split('/');
                            if (deps.Count() == 2)
                            {
                                ses.Requisitioner = deps[0];
                            }
                            else
                            {
                                ses.Requisitioner = dep;
                            }
                        }
                        else
                        {
                            ses.Requisitioner = "";
                        }
                        // FO is required like SES No.; a blank cell adds an error that blocks the
                        // whole import.
                        if (ds.Tables[0].Rows[i]["FO"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["FO"].ToString()))
                        {
                            ses.FO = ds.Tables[0].Rows[i]["FO"].ToString();
                            foID = ses.FO;
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [FO] cannot be empty</br>";
                        }
                        // Item must pass IsWholeNumber: 10 passes, 10.0 and 1,000 fail. int.Parse
                        // can still throw for a value outside the int range, and the catch turns
                        // that into the same format message. A blank Item stays unset with no
                        // error.
                        if (ds.Tables[0].Rows[i]["Item"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Item"].ToString()))
                        {
                            try
                            {
                                if (IsWholeNumber(ds.Tables[0].Rows[i]["Item"]))
                                {
                                    ses.Item = int.Parse(ds.Tables[0].Rows[i]["Item"].ToString());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " line，[Item]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " line，[Item]Must be in numeric format</br>";
                            }
                        }
                        ses.Vendor_Name = ds.Tables[0].Rows[i]["Vendor Name"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Vendor Name"].ToString()) ? ds.Tables[0].Rows[i]["Vendor Name"].ToString() : "";
                        // Money and duration cells go through IsNumber, which itself runs
                        // DecibelConversion, then DecibelConversion again for the stored value. A
                        // blank SSR budget is stored as 0, while the Deviation and duration
                        // columns below stay unset when blank.
                        if (ds.Tables[0].Rows[i]["SSR budget"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["SSR budget"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["SSR budget"]))
                                {
                                    // The text is rewritten before parsing: 1.234,56 becomes
                                    // 1234.56 and 12,5 becomes 12.5.
                                    ses.SSR_budget = DecibelConversion(ds.Tables[0].Rows[i]["SSR budget"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[SSR budget]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[SSR budget]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            ses.SSR_budget = 0;
                        }
                        ses.Currency = ds.Tables[0].Rows[i]["Currency"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Currency"].ToString()) ? ds.Tables[0].Rows[i]["Currency"].ToString() : "";
                        // A blank contractor quotation is stored as 0, as are blank SSR budget and
                        // SSR Actual cost.
                        if (ds.Tables[0].Rows[i]["Contractor quotation"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Contractor quotation"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Contractor quotation"]))
                                {
                                    ses.Contractor_quotation = DecibelConversion(ds.Tables[0].Rows[i]["Contractor quotation"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + " line[Contractor quotation]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + " line[Contractor quotation]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            ses.Contractor_quotation = 0;
                        }
                        // Same numeric checks as SSR budget; the stored actual cost is not
                        // compared with the budget here.
                        if (ds.Tables[0].Rows[i]["SSR Actual cost"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["SSR Actual cost"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["SSR Actual cost"]))
                                {
                                    ses.SSR_Actual_cost = DecibelConversion(ds.Tables[0].Rows[i]["SSR Actual cost"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[SSR Actual cost]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[SSR Actual cost]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            ses.SSR_Actual_cost = 0;
                        }
                        // The percent sign is removed before both the check and the conversion, so
                        // 13% is stored as 13, not 0.13; a blank tax rate stays unset.
                        if (ds.Tables[0].Rows[i]["Tax rate"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Tax rate"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Tax rate"].ToString().Replace("%", "")))
                                {
                                    ses.Tax_rate = DecibelConversion(ds.Tables[0].Rows[i]["Tax rate"].ToString().Replace("%", "").Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Tax rate]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Tax rate]Must be in numeric format</br>";
                            }
                        }
                        // Deviation may be negative, since IsNumber's pattern allows a leading
                        // minus: -250,5 is stored as -250.5.
                        if (ds.Tables[0].Rows[i]["Deviation"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Deviation"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Deviation"]))
                                {
                                    ses.Deviation = DecibelConversion(ds.Tables[0].Rows[i]["Deviation"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Deviation]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Deviation]Must be in numeric format</br>";
                            }
                        }
                        // Unlike Tax rate, no percent sign is stripped here, so 12% fails in
                        // DecibelConversion and is reported as not numeric; the cell must hold a
                        // plain number such as 12 or 12,5.
                        if (ds.Tables[0].Rows[i]["Deviation Percentage"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Deviation Percentage"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Deviation Percentage"]))
                                {
                                    ses.Deviation_Percentage = DecibelConversion(ds.Tables[0].Rows[i]["Deviation Percentage"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Deviation Percentage]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Deviation Percentage]Must be in numeric format</br>";
                            }
                        }
                        ses.Long_text = ds.Tables[0].Rows[i]["Long text"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Long text"].ToString()) ? ds.Tables[0].Rows[i]["Long text"].ToString() : "";
                        // Work Order is parsed as an int like Item; an order number outside the
                        // int range throws in int.Parse and is reported with the same message.
                        if (ds.Tables[0].Rows[i]["Work Order"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Work Order"].ToString()))
                        {
                            try
                            {
                                if (IsWholeNumber(ds.Tables[0].Rows[i]["Work Order"]))
                                {
                                    ses.Work_Order = int.Parse(ds.Tables[0].Rows[i]["Work Order"].ToString());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Work Order]Must be in pure number format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Work Order]Must be in pure number format</br>";
                            }
                        }
                        ses.Function_location = ds.Tables[0].Rows[i]["Function location"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Function location"].ToString()) ? ds.Tables[0].Rows[i]["Function location"].ToString() : "";
                        ses.Main_work_center = ds.Tables[0].Rows[i]["Main work center"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Main work center"].ToString()) ? ds.Tables[0].Rows[i]["Main work center"].ToString() : "";
                        // Dep and Section come from Work Center, tried in order with the first
                        // match winning. Any value containing CTM/L gives Dep CTM and Section
                        // CTM/P. Exactly CTA/LV or CTA/LW gives Dep CTA and Section CTA/L. Any
                        // other value longer than five characters starting with CTA/L, such as
                        // CTA/LX1, gives Section CTA/P and no Dep. Otherwise a value of five or
                        // more characters gives its first three as Dep and first five as Section:
                        // ABC/DEF gives ABC and ABC/D.
                        if (ds.Tables[0].Rows[i]["Work Center"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Work Center"].ToString()))
                        {
                            ses.Work_Center = ds.Tables[0].Rows[i]["Work Center"].ToString();
                            if (ses.Work_Center.Contains("CTM/L"))
                            {
                                ses.Dep = "CTM";
                                ses.Section = "CTM/P";
                            }
                            else if (ses.Work_Center.Length > 5 && (ses.Work_Center.ToString() == "CTA/LV" || ses.Work_Center.ToString() == "CTA/LW"))
                            {
                                ses.Dep = "CTA";
                                ses.Section = "CTA/L";
                            }
                            else if (ses.Work_Center.Length > 5 && ses.Work_Center.Substring(0, 5) == "CTA/L" && (ses.Work_Center.ToString() != "CTA/LV" || ses.Work_Center.ToString() != "CTA/LW"))
                            {
                                // Reached only after the exact CTA/LV and CTA/LW values were taken
                                // by the branch above, so the CTA/L prefix alone decides here; Dep
                                // stays unset for these rows.
                                ses.Section = "CTA/P";
                            }
                            else if (ses.Work_Center.Length >= 5)
                            {
                                ses.Dep = ses.Work_Center.Substring(0, 3);
                                ses.Section = ses.Work_Center.Substring(0, 5);
                            }
                        }
                        else if (ds.Tables[0].Rows[i]["WBS"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["WBS"].ToString()))
                        {
                            ses.Section = "PS";
                        }
                        ses.Cost_center = ds.Tables[0].Rows[i]["Cost center"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Cost center"].ToString()) ? ds.Tables[0].Rows[i]["Cost center"].ToString() : "";
                        ses.WBS = ds.Tables[0].Rows[i]["WBS"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["WBS"].ToString()) ? ds.Tables[0].Rows[i]["WBS"].ToString() : "";
                        ses.Network = ds.Tables[0].Rows[i]["Network"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Network"].ToString()) ? ds.Tables[0].Rows[i]["Network"].ToString() : "";
                        // Claim sheets receive fills both Claim_sheets_receive and CS_REC_Format
                        // with the same date, like TECO Date.
                        if (ds.Tables[0].Rows[i]["Claim sheets receive"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Claim sheets receive"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Claim sheets receive"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Claim_sheets_receive = TimeValue(ds.Tables[0].Rows[i]["Claim sheets receive"]);
                                    ses.CS_REC_Format = TimeValue(ds.Tables[0].Rows[i]["Claim sheets receive"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [Claim sheets receive]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Claim sheets receive]" + mes + "</br>";
                            }
                        }
                        // Durations are parsed like the money columns, but a blank duration stays
                        // unset rather than 0.
                        if (ds.Tables[0].Rows[i]["Contractor duration"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Contractor duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Contractor duration"]))
                                {
                                    ses.Contractor_duration = DecibelConversion(ds.Tables[0].Rows[i]["Contractor duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Contractor duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Contractor duration]Must be in numeric format</br>";
                            }
                        }
                        // Engineer confirmed o fills both Engineer_confirmed_o and ENG_CONF_Format
                        // with the same date.
                        if (ds.Tables[0].Rows[i]["Engineer confirmed o"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Engineer confirmed o"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Engineer confirmed o"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Engineer_confirmed_o = TimeValue(ds.Tables[0].Rows[i]["Engineer confirmed o"]);
                                    ses.ENG_CONF_Format = TimeValue(ds.Tables[0].Rows[i]["Engineer confirmed o"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [Engineer confirmed o]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Engineer confirmed o]" + mes + "</br>";
                            }
                        }
                        // BoQ confirmation dur is numeric and accepts comma decimals through
                        // DecibelConversion, like the other durations.
                        if (ds.Tables[0].Rows[i]["BoQ confirmation dur"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["BoQ confirmation dur"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["BoQ confirmation dur"]))
                                {
                                    ses.BoQ_confirmation_dur = DecibelConversion(ds.Tables[0].Rows[i]["BoQ confirmation dur"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[BoQ confirmation dur]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[BoQ confirmation dur]Must be in numeric format</br>";
                            }
                        }
                        // SES Confirmed on fills both SES_Confirmed_on and SES_CONF_Format with
                        // the same date.
                        if (ds.Tables[0].Rows[i]["SES Confirmed on"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["SES Confirmed on"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["SES Confirmed on"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.SES_Confirmed_on = TimeValue(ds.Tables[0].Rows[i]["SES Confirmed on"]);
                                    ses.SES_CONF_Format = TimeValue(ds.Tables[0].Rows[i]["SES Confirmed on"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [SES Confirmed on]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [SES Confirmed on]" + mes + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Settlement duration"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Settlement duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Settlement duration"]))
                                {
                                    ses.Settlement_duration = DecibelConversion(ds.Tables[0].Rows[i]["Settlement duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Settlement duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Settlement duration]Must be in numeric format</br>";
                            }
                        }
                        // Invoiced on and Payment made on each set only their date column; unlike
                        // the other dates they have no matching Format column here.
                        if (ds.Tables[0].Rows[i]["Invoiced on"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Invoiced on"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Invoiced on"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Invoiced_on = TimeValue(ds.Tables[0].Rows[i]["Invoiced on"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [Invoiced on]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Invoiced on]" + mes + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Invoice duration"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Invoice duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Invoice duration"]))
                                {
                                    ses.Invoice_duration = DecibelConversion(ds.Tables[0].Rows[i]["Invoice duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Invoice duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Invoice duration]Must be in numeric format</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Payment made on"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Payment made on"].ToString()))
                        {
                            try
                            {
                                mes = TimeValidation(ds.Tables[0].Rows[i]["Payment made on"]);
                                if (string.IsNullOrEmpty(mes))
                                {
                                    ses.Payment_made_on = TimeValue(ds.Tables[0].Rows[i]["Payment made on"]);
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "Line, [Payment made on]" + mes + "</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "Line, [Payment made on]" + mes + "</br>";
                            }
                        }
                        if (ds.Tables[0].Rows[i]["Payment duration"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Payment duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(ds.Tables[0].Rows[i]["Payment duration"]))
                                {
                                    ses.Payment_duration = DecibelConversion(ds.Tables[0].Rows[i]["Payment duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos += (i + 2).ToString() + "line[Payment duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2).ToString() + "line[Payment duration]Must be in numeric format</br>";
                            }
                        }
                        // Accepted, Deleted and Blocked are stored as the sheet's text, not as
                        // flags, and are empty strings when the cell is blank.
                        ses.Accepted = ds.Tables[0].Rows[i]["Accepted"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Accepted"].ToString()) ? ds.Tables[0].Rows[i]["Accepted"].ToString() : "";
                        ses.Deleted = ds.Tables[0].Rows[i]["Deleted"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Deleted"].ToString()) ? ds.Tables[0].Rows[i]["Deleted"].ToString() : "";
                        ses.Blocked = ds.Tables[0].Rows[i]["Blocked"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Blocked"].ToString()) ? ds.Tables[0].Rows[i]["Blocked"].ToString() : "";
                        ses.Changed_by = ds.Tables[0].Rows[i]["Changed by"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Changed by"].ToString()) ? ds.Tables[0].Rows[i]["Changed by"].ToString() : "";
                        // DateIn is read from the server clock per row, so rows of one import can
                        // differ slightly.
                        ses.DateIn = DateTime.Now;
                        lock (ses)
                        {
                            fcSesList.Add(ses);
                        }
                      }
                    });

                    // Errors from all rows are shown together after the loop, so the user sees
                    // every problem in the file at once; returning here leaves the table as it
                    // was.
                    if (!String.IsNullOrEmpty(errorInfos))
                    {
                        Alert.ShowInTop(errorInfos, MessageBoxIcon.Warning);
                        return;
                    }

                    // A sheet with headers but no data rows leads to the No data! message instead.
                    if (fcSesList.Count() > 0)
                    {//Excel数据导入成功，执行相关操作
                        // The table is emptied and refilled, so an import replaces all existing
                        // records rather than merging with them. This step is reached only when
                        // every row was valid and at least one row was read. Both run in one
                        // transaction: a failed insert leaves the existing records as they were.
                        using (SqlConnection con = SqlBulkHelper.GetCon())
                        {
                            // The truncate and the bulk insert share this connection and
                            // transaction; BulkInsert is given the transaction so its rows join
                            // it.
                            con.Open();
                            using (SqlTransaction tran = con.BeginTransaction())
                            {
                                new SqlCommand("truncate table FC_SESReport", con, tran).ExecuteNonQuery();
                                // The bag is copied to a list for the insert; the count returned
                                // decides only whether the grid is rebound.
                                int count = SqlBulkHelper.BulkInsert(con, "FC_SESReport", fcSesList.ToList(), tran);
                                // Once committed, the old records are gone and the new ones are in
                                // place.
                                tran.Commit();
                                if (count > 0)
                                {
                                    this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                                    // The page-size list is put back in step with the grid before
                                    // the rebind shows the new rows.
                                    this.BindGrid();
                                }
                            }
                        }
                        // Reported once the using blocks finish without an exception.
                        ShowNotify("Import success!", MessageBoxIcon.Success);
                    }
                    else
                    {
                        // Reached when the first table had no rows, so nothing was truncated or
                        // inserted.
                        Alert.ShowInTop("No data!", MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one wrapped by Parallel.For or raised by the database,
                // is shown as its message in quotes. Disposing an uncommitted SqlTransaction rolls
                // it back, so a failure before the commit leaves the old rows in place.
                Alert.ShowInTop("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 下载按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // The template is not sent directly: a confirm box is shown, and its OK button raises
            // the custom event Confirm_OK, which PageManager1_CustomEvent handles by sending the
            // file.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", String.Empty,
                MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }
        /// <summary>
        /// 自定义事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Only Confirm_OK is acted on; Confirm_Cancel also arrives here and does nothing.
            if (e.EventArgument == "Confirm_OK")
            {
                // The template sent is SES Report.xlsx, with a space, in the upload folder; the
                // export reads a different file, SESReport.xlsx. If this file is missing, reading
                // fileInfo.Length below throws FileNotFoundException.
                string filePath = Server.MapPath("~/") + "File\\Excel\\SES Report.xlsx";
                // GetFileName strips the folder part, leaving only the name offered to the
                // browser.
                string fileName = Path.GetFileName("File\\Excel\\SES Report.xlsx");
                FileInfo fileInfo = new FileInfo(filePath);
                // 以字符流的形式下载文件给客户端
                Response.ClearContent();
                // 通知浏览器下载文件而不是打开
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                // 设置当前流的编码
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Content-Length is the file's size on disk, matching the full range TransmitFile
                // sends below.
                Response.AddHeader("Content-Length", fileInfo.Length.ToString().Trim());
                // TransmitFile sends the file from disk without first loading it into memory.
                Response.TransmitFile(filePath, 0, fileInfo.Length);//写出大文件方法
                // Response.End stops the request here, so no page markup is appended after the
                // file.
                Response.End();
            }
        }
        /// <summary>
        /// 取出excel数据验证其数据是否合法
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string TimeValidation(object time)
        {
            // Returns an empty string when the value parses as a date and a fixed message
            // otherwise; callers treat empty as valid.
            string message = string.Empty;
            try
            {
                // Text containing a dot must match dd.MM.yyyy exactly: two-digit day and month and
                // a four-digit year, so a day or month written with one digit fails.
                if (time.ToString().Contains("."))
                {
                    DateTime.ParseExact(time.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                else
                {
                    // Other values go to Convert.ToDateTime, which returns a DateTime cell as it
                    // is and parses text under the current culture.
                    Convert.ToDateTime(time);
                }
            }
            catch (Exception)
            {
                // Any parse failure gives the same message, whatever the cause.
                message = "Please enter a valid time format！";
            }

            return message;
        }

        /// <summary>
        /// 验证是否是合法数字
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsNumber(object input)
        {
            // The pattern accepts an optional minus, digits, and an optional dot followed by
            // digits: 12, -3 and 12.50 match; text with a comma or letters does not.
            Regex patrn = new Regex(@"^-?\d+$|^(-?\d+)(\.\d+)?$");
            // The input is first normalized by DecibelConversion and turned back into text, so the
            // pattern checks the decimal's own text under the current culture, not the cell as
            // typed. Text that DecibelConversion cannot parse makes this method throw instead of
            // returning false, which is why callers wrap it in try. Null becomes an empty string
            // and fails.
            string strinput = input != null ? DecibelConversion(input.ToString()).ToString() : "";
            return patrn.IsMatch(strinput.Trim());
        }
        /// <summary>
        ///  验证是否是整数
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsWholeNumber(object input)
        {
            // Matches an optional minus and one or more digits with nothing else: 42 and -7 pass;
            // 4.0, 1,000 and text with spaces fail, since the input is not trimmed. Null becomes
            // an empty string and fails.
            Regex patrn = new Regex(@"^[-]?[0-9]\d*$");
            string strinput = input != null ? input.ToString() : "";
            return patrn.IsMatch(strinput);
        }

        /// <summary>
        /// 正则判断小数点逗号分隔符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static decimal DecibelConversion(string input)
        {
            // Rewrites comma-decimal numbers before Decimal.Parse. With both a comma and a dot,
            // every dot is removed and the last comma becomes the decimal point: 1.234,56 becomes
            // 1234.56. With commas only, each comma becomes a dot: 12,5 becomes 12.5. Otherwise
            // the text is used as is.
            string value = string.Empty;
            if (input.Contains(',') && input.Contains('.'))
            {
                var strs = input.Replace(".", "").Split(',');
                if (strs.Length > 0)
                {
                    for (int i = 0; i < strs.Length; i++)
                    {
                        // With more than one comma the pieces before the last are joined with no
                        // separator: 1,234.567,8 loses its dot, splits into 1, 234567 and 8, and
                        // becomes 1234567.8.
                        value += (i < strs.Length - 1 ? strs[i] : "." + strs[i]);
                    }
                }
            }
            else if (input.Contains(','))
            {
                value = input.Replace(",", ".");
            }
            else
            {
                value = input;
            }
            // Text longer than 18 characters is cut to its first 17 before parsing, so the
            // trailing characters of a very long value are dropped.
            value = value.Length > 18 ? value.Substring(0, 17) : value;
            // Decimal.Parse reads under the current culture and throws on anything it cannot read,
            // including an empty string; callers catch that as a format error.
            return Decimal.Parse(value);
        }
        /// <summary>
        ///  根据不同格式得到时间
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime TimeValue(object value)
        {
            // Turns a cell into a DateTime at midnight: the value is parsed, written as yyyy-MM-dd
            // and parsed back, so any time of day is dropped. Dotted text is read as dd.MM.yyyy
            // and anything else through DateTime.Parse under the current culture. A null value
            // leaves the string empty and the final parse throws, so callers check for a blank
            // cell first.
            string date = string.Empty;
            if (value != null)
            {
                if (value.ToString().Contains("."))
                {
                    date = DateTime.ParseExact(value.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                }
                else
                {
                    date = DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd");
                }
            }

            return DateTime.Parse(date);
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Looks up the current user's button rights for a fixed menu identifier; an empty list
            // changes nothing.
            List<string> getbutton = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "DD0C9412-5BED-4B1B-8F20-B0770593F603");
            if (getbutton.Count() > 0)
            {
                // Only the Import right matters here, and it unhides both the upload and the
                // template download buttons; without it those buttons keep the visibility set in
                // the page markup, and no other button is touched.
                if (getbutton.Contains("Import"))
                {
                    this.btnAudit.Hidden = false;
                    this.btnDownLoad.Hidden = false;
                }
            }
        }
        #endregion

        #region 导出功能
        /// <summary>
        /// 导出按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Export works from a template: SESReport.xlsx in File\Excel is opened for reading,
            // rows are written into its SESReport sheet, and the result is saved as out.xlsx in a
            // new folder before being sent.
            string rootPath = Server.MapPath("~/");
            string filePath = rootPath + "File\\Excel\\";
            string fileName = filePath + "SESReport.xlsx";
            // The folder name uses yyyyMMddhhmmss, where hh is the 12-hour clock, so the name
            // alone does not tell morning from afternoon; the folder is created when missing.
            string newUrl = filePath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(newUrl))
            {
                Directory.CreateDirectory(newUrl);
            }
            string newFileName = newUrl + "out.xlsx";
            // The template is read through a stream opened read-only, so the template file itself
            // is not changed; the result is written to newFileName.
            XSSFWorkbook hssfworkbook = new XSSFWorkbook(new FileStream(fileName, FileMode.Open, FileAccess.Read), false);
            // GetSheet returns null when no sheet is named SESReport, and the row writes below
            // then throw.
            XSSFSheet sheet1 = (XSSFSheet)hssfworkbook.GetSheet("SESReport");
            // A 9-point font for the ID column and a yyyy/m/d style for date columns are created
            // once per export and shared by every row.
            XSSFFont fontReport = (XSSFFont)hssfworkbook.CreateFont();
            fontReport.FontName = "sans-serif";
            fontReport.FontHeightInPoints = 9;
            IDataFormat dataformat = hssfworkbook.CreateDataFormat();
            ICellStyle styleTime = hssfworkbook.CreateCellStyle();
            styleTime.DataFormat = dataformat.GetFormat("yyyy/m/d");

            // All records are loaded ordered by ID, then filtered in memory by the two search
            // boxes. The grid's column filters and sort are not applied, so the file can hold rows
            // the grid hides. Contains here is ordinal and case-sensitive, which can differ from
            // the SQL LIKE the grid uses.
            List<Model.FC_SESReport> sESReports = (from x in BLL.Funs.DB.FC_SESReport orderby x.ID select x).ToList();
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                sESReports = sESReports.Where(x => x.SES_No.Contains(this.txtSES_No.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtShort_Descrption.Text.Trim()))
            {
                sESReports = sESReports.Where(x => x.Short_Descrption.Contains(this.txtShort_Descrption.Text.Trim())).ToList();
            }
            // With no matching records the template is still saved and sent, holding only its own
            // contents.
            if (sESReports.Count > 0)
            {
                // Data starts at row index 1, below the template's first row; rows and cells the
                // template already has are reused and written over, missing ones are created.
                int rowIndex = 1;
                foreach (var item in sESReports)
                {
                    if (sheet1.GetRow(rowIndex) == null)
                    {
                        sheet1.CreateRow(rowIndex);
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(0);
                    }
                    sheet1.GetRow(rowIndex).GetCell(0).SetCellValue(item.ID.ToString());
                    // SetFont changes the style object this cell already carries; styles belong to
                    // the workbook, so other cells using the same style pick up the font too.
                    sheet1.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(fontReport);

                    if (sheet1.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(1);
                    }
                    // Columns 1 to 5 hold Accepted, Deleted, Blocked, SES_No and Short_Descrption
                    // as text; this column order is fixed in code and has to match the template's
                    // header row.
                    sheet1.GetRow(rowIndex).GetCell(1).SetCellValue(item.Accepted != null ? item.Accepted.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet1.GetRow(rowIndex).GetCell(2).SetCellValue(item.Deleted != null ? item.Deleted.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet1.GetRow(rowIndex).GetCell(3).SetCellValue(item.Blocked != null ? item.Blocked.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet1.GetRow(rowIndex).GetCell(4).SetCellValue(item.SES_No != null ? item.SES_No.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet1.GetRow(rowIndex).GetCell(5).SetCellValue(item.Short_Descrption != null ? item.Short_Descrption.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(6);
                    }
                    // Dates are written as real date values with the yyyy/m/d style; a null date
                    // leaves the template's cell as it was without clearing it.
                    if (item.Start_Date != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(6).SetCellValue(item.Start_Date.Value);
                        sheet1.GetRow(rowIndex).GetCell(6).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(7);
                    }
                    if (item.End_Date != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(7).SetCellValue(item.End_Date.Value);
                        sheet1.GetRow(rowIndex).GetCell(7).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(8);
                    }
                    sheet1.GetRow(rowIndex).GetCell(8).SetCellValue(item.Created_by != null ? item.Created_by.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(9);
                    }
                    if (item.Created_on != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(9).SetCellValue(item.Created_on.Value);
                        sheet1.GetRow(rowIndex).GetCell(9).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(10);
                    }
                    if (item.TECO_Date != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(10).SetCellValue(item.TECO_Date.Value);
                        sheet1.GetRow(rowIndex).GetCell(10).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(11);
                    }
                    sheet1.GetRow(rowIndex).GetCell(11).SetCellValue(item.Requisitioner != null ? item.Requisitioner.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(12);
                    }
                    sheet1.GetRow(rowIndex).GetCell(12).SetCellValue(item.FO != null ? item.FO.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(13) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(13);
                    }
                    // Item and the numeric columns after it are written through ToString, so they
                    // land in the sheet as text rather than numbers, with the current culture's
                    // decimal separator.
                    sheet1.GetRow(rowIndex).GetCell(13).SetCellValue(item.Item != null ? item.Item.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(14) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(14);
                    }
                    sheet1.GetRow(rowIndex).GetCell(14).SetCellValue(item.Vendor_Name != null ? item.Vendor_Name.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(15) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(15);
                    }
                    sheet1.GetRow(rowIndex).GetCell(15).SetCellValue(item.SSR_budget != null ? item.SSR_budget.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(16) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(16);
                    }
                    sheet1.GetRow(rowIndex).GetCell(16).SetCellValue(item.Currency != null ? item.Currency.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(17) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(17);
                    }
                    sheet1.GetRow(rowIndex).GetCell(17).SetCellValue(item.Contractor_quotation != null ? item.Contractor_quotation.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(18) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(18);
                    }
                    sheet1.GetRow(rowIndex).GetCell(18).SetCellValue(item.SSR_Actual_cost != null ? item.SSR_Actual_cost.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(19) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(19);
                    }
                    // Columns 19 and 20 take Reduced_by_quantity and User_field, which this page's
                    // import never sets and the grid query does not select.
                    sheet1.GetRow(rowIndex).GetCell(19).SetCellValue(item.Reduced_by_quantity != null ? item.Reduced_by_quantity.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(20) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(20);
                    }
                    sheet1.GetRow(rowIndex).GetCell(20).SetCellValue(item.User_field != null ? item.User_field.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(21) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(21);
                    }
                    // Tax_rate goes out as the stored number without a percent sign, so a rate
                    // imported from 13% is exported as 13.
                    sheet1.GetRow(rowIndex).GetCell(21).SetCellValue(item.Tax_rate != null ? item.Tax_rate.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(22) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(22);
                    }
                    sheet1.GetRow(rowIndex).GetCell(22).SetCellValue(item.Changed_by != null ? item.Changed_by.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(23) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(23);
                    }
                    sheet1.GetRow(rowIndex).GetCell(23).SetCellValue(item.Deviation != null ? item.Deviation.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(24) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(24);
                    }
                    sheet1.GetRow(rowIndex).GetCell(24).SetCellValue(item.Deviation_Percentage != null ? item.Deviation_Percentage.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(25) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(25);
                    }
                    sheet1.GetRow(rowIndex).GetCell(25).SetCellValue(item.Long_text != null ? item.Long_text.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(26) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(26);
                    }
                    sheet1.GetRow(rowIndex).GetCell(26).SetCellValue(item.Work_Order != null ? item.Work_Order.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(27) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(27);
                    }
                    sheet1.GetRow(rowIndex).GetCell(27).SetCellValue(item.Function_location != null ? item.Function_location.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(28) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(28);
                    }
                    sheet1.GetRow(rowIndex).GetCell(28).SetCellValue(item.Main_work_center != null ? item.Main_work_center.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(29) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(29);
                    }
                    // Only Work_Center is exported; the Dep and Section derived from it on import
                    // have no column here.
                    sheet1.GetRow(rowIndex).GetCell(29).SetCellValue(item.Work_Center != null ? item.Work_Center.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(30) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(30);
                    }
                    sheet1.GetRow(rowIndex).GetCell(30).SetCellValue(item.Cost_center != null ? item.Cost_center.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(31) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(31);
                    }
                    sheet1.GetRow(rowIndex).GetCell(31).SetCellValue(item.WBS != null ? item.WBS.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(32) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(32);
                    }
                    sheet1.GetRow(rowIndex).GetCell(32).SetCellValue(item.Network != null ? item.Network.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(33) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(33);
                    }
                    if (item.Claim_sheets_receive != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(33).SetCellValue(item.Claim_sheets_receive.Value);
                        sheet1.GetRow(rowIndex).GetCell(33).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(34) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(34);
                    }
                    sheet1.GetRow(rowIndex).GetCell(34).SetCellValue(item.Contractor_duration != null ? item.Contractor_duration.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(35) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(35);
                    }
                    if (item.Engineer_confirmed_o != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(35).SetCellValue(item.Engineer_confirmed_o.Value);
                        sheet1.GetRow(rowIndex).GetCell(35).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(36) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(36);
                    }
                    sheet1.GetRow(rowIndex).GetCell(36).SetCellValue(item.BoQ_confirmation_dur != null ? item.BoQ_confirmation_dur.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(37) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(37);
                    }
                    if (item.SES_Confirmed_on != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(37).SetCellValue(item.SES_Confirmed_on.Value);
                        sheet1.GetRow(rowIndex).GetCell(37).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(38) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(38);
                    }
                    sheet1.GetRow(rowIndex).GetCell(38).SetCellValue(item.Settlement_duration != null ? item.Settlement_duration.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(39) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(39);
                    }
                    if (item.Invoiced_on != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(39).SetCellValue(item.Invoiced_on.Value);
                        sheet1.GetRow(rowIndex).GetCell(39).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(40) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(40);
                    }
                    sheet1.GetRow(rowIndex).GetCell(40).SetCellValue(item.Invoice_duration != null ? item.Invoice_duration.ToString() : "");
                    if (sheet1.GetRow(rowIndex).GetCell(41) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(41);
                    }
                    if (item.Payment_made_on != null)
                    {
                        sheet1.GetRow(rowIndex).GetCell(41).SetCellValue(item.Payment_made_on.Value);
                        sheet1.GetRow(rowIndex).GetCell(41).CellStyle = styleTime;
                    }
                    if (sheet1.GetRow(rowIndex).GetCell(42) == null)
                    {
                        sheet1.GetRow(rowIndex).CreateCell(42);
                    }
                    sheet1.GetRow(rowIndex).GetCell(42).SetCellValue(item.Payment_duration != null ? item.Payment_duration.ToString() : "");
                    // rowIndex advances once per record, so the first record lands on row index 1
                    // and the n-th on row index n.
                    rowIndex++;
                }
            }

            // Asks Excel to recalculate formulas when the file is opened, so any formulas in the
            // template see the written values.
            sheet1.ForceFormulaRecalculation = true;
            //代入导出
            using (FileStream filess = File.OpenWrite(newFileName))
            {
                // The false argument tells Write not to leave the stream open; the using block
                // closes it in any case.
                hssfworkbook.Write(filess, false);//向打开的这个xls文件中写入Sheet表并保存。
            }

            // The saved copy stays in its folder on the server after the download.
            FileInfo fileToDown = new FileInfo(newFileName);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is built from the current time again, so it can differ by a second
            // from the folder name above.
            Response.AddHeader("Content-Disposition", "attachment; filename=SESReport" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileToDown.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileToDown.FullName);
            // Response.End stops the request here, so no page markup follows the file.
            Response.End();
        }

        #endregion

        /// <summary>
        /// 获得数据表方法
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <param name="tableName">表名</param>
        /// <param name="parameters">参数</param>
        /// <returns>数据表</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // Runs a text query and returns its rows in a new DataTable, named when tableName is
            // given.
            DataTable table = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (var sqlConnection = new SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    // The connection is opened per call and closed in finally even when the query
                    // throws; the exception itself still reaches the caller.
                    sqlConnection.Open();
                    SqlCommand sqlCommand = new SqlCommand(strSql, sqlConnection);
                    sqlCommand.CommandType = CommandType.Text;
                    // A null array adds nothing. A SqlParameter can belong to only one command, so
                    // the same parameter objects cannot be added to another command afterwards.
                    if (parameters != null)
                    {
                        sqlCommand.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter sda = new SqlDataAdapter(sqlCommand);
                    // Fill adds the result's columns and rows to table; the connection is already
                    // open, so Fill leaves it open and the finally block closes it.
                    sda.Fill(table);
                }
                finally
                {
                    sqlConnection.Close();
                }

            }
            return table;
        }
    }
}
