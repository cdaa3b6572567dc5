/*
 * Lists the current user's projects in Grid1, shows the clicked project's isometric drawings in
 * Grid2, and exports the chosen drawings' welding joint records as an .xlsx download. Row clicks
 * and Grid2 sorting pass Grid1.SelectedRowID into BindGrid1, which ticks every drawing it loads.
 * The export button reads each ticked Grid2 row's hidden drawing id and project name and runs a
 * stored procedure per drawing. It then lays the returned joints out on one sheet as a first page
 * of 11 rows followed by continuation pages of 16 rows. A running start row shared across drawings
 * stacks all pages vertically, with ExcelCreateRowTitle, ExcelCreateRow and GetPageToTable
 * building the header rows, the data rows and each page's slice of joints.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using System.Data.SqlClient;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using NPOI.HSSF.UserModel;
using System.Text;

using NPOI.SS.Util;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class WeldingRecordPrint : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; on postbacks each event handler rebinds the grid it
            // affects.
            if (!IsPostBack)
            {
                BindGrid();
            }
        }
        #endregion

        #region 绑定跟踪数据信息
        /// <summary>
        /// 绑定跟踪数据信息
        /// </summary>
        public void BindGrid()
        {
            // Starts from the projects the current user is attached to; the second argument is
            // passed through to the service unchanged.
            var list = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // An empty filter keeps every project; otherwise the trimmed text must appear anywhere
            // in ProjectCode, so "12" matches both "A12" and "120".
            if (!string.IsNullOrEmpty(txtProjectCode.Text))
            {
                list = list.Where(e => e.ProjectCode.Contains(txtProjectCode.Text.Trim())).ToList();
            }

            // The total count is set before paging so the pager can show the full number of pages
            // while only one page of rows is bound.
            Grid1.RecordCount = list.Count;

            var table = GetPagedDataTable(Grid1, list);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Loads every drawing of the given project joined with that project's code, names and
        /// dates, passing the id as a SQL parameter; the export later reads the drawing id and
        /// project name back from hidden fields in Grid2's rows.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            string sqlString = "select a.ISO_ID,a.ISO_IsoNo,b.ProjectCode,b.ProjectName,b.ShortName,b.StartDate,b.EndDate from HJGL_PW_IsoInfo as a inner join Base_Project as b on a.ProjectId=b.ProjectId where a.ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(sqlString, parameter);

            DataView view1 = table.DefaultView;
            // Sorting is applied only when Grid2 has a sort field and the query returned rows;
            // field and direction go straight into the DataView sort expression, such as
            // "ISO_IsoNo ASC".
            if (!string.IsNullOrEmpty(Grid2.SortField))
            {
                if (view1.Count > 0)
                {
                    view1.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
                }
            }
            // ToTable materialises the view so the grid receives the rows in sorted order.
            var tableone = view1.ToTable();
            Grid2.DataSource = tableone;
            Grid2.DataBind();
            // Every loaded drawing starts ticked, so the export covers the whole project unless
            // the user unticks rows.
            Grid2.SelectAllRows();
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
            // Stores the requested page on the grid before rebinding, because BindGrid hands Grid1
            // itself to the paging helper.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 重新计算每页大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must parse as an integer or Convert.ToInt32 throws; the list is
            // rebound at the new size from the current page index.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // A plain rebind of the project list picks up the new sort.
            BindGrid();
        }

        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // Reloads the drawings of the project currently selected in Grid1 so BindGrid1 can
            // apply Grid2's new sort; this also ticks all rows again.
            BindGrid1(Grid1.SelectedRowID);
        }

        #endregion

        #region 选择
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Shows the clicked project's drawings in the lower grid, replacing any previous
            // project's drawings and selection.
            BindGrid1(Grid1.SelectedRowID);
        }
        /// <summary>
        /// Formatting helper for grid bindings: a null value gives an empty string, any other value
        /// is converted from its string form by the joint service.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string txt = string.Empty;
            if (ProessTypes != null)
            {
                txt = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return txt;
        }
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the project list after the pop-up window closes.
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
            // Rebinds with the code filter from the text box; the current page index is left as it
            // is.
            this.BindGrid();
        }
        #endregion

        #region 打印按钮
        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWeldingRecord_Click(object sender, EventArgs e)
        {

            // Exporting needs at least one ticked drawing; otherwise a warning is shown and no
            // file is written.
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }

            // Each export gets its own folder under File\Excel named from the current time down to
            // the second, and the workbook is saved there as out.xlsx.
            string path = Server.MapPath("~/") + "File\\Excel\\";
            string newUrl = path + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(newUrl))
            {
                Directory.CreateDirectory(newUrl);
            }
            string strUrl = newUrl + "out.xlsx";

            if (Grid2.Rows.Count > 0)
            {
                // num is the sheet row where the next page block begins; it is shared by all
                // ticked drawings, so their pages stack down one sheet.
                int num = 0;
                XSSFWorkbook wk = new XSSFWorkbook();
                XSSFSheet sheet = (XSSFSheet)wk.CreateSheet("焊接工作记录");
                // Widths are in 1/256ths of a character; the 13 columns 0–12 carry the whole form,
                // with columns 0–1, 8–9 and 10–11 merged in pairs.
                sheet.SetColumnWidth(0, 2209);
                sheet.SetColumnWidth(1, 2209);
                sheet.SetColumnWidth(2, 1697);
                sheet.SetColumnWidth(3, 2721);
                sheet.SetColumnWidth(4, 3825);
                sheet.SetColumnWidth(5, 5391);
                sheet.SetColumnWidth(6, 2209);
                sheet.SetColumnWidth(7, 2209);
                sheet.SetColumnWidth(8, 2209);
                sheet.SetColumnWidth(9, 2209);
                sheet.SetColumnWidth(10, 2209);
                sheet.SetColumnWidth(11, 1380);
                sheet.SetColumnWidth(12, 3528);
                for (int i = 0; i < Grid2.Rows.Count; i++)
                {
                    // Only ticked rows are exported; the loop index doubles as the grid row index.
                    if (Grid2.SelectedRowIndexArray.Contains(i))
                    {
                        //id
                        System.Web.UI.WebControls.HiddenField HidISO_ID = Grid2.Rows[i].FindControl("hidISO_ID") as System.Web.UI.WebControls.HiddenField;
                        //工程名称
                        System.Web.UI.WebControls.HiddenField HidProjectName = Grid2.Rows[i].FindControl("hidProjectName") as System.Web.UI.WebControls.HiddenField;

                        // Each drawing's joints come from the stored procedure keyed by the hidden
                        // drawing id, with @Flag always sent as "0" here.
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@IsoId", HidISO_ID.Value));
                        listStr.Add(new SqlParameter("@Flag", "0"));

                        SqlParameter[] parameter = listStr.ToArray();
                        DataTable table = SQLHelper.GetDataTableRunProc("HJGL_spJointWorkRecordNew", parameter);
                        // A drawing whose procedure returns no rows produces no page and leaves
                        // num unchanged.
                        if (table.Rows.Count > 0)
                        {
                            NPOI.SS.Util.CellRangeAddress cia;
                            // s will hold this drawing's page count, and f the offset added to a
                            // page's last data row to find the next block's start row.
                            double s = 0;
                            int f = 0;
                            //1 最外层的单元格样式
                            ICellStyle style = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                            //里面单元格样式
                            ICellStyle style1 = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                            //右下子单元格样式
                            ICellStyle style2 = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 10, true, false, "宋体");
                            //表头单元格样式
                            ICellStyle style3 = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 16, true, true, "宋体");

                            // One page holds up to 11 joints, two pages up to 27, and each further
                            // page 16 more: 40 joints give ceil(13/16) + 2 = 3 pages, 28 joints
                            // give ceil(1/16) + 2 = 3.
                            s = table.Rows.Count <= 11 ? 1 : (table.Rows.Count > 11 && table.Rows.Count <= 27 ? 2 : Math.Ceiling(((float)(table.Rows.Count - 27) / 16)) + 2);
                            for (int pp = 1; pp <= s; pp++)
                            {
                                // z and w bound the half-open range of joint rows for this page;
                                // sr and er are the inclusive sheet rows that receive them.
                                int z = 0;
                                int w = 0;
                                int sr = 0;
                                int er = 0;
                                if (pp == 1)
                                {
                                    // The first page adds five signature rows after its data plus
                                    // two empty rows, so the next block starts eight rows below
                                    // er.
                                    f = 8;

                                    //创建行数
                                    sheet = ExcelCreateRowTitle(sheet, wk, num, num + 2, style, 0, 12);

                                    // The first page takes joints 0–10 into sheet rows
                                    // num+3..num+13, exactly 11 rows.
                                    z = 0;
                                    w = 11;
                                    sr = num + 3;
                                    er = num + 13;

                                    //标题
                                    cia = new CellRangeAddress(num, num + 1, 0, 2);
                                    // Rows num and num+1 merge over columns 0–2 for the form code,
                                    // and over columns 3–8 for the title in the larger header
                                    // style.
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(0).SetCellValue("SH/T 3503-J415-1");
                                    cia = new CellRangeAddress(num, num + 1, 3, 8);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(3).SetCellValue("管道焊接工作记录");
                                    sheet.GetRow(num).GetCell(3).CellStyle = style3;

                                    // The right side pairs a label merged over columns 9–10 with a
                                    // value merged over 11–12, on each of the two title rows.
                                    cia = new CellRangeAddress(num, num, 9, 10);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(9).SetCellValue("工程名称：");
                                    cia = new CellRangeAddress(num, num, 11, 12);
                                    sheet.AddMergedRegion(cia);
                                    // Column 10 is the right half of the label merge; style2 gives
                                    // it a different border set from the outer style.
                                    sheet.GetRow(num).GetCell(10).CellStyle = style2;
                                    // The project name comes from the drawing row's hidden field,
                                    // not from the query result.
                                    sheet.GetRow(num).GetCell(11).SetCellValue(HidProjectName.Value);
                                    sheet.GetRow(num).GetCell(11).CellStyle = style1;

                                    cia = new CellRangeAddress(num + 1, num + 1, 9, 10);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 1).GetCell(9).SetCellValue("单位工程名称：");
                                    cia = new CellRangeAddress(num + 1, num + 1, 11, 12);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 1).GetCell(10).CellStyle = style2;
                                    // The unit-project value is fixed text rather than data from
                                    // the drawing.
                                    sheet.GetRow(num + 1).GetCell(11).SetCellValue("管道");
                                    sheet.GetRow(num + 1).GetCell(11).CellStyle = style1;

                                    //表1
                                    sheet.GetRow(num + 2).GetCell(0).SetCellValue("管道编号/单线号");
                                    // The column headings use the same merges as the data rows
                                    // built by ExcelCreateRow, so each label sits over its values.
                                    cia = new CellRangeAddress(num + 2, num + 2, 0, 1);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(2).SetCellValue("焊口\n编号");
                                    sheet.GetRow(num + 2).GetCell(3).SetCellValue("焊工\n代号");
                                    sheet.GetRow(num + 2).GetCell(4).SetCellValue("规格\nmm");
                                    sheet.GetRow(num + 2).GetCell(5).SetCellValue("材质");
                                    sheet.GetRow(num + 2).GetCell(6).SetCellValue("焊接位置");
                                    sheet.GetRow(num + 2).GetCell(7).SetCellValue("焊接方法");
                                    sheet.GetRow(num + 2).GetCell(8).SetCellValue("焊材牌号");
                                    cia = new CellRangeAddress(num + 2, num + 2, 8, 9);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(10).SetCellValue("实际预热\n温度℃");
                                    cia = new CellRangeAddress(num + 2, num + 2, 10, 11);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(12).SetCellValue("焊接日期");

                                }
                                else
                                {
                                    // Continuation pages have no signature block, so the next
                                    // block starts two rows below er, leaving one empty row.
                                    f = 2;

                                    //创建行数
                                    sheet = ExcelCreateRowTitle(sheet, wk, num, num + 3, style, 0, 12);

                                    // Page pp takes joints from 11 + 16(pp−2) up to 11 + 16(pp−1):
                                    // page 2 gets 11–26 and page 3 gets 27–42.
                                    int o = (pp - 1) * 16;
                                    z = 11 + ((pp - 2) * 16);
                                    w = 11 + o;
                                    sr = num + 3;
                                    // A continuation page has 16 data rows, num+3..num+18.
                                    er = num + 18;

                                    //标题
                                    cia = new CellRangeAddress(num, num + 1, 0, 2);
                                    sheet.AddMergedRegion(cia);
                                    // Continuation pages carry their own form code and a title
                                    // marked as continued; the rest of the header repeats the
                                    // first page's layout.
                                    sheet.GetRow(num).GetCell(0).SetCellValue("SH/T 3503-J415-2");
                                    cia = new CellRangeAddress(num, num + 1, 3, 8);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(3).SetCellValue("管道焊接工作记录（续）");
                                    sheet.GetRow(num).GetCell(3).CellStyle = style3;

                                    cia = new CellRangeAddress(num, num, 9, 10);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(9).SetCellValue("工程名称：");
                                    cia = new CellRangeAddress(num, num, 11, 12);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num).GetCell(10).CellStyle = style2;
                                    sheet.GetRow(num).GetCell(11).SetCellValue(HidProjectName.Value);
                                    sheet.GetRow(num).GetCell(11).CellStyle = style1;

                                    cia = new CellRangeAddress(num + 1, num + 1, 9, 10);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 1).GetCell(9).SetCellValue("单位工程名称：");
                                    cia = new CellRangeAddress(num + 1, num + 1, 11, 12);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 1).GetCell(10).CellStyle = style2;
                                    sheet.GetRow(num + 1).GetCell(11).SetCellValue("管道");
                                    sheet.GetRow(num + 1).GetCell(11).CellStyle = style1;

                                    //表1
                                    sheet.GetRow(num + 2).GetCell(0).SetCellValue("管道编号/单线号");
                                    cia = new CellRangeAddress(num + 2, num + 2, 0, 1);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(2).SetCellValue("焊口\n编号");
                                    sheet.GetRow(num + 2).GetCell(3).SetCellValue("焊工\n代号");
                                    sheet.GetRow(num + 2).GetCell(4).SetCellValue("规格\nmm");
                                    sheet.GetRow(num + 2).GetCell(5).SetCellValue("材质");
                                    sheet.GetRow(num + 2).GetCell(6).SetCellValue("焊接位置");
                                    sheet.GetRow(num + 2).GetCell(7).SetCellValue("焊接方法");
                                    sheet.GetRow(num + 2).GetCell(8).SetCellValue("焊材牌号");
                                    cia = new CellRangeAddress(num + 2, num + 2, 8, 9);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(10).SetCellValue("实际预热\n温度℃");
                                    cia = new CellRangeAddress(num + 2, num + 2, 10, 11);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(num + 2).GetCell(12).SetCellValue("焊接日期");
                                }

                                //创建单元格
                                sheet = ExcelCreateRow(sheet, wk, sr, er, style, 0, 12);

                                // The slice holds joints z..w−1, cut short at the end of the
                                // table.
                                DataTable dt = GetPageToTable(table, z, w);
                                for (int q = 0; q < dt.Rows.Count; q++)
                                {
                                    // Slice row q lands on sheet row sr+q; columns 1, 9 and 11 get
                                    // no value because they are the right halves of merged pairs.
                                    int tb = sr + q;

                                    //表1
                                    sheet.GetRow(tb).GetCell(0).SetCellValue(dt.Rows[q]["ISO_IsoNo"].ToString());
                                    sheet.GetRow(tb).GetCell(2).SetCellValue(dt.Rows[q]["JOT_JointNo"].ToString());
                                    sheet.GetRow(tb).GetCell(3).SetCellValue(dt.Rows[q]["WED_Code"].ToString());
                                    sheet.GetRow(tb).GetCell(4).SetCellValue(dt.Rows[q]["JOT_JointDesc"].ToString());
                                    sheet.GetRow(tb).GetCell(5).SetCellValue(dt.Rows[q]["STE_Code"].ToString());
                                    sheet.GetRow(tb).GetCell(6).SetCellValue(dt.Rows[q]["weldLocal"].ToString());
                                    sheet.GetRow(tb).GetCell(7).SetCellValue(dt.Rows[q]["WME_Name"].ToString());
                                    sheet.GetRow(tb).GetCell(8).SetCellValue(dt.Rows[q]["WMT_MatName"].ToString());
                                    sheet.GetRow(tb).GetCell(10).SetCellValue(dt.Rows[q]["JOT_PrepareTemp"].ToString());
                                    sheet.GetRow(tb).GetCell(12).SetCellValue(dt.Rows[q]["WeldDate"].ToString());
                                }

                                // Only the first page of each drawing gets the signature block, in
                                // rows er+1..er+5.
                                if (pp == 1)
                                {
                                    ICellStyle style1_2 = CommonPrint.SetExcelStyle(wk, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                                    int w1 = 0;
                                    sheet.CreateRow(er + 1);
                                    sheet.CreateRow(er + 1).HeightInPoints = 21;
                                    sheet.CreateRow(er + 2);
                                    sheet.CreateRow(er + 2).HeightInPoints = 21;
                                    sheet.CreateRow(er + 3);
                                    sheet.CreateRow(er + 3).HeightInPoints = 21;
                                    sheet.CreateRow(er + 4);
                                    sheet.CreateRow(er + 4).HeightInPoints = 21;
                                    sheet.CreateRow(er + 5);
                                    sheet.CreateRow(er + 5).HeightInPoints = 21;
                                    // Row er+1 takes the outer bordered style for the three party
                                    // headings, rows er+2..er+4 start borderless, and row er+5
                                    // gets its styles cell by cell below.
                                    for (int i1 = 0; i1 <= 12; i1++)
                                    {
                                        sheet.GetRow(er + 1).CreateCell(i1);
                                        sheet.GetRow(er + 1).GetCell(i1).CellStyle = style;

                                        sheet.GetRow(er + 2).CreateCell(i1);
                                        sheet.GetRow(er + 2).GetCell(i1).CellStyle = style1_2;
                                        sheet.GetRow(er + 3).CreateCell(i1);
                                        sheet.GetRow(er + 3).GetCell(i1).CellStyle = style1_2;
                                        sheet.GetRow(er + 4).CreateCell(i1);
                                        sheet.GetRow(er + 4).GetCell(i1).CellStyle = style1_2;
                                        sheet.GetRow(er + 5).CreateCell(i1);
                                        w1 += 1;
                                    }

                                    // These variants differ only in which border arguments are
                                    // thin and in alignment; placed on chosen cells they draw the
                                    // outlines of the signature boxes on otherwise borderless
                                    // rows.
                                    ICellStyle style3_1 = CommonPrint.SetExcelStyle(wk, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Right, 10, true, false, "宋体");
                                    ICellStyle style3_2 = CommonPrint.SetExcelStyle(wk, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");
                                    ICellStyle style3_3 = CommonPrint.SetExcelStyle(wk, BorderStyle.None, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Right, 10, true, false, "宋体");
                                    ICellStyle style3_4 = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Right, 10, true, false, "宋体");
                                    ICellStyle style3_5 = CommonPrint.SetExcelStyle(wk, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Right, 10, true, false, "宋体");

                                    // The three party headings split the width into columns 0–3,
                                    // 4–7 and 8–12, and the signature and date cells below follow
                                    // the same split.
                                    cia = new CellRangeAddress(er + 1, er + 1, 0, 3);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 1).GetCell(0).SetCellValue("建设/监理单位");

                                    cia = new CellRangeAddress(er + 1, er + 1, 4, 7);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 1).GetCell(4).SetCellValue("总承包单位");

                                    cia = new CellRangeAddress(er + 1, er + 1, 8, 12);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 1).GetCell(8).SetCellValue("施工单位");

                                    sheet.GetRow(er + 2).GetCell(0).SetCellValue("专业工程师：");
                                    sheet.GetRow(er + 2).GetCell(0).CellStyle = style3_2;
                                    cia = new CellRangeAddress(er + 2, er + 2, 0, 1);
                                    sheet.AddMergedRegion(cia);

                                    sheet.GetRow(er + 2).GetCell(4).SetCellValue("专业工程师：");
                                    sheet.GetRow(er + 2).GetCell(4).CellStyle = style3_1;
                                    cia = new CellRangeAddress(er + 2, er + 2, 8, 9);
                                    sheet.AddMergedRegion(cia);

                                    sheet.GetRow(er + 2).GetCell(8).SetCellValue("记录人：");
                                    sheet.GetRow(er + 2).GetCell(8).CellStyle = style3_1;
                                    // Column 12 takes style3_3 on each signature row so the
                                    // contractor box keeps an edge on its far side.
                                    sheet.GetRow(er + 2).GetCell(12).CellStyle = style3_3;

                                    sheet.GetRow(er + 3).GetCell(0).CellStyle = style3_1;
                                    sheet.GetRow(er + 3).GetCell(4).CellStyle = style3_1;
                                    cia = new CellRangeAddress(er + 3, er + 3, 8, 9);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 3).GetCell(8).SetCellValue("质量检查员：");
                                    sheet.GetRow(er + 3).GetCell(8).CellStyle = style3_1;
                                    sheet.GetRow(er + 3).GetCell(12).CellStyle = style3_3;

                                    sheet.GetRow(er + 4).GetCell(0).CellStyle = style3_1;
                                    sheet.GetRow(er + 4).GetCell(4).CellStyle = style3_1;
                                    cia = new CellRangeAddress(er + 4, er + 4, 8, 9);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 4).GetCell(8).SetCellValue("焊接责任工程师：");
                                    sheet.GetRow(er + 4).GetCell(8).CellStyle = style3_1;
                                    sheet.GetRow(er + 4).GetCell(12).CellStyle = style3_3;

                                    sheet.GetRow(er + 5).GetCell(0).SetCellValue("日期：");
                                    sheet.GetRow(er + 5).GetCell(0).CellStyle = style3_4;

                                    cia = new CellRangeAddress(er + 5, er + 5, 1, 3);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 5).GetCell(1).SetCellValue("年        月        日");
                                    ICell cell = sheet.GetRow(er + 5).GetCell(1);
                                    ICell cell1 = sheet.GetRow(er + 5).GetCell(2);
                                    sheet.GetRow(er + 5).GetCell(3).CellStyle = style3_5;
                                    // All three cells of the merged date region 1–3 take column
                                    // 3's style, so the whole merged area shows the same borders.
                                    cell1.CellStyle = cell.CellStyle = sheet.GetRow(er + 5).GetCell(3).CellStyle;

                                    sheet.GetRow(er + 5).GetCell(4).SetCellValue("日期：");
                                    sheet.GetRow(er + 5).GetCell(4).CellStyle = style3_4;

                                    cia = new CellRangeAddress(er + 5, er + 5, 5, 7);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 5).GetCell(5).SetCellValue("           年           月           日");
                                    ICell cell2 = sheet.GetRow(er + 5).GetCell(5);
                                    ICell cell3 = sheet.GetRow(er + 5).GetCell(6);
                                    sheet.GetRow(er + 5).GetCell(7).CellStyle = style3_5;
                                    cell3.CellStyle = cell2.CellStyle = sheet.GetRow(er + 5).GetCell(7).CellStyle;

                                    cia = new CellRangeAddress(er + 5, er + 5, 8, 9);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 5).GetCell(8).SetCellValue("日期：");
                                    ICell cell5 = sheet.GetRow(er + 5).GetCell(8);
                                    sheet.GetRow(er + 5).GetCell(9).CellStyle = style3_4;
                                    // Cell 8 takes column 9's style so the merged 8–9 label is
                                    // bordered as one piece.
                                    cell5.CellStyle = sheet.GetRow(er + 5).GetCell(9).CellStyle;

                                    cia = new CellRangeAddress(er + 5, er + 5, 10, 12);
                                    sheet.AddMergedRegion(cia);
                                    sheet.GetRow(er + 5).GetCell(10).SetCellValue("年        月        日");
                                    ICell cell7 = sheet.GetRow(er + 5).GetCell(10);
                                    ICell cell8 = sheet.GetRow(er + 5).GetCell(11);
                                    sheet.GetRow(er + 5).GetCell(12).CellStyle = style3_5;
                                    cell8.CellStyle = cell7.CellStyle = sheet.GetRow(er + 5).GetCell(12).CellStyle;
                                }

                                // Moves the start row past this page: starting at num 0, the first
                                // page ends at er 13 and the next block begins at row 21; a
                                // continuation page ending at row 39 moves num to 41.
                                num = er + f;
                            }
                        }
                    }
                }

                // Print settings apply once to the whole sheet after all drawings are laid out;
                // landscape with paper size code 9, which is A4 in the spreadsheet paper-size
                // codes.
                sheet.SetMargin(MarginType.LeftMargin, 0.6);
                sheet.SetMargin(MarginType.RightMargin, 0.2);
                sheet.PrintSetup.Landscape = true;
                sheet.PrintSetup.PaperSize = 9;
                sheet.ForceFormulaRecalculation = true;

                // The workbook is saved to disk first so its length can be sent as Content-Length
                // and the file then streamed back.
                using (FileStream objFileStream = File.OpenWrite(strUrl))
                {
                    wk.Write(objFileStream);
                }
                //创建好之后下载
                System.IO.FileInfo file = new System.IO.FileInfo(strUrl);
                // Clears buffered page output so the response body holds only the workbook.
                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;

                // The download name is URL-encoded so its Chinese characters survive in the
                // header; the file on disk keeps the name out.xlsx.
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("管道焊接记录.xlsx"));
                Response.AddHeader("Content-Length", file.Length.ToString());
                Response.ContentType = "application/ms-excel";
                Response.WriteFile(file.FullName);

                //页面加载症结，直接结束进程
                Response.End();
            }
        }

        /// <summary>
        /// Creates rows sRows..eRows inclusive with cells cStart..cEnd in one style and returns the
        /// same sheet; the first three rows get heights of 30, 27 and 28 points and any later rows
        /// 24.
        /// </summary>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            for (int i = sRows; i <= eRows; i++)
            {
                //填充数据
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = (float)(i == sRows ? 30 : (i == sRows + 1 ? 27 : (i == sRows + 2 ? 28 : 24)));
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
            }
            return ws;
        }
        /// <summary>
        /// Creates 24-point rows sRows..eRows inclusive with styled cells cStart..cEnd and merges
        /// columns 0–1, 8–9 and 10–11 on each row to match the header layout, returning the same
        /// sheet.
        /// </summary>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            NPOI.SS.Util.CellRangeAddress cia;
            for (int i = sRows; i <= eRows; i++)
            {
                //填充数据
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 24;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
                //合并单元格与设置
                cia = new CellRangeAddress(i, i, 0, 1);
                ws.AddMergedRegion(cia);
                cia = new CellRangeAddress(i, i, 8, 9);
                ws.AddMergedRegion(cia);
                cia = new CellRangeAddress(i, i, 10, 11);
                ws.AddMergedRegion(cia);
            }
            return ws;
        }

        /// <summary>
        /// Returns rows StartNum..EndNum−1 of dt in a new table with the same columns; an EndNum of
        /// 0 returns dt itself, before the null check, and a null dt otherwise gives an empty
        /// table. A 30-row table with 27 and 43 yields rows 27–29.
        /// </summary>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            if (EndNum == 0) return dt;

            if (dt == null)
            {
                //数据源等于NULL
                return new DataTable();
            }
            // Copy followed by Clear keeps the column schema but drops the rows, so the copied
            // rows fit column for column.
            DataTable newdt = dt.Copy();
            newdt.Clear();    //copy dt的框架

            if (StartNum >= dt.Rows.Count)    //源表记录数小于等于开始记录数,返回空的数据集
            {
                return newdt;
            }

            // Clamping lets the last page ask for a full 16 rows past the end of the table.
            if (EndNum > dt.Rows.Count) EndNum = dt.Rows.Count;

            for (int rowid = StartNum; rowid <= EndNum - 1; rowid++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[rowid];
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are copied column by column by name into the new row, which is then
                    // appended.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion
    }
}
