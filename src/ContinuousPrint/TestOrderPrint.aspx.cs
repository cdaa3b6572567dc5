/*
 * Lists the current user's projects in a paged grid. Clicking a project lists its detection trust
 * records in a second grid, optionally filtered by whether a print date is set. The print button
 * marks each selected trust as printed today by the current user. It then uses NPOI to build one
 * xlsx sheet that holds every selected trust, split into pages of 20 item rows, saves it under the
 * site's File\Excel folder and streams it back as a download. BindGrid feeds the project grid, and
 * BindGrid1 feeds the trust grid from Grid1.SelectedRowID, the drpIsPrint value and Grid2's sort
 * settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using BLL;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class TestOrderPrint : PageBase
    {

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are bound only on the first request, so a later postback keeps the user's
            // filter choice and grid state instead of resetting them.
            if (!IsPostBack)
            {
                // The print-state filter gets the true/false list, and then FineUIPleaseSelect
                // adds its entry. BindGrid1 skips the print-date condition only when the selected
                // value is the string "null".
                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                this.drpIsPrint.DataSource = DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();
                Funs.FineUIPleaseSelect(this.drpIsPrint);
                // Only the project grid is filled at load. The trust grid stays empty until a
                // project row is clicked.
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGrid()
        {
            // Loads the projects returned for the current user with the flag "1". Filtering and
            // paging then happen in memory on this list.
            var getList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The check uses the untrimmed text but the filter uses the trimmed text.
            // Whitespace-only input therefore passes the check and becomes Contains(""), which
            // matches every project. String.Contains is case-sensitive, so "abc" does not match
            // "ABC-01".
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                getList = getList.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            // The total count is set before the page is cut, so the pager can show how many pages
            // the whole filtered list has.
            Grid1.RecordCount = getList.Count;
            // GetPagedDataTable uses Grid1's current page index and page size to build the table
            // for the visible page only.
            var table = this.GetPagedDataTable(Grid1, getList);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Fills the trust grid for one project. Every caller passes Grid1.SelectedRowID, so the
        /// grid always reflects the currently selected project row.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            string strSql = string.Empty;
            // The print-state condition is built first and appended after the fixed WHERE clause.
            // It is a constant SQL fragment, and only the project id is passed as a parameter.
            if (drpIsPrint.SelectedValue != "null")
            {
                // Convert.ToBoolean accepts only "True" or "False" (any letter case) and throws
                // FormatException on any other text. The drop-down values must therefore be one of
                // those or "null".
                if (Convert.ToBoolean(drpIsPrint.SelectedValue))
                {
                    // A trust counts as printed when CH_PrintDate, with NULL mapped to an empty
                    // string, is not empty. btnPrint_Click sets that date.
                    strSql += " and isnull(a.CH_PrintDate,'')!=''";
                }
                else
                {
                    strSql += " and isnull(a.CH_PrintDate,'')=''";
                }
            }
            // The trust rows are joined to their project so the grid can show project code, name
            // and dates beside each trust. "where 1=1" lets the filter fragment start with "and".
            strSql = @"select a.CH_TrustID,a.CH_TrustCode,a.CH_TrustDate,a.CH_Printer,
                                     a.CH_PrintDate,b.ProjectCode,b.ProjectName,b.ShortName,b.StartDate,b.EndDate 
                               from HJGL_CH_Trust as a 
                               inner join Base_Project as b on a.ProjectId=b.ProjectId 
                               where 1=1 and a.ProjectId= @ProjectId" + strSql;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project id is passed as a parameter, not concatenated into the SQL text.
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataView view = tb.DefaultView;

            // Sorting is applied in memory on the DataView. It is applied only when Grid2 has a
            // sort field and the query returned rows. For example, SortField "CH_TrustDate" and
            // direction "DESC" give view.Sort = "CH_TrustDate DESC".
            if (!string.IsNullOrEmpty(Grid2.SortField) && view.Count > 0)
            {
                view.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
            }
            // ToTable copies the rows in the view's sorted order, so the grid binds in that order.
            DataTable getTable = view.ToTable();

            Grid2.DataSource = getTable;
            Grid2.DataBind();
            // Every listed trust starts selected, so pressing print without changing the selection
            // exports all trusts shown.
            Grid2.SelectAllRows();
        }
        #endregion

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index before rebinding, because BindGrid cuts the page from
            // Grid1.PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 处理页签大小发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen page size must parse as an integer. BindGrid then cuts pages with the new
            // size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds the project grid. Any sorting comes from how GetPagedDataTable uses Grid1's
            // sort state.
            BindGrid();
        }
        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {

            // BindGrid1 reads Grid2.SortField and SortDirection itself, so re-querying the
            // selected project is enough to apply the new order.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        #region 行点击事件
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Selecting a project row reloads the trust grid for that project, with the current
            // print-state filter applied.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        /// <summary>
        /// Returns an empty string for a null value. Otherwise it passes the value's text to
        /// HJGL_PW_JointInfoService.ConvertProessTypes and returns its result.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string ProessType = string.Empty;
            if (ProessTypes != null)
            {
                ProessType = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return ProessType;
        }
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the project grid when Window1 closes.
            this.BindGrid();
        }
        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Runs the project-code search. Grid1 keeps its current page index and page size.
            this.BindGrid();
        }
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the print-state filter re-queries the trusts of the selected project with
            // the new condition.
            BindGrid1(Grid1.SelectedRowID);
        }        
        #endregion

        #region Excel打印事件
        /// <summary>
        ///  Excel打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Grid2.SelectedRowIndexArray holds the indexes of the selected rows. If it is empty,
            // the user gets a warning and no file or folder is created.
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
            }
            else
            {
                string rootPath = Server.MapPath("~/");
                string initFilePath = rootPath + "File\\Excel\\";
                // Each export gets its own folder named after the current time, so files from
                // exports in different seconds do not collide.
                string filePath = initFilePath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                if (!System.IO.Directory.Exists(filePath))
                {
                    // The folder is created before the workbook is built, so it exists even if no
                    // pages end up written.
                    System.IO.Directory.CreateDirectory(filePath);
                }

                // The file on disk is always out1.xlsx. The download name is set separately in the
                // Content-Disposition header.
                string strFileName = filePath + "out1.xlsx";

                if (Grid2.Rows.Count > 0)
                {
                    // k is the sheet row where the next printed page starts. It is shared by all
                    // selected trusts, so their pages follow one another on the same sheet.
                    int k = 0;
                    NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                    // All selected trusts go into this single sheet, not one sheet per trust.
                    NPOI.XSSF.UserModel.XSSFSheet ws = (NPOI.XSSF.UserModel.XSSFSheet)hssfworkbook.CreateSheet("检测委托单");
                    // Column widths are in 1/256 of a character width, so 3534 for column 15 is
                    // about 13.8 characters. Columns 0 to 15 match the 16 cells each row gets from
                    // ExcelCreateRow.
                    ws.SetColumnWidth(0, 1150);
                    ws.SetColumnWidth(1, 768);
                    ws.SetColumnWidth(2, 843);
                    ws.SetColumnWidth(3, 1024);
                    ws.SetColumnWidth(4, 1992);
                    ws.SetColumnWidth(5, 1169);
                    ws.SetColumnWidth(6, 1295);
                    ws.SetColumnWidth(7, 1662);
                    ws.SetColumnWidth(8, 2193);
                    ws.SetColumnWidth(9, 968);
                    ws.SetColumnWidth(10, 587);
                    ws.SetColumnWidth(11, 250);
                    ws.SetColumnWidth(12, 1918);
                    ws.SetColumnWidth(13, 1230);
                    ws.SetColumnWidth(14, 1551);
                    ws.SetColumnWidth(15, 3534);
                    // The logo image is read once and added to the workbook once. Every page's
                    // drawing reuses the returned pictureIdx instead of embedding the bytes again.
                    byte[] buffer = System.IO.File.ReadAllBytes(Server.MapPath("~/") + "Images\\PrintLog.png");
                    int pictureIdx = hssfworkbook.AddPicture(buffer, NPOI.SS.UserModel.PictureType.JPEG);
                    for (int i = 0; i < Grid2.Rows.Count; i++)
                    {
                        // Only selected rows are exported. The index i is the row's position in
                        // Grid2.Rows, which is what SelectedRowIndexArray stores.
                        if (Grid2.SelectedRowIndexArray.Contains(i))
                        {
                            // The trust id comes from a hidden field inside the row template,
                            // found by control id in each row.
                            System.Web.UI.WebControls.HiddenField hidCH_TrustID = Grid2.Rows[i].FindControl("hidCH_TrustID") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hidProjectName = Grid2.Rows[i].FindControl("hidProjectName") as System.Web.UI.WebControls.HiddenField;                            
                            Model.HJGL_CH_Trust TrustModel = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(hidCH_TrustID.Value);
                            // The trust is marked printed with today's date and the current user's
                            // name before any report data is read. A trust with no item or header
                            // rows is still marked printed even though no page is written for it.
                            if (TrustModel != null)
                            {
                                TrustModel.CH_PrintDate = DateTime.Now.Date;
                                TrustModel.CH_Printer = this.CurrUser.UserName;
                                BLL.HJGL_TrustManageEditService.PrintCH_Trust(TrustModel);
                            }

                            List<SqlParameter> listItemStr = new List<SqlParameter>();
                            listItemStr.Add(new SqlParameter("@CH_TrustID", hidCH_TrustID.Value));
                            SqlParameter[] parameterItem = listItemStr.ToArray();
                            // The stored procedure HJGL_sp_rpt_TrustItem returns the item lines of
                            // this trust, which fill the 20-row data area of each page.
                            DataTable tbItem = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_TrustItem", parameterItem);

                            List<SqlParameter> listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@CH_TrustID", hidCH_TrustID.Value));
                            SqlParameter[] parameter = listStr.ToArray();
                            // The stored procedure HJGL_sp_rpt_Trust returns the header data. Only
                            // its first row is used, for project, area, method, standard, signer
                            // and date fields.
                            DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_Trust", parameter);

                            // Pages are written only when both result sets have rows, so Rows[0]
                            // is safe below and a trust with no items adds nothing to the sheet.
                            if (tbItem.Rows.Count > 0 && tb.Rows.Count > 0)
                            {
                                // Divides by 20f so the result is fractional before rounding up.
                                // For example, 45 items give 2.25, then 3 pages, while dividing by
                                // the integer 20 would give 2 and drop the last 5 items.
                                double PageNum = Math.Ceiling(tbItem.Rows.Count / 20f);                              
                                // rowIndex 30 is the offset of the last data row from a page's
                                // first row. Each page uses rows k to k+30 for its body and k+31
                                // for its page number.
                                int rowIndex = 30;
                                for (int n = 1; n <= PageNum; ++n)
                                {
                                    // style1 centres text with thin borders on all four sides, and
                                    // style2 is the same but left-aligned.
                                    NPOI.SS.UserModel.ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10D, true, false, "宋体");                                   
                                    NPOI.SS.UserModel.ICellStyle style2 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10D, true, false, "宋体");
                                    // style14 differs from style1 only in its first border
                                    // argument being Double. It is used for the signature row k+9.
                                    NPOI.SS.UserModel.ICellStyle style14 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Double, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10D, true, false, "宋体");

                                    NPOI.SS.UserModel.ICellStyle P10LeftNoBorderStyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10D, true, false, "宋体");
                                    NPOI.SS.UserModel.ICellStyle P10RightNoBorderStyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, 10D, true, false, "宋体");

                                    // The title style uses an 11-point bold font with a different
                                    // face and its extra flag set to true, and is applied only to
                                    // the title cell on row k+2.
                                    NPOI.SS.UserModel.ICellStyle p11TitleStyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 11D, true, true, "黑体");

                                    // rowIn is k+30, so the call below creates rows k to k+30
                                    // inclusive (31 rows), each with cells in columns 0 to 15.
                                    // Every GetRow(...).GetCell(...) on this page depends on these
                                    // rows already existing.
                                    int rowIn = k+rowIndex;
                                    ws = ExcelCreateRow(ws, hssfworkbook, k, int.Parse(rowIn.ToString()), style1, 0, 15, 1);

                                    //表格布局
                                    NPOI.SS.Util.CellRangeAddress NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k, k, 0, 4);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    // Row k is the top line, with text on the left and right.
                                    // Cells 0 and 14 get no-border styles that replace the style
                                    // set by ExcelCreateRow.
                                    ws.GetRow(k).GetCell(0).SetCellValue("文件版本：1");
                                    ws.GetRow(k).GetCell(0).CellStyle = P10LeftNoBorderStyle;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k, k, 14, 15);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k).GetCell(14).SetCellValue("保管期限：5年");
                                    ws.GetRow(k).GetCell(14).CellStyle = P10RightNoBorderStyle;

                                    // A block of rows k+1 to k+3 and columns 0 to 3 is merged to
                                    // hold the logo.
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 1, k + 3, 0, 3);
                                    ws.AddMergedRegion(NewCellRangeAddress);

                                    NPOI.SS.UserModel.IDrawing patriarch = ws.CreateDrawingPatriarch();
                                    // The anchor starts at column 0, row k+1 and ends at the
                                    // top-left of column 4, row k+4. The image therefore covers
                                    // exactly the merged logo block. Each page needs its own
                                    // picture, because the anchor is positioned relative to k.
                                    NPOI.SS.UserModel.IClientAnchor anchor = patriarch.CreateAnchor(0, 0, 0, 0, 0, k + 1, 4, k + 4);// col1, row1, col2, row2
                                    NPOI.SS.UserModel.IPicture pict = patriarch.CreatePicture(anchor, pictureIdx);

                                    // Rows k+1 and k+2 each merge columns 4 to 15 into one title
                                    // line. Row k+2 gets the title style.
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 1, k + 1, 4, 15);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k+1).GetCell(4).SetCellValue("示例集团示范分部管理体系");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 2, k + 2, 4, 15);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 2).GetCell(4).SetCellValue("项目管理部焊缝检测委托单");
                                    ws.GetRow(k + 2).GetCell(4).CellStyle = p11TitleStyle;

                                    // Row k+3 holds four label and value pairs, each in its own
                                    // merged range: 4–5, 6–9, 10–12 and 13–15.
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 3, k + 3, 4, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 3).GetCell(4).SetCellValue("记录编号");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 3, k + 3, 6, 9);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 3).GetCell(6).SetCellValue("PMT-T10.326.06.040.2016");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 3, k + 3, 10, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 3).GetCell(10).SetCellValue("使用单位");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 3, k + 3, 13, 15);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 3).GetCell(13).SetCellValue("示例施工单位");

                                    // Rows k+4 to k+8 share one layout: label in 0–2, value in
                                    // 3–5, label in 6–7, value in 8–12, label in 13–14, and a
                                    // single unmerged value cell in 15. Values come from the first
                                    // row of the header result set.
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 4, k + 4, 0, 2);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 4).GetCell(0).SetCellValue("项目号");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 4, k + 4, 3, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 4).GetCell(3).SetCellValue(tb.Rows[0]["ProjectCode"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 4, k + 4, 6, 7);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 4).GetCell(6).SetCellValue("项目名称");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 4, k + 4, 8, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 4).GetCell(8).SetCellValue(tb.Rows[0]["ProjectName"].ToString());
                                    // The project name cell is left-aligned, unlike the other
                                    // centred value cells.
                                    ws.GetRow(k + 4).GetCell(8).CellStyle = style2;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 4, k + 4, 13, 14);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 4).GetCell(13).SetCellValue("委托单编号");
                                    ws.GetRow(k + 4).GetCell(15).SetCellValue(tb.Rows[0]["CH_TrustCode"].ToString());

                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 5, k + 5, 0, 2);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 5).GetCell(0).SetCellValue("区域号");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 5, k + 5, 3, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 5).GetCell(3).SetCellValue(tb.Rows[0]["WorkAreaCode"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 5, k + 5, 6, 7);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 5).GetCell(6).SetCellValue("分项工程");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 5, k + 5, 8, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    // The value cell for this label is written as an empty string.
                                    ws.GetRow(k + 5).GetCell(8).SetCellValue("");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 5, k + 5, 13, 14);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 5).GetCell(13).SetCellValue("检测时机");
                                    ws.GetRow(k + 5).GetCell(15).SetCellValue("焊后");

                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 6, k + 6, 0, 2);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 6).GetCell(0).SetCellValue("检件编号");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 6, k + 6, 3, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 6).GetCell(3).SetCellValue("见下");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 6, k + 6, 6, 7);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 6).GetCell(6).SetCellValue("检件名称");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 6, k + 6, 8, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 6).GetCell(8).SetCellValue("管道焊接");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 6, k + 6, 13, 14);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 6).GetCell(13).SetCellValue("热处理状态");
                                    // The IsHot text from the stored procedure is written as
                                    // returned, with no conversion here.
                                    ws.GetRow(k + 6).GetCell(15).SetCellValue(tb.Rows[0]["IsHot"].ToString());

                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 7, k + 7, 0, 2);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 7).GetCell(0).SetCellValue("检测方法");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 7, k + 7, 3, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 7).GetCell(3).SetCellValue(tb.Rows[0]["NDT_Code"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 7, k + 7, 6, 7);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 7).GetCell(6).SetCellValue("焊接方法");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 7, k + 7, 8, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 7).GetCell(8).SetCellValue(tb.Rows[0]["WME_Code"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 7, k + 7, 13, 14);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 7).GetCell(13).SetCellValue("坡口形式");
                                    ws.GetRow(k + 7).GetCell(15).SetCellValue(tb.Rows[0]["JST_Name"].ToString());

                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 8, k + 8, 0, 2);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 8).GetCell(0).SetCellValue("检测比例");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 8, k + 8, 3, 5);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 8).GetCell(3).SetCellValue(tb.Rows[0]["NDTR_Name"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 8, k + 8, 6, 7);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 8).GetCell(6).SetCellValue("检测标准");
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 8, k + 8, 8, 12);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 8).GetCell(8).SetCellValue(tb.Rows[0]["CH_NDTCriteria"].ToString());
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 8, k + 8, 13, 14);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 8).GetCell(13).SetCellValue("合格级别");
                                    ws.GetRow(k + 8).GetCell(15).SetCellValue(tb.Rows[0]["AcceptGrade"].ToString());

                                    // Row k+9 holds the signature fields: trust person, auditor,
                                    // receiver with an empty value cell, and the date. The chained
                                    // assignments apply style14 to every cell of each merged range
                                    // so the border is drawn across the whole merge.
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 0, 1);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(0).SetCellValue("委托人");
                                    ws.GetRow(k + 9).GetCell(0).CellStyle = ws.GetRow(k + 9).GetCell(1).CellStyle = style14;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 2, 4);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(2).SetCellValue(tb.Rows[0]["TrustManName"].ToString());
                                    ws.GetRow(k + 9).GetCell(2).CellStyle = ws.GetRow(k + 9).GetCell(3).CellStyle = ws.GetRow(k + 9).GetCell(4).CellStyle = style14;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 5, 6);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(5).SetCellValue("审核人");
                                    ws.GetRow(k + 9).GetCell(5).CellStyle = ws.GetRow(k + 9).GetCell(6).CellStyle = style14;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 7, 8);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(7).SetCellValue(tb.Rows[0]["AuditManName"].ToString());
                                    ws.GetRow(k + 9).GetCell(7).CellStyle = ws.GetRow(k + 9).GetCell(8).CellStyle = style14;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 9, 11);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(9).SetCellValue("接收人");
                                    ws.GetRow(k + 9).GetCell(9).CellStyle = ws.GetRow(k + 9).GetCell(10).CellStyle = ws.GetRow(k + 9).GetCell(11).CellStyle = style14;
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(k + 9, k + 9, 12, 13);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    ws.GetRow(k + 9).GetCell(12).SetCellValue("");
                                    ws.GetRow(k + 9).GetCell(14).SetCellValue("日期");
                                    // CH_TrustDate is written with DataRow ToString, so its format
                                    // follows the server's culture, not a fixed date pattern.
                                    ws.GetRow(k + 9).GetCell(15).SetCellValue(tb.Rows[0]["CH_TrustDate"].ToString());
                                    ws.GetRow(k + 9).GetCell(12).CellStyle = ws.GetRow(k + 9).GetCell(13).CellStyle = ws.GetRow(k + 9).GetCell(14).CellStyle = ws.GetRow(k + 9).GetCell(15).CellStyle = style14;
                                  

                                    //表格数据                                 
                                    for (int m = k + 10; m <= k + rowIndex; m++)
                                    {
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 1, 3);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 4, 5);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 6, 7);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 8, 9);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 10, 12);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                        NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(m, m, 13, 14);
                                        ws.AddMergedRegion(NewCellRangeAddress);
                                    }

                                    // Page n covers item indexes startNum up to, but not
                                    // including, EndNum. For 45 items, page 3 asks for 40 to 60,
                                    // and GetPageToTable clamps that to 40 to 44.
                                    int startNum = n == 1 ? 0 : (n - 1) * 20;
                                    int EndNum = n * 20;
                                    DataTable subTable = GetPageToTable(tbItem, startNum, EndNum);
                                    // Row k+10 holds the column titles. Each title sits in the
                                    // first cell of its merged range, and column 15 is a single
                                    // cell.
                                    ws.GetRow(k + 10).GetCell(0).SetCellValue("序号");
                                    ws.GetRow(k + 10).GetCell(1).SetCellValue("检测批号");
                                    ws.GetRow(k + 10).GetCell(4).SetCellValue("检件编号");
                                    ws.GetRow(k + 10).GetCell(6).SetCellValue("焊缝编号");
                                    ws.GetRow(k + 10).GetCell(8).SetCellValue("焊工号");
                                    ws.GetRow(k + 10).GetCell(10).SetCellValue("焊缝规格");
                                    ws.GetRow(k + 10).GetCell(13).SetCellValue("材质");
                                    ws.GetRow(k + 10).GetCell(15).SetCellValue("备注");

                                    for (int j = 0; j < subTable.Rows.Count; j++)
                                    {
                                        // Item j goes to row k+11+j. With at most 20 items per
                                        // page the last row is k+30, which ExcelCreateRow created,
                                        // so GetRow never returns null here.
                                        int rowNumber = k + 10 + j + 1;
                                        ws.GetRow(rowNumber).GetCell(0).SetCellValue(subTable.Rows[j]["Number"].ToString());
                                        ws.GetRow(rowNumber).GetCell(1).SetCellValue(subTable.Rows[j]["BatchCode"].ToString());
                                        ws.GetRow(rowNumber).GetCell(4).SetCellValue(subTable.Rows[j]["ISO_IsoNo"].ToString());
                                        ws.GetRow(rowNumber).GetCell(6).SetCellValue(subTable.Rows[j]["JOT_JointNo"].ToString());
                                        ws.GetRow(rowNumber).GetCell(8).SetCellValue(subTable.Rows[j]["WED_Code"].ToString());
                                        ws.GetRow(rowNumber).GetCell(10).SetCellValue(subTable.Rows[j]["JOT_JointDesc"].ToString());
                                        ws.GetRow(rowNumber).GetCell(13).SetCellValue(subTable.Rows[j]["STE_Code"].ToString());
                                        ws.GetRow(rowNumber).GetCell(15).SetCellValue(subTable.Rows[j]["CH_Remark"].ToString());
                                    }
                                    NPOI.SS.UserModel.ICellStyle style3 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10D, true, false, "宋体");

                                    // The page-number row is k+31, just below the 31 rows made by
                                    // ExcelCreateRow, so it is created and styled separately.
                                    int pageRowNum = int.Parse((k + rowIndex + 1).ToString());
                                    ws.CreateRow(pageRowNum);
                                    // The row is given a height of 21 points.
                                    ws.CreateRow(pageRowNum).HeightInPoints = 21;
                                    // 设置格式
                                    for (int num = 0; num <= 15; num++)
                                    {
                                        ws.GetRow(pageRowNum).CreateCell(num);
                                        ws.GetRow(pageRowNum).GetCell(num).CellStyle = style3;
                                    }
                                    NewCellRangeAddress = new NPOI.SS.Util.CellRangeAddress(pageRowNum, pageRowNum, 14, 15);
                                    ws.AddMergedRegion(NewCellRangeAddress);
                                    // PageNum is a double, but a whole number such as 3 formats as
                                    // "3", so the label reads like "第 1 页 共 3 页".
                                    ws.GetRow(pageRowNum).GetCell(14).SetCellValue(string.Format("第 {0} 页 共 {1} 页", n, PageNum));
                                    // Moves k by 32, past rows k to k+31, so the next page of this
                                    // trust, or the first page of the next trust, starts on a
                                    // fresh block.
                                    k = k + int.Parse((rowIndex+2).ToString());
                                }
                            }
                        }
                    }

                    // Margins are in inches. Landscape false gives portrait, and the paper size
                    // code is passed directly to the print setup.
                    ws.SetMargin(NPOI.SS.UserModel.MarginType.LeftMargin, (double)0.7000000000000);
                    ws.SetMargin(NPOI.SS.UserModel.MarginType.RightMargin, (double)0.50000000000000);
                    ws.PrintSetup.Landscape = false;
                    ws.PrintSetup.PaperSize = (short)9;
                    // Asks Excel to recalculate any formulas when the file is opened.
                    ws.ForceFormulaRecalculation = true;
                    // The workbook is written to disk first, so its length is known for the
                    // Content-Length header and the file can be sent with WriteFile.
                    using (System.IO.FileStream wFile = System.IO.File.OpenWrite(strFileName))
                    {
                        hssfworkbook.Write(wFile);
                    }
                    System.IO.FileInfo DownloadFile = new System.IO.FileInfo(strFileName);
                    // Clearing the response drops any page output already buffered, so the browser
                    // receives only the spreadsheet bytes.
                    Response.Clear();
                    Response.Charset = "GB2312";
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    //添加Header
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("检测委托单.xlsx"));
                    //添加Header
                    Response.AddHeader("Content-Length", DownloadFile.Length.ToString());
                    //指定返回的是一个不能被客户端读取的流，必须被下载
                    Response.ContentType = "application/ms-excel";
                    //把文件流发送到客户端
                    Response.WriteFile(DownloadFile.FullName);

                    // Response.End stops the request after the file is sent, so no page markup
                    // follows the file data. It works by raising ThreadAbortException, which ends
                    // the handler.
                    Response.End();
                }
            }
        }


        //创建Excel行
        private NPOI.XSSF.UserModel.XSSFSheet ExcelCreateRow(NPOI.XSSF.UserModel.XSSFSheet ws, NPOI.XSSF.UserModel.XSSFWorkbook hssfworkbook, int sRows, int eRows, NPOI.SS.UserModel.ICellStyle style, int cStart, int cEnd, int ptype = 1)
        {
            // 设置格式
            NPOI.SS.UserModel.ICellStyle titlestyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 7, true, false, "宋体");
            // Creates rows sRows to eRows inclusive, each with cells cStart to cEnd. The first row
            // gets the small no-border title style and every other row gets the passed style.
            for (int i = sRows; i <= eRows; ++i)
            {
                ws.CreateRow(i);
                // Heights are set by offset from sRows: 19.5, 20.3 and 31.5 for offsets 0 to 2,
                // 21.8 for offset 3, 21 for offset 5, and 21.8 for offsets 6 to 9. Offset 10
                // (column titles) gets 25.5. Offset 4 and all data rows fall through to 22.5.
                ws.GetRow(i).HeightInPoints = i == sRows ? 19.5F : i == sRows + 1 ? 20.3F : i == sRows + 2 ? 31.5F : i == sRows + 3 ? 21.8F : i == sRows + 5 ? 21F : i == sRows + 6 ? 21.8F : i == sRows + 7 ? 21.8F : i == sRows + 8 ? 21.8F : i == sRows + 9 ? 21.8F : i == sRows + 10 ? 25.5F : 22.5F;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = i == sRows ? titlestyle : style;
                }
            }
            // Returns the same sheet it was given, so the caller's assignment keeps the same
            // object.
            return ws;
        }

        /// <summary>
        /// 根据开始行和结束行截取表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 means no limit and returns the original table itself, not a copy.
            // This check runs before the null check, so a null table with EndNum 0 returns null.
            if (EndNum == 0)
            {
                return dt;
            }
            if (dt == null)
            {
                return new DataTable();
            }
            // Copy then Clear gives an empty table with the same columns, so rows built from it
            // accept the source column names.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // A start at or past the row count gives the empty table, for example StartNum 40 on a
            // 40-row table.
            if (StartNum >= dt.Rows.Count)
            {
                return newdt;
            }
            // EndNum is clamped to the row count, so the last partial page takes only the rows
            // that exist. For example, 60 becomes 45.
            if (EndNum > dt.Rows.Count)
            {
                EndNum = dt.Rows.Count;
            }
            // The range is half-open: row StartNum is included and row EndNum is not. Each value
            // is copied by column name into a new row of the result.
            for (int i = StartNum; i < EndNum; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion
    }
}
