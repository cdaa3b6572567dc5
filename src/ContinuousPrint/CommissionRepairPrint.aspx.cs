/*
 * Lets a user pick one of their projects in Grid1 (filtered by project code, paged), lists that
 * project's repair commission records in Grid2 (optionally filtered by whether they were printed),
 * and exports the selected records as an Excel sheet. Grid1.SelectedRowID links the two grids:
 * each row click, Grid2 sort or print-filter change rebuilds Grid2 for that project. On print,
 * each selected record is stamped with today's date and the current user, then laid out as one or
 * more 32-row pages of 20 item rows each. All pages go into one sheet, stacked by a shared
 * startRow counter. The workbook is saved under a timestamped folder and sent back as a download.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using FineUIPro;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class CommissionRepairPrint : PageBase
    {
        /// <summary>
        /// Runs the setup only on the first request. Grid2 stays empty until a Grid1 row is
        /// clicked, because only BindGrid1 fills it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {               
                // Text and Value must name the item fields before DataBind. Afterwards
                // FineUIPleaseSelect is applied to the list, and the list's selected value is what
                // BindGrid1 reads as its print-state filter.
                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                this.drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsPrint);
                BindGrid();
            }
        }

        /// <summary>
        /// Rebinds the project grid for the current user, narrowed by the code text box, and shows
        /// only the current page of results.
        /// </summary>
        public void BindGrid()
        {
            // 1.关键字
            var getList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The emptiness check uses the raw text but the match uses the trimmed text. Input of
            // only spaces therefore trims to "", and Contains("") keeps every project.
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                getList = getList.Where(x => x.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }

            // RecordCount is set to the full filtered count before paging, so the pager can size
            // itself. GetPagedDataTable then receives both the grid and the whole list.
            this.Grid1.RecordCount = getList.Count();
            var table = this.GetPagedDataTable<Model.Base_Project>(Grid1, getList);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }

        /// <summary>
        /// Loads the repair commission rows of one project into Grid2, joined with project columns,
        /// then sorts them and selects them all.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            string strP = string.Empty;
            // The string "null" leaves strP empty, so the query shows printed and unprinted rows
            // alike. Any other value must parse as a boolean, or Convert.ToBoolean throws.
            if (this.drpIsPrint.SelectedValue != "null")
            {
                if (Convert.ToBoolean(this.drpIsPrint.SelectedValue))
                {
                    // isnull maps a missing print date to '', so true keeps rows that have a print
                    // date and false keeps rows that have none.
                    strP = " and isnull(a.CH_PrintDate,'')!=''";
                }
                else
                {
                    strP = " and isnull(a.CH_PrintDate,'')=''";
                }
            }

            // strP is only ever one of the two fixed clauses above. The project id itself goes in
            // as the @ProjectId parameter.
            string strSql = @"select a.CH_RepairID,a.TrustItemID,a.Record_PrintDate,a.CH_RepairNo,a.CH_PrintDate,b.ProjectCode,b.ProjectName,b.ShortName,b.StartDate,b.EndDate 
                                from HJGL_CH_Repair as a 
                                inner join Base_Project as b on a.ProjectId=b.ProjectId 
                                where a.ProjectId= @ProjectId" + strP;

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table1 = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataView view2 = table1.DefaultView;
            // Sorting is applied only when Grid2 has a sort field and there is at least one row.
            // Otherwise the rows keep the query's order.
            if (!string.IsNullOrEmpty(this.Grid2.SortField) && view2.Count > 0)
            {
                view2.Sort = string.Format("{0} {1}", this.Grid2.SortField, this.Grid2.SortDirection);
            }
           
            // ToTable copies the view in its sorted order, so the grid binds rows in that order
            // rather than the table's raw order.
            var table = view2.ToTable();

            this.Grid2.DataSource = table;
            this.Grid2.DataBind();
            // Every listed record starts out selected, so pressing print right away exports all of
            // them.
            this.Grid2.SelectAllRows();
        }

        /// <summary>
        /// Stores the new page index before rebinding, because BindGrid pages by the grid's current
        /// state.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes from the dropdown's value and must parse as an integer. It takes
            // effect on the rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Re-runs BindGrid and does not read the event arguments.
            BindGrid();
        }

        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Re-queries Grid2 for the project selected in Grid1, so the new sort field and
            // direction apply to fresh data.
            BindGrid1(this.Grid1.SelectedRowID);
        }

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // The clicked row becomes SelectedRowID, and its id is the ProjectId used by the Grid2
            // query.
            BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// Returns an empty string for null. Any other value is converted with ToString and passed
        /// to HJGL_PW_JointInfoService.ConvertProessTypes.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string returnValue = string.Empty;
            if (ProessTypes != null)
            {
                returnValue = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }

            return returnValue;
        }

        #region 关闭弹出窗体
        /// <summary>
        /// 关闭弹出窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Only Grid1 is rebound. Grid2 keeps whatever it showed.
            this.BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The query button only rebinds Grid1. Grid2 is left as it was until a project row is
            // clicked again.
            this.BindGrid();
        }

        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the printed/unprinted filter re-queries Grid2 for the project that is
            // currently selected.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        #region 打印

        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Nothing is generated when no Grid2 row is selected; only a warning appears.
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
            }
            else
            {
                string path = Server.MapPath("~/") + "File\\Excel\\";
                // Each export gets its own folder named from the current time down to the second,
                // under File\Excel in the site root.
                string newPath = path + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                if (!Directory.Exists(newPath))
                {
                    Directory.CreateDirectory(newPath);
                }

                string newUrl = newPath + "out1.xlsx";

                // The workbook is built and sent only when Grid2 has rows. Otherwise the method
                // ends without a response file.
                if (this.Grid2.Rows.Count > 0)
                {
                    // startRow is the sheet row where the next page begins. It advances by 32
                    // after every page of every record, so all pages stack down one sheet.
                    int startRow = 0;
                    XSSFWorkbook wk4 = new XSSFWorkbook();
                    XSSFSheet hssfsheet4 = (XSSFSheet)wk4.CreateSheet("返修焊缝委托单");
                    //设置列宽                   
                    hssfsheet4.SetColumnWidth(0, 1150);
                    // Widths are in units of 1/256 of a character. Column 15 is the widest and
                    // column 11 is the narrowest.
                    hssfsheet4.SetColumnWidth(1, 768);
                    hssfsheet4.SetColumnWidth(2, 843);
                    hssfsheet4.SetColumnWidth(3, 1024);
                    hssfsheet4.SetColumnWidth(4, 1992);
                    hssfsheet4.SetColumnWidth(5, 1169);
                    hssfsheet4.SetColumnWidth(6, 1295);
                    hssfsheet4.SetColumnWidth(7, 1662);
                    hssfsheet4.SetColumnWidth(8, 2193);
                    hssfsheet4.SetColumnWidth(9, 968);
                    hssfsheet4.SetColumnWidth(10, 587);
                    hssfsheet4.SetColumnWidth(11, 250);
                    hssfsheet4.SetColumnWidth(12, 1918);
                    hssfsheet4.SetColumnWidth(13, 1230);
                    hssfsheet4.SetColumnWidth(14, 1551);
                    hssfsheet4.SetColumnWidth(15, 3534);

                    // The logo bytes are read and added to the workbook once. Every page's picture
                    // reuses pictureIdx.
                    byte[] bytes3 = System.IO.File.ReadAllBytes(Server.MapPath("~/") + "Images\\PrintLog.png");
                    int pictureIdx = wk4.AddPicture(bytes3, PictureType.JPEG);
                    foreach (GridRow gr in this.Grid2.Rows)
                    {
                        // Only rows whose index is in the selection are exported, in Grid2's row
                        // order.
                        if (this.Grid2.SelectedRowIndexArray.Contains(gr.RowIndex))
                        {
                            // The record id is read from a hidden field in the row and keys both
                            // the stored record and the two report procedures.
                            System.Web.UI.WebControls.HiddenField hf = gr.FindControl("hidCH_RepairID") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hfid = gr.FindControl("hidProjectName") as System.Web.UI.WebControls.HiddenField;

                            // 更新打印人、打印时间
                            Model.HJGL_CH_Repair repair = BLL.HJGL_RepairService.GetCH_RepairByID(hf.Value);
                            // The print date (date part only) and printer name are saved before
                            // the report data is read. A record is therefore marked printed even
                            // when the report procedures return no rows.
                            if (repair != null)
                            {
                                repair.CH_PrintDate = DateTime.Now.Date;
                                repair.CH_Printer = this.CurrUser.UserName;
                                BLL.HJGL_RepairService.PrintCH_Repair(repair);
                            }
                          
                            List<SqlParameter> listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@CH_RepairID", hf.Value));
                            SqlParameter[] parameter = listStr.ToArray();
                            // HJGL_sp_rpt_RepairItem supplies the item rows laid out 20 per page.
                            // HJGL_sp_rpt_Repair supplies the header; only its first row is read.
                            DataTable table = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_RepairItem", parameter);

                            List<SqlParameter> listStr2 = new List<SqlParameter>();
                            listStr2.Add(new SqlParameter("@CH_RepairID", hf.Value));
                            SqlParameter[] parameter2 = listStr2.ToArray();
                            DataTable tableHead = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_Repair", parameter2);

                            // A record adds no pages unless both item and header results have
                            // rows.
                            if (table.Rows.Count > 0 && tableHead.Rows.Count > 0)
                            {                              
                                 //每页20行，计算页码
                                double pageLong = Math.Ceiling(table.Rows.Count / 20.0F);
                                // Pages hold 20 items each. For example, 45 items give
                                // Math.Ceiling(45 / 20.0) = 3 pages. rowHeight 30 means each page
                                // spans rows startRow to startRow+30, with the footer at
                                // startRow+31.
                                int rowHeight = 30; 
                                // Runs once per page and redraws the full header each time, so
                                // every printed page stands alone.
                                for (int p = 1; p <= pageLong; p++)
                                {
                                    // These styles differ only in their CommonPrint.SetExcelStyle
                                    // arguments. style2 differs from style3 only in its first
                                    // border being Double and is used on the signature row.
                                    // tbstyle is size 11 黑体 for the form title.
                                    ICellStyle style3 = CommonPrint.SetExcelStyle(wk4, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                                    ICellStyle lineStyle = CommonPrint.SetExcelStyle(wk4, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                                    ICellStyle style2 = CommonPrint.SetExcelStyle(wk4, BorderStyle.Double, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                                    ICellStyle style = CommonPrint.SetExcelStyle(wk4, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                                    ICellStyle style4 = CommonPrint.SetExcelStyle(wk4, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Right, 10, true, false, "宋体");
                                    ICellStyle tbstyle = CommonPrint.SetExcelStyle(wk4, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 11, true, true, "黑体");
                                    // Creates 31 rows, startRow to startRow+30, each with columns
                                    // 0 to 15. The first row gets no borders and the rest get
                                    // style3.
                                    hssfsheet4 = ExcelCreateRow(hssfsheet4, wk4, startRow, int.Parse((startRow + rowHeight).ToString()), style3, 0, 15); //创建表格

                                    ////第一行
                                    CellRangeAddress region = new CellRangeAddress(startRow, startRow, 0, 4);
                                    // Row startRow has two merged cells: columns 0 to 4 and
                                    // columns 14 to 15.
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow).GetCell(0).SetCellValue("文件版本：1");
                                    hssfsheet4.GetRow(startRow).GetCell(0).CellStyle = style;

                                    region = new CellRangeAddress(startRow, startRow, 14, 15);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow).GetCell(14).SetCellValue("保管期限：5年");
                                    hssfsheet4.GetRow(startRow).GetCell(14).CellStyle = style4;

                                    // Rows startRow+1 to startRow+3, columns 0 to 3, form one
                                    // merged block for the logo.
                                    region = new CellRangeAddress(startRow + 1, startRow + 3, 0, 3);
                                    hssfsheet4.AddMergedRegion(region);

                                    IDrawing patriarch = hssfsheet4.CreateDrawingPatriarch();
                                    // The picture is anchored from column 0, row startRow+1 to
                                    // column 4, row startRow+4, so it fills the merged block
                                    // exactly.
                                    IClientAnchor anchor = patriarch.CreateAnchor(0, 0, 0, 0, 0, startRow + 1, 4, startRow + 4);
                                    IPicture picture = patriarch.CreatePicture(anchor, pictureIdx);

                                    region = new CellRangeAddress(startRow + 1, startRow + 1, 4, 15);
                                    hssfsheet4.AddMergedRegion(region);
                                    // The title rows span columns 4 to 15, beside the logo.
                                    hssfsheet4.GetRow(startRow + 1).GetCell(4).SetCellValue("示例实业集团管理体系");

                                    region = new CellRangeAddress(startRow + 2, startRow + 2, 4, 15);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 2).GetCell(4).SetCellValue("项目管理部焊缝检测委托单");
                                    hssfsheet4.GetRow(startRow + 2).GetCell(4).CellStyle = tbstyle;

                                    region = new CellRangeAddress(startRow + 3, startRow + 3, 4, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 3).GetCell(4).SetCellValue("记录编号");

                                    region = new CellRangeAddress(startRow + 3, startRow + 3, 6, 9);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 3).GetCell(6).SetCellValue("PMT-T10.326.06.040.2016");

                                    region = new CellRangeAddress(startRow + 3, startRow + 3, 10, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 3).GetCell(10).SetCellValue("使用单位");

                                    region = new CellRangeAddress(startRow + 3, startRow + 3, 13, 15);
                                    hssfsheet4.AddMergedRegion(region);
                                    // Row startRow+3 holds a label with its value, twice. The
                                    // value for the second pair is read from the UnitName column
                                    // of the header row.
                                    hssfsheet4.GetRow(startRow + 3).GetCell(13).SetCellValue(tableHead.Rows[0]["UnitName"].ToString()); //使用单位

                                    region = new CellRangeAddress(startRow + 4, startRow + 4, 0, 2);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 4).GetCell(0).SetCellValue("项目号");

                                    region = new CellRangeAddress(startRow + 4, startRow + 4, 3, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    // Rows startRow+4 to startRow+8 repeat three label/value
                                    // pairs: label in columns 0-2, value in 3-5; label in 6-7,
                                    // value in 8-12; label in 13-14, value in 15.
                                    hssfsheet4.GetRow(startRow + 4).GetCell(3).SetCellValue(tableHead.Rows[0]["ProjectCode"].ToString());

                                    region = new CellRangeAddress(startRow + 4, startRow + 4, 6, 7);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 4).GetCell(6).SetCellValue("项目名称"); //项目名称

                                    region = new CellRangeAddress(startRow + 4, startRow + 4, 8, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 4).GetCell(8).SetCellValue(tableHead.Rows[0]["ProjectName"].ToString());
                                    hssfsheet4.GetRow(startRow + 4).GetCell(8).CellStyle = lineStyle;

                                    region = new CellRangeAddress(startRow + 4, startRow + 4, 13, 14);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 4).GetCell(13).SetCellValue("委托单编号");
                                    // Column 15 is not merged here, so its value goes straight
                                    // into that single cell.
                                    hssfsheet4.GetRow(startRow + 4).GetCell(15).SetCellValue(tableHead.Rows[0]["CH_RepairNo"].ToString());//委托单编号

                                    region = new CellRangeAddress(startRow + 5, startRow + 5, 0, 2);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 5).GetCell(0).SetCellValue("区域号");

                                    region = new CellRangeAddress(startRow + 5, startRow + 5, 3, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 5).GetCell(3).SetCellValue(tableHead.Rows[0]["WorkAreaCode"].ToString());

                                    region = new CellRangeAddress(startRow + 5, startRow + 5, 6, 7);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 5).GetCell(6).SetCellValue("分项工程");

                                    region = new CellRangeAddress(startRow + 5, startRow + 5, 8, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    // The 分项工程 and 检测时机 values are written as empty strings,
                                    // leaving blanks on the form.
                                    hssfsheet4.GetRow(startRow + 5).GetCell(8).SetCellValue("");

                                    region = new CellRangeAddress(startRow + 5, startRow + 5, 13, 14);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 5).GetCell(13).SetCellValue("检测时机");
                                    hssfsheet4.GetRow(startRow + 5).GetCell(15).SetCellValue("");//检测时机

                                    region = new CellRangeAddress(startRow + 6, startRow + 6, 0, 2);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 6).GetCell(0).SetCellValue("检件编号");

                                    region = new CellRangeAddress(startRow + 6, startRow + 6, 3, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 6).GetCell(3).SetCellValue(tableHead.Rows[0]["ISO_IsoNo"].ToString());//ISO编号

                                    region = new CellRangeAddress(startRow + 6, startRow + 6, 6, 7);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 6).GetCell(6).SetCellValue("检件名称");

                                    region = new CellRangeAddress(startRow + 6, startRow + 6, 8, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 6).GetCell(8).SetCellValue(tableHead.Rows[0]["CH_ItemName"].ToString());

                                    region = new CellRangeAddress(startRow + 6, startRow + 6, 13, 14);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 6).GetCell(13).SetCellValue("热处理状态");
                                    hssfsheet4.GetRow(startRow + 6).GetCell(15).SetCellValue(tableHead.Rows[0]["IsHot"].ToString());//热处理状态

                                    region = new CellRangeAddress(startRow + 7, startRow + 7, 0, 2);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 7).GetCell(0).SetCellValue("检测方法");

                                    region = new CellRangeAddress(startRow + 7, startRow + 7, 3, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 7).GetCell(3).SetCellValue(tableHead.Rows[0]["NDT_Code"].ToString());

                                    region = new CellRangeAddress(startRow + 7, startRow + 7, 6, 7);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 7).GetCell(6).SetCellValue("焊接方法");

                                    region = new CellRangeAddress(startRow + 7, startRow + 7, 8, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 7).GetCell(8).SetCellValue(tableHead.Rows[0]["WME_Code"].ToString());

                                    region = new CellRangeAddress(startRow + 7, startRow + 7, 13, 14);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 7).GetCell(13).SetCellValue("坡口形式");
                                    hssfsheet4.GetRow(startRow + 7).GetCell(15).SetCellValue(tableHead.Rows[0]["JST_Code"].ToString());

                                    region = new CellRangeAddress(startRow + 8, startRow + 8, 0, 2);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 8).GetCell(0).SetCellValue("检测比例");

                                    region = new CellRangeAddress(startRow + 8, startRow + 8, 3, 5);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 8).GetCell(3).SetCellValue(tableHead.Rows[0]["NDTR_Name"].ToString());

                                    region = new CellRangeAddress(startRow + 8, startRow + 8, 6, 7);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 8).GetCell(6).SetCellValue("检测标准");

                                    region = new CellRangeAddress(startRow + 8, startRow + 8, 8, 12);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 8).GetCell(8).SetCellValue(tableHead.Rows[0]["CH_NDTCriteria"].ToString());

                                    region = new CellRangeAddress(startRow + 8, startRow + 8, 13, 14);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 8).GetCell(13).SetCellValue("合格级别");
                                    hssfsheet4.GetRow(startRow + 8).GetCell(15).SetCellValue(tableHead.Rows[0]["AcceptGrade"].ToString());

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 0, 1);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 9).GetCell(0).SetCellValue("委托人");
                                    // Every cell of each signature-row merge gets style2, not only
                                    // the first. This replaces the style3 that ExcelCreateRow set
                                    // on the hidden cells, so the border is consistent across the
                                    // whole merged span.
                                    hssfsheet4.GetRow(startRow + 9).GetCell(0).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(1).CellStyle = style2;

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 2, 4);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 9).GetCell(2).SetCellValue(tableHead.Rows[0]["TrustManName"].ToString());
                                    hssfsheet4.GetRow(startRow + 9).GetCell(2).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(3).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(4).CellStyle = style2;

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 5, 6);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 9).GetCell(5).SetCellValue("审核人");
                                    hssfsheet4.GetRow(startRow + 9).GetCell(5).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(6).CellStyle = style2;

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 7, 8);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 9).GetCell(7).SetCellValue(tableHead.Rows[0]["AuditManName"].ToString());
                                    hssfsheet4.GetRow(startRow + 9).GetCell(7).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(8).CellStyle = style2;

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 9, 11);
                                    hssfsheet4.AddMergedRegion(region);
                                    hssfsheet4.GetRow(startRow + 9).GetCell(9).SetCellValue("接收人");
                                    hssfsheet4.GetRow(startRow + 9).GetCell(9).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(10).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(11).CellStyle = style2;

                                    region = new CellRangeAddress(startRow + 9, startRow + 9, 12, 13);
                                    hssfsheet4.AddMergedRegion(region);
                                    // The receiver value stays empty. The date label and value sit
                                    // unmerged in columns 14 and 15.
                                    hssfsheet4.GetRow(startRow + 9).GetCell(12).SetCellValue("");//接收人
                                    hssfsheet4.GetRow(startRow + 9).GetCell(14).SetCellValue("日期");
                                    hssfsheet4.GetRow(startRow + 9).GetCell(15).SetCellValue(tableHead.Rows[0]["RepairTrustDate"].ToString());//日期
                                    hssfsheet4.GetRow(startRow + 9).GetCell(12).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(13).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(14).CellStyle = hssfsheet4.GetRow(startRow + 9).GetCell(15).CellStyle = style2;

                                    // Applies the same column merges to the table header row
                                    // (startRow+10) and to the 20 data rows after it (startRow+11
                                    // to startRow+30). Each row gets spans 1-3, 4-5, 6-7, 8-9,
                                    // 10-12 and 13-14; columns 0 and 15 stay single.
                                    for (int i = startRow + 10; i <= startRow + rowHeight; i++)
                                    {
                                        region = new CellRangeAddress(i, i, 1, 3);
                                        hssfsheet4.AddMergedRegion(region);

                                        region = new CellRangeAddress(i, i, 4, 5);
                                        hssfsheet4.AddMergedRegion(region);

                                        region = new CellRangeAddress(i, i, 6, 7);
                                        hssfsheet4.AddMergedRegion(region);

                                        region = new CellRangeAddress(i, i, 8, 9);
                                        hssfsheet4.AddMergedRegion(region);

                                        region = new CellRangeAddress(i, i, 10, 12);
                                        hssfsheet4.AddMergedRegion(region);

                                        region = new CellRangeAddress(i, i, 13, 14);
                                        hssfsheet4.AddMergedRegion(region);
                                    }
                                    // Items for page p run from index (p-1)*20 up to but not
                                    // including p*20. For 45 items, page 3 asks for 40..60 and
                                    // GetPageToTable trims it to 40..44.
                                    int r1 = p == 1 ? 0 : (p - 1) * 20;  //起始行数
                                    int r2 = p * 20;                     //结束行数                               
                                    // r2 is never 0 here, so GetPageToTable always returns a slice
                                    // rather than the whole table.
                                    DataTable printTable = GetPageToTable(table, r1, r2);
                                    //表格头
                                    hssfsheet4.GetRow(startRow + 10).GetCell(0).SetCellValue("序号"); //序号
                                    hssfsheet4.GetRow(startRow + 10).GetCell(1).SetCellValue("检测批号");
                                    hssfsheet4.GetRow(startRow + 10).GetCell(4).SetCellValue("检件编号");
                                    hssfsheet4.GetRow(startRow + 10).GetCell(6).SetCellValue("焊缝编号");
                                    hssfsheet4.GetRow(startRow + 10).GetCell(8).SetCellValue("焊工号");
                                    hssfsheet4.GetRow(startRow + 10).GetCell(10).SetCellValue("焊缝规格");                                  
                                    hssfsheet4.GetRow(startRow + 10).GetCell(13).SetCellValue("材质");
                                    hssfsheet4.GetRow(startRow + 10).GetCell(15).SetCellValue("备注");

                                    //表格列
                                    for (int rowIndex = 0; rowIndex < printTable.Rows.Count; rowIndex++)
                                    {
                                        // Data rows start one below the table header. The 20th
                                        // item (rowIndex 19) lands on startRow+30, the last row
                                        // ExcelCreateRow created.
                                        int r = startRow + 10 + 1 + rowIndex;
                                        hssfsheet4.GetRow(r).GetCell(0).SetCellValue(printTable.Rows[rowIndex]["Number"].ToString());//序号
                                        hssfsheet4.GetRow(r).GetCell(1).SetCellValue(printTable.Rows[rowIndex]["BatchCode"].ToString());//批号
                                        hssfsheet4.GetRow(r).GetCell(4).SetCellValue(printTable.Rows[rowIndex]["ISO_IsoNo"].ToString());//ISO编号
                                        hssfsheet4.GetRow(r).GetCell(6).SetCellValue(printTable.Rows[rowIndex]["JOT_JointNo"].ToString());//焊口号
                                        hssfsheet4.GetRow(r).GetCell(8).SetCellValue(printTable.Rows[rowIndex]["WED_Code"].ToString());//焊工号号
                                        hssfsheet4.GetRow(r).GetCell(10).SetCellValue(printTable.Rows[rowIndex]["JOT_JointDesc"].ToString());//焊缝规格
                                        hssfsheet4.GetRow(r).GetCell(13).SetCellValue(printTable.Rows[rowIndex]["STE_Code"].ToString());//材质
                                        hssfsheet4.GetRow(r).GetCell(15).SetCellValue(printTable.Rows[rowIndex]["CH_Remark"].ToString());//备注
                                    }

                                    ICellStyle footStyle = CommonPrint.SetExcelStyle(wk4, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                                    //第n页
                                    int i2 = int.Parse((startRow + rowHeight + 1).ToString());
                                    hssfsheet4.CreateRow(i2);
                                    hssfsheet4.CreateRow(i2).HeightInPoints = 21;
                                    for (int j = 0; j <= 15; j++)
                                    {
                                        hssfsheet4.GetRow(i2).CreateCell(j);
                                        hssfsheet4.GetRow(i2).GetCell(j).CellStyle = footStyle;
                                    }
                                    region = new CellRangeAddress(i2, i2, 14, 15);
                                    hssfsheet4.AddMergedRegion(region);
                                    // pageLong is a double but holds a whole number, so it prints
                                    // as, for example, "第 2 页 共 3 页".
                                    hssfsheet4.GetRow(i2).GetCell(14).SetCellValue(string.Format("第 {0} 页 共 {1} 页", p, pageLong));

                                    // A page uses 32 rows (31 table rows plus the footer), so the
                                    // next page starts right after the footer: 0, 32, 64 and so
                                    // on.
                                    startRow += int.Parse((rowHeight + 2).ToString());
                                }
                            }
                        }
                    }

                    // NPOI margins are in inches. They apply to the whole sheet, so they are set
                    // once after all pages are built.
                    hssfsheet4.SetMargin(MarginType.LeftMargin, 0.7); //页边距（左）
                    hssfsheet4.SetMargin(MarginType.RightMargin, 0.5); //页边距（右）
                    hssfsheet4.PrintSetup.Landscape = false; //true-页面打印方向为横向，false-页面打印方向为纵向，默认false;
                    hssfsheet4.PrintSetup.PaperSize = 9; //A4纸
                    // Asks Excel to recalculate formulas when it opens the file. This sheet writes
                    // only plain values.
                    hssfsheet4.ForceFormulaRecalculation = true;

                    // The using block closes the stream before the file is measured below, so its
                    // length includes all written data.
                    using (FileStream fileStream = System.IO.File.OpenWrite(newUrl))
                    {
                        wk4.Write(fileStream);   //向打开的这个文件中写入数据
                    }
                   
                    // The saved file's length is sent as Content-Length, and the file itself
                    // becomes the response body.
                    System.IO.FileInfo excelFile = new System.IO.FileInfo(newUrl);
                    Response.Clear();
                    Response.Charset = "GB2312";
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    //附件头 
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("返修焊缝委托单.xlsx"));
                    // 获取或设置与客户端连接的HTTP输出流的长度
                    Response.AddHeader("Content-Length", excelFile.Length.ToString());
                    // 获取或设置调用 Write 方法输出的 HTTP 内容的 MIME 类型。
                    Response.ContentType = "application/ms-excel";
                    // 将文件直接写入 HTTP 响应输出流
                    Response.WriteFile(excelFile.FullName);
                    // Response.End stops the page there, so no page markup follows the file in the
                    // response.
                    Response.End();
                }
            }
        }

        /// <summary>
        /// 表格创建行列
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows"></param>
        /// <param name="eRows"></param>
        /// <param name="style"></param>
        /// <param name="cStart"></param>
        /// <param name="cEnd"></param>
        /// <param name="ptype"></param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, int ptype = 1)
        {
            // The header row of a block is styled with noBorderstyle, a size-7 font with no
            // borders. Every other row uses the style passed in.
            ICellStyle noBorderstyle = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 7, true, false, "宋体");
            // eRows is inclusive. With sRows 0 and eRows 30 the loop makes 31 rows.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                // Heights by offset from sRows: 0 → 19.5, 1 → 20.3, 2 → 31.5 (title), 3 → 21.8, 5
                // → 21, 6 to 9 → 21.8, 10 → 25.5. Offset 4 and every row from 11 on fall to the
                // default of 22.5.
                ws.GetRow(i).HeightInPoints = (i == sRows) ? 19.5F : (i == sRows + 1) ? 20.3F : (i == sRows + 2) ? 31.5F : (i == sRows + 3) ? 21.8F :
                    (i == sRows + 5) ? 21F : (i == sRows + 6) ? 21.8F : (i == sRows + 7) ? 21.8F : (i == sRows + 8) ? 21.8F : (i == sRows + 9) ? 21.8F
                    : (i == sRows + 10) ? 25.5F : 22.5F;

                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    // Every column from cStart to cEnd gets a cell, so later GetCell calls in that
                    // range find a cell to write into.
                    ws.GetRow(i).GetCell(j).CellStyle = i == sRows ? noBorderstyle : style;
                }
            }
            // Returns the same sheet it was given, with the new rows added.
            return ws;
        }

        /// <summary>
        /// Returns rows StartNum through EndNum-1 of dt as a new table with the same columns.
        /// </summary>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 returns the input as is, even when it is null, so the null check
            // below only applies to non-zero ends.
            if (EndNum == 0)
                return dt;

            if (dt == null)
                return new DataTable();

            // Copy then Clear keeps the column schema without any rows, so copied rows can be
            // added by column name.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // A start at or past the row count gives an empty table with the schema, not an error.
            if (StartNum >= dt.Rows.Count)
                return newdt;

            // Clamps the end to the row count. For example, 45 rows with StartNum 40 and EndNum 60
            // copy rows 40 to 44.
            if (EndNum > dt.Rows.Count)
                EndNum = dt.Rows.Count;

            // Each value is copied column by column into a new row of newdt, so the result's rows
            // do not belong to dt.
            for (int i = StartNum; i <= EndNum - 1; i++)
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
