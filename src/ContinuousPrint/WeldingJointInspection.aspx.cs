/*
 * Lists the projects the current user is on, shows the visually checked weld batch groups of a
 * clicked project, and exports the chosen groups as an .xlsx inspection-record sheet for download.
 * Page_Load and the search, paging and window handlers call BindGrid for the project grid; a row
 * click or a Grid2 sort calls BindGrid1 with Grid1's selected row id as the project id. The export
 * handler reads key values from hidden fields in each selected Grid2 row and calls a stored
 * procedure for that group's joint rows. It then draws pages of 11 joints each, every page with a
 * title block, detail grid and sign-off rows. The counter rowTemp is shared across all groups and
 * pages, so every page is stacked down one sheet before the file is saved and streamed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Newtonsoft.Json.Linq;
using FineUIPro.Web.common;
using BLL.Common;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using System.IO;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class WeldingJointInspection : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; on postbacks the event handlers rebind, so the grid
            // is not redrawn twice or reset before a handler runs.
            if (!IsPostBack)
            {
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        public void BindGrid()
        {
            // The project list is fetched for the current user first; the code filter below is
            // applied in memory to that list, not in the query.
            var ProjectData = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The check uses the untrimmed text but the filter uses the trimmed text, so a box
            // holding only spaces passes the check and trims to an empty string, which every code
            // contains; nothing is then filtered.
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                ProjectData = ProjectData.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            // RecordCount is set from the whole filtered list before the page is cut, so the pager
            // can work out the number of pages rather than seeing only the rows of one page.
            Grid1.RecordCount = ProjectData.Count();
            var table = this.GetPagedDataTable<Model.Base_Project>(Grid1, ProjectData);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 绑定Grid1
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            // The inner query keeps only batch detail rows that have a visual check date and
            // groups them by project, joint type group, check date and NDT rate id, so each Grid2
            // row stands for one distinct combination of those values rather than for one joint.
            // The outer joins add the project code and name and the rate name. The CASE turns
            // groups '1', '2' and '3' into labels; any other group value gives a NULL JointType.
            // The project filter is applied outside the grouping.
            string sql = @" SELECT v.ProjectId,project.ProjectCode,project.ProjectName,v.JOTY_Group,
                                      (CASE WHEN v.JOTY_Group='1' THEN '对接焊缝' WHEN v.JOTY_Group='2' THEN '角焊缝' 
                                            WHEN v.JOTY_Group='3' THEN '支管连接焊缝' END) AS JointType,
                                     v.VICheckDate,v.NDTR_ID,rate.NDTR_Name
                                FROM
                                  (SELECT batch.ProjectId,batchDetail.VICheckDate,batch.NDTR_ID,jointType.JOTY_Group
                                     FROM  dbo.HJGL_BO_BatchDetail batchDetail
                                           LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId=batchDetail.BatchId
                                           LEFT JOIN dbo.HJGL_PW_JointInfo joint ON joint.JOT_ID=batchDetail.JOT_ID
                                           LEFT JOIN dbo.HJGL_BS_JointType jointType ON jointType.JOTY_ID = joint.JOTY_ID
                                    WHERE BatchDetail.VICheckDate IS NOT NULL
                                         GROUP BY batch.ProjectId,jointType.JOTY_Group,batchDetail.VICheckDate,batch.NDTR_ID) v
                                   LEFT JOIN dbo.Base_Project project ON project.ProjectId = v.ProjectId
                                   LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = v.NDTR_ID    
                               where v.ProjectId= @ProjectId";
            // The project id goes in as a SQL parameter rather than being pasted into the text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
            SqlParameter[] parameter = listStr.ToArray();
            var table = SQLHelper.GetDataTableRunText(sql, parameter);
            DataView view = table.DefaultView;
            // A sort is applied only when the grid has a sort field and the table has rows. For
            // example, SortField "VICheckDate" and direction "DESC" give the view sort string
            // "VICheckDate DESC".
            if (!string.IsNullOrEmpty(Grid2.SortField))
            {
                if (view.Count > 0)
                {
                    view.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
                }
            }
            // ToTable copies the rows in the view's sorted order, so the grid receives them
            // already sorted.
            var tabelView = view.ToTable();
            Grid2.DataSource = tabelView;
            Grid2.DataBind();
            // Every group row starts selected, so pressing the export button right after a row
            // click exports all groups of that project unless the user deselects some.
            Grid2.SelectAllRows();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index has to be stored on the grid before the rebind, because BindGrid
            // builds its page from Grid1 itself.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the page size changes here; the current page index is kept as it is and the
            // rebind uses both.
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
            // Sorting the project grid only rebinds it; BindGrid passes Grid1 to the paging helper
            // and applies no sort of its own.
            BindGrid();
        }

        protected void Grid2_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Re-queries the groups of the project still selected in Grid1 so BindGrid1 can apply
            // Grid2's new sort field and direction.
            BindGrid1(Grid1.SelectedRowID);
        }

        #endregion

        #region 点击行时绑定明细,绑定从表

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Grid1's selected row id is passed straight in as @ProjectId, so the project grid's
            // row ids have to be project ids for this lookup to find any groups.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        #region 焊接工艺
        /// <summary>
        /// 焊接工艺转换
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // A null value gives an empty string; any other value is turned into its text and
            // handed to the joint service for conversion.
            string str = string.Empty;
            if (ProessTypes != null)
            {
                str = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return str;
        }
        #endregion

        #region 关闭弹出窗体
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing the pop-up window refreshes the project grid so changes made in it show up.
            BindGrid();
        }
        #endregion

        #region 查询
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The search button only rebinds; the project-code filter is read inside BindGrid.
            BindGrid();
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWeldingRecord_Click(object sender, EventArgs e)
        {
            // With no group selected the user gets a warning and no folder or file is made.
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
            }
            else
            {
                // Files go under File\Excel\ below the site root, each export in its own folder
                // named after the current time. The hh part is the 12-hour hour, so a time of
                // 14:05:09 ends the folder name in 020509.
                string outputFileName = Server.MapPath("~/") + @"File\Excel\";
                string newFileName = outputFileName + System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                // Directory.CreateDirectory also creates any missing parent folders, so
                // File\Excel\ need not exist beforehand.
                if (!Directory.Exists(newFileName))
                {
                    Directory.CreateDirectory(newFileName);
                }
                string newFullFileName = newFileName + "out.xlsx";
                // The rest runs only if Grid2 has rows; otherwise the method ends with the empty
                // folder made and no response sent.
                if (Grid2.Rows.Count > 0)
                {
                    // Sheet row where the next page block starts; it carries on from one selected
                    // group to the next, so all groups end up on the same sheet one after another.
                    int rowTemp = 0;
                    // XSSFWorkbook produces the .xlsx format, matching the out.xlsx file name and
                    // the download name.
                    XSSFWorkbook hssfworkbook = new XSSFWorkbook();
                    XSSFSheet ws = (XSSFSheet)hssfworkbook.CreateSheet("管道焊接接头报检检查记录");
                    // NPOI column widths are in 1/256ths of a character. Columns 0 to 20 are sized
                    // here, the same 21 columns that every title, detail and sign-off row creates
                    // cells for.
                    ws.SetColumnWidth(0, 1265);
                    ws.SetColumnWidth(1, 1441);
                    ws.SetColumnWidth(2, 1697);
                    ws.SetColumnWidth(3, 1697);
                    ws.SetColumnWidth(4, 1441);
                    ws.SetColumnWidth(5, 1144);
                    ws.SetColumnWidth(6, 1441);
                    ws.SetColumnWidth(7, 1084);
                    ws.SetColumnWidth(8, 4001);
                    ws.SetColumnWidth(9, 1697);
                    ws.SetColumnWidth(10, 1697);
                    ws.SetColumnWidth(11, 1441);
                    ws.SetColumnWidth(12, 2721);
                    ws.SetColumnWidth(13, 1953);
                    ws.SetColumnWidth(14, 1441);
                    ws.SetColumnWidth(15, 2103);
                    ws.SetColumnWidth(16, 1009);
                    ws.SetColumnWidth(17, 2098);
                    ws.SetColumnWidth(18, 2289);
                    ws.SetColumnWidth(19, 2098);
                    ws.SetColumnWidth(20, 818);
                    // Walks every Grid2 row and keeps only the selected ones, so groups are
                    // written in grid order, not in the order they were clicked.
                    for (int i = 0; i < Grid2.Rows.Count; i++)
                    {
                        if (Grid2.SelectedRowIndexArray.Contains(i))
                        {
                            // Each group row's key values are read from hidden fields in that
                            // row's template, not from the grid's data, so the fields must exist
                            // in every row.
                            System.Web.UI.WebControls.HiddenField hidProjectId = Grid2.Rows[i].FindControl("hidProjectId") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hidNDTR_ID = Grid2.Rows[i].FindControl("hidNDTR_ID") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hidJOTY_Group = Grid2.Rows[i].FindControl("hidJOTY_Group") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hidVICheckDate = Grid2.Rows[i].FindControl("hidVICheckDate") as System.Web.UI.WebControls.HiddenField;
                            System.Web.UI.WebControls.HiddenField hidProjectName = Grid2.Rows[i].FindControl("hidProjectName") as System.Web.UI.WebControls.HiddenField;
                            List<SqlParameter> listStr = new List<SqlParameter>();
                            // All four values, the check date included, are passed as the strings
                            // held in the hidden fields.
                            listStr.Add(new SqlParameter("@ProjectId", hidProjectId.Value));
                            listStr.Add(new SqlParameter("@NDTR_ID", hidNDTR_ID.Value));
                            listStr.Add(new SqlParameter("@JOTY_Group", hidJOTY_Group.Value));
                            listStr.Add(new SqlParameter("@VICheckDate", hidVICheckDate.Value));
                            SqlParameter[] parameter = listStr.ToArray();
                            // Returns one row per joint in the group; its column names are the
                            // ones read in the detail loop below.
                            DataTable dtPipelineInfo = SQLHelper.GetDataTableRunProc("HJGL_sp_WeldInspectionCheckRecordNew", parameter);
                            // A group with no joints writes nothing, and rowTemp stays put so the
                            // next group starts at the same row.
                            if (dtPipelineInfo.Rows.Count > 0)
                            {
                                CellRangeAddress rangeAddress;
                                // size is the number of 11-joint pages for this group, and rows is
                                // the gap added after a page's detail grid to reach the next
                                // page's start.
                                double size = 0;
                                int rows = 0;
                                // style0 (centered, 11 point) is used for the title block and the
                                // detail grid, and boldtitleStyle (16 point, with its last flag
                                // on) for the form title. These styles are created again for each
                                // group that has joints.
                                ICellStyle style0 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, HorizontalAlignment.Center, 11, true, false, "宋体");
                                ICellStyle boldtitleStyle = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, HorizontalAlignment.Center, 16, true, true, "宋体");

                                // style1 is left-aligned for the sign-off rows. style2 matches it
                                // except that its second border argument is None, and style3 is
                                // centered with its third border argument None; style2 and style3
                                // are used for the project-name rows of the title block.
                                ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, HorizontalAlignment.Left, 11, true, false, "宋体");
                                ICellStyle style2 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, HorizontalAlignment.Left, 11, true, false, "宋体");
                                ICellStyle style3 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, HorizontalAlignment.Center, 11, true, false, "宋体");
                                // Each page holds 11 joints. Below 11 joints it is one page;
                                // otherwise it is one page plus the remainder over 11 rounded up.
                                // For example, 11 joints give ceil(0)+1 = 1 page, 12 give
                                // ceil(1/11)+1 = 2, 22 give 2 and 23 give 3, the same as
                                // ceil(n/11) for any n of 1 or more.
                                if (dtPipelineInfo.Rows.Count < 11)
                                {
                                    size = 1;
                                }
                                else
                                {
                                    // Dividing by 11F makes the division floating-point, so
                                    // Math.Ceiling sees the fraction; integer division would drop
                                    // it first.
                                    size = Math.Ceiling((dtPipelineInfo.Rows.Count - 11) / 11F) + 1;
                                }

                                // Each pass draws one full page: a title block, an 11-row detail
                                // grid and two sign-off rows.
                                for (int s = 1; s <= size; s++)
                                {
                                    // start1 and end give the half-open range of joint rows for
                                    // this page, and newstart1 and newend give the sheet rows of
                                    // its detail grid.
                                    int start1 = 0;
                                    int end = 0;
                                    int newstart1 = 0;
                                    int newend = 0;
                                    // Both branches write the same title block and differ only in
                                    // how they work out start1 and end, which come to the same
                                    // values; a change to the header has to be made in both.
                                    if (s == 1)
                                    {
                                        rows = 5;
                                        // Creates and styles the five title rows, from rowTemp to
                                        // rowTemp+4, across columns 0 to 20 before any merge or
                                        // value is set, because the GetRow and GetCell calls below
                                        // need those cells to exist.
                                        ws = ExcelCreateRowTitle(ws, hssfworkbook, rowTemp, rowTemp + 4, style0, 0, 20);

                                        start1 = 0;
                                        end = 11;

                                        // The detail grid takes sheet rows rowTemp+5 to rowTemp+15
                                        // inclusive, which is 11 rows, one per joint on a full
                                        // page.
                                        newstart1 = rowTemp + 5;
                                        newend = rowTemp + 15;
                                        #region 第一行
                                        // The form code is merged over the first two title rows in
                                        // columns 0 to 4; the title is merged over the same two
                                        // rows in columns 5 to 13, leaving columns 14 to 20 for
                                        // the project rows.
                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp + 1, 0, 4);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(0).SetCellValue(string.Format("SH/T 3543—G402"));

                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp + 1, 5, 13);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(5).SetCellValue(string.Format("管道焊接接头报检/检查记录"));
                                        // Only the top-left cell of a merged region shows a value,
                                        // so the bold style is put on that anchor cell.
                                        ws.GetRow(rowTemp).GetCell(5).CellStyle = boldtitleStyle;
                                        #endregion

                                        #region 第二行
                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp, 14, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(14).SetCellValue(string.Format("工程名称："));
                                        // style3 is put on all three cells of the merged label,
                                        // not only on the anchor, so the borders are drawn along
                                        // the whole region.
                                        ws.GetRow(rowTemp).GetCell(15).CellStyle = ws.GetRow(rowTemp).GetCell(16).CellStyle = style3;
                                        ws.GetRow(rowTemp).GetCell(14).CellStyle = style3;

                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp, 17, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        // The project name comes from the hidden field of the
                                        // selected group row, not from the query result.
                                        ws.GetRow(rowTemp).GetCell(17).SetCellValue(hidProjectName.Value);
                                        ws.GetRow(rowTemp).GetCell(17).CellStyle = style2;
                                        #endregion

                                        #region 第三行
                                        rangeAddress = new CellRangeAddress(rowTemp + 1, rowTemp + 1, 14, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        // The second project row has a fixed value in columns 17
                                        // to 20, so it is the same on every page and for every
                                        // group.
                                        ws.GetRow(rowTemp + 1).GetCell(14).SetCellValue(string.Format("单位工程名称："));
                                        ws.GetRow(rowTemp + 1).GetCell(15).CellStyle = ws.GetRow(rowTemp + 1).GetCell(16).CellStyle = style3;
                                        ws.GetRow(rowTemp + 1).GetCell(14).CellStyle = style3;

                                        rangeAddress = new CellRangeAddress(rowTemp + 1, rowTemp + 1, 17, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 1).GetCell(17).SetCellValue("管道");
                                        ws.GetRow(rowTemp + 1).GetCell(17).CellStyle = style2;
                                        #endregion

                                        #region 第四行
                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 0, 2);
                                        ws.AddMergedRegion(rangeAddress);
                                        // The record-number value and the NDT method value (cells
                                        // 3 and 10) are written as empty strings, leaving blanks
                                        // to fill in on paper.
                                        ws.GetRow(rowTemp + 2).GetCell(0).SetCellValue(string.Format("报检/检查记录编号"));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 3, 6);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(3).SetCellValue(string.Format(""));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 7, 9);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(7).SetCellValue("无损检测方法");


                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 10, 12);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(10).SetCellValue("");

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 13, 14);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(13).SetCellValue("报检数量");

                                        // The quantity is the group's total joint count, not the
                                        // count on this page, so every page of a group shows the
                                        // same number, written as text.
                                        ws.GetRow(rowTemp + 2).GetCell(15).SetCellValue(dtPipelineInfo.Rows.Count.ToString());
                                        ws.GetRow(rowTemp + 2).GetCell(16).SetCellValue(string.Format("个"));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 17, 18);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(17).SetCellValue("检测比例");

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 19, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        // The detection ratio is written as a fixed text, not
                                        // taken from the group's NDT rate.
                                        ws.GetRow(rowTemp + 2).GetCell(19).SetCellValue("100%");
                                        #endregion 

                                        #region 第五、六行
                                        // The column headers span the two rows rowTemp+3 and
                                        // rowTemp+4, and most are merged down both rows. Their
                                        // column pairs match the per-row merges made by
                                        // ExcelCreateRow, so the header and detail columns line
                                        // up.
                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 0, 0);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(0).SetCellValue("序号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 1, 3);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(1).SetCellValue("管道编号/单线号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 4, 5);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(4).SetCellValue("焊口编号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 6, 7);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(6).SetCellValue("焊工代号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 8, 8);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(8).SetCellValue("规格 mm");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 9, 10);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(9).SetCellValue("材质");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 11, 11);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(11).SetCellValue("焊接位置");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 12, 12);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(12).SetCellValue("焊接方法");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 13, 14);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(13).SetCellValue("焊材牌号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 15, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(15).SetCellValue("实际预热温度℃");

                                        // The visual check header is merged across columns 17 and
                                        // 18 on the upper row only, so that the lower row can hold
                                        // separate pass and fail headings over the two detail
                                        // columns.
                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 3, 17, 18);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(17).SetCellValue("焊缝外观检查");

                                        ws.GetRow(rowTemp + 4).GetCell(17).SetCellValue("□合格");
                                        ws.GetRow(rowTemp + 4).GetCell(18).SetCellValue("□不合格");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 19, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(19).SetCellValue("备注");
                                        #endregion
                                    }
                                    else
                                    {
                                        // Later pages get the same five-row title block at the new
                                        // rowTemp, so each page prints as a complete form on its
                                        // own.
                                        rows = 5;
                                        ws = ExcelCreateRowTitle(ws, hssfworkbook, rowTemp, rowTemp + 4, style0, 0, 20);

                                        // For page s the range works out to (s-1)*11 up to s*11.
                                        // For example, s = 2 gives rows 11 to 22 and s = 3 gives
                                        // 22 to 33; GetPageToTable cuts the end down to the row
                                        // count.
                                        int num = (s - 1) * 11;
                                        start1 = 11 + (s - 2) * 11;
                                        end = 11 + num;

                                        newstart1 = rowTemp + 5;
                                        newend = rowTemp + 15;
                                        #region 第一行
                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp + 1, 0, 4);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(0).SetCellValue(string.Format("SH/T 3543—G402"));

                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp + 1, 5, 13);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(5).SetCellValue(string.Format("管道焊接接头报检/检查记录"));
                                        ws.GetRow(rowTemp).GetCell(5).CellStyle = boldtitleStyle;
                                        #endregion

                                        #region 第二行
                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp, 14, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(14).SetCellValue(string.Format("工程名称："));
                                        ws.GetRow(rowTemp).GetCell(15).CellStyle = ws.GetRow(rowTemp).GetCell(16).CellStyle = style3;
                                        ws.GetRow(rowTemp).GetCell(14).CellStyle = style3;

                                        rangeAddress = new CellRangeAddress(rowTemp, rowTemp, 17, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp).GetCell(17).SetCellValue(hidProjectName.Value);
                                        ws.GetRow(rowTemp).GetCell(17).CellStyle = style2;
                                        #endregion

                                        #region 第三行
                                        rangeAddress = new CellRangeAddress(rowTemp + 1, rowTemp + 1, 14, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 1).GetCell(14).SetCellValue(string.Format("单位工程名称："));
                                        ws.GetRow(rowTemp + 1).GetCell(15).CellStyle = ws.GetRow(rowTemp + 1).GetCell(16).CellStyle = style3;
                                        ws.GetRow(rowTemp + 1).GetCell(14).CellStyle = style3;

                                        rangeAddress = new CellRangeAddress(rowTemp + 1, rowTemp + 1, 17, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 1).GetCell(17).SetCellValue("管道");
                                        ws.GetRow(rowTemp + 1).GetCell(17).CellStyle = style2;
                                        #endregion

                                        #region 第四行
                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 0, 2);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(0).SetCellValue(string.Format("报检/检查记录编号"));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 3, 6);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(3).SetCellValue(string.Format(""));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 7, 9);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(7).SetCellValue("无损检测方法");


                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 10, 12);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(10).SetCellValue("");

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 13, 14);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(13).SetCellValue("报检数量");

                                        ws.GetRow(rowTemp + 2).GetCell(15).SetCellValue(dtPipelineInfo.Rows.Count.ToString());
                                        ws.GetRow(rowTemp + 2).GetCell(16).SetCellValue(string.Format("个"));

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 17, 18);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(17).SetCellValue("检测比例");

                                        rangeAddress = new CellRangeAddress(rowTemp + 2, rowTemp + 2, 19, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 2).GetCell(19).SetCellValue("100%");
                                        #endregion

                                        #region 第五、六行
                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 0, 0);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(0).SetCellValue("序号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 1, 3);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(1).SetCellValue("管道编号/单线号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 4, 5);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(4).SetCellValue("焊口编号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 6, 7);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(6).SetCellValue("焊工代号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 8, 8);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(8).SetCellValue("规格 mm");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 9, 10);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(9).SetCellValue("材质");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 11, 11);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(11).SetCellValue("焊接位置");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 12, 12);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(12).SetCellValue("焊接方法");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 13, 14);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(13).SetCellValue("焊材牌号");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 15, 16);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(15).SetCellValue("实际预热温度℃");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 3, 17, 18);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(17).SetCellValue("焊缝外观检查");

                                        ws.GetRow(rowTemp + 4).GetCell(17).SetCellValue("□合格");
                                        ws.GetRow(rowTemp + 4).GetCell(18).SetCellValue("□不合格");

                                        rangeAddress = new CellRangeAddress(rowTemp + 3, rowTemp + 4, 19, 20);
                                        ws.AddMergedRegion(rangeAddress);
                                        ws.GetRow(rowTemp + 3).GetCell(19).SetCellValue("备注");
                                        #endregion
                                    }
                                    // The detail grid always gets all 11 rows, so a last page with
                                    // fewer joints still shows empty bordered rows.
                                    ws = ExcelCreateRow(ws, hssfworkbook, newstart1, newend, style0, 0, 20);

                                    // end is never 0 here, so GetPageToTable always returns a
                                    // slice rather than the whole table.
                                    DataTable dtGrid = GetPageToTable(dtPipelineInfo, start1, end);
                                    #region 明细
                                    for (int j = 0; j < dtGrid.Rows.Count; j++)
                                    {
                                        // Both cases equal start1 + j + 1, giving a serial number
                                        // that runs on across pages. For example, the first joint
                                        // on page 2 gets 11 + 1 + 0 = 12.
                                        int ins = start1 == 0 ? j + 1 : start1 + 1 + j;
                                        int addrow = newstart1 + j;
                                        ws.GetRow(addrow).GetCell(0).SetCellValue(ins);
                                        // Values go into the left cell of each merged detail
                                        // column, matching the anchors of the merges in
                                        // ExcelCreateRow. A DBNull value turns into an empty
                                        // string through ToString.
                                        ws.GetRow(addrow).GetCell(1).SetCellValue(dtGrid.Rows[j]["ISO_IsoNo"].ToString());
                                        ws.GetRow(addrow).GetCell(4).SetCellValue(dtGrid.Rows[j]["JOT_JointNo"].ToString());
                                        ws.GetRow(addrow).GetCell(6).SetCellValue(dtGrid.Rows[j]["WED_Code"].ToString());
                                        ws.GetRow(addrow).GetCell(8).SetCellValue(dtGrid.Rows[j]["JOT_JointDesc"].ToString());
                                        ws.GetRow(addrow).GetCell(9).SetCellValue(dtGrid.Rows[j]["STE_Code"].ToString());
                                        ws.GetRow(addrow).GetCell(11).SetCellValue(dtGrid.Rows[j]["JOT_Location"].ToString());
                                        ws.GetRow(addrow).GetCell(12).SetCellValue(dtGrid.Rows[j]["WME_Name"].ToString());
                                        ws.GetRow(addrow).GetCell(13).SetCellValue(dtGrid.Rows[j]["WMT_MatName"].ToString());
                                        ws.GetRow(addrow).GetCell(15).SetCellValue(dtGrid.Rows[j]["JOT_PrepareTemp"].ToString());
                                        ws.GetRow(addrow).GetCell(17).SetCellValue(dtGrid.Rows[j]["PassVI"].ToString());
                                        ws.GetRow(addrow).GetCell(18).SetCellValue(dtGrid.Rows[j]["NoPassVI"].ToString());
                                        ws.GetRow(addrow).GetCell(19).SetCellValue(dtGrid.Rows[j]["Remark"].ToString());
                                    }
                                    #endregion

                                    // The two sign-off rows sit directly under the 11-row detail
                                    // grid, at rowTemp+16 and rowTemp+17.
                                    int signRow = newend + 1;
                                    ws.CreateRow(signRow);
                                    ws.CreateRow(signRow).HeightInPoints = 23;
                                    ws.CreateRow(signRow + 1);
                                    ws.CreateRow(signRow + 1).HeightInPoints = 23;
                                    // All 21 cells of both sign-off rows are created and styled
                                    // before merging, so the borders cover every merged region and
                                    // the GetCell calls below find cells.
                                    for (int j = 0; j <= 20; j++)
                                    {
                                        ws.GetRow(signRow).CreateCell(j);
                                        ws.GetRow(signRow).GetCell(j).CellStyle = style1;

                                        ws.GetRow(signRow + 1).CreateCell(j);
                                        ws.GetRow(signRow + 1).GetCell(j).CellStyle = style1;
                                    }

                                    // Each sign-off row has a label in columns 0 to 2 and in 11 to
                                    // 12, with blank merged areas in 3 to 10 and 13 to 20 for
                                    // handwriting.
                                    rangeAddress = new CellRangeAddress(signRow, signRow, 0, 2);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow).GetCell(0).SetCellValue("施工班组长：");
                                    ws.GetRow(signRow).GetCell(0).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow, signRow, 3, 10);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow).GetCell(3).SetCellValue("");
                                    ws.GetRow(signRow).GetCell(3).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow, signRow, 11, 12);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow).GetCell(11).SetCellValue("质量检查员：");
                                    ws.GetRow(signRow).GetCell(11).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow, signRow, 13, 20);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow).GetCell(13).SetCellValue("");
                                    ws.GetRow(signRow).GetCell(13).CellStyle = style1;


                                    rangeAddress = new CellRangeAddress(signRow + 1, signRow + 1, 0, 2);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow + 1).GetCell(0).SetCellValue("日期：");
                                    ws.GetRow(signRow + 1).GetCell(0).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow + 1, signRow + 1, 3, 10);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow + 1).GetCell(3).SetCellValue("");
                                    ws.GetRow(signRow + 1).GetCell(3).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow + 1, signRow + 1, 11, 12);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow + 1).GetCell(11).SetCellValue("日期：");
                                    ws.GetRow(signRow + 1).GetCell(11).CellStyle = style1;

                                    rangeAddress = new CellRangeAddress(signRow + 1, signRow + 1, 13, 20);
                                    ws.AddMergedRegion(rangeAddress);
                                    ws.GetRow(signRow + 1).GetCell(13).SetCellValue("");
                                    ws.GetRow(signRow + 1).GetCell(13).CellStyle = style1;

                                    // The next page starts at newend + 5, that is rowTemp + 20.
                                    // For example, a page starting at row 0 uses rows 0 to 17,
                                    // leaves rows 18 and 19 unused, and the next page starts at
                                    // row 20.
                                    rowTemp = newend + rows;
                                }
                            }
                        }
                    }
                    // The margins, orientation and paper size are set once for the whole sheet
                    // after all groups are drawn, since every page is on this one sheet.
                    ws.SetMargin(MarginType.TopMargin, 0.1);
                    ws.SetMargin(MarginType.BottomMargin, .0);
                    ws.PrintSetup.Landscape = true;
                    ws.PrintSetup.PaperSize = (short)9;
                    ws.ForceFormulaRecalculation = true;

                    // The workbook is saved to disk first so that FileInfo can give the byte
                    // length for the Content-Length header before the file is sent.
                    using (FileStream fs = File.OpenWrite(newFullFileName))
                    {
                        hssfworkbook.Write(fs);
                    }
                    FileInfo fileDownload = new FileInfo(newFullFileName);
                    Response.Clear();
                    Response.Charset = "GB2312";
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    // 添加头信息，为"文件下载/另存为"对话框指定默认文件名 
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("管道焊接接头报检检查记录.xlsx"));
                    // 添加头信息，指定文件大小，让浏览器能够显示下载进度 
                    Response.AddHeader("Content-Length", fileDownload.Length.ToString());

                    Response.ContentType = "application/ms-excel";
                    Response.WriteFile(fileDownload.FullName);
                    // Response.End stops the request at this point, so nothing runs after the file
                    // is sent.
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Excel标题格式
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows"></param>
        /// <param name="eRows"></param>
        /// <param name="style"></param>
        /// <param name="cStart"></param>
        /// <param name="cEnd"></param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {
            // Creates rows sRows to eRows inclusive, and in each one the cells cStart to cEnd
            // inclusive, all with the given style. The workbook argument is not used, and the
            // returned sheet is the same object that was passed in.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                // The first three title rows get heights of 30, 27 and 28 points and the rest get
                // 23. For example, with sRows = 20, rows 20, 21 and 22 get 30, 27 and 28, and rows
                // 23 and 24 get 23.
                ws.GetRow(i).HeightInPoints = i == sRows ? 30 : i == (sRows + 1) ? 27 : i == (sRows + 2) ? 28 : 23;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
            }
            return ws;
        }

        /// <summary>
        /// 创建Excel第明细行
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows"></param>
        /// <param name="eRows"></param>
        /// <param name="style"></param>
        /// <param name="cStart"></param>
        /// <param name="cEnd"></param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd)
        {

            // Creates each detail row at 23 points with styled cells, then merges the same column
            // pairs the header uses: 1 to 3, 4 to 5, 6 to 7, 9 to 10, 13 to 14, 15 to 16 and 19 to
            // 20. Columns 0, 8, 11, 12, 17 and 18 stay single cells.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 23;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
                CellRangeAddress range;
                range = new CellRangeAddress(i, i, 1, 3);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 4, 5);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 6, 7);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 9, 10);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 13, 14);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 15, 16);
                ws.AddMergedRegion(range);

                range = new CellRangeAddress(i, i, 19, 20);
                ws.AddMergedRegion(range);
            }
            return ws;
        }

        /// <summary>
        /// 截取所需行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 returns the table passed in, not a copy. This check comes before the
            // null test, so a null table with EndNum 0 comes back as null.
            if (EndNum == 0) return dt;
            if (dt == null) { return new DataTable(); }
            // Copy followed by Clear gives an empty table with the same columns, ready to take the
            // chosen rows.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // A start past the last row gives an empty table that still has the columns.
            if (StartNum >= dt.Rows.Count)
            {
                return newdt;
            }
            // The end is cut down to the row count. For example, with 15 rows, start 11 and end
            // 22, end becomes 15 and rows 11 to 14 are copied, which is 4 rows.
            if (EndNum > dt.Rows.Count)
            {
                EndNum = dt.Rows.Count;
            }
            // The range is half-open, StartNum up to but not including EndNum, so following pages
            // of 11 never repeat or skip a row.
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are copied column by column by name into a new row of the cloned
                    // schema, so the returned rows belong to the new table rather than the source
                    // table.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion

    }
}
