/*
 * Runs the sales contract list page: a master grid of contracts with two detail grids for each
 * contract's signed contract attachments and contract management attachments. BindGrid queries the
 * contracts table with an optional contract-number filter, filters the rows and pages them into
 * Grid1. Selecting a row or switching tabs stores the contract id in hdID, and BindGrid2 or
 * BindGrid3 then load the attachments for the active tab. Upload, edit, delete and window-close
 * handlers for the detail grids all rebind from hdID, so it must hold the current contract before
 * they run. Export fills a copy of an Excel template and streams it to the browser.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL;
using System.IO;
using NPOI.HSSF.UserModel;
using System.Collections.Generic;
using NPOI.HSSF.Util;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Data.OleDb;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class CTSalesContracts : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The row filter delegate is assigned before the IsPostBack check, so it is in place
            // on every request, including filter and paging postbacks.
            this.FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Permissions are applied first, so only buttons and tabs the user may use are
                // shown when the page first renders.
                this.GetButtonPower();
                // The filter list for the signed attachment grid and the list used to pick a type
                // for new uploads are filled from the same source, so both offer the same values.
                this.drpFileType2.DataTextField = "Text";
                this.drpFileType2.DataValueField = "Value";
                this.drpFileType2.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2.DataBind();
                // Adds the "please select" entry to the filter list; BindGrid2 treats the value
                // "null" as no file type filter.
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2);

                this.drpFileType2Select.DataTextField = "Text";
                this.drpFileType2Select.DataValueField = "Value";
                this.drpFileType2Select.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2Select.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2Select);

                // The management attachment drop-downs are filled by FileTypeService, so their
                // values are FileTypeId keys, which BindGrid3 compares with con.FileTypeId.
                BLL.FileTypeService.InitFileTypeDropDownList(this.drpFileType3, true);
                BLL.FileTypeService.InitFileTypeDropDownList(this.drpFileType3Select, true);

                // Opens the edit window on the client; the appended "return false;" stops the
                // click from also posting back.
                this.btnNew.OnClientClick = Window1.GetShowReference("CTSalesContractsEdit.aspx") + "return false;";
                this.btnDelete.OnClientClick = this.Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The script placeholder puts the live count of selected rows into the confirm
                // text, so a user who has selected 3 rows is asked about 3 rows.
                this.btnDelete.ConfirmText = string.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", this.Grid1.GetSelectedCountReference());
                // Keeps the page-size drop-down in step with the grid's markup page size, so the
                // first change event starts from the right value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // 绑定表格
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Each contract is joined twice to Base_Depart, once for the revenue department and
            // once for the confirming department. The LEFT JOINs keep a contract even when a
            // department id has no match; its name column is then NULL. ContractTerm is built as
            // "start~end" with each date in style 23 (yyyy-mm-dd). With SQL Server's default null
            // handling, a missing start or end date makes the whole term NULL. "WHERE 1=1" lets
            // each optional filter be appended as " AND ...".
            string strSql = @"SELECT cts.CTSalesContractsId, 
                                     cts.ContractNumber, 
                                     cts.ContractTitle, 
                                     cts.Customer, 
                                     cts.CustomerNum, 
                                     cts.PriceType, 
                                     cts.ServiceType, 
                                     cts.ContractPrice, 
                                     cts.VAT, 
                                    (CONVERT(CHAR(10), cts.ContractTermStart, 23) + '~' + CONVERT(CHAR(10),cts.ContractTermEnd, 23))AS ContractTerm,
                                    cts.Status, 
                                    cts.DeptOfRevenue, 
                                    cts.ConfirmedBy, 
                                    cts.Remark,
                                    dep.DepartName AS DeptOfRevenueName,
                                    depart.DepartName AS ConfirmedByName  FROM EMC_CTSalesContracts AS cts LEFT JOIN dbo.Base_Depart AS dep ON dep.DepartId = cts.DeptOfRevenue LEFT JOIN dbo.Base_Depart AS depart ON depart.DepartId = cts.ConfirmedBy WHERE 1=1";
            // Filter values are passed as parameters rather than joined into the SQL text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtContractNumber.Text.Trim()))
            {
                // Wraps the typed text in wildcards, so entering "12" becomes "%12%" and matches
                // any contract number that contains 12.
                strSql += " AND cts.ContractNumber LIKE @ContractNumber";
                listStr.Add(new SqlParameter("@ContractNumber", "%" + this.txtContractNumber.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // Loads every matching contract, then narrows the rows with the grid's column filters.
            // RecordCount is taken after filtering and before paging, so the pager counts all
            // filtered rows, not just the current page.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 过滤数据项
        /// <summary>
        /// 过滤数据项
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // A column filter change only needs a rebind; BindGrid reads Grid1.FilteredData
            // itself.
            this.BindGrid();
        }
        /// <summary>
        /// Decides whether one cell value passes a grid column filter. Each listed column compares
        /// the ToString() forms: "equal" needs an exact, case-sensitive match, and "contain" needs
        /// a case-sensitive substring. For example, a ContractPrice that prints as "1500.00" passes
        /// "contain 1500" but fails "equal 1500". An unlisted column or any other operator leaves
        /// match false, so the row is rejected.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool match = false;
            if (column == "ContractNumber")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "ContractTitle")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "Customer")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "CustomerNum")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "PriceType")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "ServiceType")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "ContractPrice")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "VAT")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            // ContractTerm is the combined "start~end" text from the query, so a filter on one
            // date only works with "contain".
            if (column == "ContractTerm")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "Status")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            // The two department filters work on the joined display names, not on the stored
            // department ids.
            if (column == "DeptOfRevenueName")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "ConfirmedByName")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            if (column == "Remark")
            {
                string stringSourceObj = sourceObj.ToString();
                string stringFilteredObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && stringSourceObj == stringFilteredObj)
                {
                    match = true;
                }
                else if (fillteredOperator == "contain" && stringSourceObj.Contains(stringFilteredObj))
                {
                    match = true;
                }
            }
            // Each branch can only set match to true, so the result depends on the one branch
            // whose column name equals the argument.
            return match;
        }
        #endregion

        #region 删除按钮事件
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item share DeleteData, so both follow the
            // same deletion rules.
            this.DeleteData();
        }
        #endregion

        #region 右键菜单删除事件
        /// <summary>
        /// 右键菜单删除事件
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        #endregion

        #region 删除方法
        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // Does nothing, and writes no log entry, when no row is selected. The confirm prompt
            // is set up on the client only for the toolbar button.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of the row is the contract id used to load and delete the
                    // contract and its attachments.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var q = BLL.CTSalesContractsService.GetCTSalesContractsById(rowID);
                    if (q != null)
                    {
                        // judgementDelete is called with isShow false, so a refusal would skip the
                        // row silently rather than stop the loop. With its message left empty it
                        // returns true.
                        if (judgementDelete(rowID, false))
                        {
                            //删除已上传签批合同附件表信息
                            if (BLL.CTSalesSignedContractsService.GetCTSalesSignedContractsByCTId(rowID) != null)
                            {
                                // Signed contract attachments, then contract management
                                // attachments, are removed before the contract itself, so no
                                // attachment record is left referring to a contract that no longer
                                // exists.
                                BLL.CTSalesSignedContractsService.DeleteCTSalesSignedContractsList(rowID);
                            }
                            //删除合同管理清单附件表信息
                            if (BLL.CTSalesContractManagementService.GetCTSalesContractManagementByCTId(rowID) != null)
                            {
                                BLL.CTSalesContractManagementService.DeleteCTSalesContractManagementList(rowID);
                            }
                            //删除销售合同信息
                            BLL.CTSalesContractsService.DeleteCTSalesContractsById(rowID);

                        }
                    }
                }
                // Rebinds once after all selected rows are handled, and logs a single entry for
                // the whole batch.
                BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete CT Sales Contracts");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 分页选择事件
        /// <summary>
        /// 分页选择事件
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be stored on the grid before rebinding, because BindGrid
            // pages with the grid's current settings.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        #endregion

        #region 分页下拉选择事件
        /// <summary>
        /// 分页下拉选择事件
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the selected page size to the grid's PageSize before rebinding; a
            // non-numeric value would throw here.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the requested sort field and direction on the grid, then rebinds so the new
            // order applies.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        #region 文本框验证事件
        /// <summary>
        /// 文本框验证事件
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Typing in the contract-number box rebinds at once, so the LIKE filter in BindGrid
            // follows the text.
            BindGrid();
        }
        #endregion

        #region 弹出新窗口关闭
        /// <summary>
        /// 弹出新窗口关闭
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds when the add/edit window closes, so new or changed contracts show without a
            // manual refresh.
            BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit needs a selection. When several rows are selected, SelectedRowID supplies the
            // one id passed to the edit page.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // The contract id goes to the edit page in the ctSalesContractsId query value. The
            // second format argument has no placeholder, so it does not appear in the URL.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CTSalesContractsEdit.aspx?ctSalesContractsId={0}", id, "编辑 - ")));

        }
        #endregion

        #region 右键编辑事件
        /// <summary>
        /// 右键编辑事件
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context-menu edit reuses the toolbar handler; passing null is harmless because
            // the handler reads neither argument.
            this.btnEdit_Click(null, null);
        }
        #endregion

        #region 行双击事件
        /// <summary>
        /// 行双击事件
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click opens the same editor. GetButtonPower turns this event on only for
            // users with the "Save" permission.
            this.btnEdit_Click(null, null);
        }
        #endregion

        #region 验证是否能删除
        /// <summary>
        /// 验证是否能删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // An empty returnStr means deletion is allowed. Any non-empty text would return false
            // and, when isShow is true, appear in a top-level alert.
            string returnStr = string.Empty;

            if (string.IsNullOrEmpty(returnStr))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(returnStr);
                }
                return false;
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// Builds an Excel export from the CT_Sales_Contracts.xlsx template. Each export is written
        /// into its own timestamped folder under File\Excel, so the template file itself is only
        /// read.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            string rootPath = Server.MapPath("~/");
            string initTemplatePath = rootPath + "File\\Excel\\CT_Sales_Contracts.xlsx";
            string uploadfilepath = rootPath + "File\\Excel\\";
            // The folder name uses the time down to the second, so two exports in the same second
            // write to the same folder and out.xlsx.
            string newFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(uploadfilepath + newFileName))
            {
                Directory.CreateDirectory(uploadfilepath + newFileName);
            }
            string templatePath = uploadfilepath + newFileName + "out.xlsx";
            FileStream file = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read);
            // Opens the template and the "CT_Sales_Contracts" sheet by name; a template without
            // that sheet name makes GetSheet return null.
            XSSFWorkbook workbook = new XSSFWorkbook(file, false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("CT_Sales_Contracts");

            // A 10-point sans-serif font, applied below to the style of the first column's cells.
            XSSFFont font = (XSSFFont)workbook.CreateFont();
            font.FontName = "sans-serif";
            font.FontHeightInPoints = 10;

            // Reads the view rather than the page's SQL, sorts by contract number from highest to
            // lowest, and applies only the contract-number text filter. Here Contains is an
            // in-memory, case-sensitive test, while the grid uses SQL LIKE.
            var q = from x in Funs.DB.View_EMC_CTSalesContracts orderby x.ContractNumber descending select x;
            List<Model.View_EMC_CTSalesContracts> info = q.ToList();
            if (!string.IsNullOrEmpty(this.txtContractNumber.Text.Trim()))
            {
                info = (from x in info
                        where x.ContractNumber.Contains(this.txtContractNumber.Text.Trim())
                        select x).ToList();
            }
            if (info.Count > 0)
            {
                // Data starts at row index 1, so row 0 of the template, the header row, is kept.
                // The first contract goes to row 1, the second to row 2, and so on.
                int rowIndex = 1;
                foreach (var item in info)
                {
                    // Rows and cells are created only when the template lacks them, so template
                    // formatting is reused where it exists.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }
                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    // Columns 0 to 12 follow the grid's column order: number, title, customer,
                    // customer number, price type, service type, price, VAT, term, status, revenue
                    // department, confirmed by and remark.
                    sheet.GetRow(rowIndex).GetCell(0).SetCellValue(item.ContractNumber.ToString());
                    sheet.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(font);
                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex).GetCell(1).SetCellValue(item.ContractTitle);
                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex).GetCell(2).SetCellValue(item.Customer);
                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    sheet.GetRow(rowIndex).GetCell(3).SetCellValue(item.CustomerNum);
                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex).GetCell(4).SetCellValue(item.PriceType);
                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex).GetCell(5).SetCellValue(item.ServiceType);
                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    // The price is written as text through ToString() rather than as a numeric
                    // cell.
                    sheet.GetRow(rowIndex).GetCell(6).SetCellValue(item.ContractPrice.ToString());
                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    sheet.GetRow(rowIndex).GetCell(7).SetCellValue(item.VAT);
                    if (sheet.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(8);
                    }
                    sheet.GetRow(rowIndex).GetCell(8).SetCellValue(item.ContractTerm);
                    if (sheet.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(9);
                    }
                    sheet.GetRow(rowIndex).GetCell(9).SetCellValue(item.Status);
                    if (sheet.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(10);
                    }
                    sheet.GetRow(rowIndex).GetCell(10).SetCellValue(item.DeptOfRevenueName);
                    if (sheet.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(11);
                    }
                    sheet.GetRow(rowIndex).GetCell(11).SetCellValue(item.ConfirmedByName);
                    if (sheet.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(12);
                    }
                    sheet.GetRow(rowIndex).GetCell(12).SetCellValue(item.Remark);
                    rowIndex++;
                }
            }
            // Asks Excel to recalculate any template formulas when the file is opened, so totals
            // reflect the rows written here.
            sheet.ForceFormulaRecalculation = true;
            // The workbook is saved to disk first, because the response below streams that file
            // and sends its byte length as Content-Length.
            using (var fs = File.OpenWrite(templatePath))
            {
                workbook.Write(fs);   //向打开的这个xls文件中写入mySheet表并保存。
            }
            // 导出Excel
            FileInfo fileInfoPath = new FileInfo(templatePath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name gets its own timestamp, taken when the response is built, separate
            // from the folder timestamp above.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "CT_Sales_Contracts_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileInfoPath.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfoPath.FullName);
            // Response.End stops the page after the file bytes, so no page markup is appended to
            // the download.
            Response.End();
        }



        /// <summary>
        /// 返回DataTable
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // Returns a DataTable named tableName, or an unnamed one when tableName is null or
            // empty.
            DataTable dt = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (SqlConnection sqlConnection = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    sqlConnection.Open();
                    SqlCommand cmd = new SqlCommand(strSql, sqlConnection);
                    cmd.CommandType = CommandType.Text;
                    // The params array can still be null when a caller passes null explicitly, so
                    // AddRange is only called for a real array.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill loads all result rows into the table. The finally block closes the
                    // connection whether Fill succeeds or throws, and the enclosing using disposes
                    // it as well.
                    da.Fill(dt);
                    return dt;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
        }

        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names allowed to the current user for the fixed menu identifier.
            // The same identifier is passed as menuId to the upload page further down.
            List<string> btnMenuList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32");
            // An empty list changes nothing, so every control keeps its markup state, including
            // the double-click settings.
            if (btnMenuList.Count() > 0)
            {
                #region 主表
                // These checks only un-hide controls; a control that lacks its permission keeps
                // whatever Hidden value the markup gives it.
                if (btnMenuList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (btnMenuList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                if (btnMenuList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
                // Double-click editing of contracts depends on "Save", not "Modify", and is
                // switched off explicitly when "Save" is missing.
                if (btnMenuList.Contains("Save"))
                {
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                #endregion

                #region 签批合同附件表
                if (btnMenuList.Contains("SignedAdd"))
                {
                    this.btnAddFile2.Hidden = false;
                }
                // "SignedModify" controls both the context-menu edit and double-click editing for
                // signed attachments, so the two stay consistent.
                if (btnMenuList.Contains("SignedModify"))
                {
                    this.btnMenuEdit2.Hidden = false;
                    this.Grid2.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid2.EnableRowDoubleClickEvent = false;
                }
                if (btnMenuList.Contains("SignedDelete"))
                {
                    this.btnMenuDelete2.Hidden = false;
                }
                // The signed attachment tab is the only item in this group that is hidden
                // explicitly when its view permission is missing.
                if (btnMenuList.Contains("SignedView"))
                {
                    this.TabSigned.Hidden = false;
                }
                else
                {
                    this.TabSigned.Hidden = true;
                }
                #endregion

                #region 合同管理附件表
                if (btnMenuList.Contains("ManageAdd"))
                {
                    this.btnAddFile3.Hidden = false;
                }
                if (btnMenuList.Contains("ManageModify"))
                {
                    this.btnMenuEdit3.Hidden = false;
                    this.Grid3.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid3.EnableRowDoubleClickEvent = false;
                }
                if (btnMenuList.Contains("ManageDelete"))
                {
                    this.btnMenuDelete3.Hidden = false;
                }
                // The management attachment tab follows "ManageView" in the same way, shown or
                // hidden explicitly.
                if (btnMenuList.Contains("ManageView"))
                {
                    this.TabManagement.Hidden = false;
                }
                else
                {
                    this.TabManagement.Hidden = true;
                }
                #endregion
            }
        }
        #endregion

        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // View uses the same selection rule as edit and opens the same page with view=1 added
            // to the query.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CTSalesContractsEdit.aspx?ctSalesContractsId={0}&view=1", id, "查看 - ")));
        }


        /// <summary>
        /// 选中表格行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // hdID keeps the selected contract id across postbacks; the detail grid handlers below
            // all read it.
            this.hdID.Text = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                var q = BLL.CTSalesContractsService.GetCTSalesContractsById(this.hdID.Text);
                if (q != null)
                {
                    // Only the detail grid on the active tab is loaded: tab 0 is signed contracts
                    // and tab 1 is contract management. The other grid keeps its old rows until
                    // its tab is shown.
                    if (this.TabStrip1.ActiveTabIndex == 0)
                    {
                        BindGrid2(this.hdID.Text);
                    }
                    else if (this.TabStrip1.ActiveTabIndex == 1)
                    {
                        BindGrid3(this.hdID.Text);
                    }
                }
            }
        }

        #region 绑定签批合同明细
        /// <summary>
        /// 绑定签批合同明细
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid2(string id)
        {
            // The CASE turns FileType codes '1' and '2' into the two Chinese display labels; any
            // other code shows as NULL. Uploaders are joined to Sys_User so a missing user still
            // keeps the row, with a NULL name.
            string strSql = @"SELECT Signed.FileId, 
                                     Signed.CTSalesContractsId, 
                                     Signed.FileName, 
                                     (CASE Signed.FileType WHEN '1' THEN '合同' WHEN '2' THEN '变更的合同' END) AS FileType, 
                                     Signed.FileTypeCode, 
                                     Signed.UploadMan, 
                                     Signed.UploadDate, 
                                     Signed.Remark,
                                     Signed.AttachUrl,
                                     U.UserName AS UploadManName
                             FROM EMC_CTSalesSignedContracts AS Signed
                             LEFT JOIN Sys_User AS U ON U.UserId = Signed.UploadMan
                             WHERE Signed.CTSalesContractsId=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            // The literal "null" is the "please select" value, so no condition is added and all
            // file types are listed.
            if (this.drpFileType2.SelectedValue != "null")
            {
                strSql += " AND Signed.FileType=@FileType";
                listStr.Add(new SqlParameter("@FileType", this.drpFileType2.SelectedValue));
            }

            // The newest uploads come first. ORDER BY is appended after every filter so the SQL
            // stays valid.
            strSql += " ORDER BY Signed.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
            //显示文件
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl1 = (System.Web.UI.WebControls.LinkButton)Grid2.Rows[i].FindControl("lbtnUrl1");
                string url = lbtnUrl1.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(url))
                {
                    #region 兼容互联网
                    // Turns Windows separators into URL slashes, so "FileUpload\SES\a.pdf" becomes
                    // "FileUpload/SES/a.pdf" before the display text is built.
                    url = url.Replace('\\', '/');
                    #endregion
                    lbtnUrl1.Text = BLL.UploadAttachmentService.ShowAttachment("../", url);
                }
            }
        }
        #endregion


        #region 绑定合同管理流程附件
        /// <summary>
        /// 绑定合同管理流程附件
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid3(string id)
        {
            // Unlike signed contracts, the file type name here comes from a join to Base_FileType
            // on FileTypeId, so each type keeps its own stored name.
            string strSql = @"SELECT con.FileId, 
                                     con.CTSalesContractsId, 
                                     con.FileName, 
                                     con.FileTypeId, 
                                     con.FileTypeCode, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     F.FileType
                                FROM EMC_CTSalesContractManagement AS con
                                LEFT JOIN Base_FileType AS F ON F.FileTypeId=con.FileTypeId 
                                LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                                WHERE con.CTSalesContractsId=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            // The same "null" rule as the signed grid applies, but the filter compares FileTypeId
            // keys from FileTypeService.
            if (this.drpFileType3.SelectedValue != "null")
            {
                strSql += " AND con.FileTypeId=@FileType";
                listStr.Add(new SqlParameter("@FileType", this.drpFileType3.SelectedValue));
            }

            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid3.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid3, tb);
            Grid3.DataSource = table;
            Grid3.DataBind();
            //显示文件
            for (int i = 0; i < Grid3.Rows.Count; i++)
            {
                // The management grid uses its own link control, lbtnUrl2, because it is a
                // separate template column from the signed grid's lbtnUrl1.
                System.Web.UI.WebControls.LinkButton lbtnUrl1 = (System.Web.UI.WebControls.LinkButton)Grid3.Rows[i].FindControl("lbtnUrl2");
                string url = lbtnUrl1.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(url))
                {
                    #region 兼容互联网
                    url = url.Replace('\\', '/');
                    #endregion
                    lbtnUrl1.Text = BLL.UploadAttachmentService.ShowAttachment("../", url);
                }
            }
        }
        #endregion

        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            // hdID is cleared first so a stale id from an earlier selection is not reused. The
            // selected contract wins; without a selection the first row of the current page is
            // used.
            this.hdID.Text = string.Empty;
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                this.hdID.Text = Grid1.SelectedRowID;
            }
            else
            {
                if (Grid1.Rows.Count > 0 && !string.IsNullOrEmpty(Grid1.Rows[0].RowID))
                {
                    this.hdID.Text = Grid1.Rows[0].RowID;
                }
            }

            // An id whose contract no longer exists loads no detail grid, so the tab keeps its
            // previous content.
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                var q = BLL.CTSalesContractsService.GetCTSalesContractsById(this.hdID.Text);
                if (q != null)
                {
                    if (this.TabStrip1.ActiveTabIndex == 0)
                    {
                        BindGrid2(this.hdID.Text);
                    }
                    else if (this.TabStrip1.ActiveTabIndex == 1)
                    {
                        BindGrid3(this.hdID.Text);
                    }
                }
            }
        }

        #region 上传文件
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddFile2_Click(object sender, EventArgs e)
        {
            // An upload needs both a selected contract and a file type chosen in the upload
            // drop-down, not the filter drop-down.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select CT Sales Contracts Record!");
                return;
            }
            if (this.drpFileType2Select.SelectedValue == "null")
            {
                Alert.ShowInParent("Please select FileType!");
                return;
            }
            // In add mode, toKeyId carries the chosen file type and mainTableId carries the
            // contract id. The path puts files under the SignedContracts folder.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/SignedContracts&menuId={1}&mainTableId={2}", this.drpFileType2Select.SelectedValue, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32", this.Grid1.SelectedRowID)));
        }
        #endregion

        protected void Grid2_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click is enabled only with "SignedModify" and reuses the edit handler.
            this.btnMenuEdit2_Click(null, null);
        }

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        protected void btnMenuEdit2_Click(object sender, EventArgs e)
        {
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select Signed Contracts!");
                return;
            }
            string id = Grid2.SelectedRowID;
            // In edit mode, toKeyId carries the attachment's own FileId instead of a file type,
            // and no mainTableId is sent.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/SignedContracts&menuId={1}", id, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        protected void btnMenuDelete2_Click(object sender, EventArgs e)
        {
            // Deletes each selected signed attachment that still exists, then rebinds for the
            // contract in hdID and logs once for the batch.
            if (Grid2.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid2.SelectedRowIndexArray)
                {
                    string rowID = Grid2.DataKeys[rowIndex][0].ToString();
                    var q = BLL.CTSalesSignedContractsService.GetCTSalesSignedContractsById(rowID);
                    if (q != null)
                    {
                        BLL.CTSalesSignedContractsService.DeleteCTSalesSignedContractsById(rowID);
                    }
                }
                BindGrid2(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Signed Contracts");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 下拉框改变选择事件
        /// <summary>
        /// 下拉框改变选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpFileType2_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-filters the signed attachments of the current contract; with hdID empty the query
            // matches no rows.
            this.BindGrid2(this.hdID.Text);
        }
        #endregion

        #region 弹出窗口关闭后刷新
        /// <summary>
        /// 弹出窗口关闭后刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void WindowAtt_Close(object sender, WindowCloseEventArgs e)
        {
            // One upload window serves both tabs, so closing it refreshes both detail grids for
            // the current contract.
            this.BindGrid2(this.hdID.Text);
            this.BindGrid3(this.hdID.Text);
        }
        #endregion

        #region 上传文件
        /// <summary>
        /// 上传文件
        /// </summary>
        protected void btnAddFile3_Click(object sender, EventArgs e)
        {
            // Uses the same checks as the signed upload, against the management type drop-down.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select CT Sales Contracts Record!");
                return;
            }
            if (this.drpFileType3Select.SelectedValue == "null")
            {
                Alert.ShowInParent("Please select FileType!");
                return;
            }
            // Same add-mode layout as the signed upload, but files go to the ContractManagement
            // folder and toKeyId is a FileTypeId.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/ContractManagement&menuId={1}&mainTableId={2}", this.drpFileType3Select.SelectedValue, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32", this.Grid1.SelectedRowID)));
        }
        #endregion

        protected void Grid3_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click is enabled only with "ManageModify" and reuses the edit handler.
            this.btnMenuEdit3_Click(null, null);
        }

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        protected void btnMenuEdit3_Click(object sender, EventArgs e)
        {
            if (Grid3.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid3.SelectedRowID;
            // Edit mode passes the attachment's FileId as toKeyId, under the management upload
            // folder.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/CTSalesContracts/ContractManagement&menuId={1}", id, "A0E90E04-B5F4-4A7A-BD77-F509D9C27C32")));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        protected void btnMenuDelete3_Click(object sender, EventArgs e)
        {
            // Deletes each selected management attachment that still exists, then rebinds and
            // writes one log entry.
            if (Grid3.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid3.SelectedRowIndexArray)
                {
                    string rowID = Grid3.DataKeys[rowIndex][0].ToString();
                    var q = BLL.CTSalesContractManagementService.GetCTSalesContractManagementById(rowID);
                    if (q != null)
                    {
                        BLL.CTSalesContractManagementService.DeleteCTSalesContractManagementById(rowID);
                    }
                }
                BindGrid3(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contract Management");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 下拉框改变选择事件
        /// <summary>
        /// 下拉框改变选择事件
        /// </summary>
        protected void drpFileType3_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-filters the management attachments of the contract held in hdID.
            this.BindGrid3(this.hdID.Text);
        }
        #endregion

        #region 弹出窗口关闭后刷新
        /// <summary>
        /// 弹出窗口关闭后刷新
        /// </summary>
        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
            // Refreshes only the management grid for the contract in hdID.
            this.BindGrid3(this.hdID.Text);
        }
        #endregion
    }
}
