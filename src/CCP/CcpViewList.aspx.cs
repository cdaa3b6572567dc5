/*
 * Serves a page that lists CCP_List records in Grid1 and shows the CCP_SESList rows of one chosen
 * record, with column totals, in Grid2. BindGrid fills Grid1 from raw SQL, filtered either by the
 * CCP number and contract number boxes or by a single record ID. A row click, or a search by SES
 * number, passes a CCP ID to BindGrid1, which fills Grid2. Delete and the detailed export act on
 * the row selected in Grid1. The detailed export fills a template workbook; the list export builds
 * a new one from the current filters.
 */
using BLL;
using FineUIPro;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NPOI.SS.Util;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;


namespace FineUIPro.Web.CCP
{
    public partial class CcpViewList : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is bound only on the first request; on later postbacks each event handler
            // rebinds whatever it changes.
            if (!IsPostBack)
            {
                // Called without an argument, id is 0, so the CCP number and contract number boxes
                // act as filters; both are empty on first load, so every CCP is listed.
                this.BindGrid();
                // Sets the delete button's visibility from the user's button list before any click
                // can happen.
                this.GetButtonPower();
            }
        }
        #endregion

        #region 绑定Grid1
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid(int id=0)
        {
            // One row per CCP_List record. Contractor_Name joins the Chinese and English names
            // with a space, and under SQL Server's default setting it comes out NULL if either
            // part is NULL. PaymentAmount is the sum of Final_SettlementAmount over that CCP's
            // CCP_SESList rows, and is NULL when it has none. The "where 1=1" lets every filter
            // below be appended as " AND ...".
            string strSql = @"SELECT ID,CCP_No,CPT_No,Contract_No,Contractor_CN+' '+Contractor_Eng as Contractor_Name,Contract_Title,
                                     Created_Time,Pricing_Method,Created_UserName,
                                     (select SUM(Final_SettlementAmount) from CCP_SESList as s where s.CCP_Id=a.ID ) as PaymentAmount 
                                     FROM CCP_List as a where 1=1";
            // Parameters are collected in the same order the conditions are appended, then passed
            // as one array.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // With an id above 0 both text boxes are ignored and only that record is selected.
            // With id 0, each non-empty box adds an exact-match condition. The emptiness test uses
            // the untrimmed text while the value is trimmed, so a box holding only spaces still
            // adds a condition comparing against an empty string.
            if (id == 0 && !string.IsNullOrEmpty(this.txtCCP_No.Text))
            {
                strSql += " AND a.CCP_No=@CCP_No";
                listStr.Add(new SqlParameter("@CCP_No", txtCCP_No.Text.Trim()));
            }
            if (id == 0 && !string.IsNullOrEmpty(this.txtContract_No.Text))
            {
                strSql += " AND a.Contract_No=@Contract_No";
                listStr.Add(new SqlParameter("@Contract_No", txtContract_No.Text.Trim()));
            }
            // Used by btnSearch_Click to show only the CCP that owns a found SES number.
            if(id>0)
            {
                strSql += " AND a.Id=@Id";
                listStr.Add(new SqlParameter("@Id",id));
            }
            // ORDER BY must come after every WHERE condition, so it is appended last.
            strSql += "  ORDER BY a.CCP_No ASC";
            SqlParameter[] parameter = listStr.ToArray();
            // The whole filtered result is fetched in one query, not just the rows of the current
            // page.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before any paging, so the pager counts
            // every matching CCP, not only the rows on one page.
            this.Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable receives Grid1 and the full table. The PageIndex, PageSize,
            // SortField and SortDirection that the handlers below set are already stored on Grid1
            // when this runs.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 绑定Grid2
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="id">CCPID</param>
        private void BindGrid1(int ccp_Id=0)
        {
            // CPTID
            string strSql = @"SELECT ID,CCP_No,CCP_Id,CPT_No,CPT_Id,Ses_No,Ses_Id,Contract_No,Contract_Id,Project_Name,
                                     Contractor_Quotation,Incl_Tax,ThirdParty_PriceReview,Con_Days,Reduction,Reduction_Rate,
                                     Deduction_DeductionRate,DelayedDeduction,Final_SettlementAmount,Created_Time,Created_UserId,
                                     Created_UserName,Created_ChineseName  
                               FROM dbo.CCP_SESList 
                              where 1=1";
            // Unlike BindGrid, this always filters by CCP_Id. With the default 0 it selects only
            // SES rows whose CCP_Id is 0, which is how btnDelete_Click refreshes Grid2 after a
            // deletion.
            List<SqlParameter> listStr = new List<SqlParameter>();
            string strSqlCmd = strSql + " AND CCP_Id=@ccp_Id"; 
            listStr.Add(new SqlParameter("@ccp_Id", ccp_Id));
            SqlParameter[] parameterCmd = listStr.ToArray();
            // Grid2 is bound to the whole table with no paging, so RecordCount equals the rows
            // shown.
            DataTable tabCmd = SQLHelper.GetDataTableRunText(strSqlCmd, parameterCmd);
            this.Grid2.RecordCount = tabCmd.Rows.Count;
            Grid2.DataSource = tabCmd;
            Grid2.DataBind();
            // The summary row holds column totals with thousands separators and two decimals, e.g.
            // 1234.5 and 800 give "2,034.50"; an empty result gives "0.00". Field<decimal> throws
            // on DBNull, so these six columns must be non-null in every row returned.
            JObject summary = new JObject();
            summary.Add("Contractor_Quotation", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("Contractor_Quotation")).ToString("#,##0.00"));
            summary.Add("Incl_Tax", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("Incl_Tax")).ToString("#,##0.00"));
            summary.Add("Reduction", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("Reduction")).ToString("#,##0.00"));
            summary.Add("Deduction_DeductionRate", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("Deduction_DeductionRate")).ToString("#,##0.00"));
            summary.Add("DelayedDeduction", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("DelayedDeduction")).ToString("#,##0.00"));
            summary.Add("Final_SettlementAmount", tabCmd.AsEnumerable().Sum(s => s.Field<decimal>("Final_SettlementAmount")).ToString("#,##0.00"));
            // The JObject keys are query column names.
            Grid2.SummaryData = summary;
            // After binding, the value at index 9 of every Grid2 row gets "%" appended as text for
            // display. The DataTable itself is not changed.
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                this.Grid2.Rows[i].Values[9] = string.Format("{0}{1}", this.Grid2.Rows[i].Values[9], "%");
            }
        }
        #endregion

       
        #region 弹出窗口Close
        /// <summary>
        /// Closing either pop-up window rebinds Grid1 with the current search boxes. Grid2 is not
        /// refreshed here.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// Same as Window1_Close; the close arguments are not read.
        /// </summary>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region Grid分页
        /// <summary>
        /// Grid分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before rebinding, so BindGrid serves that page of the same
            // filtered query.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        #region 改变每页显示的数目
        /// <summary>
        /// 改变每页显示的数目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down value is parsed as an integer page size. PageIndex is left as it was
            // before the rebind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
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
            // Direction and field are stored on Grid1 before BindGrid rebuilds the data source.
            // The SQL itself always orders by CCP_No.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 行选择
        /// <summary>
        /// 行选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // SelectedRowID is treated as the CCP_List ID, here and in btnDelete_Click.
            // Convert.ToInt32 turns it into the CCP_Id that BindGrid1 filters on, so Grid2 shows
            // that CCP's SES rows and totals.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                this.BindGrid1(Convert.ToInt32(Grid1.SelectedRowID));
            }
            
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
            // A non-empty SES number takes priority over the other two boxes, and the CCP that
            // owns it is shown alone. With the SES box empty, the list is reloaded through the CCP
            // number and contract number filters instead.
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                // Exact match on the trimmed SES number. If several SES rows share it, the first
                // one returned decides the CCP.
                var sesModel = Funs.DB.CCP_SESList.FirstOrDefault(p => p.Ses_No == this.txtSES_No.Text.Trim());
                if (sesModel!=null)
                {
                    // The parent CCP_List record is read only to put its Buyer into the message.
                    var ccpModel = Funs.DB.CCP_List.FirstOrDefault(p => p.ID == sesModel.CCP_Id);
                    // Passing the CCP_Id makes BindGrid ignore the text filters and show just that
                    // record, while BindGrid1 loads its SES rows into Grid2.
                    this.BindGrid(sesModel.CCP_Id);
                    this.BindGrid1(sesModel.CCP_Id);
                    // "{0:d3}" pads the integer CCP number to three digits, e.g. 7 becomes "007",
                    // while 1234 stays "1234".
                    Alert.ShowInTop(string.Format("CCP：{0}，Contract No：{1}，Buyer：{2}", string.Format("{0:d3}", sesModel.CCP_No), sesModel.Contract_No, ccpModel.Buyer), MessageBoxIcon.Information);
                }
                else
                {
                    // A missing SES number still shows the message, with all three fields empty,
                    // and both grids keep what they showed before.
                    Alert.ShowInTop(string.Format("CCP：{0}，Contract No：{1}，Buyer：{2}", "", "", ""), MessageBoxIcon.Information);
                }
            }
            else
            {
                // Reapplies the CCP number and contract number filters from the first page state
                // stored on Grid1.
                this.BindGrid();
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission is checked again on the server, using the same button list and
            // identifier as GetButtonPower. Without "Delete" in the list, nothing is removed even
            // if the button is reached.
            if (!BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "C5EC3424-6F48-4383-AC12-AE5AB44C6B5E").Contains("Delete"))
            {
                Alert.ShowInParent("No permission to delete!");
                return;
            }
            // Deletion works on the single row Grid1 reports as selected.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                // Both queries are deferred and run when DeleteAllOnSubmit enumerates them. The
                // SES rows are queued before their CCP record. SubmitChanges then sends both
                // deletions in one call, which LINQ to SQL wraps in a transaction when none is
                // open. An ID that matches nothing gives two empty sets.
                var ccpLs = Funs.DB.CCP_List.Where(x => x.ID ==Convert.ToInt32(Grid1.SelectedRowID));
                var ccpSesLs= Funs.DB.CCP_SESList.Where(x => x.CCP_Id == Convert.ToInt32(Grid1.SelectedRowID));
               
                Funs.DB.CCP_SESList.DeleteAllOnSubmit(ccpSesLs);               
                Funs.DB.CCP_List.DeleteAllOnSubmit(ccpLs);
                Funs.DB.SubmitChanges();
              
                // The log entry holds only the user and fixed text, not which CCP was removed.
                Sys_LogService.AddLog(this.CurrUser.UserId, "Delete CCP");
                // BindGrid keeps the current filters. BindGrid1() with its default 0 refills Grid2
                // with CCP_Id 0 rows, so the deleted CCP's details disappear.
                this.BindGrid();
                this.BindGrid1();
                ShowNotify("Delete successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // Reached when no row is selected.
                Alert.ShowInParent("Please select at least one record!");
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // cal, cam and can drive the payment split near the end. The share cut from the
            // quotation is multiplied by cal to give a percentage, which is then compared against
            // cam and can as bounds.
            int cal = 100;
            int cam = 10;
            int can = 20;
            // Nothing is exported without a selection. Only SelectedRowIndex is used afterwards,
            // even if the array holds more than one row.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
            }
            else
            {
                int r = Grid1.SelectedRowIndex;
                // The row's first three data keys are read as the CCP ID, a CPT number and the CCP
                // number. int.Parse throws if the first or third is not an integer.
                int Id = int.Parse(Grid1.DataKeys[r][0].ToString());
                string cptNo = Grid1.DataKeys[r][1].ToString();
                int ccpNo = int.Parse(Grid1.DataKeys[r][2].ToString());
                //加载Excel
                string rootPath = Server.MapPath("~/") + "File\\Excel\\";
                // CCPReport.xlsx under File\Excel of the site root is only read. The filled copy
                // goes into a new folder named after the current time to the second.
                string tempFilePath = rootPath + @"CCPReport.xlsx";
                string inputPath = rootPath + @System.DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";
                if (!System.IO.Directory.Exists(inputPath))
                {
                    System.IO.Directory.CreateDirectory(inputPath);
                }
                // The workbook is saved here first, and this file is then streamed to the client
                // under a name set separately.
                string outputPath = inputPath + @"out.xls";
                // The template's first sheet is filled at fixed zero-based row and column
                // positions, and so is the sheet named "sheet2". Moving cells in the template
                // means changing these indices.
                XSSFWorkbook workbook = new XSSFWorkbook(new FileStream(tempFilePath, FileMode.Open, FileAccess.Read));
                XSSFSheet sheet1 = (XSSFSheet)workbook.GetSheetAt(0); //Sheet1

                // CCP表明细
                Model.CCP_List ccp = BLL.Funs.DB.CCP_List.FirstOrDefault(x => x.ID == Id);
                // ccpAllLs is every CCP of the same contract with a CCP_No at or below the
                // selected one. For example, selecting CCP 3 of a contract with CCPs 1 to 5 gives
                // 1, 2 and 3.
                var ccpAllLs = BLL.Funs.DB.CCP_List.Where(p => p.CCP_No <= ccpNo && p.Contract_Id==ccp.Contract_Id).ToList();
                // Picks the selected record back out of that list. If it is absent, the method
                // ends with no file and no message.
                var ccpModel = ccpAllLs.FirstOrDefault(p => p.ID == Id);
                if (ccpModel != null)
                {
                    
                    // sesAllLs stays a database query. The ID list becomes an IN list, and the
                    // Count, Sum and ToList calls below each run their own SQL.
                    var sesAllLs = BLL.Funs.DB.CCP_SESList.Where(p => ccpAllLs.ConvertAll(s => s.ID).Contains(p.CCP_Id));
                    // SES表明细
                    var ccpSesLs = sesAllLs.Where(p => p.CCP_Id == Id).OrderBy(p=>p.CPT_No).ToList();
                    // Export needs at least one SES row on the selected CCP; otherwise the message
                    // at the end is shown.
                    if (ccpSesLs.Count>0)
                    {                      
                        //Contractor:
                        if (sheet1.GetRow(3).GetCell(1) == null)
                            sheet1.GetRow(3).CreateCell(1);
                        // NPOI indices are zero-based, so row 3 cell 1 is B4. Each row must
                        // already exist in the template, because GetRow returns null for a row
                        // never created and only missing cells are created here. The two
                        // contractor names are separated by a line break.
                        sheet1.GetRow(3).GetCell(1).SetCellValue(ccpModel.Contractor_CN +"\n"+ ccpModel.Contractor_Eng);

                        //Contract：
                        if (sheet1.GetRow(4).GetCell(1) == null)
                            sheet1.GetRow(4).CreateCell(1);
                        // B5 to B7 receive the contract title, contract type and pricing method as
                        // plain text.
                        sheet1.GetRow(4).GetCell(1).SetCellValue(ccpModel.Contract_Title);
                        //Type of Contract：
                        if (sheet1.GetRow(5).GetCell(1) == null)
                            sheet1.GetRow(5).CreateCell(1);
                        sheet1.GetRow(5).GetCell(1).SetCellValue(ccpModel.Contract_Type);
                        //price of Contract：
                        if (sheet1.GetRow(6).GetCell(1) == null)
                            sheet1.GetRow(6).CreateCell(1);
                        sheet1.GetRow(6).GetCell(1).SetCellValue(ccpModel.Pricing_Method);
                        // Payment term
                        if (sheet1.GetRow(7).GetCell(1) == null)
                            sheet1.GetRow(7).CreateCell(1);
                        // Payment_Term "0" gives monthly (按月); any other value, null included,
                        // gives quarterly (按季). The sentence then says the contract price is paid
                        // on that basis within thirty days of receiving a correct original
                        // invoice.
                        var paymentTerm = ccpModel.Payment_Term== "0" ? "按月" : "按季";
                        var paymentTermStr = string.Format("合同价款{0}支付，业主将在收到正确的发票原件以后三十（30）日内支付。", paymentTerm);
                        sheet1.GetRow(7).GetCell(1).SetCellValue(paymentTermStr);

                        //CCP No
                        if (sheet1.GetRow(9).GetCell(2) == null)
                            sheet1.GetRow(9).CreateCell(2);
                        // C10 holds the CCP number padded to three digits.
                        sheet1.GetRow(9).GetCell(2).SetCellValue(string.Format("{0:d3}", ccpModel.CCP_No));
                        // totalInjurySafetyShutdownDeductionAmount becomes the sum of
                        // Final_SettlementAmount over the other CCPs in ccpAllLs, which are the
                        // earlier ones of the contract. For example, earlier CCPs settling 1,000
                        // and 2,500 give 3,500; the first CCP of a contract gives 0.
                        decimal totalInjurySafetyShutdownDeductionAmount = 0;
                        // The Count guard keeps the first-CCP case at 0. SQL SUM over no rows
                        // returns NULL, which the cast to decimal could not take.
                        if (sesAllLs.Count(p => p.CCP_Id != Id) > 0)
                        {
                            totalInjurySafetyShutdownDeductionAmount = (decimal)sesAllLs.Where(p => p.CCP_Id != Id).Sum(p => p.Final_SettlementAmount);
                        }
                        if (sheet1.GetRow(11).GetCell(2) == null)
                            sheet1.GetRow(11).CreateCell(2);
                        // C12 gets the earlier CCPs' total and C13 the selected CCP's own total,
                        // both written as doubles.
                        sheet1.GetRow(11).GetCell(2).SetCellValue((double)totalInjurySafetyShutdownDeductionAmount);
                        if (sheet1.GetRow(12).GetCell(2) == null)
                            sheet1.GetRow(12).CreateCell(2);
                        sheet1.GetRow(12).GetCell(2).SetCellValue((double)(ccpSesLs.Count > 0 ? ccpSesLs.Sum(p => p.Final_SettlementAmount) : 0));

                        //Vendor Code：
                        if (sheet1.GetRow(3).GetCell(7) == null)
                            sheet1.GetRow(3).CreateCell(7);
                        // Column 7 is H, so the vendor code, contract number, buyer and budget
                        // fill H4 to H7.
                        sheet1.GetRow(3).GetCell(7).SetCellValue(ccpModel.Vendor_Code);
                        //Contract No：
                        if (sheet1.GetRow(4).GetCell(7) == null)
                            sheet1.GetRow(4).CreateCell(7);
                        sheet1.GetRow(4).GetCell(7).SetCellValue(ccpModel.Contract_No);
                        //Buyer：
                        if (sheet1.GetRow(5).GetCell(7) == null)
                            sheet1.GetRow(5).CreateCell(7);
                        sheet1.GetRow(5).GetCell(7).SetCellValue(ccpModel.Buyer); 
                        //Contract Budget：
                        if (sheet1.GetRow(6).GetCell(7) == null)
                            sheet1.GetRow(6).CreateCell(7);
                        // The budget is written as a number so template formulas can use it.
                        sheet1.GetRow(6).GetCell(7).SetCellValue((double)ccpModel.Contract_Budget);
                       
                        // CPT_No holds comma-separated CPT numbers. Each one is cut to the part
                        // after its last '-', parsed as an integer and padded to three digits,
                        // e.g. "A-7,A-12" becomes "007,012". An entry whose tail is not numeric
                        // makes int.Parse throw.
                        List<string> lscptNo = ccpModel.CPT_No.Split(',').Select(p =>string.Format("{0:d3}", int.Parse(p.Split('-').LastOrDefault()))).ToList();
                      
                        //CPT NO：
                        if (sheet1.GetRow(9).GetCell(7) == null)
                            sheet1.GetRow(9).CreateCell(7);
                        // The padded numbers are rejoined with commas into H10.
                        sheet1.GetRow(9).GetCell(7).SetCellValue(string.Join(",", lscptNo.ToArray()));

                        //详细统计表
                        XSSFSheet sheet2 = (XSSFSheet)workbook.GetSheet("sheet2");
                        //正文
                        XSSFFont row1_table_font = (XSSFFont)workbook.CreateFont();
                        row1_table_font.FontHeightInPoints = 10;
                        row1_table_font.FontName = "Arial";
                        ICellStyle row1_table_style = workbook.CreateCellStyle();
                        row1_table_style.BorderBottom = BorderStyle.Thin;
                        row1_table_style.BorderLeft = BorderStyle.Thin;
                        row1_table_style.BorderRight = BorderStyle.Thin;
                        row1_table_style.BorderTop = BorderStyle.Thin;
                        row1_table_style.VerticalAlignment = VerticalAlignment.Center;
                        row1_table_style.Alignment = HorizontalAlignment.Left;
                        row1_table_style.WrapText = true;
                        row1_table_style.SetFont(row1_table_font);

                        XSSFFont row1_table_remarkfont = (XSSFFont)workbook.CreateFont();
                        row1_table_remarkfont.FontHeightInPoints = 10;
                        row1_table_remarkfont.FontName = "Arial";
                        row1_table_remarkfont.Color = IndexedColors.Red.Index;
                        ICellStyle row1_table_remarkstyle = workbook.CreateCellStyle();
                        row1_table_remarkstyle.BorderBottom = BorderStyle.Thin;
                        row1_table_remarkstyle.BorderLeft = BorderStyle.Thin;
                        row1_table_remarkstyle.BorderRight = BorderStyle.Thin;
                        row1_table_remarkstyle.BorderTop = BorderStyle.Thin;
                        row1_table_remarkstyle.VerticalAlignment = VerticalAlignment.Center;
                        row1_table_remarkstyle.Alignment = HorizontalAlignment.Left;
                        row1_table_remarkstyle.WrapText = true;
                        row1_table_remarkstyle.SetFont(row1_table_remarkfont);

                        // The sum styles are the right-aligned counterparts of the table styles.
                        // Only the working-days column (cell 11) uses them.
                        XSSFFont sum_table_font = (XSSFFont)workbook.CreateFont();
                        sum_table_font.FontHeightInPoints = 10;
                        sum_table_font.FontName = "Arial";
                        ICellStyle sum_table_style = workbook.CreateCellStyle();
                        sum_table_style.BorderBottom = BorderStyle.Thin;
                        sum_table_style.BorderLeft = BorderStyle.Thin;
                        sum_table_style.BorderRight = BorderStyle.Thin;
                        sum_table_style.BorderTop = BorderStyle.Thin;
                        sum_table_style.VerticalAlignment = VerticalAlignment.Center;
                        sum_table_style.Alignment = HorizontalAlignment.Right;
                        sum_table_style.WrapText = true;
                        sum_table_style.SetFont(row1_table_font);

                        XSSFFont sum_table_remarkfont = (XSSFFont)workbook.CreateFont();
                        sum_table_remarkfont.FontHeightInPoints = 10;
                        sum_table_remarkfont.FontName = "Arial";
                        sum_table_remarkfont.Color = IndexedColors.Red.Index;
                        ICellStyle sum_table_remarkstyle = workbook.CreateCellStyle();
                        sum_table_remarkstyle.BorderBottom = BorderStyle.Thin;
                        sum_table_remarkstyle.BorderLeft = BorderStyle.Thin;
                        sum_table_remarkstyle.BorderRight = BorderStyle.Thin;
                        sum_table_remarkstyle.BorderTop = BorderStyle.Thin;
                        sum_table_remarkstyle.VerticalAlignment = VerticalAlignment.Center;
                        sum_table_remarkstyle.Alignment = HorizontalAlignment.Right;
                        sum_table_remarkstyle.WrapText = true;
                        sum_table_remarkstyle.SetFont(row1_table_remarkfont);

                        // One data-format table serves the workbook. "#,##0.00" shows 1234.5 as
                        // 1,234.50, and "0.00%" shows 0.125 as 12.50%.
                        IDataFormat format = workbook.CreateDataFormat();

                        XSSFFont row1_money_font = (XSSFFont)workbook.CreateFont();
                        row1_money_font.FontHeightInPoints = 10;
                        row1_money_font.FontName = "Arial";                       
                        ICellStyle row1_money_style = workbook.CreateCellStyle();
                        row1_money_style.BorderBottom = BorderStyle.Thin;
                        row1_money_style.BorderLeft = BorderStyle.Thin;
                        row1_money_style.BorderRight = BorderStyle.Thin;
                        row1_money_style.BorderTop = BorderStyle.Thin;
                        row1_money_style.VerticalAlignment = VerticalAlignment.Center;
                        row1_money_style.Alignment = HorizontalAlignment.Right;
                        // The money styles pair right alignment with the two-decimal format; their
                        // red twin is used for negative amounts.
                        row1_money_style.DataFormat = format.GetFormat("#,##0.00");
                        row1_money_style.SetFont(row1_money_font);

                        XSSFFont row1_money_remarkfont = (XSSFFont)workbook.CreateFont();
                        row1_money_remarkfont.FontHeightInPoints = 10;
                        row1_money_remarkfont.FontName = "Arial";
                        row1_money_remarkfont.Color = IndexedColors.Red.Index;
                        ICellStyle row1_money_remarkstyle = workbook.CreateCellStyle();
                        row1_money_remarkstyle.BorderBottom = BorderStyle.Thin;
                        row1_money_remarkstyle.BorderLeft = BorderStyle.Thin;
                        row1_money_remarkstyle.BorderRight = BorderStyle.Thin;
                        row1_money_remarkstyle.BorderTop = BorderStyle.Thin;
                        row1_money_remarkstyle.VerticalAlignment = VerticalAlignment.Center;
                        row1_money_remarkstyle.Alignment = HorizontalAlignment.Right;
                        row1_money_remarkstyle.DataFormat = format.GetFormat("#,##0.00");
                        row1_money_remarkstyle.SetFont(row1_money_remarkfont);
                        //百分比
                        XSSFFont row1_percent2_font = (XSSFFont)workbook.CreateFont();
                        row1_percent2_font.FontHeightInPoints = 10;
                        row1_percent2_font.FontName = "Arial";

                        ICellStyle row1_percent2_style = workbook.CreateCellStyle();
                        row1_percent2_style.BorderBottom = BorderStyle.Thin;
                        row1_percent2_style.BorderLeft = BorderStyle.Thin;
                        row1_percent2_style.BorderRight = BorderStyle.Thin;
                        row1_percent2_style.BorderTop = BorderStyle.Thin;
                        row1_percent2_style.VerticalAlignment = VerticalAlignment.Center;
                        row1_percent2_style.Alignment = HorizontalAlignment.Right;
                        // The percent format multiplies by 100 on display, so values written with
                        // it must already be fractions.
                        row1_percent2_style.DataFormat = format.GetFormat("0.00%");
                        row1_percent2_style.SetFont(row1_percent2_font);

                        XSSFFont row1_percent2_remarkfont = (XSSFFont)workbook.CreateFont();
                        row1_percent2_remarkfont.FontHeightInPoints = 10;
                        row1_percent2_remarkfont.FontName = "Arial";
                        row1_percent2_remarkfont.Color = IndexedColors.Red.Index;

                        ICellStyle row1_percent2_remarkstyle = workbook.CreateCellStyle();
                        row1_percent2_remarkstyle.BorderBottom = BorderStyle.Thin;
                        row1_percent2_remarkstyle.BorderLeft = BorderStyle.Thin;
                        row1_percent2_remarkstyle.BorderRight = BorderStyle.Thin;
                        row1_percent2_remarkstyle.BorderTop = BorderStyle.Thin;
                        row1_percent2_remarkstyle.VerticalAlignment = VerticalAlignment.Center;
                        row1_percent2_remarkstyle.Alignment = HorizontalAlignment.Right;
                        row1_percent2_remarkstyle.DataFormat = format.GetFormat("0.00%");
                        row1_percent2_remarkstyle.SetFont(row1_percent2_remarkfont);

                        //CCP
                        int i = 5;
                        foreach (var item in ccpSesLs)
                        {
                            if (sheet2.GetRow(i).GetCell(0) == null)
                                sheet2.GetRow(i).CreateCell(0);
                            sheet2.GetRow(i).GetCell(0).SetCellValue(item.Contract_No);
                            // The style is set after the value on each cell, replacing whatever
                            // style the template cell had.
                            sheet2.GetRow(i).GetCell(0).CellStyle = row1_table_style;
                            if (sheet2.GetRow(i).GetCell(1) == null)
                                sheet2.GetRow(i).CreateCell(1);
                            // The CCP number is padded to three digits the same way as on sheet1.
                            sheet2.GetRow(i).GetCell(1).SetCellValue(string.Format("{0:d3}", item.CCP_No));
                            sheet2.GetRow(i).GetCell(1).CellStyle = row1_table_style;
                            if (sheet2.GetRow(i).GetCell(2) == null)
                                sheet2.GetRow(i).CreateCell(2);
                            // Only the part after the last '-' of CPT_No is shown, e.g. "A-7"
                            // shows "7", unpadded unlike sheet1.
                            sheet2.GetRow(i).GetCell(2).SetCellValue(item.CPT_No.Split('-').LastOrDefault());
                            sheet2.GetRow(i).GetCell(2).CellStyle = row1_table_style;
                            //SES NO
                            if (sheet2.GetRow(i).GetCell(3) == null)
                                sheet2.GetRow(i).CreateCell(3);
                            sheet2.GetRow(i).GetCell(3).SetCellValue(item.Ses_No);
                            sheet2.GetRow(i).GetCell(3).CellStyle = row1_table_style;
                            // Item description in SES
                            if (sheet2.GetRow(i).GetCell(4) == null)
                                sheet2.GetRow(i).CreateCell(4);
                            sheet2.GetRow(i).GetCell(4).SetCellValue(item.Project_Name);
                            sheet2.GetRow(i).GetCell(4).CellStyle = row1_table_style;
                            // 承包商报价
                            if (sheet2.GetRow(i).GetCell(5) == null)
                                sheet2.GetRow(i).CreateCell(5);
                            sheet2.GetRow(i).GetCell(5).SetCellValue((double)item.Contractor_Quotation);
                            // The red style is chosen only for a negative amount, and zero counts
                            // as non-negative. The same rule applies to each money column below.
                            sheet2.GetRow(i).GetCell(5).CellStyle = item.Contractor_Quotation >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 不计税价格
                            if (sheet2.GetRow(i).GetCell(6) == null)
                                sheet2.GetRow(i).CreateCell(6);
                            sheet2.GetRow(i).GetCell(6).SetCellValue((double)item.Incl_Tax);
                            sheet2.GetRow(i).GetCell(6).CellStyle = item.Incl_Tax >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 第三方审价确认调整金额CTE/D审价
                            if (sheet2.GetRow(i).GetCell(7) == null)
                                sheet2.GetRow(i).CreateCell(7);
                            sheet2.GetRow(i).GetCell(7).SetCellValue((double)item.ThirdParty_PriceReview);
                            sheet2.GetRow(i).GetCell(7).CellStyle = item.ThirdParty_PriceReview >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 核减报价
                            if (sheet2.GetRow(i).GetCell(8) == null)
                                sheet2.GetRow(i).CreateCell(8);
                            sheet2.GetRow(i).GetCell(8).SetCellValue((double)item.Reduction);
                            sheet2.GetRow(i).GetCell(8).CellStyle = item.Reduction >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 核减率
                            if (sheet2.GetRow(i).GetCell(9) == null)
                                sheet2.GetRow(i).CreateCell(9);
                            // Reduction_Rate is stored as a percentage number, so it is divided by
                            // 100 for the percent format: 12.5 becomes 0.125 and shows as 12.50%.
                            // .Value throws if the rate is null.
                            sheet2.GetRow(i).GetCell(9).SetCellValue((double)(item.Reduction_Rate.Value/100));
                            sheet2.GetRow(i).GetCell(9).CellStyle = item.Reduction_Rate >= 0 ? row1_percent2_style : row1_percent2_remarkstyle;

                            // 扣款率
                            if (sheet2.GetRow(i).GetCell(10) == null)
                                sheet2.GetRow(i).CreateCell(10);
                            sheet2.GetRow(i).GetCell(10).SetCellValue((double)item.Deduction_DeductionRate);
                            // Deduction_DeductionRate gets the money format, not the percent one,
                            // and the total row sums it like an amount.
                            sheet2.GetRow(i).GetCell(10).CellStyle = item.Deduction_DeductionRate >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 工期
                            if (sheet2.GetRow(i).GetCell(11) == null)
                                sheet2.GetRow(i).CreateCell(11);
                            // A missing day count is written as 0. Here red marks both missing and
                            // non-positive counts, unlike the money columns, where only negatives
                            // are red.
                            sheet2.GetRow(i).GetCell(11).SetCellValue((double)(item.Con_Days.HasValue? item.Con_Days.Value:0));
                            sheet2.GetRow(i).GetCell(11).CellStyle = ((item.Con_Days.HasValue && item.Con_Days.Value > 0) ? sum_table_style : sum_table_remarkstyle);


                            // 延迟扣款
                            if (sheet2.GetRow(i).GetCell(12) == null)
                                sheet2.GetRow(i).CreateCell(12);
                            sheet2.GetRow(i).GetCell(12).SetCellValue((double)item.DelayedDeduction);
                            sheet2.GetRow(i).GetCell(12).CellStyle = item.DelayedDeduction >= 0 ? row1_money_style : row1_money_remarkstyle;

                            // 支付金额
                            if (sheet2.GetRow(i).GetCell(13) == null)
                                sheet2.GetRow(i).CreateCell(13);
                            sheet2.GetRow(i).GetCell(13).SetCellValue((double)item.Final_SettlementAmount);
                            sheet2.GetRow(i).GetCell(13).CellStyle = item.Final_SettlementAmount >= 0 ? row1_money_style : row1_money_remarkstyle;


                            // After the loop, i points just below the last detail row.
                            i++;
                        }
                        // 合计
                        if (sheet2.GetRow(i).GetCell(0) == null)
                            sheet2.GetRow(i).CreateCell(0);
                        sheet2.GetRow(i).GetCell(0).SetCellValue("");
                        sheet2.GetRow(i).GetCell(0).CellStyle = row1_table_style;
                        if (sheet2.GetRow(i).GetCell(1) == null)
                            sheet2.GetRow(i).CreateCell(1);
                        sheet2.GetRow(i).GetCell(1).SetCellValue("");
                        sheet2.GetRow(i).GetCell(1).CellStyle = row1_table_style;
                        if (sheet2.GetRow(i).GetCell(2) == null)
                            sheet2.GetRow(i).CreateCell(2);
                        sheet2.GetRow(i).GetCell(2).SetCellValue("");
                        sheet2.GetRow(i).GetCell(2).CellStyle = row1_table_style;
                        if (sheet2.GetRow(i).GetCell(3) == null)
                            sheet2.GetRow(i).CreateCell(3);
                        sheet2.GetRow(i).GetCell(3).SetCellValue("");
                        sheet2.GetRow(i).GetCell(3).CellStyle = row1_table_style;
                        if (sheet2.GetRow(i).GetCell(4) == null)
                            sheet2.GetRow(i).CreateCell(4);
                        sheet2.GetRow(i).GetCell(4).SetCellValue("总计");
                        sheet2.GetRow(i).GetCell(4).CellStyle = row1_table_style;
                        // 承包商报价
                        if (sheet2.GetRow(i).GetCell(5) == null)
                            sheet2.GetRow(i).CreateCell(5);
                        // Each total is recomputed from ccpSesLs for both the value and the sign
                        // test. Columns 7, 9 and 11 are left blank in this row.
                        sheet2.GetRow(i).GetCell(5).SetCellValue((double)ccpSesLs.Sum(p => p.Contractor_Quotation));
                        sheet2.GetRow(i).GetCell(5).CellStyle = ccpSesLs.Sum(p => p.Contractor_Quotation) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        // 不计税价格
                        if (sheet2.GetRow(i).GetCell(6) == null)
                            sheet2.GetRow(i).CreateCell(6);
                        sheet2.GetRow(i).GetCell(6).SetCellValue((double)ccpSesLs.Sum(p => p.Incl_Tax));
                        sheet2.GetRow(i).GetCell(6).CellStyle = ccpSesLs.Sum(p => p.Incl_Tax) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        // 第三方审价确认调整金额CTE/D审价
                        if (sheet2.GetRow(i).GetCell(7) == null)
                            sheet2.GetRow(i).CreateCell(7);
                        sheet2.GetRow(i).GetCell(7).SetCellValue("");
                        sheet2.GetRow(i).GetCell(7).CellStyle = row1_table_style;
                        // 核减报价
                        if (sheet2.GetRow(i).GetCell(8) == null)
                            sheet2.GetRow(i).CreateCell(8);
                        sheet2.GetRow(i).GetCell(8).SetCellValue((double)ccpSesLs.Sum(p => p.Reduction));
                        sheet2.GetRow(i).GetCell(8).CellStyle = ccpSesLs.Sum(p => p.Reduction) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        // 核减率
                        if (sheet2.GetRow(i).GetCell(9) == null)
                            sheet2.GetRow(i).CreateCell(9);
                        sheet2.GetRow(i).GetCell(9).SetCellValue("");
                        sheet2.GetRow(i).GetCell(9).CellStyle = row1_table_style;
                        // 扣款率
                        if (sheet2.GetRow(i).GetCell(10) == null)
                            sheet2.GetRow(i).CreateCell(10);
                        sheet2.GetRow(i).GetCell(10).SetCellValue((double)ccpSesLs.Sum(p => p.Deduction_DeductionRate));
                        sheet2.GetRow(i).GetCell(10).CellStyle = ccpSesLs.Sum(p => p.Deduction_DeductionRate) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        // 工期
                        if (sheet2.GetRow(i).GetCell(11) == null)
                            sheet2.GetRow(i).CreateCell(11);
                        sheet2.GetRow(i).GetCell(11).SetCellValue("");
                        sheet2.GetRow(i).GetCell(11).CellStyle = row1_table_style;
                        // 延迟扣款
                        if (sheet2.GetRow(i).GetCell(12) == null)
                            sheet2.GetRow(i).CreateCell(12);
                        sheet2.GetRow(i).GetCell(12).SetCellValue((double)ccpSesLs.Sum(p => p.DelayedDeduction));
                        sheet2.GetRow(i).GetCell(12).CellStyle = ccpSesLs.Sum(p => p.DelayedDeduction) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        // 支付金额
                        if (sheet2.GetRow(i).GetCell(13) == null)
                            sheet2.GetRow(i).CreateCell(13);
                        sheet2.GetRow(i).GetCell(13).SetCellValue((double)ccpSesLs.Sum(p => p.Final_SettlementAmount));
                        sheet2.GetRow(i).GetCell(13).CellStyle = ccpSesLs.Sum(p => p.Final_SettlementAmount) >= 0 ? row1_money_style : row1_money_remarkstyle;
                        
                        // lSeven and mSevenCal are the percentage and amount of the first portion
                        // of the selected CCP's total Final_SettlementAmount; lEight and mEightCal
                        // are those of the second portion. Both stay 0 unless a branch sets them.
                        int lSeven = 0;
                        double mSevenCal = 0;
                        int lEight = 0;
                        double mEightCal = 0;
                        // The split is chosen from the percentage (quotation total minus final
                        // total) divided by the quotation total, times cal. A zero quotation total
                        // is tested first, so the division never runs on zero. Below cam,
                        // everything goes to the first portion: quotation 1,000 and final 950 give
                        // 5, hence 100 and 950.
                        if (ccpSesLs.Sum(p => p.Contractor_Quotation) == 0 || (ccpSesLs.Sum(p => p.Contractor_Quotation) - ccpSesLs.Sum(p => p.Final_SettlementAmount))/ ccpSesLs.Sum(p => p.Contractor_Quotation)* cal< cam)
                        {
                            lSeven = 100;
                            mSevenCal = (double)ccpSesLs.Sum(p => p.Final_SettlementAmount);
                        }
                        else if ((ccpSesLs.Sum(p => p.Contractor_Quotation) - ccpSesLs.Sum(p => p.Final_SettlementAmount)) / ccpSesLs.Sum(p => p.Contractor_Quotation) * cal >= cam
                                 && (ccpSesLs.Sum(p => p.Contractor_Quotation) - ccpSesLs.Sum(p => p.Final_SettlementAmount)) / ccpSesLs.Sum(p => p.Contractor_Quotation) * cal < can)
                        {
                            lSeven = 70;
                            mSevenCal =(double)ccpSesLs.Sum(p => p.Final_SettlementAmount) *0.7;
                            lEight = 30;
                            mEightCal = (double)ccpSesLs.Sum(p => p.Final_SettlementAmount) - mSevenCal;
                        }
                        else
                        {
                            // At can and above the split is 50/50: quotation 1,000 and final 700
                            // give 30, hence 350 and 350. A final total above the quotation gives
                            // a negative percentage and lands in the first branch instead.
                            lSeven = 50;
                            mSevenCal = (double)ccpSesLs.Sum(p => p.Final_SettlementAmount) / 2;
                            lEight = 50;
                            mEightCal = mSevenCal;
                        }
                        // 计算结果
                        if (sheet2.GetRow(1).GetCell(12) == null)
                            sheet2.GetRow(1).CreateCell(12);
                        // The results go to M2 and N2, then M3 and N3 (zero-based rows 1 and 2,
                        // columns 12 and 13). In the 100 case the second pair shows 0 and 0.
                        sheet2.GetRow(1).GetCell(12).SetCellValue(lSeven);
                        sheet2.GetRow(1).GetCell(12).CellStyle = row1_table_style;
                        if (sheet2.GetRow(1).GetCell(13) == null)
                            sheet2.GetRow(1).CreateCell(13);
                        sheet2.GetRow(1).GetCell(13).SetCellValue(mSevenCal);
                        sheet2.GetRow(1).GetCell(13).CellStyle = mSevenCal >= 0 ? row1_money_style : row1_money_remarkstyle;
                        if (sheet2.GetRow(2).GetCell(12) == null)
                            sheet2.GetRow(2).CreateCell(12);
                        sheet2.GetRow(2).GetCell(12).SetCellValue(lEight);
                        sheet2.GetRow(2).GetCell(12).CellStyle = row1_table_style;
                        if (sheet2.GetRow(2).GetCell(13) == null)
                            sheet2.GetRow(2).CreateCell(13);
                        sheet2.GetRow(2).GetCell(13).SetCellValue(mEightCal);
                        sheet2.GetRow(2).GetCell(13).CellStyle = mEightCal >= 0 ? row1_money_style : row1_money_remarkstyle;

                        // Flags both sheets so Excel recalculates the template's formulas on
                        // opening, since NPOI does not re-evaluate them when cell values change.
                        sheet1.ForceFormulaRecalculation = true;
                        sheet2.ForceFormulaRecalculation = true;
                        //写入  
                        using (System.IO.FileStream fs = System.IO.File.OpenWrite(outputPath))
                        {
                            // The file is written to disk first, so its length can fill the
                            // Content-Length header below.
                            workbook.Write(fs); //向打开的这个xls文件中写入并保存。  
                        }
                        //导出
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(outputPath);
                        Response.Clear();
                        Response.Charset = "GB2312";
                        Response.ContentEncoding = System.Text.Encoding.UTF8;
                        // The download name is the contract number, "-CCP-" and the padded CCP
                        // number, URL-encoded, e.g. contract "C100" and CCP 7 give
                        // "C100-CCP-007.xlsx".
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode(string.Format("{0}-CCP-{1}", ccpModel.Contract_No, string.Format("{0:d3}", ccpModel.CCP_No))) + ".xlsx");
                        Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                        Response.ContentType = "application/ms-excel";
                        // The file written above is sent as the body.
                        Response.WriteFile(fileInfo.FullName);
                        // Response.End stops the request here, so no page markup follows the file.
                        // In ASP.NET it does this by raising ThreadAbortException.
                        Response.End();
                        return;
                    }
                    else
                    {
                        // The message reads that the current CCP has no SES details and cannot be
                        // exported.
                        Alert.ShowInParent("当前CCP没有SES明细信息，无法导出!");
                    }
                }
            }
        }

        /// <summary>
        /// 导出CCP数据列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExportCcp_Click(object sender, EventArgs e)
        {
            // 文件名称
            string fileName = string.Format("{0}_{1}", "CCP", DateTime.Now.ToString("yyyy-MM-dd"));            

            // The workbook is built in memory with no template. fileName, which is "CCP" plus
            // today's date, serves as both the sheet name and the start of the download name.
            XSSFWorkbook book = new XSSFWorkbook();          
            MemoryStream ms = new MemoryStream();
            // The query and filters match BindGrid with id 0, but without paging, so every CCP
            // matching the current boxes is exported, not only the visible page. A search by SES
            // number is not reflected in this export.
            string strSql = @"SELECT ID,CCP_No,CPT_No,Contract_No,Contractor_CN+' '+Contractor_Eng as Contractor_Name,Contract_Title,
                                     Created_Time,Pricing_Method,Created_UserName,
                                     (select SUM(Final_SettlementAmount) from CCP_SESList as s where s.CCP_Id=a.ID ) as PaymentAmount 
                                     FROM CCP_List as a where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtCCP_No.Text))
            {
                strSql += " AND a.CCP_No=@CCP_No";
                listStr.Add(new SqlParameter("@CCP_No", txtCCP_No.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtContract_No.Text))
            {
                strSql += " AND a.Contract_No=@Contract_No";
                listStr.Add(new SqlParameter("@Contract_No", txtContract_No.Text.Trim()));
            }
            strSql += "  ORDER BY a.CCP_No ASC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            if (tb.Rows.Count == 0)
            {
                // The message reads that there is no CCP data to export. No file is sent.
                Alert.ShowInParent("当前CCP没有无数据，无法导出!");
            }
            else
            {
                #region sheel1输入数据
                XSSFSheet sheet1 = (XSSFSheet)book.CreateSheet(fileName);
                // td1 is the bold, centered header style. td2 is left-aligned text, td3
                // right-aligned text, and td5 is the money format with a red twin for negatives.
                XSSFFont td1 = (XSSFFont)book.CreateFont();
                td1.FontHeightInPoints = 10;
                td1.FontName = "Arial";
                td1.IsBold = true;
                ICellStyle td1Style = book.CreateCellStyle();
                td1Style.BorderBottom = BorderStyle.Thin;
                td1Style.BorderLeft = BorderStyle.Thin;
                td1Style.BorderRight = BorderStyle.Thin;
                td1Style.BorderTop = BorderStyle.Thin;
                td1Style.VerticalAlignment = VerticalAlignment.Center;
                td1Style.Alignment = HorizontalAlignment.Center;
                td1Style.WrapText = true;
                td1Style.SetFont(td1);

                XSSFFont td2 = (XSSFFont)book.CreateFont();
                td2.FontHeightInPoints = 10;
                td2.FontName = "Arial";
                ICellStyle td2Style = book.CreateCellStyle();
                td2Style.BorderBottom = BorderStyle.Thin;
                td2Style.BorderLeft = BorderStyle.Thin;
                td2Style.BorderRight = BorderStyle.Thin;
                td2Style.BorderTop = BorderStyle.Thin;
                td2Style.VerticalAlignment = VerticalAlignment.Center;
                td2Style.Alignment = HorizontalAlignment.Left;
                td2Style.WrapText = true;
                td2Style.SetFont(td2);

                XSSFFont td3 = (XSSFFont)book.CreateFont();
                td3.FontHeightInPoints = 10;
                td3.FontName = "Arial";
                ICellStyle td3Style = book.CreateCellStyle();
                td3Style.BorderBottom = BorderStyle.Thin;
                td3Style.BorderLeft = BorderStyle.Thin;
                td3Style.BorderRight = BorderStyle.Thin;
                td3Style.BorderTop = BorderStyle.Thin;
                td3Style.VerticalAlignment = VerticalAlignment.Center;
                td3Style.Alignment = HorizontalAlignment.Right;
                td3Style.WrapText = true;
                td3Style.SetFont(td2);
                NPOI.SS.UserModel.IDataFormat format = book.CreateDataFormat();

                XSSFFont td5 = (XSSFFont)book.CreateFont();
                td5.FontHeightInPoints = 10;
                td5.FontName = "Arial";                
                                
                ICellStyle td5Style = book.CreateCellStyle();
                td5Style.BorderBottom = BorderStyle.Thin;
                td5Style.BorderLeft = BorderStyle.Thin;
                td5Style.BorderRight = BorderStyle.Thin;
                td5Style.BorderTop = BorderStyle.Thin;
                td5Style.VerticalAlignment = VerticalAlignment.Center;
                td5Style.Alignment = HorizontalAlignment.Right;
                td5Style.DataFormat = format.GetFormat("#,##0.00");
                td5Style.SetFont(td5);

                XSSFFont td5_color = (XSSFFont)book.CreateFont();
                td5_color.FontHeightInPoints = 10;
                td5_color.FontName = "Arial";
                td5_color.Color = IndexedColors.Red.Index;

                ICellStyle td5Style_Color = book.CreateCellStyle();
                td5Style_Color.BorderBottom = BorderStyle.Thin;
                td5Style_Color.BorderLeft = BorderStyle.Thin;
                td5Style_Color.BorderRight = BorderStyle.Thin;
                td5Style_Color.BorderTop = BorderStyle.Thin;
                td5Style_Color.VerticalAlignment = VerticalAlignment.Center;
                td5Style_Color.Alignment = HorizontalAlignment.Right;
                td5Style_Color.DataFormat = format.GetFormat("#,##0.00");
                td5Style_Color.SetFont(td5_color);

                // Widths are in 1/256 of a character, so 10 * 256 is ten characters wide.
                sheet1.SetColumnWidth(0, 10 * 256);
                sheet1.SetColumnWidth(1, 20 * 256);
                sheet1.SetColumnWidth(2, 70 * 256);
                sheet1.SetColumnWidth(3, 30 * 256);
                sheet1.SetColumnWidth(4, 20 * 256);
                sheet1.SetColumnWidth(5, 30 * 256);
                sheet1.SetColumnWidth(6, 20 * 256);
                sheet1.SetColumnWidth(7, 20 * 256);
                // Header row 0 has twelve columns (0 to 11), and data rows start at r = 1.
                XSSFRow row0 = (XSSFRow)sheet1.CreateRow(0);
                row0.CreateCell(0).SetCellValue("CCP No");
                row0.GetCell(0).CellStyle = td1Style;
                row0.CreateCell(1).SetCellValue("Contract No");
                row0.GetCell(1).CellStyle = td1Style;
                row0.CreateCell(2).SetCellValue("Contractor Name");
                row0.GetCell(2).CellStyle = td1Style;
                row0.CreateCell(3).SetCellValue("Contract Title");
                row0.GetCell(3).CellStyle = td1Style;
                row0.CreateCell(4).SetCellValue("Created Time");
                row0.GetCell(4).CellStyle = td1Style;
                row0.CreateCell(5).SetCellValue("Pricing Method");
                row0.GetCell(5).CellStyle = td1Style;
                row0.CreateCell(6).SetCellValue("Buyer");
                row0.GetCell(6).CellStyle = td1Style;
                row0.CreateCell(7).SetCellValue("承包商报价");
                row0.GetCell(7).CellStyle = td1Style;
                row0.CreateCell(8).SetCellValue("CTE/D审价");
                row0.GetCell(8).CellStyle = td1Style;
                row0.CreateCell(9).SetCellValue("高核减率扣款");
                row0.GetCell(9).CellStyle = td1Style;
                row0.CreateCell(10).SetCellValue("延迟扣款");
                row0.GetCell(10).CellStyle = td1Style;
                row0.CreateCell(11).SetCellValue("付款金额");
                row0.GetCell(11).CellStyle = td1Style;
                #endregion              

                int r = 1;
                if (tb.Rows.Count > 0)
                {
                    // The IDs are collected once, and allSegLs is a deferred query filtered by
                    // them. Each loop pass then runs its own SQL through Where(...).ToList() for
                    // one CCP.
                    var allCcpLs = tb.AsEnumerable().Select(s => s.Field<int>("ID")).ToList();
                    var allSegLs= BLL.Funs.DB.CCP_SESList.Where(p => allCcpLs.ConvertAll(s => s).Contains(p.CCP_Id));
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        // An empty ID becomes 0 and the row is skipped. r advances only for rows
                        // actually written, so the sheet has no gaps.
                        int itemId = !string.IsNullOrEmpty(tb.Rows[i]["ID"].ToString()) ? int.Parse(tb.Rows[i]["ID"].ToString()) : 0;
                        if (itemId != 0)
                        {
                            List<Model.CCP_SESList> segLs = allSegLs.Where(p => p.CCP_Id == itemId).ToList();
                            XSSFRow rows = (XSSFRow)sheet1.CreateRow(r);
                            // A NULL column arrives as DBNull, whose ToString is empty, so such
                            // cells come out blank.
                            rows.CreateCell(0).SetCellValue(tb.Rows[i]["CCP_No"] != null ? tb.Rows[i]["CCP_No"].ToString() : string.Empty);
                            rows.GetCell(0).CellStyle = td2Style;
                            rows.CreateCell(1).SetCellValue(tb.Rows[i]["Contract_No"] != null ? tb.Rows[i]["Contract_No"].ToString() : string.Empty);
                            rows.GetCell(1).CellStyle = td2Style;
                            rows.CreateCell(2).SetCellValue(tb.Rows[i]["Contractor_Name"] != null ? tb.Rows[i]["Contractor_Name"].ToString() : string.Empty);
                            rows.GetCell(2).CellStyle = td2Style;
                            rows.CreateCell(3).SetCellValue(tb.Rows[i]["Contract_Title"] != null ? tb.Rows[i]["Contract_Title"].ToString() : string.Empty);
                            rows.GetCell(3).CellStyle = td2Style;
                            // Created_Time goes in as text via ToString, so its layout follows the
                            // server culture rather than an Excel date format.
                            rows.CreateCell(4).SetCellValue(tb.Rows[i]["Created_Time"] != null ? tb.Rows[i]["Created_Time"].ToString() : string.Empty);
                            rows.GetCell(4).CellStyle = td2Style;
                            rows.CreateCell(5).SetCellValue(tb.Rows[i]["Pricing_Method"] != null ? tb.Rows[i]["Pricing_Method"].ToString() : string.Empty);
                            rows.GetCell(5).CellStyle = td2Style;
                            rows.CreateCell(6).SetCellValue(tb.Rows[i]["Created_UserName"] != null ? tb.Rows[i]["Created_UserName"].ToString() : string.Empty);
                            rows.GetCell(6).CellStyle = td2Style;

                            // Cells 7 to 10 hold this CCP's sums of Contractor_Quotation,
                            // Incl_Tax, Deduction_DeductionRate and DelayedDeduction over its SES
                            // rows, each red when negative. A CCP with no SES rows gets 0 in all
                            // four.
                            rows.CreateCell(7).SetCellValue((double)segLs.Sum(p => p.Contractor_Quotation));
                            rows.GetCell(7).CellStyle = segLs.Sum(p => p.Contractor_Quotation) >= 0 ? td5Style : td5Style_Color;
                            rows.CreateCell(8).SetCellValue((double)segLs.Sum(p => p.Incl_Tax));
                            rows.GetCell(8).CellStyle = segLs.Sum(p => p.Incl_Tax) >= 0 ? td5Style : td5Style_Color;
                            rows.CreateCell(9).SetCellValue((double)segLs.Sum(p => p.Deduction_DeductionRate));
                            rows.GetCell(9).CellStyle = segLs.Sum(p => p.Deduction_DeductionRate) >= 0 ? td5Style : td5Style_Color;
                            rows.CreateCell(10).SetCellValue((double)segLs.Sum(p => p.DelayedDeduction));
                            rows.GetCell(10).CellStyle = segLs.Sum(p => p.DelayedDeduction) >= 0 ? td5Style : td5Style_Color;
                            // PaymentAmount comes from the SQL subquery and is written as text in
                            // the right-aligned style. A CCP with no SES rows yields DBNull, so
                            // this cell is empty.
                            rows.CreateCell(11).SetCellValue(tb.Rows[i]["PaymentAmount"] != null ? tb.Rows[i]["PaymentAmount"].ToString() : string.Empty);
                            rows.GetCell(11).CellStyle = td3Style;
                            r++;
                        }
                    }
                }

                // The workbook is serialized into memory, and the bytes are copied out before the
                // stream is disposed.
                book.Write(ms);
                byte[] buf = ms.ToArray();
                ms.Dispose();

                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // The name is not URL-encoded. It joins fileName with a second, 24-hour timestamp,
                // so the date appears twice.
                Response.AddHeader("Content-Disposition", "attachment; fileName=" + fileName + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
                Response.AddHeader("Content-Length", buf.Length.ToString());
                Response.ContentType = "application/ms-excel";
                // The buffer is sent as the body, then Response.End finishes the request.
                Response.BinaryWrite(buf);
                Response.End();               
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // This is the same button list and identifier that btnDelete_Click checks.
            List<string> strs = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "C5EC3424-6F48-4383-AC12-AE5AB44C6B5E");
            // With an empty list, btnDelete keeps whatever Hidden value it already had. Otherwise
            // it is shown only when "Delete" is in the list.
            if (strs.Count() > 0)
            {               
                if (strs.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                }
                else
                {
                    this.btnDelete.Hidden = true;
                }
            }
        }
        #endregion
    }
}
