/*
 * Builds a page that turns rework test records into a printable xlsx workbook. The upper grid
 * lists the projects the current user may see. Clicking one loads that project's rework method
 * rows into the lower grid, filtered by print state and test method. The print button stamps each
 * checked record as printed, fetches its header and detail rows from two stored procedures, and
 * lays them out as paged forms. There is one layout for each method code: RT, PT, MT, and UT,
 * which TFOD and PAUT share. A running row cursor stacks every record's pages one under another on
 * a single sheet. The finished file is written to disk and streamed back as a download, and the
 * printed stamps later drive the colour of the project rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using FineUIPro;
using BLL;
using Model;
using System.Data.Linq;
namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    /// <summary>
    /// Code-behind for the page, with CurrUser inherited through PageBase. The protected control
    /// fields below are matched to the markup by name. Each handler reads its filters straight from
    /// those controls and queries the database again, so the only state that survives a request is
    /// what the controls carry themselves.
    /// </summary>
    public class ReworkTestRecordtPrint : PageBase
    {
        protected HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel2;
        protected Panel panelTopRegion;
        protected Grid Grid1;
        protected Toolbar Toolbar2;
        /// <summary>
        /// Free-text project code filter. BindGrid reads it on every rebind, so paging, sorting and
        /// closing the window all keep the current filter.
        /// </summary>
        protected TextBox txtProjectCode;
        protected Button btnSubmit;
        protected System.Web.UI.WebControls.Label Label1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        /// <summary>
        /// Page size chooser for Grid1. Its selected value is parsed with Convert.ToInt32, so every
        /// item value must be a plain integer string.
        /// </summary>
        protected DropDownList ddlPageSize;
        protected Panel panelBottomRegion;
        /// <summary>
        /// Lower grid of rework method rows for one project. The export reads only its
        /// SelectedRowIndexArray and the hidden fields inside each row, never the bound DataTable
        /// itself.
        /// </summary>
        protected Grid Grid2;
        protected Toolbar Toolbar3;
        /// <summary>
        /// Test method filter holding Ndt_Id values. BindGrid1 reads SelectedValueArray, so several
        /// methods can be chosen at once and each becomes its own SQL parameter.
        /// </summary>
        protected DropDownList drpNDT;
        /// <summary>
        /// Printed or not printed filter. The selected value is either the placeholder "null" or a
        /// string that Convert.ToBoolean must accept.
        /// </summary>
        protected DropDownList drpIsPrint;
        protected ToolbarFill ToolbarFill1;
        protected Button btnPrint;
        protected System.Web.UI.WebControls.Label lblContractor;
        /// <summary>
        /// Page-level declarations for controls that live inside the Grid2 rows. btnPrint_Click
        /// declares locals with the same names, found per row through FindControl, so those row
        /// controls and not these fields feed the export.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hidReworkId;
        protected System.Web.UI.WebControls.HiddenField hidEntrustId;
        protected System.Web.UI.WebControls.HiddenField hidNDT_Code;
        protected System.Web.UI.WebControls.HiddenField hidJointDesc;
        protected System.Web.UI.WebControls.HiddenField hidTextureMaterial1;
        protected System.Web.UI.WebControls.HiddenField hidTextureMaterial2;
        protected System.Web.UI.WebControls.HiddenField hidWMEName;
        protected System.Web.UI.WebControls.HiddenField hidWeldingId;
        /// <summary>
        /// Popup window. Closing it only rebinds the project grid; the lower grid and its selection
        /// are left as they are.
        /// </summary>
        protected Window Window1;

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request fills the drop-downs and binds Grid1. On postbacks the
            // controls keep their items and selection themselves, and binding the lists again each
            // time would rebuild them and drop what the user picked.
            if (!IsPostBack)
            {
                this.drpNDT.DataTextField = "Ndt_NdtCode";
                this.drpNDT.DataValueField = "Ndt_Id";
                // Offers every row of PV_TestMethod. The shown text is the method code, while the
                // posted value is the Ndt_Id that BindGrid1 compares with PV_EntrustRecord.NdtId.
                // The code the export branches on arrives separately, through each row's
                // hidNDT_Code field.
                this.drpNDT.DataSource = from x in Funs.DB.PV_TestMethod select x;
                this.drpNDT.DataBind();
                // Runs after DataBind, which rebuilds the item list, so the added entry is not
                // wiped by the bind. BindGrid1 treats a selected value of "null" as no method
                // filter at all.
                BLL.Funs.FineUIPleaseSelect(this.drpNDT);

                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                // Yes and no choices from the shared drop-down service. Apart from the
                // placeholder, their values are handed to Convert.ToBoolean, which throws on
                // anything other than a boolean string.
                this.drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsPrint);
                // First fill of the project grid. The lower grid stays empty until a project row
                // is clicked.
                BindGrid();
            }
        }

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindGrid()
        {
            // Starts from every project the service returns for the current user with the argument
            // "2", then narrows the list in memory. The whole list is loaded before any paging
            // happens.
            var getRecordList = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "2");

            // The emptiness test checks the raw text, but the match below uses the trimmed text.
            // Input made only of spaces therefore passes the test, becomes an empty string, and
            // matches every project, since any string contains the empty string.
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // Ordinal substring match on the project code: entering "01" keeps codes such as
                // "A01" and "0102" but not "a01". ToList fixes the filtered result so that the
                // count and the paged table below work on the same list.
                getRecordList = getRecordList.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }

            // RecordCount must hold the total before paging so that the pager can work out the
            // page count. GetPagedDataTable then gets the full list together with Grid1, whose
            // PageIndex, PageSize, SortField and SortDirection the handlers below set before
            // calling back in here.
            Grid1.RecordCount = getRecordList.Count();
            var table = this.GetPagedDataTable(Grid1, getRecordList);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 绑定第二个grid
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            // The inner query joins each rework method row to its entrust record, weld, weld
            // method and both steel rows, and keeps only rows whose entrust record belongs to the
            // project. Because b is tested in the WHERE clause, rework rows with no matching
            // entrust record drop out despite the LEFT JOIN. The WHERE clause is left open so that
            // the optional filters can be appended with "and"; the grouping and the outer joins
            // are appended last.
            string strSql = @"SELECT v.*,ndt.Ndt_NdtCode,project.ProjectCode FROM(SELECT  a.ReworkId,a.EntrustId,b.EntrustCode,b.NdtId,b.EntrustData,b.ProjectId,a.Printer,a.PrinterDate,
                c.TextureMaterial1,c.TextureMaterial2,c.WeldingId,c.WeldingCode,c.WmeId,c.JointDesc,d.WME_Code,d.WME_Name FROM dbo.PV_ReworkManagementMethod AS a LEFT JOIN dbo.PV_EntrustRecord AS b ON a.EntrustId=b.Id LEFT JOIN dbo.PV_WeldInformation AS c ON c.WeldingId = a.WeldingId
                left join dbo.HJGL_BS_WeldMethod as d on d.WME_ID=c.WmeId left join HJGL_BS_Steel as e on e.STE_ID=c.TextureMaterial1 left join HJGL_BS_Steel as f on f.STE_ID=c.TextureMaterial2
                 WHERE b.ProjectId=@ProjectId  ";
            // The project id is sent as a parameter. Only fixed SQL fragments and generated
            // parameter names are ever joined into strSql, and the selected values travel as
            // SqlParameters.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));

            // The value "null" means no choice, so printed and unprinted rows are both listed. A
            // true value keeps rows whose Printer holds a non-empty string; a false value keeps
            // rows where Printer is NULL or empty. ISNULL folds NULL into the empty-string test so
            // that both of those cases count as unprinted.
            if (this.drpIsPrint.SelectedValue != "null")
            {
                // Convert.ToBoolean accepts "True" and "False" in any letter case and throws a
                // FormatException for any other non-placeholder value, which would abort the
                // rebind.
                if (Convert.ToBoolean(this.drpIsPrint.SelectedValue))
                {
                    strSql += " and isnull(a.Printer,'')!=''";
                }
                else
                {
                    strSql += " and isnull(a.Printer,'')=''";
                }
            }

            // Filters by method only when a real choice exists: several selected values, or a
            // single value that is not the placeholder. A lone placeholder skips the clause, so
            // every method of the project is listed.
            if (drpNDT.SelectedValueArray.Length > 1 || (drpNDT.SelectedValueArray.Length == 1 && drpNDT.SelectedValue != "null"))
            {
                string str = string.Empty;
                // Drops the placeholder even when it is mixed with real ids, so choosing it
                // together with two methods filters on just those two.
                var list = drpNDT.SelectedValueArray.Where(p => p != "null").ToList();
                // Counter for unique parameter names. It starts at 0 on every call, so names only
                // need to be unique within this one query.
                int index = 0;
                foreach (var item in list)
                {
                    // Each id gets its own numbered parameter. For two selected ids the loop
                    // builds "@NdtId0,@NdtId1" and adds both SqlParameters, and the appended
                    // clause reads " and b.NdtId in (@NdtId0,@NdtId1) ".
                    string paramName = "@NdtId" + index++;
                    // The first name goes in bare and every later one is prefixed with a comma, so
                    // the list never starts or ends with a comma.
                    if (string.IsNullOrEmpty(str))
                    {
                        str += paramName;
                    }
                    else
                    {
                        str += "," + paramName;
                    }
                    listStr.Add(new SqlParameter(paramName, item));
                }
                // Appended only when the list built above is non-empty. An empty "in ()" cannot
                // occur, because reaching this branch needs at least one value other than the
                // placeholder.
                strSql += " and b.NdtId in (" + str + ") ";
            }

            // Closes the derived table v. It groups on every selected column plus both steel
            // codes, which collapses the duplicate rows the joins can produce for the same rework
            // record. It then attaches the method code and the project code through outer joins,
            // so rows with no match in either table are still listed, with NULLs in those columns.
            strSql += @"GROUP by a.ReworkId,a.EntrustId,b.EntrustCode,b.NdtId,a.Printer,a.PrinterDate,b.EntrustData,b.ProjectId,c.WeldingId,c.WeldingCode,c.WmeId,c.TextureMaterial1,c.TextureMaterial2,c.JointDesc,d.WME_Code,d.WME_Name,e.STE_Code,f.STE_Code) v LEFT JOIN PV_TestMethod AS ndt ON ndt.NDT_ID = v.NdtId LEFT JOIN Base_Project AS project ON project.ProjectId = v.ProjectId";
            // The list is turned into the array form that SQLHelper takes. All parameters, both
            // @ProjectId and the numbered @NdtId values, are passed together.
            SqlParameter[] parameter = listStr.ToArray();
            // Runs the assembled text with its parameters and binds the result directly. The
            // export later reads each row's values back from the hidden fields inside that grid
            // row.
            Grid2.DataSource = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.DataBind();
            // Every listed record starts out checked, so pressing print right after clicking a
            // project exports all of its records. To export fewer, the user has to uncheck rows.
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
            // Stores the requested page before rebinding, because BindGrid passes Grid1 to
            // GetPagedDataTable and that is where the page index is used.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes how many projects a page holds and rebinds. The page index is not reset
            // here.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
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
            // Keeps the sort settings on the grid so that BindGrid's call to GetPagedDataTable can
            // apply them. The text filter is read again on each rebind.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 行点击事件
        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // SelectedRowID becomes @ProjectId in BindGrid1, so the lower grid always shows the
            // most recently clicked project. The print and method filters are taken from the
            // drop-downs as they stand at the moment of the click.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion

        #region 弹出框关闭事件
        /// <summary>
        /// 弹出框关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes only the project list when the popup closes, keeping the text filter and
            // the current paging and sort settings.
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Search applies the project code text. The lower grid keeps its previous contents
            // until another project row is clicked.
            this.BindGrid();
        }

        #region 文本框文本变换事件
        /// <summary>
        /// 文本框文本变换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Reloads the lower grid for whichever project row is currently selected in Grid1,
            // applying the current filters again.
            BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 打印下拉是否重选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies a new print-state choice at once to the currently selected project.
            // Rebinding checks all rows again, so any earlier unchecking is lost.
            BindGrid1(Grid1.SelectedRowID);
        }
        #endregion
        #endregion
        #region 导出EXCEL
        /// <summary>
        /// Export handler. It stamps each checked record as printed, builds that record's pages
        /// under the running row cursor, and finally streams one workbook to the browser. Records
        /// whose header or detail procedure returns no rows are stamped but add no pages.
        /// </summary>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Stops with a warning when no row is checked. No record is stamped and no folder is
            // created.
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }
            // Builds a new folder under File\Excel in the site root, named from the current date
            // and time down to the second. The workbook is always named out1.xlsx inside that
            // folder.
            string path = Server.MapPath("~/") + @"File\Excel\";
            string filePath = path + DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";
            // Creates the folder on first use in that second. If it already exists, the file
            // inside is reused.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            // Full disk path of the workbook. It is used both for writing and, later, for the
            // Content-Length and the file sent to the browser.
            string fileName = filePath + "out1.xlsx";

            // When the grid has no rows, nothing is written or sent and the postback ends
            // normally. In practice this goes with the selection check above.
            if (Grid2.Rows.Count > 0)
            {
                #region
                // rowRound is the sheet row where the next page block starts. It begins at 0 and
                // each page moves it on, so all checked records and all their pages end up one
                // under another on the same sheet.
                int rowRound = 0;

                //HSSFWorkbook使用的是xls格式，XSSFWorkbook使用的是xlsx格式
                XSSFWorkbook book = new XSSFWorkbook();

                //在工作簿中添加一个sheet,此时sheet还只是一个虚拟对象
                XSSFSheet ws = (XSSFSheet)book.CreateSheet("返修检测记录打印");
                // Fourteen column widths, for indexes 0 to 13, in NPOI's unit of 1/256 of a
                // character width: 783 is about three characters and 4001 about fifteen. Every
                // layout below merges and fills only columns 0 to 13, so these widths frame all of
                // them.
                ws.SetColumnWidth(0, 783);
                ws.SetColumnWidth(1, 1953);
                ws.SetColumnWidth(2, 3489);
                ws.SetColumnWidth(3, 4001);
                ws.SetColumnWidth(4, 1697);
                ws.SetColumnWidth(5, 1697);
                ws.SetColumnWidth(6, 1697);
                ws.SetColumnWidth(7, 2319);
                ws.SetColumnWidth(8, 2063);
                ws.SetColumnWidth(9, 3489);
                // Columns 10 to 13 are narrow, between about one and four characters each. Layouts
                // therefore merge them in pairs or groups for the page counter, results and
                // remarks.
                ws.SetColumnWidth(10, 417);
                ws.SetColumnWidth(11, 673);
                ws.SetColumnWidth(12, 929);
                ws.SetColumnWidth(13, 929);

                // Walks every grid row in display order and acts only on checked ones, so records
                // appear in the workbook in grid order, not in the order they were checked.
                for (int i = 0; i < Grid2.Rows.Count; i++)
                {
                    // SelectedRowIndexArray holds row indexes within the grid's current rows.
                    // Contains is LINQ over that array, one lookup per row.
                    if (Grid2.SelectedRowIndexArray.Contains(i))
                    {
                        // FindControl searches this row only. If a control with that id were
                        // missing, the as-cast would give null and the first .Value read below
                        // would throw, ending the whole export.
                        System.Web.UI.WebControls.HiddenField hidReworkId = Grid2.Rows[i].FindControl("hidReworkId") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidEntrustId = Grid2.Rows[i].FindControl("hidEntrustId") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidNDT_Code = Grid2.Rows[i].FindControl("hidNDT_Code") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidJointDesc = Grid2.Rows[i].FindControl("hidJointDesc") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidTextureMaterial1 = Grid2.Rows[i].FindControl("hidTextureMaterial1") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidTextureMaterial2 = Grid2.Rows[i].FindControl("hidTextureMaterial2") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWMEName = Grid2.Rows[i].FindControl("hidWMEName") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWeldingId = Grid2.Rows[i].FindControl("hidWeldingId") as System.Web.UI.WebControls.HiddenField;

                        //更改为打印状态
                        var getPV_ReworkMethod = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == hidReworkId.Value);
                        // A rework id with no matching row is not stamped, but its header and
                        // detail procedures are still called below.
                        if (getPV_ReworkMethod != null)
                        {
                            getPV_ReworkMethod.Printer = this.CurrUser.UserId;
                            getPV_ReworkMethod.PrinterDate = DateTime.Now;
                            // Saves all changes tracked by Funs.DB at this point, not only this
                            // record's stamp.
                            Funs.DB.SubmitChanges();
                        }

                        // Header data comes from the TestTitleRecordPrint procedure, keyed by the
                        // rework id, with @IsRepair passed as the string "1".
                        List<SqlParameter> getPV_ReworkList = new List<SqlParameter>();
                        getPV_ReworkList.Add(new SqlParameter("@MethodId", hidReworkId.Value));
                        getPV_ReworkList.Add(new SqlParameter("@IsRepair", "1"));
                        SqlParameter[] parameter = getPV_ReworkList.ToArray();
                        // Only Rows[0] of this table is ever read, for header fields such as
                        // TestEngineeringCode, RecordCode, UnitName, ProjectCode and
                        // EquipmentName.
                        DataTable getPV_ReworkTable = SQLHelper.GetDataTableRunProc("TestTitleRecordPrint", parameter);
                        // With no header row the record is skipped entirely: it adds no pages and
                        // leaves rowRound unchanged, so the next record starts where this one
                        // would have.
                        if (getPV_ReworkTable.Rows.Count > 0)
                        {
                            DataTable getDtST = new DataTable();
                            // Detail rows come from TestRecordPrint, filtered by the entrust id,
                            // the method code, the joint description, both material ids, the weld
                            // method name and the weld id taken from this row's hidden fields.
                            // Every value is sent as a string.
                            List<SqlParameter> listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@EntrustId", hidEntrustId.Value));
                            listStr.Add(new SqlParameter("@NDT_Code", hidNDT_Code.Value));
                            listStr.Add(new SqlParameter("@IsRepair", "1"));
                            listStr.Add(new SqlParameter("@Desc", hidJointDesc.Value));
                            listStr.Add(new SqlParameter("@TextureMaterial1", hidTextureMaterial1.Value));
                            listStr.Add(new SqlParameter("@TextureMaterial2", hidTextureMaterial2.Value));
                            listStr.Add(new SqlParameter("@WME_Name", hidWMEName.Value));
                            listStr.Add(new SqlParameter("@WeldingId", hidWeldingId.Value));
                            SqlParameter[] parameters = listStr.ToArray();
                            // The number of detail rows drives the paging below. Each page takes a
                            // slice of this table through GetPageToTable.
                            getDtST = SQLHelper.GetDataTableRunProc("TestRecordPrint", parameters);
                            // With no detail rows the record gets no pages even though its header
                            // exists. Its printed stamp has already been saved.
                            if (getDtST.Rows.Count > 0)
                            {
                                #region 表单部分
                                // range is reused for every merged region. Each AddMergedRegion
                                // call registers a new region, so reusing the variable is
                                // harmless.
                                CellRangeAddress range;
                                // pageCount is a double because Math.Ceiling returns one. It
                                // always holds a whole number, so it both bounds the page loop and
                                // prints in the page counter.
                                double pageCount = 0;
                                // iiNum is the gap added after a page's last data row to reach the
                                // next page's first row. It is set per page: 4 or 5 on the first
                                // page depending on the layout, and 2 on later pages.
                                int iiNum = 0;
                                // st4border is the thin-bordered, centred style with size argument
                                // 8, used for all form cells. st6 is the borderless left-aligned
                                // style for the form-code row. st4 (size 16) and style (size 22)
                                // are the centred styles for the organisation row and the record
                                // title. They are requested from the workbook once for every
                                // exported record.
                                ICellStyle st4border = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 8, true, false, "宋体");
                                ICellStyle st6 = CommonPrint.SetExcelStyle(book, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, true, "宋体");
                                ICellStyle st4 = CommonPrint.SetExcelStyle(book, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 16, true, true, "宋体");
                                ICellStyle style = CommonPrint.SetExcelStyle(book, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 22, true, true, "宋体");
                                DataTable tbl;
                                #region
                                // Relay variables for the chained assignments below. They only
                                // pass one style reference along a row and hold nothing between
                                // rows.
                                ICellStyle st1;
                                ICellStyle st2;
                                ICellStyle st3;

                                ICellStyle st5;
                                ICellStyle st7;
                                ICellStyle st8;
                                ICellStyle st9;
                                ICellStyle st10;
                                ICellStyle st11;
                                ICellStyle st12;
                                ICellStyle st13;
                                #endregion
                                // Radiographic layout; the title row reads "radiographic testing
                                // record". Page one has a seventeen-row header block and room for
                                // ten detail rows, page two has a short header and twenty-six
                                // rows, and each later page has thirty-four bare rows.
                                if (hidNDT_Code.Value == "RT")
                                {
                                    // Trace of the page count: 8 detail rows give 1 page and 20
                                    // give 2. 36 also give 2, because page two ends at index 35.
                                    // 37 give ceil(1/34)+2 = 3, 70 give ceil(34/34)+2 = 3, and 71
                                    // give 4.
                                    if (getDtST.Rows.Count <= 10)
                                    {
                                        pageCount = 1;
                                    }
                                    else if (getDtST.Rows.Count > 10 && getDtST.Rows.Count < 36)
                                    {
                                        pageCount = 2;
                                    }
                                    else
                                    {
                                        // The first 36 detail rows fill pages one and two. The
                                        // rest are split into 34-row pages, rounded up so that a
                                        // partial last page still counts.
                                        pageCount = Math.Ceiling((double)(getDtST.Rows.Count - 36) / 34) + 2;
                                    }

                                    // j counts pages from 1. The branches below set the slice
                                    // bounds and the target sheet rows for that page, then the
                                    // shared code after them creates the rows and fills them.
                                    for (int j = 1; j <= pageCount; j++) //设置行
                                    {
                                        // Slice bounds for this page: s4Num is the first detail
                                        // index and e4Num is one past the last. startRowNum and
                                        // endRowNum are the inclusive sheet rows that receive
                                        // them.
                                        int s4Num = 0;
                                        int e4Num = 0;
                                        int startRowNum = 0;
                                        int endRowNum = 0;
                                        if (j == 1)
                                        {
                                            // A gap of 4 puts the next page at endRowNum + 4,
                                            // after the two footer rows this page adds and one
                                            // blank row.
                                            iiNum = 4;
                                            // Creates rows +0 to +16 with fourteen cells each. Row
                                            // +0 gets the borderless title style and the others
                                            // the bordered style, and row +16, the column
                                            // captions, is 30pt tall.
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 16, st4border, 0, 13);
                                            s4Num = 0;
                                            e4Num = 10;
                                            // Rows +17 to +27 make eleven sheet rows for at most
                                            // ten detail rows (indexes 0 to 9), so the last one
                                            // stays bordered and empty.
                                            startRowNum = rowRound + 17;
                                            endRowNum = rowRound + 27;
                                            #region
                                            // Row +0 is merged across all fourteen columns and
                                            // holds a fixed form code. Only the merged region's
                                            // first cell carries text.
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-107.2-2019");
                                            #region
                                            // Takes the fourteen cells ExcelCreateRowTitle made
                                            // for row +0. GetCell returns null for a column that
                                            // was never created, so these calls depend on that
                                            // helper having run first.
                                            ICell cell0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell cell1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell cell2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell cell3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell cell4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell cell5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell cell6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell cell7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell cell8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell cell9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell cell10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell cell11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell cell12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell cell13 = ws.GetRow(rowRound).GetCell(13);
                                            // Every cell of the row ends up with the left-aligned
                                            // st6. Each chained assignment passes the same
                                            // reference along the line from cell 13 down to cell
                                            // 0, replacing the style the title helper gave this
                                            // row. Styling all cells, not only cell 0, keeps the
                                            // merged area the same throughout.
                                            cell13.CellStyle = st6;
                                            cell12.CellStyle = st5 = st6;
                                            cell11.CellStyle = st3 = st5;
                                            cell10.CellStyle = st2 = st3;
                                            cell9.CellStyle = st1 = st2;
                                            cell8.CellStyle = st13 = st1;
                                            cell7.CellStyle = st12 = st13;
                                            cell6.CellStyle = st11 = st12;
                                            cell5.CellStyle = st10 = st11;
                                            cell4.CellStyle = st9 = st10;
                                            cell3.CellStyle = st8 = st9;
                                            cell2.CellStyle = st7 = st8;
                                            cell1.CellStyle = st7;
                                            cell0.CellStyle = st7;
                                            #endregion
                                            // Row +1 holds the fixed name of the testing
                                            // organisation, merged across the full width.
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell cel0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell cel1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell cel2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell cel3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell cel4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell cel5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell cel6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell cel7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell cel8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell cel9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell cel10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell cel11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell cel12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell cel13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            // The same chain as the form-code row, this time
                                            // spreading the centred st4 over all fourteen cells of
                                            // the organisation row.
                                            cel13.CellStyle = st4;
                                            cel12.CellStyle = st5 = st4;
                                            cel11.CellStyle = st3 = st5;
                                            cel10.CellStyle = st2 = st3;
                                            cel9.CellStyle = st1 = st2;
                                            cel8.CellStyle = st13 = st1;
                                            cel7.CellStyle = st12 = st13;
                                            cel6.CellStyle = st11 = st12;
                                            cel5.CellStyle = st10 = st11;
                                            cel4.CellStyle = st9 = st10;
                                            cel3.CellStyle = st8 = st9;
                                            cel2.CellStyle = st7 = st8;
                                            cel1.CellStyle = st7;
                                            cel0.CellStyle = st7;
                                            #endregion
                                            // Row +2 holds the spaced-out record title, merged
                                            // across the width and styled with the largest centred
                                            // style.
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            #region
                                            ICell cella0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell cella1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell cella2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell cella3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell cella4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell cella5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell cella6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell cella7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell cella8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell cella9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell cella10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell cella11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell cella12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell cella13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            // The title row's cells all take style, the size-22
                                            // centred one, through the same reference chain.
                                            cella13.CellStyle = style;
                                            cella12.CellStyle = st5 = style;
                                            cella11.CellStyle = st3 = st5;
                                            cella10.CellStyle = st2 = st3;
                                            cella9.CellStyle = st1 = st2;
                                            cella8.CellStyle = st13 = st1;
                                            cella7.CellStyle = st12 = st13;
                                            cella6.CellStyle = st11 = st12;
                                            cella5.CellStyle = st10 = st11;
                                            cella4.CellStyle = st9 = st10;
                                            cella3.CellStyle = st8 = st9;
                                            cella2.CellStyle = st7 = st8;
                                            cella1.CellStyle = st7;
                                            cella0.CellStyle = st7;
                                            #endregion
                                            // Row +3 alternates captions with header values: the
                                            // project number in merged columns 2 to 3, the guide
                                            // book code in 5 to 6, the record code in 8 to 9, and
                                            // the page counter in 10 to 13.
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("指导书编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["GuideBookCode"].ToString());
                                            ws.GetRow(rowRound + 3).GetCell(7).SetCellValue("记录编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 8, 9);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 10, 13);
                                            ws.AddMergedRegion(range);
                                            // The counter reads total first, then current.
                                            // pageCount is a double but whole, so joining it to
                                            // the string prints it without a decimal point; for
                                            // example, the first of three pages shows 共3页 第1页.
                                            ws.GetRow(rowRound + 3).GetCell(10).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            // Row +4: the client unit from UnitName in columns 2
                                            // to 4, a fixed contractor name in columns 6 to 8, and
                                            // the entrust date in columns 10 to 13.
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("委托单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["UnitName"].ToString());//委托单位
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue("施工单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 6, 8);
                                            ws.AddMergedRegion(range);
                                            // The contractor cell is a fixed literal rather than a
                                            // header value, so it is the same for every record.
                                            ws.GetRow(rowRound + 4).GetCell(6).SetCellValue("镇海石化建安工程股份有限公司");
                                            ws.GetRow(rowRound + 4).GetCell(9).SetCellValue("委托日期");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(10).SetCellValue(getPV_ReworkTable.Rows[0]["EntrustData"].ToString());
                                            // Row +5: the project name, the construction number
                                            // (ProjectCode), the client person (UserName), and
                                            // BatchCode in merged columns 12 to 13, which has no
                                            // caption of its own.
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("工程名称");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 2, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectName"].ToString());
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue("施工号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 6, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(6).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectCode"].ToString());
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue("委托人");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 10, 11);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(10).SetCellValue(getPV_ReworkTable.Rows[0]["UserName"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 12, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(12).SetCellValue(getPV_ReworkTable.Rows[0]["BatchCode"].ToString());
                                            // The workpiece information caption spans rows +6 to
                                            // +8 in column 0. Rows +6 to +8 each start their own
                                            // captions in column 1.
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 8, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(0).SetCellValue("工件信息");
                                            ws.GetRow(rowRound + 6).GetCell(1).SetCellValue("焊缝编号");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 2, 3);
                                            ws.AddMergedRegion(range);
                                            // The weld number here comes from the header row, so
                                            // it describes the record as a whole; the per-row weld
                                            // numbers are written later into the data rows.
                                            ws.GetRow(rowRound + 6).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());//焊缝编号

                                            ws.GetRow(rowRound + 6).GetCell(4).SetCellValue("工厂名称");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 5, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectName"].ToString());//工厂名称
                                            ws.GetRow(rowRound + 6).GetCell(9).SetCellValue("工件类型");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 10, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed checkbox text for the workpiece type, with the
                                            // last choice already ticked.
                                            ws.GetRow(rowRound + 6).GetCell(10).SetCellValue("□容器□管道□试件√压力");
                                            ws.GetRow(rowRound + 7).GetCell(1).SetCellValue("工件材质");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 2, 3);
                                            ws.AddMergedRegion(range);
                                            // STE_Code, JST_Name, NDTR_Rate and WME_Name are read
                                            // from the header row and placed beside their captions
                                            // in row +7. The weld method value is merged over
                                            // columns 9 to 13.
                                            ws.GetRow(rowRound + 7).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["STE_Code"].ToString());//工件材质
                                            ws.GetRow(rowRound + 7).GetCell(4).SetCellValue("坡口型式");
                                            ws.GetRow(rowRound + 7).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["JST_Name"].ToString());//坡口型式
                                            ws.GetRow(rowRound + 7).GetCell(6).SetCellValue("检测比例");
                                            ws.GetRow(rowRound + 7).GetCell(7).SetCellValue(getPV_ReworkTable.Rows[0]["NDTR_Rate"].ToString());//检测比例
                                            ws.GetRow(rowRound + 7).GetCell(8).SetCellValue("焊接方法");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(9).SetCellValue(getPV_ReworkTable.Rows[0]["WME_Name"].ToString());//焊接方法
                                            ws.GetRow(rowRound + 8).GetCell(1).SetCellValue("热处理状况");
                                            // Row +8 writes fixed choice text with empty boxes for
                                            // the heat treatment, timing, surface and location
                                            // fields, to be marked by hand on the printout.
                                            ws.GetRow(rowRound + 8).GetCell(2).SetCellValue("□消应力 □");
                                            ws.GetRow(rowRound + 8).GetCell(3).SetCellValue("检测时机");
                                            ws.GetRow(rowRound + 8).GetCell(4).SetCellValue("焊后");
                                            ws.GetRow(rowRound + 8).GetCell(5).SetCellValue("表面状况");
                                            ws.GetRow(rowRound + 8).GetCell(6).SetCellValue("机械打磨");
                                            ws.GetRow(rowRound + 8).GetCell(7).SetCellValue("检测地点");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 8, 13);
                                            ws.AddMergedRegion(range); ws.GetRow(rowRound + 8).GetCell(8).SetCellValue("□厂房  □现场 □曝光室");
                                            // The equipment caption spans rows +9 to +10 in column
                                            // 0. Its fields are fixed choice text, and the
                                            // instrument cell is written explicitly as an empty
                                            // string.
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 10, 0, 0);
                                            ws.AddMergedRegion(range); ws.GetRow(rowRound + 9).GetCell(0).SetCellValue("器材");
                                            ws.GetRow(rowRound + 9).GetCell(1).SetCellValue("射线种类");
                                            ws.GetRow(rowRound + 9).GetCell(2).SetCellValue("□X □Y");
                                            ws.GetRow(rowRound + 9).GetCell(3).SetCellValue("仪器型号和编号");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 4, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(4).SetCellValue("");
                                            ws.GetRow(rowRound + 9).GetCell(7).SetCellValue("焦点尺寸");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(8).SetCellValue("□0.6□2.0□3.0□5.5");
                                            ws.GetRow(rowRound + 10).GetCell(1).SetCellValue("胶片型号/分类");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 2, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(2).SetCellValue("Agfa C7、C5类□/Agfa C4、C4类□");
                                            ws.GetRow(rowRound + 10).GetCell(5).SetCellValue("增感方式");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 6, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(6).SetCellValue("Pb(□0.03/0.1,□0.1/□0.1)");
                                            ws.GetRow(rowRound + 10).GetCell(9).SetCellValue("像质计");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(10).SetCellValue("□ FE JB □专用FE");
                                            // The technical parameters caption spans rows +11 to
                                            // +14. Only the standard and acceptance grade cell
                                            // takes data, from AcceptGrade2; the rest is fixed
                                            // text.
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 14, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(0).SetCellValue("检测技术参数");
                                            ws.GetRow(rowRound + 11).GetCell(1).SetCellValue("标准、合格等级");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["AcceptGrade2"].ToString());
                                            ws.GetRow(rowRound + 11).GetCell(4).SetCellValue("检测技术等级");
                                            ws.GetRow(rowRound + 11).GetCell(5).SetCellValue("AB");
                                            ws.GetRow(rowRound + 11).GetCell(6).SetCellValue("透照技术");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 7, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(7).SetCellValue("□单片，□双片");
                                            ws.GetRow(rowRound + 11).GetCell(9).SetCellValue("透照方式");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(10).SetCellValue("□SD □SS □FZ ");
                                            // The exposure row leaves its value cells blank: after
                                            // the KV, mA×mi and effective-length labels, empty
                                            // strings are written so the values can be filled in
                                            // by hand.
                                            ws.GetRow(rowRound + 12).GetCell(1).SetCellValue("曝光参数");
                                            ws.GetRow(rowRound + 12).GetCell(2).SetCellValue("KV");
                                            ws.GetRow(rowRound + 12).GetCell(3).SetCellValue("");
                                            ws.GetRow(rowRound + 12).GetCell(4).SetCellValue("mA×mi");
                                            ws.GetRow(rowRound + 12).GetCell(5).SetCellValue("");
                                            ws.GetRow(rowRound + 12).GetCell(6).SetCellValue("Ci×min");
                                            ws.GetRow(rowRound + 12).GetCell(7).SetCellValue("焦距  F");
                                            ws.GetRow(rowRound + 12).GetCell(8).SetCellValue("mm");
                                            ws.GetRow(rowRound + 12).GetCell(9).SetCellValue("有效长度");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(10).SetCellValue("");
                                            ws.GetRow(rowRound + 13).GetCell(1).SetCellValue("显定影配方");
                                            ws.GetRow(rowRound + 13).GetCell(2).SetCellValue("手工配方");
                                            ws.GetRow(rowRound + 13).GetCell(3).SetCellValue("暗室处理方式");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 4, 5);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(4).SetCellValue("□自动□手工");
                                            ws.GetRow(rowRound + 13).GetCell(6).SetCellValue("显定影参数");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 7, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(7).SetCellValue("℃,显  min,定  min");
                                            ws.GetRow(rowRound + 13).GetCell(9).SetCellValue("检测区域");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(10).SetCellValue("焊缝及两侧各5mm");
                                            ws.GetRow(rowRound + 14).GetCell(1).SetCellValue("底片黑度");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(2).SetCellValue("□1.5~4.5/□2.0~4.5");
                                            ws.GetRow(rowRound + 14).GetCell(4).SetCellValue("观片技术");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(5).SetCellValue("□单片，□双片");
                                            ws.GetRow(rowRound + 14).GetCell(7).SetCellValue("无用射线防护");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(8).SetCellValue("□背散射防护，□滤光板防护，□侧散射防护");

                                            // Row +15 is the other-notes row, with an empty value
                                            // merged across columns 2 to 13.
                                            ws.GetRow(rowRound + 15).GetCell(0).SetCellValue("");
                                            ws.GetRow(rowRound + 15).GetCell(1).SetCellValue("其它说明");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 2, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(2).SetCellValue("");
                                            // Column captions for the data rows. The merges of
                                            // columns 10 to 11 and 12 to 13 match what
                                            // ExcelCreateRow applies to RT data rows, so values
                                            // line up under their headings.
                                            ws.GetRow(rowRound + 16).GetCell(0).SetCellValue("序号");
                                            ws.GetRow(rowRound + 16).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(rowRound + 16).GetCell(2).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 16).GetCell(3).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 16).GetCell(4).SetCellValue("底片编号");
                                            ws.GetRow(rowRound + 16).GetCell(5).SetCellValue("返修次数");
                                            ws.GetRow(rowRound + 16).GetCell(6).SetCellValue("灵敏度值");
                                            ws.GetRow(rowRound + 16).GetCell(7).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 16).GetCell(8).SetCellValue("缺陷定量");
                                            ws.GetRow(rowRound + 16).GetCell(9).SetCellValue("超标缺陷部位");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 10, 11);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(10).SetCellValue("评定结果");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 12, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(12).SetCellValue("备注");
                                            #endregion
                                        }
                                        else if (j == 2)//第二页
                                        {
                                            // Continuation page. Rows +0 to +5 are created with
                                            // xuTitle true, so row +5, the captions, is 30pt.
                                            // Detail indexes 10 to 35 go into rows +6 to +31,
                                            // exactly twenty-six rows for twenty-six records, with
                                            // no blank row left over.
                                            iiNum = 2;
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 5, st4border, 0, 13, true);
                                            s4Num = 10;
                                            e4Num = 36;
                                            startRowNum = rowRound + 6;
                                            endRowNum = rowRound + 31;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // The continuation page has its own fixed form code,
                                            // different from page one's.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-107.3-2019");
                                            #region
                                            ICell cella0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell cella1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell cella2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell cella3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell cella4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell cella5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell cella6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell cella7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell cella8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell cella9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell cella10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell cella11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell cella12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell cella13 = ws.GetRow(rowRound).GetCell(13);
                                            cella13.CellStyle = st6;
                                            cella12.CellStyle = st5 = st6;
                                            cella11.CellStyle = st3 = st5;
                                            cella10.CellStyle = st2 = st3;
                                            cella9.CellStyle = st1 = st2;
                                            cella8.CellStyle = st13 = st1;
                                            cella7.CellStyle = st12 = st13;
                                            cella6.CellStyle = st11 = st12;
                                            cella5.CellStyle = st10 = st11;
                                            cella4.CellStyle = st9 = st10;
                                            cella3.CellStyle = st8 = st9;
                                            cella2.CellStyle = st7 = st8;
                                            cella1.CellStyle = st7;
                                            cella0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell celle0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell celle1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell celle2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell celle3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell celle4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell celle5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell celle6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell celle7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell celle8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell celle9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell celle10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell celle11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell celle12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell celle13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            celle13.CellStyle = st4;
                                            celle12.CellStyle = st5 = st4;
                                            celle11.CellStyle = st3 = st5;
                                            celle10.CellStyle = st2 = st3;
                                            celle9.CellStyle = st1 = st2;
                                            celle8.CellStyle = st13 = st1;
                                            celle7.CellStyle = st12 = st13;
                                            celle6.CellStyle = st11 = st12;
                                            celle5.CellStyle = st10 = st11;
                                            celle4.CellStyle = st9 = st10;
                                            celle3.CellStyle = st8 = st9;
                                            celle2.CellStyle = st7 = st8;
                                            celle1.CellStyle = st7;
                                            celle0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            #region
                                            ICell celll0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell celll1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell celll2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell celll3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell celll4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell celll5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell celll6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell celll7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell celll8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell celll9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell celll10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell celll11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell celll12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell celll13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            celll13.CellStyle = style;
                                            celll12.CellStyle = st5 = style;
                                            celll11.CellStyle = st3 = st5;
                                            celll10.CellStyle = st2 = st3;
                                            celll9.CellStyle = st1 = st2;
                                            celll8.CellStyle = st13 = st1;
                                            celll7.CellStyle = st12 = st13;
                                            celll6.CellStyle = st11 = st12;
                                            celll5.CellStyle = st10 = st11;
                                            celll4.CellStyle = st9 = st10;
                                            celll3.CellStyle = st8 = st9;
                                            celll2.CellStyle = st7 = st8;
                                            celll1.CellStyle = st7;
                                            celll0.CellStyle = st7;
                                            #endregion
                                            // Row +3 of the continuation page merges its project
                                            // and record number value cells (columns 2 to 4 and 7
                                            // to 9) but writes them as empty strings. The page
                                            // counter keeps columns 10 to 13.
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue("记录编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 7, 9);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(7).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(10).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("工件编号");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 4);
                                            ws.AddMergedRegion(range);
                                            // Row +4 shows TagNum and EquipmentName from the
                                            // header row, so each continuation page still names
                                            // the workpiece.
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TagNum"].ToString());
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 7, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(7).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());
                                            // Same captions as page one, at row +5, with the same
                                            // 10 to 11 and 12 to 13 merges.
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("序号");
                                            ws.GetRow(rowRound + 5).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(rowRound + 5).GetCell(2).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 5).GetCell(3).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("底片编号");
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue("返修次数");
                                            ws.GetRow(rowRound + 5).GetCell(6).SetCellValue("灵敏度值");
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue("缺陷定量");
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue("超标缺陷部位");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 10, 11);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(10).SetCellValue("评定结果");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 12, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(12).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages three and later have no header block: the
                                            // slice starts at rowRound itself and covers
                                            // thirty-four rows. For j = 3, s4Num = 36 and e4Num =
                                            // 36 + 34 = 70; for j = 4, s4Num = 70 and e4Num = 104.
                                            // Consecutive pages therefore cover the detail table
                                            // with no gap or overlap, but they carry no captions
                                            // or page counter.
                                            iiNum = 2;
                                            int addNum = (j - 2) * 34;
                                            s4Num = j == 3 ? 36 : 36 + (j - 3) * 34;
                                            e4Num = 36 + addNum;
                                            startRowNum = rowRound;
                                            endRowNum = rowRound + 33;
                                        }

                                        //创建行
                                        ws = ExcelCreateRow(ws, book, startRowNum, endRowNum, st4border, 0, 13, hidNDT_Code.Value);
                                        // Takes this page's slice. For 15 detail rows on page two,
                                        // indexes 10 to 35 are clamped to 10 to 14, so five rows
                                        // fill startRowNum to startRowNum + 4 and the remaining
                                        // rows stay bordered and empty.
                                        tbl = GetPageToTable(getDtST, s4Num, e4Num);
                                        for (int x = 0; x < tbl.Rows.Count; x++)
                                        {
                                            // Slice rows map one to one onto sheet rows starting
                                            // at startRowNum. A slice never holds more rows than
                                            // were created, because each page's slice width equals
                                            // or is less than its row span.
                                            int xNum = startRowNum + x;
                                            // The RT data row holds Number, WeldingCode,
                                            // JointDesc, WelderNo, FilmNum and RepairNum. The
                                            // sensitivity, defect and result cells are blanked for
                                            // hand entry, and Remark goes into the merged 12 to 13
                                            // cell.
                                            ws.GetRow(xNum).GetCell(0).SetCellValue(tbl.Rows[x]["Number"].ToString());
                                            ws.GetRow(xNum).GetCell(1).SetCellValue(tbl.Rows[x]["WeldingCode"].ToString());
                                            ws.GetRow(xNum).GetCell(2).SetCellValue(tbl.Rows[x]["JointDesc"].ToString());
                                            ws.GetRow(xNum).GetCell(3).SetCellValue(tbl.Rows[x]["WelderNo"].ToString());
                                            ws.GetRow(xNum).GetCell(4).SetCellValue(tbl.Rows[x]["FilmNum"].ToString());
                                            ws.GetRow(xNum).GetCell(5).SetCellValue(tbl.Rows[x]["RepairNum"].ToString());
                                            ws.GetRow(xNum).GetCell(6).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(7).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(8).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(9).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(10).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(12).SetCellValue(tbl.Rows[x]["Remark"].ToString());
                                        }
                                        // Only page one gets a footer: a signature row and a tall
                                        // explanatory note directly below the last data row.
                                        if (j == 1)
                                        {
                                            // The footer row is created by hand instead of through
                                            // ExcelCreateRow, so it gets its own fourteen bordered
                                            // cells and none of the RT per-row merges.
                                            ws.CreateRow(endRowNum + 1);
                                            ICellStyle xstyle = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 8, true, false, "宋体");
                                            for (int i2 = 0; i2 <= 13; i2++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 1).CreateCell(i2);
                                                ws.GetRow(endRowNum + 1).GetCell(i2).CellStyle = xstyle;
                                            }
                                            // Columns 10 to 12 are merged for the film-count
                                            // label. The other sign-off labels sit in single cells
                                            // at columns 0, 2, 4, 6 and 8, leaving the cell after
                                            // each one free for a handwritten value.
                                            range = new CellRangeAddress(endRowNum + 1, endRowNum + 1, 10, 12);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 1).HeightInPoints = 22.5F;
                                            ws.GetRow(endRowNum + 1).GetCell(0).SetCellValue("复核:");
                                            ws.GetRow(endRowNum + 1).GetCell(2).SetCellValue("评片：");
                                            ws.GetRow(endRowNum + 1).GetCell(4).SetCellValue("冲洗：");
                                            ws.GetRow(endRowNum + 1).GetCell(6).SetCellValue("摄片：");
                                            ws.GetRow(endRowNum + 1).GetCell(8).SetCellValue("日期：");
                                            ws.GetRow(endRowNum + 1).GetCell(10).SetCellValue("摄片张数:");
                                            ws.CreateRow(endRowNum + 2);
                                            ICellStyle xtyle = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Center, 8, true, false, "宋体");
                                            for (int i2 = 0; i2 <= 13; i2++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 2).CreateCell(i2);
                                                ws.GetRow(endRowNum + 2).GetCell(i2).CellStyle = xtyle;
                                            }
                                            // The note row is merged across the full width and
                                            // made 39pt tall, leaving room for the long legend of
                                            // transillumination and defect codes.
                                            range = new CellRangeAddress(endRowNum + 2, endRowNum + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 2).HeightInPoints = 39F;
                                            ws.GetRow(endRowNum + 2).GetCell(0).SetCellValue("说明：1.透照方式：Z-纵缝透照、FW-环缝外透、FN-环缝内透、FZ-环缝中心透照、SD-双壁单影、SS-双壁双影；2.缺陷性质：A-裂纹、B-未熔合、C-未焊透、D-条形缺陷、E-圆形缺陷、F-深孔、G-内凹、H-咬边。3.缺陷定量：条状缺陷1条长度5mm记为L=5，条状缺陷3条最大长度8mm记为L=8×3，圆形缺陷6点记为d=6，大于1/2壁厚的圆形缺陷和深孔记为ΦX");//说明内容
                                        }
                                        // Moves the cursor past this page. After page one,
                                        // endRowNum + 4 = rowRound + 31, leaving one blank row
                                        // after the footer; after later pages, endRowNum + 2
                                        // leaves one blank row between blocks.
                                        rowRound = endRowNum + iiNum;
                                    }

                                }
                                else if (hidNDT_Code.Value == "PT")
                                {
                                    // The same thresholds as the RT branch: up to 10 detail rows
                                    // give one page, 11 to 35 give two, and 36 or more give
                                    // ceil((n - 36) / 34) + 2.
                                    if (getDtST.Rows.Count <= 10)
                                    {
                                        pageCount = 1;
                                    }
                                    else if (getDtST.Rows.Count > 10 && getDtST.Rows.Count < 36)
                                    {
                                        pageCount = 2;
                                    }
                                    else
                                    {
                                        pageCount = Math.Ceiling((double)(getDtST.Rows.Count - 36) / 34) + 2;
                                    }

                                    for (int j = 1; j <= pageCount; j++)
                                    {
                                        int s4Num = 0;
                                        int e4Num = 0;
                                        int startRowNum = 0;
                                        int endRowNum = 0;
                                        if (j == 1)
                                        {
                                            // A gap of 5 puts the next page at endRowNum + 5,
                                            // after three footer rows and one blank row.
                                            iiNum = 5;
                                            // Creates header rows +0 to +17. Because the helper
                                            // makes row +16 the 30pt row, here that is the last
                                            // technique row, and the caption row +17 stays at
                                            // 25pt.
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 17, st4border, 0, 13);
                                            s4Num = 0;
                                            e4Num = 10;
                                            // Data rows +18 to +27 are ten sheet rows for detail
                                            // indexes 0 to 9.
                                            startRowNum = rowRound + 18;
                                            endRowNum = rowRound + 27;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed form code for penetrant records. The
                                            // continuation page below uses the same literal.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            #region
                                            ICell celll0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell celll1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell celll2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell celll3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell celll4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell celll5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell celll6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell celll7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell celll8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell celll9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell celll10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell celll11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell celll12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell celll13 = ws.GetRow(rowRound).GetCell(13);
                                            celll13.CellStyle = st6;
                                            celll12.CellStyle = st5 = st6;
                                            celll11.CellStyle = st3 = st5;
                                            celll10.CellStyle = st2 = st3;
                                            celll9.CellStyle = st1 = st2;
                                            celll8.CellStyle = st13 = st1;
                                            celll7.CellStyle = st12 = st13;
                                            celll6.CellStyle = st11 = st12;
                                            celll5.CellStyle = st10 = st11;
                                            celll4.CellStyle = st9 = st10;
                                            celll3.CellStyle = st8 = st9;
                                            celll2.CellStyle = st7 = st8;
                                            celll1.CellStyle = st7;
                                            celll0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell cella0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell cella1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell cella2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell cella3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell cella4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell cella5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell cella6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell cella7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell cella8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell cella9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell cella10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell cella11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell cella12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell cella13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            cella13.CellStyle = st4;
                                            cella12.CellStyle = st5 = st4;
                                            cella11.CellStyle = st3 = st5;
                                            cella10.CellStyle = st2 = st3;
                                            cella9.CellStyle = st1 = st2;
                                            cella8.CellStyle = st13 = st1;
                                            cella7.CellStyle = st12 = st13;
                                            cella6.CellStyle = st11 = st12;
                                            cella5.CellStyle = st10 = st11;
                                            cella4.CellStyle = st9 = st10;
                                            cella3.CellStyle = st8 = st9;
                                            cella2.CellStyle = st7 = st8;
                                            cella1.CellStyle = st7;
                                            cella0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            #region
                                            ICell celle0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell celle1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell celle2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell celle3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell celle4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell celle5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell celle6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell celle7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell celle8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell celle9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell celle10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell celle11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell celle12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell celle13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            celle13.CellStyle = style;
                                            celle12.CellStyle = st5 = style;
                                            celle11.CellStyle = st3 = st5;
                                            celle10.CellStyle = st2 = st3;
                                            celle9.CellStyle = st1 = st2;
                                            celle8.CellStyle = st13 = st1;
                                            celle7.CellStyle = st12 = st13;
                                            celle6.CellStyle = st11 = st12;
                                            celle5.CellStyle = st10 = st11;
                                            celle4.CellStyle = st9 = st10;
                                            celle3.CellStyle = st8 = st9;
                                            celle2.CellStyle = st7 = st8;
                                            celle1.CellStyle = st7;
                                            celle0.CellStyle = st7;
                                            #endregion
                                            // Row +3: the project number in merged columns 2 to 3,
                                            // the guide book code in 5 to 6, the record code alone
                                            // in column 8, and the page counter in merged 9 to 13.
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("指导书编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["GuideBookCode"].ToString());//指导书编号
                                            ws.GetRow(rowRound + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(rowRound + 3).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("委托单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["UnitName"].ToString());//委托单位
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("施工单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 6);
                                            ws.AddMergedRegion(range);
                                            // Fixed contractor name, as in the RT layout, but here
                                            // it sits in merged columns 5 to 6.
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue("镇海石化建安工程股份有限公司");
                                            ws.GetRow(rowRound + 4).GetCell(7).SetCellValue("委托日期");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["EntrustData"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("工程名称");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 2, 3);
                                            ws.AddMergedRegion(range);
                                            // The project name cell holds a fixed literal instead
                                            // of the header's ProjectName, which the RT layout
                                            // uses at this spot.
                                            ws.GetRow(rowRound + 5).GetCell(2).SetCellValue("镇海石化建安工程有限公司无损检测");//工程名称
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("施工号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectCode"].ToString());//施工号
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("委托人");
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["UserName"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue(getPV_ReworkTable.Rows[0]["BatchCode"].ToString());
                                            // The workpiece caption spans rows +6 to +9. In this
                                            // layout each row's captions sit in merged columns 1
                                            // to 2 with their values in column 3, and second
                                            // captions in column 4 with values in merged 5 to 6 or
                                            // wider.
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 9, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(0).SetCellValue("工件信息");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 1, 2); ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(rowRound + 6).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());//焊缝编号
                                            ws.GetRow(rowRound + 6).GetCell(4).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());//工件名称
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(1).SetCellValue("工件类型");
                                            ws.GetRow(rowRound + 7).GetCell(3).SetCellValue("□管道□容器");
                                            ws.GetRow(rowRound + 7).GetCell(4).SetCellValue("工件材质");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["STE_Code"].ToString());//工件材质
                                            ws.GetRow(rowRound + 7).GetCell(7).SetCellValue("热处理状况");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(8).SetCellValue("□消应力□");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(1).SetCellValue("检测时机");
                                            ws.GetRow(rowRound + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");
                                            ws.GetRow(rowRound + 8).GetCell(4).SetCellValue("表面状况");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");
                                            ws.GetRow(rowRound + 8).GetCell(7).SetCellValue("检测比例");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["NDTR_Rate"].ToString());
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(1).SetCellValue("检测地点");
                                            ws.GetRow(rowRound + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(rowRound + 9).GetCell(4).SetCellValue("检测区域");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");
                                            // The equipment block spans rows +10 to +11. The
                                            // batch-number cells are written as empty strings for
                                            // hand entry.
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 11, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(0).SetCellValue("器材");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(1).SetCellValue("渗透剂牌号");
                                            ws.GetRow(rowRound + 10).GetCell(3).SetCellValue("□DPT-5A, □");
                                            ws.GetRow(rowRound + 10).GetCell(4).SetCellValue("渗透剂批号");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(5).SetCellValue("");
                                            ws.GetRow(rowRound + 10).GetCell(7).SetCellValue("显像剂批号");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(8).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(1).SetCellValue("灵敏度试块");
                                            ws.GetRow(rowRound + 11).GetCell(3).SetCellValue("B型试块");
                                            ws.GetRow(rowRound + 11).GetCell(4).SetCellValue("照度计型号/编号");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 5, 6);
                                            ws.AddMergedRegion(range); ws.GetRow(rowRound + 11).GetCell(5).SetCellValue("DSE-200E/L");
                                            ws.GetRow(rowRound + 11).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(8).SetCellValue("");
                                            // The technique block spans rows +12 to +16. Only the
                                            // standard (TestStandardCode) and the acceptance grade
                                            // (Ndt_Level) come from the header row; the other
                                            // cells are fixed choice or blank-unit text.
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 16, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(0).SetCellValue("检测技术");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(1).SetCellValue("检测标准");
                                            ws.GetRow(rowRound + 12).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["TestStandardCode"].ToString());//检测标准
                                            ws.GetRow(rowRound + 12).GetCell(4).SetCellValue("合格等级");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["Ndt_Level"].ToString());//合格等级
                                            ws.GetRow(rowRound + 12).GetCell(7).SetCellValue("灵敏度等级");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(8).SetCellValue("□A□B□C");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(1).SetCellValue("检测方法");
                                            ws.GetRow(rowRound + 13).GetCell(3).SetCellValue("□Ⅱc-d，□");
                                            ws.GetRow(rowRound + 13).GetCell(4).SetCellValue("检测温度");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(5).SetCellValue("     ℃");
                                            ws.GetRow(rowRound + 13).GetCell(7).SetCellValue("预处理方法");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(8).SetCellValue("□溶剂清洗□");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(1).SetCellValue("渗透剂施加方法");
                                            ws.GetRow(rowRound + 14).GetCell(3).SetCellValue("□喷□涂□刷");
                                            ws.GetRow(rowRound + 14).GetCell(4).SetCellValue("渗透时间");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(5).SetCellValue("       min");
                                            ws.GetRow(rowRound + 14).GetCell(7).SetCellValue("去除方法");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(8).SetCellValue("沾有清洗剂的布擦除");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(1).SetCellValue("干燥方法及时间");
                                            ws.GetRow(rowRound + 15).GetCell(3).SetCellValue("□自然干燥 □");
                                            ws.GetRow(rowRound + 15).GetCell(4).SetCellValue("显像时间");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(5).SetCellValue("       min");
                                            ws.GetRow(rowRound + 15).GetCell(7).SetCellValue("观察条件");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(8).SetCellValue("表面光照度    lx");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(1).SetCellValue("观察方式");
                                            ws.GetRow(rowRound + 16).GetCell(3).SetCellValue("目视");
                                            ws.GetRow(rowRound + 16).GetCell(4).SetCellValue("后处理方法");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(5).SetCellValue("□溶剂清洗 □水清洗");

                                            // Penetrant captions. Columns 1 to 2 and 9 to 13 are
                                            // merged, matching ExcelCreateRow's PT merges on the
                                            // data rows below.
                                            ws.GetRow(rowRound + 17).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 17, rowRound + 17, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 17).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 17).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 17).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 17).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(rowRound + 17).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            ws.GetRow(rowRound + 17).GetCell(8).SetCellValue("质量等级");
                                            range = new CellRangeAddress(rowRound + 17, rowRound + 17, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 17).GetCell(9).SetCellValue("备注");
                                        }
                                        else if (j == 2)
                                        {
                                            // The continuation page uses the same six-row header
                                            // block as RT, so detail indexes 10 to 35 again fill
                                            // rows +6 to +31.
                                            iiNum = 2;
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 5, st4border, 0, 13, true);
                                            s4Num = 10;
                                            e4Num = 36;
                                            startRowNum = rowRound + 6;
                                            endRowNum = rowRound + 31;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            #region
                                            ICell cellla0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell cellla1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell cellla2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell cellla3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell cellla4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell cellla5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell cellla6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell cellla7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell cellla8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell cellla9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell cellla10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell cellla11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell cellla12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell cellla13 = ws.GetRow(rowRound).GetCell(13);
                                            cellla13.CellStyle = st6;
                                            cellla12.CellStyle = st5 = st6;
                                            cellla11.CellStyle = st3 = st5;
                                            cellla10.CellStyle = st2 = st3;
                                            cellla9.CellStyle = st1 = st2;
                                            cellla8.CellStyle = st13 = st1;
                                            cellla7.CellStyle = st12 = st13;
                                            cellla6.CellStyle = st11 = st12;
                                            cellla5.CellStyle = st10 = st11;
                                            cellla4.CellStyle = st9 = st10;
                                            cellla3.CellStyle = st8 = st9;
                                            cellla2.CellStyle = st7 = st8;
                                            cellla1.CellStyle = st7;
                                            cellla0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell cellaa0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell cellaa1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell cellaa2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell cellaa3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell cellaa4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell cellaa5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell cellaa6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell cellaa7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell cellaa8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell cellaa9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell cellaa10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell cellaa11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell cellaa12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell cellaa13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            cellaa13.CellStyle = st4;
                                            cellaa12.CellStyle = st5 = st4;
                                            cellaa11.CellStyle = st3 = st5;
                                            cellaa10.CellStyle = st2 = st3;
                                            cellaa9.CellStyle = st1 = st2;
                                            cellaa8.CellStyle = st13 = st1;
                                            cellaa7.CellStyle = st12 = st13;
                                            cellaa6.CellStyle = st11 = st12;
                                            cellaa5.CellStyle = st10 = st11;
                                            cellaa4.CellStyle = st9 = st10;
                                            cellaa3.CellStyle = st8 = st9;
                                            cellaa2.CellStyle = st7 = st8;
                                            cellaa1.CellStyle = st7;
                                            cellaa0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            #region
                                            ICell cellab0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell cellab1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell cellab2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell cellab3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell cellab4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell cellab5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell cellab6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell cellab7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell cellab8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell cellab9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell cellab10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell cellab11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell cellab12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell cellab13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            cellab13.CellStyle = style;
                                            cellab12.CellStyle = st5 = style;
                                            cellab11.CellStyle = st3 = st5;
                                            cellab10.CellStyle = st2 = st3;
                                            cellab9.CellStyle = st1 = st2;
                                            cellab8.CellStyle = st13 = st1;
                                            cellab7.CellStyle = st12 = st13;
                                            cellab6.CellStyle = st11 = st12;
                                            cellab5.CellStyle = st10 = st11;
                                            cellab4.CellStyle = st9 = st10;
                                            cellab3.CellStyle = st8 = st9;
                                            cellab2.CellStyle = st7 = st8;
                                            cellab1.CellStyle = st7;
                                            cellab0.CellStyle = st7;
                                            #endregion
                                            // The continuation header fills the project number and
                                            // the record code from the header row, unlike the RT
                                            // continuation page, which leaves them empty.
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("记录编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());//记录编号
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            // Row +4 pairs its first caption with WeldingCode, and
                                            // puts EquipmentName in merged columns 5 to 13.
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 5).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 5).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue("质量等级");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages three and later tile the table in 34-row
                                            // slices. For 80 detail rows, pageCount = ceil(44/34)
                                            // + 2 = 4, and page four's slice of 70 to 104 is
                                            // clamped to indexes 70 to 79.
                                            iiNum = 2;
                                            int addNum = (j - 2) * 34;
                                            s4Num = j == 3 ? 36 : 36 + (j - 3) * 34;
                                            e4Num = 36 + addNum;
                                            startRowNum = rowRound;
                                            endRowNum = rowRound + 33;
                                        }
                                        // PT data rows get merges on columns 1 to 2 and 9 to 13,
                                        // so the weld number and the remark each occupy a merged
                                        // cell.
                                        ws = ExcelCreateRow(ws, book, startRowNum, endRowNum, st4border, 0, 13, hidNDT_Code.Value);
                                        tbl = GetPageToTable(getDtST, s4Num, e4Num);
                                        for (int x = 0; x < tbl.Rows.Count; x++)
                                        {
                                            int xNum = startRowNum + x;
                                            // Penetrant row values: Number, WeldingCode in the
                                            // merged 1 to 2 cell, JointDesc, WelderNo,
                                            // DefectLocation and DefectSize. The defect nature and
                                            // quality grade are written empty, and Remark spans 9
                                            // to 13.
                                            ws.GetRow(xNum).GetCell(0).SetCellValue(tbl.Rows[x]["Number"].ToString());
                                            ws.GetRow(xNum).GetCell(1).SetCellValue(tbl.Rows[x]["WeldingCode"].ToString());
                                            ws.GetRow(xNum).GetCell(3).SetCellValue(tbl.Rows[x]["JointDesc"].ToString());
                                            ws.GetRow(xNum).GetCell(4).SetCellValue(tbl.Rows[x]["WelderNo"].ToString());
                                            ws.GetRow(xNum).GetCell(5).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(6).SetCellValue(tbl.Rows[x]["DefectLocation"].ToString());
                                            ws.GetRow(xNum).GetCell(7).SetCellValue(tbl.Rows[x]["DefectSize"].ToString());
                                            ws.GetRow(xNum).GetCell(8).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(9).SetCellValue(tbl.Rows[x]["Remark"].ToString());
                                        }
                                        // The page-one footer has three rows: a full-width
                                        // checkbox statement, a full-width note, and a signature
                                        // row.
                                        if (j == 1)
                                        {
                                            ws.CreateRow(endRowNum + 1);
                                            ICellStyle style4 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 1).CreateCell(i4);
                                                ws.GetRow(endRowNum + 1).GetCell(i4).CellStyle = style4;
                                            }
                                            ws.GetRow(endRowNum + 1).HeightInPoints = 21F;
                                            range = new CellRangeAddress(endRowNum + 1, endRowNum + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // The statement starts with an empty box for marking
                                            // by hand. It is merged across all fourteen columns.
                                            ws.GetRow(endRowNum + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 2);
                                            ICellStyle style5 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 2).CreateCell(i4);
                                                ws.GetRow(endRowNum + 2).GetCell(i4).CellStyle = style5;
                                            }
                                            ws.GetRow(endRowNum + 2).HeightInPoints = 21F;
                                            range = new CellRangeAddress(endRowNum + 2, endRowNum + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 3);
                                            // The signature row uses right alignment, so each
                                            // label sits against the right edge of its cell.
                                            ICellStyle style6 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Right, 8, true, false, "宋体");//表格实线属性
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 3).CreateCell(i4);
                                                ws.GetRow(endRowNum + 3).GetCell(i4).CellStyle = style6;
                                            }
                                            ws.GetRow(endRowNum + 3).HeightInPoints = 21F;
                                            // The signature row merges columns 0 to 1, 2 to 3, 5
                                            // to 6 and 8 to 13. The labels go into columns 2, 4
                                            // and 7, each followed by a merged or single cell left
                                            // empty for signing.
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 3).GetCell(2).SetCellValue("检测：");
                                            ws.GetRow(endRowNum + 3).GetCell(4).SetCellValue("复核：");
                                            ws.GetRow(endRowNum + 3).GetCell(7).SetCellValue("日期：");
                                        }
                                        // With a gap of 5 after page one, the cursor lands at
                                        // rowRound + 32: the data ended at +27, the footer used
                                        // +28 to +30, and +31 is left blank.
                                        rowRound = endRowNum + iiNum;
                                    }
                                }
                                else if (hidNDT_Code.Value == "MT")
                                {
                                    if (getDtST.Rows.Count <= 10)
                                    {
                                        pageCount = 1;
                                    }
                                    else if (getDtST.Rows.Count > 10 && getDtST.Rows.Count < 36)
                                    {
                                        pageCount = 2;
                                    }
                                    else
                                    {
                                        pageCount = Math.Ceiling((double)(getDtST.Rows.Count - 36) / 34) + 2;
                                    }

                                    for (int j = 1; j <= pageCount; j++)
                                    {
                                        int s4Num = 0;
                                        int e4Num = 0;
                                        int startRowNum = 0;
                                        int endRowNum = 0;
                                        if (j == 1)
                                        {
                                            // A gap of 5 again clears three footer rows plus one
                                            // blank row before the next block.
                                            iiNum = 5;
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 17, st4border, 0, 13);
                                            s4Num = 0;
                                            e4Num = 10;
                                            startRowNum = rowRound + 18;
                                            endRowNum = rowRound + 27;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed form code for magnetic particle records. The
                                            // continuation page below uses a different literal.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-110-2019");
                                            #region
                                            ICell xcell0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell xcell1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell xcell2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell xcell3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell xcell4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell xcell5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell xcell6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell xcell7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell xcell8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell xcell9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell xcell10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell xcell11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell xcell12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell xcell13 = ws.GetRow(rowRound).GetCell(13);
                                            xcell13.CellStyle = st6;
                                            xcell12.CellStyle = st5 = st6;
                                            xcell11.CellStyle = st3 = st5;
                                            xcell10.CellStyle = st2 = st3;
                                            xcell9.CellStyle = st1 = st2;
                                            xcell8.CellStyle = st13 = st1;
                                            xcell7.CellStyle = st12 = st13;
                                            xcell6.CellStyle = st11 = st12;
                                            xcell5.CellStyle = st10 = st11;
                                            xcell4.CellStyle = st9 = st10;
                                            xcell3.CellStyle = st8 = st9;
                                            xcell2.CellStyle = st7 = st8;
                                            xcell1.CellStyle = st7;
                                            xcell0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell xcella0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell xcella1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell xcella2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell xcella3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell xcella4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell xcella5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell xcella6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell xcella7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell xcella8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell xcella9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell xcella10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell xcella11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell xcella12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell xcella13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            xcella13.CellStyle = st4;
                                            xcella12.CellStyle = st5 = st4;
                                            xcella11.CellStyle = st3 = st5;
                                            xcella10.CellStyle = st2 = st3;
                                            xcella9.CellStyle = st1 = st2;
                                            xcella8.CellStyle = st13 = st1;
                                            xcella7.CellStyle = st12 = st13;
                                            xcella6.CellStyle = st11 = st12;
                                            xcella5.CellStyle = st10 = st11;
                                            xcella4.CellStyle = st9 = st10;
                                            xcella3.CellStyle = st8 = st9;
                                            xcella2.CellStyle = st7 = st8;
                                            xcella1.CellStyle = st7;
                                            xcella0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            #region
                                            ICell xcellb0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell xcellb1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell xcellb2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell xcellb3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell xcellb4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell xcellb5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell xcellb6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell xcellb7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell xcellb8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell xcellb9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell xcellb10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell xcellb11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell xcellb12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell xcellb13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            xcellb13.CellStyle = style;
                                            xcellb12.CellStyle = st5 = style;
                                            xcellb11.CellStyle = st3 = st5;
                                            xcellb10.CellStyle = st2 = st3;
                                            xcellb9.CellStyle = st1 = st2;
                                            xcellb8.CellStyle = st13 = st1;
                                            xcellb7.CellStyle = st12 = st13;
                                            xcellb6.CellStyle = st11 = st12;
                                            xcellb5.CellStyle = st10 = st11;
                                            xcellb4.CellStyle = st9 = st10;
                                            xcellb3.CellStyle = st8 = st9;
                                            xcellb2.CellStyle = st7 = st8;
                                            xcellb1.CellStyle = st7;
                                            xcellb0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("指导书编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            // The guide book cell holds a fixed prefix literal
                                            // instead of the header's GuideBookCode.
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");
                                            ws.GetRow(rowRound + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(rowRound + 3).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("委托单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["UnitName"].ToString());//委托单位
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("施工单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue("镇海石化建安工程股份有限公司");
                                            ws.GetRow(rowRound + 4).GetCell(7).SetCellValue("委托日期");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["EntrustData"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("工程名称");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 2, 3);
                                            ws.AddMergedRegion(range);
                                            // A fixed project-name literal, as in the penetrant
                                            // layout, rather than the header's ProjectName.
                                            ws.GetRow(rowRound + 5).GetCell(2).SetCellValue("镇海石化建安工程有限公司无损检测");//工程名称
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("施工号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectCode"].ToString());//施工号
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("委托人");
                                            // The client person sits in merged columns 8 to 9 and
                                            // BatchCode in merged 10 to 13; the penetrant layout
                                            // instead puts BatchCode in 9 to 13.
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 8, 9);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["UserName"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(10).SetCellValue(getPV_ReworkTable.Rows[0]["BatchCode"].ToString());
                                            // The workpiece block spans rows +6 to +9. Row +9 ends
                                            // with an empty caption and value cell, kept bordered
                                            // by the merge of columns 8 to 13.
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 9, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(0).SetCellValue("工件信息");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 1, 2); ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(rowRound + 6).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());//焊缝编号
                                            ws.GetRow(rowRound + 6).GetCell(4).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());//工件名称
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(1).SetCellValue("工件类型");
                                            ws.GetRow(rowRound + 7).GetCell(3).SetCellValue("□管道□容器");
                                            ws.GetRow(rowRound + 7).GetCell(4).SetCellValue("工件材质");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["STE_Code"].ToString());//工件材质
                                            ws.GetRow(rowRound + 7).GetCell(7).SetCellValue("热处理状况");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(8).SetCellValue("□消应力□");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(1).SetCellValue("检测时机");
                                            ws.GetRow(rowRound + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");
                                            ws.GetRow(rowRound + 8).GetCell(4).SetCellValue("表面状况");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");
                                            ws.GetRow(rowRound + 8).GetCell(7).SetCellValue("检测比例");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["NDTR_Rate"].ToString());
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(1).SetCellValue("检测地点");
                                            ws.GetRow(rowRound + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(rowRound + 9).GetCell(4).SetCellValue("检测区域");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");
                                            ws.GetRow(rowRound + 9).GetCell(7).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(8).SetCellValue("");
                                            // The equipment block spans three rows (+10 to +12)
                                            // here, one more than in the penetrant layout. The
                                            // instrument, field strength, medium and lamp fields
                                            // are all fixed choice text.
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 12, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(0).SetCellValue("器材");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(1).SetCellValue("仪器型号");
                                            ws.GetRow(rowRound + 10).GetCell(3).SetCellValue("□MP-A3□MY-2□CDX-Ⅲ");
                                            ws.GetRow(rowRound + 10).GetCell(4).SetCellValue("仪器编号");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(5).SetCellValue("□743-006□0213□0486");
                                            ws.GetRow(rowRound + 10).GetCell(7).SetCellValue("提升力");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(8).SetCellValue("□≥45N□≥118N");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(1).SetCellValue("灵敏度试片");
                                            ws.GetRow(rowRound + 11).GetCell(3).SetCellValue("□A1:30/100□");
                                            ws.GetRow(rowRound + 11).GetCell(4).SetCellValue("磁粉型号/批号");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 5, 6);
                                            ws.AddMergedRegion(range); ws.GetRow(rowRound + 11).GetCell(5).SetCellValue("");
                                            ws.GetRow(rowRound + 11).GetCell(7).SetCellValue("运载介质");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(8).SetCellValue("□水□机油□");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(1).SetCellValue("磁悬液浓度/粒度");
                                            ws.GetRow(rowRound + 12).GetCell(3).SetCellValue("□1.2-2.4mL/100mL□");
                                            ws.GetRow(rowRound + 12).GetCell(4).SetCellValue("照度计型号/编号");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(5).SetCellValue("□DSE-200E/L□");
                                            ws.GetRow(rowRound + 12).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(8).SetCellValue("□Z-125W□SB-100P/F");
                                            // The technique block spans rows +13 to +16.
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 16, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(0).SetCellValue("检测技术");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(1).SetCellValue("检测标准");
                                            // The standard is a fixed literal; only the acceptance
                                            // grade in this block is read from the header, from
                                            // Ndt_Level.
                                            ws.GetRow(rowRound + 13).GetCell(3).SetCellValue("NB/T47013-2015");

                                            ws.GetRow(rowRound + 13).GetCell(4).SetCellValue("合格等级");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["Ndt_Level"].ToString());//合格等级

                                            ws.GetRow(rowRound + 13).GetCell(7).SetCellValue("磁化方法");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(8).SetCellValue("□连续磁轭法□");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(1).SetCellValue("磁化方向");
                                            ws.GetRow(rowRound + 14).GetCell(3).SetCellValue("□纵向□周向□复合磁化");
                                            ws.GetRow(rowRound + 14).GetCell(4).SetCellValue("磁化电流/电流值");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(5).SetCellValue("□交流电/");
                                            ws.GetRow(rowRound + 14).GetCell(7).SetCellValue("磁极间距 ");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(8).SetCellValue("□75~200mm□");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(1).SetCellValue("L/D值");
                                            ws.GetRow(rowRound + 15).GetCell(3).SetCellValue("");
                                            ws.GetRow(rowRound + 15).GetCell(4).SetCellValue("线圈安匝数");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(5).SetCellValue("");
                                            ws.GetRow(rowRound + 15).GetCell(7).SetCellValue("磁粉施加");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(8).SetCellValue("□喷□洒□");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(1).SetCellValue("磁化时间");
                                            ws.GetRow(rowRound + 16).GetCell(3).SetCellValue("□1-3s□");
                                            ws.GetRow(rowRound + 16).GetCell(4).SetCellValue("观察条件");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(5).SetCellValue("表面光照度    lx");
                                            ws.GetRow(rowRound + 16).GetCell(7).SetCellValue("观察方式");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(8).SetCellValue("目视");
                                            // Magnetic particle captions, with merges of columns 1
                                            // to 2 and 9 to 13, matching the MT per-row merges in
                                            // ExcelCreateRow.
                                            ws.GetRow(rowRound + 17).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 17, rowRound + 17, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 17).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 17).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 17).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 17).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(rowRound + 17).GetCell(7).SetCellValue("缺陷尺寸");
                                            ws.GetRow(rowRound + 17).GetCell(8).SetCellValue("质量等级");
                                            range = new CellRangeAddress(rowRound + 17, rowRound + 17, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 17).GetCell(9).SetCellValue("备注");
                                        }
                                        else if (j == 2)
                                        {
                                            // The continuation page follows the same
                                            // twenty-six-row scheme as the other layouts.
                                            iiNum = 2;
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 5, st4border, 0, 13, true);
                                            s4Num = 10;
                                            e4Num = 36;
                                            startRowNum = rowRound + 6;
                                            endRowNum = rowRound + 31;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // The continuation form code differs from page one's
                                            // literal.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-110.1-2019");
                                            #region
                                            ICell xcellc0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell xcellc1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell xcellc2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell xcellc3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell xcellc4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell xcellc5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell xcellc6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell xcellc7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell xcellc8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell xcellc9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell xcellc10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell xcellc11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell xcellc12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell xcellc13 = ws.GetRow(rowRound).GetCell(13);
                                            xcellc13.CellStyle = st6;
                                            xcellc12.CellStyle = st5 = st6;
                                            xcellc11.CellStyle = st3 = st5;
                                            xcellc10.CellStyle = st2 = st3;
                                            xcellc9.CellStyle = st1 = st2;
                                            xcellc8.CellStyle = st13 = st1;
                                            xcellc7.CellStyle = st12 = st13;
                                            xcellc6.CellStyle = st11 = st12;
                                            xcellc5.CellStyle = st10 = st11;
                                            xcellc4.CellStyle = st9 = st10;
                                            xcellc3.CellStyle = st8 = st9;
                                            xcellc2.CellStyle = st7 = st8;
                                            xcellc1.CellStyle = st7;
                                            xcellc0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell xcellca0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell xcellca1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell xcellca2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell xcellca3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell xcellca4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell xcellca5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell xcellca6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell xcellca7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell xcellca8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell xcellca9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell xcellca10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell xcellca11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell xcellca12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell xcellca13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            xcellca13.CellStyle = st4;
                                            xcellca12.CellStyle = st5 = st4;
                                            xcellca11.CellStyle = st3 = st5;
                                            xcellca10.CellStyle = st2 = st3;
                                            xcellca9.CellStyle = st1 = st2;
                                            xcellca8.CellStyle = st13 = st1;
                                            xcellca7.CellStyle = st12 = st13;
                                            xcellca6.CellStyle = st11 = st12;
                                            xcellca5.CellStyle = st10 = st11;
                                            xcellca4.CellStyle = st9 = st10;
                                            xcellca3.CellStyle = st8 = st9;
                                            xcellca2.CellStyle = st7 = st8;
                                            xcellca1.CellStyle = st7;
                                            xcellca0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            #region
                                            ICell xcellcb0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell xcellcb1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell xcellcb2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell xcellcb3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell xcellcb4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell xcellcb5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell xcellcb6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell xcellcb7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell xcellcb8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell xcellcb9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell xcellcb10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell xcellcb11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell xcellcb12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell xcellcb13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            xcellcb13.CellStyle = style;
                                            xcellcb12.CellStyle = st5 = style;
                                            xcellcb11.CellStyle = st3 = st5;
                                            xcellcb10.CellStyle = st2 = st3;
                                            xcellcb9.CellStyle = st1 = st2;
                                            xcellcb8.CellStyle = st13 = st1;
                                            xcellcb7.CellStyle = st12 = st13;
                                            xcellcb6.CellStyle = st11 = st12;
                                            xcellcb5.CellStyle = st10 = st11;
                                            xcellcb4.CellStyle = st9 = st10;
                                            xcellcb3.CellStyle = st8 = st9;
                                            xcellcb2.CellStyle = st7 = st8;
                                            xcellcb1.CellStyle = st7;
                                            xcellcb0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("记录编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());//记录编号
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            // Row +4 shows TestEngineeringCode again, this time
                                            // beside the equipment name, instead of the
                                            // WeldingCode the penetrant continuation page uses.
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 5).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(rowRound + 5).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("缺陷尺寸");
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue("质量等级");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Later pages of magnetic particle records use the
                                            // same 34-row arithmetic as the other methods.
                                            iiNum = 2;
                                            int addNum = (j - 2) * 34;
                                            s4Num = j == 3 ? 36 : 36 + (j - 3) * 34;
                                            e4Num = 36 + addNum;
                                            startRowNum = rowRound;
                                            endRowNum = rowRound + 33;
                                        }
                                        //创建行
                                        ws = ExcelCreateRow(ws, book, startRowNum, endRowNum, st4border, 0, 13, hidNDT_Code.Value);
                                        tbl = GetPageToTable(getDtST, s4Num, e4Num);
                                        for (int x = 0; x < tbl.Rows.Count; x++)
                                        {
                                            int xNum = startRowNum + x;
                                            // Magnetic particle rows fill the same columns as
                                            // penetrant rows, so the two differ only in their
                                            // header blocks.
                                            ws.GetRow(xNum).GetCell(0).SetCellValue(tbl.Rows[x]["Number"].ToString());
                                            ws.GetRow(xNum).GetCell(1).SetCellValue(tbl.Rows[x]["WeldingCode"].ToString());
                                            ws.GetRow(xNum).GetCell(3).SetCellValue(tbl.Rows[x]["JointDesc"].ToString());
                                            ws.GetRow(xNum).GetCell(4).SetCellValue(tbl.Rows[x]["WelderNo"].ToString());
                                            ws.GetRow(xNum).GetCell(5).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(6).SetCellValue(tbl.Rows[x]["DefectLocation"].ToString());
                                            ws.GetRow(xNum).GetCell(7).SetCellValue(tbl.Rows[x]["DefectSize"].ToString());
                                            ws.GetRow(xNum).GetCell(8).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(9).SetCellValue(tbl.Rows[x]["Remark"].ToString());
                                        }
                                        // The same three-row footer as the penetrant layout: a
                                        // checkbox statement, a note referring to the location
                                        // diagram, and a right-aligned signature row.
                                        if (j == 1)
                                        {
                                            ws.CreateRow(endRowNum + 1);
                                            ICellStyle style4 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 1).CreateCell(i4);
                                                ws.GetRow(endRowNum + 1).GetCell(i4).CellStyle = style4;
                                            }
                                            ws.GetRow(endRowNum + 1).HeightInPoints = 21F;
                                            range = new CellRangeAddress(endRowNum + 1, endRowNum + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 2);
                                            ICellStyle style5 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 2).CreateCell(i4);
                                                ws.GetRow(endRowNum + 2).GetCell(i4).CellStyle = style5;
                                            }
                                            ws.GetRow(endRowNum + 2).HeightInPoints = 21F;
                                            range = new CellRangeAddress(endRowNum + 2, endRowNum + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 3);
                                            ICellStyle style6 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Right, 8, true, false, "宋体");//表格实线属性
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 3).CreateCell(i4);
                                                ws.GetRow(endRowNum + 3).GetCell(i4).CellStyle = style6;
                                            }
                                            ws.GetRow(endRowNum + 3).HeightInPoints = 21F;
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 3).GetCell(2).SetCellValue("检测：");
                                            ws.GetRow(endRowNum + 3).GetCell(4).SetCellValue("复核：");
                                            ws.GetRow(endRowNum + 3).GetCell(7).SetCellValue("日期：");
                                        }
                                        // The cursor advance is the same as in the penetrant
                                        // branch, because the header size and gap are the same.
                                        rowRound = endRowNum + iiNum;
                                    }
                                }
                                else if (hidNDT_Code.Value == "UT" || hidNDT_Code.Value == "TFOD" || hidNDT_Code.Value == "PAUT")//UT\TFOD\PAUT
                                {
                                    if (getDtST.Rows.Count <= 10)
                                    {
                                        pageCount = 1;
                                    }
                                    else if (getDtST.Rows.Count > 10 && getDtST.Rows.Count < 36)
                                    {
                                        pageCount = 2;
                                    }
                                    else
                                    {
                                        pageCount = Math.Ceiling((double)(getDtST.Rows.Count - 36) / 34) + 2;
                                    }

                                    for (int j = 1; j <= pageCount; j++)
                                    {
                                        int s4Num = 0;
                                        int e4Num = 0;
                                        int startRowNum = 0;
                                        int endRowNum = 0;
                                        if (j == 1)
                                        {
                                            // A gap of 5 after a four-row footer puts the next
                                            // page directly after the last footer row, with no
                                            // blank row between them.
                                            iiNum = 5;
                                            // Creates header rows +0 to +16. Row +16, the caption
                                            // row, is the 30pt row here, as in the RT layout.
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 16, st4border, 0, 13);
                                            s4Num = 0;
                                            e4Num = 10;
                                            // Data rows +17 to +27 make eleven sheet rows for at
                                            // most ten detail rows, so the last one stays empty.
                                            startRowNum = rowRound + 17;
                                            endRowNum = rowRound + 27;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed form code for ultrasonic records, with its own
                                            // continuation variant below.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-108-2019");
                                            #region
                                            ICell xcelld0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell xcelld1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell xcelld2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell xcelld3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell xcelld4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell xcelld5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell xcelld6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell xcelld7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell xcelld8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell xcelld9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell xcelld10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell xcelld11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell xcelld12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell xcelld13 = ws.GetRow(rowRound).GetCell(13);
                                            xcelld13.CellStyle = st6;
                                            xcelld12.CellStyle = st5 = st6;
                                            xcelld11.CellStyle = st3 = st5;
                                            xcelld10.CellStyle = st2 = st3;
                                            xcelld9.CellStyle = st1 = st2;
                                            xcelld8.CellStyle = st13 = st1;
                                            xcelld7.CellStyle = st12 = st13;
                                            xcelld6.CellStyle = st11 = st12;
                                            xcelld5.CellStyle = st10 = st11;
                                            xcelld4.CellStyle = st9 = st10;
                                            xcelld3.CellStyle = st8 = st9;
                                            xcelld2.CellStyle = st7 = st8;
                                            xcelld1.CellStyle = st7;
                                            xcelld0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell xcelle0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell xcelle1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell xcelle2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell xcelle3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell xcelle4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell xcelle5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell xcelle6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell xcelle7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell xcelle8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell xcelle9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell xcelle10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell xcelle11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell xcelle12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell xcelle13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            xcelle13.CellStyle = st4;
                                            xcelle12.CellStyle = st5 = st4;
                                            xcelle11.CellStyle = st3 = st5;
                                            xcelle10.CellStyle = st2 = st3;
                                            xcelle9.CellStyle = st1 = st2;
                                            xcelle8.CellStyle = st13 = st1;
                                            xcelle7.CellStyle = st12 = st13;
                                            xcelle6.CellStyle = st11 = st12;
                                            xcelle5.CellStyle = st10 = st11;
                                            xcelle4.CellStyle = st9 = st10;
                                            xcelle3.CellStyle = st8 = st9;
                                            xcelle2.CellStyle = st7 = st8;
                                            xcelle1.CellStyle = st7;
                                            xcelle0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            #region
                                            ICell xcellf0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell xcellf1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell xcellf2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell xcellf3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell xcellf4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell xcellf5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell xcellf6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell xcellf7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell xcellf8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell xcellf9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell xcellf10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell xcellf11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell xcellf12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell xcellf13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            xcellf13.CellStyle = style;
                                            xcellf12.CellStyle = st5 = style;
                                            xcellf11.CellStyle = st3 = st5;
                                            xcellf10.CellStyle = st2 = st3;
                                            xcellf9.CellStyle = st1 = st2;
                                            xcellf8.CellStyle = st13 = st1;
                                            xcellf7.CellStyle = st12 = st13;
                                            xcellf6.CellStyle = st11 = st12;
                                            xcellf5.CellStyle = st10 = st11;
                                            xcellf4.CellStyle = st9 = st10;
                                            xcellf3.CellStyle = st8 = st9;
                                            xcellf2.CellStyle = st7 = st8;
                                            xcellf1.CellStyle = st7;
                                            xcellf0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);

                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("指导书编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 6);
                                            ws.AddMergedRegion(range);
                                            // The guide book cell holds the same fixed prefix
                                            // literal that the magnetic particle layout writes.
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");
                                            ws.GetRow(rowRound + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(rowRound + 3).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("委托单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["UnitName"].ToString());
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("施工单位");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue("镇海石化建安工程股份有限公司");
                                            ws.GetRow(rowRound + 4).GetCell(7).SetCellValue("委托日期");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 8, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["EntrustData"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("工程名称");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(2).SetCellValue("镇海石化建安工程有限公司无损检测");//工程名称
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("施工号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 5, 6);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["ProjectCode"].ToString());//施工号
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("委托人");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 8, 9);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue(getPV_ReworkTable.Rows[0]["UserName"].ToString());
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 10, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(10).SetCellValue(getPV_ReworkTable.Rows[0]["BatchCode"].ToString());
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 9, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(0).SetCellValue("工件信息");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 1, 2); ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(1).SetCellValue("焊缝编号");
                                            // The ultrasonic workpiece block uses wider pairs than
                                            // PT and MT: captions in merged columns 1 to 2, values
                                            // in merged 3 to 4, second captions in column 5 with
                                            // values in 6 to 7, and third captions in column 8
                                            // with values in 9 to 13.
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 3, 4); ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());//焊缝编号
                                            ws.GetRow(rowRound + 6).GetCell(5).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 6).GetCell(6).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());//工件名称
                                            ws.GetRow(rowRound + 6).GetCell(8).SetCellValue("工件类型");
                                            range = new CellRangeAddress(rowRound + 6, rowRound + 6, 9, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed workpiece-type text with the last choice
                                            // ticked, as in the RT layout.
                                            ws.GetRow(rowRound + 6).GetCell(9).SetCellValue("□容器 □管道 √压力");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(1).SetCellValue("工件材质");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["STE_Code"].ToString());//工件材质
                                            ws.GetRow(rowRound + 7).GetCell(5).SetCellValue("坡口型式");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(6).SetCellValue("□V型 □U型 □X型");
                                            ws.GetRow(rowRound + 7).GetCell(8).SetCellValue("焊接方法");
                                            range = new CellRangeAddress(rowRound + 7, rowRound + 7, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 7).GetCell(9).SetCellValue(getPV_ReworkTable.Rows[0]["WME_Name"].ToString());//焊接方法
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(1).SetCellValue("热处理状况");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(3).SetCellValue("□消应力 □");
                                            ws.GetRow(rowRound + 8).GetCell(5).SetCellValue("检测时机");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(6).SetCellValue("□焊后  □");
                                            ws.GetRow(rowRound + 8).GetCell(8).SetCellValue("表面状态");
                                            range = new CellRangeAddress(rowRound + 8, rowRound + 8, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 8).GetCell(9).SetCellValue("□光洁 □机械打磨");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(1).SetCellValue("检测比例");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["NDTR_Rate"].ToString());
                                            ws.GetRow(rowRound + 9).GetCell(5).SetCellValue("检测地点");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(6).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(rowRound + 9).GetCell(8).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 9, rowRound + 9, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 9).GetCell(9).SetCellValue("");
                                            // The equipment block spans rows +10 to +11. The probe
                                            // and test block fields are left empty, apart from the
                                            // fixed choice text for the instrument and couplant.
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 11, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(0).SetCellValue("器材");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(1).SetCellValue("仪器型号/编号");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(3).SetCellValue("□HS610系列 □");
                                            ws.GetRow(rowRound + 10).GetCell(5).SetCellValue("探头型号");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(6).SetCellValue("");
                                            ws.GetRow(rowRound + 10).GetCell(8).SetCellValue("探头实测值");
                                            range = new CellRangeAddress(rowRound + 10, rowRound + 10, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 10).GetCell(9).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(1).SetCellValue("试块型号");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(3).SetCellValue("");
                                            ws.GetRow(rowRound + 11).GetCell(5).SetCellValue("耦合剂");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(6).SetCellValue("□水 □机油 □化学浆糊");
                                            ws.GetRow(rowRound + 11).GetCell(8).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 11, rowRound + 11, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 11).GetCell(9).SetCellValue("");
                                            // The technique block spans rows +12 to +15. Only
                                            // TestStandardCode and Ndt_Level come from the header
                                            // row; the scan, area and sensitivity fields are fixed
                                            // text or empty.
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 15, 0, 0);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(0).SetCellValue("检测技术参数");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(1).SetCellValue("检测标准");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(3).SetCellValue(getPV_ReworkTable.Rows[0]["TestStandardCode"].ToString());//检测标准
                                            ws.GetRow(rowRound + 12).GetCell(5).SetCellValue("合格等级");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(6).SetCellValue(getPV_ReworkTable.Rows[0]["Ndt_Level"].ToString());//合格等级
                                            ws.GetRow(rowRound + 12).GetCell(8).SetCellValue("检测技术等级");
                                            range = new CellRangeAddress(rowRound + 12, rowRound + 12, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 12).GetCell(9).SetCellValue("□B级□C级");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(1).SetCellValue("检测方法");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(3).SetCellValue("□横波一次反射法 □");
                                            ws.GetRow(rowRound + 13).GetCell(5).SetCellValue("检测面");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(6).SetCellValue("");
                                            ws.GetRow(rowRound + 13).GetCell(8).SetCellValue("检测区域");
                                            range = new CellRangeAddress(rowRound + 13, rowRound + 13, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 13).GetCell(9).SetCellValue("□焊缝宽度+两侧各10mm □");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(1).SetCellValue("扫查方式");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 3, 4);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(3).SetCellValue("□锯齿扫查 □斜平行扫查 □");
                                            ws.GetRow(rowRound + 14).GetCell(5).SetCellValue("探头移动范围");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 6, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(6).SetCellValue("□1.25P □0.75P □");
                                            ws.GetRow(rowRound + 14).GetCell(8).SetCellValue("耦合补偿");
                                            range = new CellRangeAddress(rowRound + 14, rowRound + 14, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 14).GetCell(9).SetCellValue("");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(1).SetCellValue("检测灵敏度");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 3, 7);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(3).SetCellValue("");
                                            ws.GetRow(rowRound + 15).GetCell(8).SetCellValue("其它说明");
                                            range = new CellRangeAddress(rowRound + 15, rowRound + 15, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 15).GetCell(9).SetCellValue("");

                                            // Ultrasonic captions: columns 1 to 2 are merged for
                                            // the item number and 10 to 12 for the quality grade,
                                            // while the remark stands alone in column 13.
                                            ws.GetRow(rowRound + 16).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 16).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            ws.GetRow(rowRound + 16).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 16).GetCell(5).SetCellValue("检测长度(mm)");
                                            ws.GetRow(rowRound + 16).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            ws.GetRow(rowRound + 16).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            ws.GetRow(rowRound + 16).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            ws.GetRow(rowRound + 16).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            range = new CellRangeAddress(rowRound + 16, rowRound + 16, 10, 12);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 16).GetCell(10).SetCellValue("质量等级");
                                            ws.GetRow(rowRound + 16).GetCell(13).SetCellValue("备注");
                                        }
                                        else if (j == 2)
                                        {
                                            // The continuation page header matches the other
                                            // layouts' six-row block, so indexes 10 to 35 fill
                                            // rows +6 to +31.
                                            iiNum = 2;
                                            ws = ExcelCreateRowTitle(ws, book, rowRound, rowRound + 5, st4border, 0, 13, true);
                                            s4Num = 10;
                                            e4Num = 36;
                                            startRowNum = rowRound + 6;
                                            endRowNum = rowRound + 31;
                                            range = new CellRangeAddress(rowRound, rowRound, 0, 13);
                                            ws.AddMergedRegion(range);
                                            // Fixed continuation form code for ultrasonic records.
                                            ws.GetRow(rowRound).GetCell(0).SetCellValue("YA-BK-108.1-2019");
                                            #region
                                            ICell xcellg0 = ws.GetRow(rowRound).GetCell(0);
                                            ICell xcellg1 = ws.GetRow(rowRound).GetCell(1);
                                            ICell xcellg2 = ws.GetRow(rowRound).GetCell(2);
                                            ICell xcellg3 = ws.GetRow(rowRound).GetCell(3);
                                            ICell xcellg4 = ws.GetRow(rowRound).GetCell(4);
                                            ICell xcellg5 = ws.GetRow(rowRound).GetCell(5);
                                            ICell xcellg6 = ws.GetRow(rowRound).GetCell(6);
                                            ICell xcellg7 = ws.GetRow(rowRound).GetCell(7);
                                            ICell xcellg8 = ws.GetRow(rowRound).GetCell(8);
                                            ICell xcellg9 = ws.GetRow(rowRound).GetCell(9);
                                            ICell xcellg10 = ws.GetRow(rowRound).GetCell(10);
                                            ICell xcellg11 = ws.GetRow(rowRound).GetCell(11);
                                            ICell xcellg12 = ws.GetRow(rowRound).GetCell(12);
                                            ICell xcellg13 = ws.GetRow(rowRound).GetCell(13);
                                            xcellg13.CellStyle = st6;
                                            xcellg12.CellStyle = st5 = st6;
                                            xcellg11.CellStyle = st3 = st5;
                                            xcellg10.CellStyle = st2 = st3;
                                            xcellg9.CellStyle = st1 = st2;
                                            xcellg8.CellStyle = st13 = st1;
                                            xcellg7.CellStyle = st12 = st13;
                                            xcellg6.CellStyle = st11 = st12;
                                            xcellg5.CellStyle = st10 = st11;
                                            xcellg4.CellStyle = st9 = st10;
                                            xcellg3.CellStyle = st8 = st9;
                                            xcellg2.CellStyle = st7 = st8;
                                            xcellg1.CellStyle = st7;
                                            xcellg0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 1, rowRound + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 1).GetCell(0).SetCellValue("宁波甬安检测技术有限公司");
                                            #region
                                            ICell xcellh0 = ws.GetRow(rowRound + 1).GetCell(0);
                                            ICell xcellh1 = ws.GetRow(rowRound + 1).GetCell(1);
                                            ICell xcellh2 = ws.GetRow(rowRound + 1).GetCell(2);
                                            ICell xcellh3 = ws.GetRow(rowRound + 1).GetCell(3);
                                            ICell xcellh4 = ws.GetRow(rowRound + 1).GetCell(4);
                                            ICell xcellh5 = ws.GetRow(rowRound + 1).GetCell(5);
                                            ICell xcellh6 = ws.GetRow(rowRound + 1).GetCell(6);
                                            ICell xcellh7 = ws.GetRow(rowRound + 1).GetCell(7);
                                            ICell xcellh8 = ws.GetRow(rowRound + 1).GetCell(8);
                                            ICell xcellh9 = ws.GetRow(rowRound + 1).GetCell(9);
                                            ICell xcellh10 = ws.GetRow(rowRound + 1).GetCell(10);
                                            ICell xcellh11 = ws.GetRow(rowRound + 1).GetCell(11);
                                            ICell xcellh12 = ws.GetRow(rowRound + 1).GetCell(12);
                                            ICell xcellh13 = ws.GetRow(rowRound + 1).GetCell(13);
                                            xcellh13.CellStyle = st4;
                                            xcellh12.CellStyle = st5 = st4;
                                            xcellh11.CellStyle = st3 = st5;
                                            xcellh10.CellStyle = st2 = st3;
                                            xcellh9.CellStyle = st1 = st2;
                                            xcellh8.CellStyle = st13 = st1;
                                            xcellh7.CellStyle = st12 = st13;
                                            xcellh6.CellStyle = st11 = st12;
                                            xcellh5.CellStyle = st10 = st11;
                                            xcellh4.CellStyle = st9 = st10;
                                            xcellh3.CellStyle = st8 = st9;
                                            xcellh2.CellStyle = st7 = st8;
                                            xcellh1.CellStyle = st7;
                                            xcellh0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 2, rowRound + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            #region
                                            ICell xcelli0 = ws.GetRow(rowRound + 2).GetCell(0);
                                            ICell xcelli1 = ws.GetRow(rowRound + 2).GetCell(1);
                                            ICell xcelli2 = ws.GetRow(rowRound + 2).GetCell(2);
                                            ICell xcelli3 = ws.GetRow(rowRound + 2).GetCell(3);
                                            ICell xcelli4 = ws.GetRow(rowRound + 2).GetCell(4);
                                            ICell xcelli5 = ws.GetRow(rowRound + 2).GetCell(5);
                                            ICell xcelli6 = ws.GetRow(rowRound + 2).GetCell(6);
                                            ICell xcelli7 = ws.GetRow(rowRound + 2).GetCell(7);
                                            ICell xcelli8 = ws.GetRow(rowRound + 2).GetCell(8);
                                            ICell xcelli9 = ws.GetRow(rowRound + 2).GetCell(9);
                                            ICell xcelli10 = ws.GetRow(rowRound + 2).GetCell(10);
                                            ICell xcelli11 = ws.GetRow(rowRound + 2).GetCell(11);
                                            ICell xcelli12 = ws.GetRow(rowRound + 2).GetCell(12);
                                            ICell xcelli13 = ws.GetRow(rowRound + 2).GetCell(13);
                                            xcelli13.CellStyle = style;
                                            xcelli12.CellStyle = st5 = style;
                                            xcelli11.CellStyle = st3 = st5;
                                            xcelli10.CellStyle = st2 = st3;
                                            xcelli9.CellStyle = st1 = st2;
                                            xcelli8.CellStyle = st13 = st1;
                                            xcelli7.CellStyle = st12 = st13;
                                            xcelli6.CellStyle = st11 = st12;
                                            xcelli5.CellStyle = st10 = st11;
                                            xcelli4.CellStyle = st9 = st10;
                                            xcelli3.CellStyle = st8 = st9;
                                            xcelli2.CellStyle = st7 = st8;
                                            xcelli1.CellStyle = st7;
                                            xcelli0.CellStyle = st7;
                                            #endregion
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 0, 1);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(0).SetCellValue("工程编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["TestEngineeringCode"].ToString());//工程名称编号
                                            ws.GetRow(rowRound + 3).GetCell(4).SetCellValue("记录编号");
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 5, 8);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["RecordCode"].ToString());//记录编号
                                            range = new CellRangeAddress(rowRound + 3, rowRound + 3, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 3).GetCell(9).SetCellValue("共" + pageCount + "页 第" + j + "页");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            // Row +4 pairs its weld number caption with
                                            // WeldingCode, and puts EquipmentName in merged
                                            // columns 5 to 13.
                                            ws.GetRow(rowRound + 4).GetCell(0).SetCellValue("焊缝编号");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 2, 3);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(2).SetCellValue(getPV_ReworkTable.Rows[0]["WeldingCode"].ToString());
                                            ws.GetRow(rowRound + 4).GetCell(4).SetCellValue("工件名称");
                                            range = new CellRangeAddress(rowRound + 4, rowRound + 4, 5, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 4).GetCell(5).SetCellValue(getPV_ReworkTable.Rows[0]["EquipmentName"].ToString());
                                            ws.GetRow(rowRound + 5).GetCell(0).SetCellValue("序号");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 1, 2);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(rowRound + 5).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            ws.GetRow(rowRound + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(rowRound + 5).GetCell(5).SetCellValue("检测长度(mm)");
                                            ws.GetRow(rowRound + 5).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            ws.GetRow(rowRound + 5).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            ws.GetRow(rowRound + 5).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            ws.GetRow(rowRound + 5).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            range = new CellRangeAddress(rowRound + 5, rowRound + 5, 10, 12);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(rowRound + 5).GetCell(10).SetCellValue("质量等级");
                                            ws.GetRow(rowRound + 5).GetCell(13).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Later ultrasonic pages use the same 34-row slicing
                                            // as the other layouts.
                                            iiNum = 2;
                                            int addNum = (j - 2) * 34;
                                            s4Num = j == 3 ? 36 : 36 + (j - 3) * 34;
                                            e4Num = 36 + addNum;
                                            startRowNum = rowRound;
                                            endRowNum = rowRound + 33;

                                        }
                                        //创建行
                                        ws = ExcelCreateRow(ws, book, startRowNum, endRowNum, st4border, 0, 13, hidNDT_Code.Value);
                                        //给行绑定值
                                        tbl = GetPageToTable(getDtST, s4Num, e4Num);
                                        for (int x = 0; x < tbl.Rows.Count; x++)
                                        {
                                            int xNum = startRowNum + x;
                                            // Ultrasonic rows leave column 0 unfilled. They write
                                            // WeldingCode, JointDesc, WelderNo, DetectLength,
                                            // PeakAmplitude, DefectLocation, DepthDefect and
                                            // DefectRation in columns 1 to 9, blank the grade
                                            // cell, and put Remark in column 13.
                                            ws.GetRow(xNum).GetCell(1).SetCellValue(tbl.Rows[x]["WeldingCode"].ToString());
                                            ws.GetRow(xNum).GetCell(3).SetCellValue(tbl.Rows[x]["JointDesc"].ToString());
                                            ws.GetRow(xNum).GetCell(4).SetCellValue(tbl.Rows[x]["WelderNo"].ToString());
                                            ws.GetRow(xNum).GetCell(5).SetCellValue(tbl.Rows[x]["DetectLength"].ToString());
                                            ws.GetRow(xNum).GetCell(6).SetCellValue(tbl.Rows[x]["PeakAmplitude"].ToString());
                                            ws.GetRow(xNum).GetCell(7).SetCellValue(tbl.Rows[x]["DefectLocation"].ToString());
                                            ws.GetRow(xNum).GetCell(8).SetCellValue(tbl.Rows[x]["DepthDefect"].ToString());
                                            ws.GetRow(xNum).GetCell(9).SetCellValue(tbl.Rows[x]["DefectRation"].ToString());
                                            ws.GetRow(xNum).GetCell(10).SetCellValue("");
                                            ws.GetRow(xNum).GetCell(13).SetCellValue(tbl.Rows[x]["Remark"].ToString());
                                        }
                                        // The page-one footer has four rows: a defect-notation
                                        // legend, a diagram note, a recheck statement with a box
                                        // to mark, and a signature row. Every row is 24pt except
                                        // the signature row, which is 21pt.
                                        if (j == 1)
                                        {
                                            ws.CreateRow(endRowNum + 1);
                                            ICellStyle style4 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 1).CreateCell(i4);
                                                ws.GetRow(endRowNum + 1).GetCell(i4).CellStyle = style4;
                                            }
                                            ws.GetRow(endRowNum + 1).HeightInPoints = 24F;
                                            range = new CellRangeAddress(endRowNum + 1, endRowNum + 1, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 1).GetCell(0).SetCellValue("说明：缺陷定量中Φ-缺陷直径、L-缺陷长度、S-缺陷面积、%-1m2范围内缺陷面积比、Δ-底波降低量");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 2);//创建页尾第二行
                                            ICellStyle style5 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 2).CreateCell(i4);
                                                ws.GetRow(endRowNum + 2).GetCell(i4).CellStyle = style5;
                                            }
                                            ws.GetRow(endRowNum + 2).HeightInPoints = 24F;
                                            range = new CellRangeAddress(endRowNum + 2, endRowNum + 2, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图。 ");
                                            ws.CreateRow(endRowNum + 3);//创建页尾第三行
                                            ICellStyle style6 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Left, 8, true, false, "宋体");
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 3).CreateCell(i4);
                                                ws.GetRow(endRowNum + 3).GetCell(i4).CellStyle = style6;
                                            }
                                            ws.GetRow(endRowNum + 3).HeightInPoints = 24F;
                                            range = new CellRangeAddress(endRowNum + 3, endRowNum + 3, 0, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 3).GetCell(0).SetCellValue("□检测结束后，经复验，检测时基线和灵敏度未超出标准允许变化。");
                                            //----------创建空行 --end
                                            ws.CreateRow(endRowNum + 4);
                                            ICellStyle style7 = CommonPrint.SetExcelStyle(book, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, HorizontalAlignment.Right, 8, true, false, "宋体");//表格实线属性
                                            for (int i4 = 0; i4 <= 13; i4++) //CPOI加载空行 --Start
                                            {
                                                ws.GetRow(endRowNum + 4).CreateCell(i4);
                                                ws.GetRow(endRowNum + 4).GetCell(i4).CellStyle = style6;
                                            }
                                            ws.GetRow(endRowNum + 4).HeightInPoints = 21F;
                                            // The signature row merges columns 0 to 1, 3 to 4, 6
                                            // to 7 and 9 to 13. The labels go into columns 0, 5
                                            // and 8, and every cell in the row takes style6, which
                                            // is left-aligned.
                                            range = new CellRangeAddress(endRowNum + 4, endRowNum + 4, 0, 1);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 4, endRowNum + 4, 3, 4);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 4, endRowNum + 4, 6, 7);
                                            ws.AddMergedRegion(range);
                                            range = new CellRangeAddress(endRowNum + 4, endRowNum + 4, 9, 13);
                                            ws.AddMergedRegion(range);
                                            ws.GetRow(endRowNum + 4).GetCell(0).SetCellValue("检测：");
                                            ws.GetRow(endRowNum + 4).GetCell(5).SetCellValue("复核：");
                                            ws.GetRow(endRowNum + 4).GetCell(8).SetCellValue("日期：");
                                        }
                                        // After page one the cursor moves to endRowNum + 5, the
                                        // row right after the fourth footer row. After later pages
                                        // it moves to endRowNum + 2.
                                        rowRound = endRowNum + iiNum;
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
                //表格下方格式
                ws.SetMargin(MarginType.LeftMargin, 0.2);//左边距
                ws.SetMargin(MarginType.RightMargin, 0.2);//右边距
                ws.PrintSetup.Landscape = false; //默认打印方向，true:横向;false：纵向
                ws.PrintSetup.PaperSize = 9; //打印纸张 A4=9  A3=8 -----A5=11-
                // Asks Excel to recalculate any formulas when the file is opened.
                ws.ForceFormulaRecalculation = true;
                #endregion

                // The workbook is saved to disk first so that its size is known for the
                // Content-Length header and the file can be sent from its path.
                using (FileStream fs = File.OpenWrite(fileName))
                {
                    book.Write(fs);
                }

                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                // Clear drops any page output already buffered, so the response body is only the
                // workbook.
                Response.Clear();
                // The charset in the header is given as GB2312, while ContentEncoding is set to
                // UTF-8. The file bytes themselves are binary and are not affected by either
                // setting.
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("返修检测记录打印.xlsx"));
                // 添加头信息，指定文件大小，让浏览器能够显示下载进度
                Response.AddHeader("Content-Length", file.Length.ToString());
                // 指定返回的是一个不能被客户端读取的流，必须被下载
                Response.ContentType = "application/ms-excel";

                // 把文件流发送到客户端
                Response.WriteFile(file.FullName);
                // Response.End ends the request at once, so nothing after it in the page lifecycle
                // runs. The browser receives only the file, and the grids are not refreshed by
                // this postback.
                Response.End();
            }
        }
        #endregion
        #region 导出Excel方法 -----------------
        //导入数据行
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, string ndtCode)
        {
            // Creates rows sRows to eRows inclusive, each 21pt with cells cStart to cEnd in the
            // given style. It then merges each row according to the method code so that the data
            // cells line up with the caption merges: RT merges 10 to 11 and 12 to 13, PT and MT
            // merge 1 to 2 and 9 to 13, and UT merges 1 to 2 and 10 to 12. Any other code, TFOD
            // and PAUT included, gets no merges. A 34-row page adds 68 merged regions. The same
            // sheet object is returned.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 21F;
                // Every cell in the range is created and given the bordered style, even cells that
                // receive no value. This is what draws the empty grid lines on partly filled
                // pages.
                for (int i2 = cStart; i2 <= cEnd; i2++) //CPOI加载空行 --Start
                {
                    ws.GetRow(i).CreateCell(i2);
                    ws.GetRow(i).GetCell(i2).CellStyle = style;
                }
                //合并单元格
                #region
                if (ndtCode == "RT")
                {
                    CellRangeAddress range = new CellRangeAddress(i, i, 10, 11); ws.AddMergedRegion(range);
                    range = new CellRangeAddress(i, i, 12, 13); ws.AddMergedRegion(range);
                }
                else if (ndtCode == "PT")
                {
                    CellRangeAddress range = new CellRangeAddress(i, i, 1, 2); ws.AddMergedRegion(range);
                    range = new CellRangeAddress(i, i, 9, 13); ws.AddMergedRegion(range);
                }
                else if (ndtCode == "MT")
                {
                    CellRangeAddress range = new CellRangeAddress(i, i, 1, 2); ws.AddMergedRegion(range);
                    range = new CellRangeAddress(i, i, 9, 13); ws.AddMergedRegion(range);
                }
                else if (ndtCode == "UT")
                {
                    CellRangeAddress range = new CellRangeAddress(i, i, 1, 2); ws.AddMergedRegion(range);
                    range = new CellRangeAddress(i, i, 10, 12); ws.AddMergedRegion(range);
                }
                #endregion
            }
            return ws;
        }
        //导入开头
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, bool xuTitle = false)
        {
            // style2 is the borderless, centred title style with size argument 10, used for the
            // first row of the block. Callers then write their own styles over that row's cells.
            ICellStyle style2 = CommonPrint.SetExcelStyle(hssfworkbook, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, HorizontalAlignment.Center, 10, true, false, "宋体");

            // Creates rows sRows to eRows inclusive. The last row of a six-row continuation block
            // (sRows + 5) or the seventeenth row of a first-page block (sRows + 16) is 30pt; every
            // other row is 25pt.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                if (xuTitle == true)//第二页开头 有一点不一样
                {
                    ws.GetRow(i).HeightInPoints = i == (sRows + 5) ? 30F : 25F;
                }
                else
                {
                    ws.GetRow(i).HeightInPoints = i == (sRows + 16) ? 30F : 25F;
                }

                // The first row's cells get style2 and all other rows get the bordered style
                // passed in, so the header grid has borders from row sRows + 1 down.
                for (int i2 = cStart; i2 <= cEnd; i2++) //CPOI加载空行 --Start
                {
                    ws.GetRow(i).CreateCell(i2);
                    ws.GetRow(i).GetCell(i2).CellStyle = i == sRows ? style2 : style;
                }
            }
            return ws;
        }

        /// <summary>
        /// 【功能说明：分页】
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // Returns the table unchanged when EndNum is 0, before the null check, so a null dt
            // with EndNum 0 yields null. Otherwise it copies rows StartNum to EndNum - 1 into a
            // new table with the same columns. With 15 rows, StartNum 10 and EndNum 36, EndNum is
            // clamped to 15 and rows 10 to 14 are copied.
            if (EndNum == 0) return dt;
            // A null source with a non-zero end gives an empty table with no columns, so callers
            // reading named columns would get no rows to loop over.
            if (dt == null) return new DataTable();
            //创建一个和原DataTable相同的DataTable
            DataTable NewTable = dt.Copy();
            NewTable.Clear();
            // A start at or beyond the row count gives an empty slice with the columns in place. A
            // page whose range lies wholly past the data therefore gets no values.
            if (StartNum >= dt.Rows.Count) return NewTable;
            // Clamping keeps the loop inside the table, so a partial last page copies only the
            // rows that exist.
            if (EndNum > dt.Rows.Count) EndNum = dt.Rows.Count;
            // The upper bound is exclusive: StartNum 36 and EndNum 70 copy indexes 36 to 69, which
            // is thirty-four rows.
            for (int rowid = StartNum; rowid <= EndNum - 1; rowid++)
            {
                DataRow newRow = NewTable.NewRow();
                DataRow oldRow = dt.Rows[rowid];
                foreach (DataColumn col in dt.Columns)
                {
                    // Values are copied column by column by name into a new row of NewTable, so
                    // the slice's rows are not tied to the source table.
                    newRow[col.ColumnName] = oldRow[col.ColumnName];
                }
                NewTable.Rows.Add(newRow);
            }
            return NewTable;
        }
        #endregion
        /// <summary>
        /// Runs for each project row as Grid1 binds, colouring the row when any of that project's
        /// welds has a rework method with a printer date. btnPrint_Click sets that date, and the
        /// colour shows from the next bind of Grid1.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            DataRowView row = e.DataItem as DataRowView;
            // The second data key of the row is taken as the project id. The key order comes from
            // the grid's data key settings.
            string projectId = Grid1.DataKeys[e.RowIndex][1].ToString();
            // Joins welds of this project to rework methods that have a PrinterDate, matching on
            // WeldingId. The Count call below runs this query once for each bound row.
            var getList = from x in Funs.DB.PV_WeldInformation
                          join Method in Funs.DB.PV_ReworkManagementMethod.Where(p => p.PrinterDate != null)
                          on x.WeldingId equals Method.WeldingId
                          where x.ProjectId == projectId
                          select x;
            // A single printed rework method on any weld of the project is enough to colour the
            // row.
            if (getList.Count() > 0)
            {
                // Applies the CSS class color3 to the row. Rows with no printed record keep their
                // default look.
                e.RowCssClass = "color3";
            }
        }

    }
}
