/*
 * Lists the current user's CCP records in an upper grid, filtered by CCP number or contract
 * number, or narrowed to the one CCP that owns a given SES number. Clicking a row shows that CCP's
 * SES settlement lines in a lower grid with column totals. Every query is limited to CCPs whose
 * Created_UserId is the current user. Adding and editing happen in a popup window, and closing it
 * rebinds the list. The detail export fills a template workbook with the selected CCP's header
 * data, SES lines, totals and a tiered payment split. The list export builds a new workbook in
 * memory with per-CCP sums.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using BLL;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;


namespace FineUIPro.Web.CCP
{
    public partial class CcpList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. Postbacks from paging, search or export rely on
            // their own handlers to rebind, so the initial bind and the permission check are not
            // repeated.
            if (!IsPostBack)
            {               
                // An id of 0 selects list mode, where the text-box filters apply instead of a
                // single-record lookup. On first load the boxes are empty, so only the user filter
                // takes effect.
                this.BindGrid(0);
                this.GetButtonPower();
                // The client-side handler opens CcpEdit.aspx in Window1 in the browser. The
                // appended "return false;" stops the click from posting back. The server only gets
                // involved again when the window closes and Window1_Close rebinds the list.
                btnAdd.OnClientClick = Window1.GetShowReference("CcpEdit.aspx", "添加CCP") + "return false;";
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid(int id=0)
        {
            // BindGrid builds the CCP list query. The Chinese and English contractor names are
            // joined with a space. PaymentAmount is a correlated subquery that sums
            // Final_SettlementAmount over the SES lines whose CCP_Id equals this row's ID, and it
            // is NULL for a CCP with no SES lines. "where 1=1" lets every later condition be
            // appended with a leading AND.
            string strSql = @"SELECT ID,CCP_No,CPT_No,Contract_No,Contractor_CN+' '+Contractor_Eng as Contractor_Name,Contract_Title,
                                     Created_Time,Pricing_Method,Created_UserName,
                                    (select SUM(Final_SettlementAmount) from CCP_SESList as s where s.CCP_Id=a.ID ) as PaymentAmount 
                                FROM CCP_List as a where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The ownership filter is always appended, whatever the id or text filters, so the
            // list never shows CCPs created by other users. BindGrid1 applies the same rule to the
            // lower grid.
            strSql += " AND a.Created_UserId=@Created_UserId";
            listStr.Add(new SqlParameter("@Created_UserId", this.CurrUser.UserId));

            // Text filters apply only when id is 0, so a positive id from the SES search overrides
            // whatever the boxes hold. Values go in as parameters rather than being spliced into
            // the SQL. The empty test looks at the untrimmed text while the parameter is trimmed,
            // so a box holding only spaces still adds a condition comparing with an empty string.
            if (id == 0 && !string.IsNullOrEmpty(this.txtCCP_No.Text))
            {
                strSql += " AND a.CCP_No=@CCP_No";
                listStr.Add(new SqlParameter("@CCP_No", this.txtCCP_No.Text.Trim()));
            }
            if (id == 0 && !string.IsNullOrEmpty(this.txtContract_No.Text))
            {
                strSql += " AND a.Contract_No=@Contract_No";
                listStr.Add(new SqlParameter("@Contract_No", this.txtContract_No.Text.Trim()));
            }
            // A positive id narrows the list to one CCP. Combined with the user filter, another
            // user's CCP gives zero rows, and btnSearch_Click reads that result through
            // Grid1.RecordCount.
            if (id > 0)
            {
                strSql += " AND a.Id=@Id";
                listStr.Add(new SqlParameter("@Id", id));
            }
            // ORDER BY must stay last, after every WHERE condition. Appending a condition after
            // this line would produce invalid SQL.
            strSql += "  ORDER BY a.CCP_No ASC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before paging, so the pager knows the total.
            // GetPagedDataTable then receives the grid and the full table, and only its result is
            // bound.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;            
            Grid1.DataBind();
        }

        /// <summary>
        /// 绑定CCPSESData数据
        /// </summary>
        private void BindGrid1(int ccp_Id=0)
        {
            // BindGrid1 loads the SES settlement lines of one CCP into Grid2 and attaches a totals
            // row. It is called from a row click and from the SES search.
            string strSql = @"SELECT ID,CCP_No,CCP_Id,CPT_No,CPT_Id,Ses_No,Ses_Id,Contract_No,Contract_Id,Project_Name,
                                         Contractor_Quotation,Incl_Tax,ThirdParty_PriceReview,Con_Days,Reduction,Reduction_Rate,
                                         Deduction_DeductionRate,DelayedDeduction,Final_SettlementAmount,Created_Time,Created_UserId,
                                         Created_UserName,Created_ChineseName  
                                  FROM dbo.CCP_SESList where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();       
            // There are two conditions: the line's CCP_Id must equal the requested id, and that
            // CCP must have been created by the current user. Passing the id of another user's CCP
            // therefore yields an empty grid.
            strSql += " AND CCP_Id=@ccp_Id";
            listStr.Add(new SqlParameter("@ccp_Id", ccp_Id));
            strSql += " AND CCP_Id IN (SELECT c.ID FROM CCP_List as c WHERE c.Created_UserId=@Created_UserId)";
            listStr.Add(new SqlParameter("@Created_UserId", this.CurrUser.UserId));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.RecordCount = tb.Rows.Count;
            // The whole table is bound without GetPagedDataTable, so the lower grid shows every
            // line of the CCP at once.
            Grid2.DataSource = tb;
            Grid2.DataBind();
            // Totals are computed in C# from the same table, one sum per money column, and
            // formatted "#,##0.00". For example, 1234.5 and 20 total "1,254.50", and an empty
            // table gives "0.00". Field<decimal> throws InvalidCastException if any row holds
            // DBNull in these columns. The keys name the Grid2 columns the totals belong under.
            JObject summary = new JObject
            {
                {"Contractor_Quotation", tb.AsEnumerable().Sum(s=>s.Field<decimal>("Contractor_Quotation")).ToString("#,##0.00")},
                {"Incl_Tax", tb.AsEnumerable().Sum(s=>s.Field<decimal>("Incl_Tax")).ToString("#,##0.00")},
                {"Reduction", tb.AsEnumerable().Sum(s=>s.Field<decimal>("Reduction")).ToString("#,##0.00")},
                {"Deduction_DeductionRate", tb.AsEnumerable().Sum(s=>s.Field<decimal>("Deduction_DeductionRate")).ToString("#,##0.00")},
                {"DelayedDeduction", tb.AsEnumerable().Sum(s=>s.Field<decimal>("DelayedDeduction")).ToString("#,##0.00")},
                {"Final_SettlementAmount", tb.AsEnumerable().Sum(s=>s.Field<decimal>("Final_SettlementAmount")).ToString("#,##0.00")}
            };
            Grid2.SummaryData = summary;
            // This runs after DataBind because it edits the rendered row values, not the
            // DataTable. It appends "%" to the tenth value (index 9) of every row, so 12.5 shows
            // as "12.5%". Reordering Grid2's columns would move the suffix onto a different
            // column.
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                Grid2.Rows[i].Values[9] = string.Format("{0}{1}", Grid2.Rows[i].Values[9], "%");
            }
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing the add/edit popup rebinds in list mode, so a new or changed record appears
            // under the current text filters.
            this.BindGrid(0);
        }
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            // Closing Window2 rebinds the list the same way; the close event arguments are not
            // read.
            this.BindGrid(0);
        }
        #endregion

        #region 编辑CCP
        /// <summary>
        /// 编辑CCP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // With no row selected the handler alerts and returns before DataKeys is indexed.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {              
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // SelectedRowIndex yields a single row, so if several rows are selected only that one
            // is edited.
            int rowIndex = Grid1.SelectedRowIndex;

            // Window1 is opened from the server by a startup script. DataKeys[0] is sent as CcpId
            // and DataKeys[1] as contractNo. The key order comes from the grid definition, and
            // btnExport_Click reads the same positions plus [2].
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CcpEdit.aspx?CcpId={0}&contractNo={1}", Grid1.DataKeys[rowIndex][0], Grid1.DataKeys[rowIndex][1]), "编辑CCP"));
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
            // The new page index must be stored before rebinding, because BindGrid passes the grid
            // itself to GetPagedDataTable.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid(0);
        }
        /// <summary>
        /// 改变每页显示数据数量事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's values must be integer text, or Convert.ToInt32 throws. The current
            // page index is left unchanged here.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid(0);
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The SQL always orders by CCP_No. These sort settings reach the data only through the
            // grid that BindGrid passes to GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid(0);
        }
        #endregion

        #region 点击行事件
        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // SelectedRowID is empty when no row is selected. The guard avoids converting an empty
            // string; otherwise the value is parsed as the CCP id for BindGrid1.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                this.BindGrid1(Convert.ToInt32(Grid1.SelectedRowID));
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// An SES number, when given, takes precedence over the CCP and contract boxes. Without
        /// one, the search falls back to list mode with those boxes as filters.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Only non-blank SES input starts the lookup by SES, since the text is trimmed before
            // testing.
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                // If the same SES number appears under several CCPs, only the first record
                // returned is used. No ordering is specified, so which one is unspecified.
                var sesModel = Funs.DB.CCP_SESList.FirstOrDefault(p => p.Ses_No == this.txtSES_No.Text.Trim());
                if (sesModel != null)
                {
                    // This narrows Grid1 to the CCP that owns the SES line, still subject to the
                    // current-user filter.
                    this.BindGrid(sesModel.CCP_Id);
                }
                // After the bind, RecordCount tells whether that CCP belongs to the current user.
                // When sesModel is null, Grid1 is not rebound. The first test then fails, so the
                // blank message shows while the grid keeps its previous rows.
                if (sesModel != null && Grid1.RecordCount > 0)
                {
                    // The CCP record is read only to supply the Buyer shown in the message.
                    var ccpModel = Funs.DB.CCP_List.FirstOrDefault(p => p.ID == sesModel.CCP_Id);

                    this.BindGrid1(sesModel.CCP_Id);
                    // The message shows the CCP number padded to three digits (7 becomes "007"),
                    // the contract number and the buyer.
                    Alert.ShowInTop(string.Format("CCP：{0}，Contract No：{1}，Buyer：{2}", string.Format("{0:d3}", sesModel.CCP_No),
                        sesModel.Contract_No, ccpModel.Buyer), MessageBoxIcon.Warning);
                }
                else
                {
                    // The same labels with empty values mean that no SES line matched or its CCP
                    // belongs to another user.
                    Alert.ShowInTop("CCP：，Contract No：，Buyer：", MessageBoxIcon.Warning);
                }
            }
            else
            {
                // With no SES number, the grid rebinds in list mode using the CCP and contract
                // boxes.
                this.BindGrid(0);
            }
        }
        #endregion      
        #region 导出
        /// <summary>
        /// 导出明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // percentBase turns the reduction ratio into a percent. lowRate and highRate are the
            // percent bounds of the three payment tiers computed later: under 10, 10 up to but not
            // including 20, and 20 or more.
            int percentBase = 100;
            int lowRate = 10;
            int highRate = 20;
            // With no row selected the handler alerts and returns before any file work starts.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            int rowIndex = Grid1.SelectedRowIndex;

            // DataKeys positions: [0] is the CCP ID and [2] is the CCP number, both parsed as int,
            // and [1] is the contract value. int.Parse throws if either numeric key is empty.
            int Id = int.Parse(Grid1.DataKeys[rowIndex][0].ToString());
            string contractid = Grid1.DataKeys[rowIndex][1].ToString();
            int ccpNo = int.Parse(Grid1.DataKeys[rowIndex][2].ToString());

            // Server.MapPath("~/") gives the application's physical root. The template and the
            // output folders sit under File\Excel beneath it.
            string fileName = Server.MapPath("~/");
            //1.生成CCP     
            string outputDir = fileName + @"File\Excel\";
            // The template CCPReport.xlsx must already exist. It is opened read-only, and all
            // changes go into a new file, so the template itself is never modified.
            string gs = outputDir + "CCPReport.xlsx";
            // Each export gets its own folder named by a timestamp to the second, so exports in
            // different seconds do not share an output file.
            string tmpPath = outputDir + System.DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";
            if (!Directory.Exists(tmpPath))
            {
                Directory.CreateDirectory(tmpPath);
            }
            // The workbook is first saved to this path and then streamed from disk. The ".xls"
            // extension is only the local file name; the download name set later ends in ".xlsx".
            string newUrl = tmpPath + "out" + ".xls";
            using (FileStream stream = new FileStream(gs, FileMode.Open, FileAccess.Read))
            {
                // Sheet index 0 is the summary page filled from the CCP header. The sheet named
                // "sheet2" later receives the SES detail lines.
                XSSFWorkbook workbook = new XSSFWorkbook(stream, false);
                XSSFSheet sheet1 = (XSSFSheet)workbook.GetSheetAt(0);
                // The CCP is loaded for its contract id. ccpAllLs then collects every CCP of that
                // contract with CCP_No up to the selected number, including the selected CCP, to
                // work out earlier payments.
                var ccpModel = Funs.DB.CCP_List.FirstOrDefault(x => x.ID == Id);
                var ccpAllLs = Funs.DB.CCP_List.Where(p => p.CCP_No <= ccpNo && p.Contract_Id == ccpModel.Contract_Id).ToList();
                // The selected CCP is taken from that list. If it is null, nothing is exported and
                // no message is shown.
                var ccpList = ccpAllLs.FirstOrDefault(p => p.ID == Id);
                if (ccpList != null)
                {
                    // sesAll holds the SES lines of every CCP in ccpAllLs. sesList is the selected
                    // CCP's own lines, ordered by CPT_No so the detail rows follow CPT order.
                    // sesAll is never materialised, so each later Count or Sum evaluates it again.
                    var sesAll = Funs.DB.CCP_SESList.Where(p => ccpAllLs.ConvertAll(s => s.ID).Contains(p.CCP_Id));
                    var sesList = sesAll.Where(p => p.CCP_Id == Id).OrderBy(p => p.CPT_No).ToList();
                    // With no SES lines the whole fill step is skipped and the alert at the end is
                    // shown.
                    if (sesList.Count > 0)
                    {
                        //0.赋值
                        if (sheet1.GetRow(3).GetCell(1) == null)
                        {
                            // This pattern repeats for every template cell. GetCell returns null
                            // for a cell the file does not store, so the cell is created before
                            // writing. Rows are not created, so the template must already contain
                            // rows 3 to 12 (zero-based) on the first sheet, otherwise GetRow
                            // returns null and the write throws.
                            sheet1.GetRow(3).CreateCell(1);
                        }
                        // The Chinese and English contractor names share one cell on two lines.
                        // The newline shows as a line break when the cell wraps.
                        sheet1.GetRow(3).GetCell(1).SetCellValue(ccpList.Contractor_CN + "\n" + ccpList.Contractor_Eng);//承包商中文名 \n 英文名
                        if (sheet1.GetRow(4).GetCell(1) == null)
                        {
                            sheet1.GetRow(4).CreateCell(1);
                        }
                        sheet1.GetRow(4).GetCell(1).SetCellValue(ccpList.Contract_Title);//合同名称
                        if (sheet1.GetRow(5).GetCell(1) == null)
                        {
                            sheet1.GetRow(5).CreateCell(1);
                        }
                        sheet1.GetRow(5).GetCell(1).SetCellValue(ccpList.Contract_Type);//合同类型
                        if (sheet1.GetRow(6).GetCell(1) == null)
                        {
                            sheet1.GetRow(6).CreateCell(1);
                        }
                        sheet1.GetRow(6).GetCell(1).SetCellValue(ccpList.Pricing_Method);//计价方式
                        if (sheet1.GetRow(7).GetCell(1) == null)
                        {
                            sheet1.GetRow(7).CreateCell(1);
                        }
                        // Payment_Term "0" selects the monthly wording; any other value, including
                        // null, selects the quarterly wording. The chosen word is embedded in the
                        // fixed payment sentence written to the cell.
                        var pay = ccpList.Payment_Term == "0" ? "按月" : "按季";
                        var agree =
                            $"合同价款{pay}支付，业主将在收到正确的发票原件以后三十（30）日内支付。";
                        sheet1.GetRow(7).GetCell(1).SetCellValue(agree);//按月或按季度支付说明
                        if (sheet1.GetRow(9).GetCell(2) == null)
                        {
                            sheet1.GetRow(9).CreateCell(2);
                        }
                        // The CCP number is padded to three digits and written as text, so 7
                        // becomes "007".
                        sheet1.GetRow(9).GetCell(2).SetCellValue(string.Format("{0:d3}", ccpList.CCP_No));//CCP编号

                        // Previous payment starts at 0 and stays 0 when no other CCP of the
                        // contract up to this number has SES lines.
                        var SESFinal_SettlementAmount = 0.00;//上次付款金额（自动取上一个CCP付款总金额）
                        // Sums Final_SettlementAmount over the lines in sesAll that belong to
                        // other CCPs of the same contract with CCP_No not above the selected one.
                        // For example, if CCP 001 settled 1,000 and 002 settled 2,500, exporting
                        // 003 writes 3,500. The Count guard skips the Sum when there are no such
                        // lines.
                        if (sesAll.Count(p => p.CCP_Id != Id) > 0)
                        {
                            SESFinal_SettlementAmount = (double)sesAll.Where(p => p.CCP_Id != Id).Sum(p => p.Final_SettlementAmount);
                        }
                        if (sheet1.GetRow(11).GetCell(2) == null)
                        {
                            sheet1.GetRow(11).CreateCell(2);
                        }
                        // The amount is written as a number, not text, so formulas in the template
                        // can use it.
                        sheet1.GetRow(11).GetCell(2).SetCellValue(SESFinal_SettlementAmount);//上次付款金额（自动取上一个CCP付款总金额）  
                        if (sheet1.GetRow(12).GetCell(2) == null)
                        {
                            sheet1.GetRow(12).CreateCell(2);
                        }
                        // Writes the selected CCP's own settlement total. Inside this branch
                        // sesList is non-empty, so the sum is always the value used.
                        sheet1.GetRow(12).GetCell(2).SetCellValue(sesList.Count <= 0 ? 0.00 : (double)sesList.Sum(p => p.Final_SettlementAmount));//本次付款金额（本次CCP计算出的付款金额）

                        if (sheet1.GetRow(3).GetCell(7) == null)
                        {
                            sheet1.GetRow(3).CreateCell(7);
                        }
                        // Column index 7 of the summary sheet holds the second block: vendor code,
                        // contract number, buyer and contract budget.
                        sheet1.GetRow(3).GetCell(7).SetCellValue(ccpList.Vendor_Code);//承包商供应商代码
                        if (sheet1.GetRow(4).GetCell(7) == null)
                        {
                            sheet1.GetRow(4).CreateCell(7);
                        }
                        sheet1.GetRow(4).GetCell(7).SetCellValue(ccpList.Contract_No);//合同号
                        if (sheet1.GetRow(5).GetCell(7) == null)
                        {
                            sheet1.GetRow(5).CreateCell(7);
                        }
                        sheet1.GetRow(5).GetCell(7).SetCellValue(ccpList.Buyer);//采购员                  
                        if (sheet1.GetRow(6).GetCell(7) == null)
                        {
                            sheet1.GetRow(6).CreateCell(7);
                        }
                        // The budget is cast to double because NPOI's numeric SetCellValue takes a
                        // double.
                        sheet1.GetRow(6).GetCell(7).SetCellValue((double)ccpList.Contract_Budget);//合同价款（合同金额）

                        // CPT_No holds comma-separated CPT numbers. For each one, only the text
                        // after the last '-' is kept, parsed as int and padded to three digits, so
                        // "A-3,A-14" becomes "003,014". A segment without '-' is parsed whole. A
                        // tail that is not all digits makes int.Parse throw FormatException and
                        // the export stops.
                        var cptNo = string.Join(",", ccpList.CPT_No.Split(',').Select(p => string.Format("{0:d3}", int.Parse(p.Split('-').LastOrDefault()))).ToList());
                        if (sheet1.GetRow(9).GetCell(7) == null)
                        {
                            sheet1.GetRow(9).CreateCell(7);
                        }
                        sheet1.GetRow(9).GetCell(7).SetCellValue(cptNo);//CPT编号
                                                                                             //1.增加SES数据

                        var sheet2 = (XSSFSheet)workbook.GetSheet("sheet2");
                        // Eight cell styles are built in pairs: odd-numbered styles use black text
                        // and even-numbered ones red. Styles 1 and 2 are left-aligned text, 3 and
                        // 4 right-aligned plain, 5 and 6 right-aligned "#,##0.00", and 7 and 8
                        // right-aligned "0.00%". Detail cells pick one of each pair by the value's
                        // sign.
                        XSSFFont font = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font.FontHeightInPoints = 10;
                        font.FontName = "Arial"; //字体名称                       
                        ICellStyle style1 = workbook.CreateCellStyle();//创建格式
                        style1.BorderBottom = BorderStyle.Thin;//下边框
                        style1.BorderLeft = BorderStyle.Thin;//左边框
                        style1.BorderRight = BorderStyle.Thin;//右边框
                        style1.BorderTop = BorderStyle.Thin;//上边框
                        style1.VerticalAlignment = VerticalAlignment.Center;
                        style1.Alignment = HorizontalAlignment.Left;
                        style1.WrapText = true;//自动换行 
                        style1.SetFont(font);

                        XSSFFont font2 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font2.FontHeightInPoints = 10;
                        font2.FontName = "Arial"; //字体名称
                        font2.Color = IndexedColors.Red.Index;
                        ICellStyle style2 = workbook.CreateCellStyle();//创建格式
                        style2.BorderBottom = BorderStyle.Thin;//下边框
                        style2.BorderLeft = BorderStyle.Thin;//左边框
                        style2.BorderRight = BorderStyle.Thin;//右边框
                        style2.BorderTop = BorderStyle.Thin;//上边框
                        style2.VerticalAlignment = VerticalAlignment.Center;
                        style2.Alignment = HorizontalAlignment.Left;
                        style2.WrapText = true;//自动换行 
                        style2.SetFont(font2);


                        XSSFFont font3 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font3.FontHeightInPoints = 10;
                        font3.FontName = "Arial"; //字体名称
                        ICellStyle style3 = workbook.CreateCellStyle();//创建格式
                        style3.BorderBottom = BorderStyle.Thin;//下边框
                        style3.BorderLeft = BorderStyle.Thin;//左边框
                        style3.BorderRight = BorderStyle.Thin;//右边框
                        style3.BorderTop = BorderStyle.Thin;//上边框
                        style3.VerticalAlignment = VerticalAlignment.Center;
                        style3.Alignment = HorizontalAlignment.Right;
                        style3.WrapText = true;//自动换行 
                        // Style3 reuses the first black font, and style4 below reuses the red
                        // font2.
                        style3.SetFont(font);

                        XSSFFont font4 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font4.FontHeightInPoints = 10;
                        font4.FontName = "Arial"; //字体名称
                        font4.Color = IndexedColors.Red.Index;
                        ICellStyle style4 = workbook.CreateCellStyle();//创建格式
                        style4.BorderBottom = BorderStyle.Thin;//下边框
                        style4.BorderLeft = BorderStyle.Thin;//左边框
                        style4.BorderRight = BorderStyle.Thin;//右边框
                        style4.BorderTop = BorderStyle.Thin;//上边框
                        style4.VerticalAlignment = VerticalAlignment.Center;
                        style4.Alignment = HorizontalAlignment.Right;
                        style4.WrapText = true;//自动换行 
                        style4.SetFont(font2);

                        // One data format object supplies both the number format and the percent
                        // format.
                        IDataFormat format = workbook.CreateDataFormat(); //创建数据值格式化对象
                        XSSFFont font5 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font5.FontHeightInPoints = 10;
                        font5.FontName = "Arial"; //字体名称
                        ICellStyle style5 = workbook.CreateCellStyle();//创建格式
                        style5.BorderBottom = BorderStyle.Thin;//下边框
                        style5.BorderLeft = BorderStyle.Thin;//左边框
                        style5.BorderRight = BorderStyle.Thin;//右边框
                        style5.BorderTop = BorderStyle.Thin;//上边框
                        style5.VerticalAlignment = VerticalAlignment.Center;
                        style5.Alignment = HorizontalAlignment.Right;
                        // "#,##0.00" adds thousands separators and two decimals. For example,
                        // -1234.5 shows as "-1,234.50", in red when style6 is chosen.
                        style5.DataFormat = format.GetFormat("#,##0.00");
                        style5.SetFont(font5);

                        XSSFFont font6 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font6.FontHeightInPoints = 10;
                        font6.FontName = "Arial"; //字体名称
                        font6.Color = IndexedColors.Red.Index;
                        ICellStyle style6 = workbook.CreateCellStyle();//创建格式
                        style6.BorderBottom = BorderStyle.Thin;//下边框
                        style6.BorderLeft = BorderStyle.Thin;//左边框
                        style6.BorderRight = BorderStyle.Thin;//右边框
                        style6.BorderTop = BorderStyle.Thin;//上边框
                        style6.VerticalAlignment = VerticalAlignment.Center;
                        style6.Alignment = HorizontalAlignment.Right;
                        style6.DataFormat = format.GetFormat("#,##0.00");
                        style6.SetFont(font6);

                        XSSFFont font7 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font7.FontHeightInPoints = 10;
                        font7.FontName = "Arial"; //字体名称
                        ICellStyle style7 = workbook.CreateCellStyle();//创建格式
                        style7.BorderBottom = BorderStyle.Thin;//下边框
                        style7.BorderLeft = BorderStyle.Thin;//左边框
                        style7.BorderRight = BorderStyle.Thin;//右边框
                        style7.BorderTop = BorderStyle.Thin;//上边框
                        style7.VerticalAlignment = VerticalAlignment.Center;
                        style7.Alignment = HorizontalAlignment.Right;
                        // A percent format multiplies the stored value by 100 for display, so
                        // cells using style7 or style8 must hold fractions.
                        style7.DataFormat = format.GetFormat("0.00%");
                        style7.SetFont(font7);

                        XSSFFont font8 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
                        font8.FontHeightInPoints = 10;
                        font8.FontName = "Arial"; //字体名称
                        font8.Color = IndexedColors.Red.Index;
                        ICellStyle style8 = workbook.CreateCellStyle();//创建格式
                        style8.BorderBottom = BorderStyle.Thin;//下边框
                        style8.BorderLeft = BorderStyle.Thin;//左边框
                        style8.BorderRight = BorderStyle.Thin;//右边框
                        style8.BorderTop = BorderStyle.Thin;//上边框
                        style8.VerticalAlignment = VerticalAlignment.Center;
                        style8.Alignment = HorizontalAlignment.Right;
                        style8.DataFormat = format.GetFormat("0.00%");
                        style8.SetFont(font8);
                        // 从第行开始读可以留出表头
                        int rowIndex1 = 5;
                        // Detail rows start at row index 5 (the sixth row) of sheet2, one per SES
                        // line in CPT order. Only cells are created, so the template must already
                        // contain rows from index 5 through the totals row.
                        foreach (var sesModel in sesList)
                        {
                            if (sheet2.GetRow(rowIndex1).GetCell(0) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(0);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(0).SetCellValue(sesModel.Contract_No);
                            sheet2.GetRow(rowIndex1).GetCell(0).CellStyle = style1;

                            if (sheet2.GetRow(rowIndex1).GetCell(1) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(1);
                            }
                            // The CCP number is written as three-digit text, the same padding used
                            // on the summary sheet.
                            sheet2.GetRow(rowIndex1).GetCell(1).SetCellValue(string.Format("{0:d3}", sesModel.CCP_No));
                            sheet2.GetRow(rowIndex1).GetCell(1).CellStyle = style1;

                            if (sheet2.GetRow(rowIndex1).GetCell(2) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(2);
                            }
                            // Only the part after the last '-' of CPT_No is shown; a value with no
                            // '-' is shown whole.
                            sheet2.GetRow(rowIndex1).GetCell(2).SetCellValue(sesModel.CPT_No.Split('-').LastOrDefault());
                            sheet2.GetRow(rowIndex1).GetCell(2).CellStyle = style1;

                            if (sheet2.GetRow(rowIndex1).GetCell(3) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(3);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(3).SetCellValue(sesModel.Ses_No);
                            sheet2.GetRow(rowIndex1).GetCell(3).CellStyle = style1;

                            if (sheet2.GetRow(rowIndex1).GetCell(4) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(4);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(4).SetCellValue(sesModel.Project_Name);
                            sheet2.GetRow(rowIndex1).GetCell(4).CellStyle = style1;

                            if (sheet2.GetRow(rowIndex1).GetCell(5) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(5);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(5).SetCellValue((double)sesModel.Contractor_Quotation);
                            // Zero and positive amounts get the black style5 and negative amounts
                            // the red style6. Every money column below follows the same rule.
                            sheet2.GetRow(rowIndex1).GetCell(5).CellStyle = sesModel.Contractor_Quotation >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(6) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(6);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(6).SetCellValue((double)sesModel.Incl_Tax);
                            sheet2.GetRow(rowIndex1).GetCell(6).CellStyle = sesModel.Incl_Tax >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(7) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(7);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(7).SetCellValue((double)sesModel.ThirdParty_PriceReview);
                            sheet2.GetRow(rowIndex1).GetCell(7).CellStyle = sesModel.ThirdParty_PriceReview >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(8) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(8);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(8).SetCellValue((double)sesModel.Reduction);
                            sheet2.GetRow(rowIndex1).GetCell(8).CellStyle = sesModel.Reduction >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(9) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(9);
                            }
                            // Reduction_Rate is stored as a percent number and divided by 100
                            // because the percent style multiplies by 100 for display. For
                            // example, 12.5 is stored as 0.125 and shows as "12.50%".
                            sheet2.GetRow(rowIndex1).GetCell(9).SetCellValue((double)sesModel.Reduction_Rate / 100);
                            sheet2.GetRow(rowIndex1).GetCell(9).CellStyle = sesModel.Reduction_Rate >= 0 ? style7 : style8;

                            if (sheet2.GetRow(rowIndex1).GetCell(10) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(10);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(10).SetCellValue((double)sesModel.Deduction_DeductionRate);
                            sheet2.GetRow(rowIndex1).GetCell(10).CellStyle = sesModel.Deduction_DeductionRate >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(11) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(11);
                            }
                            // A null Con_Days is written as 0. The style test uses > 0 rather than
                            // >= 0, so zero and null days get the red style4 and only positive
                            // days get the black style3.
                            sheet2.GetRow(rowIndex1).GetCell(11).SetCellValue((double)(sesModel.Con_Days ?? 0));
                            sheet2.GetRow(rowIndex1).GetCell(11).CellStyle = (double)(sesModel.Con_Days ?? 0) > 0 ? style3 : style4;

                            if (sheet2.GetRow(rowIndex1).GetCell(12) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(12);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(12).SetCellValue((double)sesModel.DelayedDeduction);
                            sheet2.GetRow(rowIndex1).GetCell(12).CellStyle = sesModel.DelayedDeduction >= 0 ? style5 : style6;

                            if (sheet2.GetRow(rowIndex1).GetCell(13) == null)
                            {
                                sheet2.GetRow(rowIndex1).CreateCell(13);
                            }
                            sheet2.GetRow(rowIndex1).GetCell(13).SetCellValue((double)sesModel.Final_SettlementAmount);
                            sheet2.GetRow(rowIndex1).GetCell(13).CellStyle = sesModel.Final_SettlementAmount >= 0 ? style5 : style6;

                            // Moves to the next row. After the loop the index points one past the
                            // last detail row, where the totals row is written.
                            rowIndex1++;
                        }

                        // The totals row follows the last detail row directly. Text columns are
                        // cleared but keep the bordered style1, and column 4 carries the total
                        // label.
                        if (sheet2.GetRow(rowIndex1).GetCell(0) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(0);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(0).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(0).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(1) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(1);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(1).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(1).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(2) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(2);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(2).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(2).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(3) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(3);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(3).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(3).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(4) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(4);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(4).SetCellValue("总计");
                        sheet2.GetRow(rowIndex1).GetCell(4).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(5) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(5);
                        }
                        // Each total is a sum over sesList and is also used to choose the black or
                        // red style. Columns 7, 9 and 11 are left blank in the totals row.
                        sheet2.GetRow(rowIndex1).GetCell(5).SetCellValue((double)sesList.Sum(p => p.Contractor_Quotation));
                        sheet2.GetRow(rowIndex1).GetCell(5).CellStyle = sesList.Sum(p => p.Contractor_Quotation) >= 0 ? style5 : style6;

                        if (sheet2.GetRow(rowIndex1).GetCell(6) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(6);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(6).SetCellValue((double)sesList.Sum(p => p.Incl_Tax));
                        sheet2.GetRow(rowIndex1).GetCell(6).CellStyle = sesList.Sum(p => p.Incl_Tax) >= 0 ? style5 : style6;

                        if (sheet2.GetRow(rowIndex1).GetCell(7) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(7);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(7).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(7).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(8) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(8);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(8).SetCellValue((double)sesList.Sum(p => p.Reduction));
                        sheet2.GetRow(rowIndex1).GetCell(8).CellStyle = sesList.Sum(p => p.Reduction) >= 0 ? style5 : style6;

                        if (sheet2.GetRow(rowIndex1).GetCell(9) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(9);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(9).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(9).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(10) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(10);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(10).SetCellValue((double)sesList.Sum(p => p.Deduction_DeductionRate));
                        sheet2.GetRow(rowIndex1).GetCell(10).CellStyle = sesList.Sum(p => p.Deduction_DeductionRate) >= 0 ? style5 : style6;

                        if (sheet2.GetRow(rowIndex1).GetCell(11) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(11);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(11).SetCellValue("");
                        sheet2.GetRow(rowIndex1).GetCell(11).CellStyle = style1;

                        if (sheet2.GetRow(rowIndex1).GetCell(12) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(12);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(12).SetCellValue((double)sesList.Sum(p => p.DelayedDeduction));
                        sheet2.GetRow(rowIndex1).GetCell(12).CellStyle = sesList.Sum(p => p.DelayedDeduction) >= 0 ? style5 : style6;

                        if (sheet2.GetRow(rowIndex1).GetCell(13) == null)
                        {
                            sheet2.GetRow(rowIndex1).CreateCell(13);
                        }
                        sheet2.GetRow(rowIndex1).GetCell(13).SetCellValue((double)sesList.Sum(p => p.Final_SettlementAmount));
                        sheet2.GetRow(rowIndex1).GetCell(13).CellStyle = sesList.Sum(p => p.Final_SettlementAmount) >= 0 ? style5 : style6;

                        //计算项5-9公式
                        int ccpReduction = 0;
                        // The tier results: ccpReduction is the percent paid in the first part and
                        // payment3 its amount; ccpReduction1 and payment1 are the second part,
                        // which stays 0 in the single-payment tier.
                        var payment3 = 0.00;
                        int ccpReduction1 = 0;
                        double payment1 = 0.00;
                        // finalP is the quotation total minus the settlement total, the amount cut
                        // from the contractor's quote.
                        var finalP = sesList.Sum(p => p.Contractor_Quotation) - sesList.Sum(p => p.Final_SettlementAmount);
                        // Divides by the quotation total. Settlement lines are guaranteed
                        // non-empty here, and a zero quotation total gives a ratio of 0.
                        var calP = sesList.Sum(p => p.Contractor_Quotation) == 0 ? 0m : finalP / sesList.Sum(p => p.Contractor_Quotation);
                        // The ratio is turned into a percent and compared with the integer bounds.
                        // For example, a quotation of 1,000 settled at 850 gives finalP 150, calP
                        // 0.15 and calP1 15.
                        var calP1 = calP * percentBase;                          
                        // Below 10 percent, the full settlement is paid in one part and the second
                        // part stays 0. A negative ratio falls here as well: a quotation of 1,000
                        // settled at 1,100 gives -10.
                        if (calP1 < lowRate)
                        {
                            ccpReduction = 100;
                            payment3 = (double)sesList.Sum(p => p.Final_SettlementAmount);
                        }
                        else
                        {
                            // From 10 up to but not including 20 percent, the split is 70/30. In
                            // the 850 example, payment3 is 595 and payment1 is the remainder 255,
                            // so the two parts add exactly to the total.
                            if (calP1 >= lowRate && calP1 < highRate)
                            {
                                ccpReduction = 70;
                                payment3 = (double)sesList.Sum(p => p.Final_SettlementAmount) * 0.7;
                                ccpReduction1 = 30;
                                payment1 = (double)sesList.Sum(p => p.Final_SettlementAmount) - payment3;
                            }
                            else
                            {
                                // At 20 percent or more, the settlement is split in halves and
                                // payment1 copies payment3. A settlement total of 0 with a
                                // positive quotation gives 100 percent and lands here.
                                ccpReduction = 50;
                                payment3 = (double)sesList.Sum(p => p.Final_SettlementAmount) / 2;
                                ccpReduction1 = 50;
                                payment1 = payment3;
                            }
                        }
                        // The tier results go to sheet2 rows 1 and 2 (zero-based): column 12 holds
                        // the percent and column 13 the amount. Both rows must exist in the
                        // template.
                        if (sheet2.GetRow(1).GetCell(12) == null)
                        {
                            sheet2.GetRow(1).CreateCell(12);
                        }
                        sheet2.GetRow(1).GetCell(12).SetCellValue(ccpReduction);
                        sheet2.GetRow(1).GetCell(12).CellStyle = style1;

                        if (sheet2.GetRow(1).GetCell(13) == null)
                        {
                            sheet2.GetRow(1).CreateCell(13);
                        }
                        sheet2.GetRow(1).GetCell(13).SetCellValue(payment3);
                        sheet2.GetRow(1).GetCell(13).CellStyle = payment3 >= 0 ? style5 : style6;

                        if (sheet2.GetRow(2).GetCell(12) == null)
                        {
                            sheet2.GetRow(2).CreateCell(12);
                        }
                        sheet2.GetRow(2).GetCell(12).SetCellValue(ccpReduction1);
                        sheet2.GetRow(2).GetCell(12).CellStyle = style1;

                        if (sheet2.GetRow(2).GetCell(13) == null)
                        {
                            sheet2.GetRow(2).CreateCell(13);
                        }
                        sheet2.GetRow(2).GetCell(13).SetCellValue(payment1);
                        sheet2.GetRow(2).GetCell(13).CellStyle = payment1 >= 0 ? style5 : style6;

                        // Forcing recalculation makes Excel re-evaluate the template's formulas on
                        // open, so formulas reading the filled cells show new results instead of
                        // values cached in the template.
                        sheet1.ForceFormulaRecalculation = true;//强制重新计算
                        sheet2.ForceFormulaRecalculation = true;
                        //写文件
                        using (FileStream fs = File.OpenWrite(newUrl))
                        {
                            // The write happens inside the using block, so the stream is closed
                            // before FileInfo reads the file's length.
                            workbook.Write(fs);
                        }
                        // Content-Length is taken from the saved file on disk, which is why the
                        // file was closed first.
                        var fi = new FileInfo(newUrl);
                        Response.Clear();
                        Response.Charset = "GB2312";
                        Response.ContentEncoding = System.Text.Encoding.UTF8;
                        // The download name is "<Contract_No>-CCP-<three-digit CCP_No>.xlsx". The
                        // name part is URL-encoded so non-ASCII characters survive in the header,
                        // and the extension is appended outside the encoding.
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode(string.Format("{0}-CCP-{1}", ccpList.Contract_No, string.Format("{0:d3}", ccpList.CCP_No))) + ".xlsx");
                        Response.AddHeader("Content-Length", fi.Length.ToString());
                        Response.ContentType = "application/ms-excel";
                        // WriteFile sends the saved file, and End stops the page so no page markup
                        // follows the file bytes.
                        Response.WriteFile(fi.FullName);
                        Response.End();
                        return;
                    }
                    // This is reached when the selected CCP has no SES lines. The response has not
                    // been touched, so the page stays and shows the alert.
                    Alert.ShowInParent("当前CCP没有SES明细信息，无法导出!");
                }
            }
        }


        /// <summary>
        /// 导出CCP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExportCcp_Click(object sender, EventArgs e)
        {
            // The name is "CCP_" plus the date as yyyy-MM-dd. The same string becomes the sheet
            // name and the start of the download name.
            string fileName = string.Format("{0}_{1}", "CCP", DateTime.Now.ToString("yyyy-MM-dd"));

            var workbook = new XSSFWorkbook();
            // The workbook is built and written in memory, so unlike the detail export no folder
            // or temporary file is created.
            MemoryStream ms = new MemoryStream();
            // Same query and filters as BindGrid in list mode, without the SES or single-id
            // branches. Every matching row is exported, not just the page shown in the grid.
            string strSql = @"SELECT ID,CCP_No,CPT_No,Contract_No,Contractor_CN+' '+Contractor_Eng as Contractor_Name,Contract_Title,Created_Time,Pricing_Method,Created_UserName,(select SUM(Final_SettlementAmount) from CCP_SESList as s where s.CCP_Id=a.ID ) as PaymentAmount FROM CCP_List as a where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            strSql += " AND a.Created_UserId=@Created_UserId";
            listStr.Add(new SqlParameter("@Created_UserId", this.CurrUser.UserId));

            if (!string.IsNullOrEmpty(this.txtCCP_No.Text))
            {
                strSql += " AND a.CCP_No=@CCP_No";
                listStr.Add(new SqlParameter("@CCP_No", this.txtCCP_No.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtContract_No.Text))
            {
                strSql += " AND a.Contract_No=@Contract_No";
                listStr.Add(new SqlParameter("@Contract_No", this.txtContract_No.Text.Trim()));
            }
            strSql += "  ORDER BY a.CCP_No ASC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // An empty result alerts and returns before the response is touched, so no empty file
            // is sent.
            if (tb.Rows.Count == 0)
            {
                Alert.ShowInParent("当前CCP没有无数据，无法导出!");
                return;
            }
            var sheet = (XSSFSheet)workbook.CreateSheet(fileName);
            //表头列宽
            sheet.SetColumnWidth(0, 10 * 256);
            // Widths are in 1/256 of a character, so 20 * 256 is about 20 characters. Columns 8 to
            // 11 keep the default width.
            sheet.SetColumnWidth(1, 20 * 256);
            sheet.SetColumnWidth(2, 70 * 256);
            sheet.SetColumnWidth(3, 30 * 256);
            sheet.SetColumnWidth(4, 20 * 256);
            sheet.SetColumnWidth(5, 30 * 256);
            sheet.SetColumnWidth(6, 20 * 256);
            sheet.SetColumnWidth(7, 20 * 256);     

            //表头样式  
            var cellTitleStyle = workbook.CreateCellStyle();
            // The header style is centred, wrapped, bordered and uses a bold 10-point Arial font.
            cellTitleStyle.BorderBottom = BorderStyle.Thin;//下边框
            cellTitleStyle.BorderLeft = BorderStyle.Thin;//左边框
            cellTitleStyle.BorderRight = BorderStyle.Thin;//右边框
            cellTitleStyle.BorderTop = BorderStyle.Thin;//上边框
            cellTitleStyle.VerticalAlignment = VerticalAlignment.Center;
            cellTitleStyle.Alignment = HorizontalAlignment.Center;
            cellTitleStyle.WrapText = true;//自动换行 

            XSSFFont font = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
            font.FontHeightInPoints = 10;
            font.FontName = "Arial"; //字体名称
            font.IsBold = true;
            cellTitleStyle.SetFont(font);
          
            //表格样式  
            var cellBodyStyle = workbook.CreateCellStyle();
            // Body text is left-aligned. cellBody2Style below is its right-aligned twin, used for
            // the payment column written as text.
            cellBodyStyle.BorderBottom = BorderStyle.Thin;//下边框
            cellBodyStyle.BorderLeft = BorderStyle.Thin;//左边框
            cellBodyStyle.BorderRight = BorderStyle.Thin;//右边框
            cellBodyStyle.BorderTop = BorderStyle.Thin;//上边框
            cellBodyStyle.VerticalAlignment = VerticalAlignment.Center;
            cellBodyStyle.Alignment = HorizontalAlignment.Left;
            cellBodyStyle.WrapText = true;//自动换行 
            XSSFFont font1 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
            font1.FontHeightInPoints = 10;
            font1.FontName = "Arial"; //字体名称
            cellBodyStyle.SetFont(font1);

            var cellBody2Style = workbook.CreateCellStyle();
            cellBody2Style.BorderBottom = BorderStyle.Thin;//下边框
            cellBody2Style.BorderLeft = BorderStyle.Thin;//左边框
            cellBody2Style.BorderRight = BorderStyle.Thin;//右边框
            cellBody2Style.BorderTop = BorderStyle.Thin;//上边框
            cellBody2Style.VerticalAlignment = VerticalAlignment.Center;
            cellBody2Style.Alignment = HorizontalAlignment.Right;
            cellBody2Style.WrapText = true;//自动换行 
            cellBody2Style.SetFont(font1);
            // fontRS is black "#,##0.00" for non-negative sums, and fontRAS is the same format in
            // red for negative sums.
            IDataFormat format = workbook.CreateDataFormat(); //创建数据值格式化对象
            XSSFFont font3 = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
            font3.FontHeightInPoints = 10;
            font3.FontName = "Arial"; //字体名称
            ICellStyle fontRS = workbook.CreateCellStyle();
            fontRS.BorderBottom = BorderStyle.Thin;
            fontRS.BorderLeft = BorderStyle.Thin;
            fontRS.BorderRight = BorderStyle.Thin;
            fontRS.BorderTop = BorderStyle.Thin;
            fontRS.VerticalAlignment = VerticalAlignment.Center;
            fontRS.Alignment = HorizontalAlignment.Right;
            fontRS.DataFormat = format.GetFormat("#,##0.00");
            fontRS.SetFont(font3);
            XSSFFont fontR = (XSSFFont)workbook.CreateFont(); //创建一个新的字体
            fontR.FontHeightInPoints = 10;
            fontR.FontName = "Arial"; //字体名称
            fontR.Color = IndexedColors.Red.Index;

            ICellStyle fontRAS = workbook.CreateCellStyle();
            fontRAS.BorderBottom = BorderStyle.Thin;
            fontRAS.BorderLeft = BorderStyle.Thin;
            fontRAS.BorderRight = BorderStyle.Thin;
            fontRAS.BorderTop = BorderStyle.Thin;
            fontRAS.VerticalAlignment = VerticalAlignment.Center;
            fontRAS.Alignment = HorizontalAlignment.Right;
            fontRAS.DataFormat = format.GetFormat("#,##0.00");
            fontRAS.SetFont(fontR);
                     
            // 从第行开始读可以留出表头
            int rowIndex = 1;
            // 填充列
            var rowHeader = (XSSFRow)sheet.CreateRow(0);
            // Header row 0 has twelve columns, and data rows start at index 1.
            rowHeader.CreateCell(0, CellType.String).SetCellValue("CCP No");
            rowHeader.GetCell(0).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(1, CellType.String).SetCellValue("Contract No");
            rowHeader.GetCell(1).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(2, CellType.String).SetCellValue("Contractor Name");
            rowHeader.GetCell(2).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(3, CellType.String).SetCellValue("Contract Title");
            rowHeader.GetCell(3).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(4, CellType.String).SetCellValue("Created Time");
            rowHeader.GetCell(4).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(5, CellType.String).SetCellValue("Pricing Method");
            rowHeader.GetCell(5).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(6, CellType.String).SetCellValue("Buyer");
            rowHeader.GetCell(6).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(7, CellType.String).SetCellValue("承包商报价");
            rowHeader.GetCell(7).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(8, CellType.String).SetCellValue("CTE/D审价");
            rowHeader.GetCell(8).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(9, CellType.String).SetCellValue("高核减率扣款");
            rowHeader.GetCell(9).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(10, CellType.String).SetCellValue("延迟扣款");
            rowHeader.GetCell(10).CellStyle = cellTitleStyle;
            rowHeader.CreateCell(11, CellType.String).SetCellValue("付款金额");
            rowHeader.GetCell(11).CellStyle = cellTitleStyle;
         
            // 填充数据
            if (tb.Rows.Count > 0)
            {
                // All CCP IDs in the result feed a single SES query. sesAll is not materialised,
                // so each per-row Where(...).ToList() below evaluates it again for that CCP.
                var ccpAllLs =
                   tb.AsEnumerable().Select(s => s.Field<int>("ID")).ToList();

                var sesAll = Funs.DB.CCP_SESList.Where(p => ccpAllLs.ConvertAll(s => s).Contains(p.CCP_Id));
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // The ID is parsed from its string form. An empty value gives 0 and the row is
                    // skipped. rowIndex advances only for written rows, so the sheet has no gaps.
                    var itemId = !string.IsNullOrEmpty(tb.Rows[i]["ID"].ToString())
                        ? int.Parse(tb.Rows[i]["ID"].ToString())
                        : 0;
                    if (itemId != 0)
                    {
                        var sesList = sesAll.Where(p => p.CCP_Id == itemId).ToList();
                        var rowHeader1 = (XSSFRow)sheet.CreateRow(rowIndex);
                        // The DataRow indexer returns DBNull rather than null for missing values,
                        // so the null check passes and DBNull's ToString writes an empty cell.
                        rowHeader1.CreateCell(0, CellType.String).SetCellValue(tb.Rows[i]["CCP_No"] != null ? tb.Rows[i]["CCP_No"].ToString() : String.Empty);
                        rowHeader1.GetCell(0).CellStyle = cellBodyStyle;
                        rowHeader1.CreateCell(1, CellType.String).SetCellValue(tb.Rows[i]["Contract_No"] != null ? tb.Rows[i]["Contract_No"].ToString() : String.Empty);
                        rowHeader1.GetCell(1).CellStyle = cellBodyStyle;
                        rowHeader1.CreateCell(2, CellType.String).SetCellValue(tb.Rows[i]["Contractor_Name"] != null ? tb.Rows[i]["Contractor_Name"].ToString() : String.Empty);
                        rowHeader1.GetCell(2).CellStyle = cellBodyStyle;
                        rowHeader1.CreateCell(3, CellType.String).SetCellValue(tb.Rows[i]["Contract_Title"] != null ? tb.Rows[i]["Contract_Title"].ToString() : String.Empty);
                        rowHeader1.GetCell(3).CellStyle = cellBodyStyle;
                        // Created_Time is written as text using ToString in the server culture's
                        // format, not as an Excel date.
                        rowHeader1.CreateCell(4, CellType.String).SetCellValue(tb.Rows[i]["Created_Time"] != null ? tb.Rows[i]["Created_Time"].ToString() : String.Empty);
                        rowHeader1.GetCell(4).CellStyle = cellBodyStyle;
                        rowHeader1.CreateCell(5, CellType.String).SetCellValue(tb.Rows[i]["Pricing_Method"] != null ? tb.Rows[i]["Pricing_Method"].ToString() : String.Empty);
                        rowHeader1.GetCell(5).CellStyle = cellBodyStyle;
                        rowHeader1.CreateCell(6, CellType.String).SetCellValue(tb.Rows[i]["Created_UserName"] != null ? tb.Rows[i]["Created_UserName"].ToString() : String.Empty);
                        rowHeader1.GetCell(6).CellStyle = cellBodyStyle;

                        //承包商报价
                        rowHeader1.CreateCell(7).SetCellValue((double)sesList.Sum(p => p.Contractor_Quotation));
                        // These sums come from the per-CCP materialised list. Negative totals get
                        // the red style, the same rule as the detail export.
                        rowHeader1.GetCell(7).CellStyle = sesList.Sum(p => p.Contractor_Quotation) >= 0 ? fontRS : fontRAS;
                        //CTE/D审价
                        rowHeader1.CreateCell(8).SetCellValue((double)sesList.Sum(p => p.Incl_Tax));
                        rowHeader1.GetCell(8).CellStyle = sesList.Sum(p => p.Incl_Tax) >= 0 ? fontRS : fontRAS;                       
                        //高核减率扣款
                        rowHeader1.CreateCell(9).SetCellValue((double)sesList.Sum(p => p.Deduction_DeductionRate));
                        rowHeader1.GetCell(9).CellStyle = sesList.Sum(p => p.Deduction_DeductionRate) >= 0 ? fontRS : fontRAS;                       
                        //延迟扣款
                        rowHeader1.CreateCell(10).SetCellValue((double)sesList.Sum(p => p.DelayedDeduction));
                        rowHeader1.GetCell(10).CellStyle = sesList.Sum(p => p.DelayedDeduction) >= 0 ? fontRS : fontRAS; 
                        //付款金额
                        rowHeader1.CreateCell(11).SetCellValue(tb.Rows[i]["PaymentAmount"] != null ? tb.Rows[i]["PaymentAmount"].ToString() : String.Empty);
                        // The payment amount in column 11 comes from the SQL subquery and is
                        // written as text via ToString, not as a number. A CCP without SES lines
                        // gives DBNull and an empty cell. That is why it takes the right-aligned
                        // text style.
                        rowHeader1.GetCell(11).CellStyle = cellBody2Style;
                        rowIndex++;
                    }
                }
            }
            // The workbook is copied to an array and the stream disposed before the response is
            // built. Content-Length uses the array length.
            workbook.Write(ms);
            byte[] bytes = ms.ToArray();
            ms.Dispose();
            // The download name is the sheet name plus a fourteen-digit 24-hour timestamp plus
            // ".xlsx". It is not URL-encoded.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            //fileName为中午是下载后的文件名称            
            Response.AddHeader("Content-Disposition", "attachment; fileName=" + fileName + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
            Response.AddHeader("Content-Length", bytes.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.BinaryWrite(bytes);
            // End stops the page so nothing is written after the workbook bytes.
            Response.End();
          
        }
        #endregion

        #region 页面权限按钮
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the current user's button permissions for the fixed menu key passed here.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "654B9546-1588-40A2-BFDF-0F775DB1B0B5");
            // This only un-hides buttons. An empty list, or a missing entry, leaves a button in
            // whatever Hidden state the page markup gives it. Search and both export buttons are
            // not controlled here.
            if (buttonList.Count() > 0)
            {
                //添加
                if (buttonList.Contains("Add"))
                {
                    this.btnAdd.Hidden = false;
                }
                //编辑
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                }
            }
        }
        #endregion
    }
}
