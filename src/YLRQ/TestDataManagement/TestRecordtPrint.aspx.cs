/*
 * Lists the current user's projects in one grid and, for a clicked project, its inspection-method
 * rows in a second grid. The chosen rows are exported as a single Excel sheet of paged test-record
 * forms. Page_Load fills the filter drop-downs and binds the project grid. Paging, sorting,
 * searching and window close all lead back to BindGrid, while a row click or a filter change calls
 * BindGrid1 with the clicked row's ID as the project ID. btnPrint_Click walks the selected Grid2
 * rows, stamps each method record as printed, reads header and detail tables from two stored
 * procedures, and draws forms per inspection code with ExcelCreateRowTitle, ExcelCreateRow,
 * GetPageToTable and ZiMu. One running row counter stacks every record and page down the same
 * sheet, and the file is saved under the site root and then streamed back as a download.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.IO;
using Model;
using System.Data.SqlClient;
using BLL;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class TestRecordtPrint : PageBase
    {
        #region 加载
        /// <summary>
        /// Setup runs only on the first request. Postbacks reach the grids through the event
        /// handlers below, so the filters the user has set are not rebound to their defaults on
        /// every round trip. Grid2 stays empty until a project row is clicked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The NDT list shows each test method's code but carries its Ndt_Id as the value,
                // and BindGrid1 passes those IDs straight into its b.NdtId IN filter. The list
                // comes from the whole PV_TestMethod table, so it is not limited to methods used
                // by the selected project.
                drpNDT.DataTextField = "Ndt_NdtCode";
                drpNDT.DataValueField = "Ndt_Id";
                drpNDT.DataSource = Funs.DB.PV_TestMethod.ToList();
                drpNDT.DataBind();
                // Runs after DataBind so the extra entry it adds is not wiped by the binding.
                // BindGrid1 drops any selected value equal to "null" when it reads this list.
                Funs.FineUIPleaseSelect(drpNDT);
                drpIsPrint.DataTextField = "Text";
                drpIsPrint.DataValueField = "Value";
                // Every value in this list other than "null" must parse with Convert.ToBoolean,
                // because BindGrid1 converts it to pick printed or unprinted rows.
                drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                drpIsPrint.DataBind();
                Funs.FineUIPleaseSelect(drpIsPrint);
                // Only the project grid is filled at startup. The detail grid waits for
                // Grid1_RowClick, since its query needs a project ID.
                BindGrid();
            }
        }
        /// <summary>
        /// Rebuilds Grid1 from scratch on every call: it loads the user's projects into memory,
        /// applies the optional code filter, sets the total count and hands the list to the page's
        /// paging helper. The paging, sorting, search and window-close handlers all end here.
        /// </summary>
        public void BindGrid()
        {
            // The whole project list is loaded into memory and the code filter below is applied
            // with LINQ to Objects, so searching costs no extra database query.
            var lists = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // The emptiness test uses the raw text but the filter uses the trimmed text. A box
            // holding only spaces therefore filters on an empty string, which string.Contains
            // matches for every project.
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // Ordinal, case-sensitive substring match. For example, typing "01" keeps codes
                // such as "P-0101" and "X01" but drops "P-1".
                lists = lists.Where(e => e.ProjectCode.Contains(txtProjectCode.Text.Trim())).ToList();
            }
            // RecordCount is set to the full filtered count before the page slice is taken, so the
            // pager can show the total number of pages rather than the size of one page.
            Grid1.RecordCount = lists.Count;
            // GetPagedDataTable comes from PageBase and receives Grid1 together with the list. Any
            // page index, page size or sort settings that the handlers below store on the grid are
            // already in place when it runs.
            DataTable table = this.GetPagedDataTable(Grid1, lists);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Fills Grid2 with the inspection-method rows of one project. It builds a parameterised
        /// SQL text query whose optional filters are appended as text to the inner WHERE before the
        /// GROUP BY clause closes the derived table.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            // Inner query: each PV_ManagementMethod row is joined to its entrust record, weld,
            // weld method and the two steel rows. The left joins keep a method even when a weld or
            // steel row is missing, but the b.ProjectId condition in WHERE drops any method whose
            // entrust record is missing, since NULL never equals @ProjectId.
            string strSql = @"SELECT v.*,ndt.Ndt_NdtCode,project.ProjectCode FROM(SELECT a.MethodId,a.EntrustId,b.EntrustCode,b.NdtId,b.EntrustData,b.ProjectId,a.PrinterDate,c.TextureMaterial1,c.TextureMaterial2,c.WeldingId,c.WeldingCode,c.WmeId,c.JointDesc,d.WME_Code,d.WME_Name FROM dbo.PV_ManagementMethod AS a LEFT JOIN dbo.PV_EntrustRecord AS b ON a.EntrustId=b.Id
        LEFT JOIN dbo.PV_WeldInformation AS c ON c.WeldingId = a.WeldingId left join dbo.HJGL_BS_WeldMethod as d on d.WME_ID=c.WmeId left join HJGL_BS_Steel as e on e.STE_ID=c.TextureMaterial1 left join HJGL_BS_Steel as f on f.STE_ID=c.TextureMaterial2 WHERE b.ProjectId=@ProjectId  ";
            // The parameter list starts with the project ID. The NDT loop appends one parameter
            // per chosen method, so the list grows in step with the IN clause text.
            List<SqlParameter> listStr = new List<SqlParameter>
            {
                new SqlParameter("@ProjectId", ProjectId)
            };
            // The value "null" means no print filter: the query returns printed and unprinted
            // methods alike.
            if (drpIsPrint.SelectedValue != "null")
            {
                // Convert.ToBoolean accepts "True" and "False" in any letter case. Any other
                // non-null string throws FormatException and the request fails.
                if (Convert.ToBoolean(drpIsPrint.SelectedValue))
                {
                    // A method counts as printed when a.Printer holds a non-empty value.
                    // btnPrint_Click writes the exporting user's ID there. ISNULL folds NULL and
                    // an empty string together so that both count as unprinted.
                    strSql += " and isnull(a.Printer,'')!=''";
                }
                else
                {
                    // Unprinted means Printer is NULL or an empty string. These are the rows that
                    // btnPrint_Click has not yet stamped.
                    strSql += " and isnull(a.Printer,'')=''";
                }
            }
            // The NDT filter applies when more than one value is selected, or when exactly one is
            // selected and it is not "null". A lone "null" or an empty selection leaves methods of
            // all codes in the result.
            if (drpNDT.SelectedValueArray.Length > 1 || (drpNDT.SelectedValueArray.Length == 1 && drpNDT.SelectedValue != "null"))
            {
                string itemStr = string.Empty;
                // Removes "null" in case it is selected together with real methods, so it never
                // becomes a parameter or an IN item.
                var lists = drpNDT.SelectedValueArray.Where(p => p != "null").ToList();
                int index = 0;
                foreach (var item in lists)
                {
                    // Each ID gets its own numbered parameter instead of being pasted into the
                    // SQL. With two methods picked, the names are @NdtId0 and @NdtId1, and the
                    // values are passed separately.
                    string paramName = "@NdtId" + index++;
                    listStr.Add(new SqlParameter(paramName, item));
                    // Joins the parameter names with commas. For example, three picks produce
                    // "@NdtId0,@NdtId1,@NdtId2".
                    if (string.IsNullOrEmpty(itemStr))
                    {
                        itemStr = itemStr + paramName;
                    }
                    else
                    {
                        itemStr = itemStr + "," + paramName;
                    }
                }
                // This must be appended before the GROUP BY text. The filter belongs to the inner
                // query's WHERE, and text added after the GROUP BY is concatenated would fall
                // outside the derived table v.
                strSql = strSql + " and b.NdtId in (" + itemStr + ") ";
            }
            // Closes the derived table v, then joins PV_TestMethod and Base_Project to add the
            // method code and project code to each row. The grouping collapses join rows that
            // agree on every grouped column, so repeated identical combinations show once.
            strSql = strSql + "GROUP by a.MethodId,a.EntrustId,b.EntrustCode,b.NdtId,a.Printer,a.PrinterDate,b.EntrustData,b.ProjectId,c.WeldingId,c.WeldingCode,c.WmeId,c.TextureMaterial1,c.TextureMaterial2,c.JointDesc,d.WME_Code,d.WME_Name,e.STE_Code,f.STE_Code) v LEFT JOIN PV_TestMethod AS ndt ON ndt.NDT_ID = v.NdtId LEFT JOIN Base_Project AS project ON project.ProjectId = v.ProjectId";
            var parameter = listStr.ToArray();
            // Runs the text with its parameters through SQLHelper. Grid2 is rebound from the fresh
            // table on each call, which replaces any rows from an earlier project or filter.
            Grid2.DataSource = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.DataBind();
            // Preselects every row, so Print exports the whole filtered list unless the user
            // deselects some first.
            Grid2.SelectAllRows();
        }
        #endregion

        #region Grid分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before BindGrid runs, so the rebuilt data
            // slice reflects the page the user chose.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes from the drop-down's value. It must be an integer string, or
            // Convert.ToInt32 throws FormatException.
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
            // Direction and field are stored on the grid before rebinding, so the next data slice
            // is taken in the new order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        /// <summary>
        /// Refreshes the project grid when Window1 closes. Grid2 keeps its current rows.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// The search button reapplies the project-code filter from txtProjectCode. The pager count
        /// is recomputed inside BindGrid.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// Reruns the detail query for the project currently selected in Grid1. It does not read
        /// the sender, so any change event can share it.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        /// <summary>
        /// When the print-status filter changes, only the detail grid is queried again; the project
        /// grid is left as is.
        /// </summary>
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        #region 打印
        /// <summary>
        /// 打印选中的检测记录，导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            //判断有没有选中行
            if (Grid2.SelectedRowIndexArray.Length == 0)
            {
                // Stops before any folder, file or database work when nothing is selected in
                // Grid2.
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }
            // The export goes under File\Excel in the site root, in a folder named by the current
            // time down to the second, so separate exports normally land in separate folders.
            string fileUrl = Server.MapPath("~/") + "File\\Excel\\";
            string path = fileUrl + System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";//文件路径
            if (!System.IO.Directory.Exists(path))
            {
                // Directory.CreateDirectory also builds any missing parent folders such as
                // File\Excel, so a fresh deployment needs no folders prepared in advance.
                System.IO.Directory.CreateDirectory(path);
            }
            // Every export uses the same file name inside its folder. The name the user sees is
            // set separately in the Content-Disposition header.
            string savePath = path + "out1.xlsx";
            // Counts all bound rows, not only the selected ones. When Grid2 is empty, nothing is
            // written or sent and the request simply returns.
            if (Grid2.Rows.Count > 0)
            {
                // rowNo is the next free sheet row. It is shared by every selected record and
                // every page, so the forms stack top to bottom on one sheet instead of on separate
                // sheets.
                int rowNo = 0;
                // An xlsx workbook, whatever the variable name suggests. It is built in memory and
                // written to disk only once, after the last record.
                XSSFWorkbook hssfworkbook = new XSSFWorkbook();
                //添加一个sheet
                XSSFSheet sheet1 = (XSSFSheet)hssfworkbook.CreateSheet("检测记录打印");
                // Widths are in units of 1/256 of a character, so 783 is about 3 characters and
                // 3233 about 12.6. Columns 0–14 cover the fifteen-column RT form; the other forms
                // use only columns 0–13, so column 14 stays narrow.
                sheet1.SetColumnWidth(0, 783);
                sheet1.SetColumnWidth(1, 1953);
                sheet1.SetColumnWidth(2, 3233);
                sheet1.SetColumnWidth(3, 2721);
                sheet1.SetColumnWidth(4, 1697);
                sheet1.SetColumnWidth(5, 1697);
                sheet1.SetColumnWidth(6, 1697);
                sheet1.SetColumnWidth(7, 2319);
                sheet1.SetColumnWidth(8, 2063);
                sheet1.SetColumnWidth(9, 2048);
                sheet1.SetColumnWidth(10, 929);
                sheet1.SetColumnWidth(11, 929);
                sheet1.SetColumnWidth(12, 1185);
                sheet1.SetColumnWidth(13, 929);
                sheet1.SetColumnWidth(14, 1280);
                // Walks every bound row and keeps those whose index is in the selection. Records
                // therefore print in grid order, whatever order they were selected in.
                for (int j = 0; j < Grid2.Rows.Count; j++)
                {
                    if (Grid2.SelectedRowIndexArray.Contains(j))
                    {
                        // Each row carries its keys in hidden fields, and FindControl looks them
                        // up inside that row. If a row lacks one of them, the as-cast yields null
                        // and the .Value reads below throw.
                        System.Web.UI.WebControls.HiddenField hidMethodId = Grid2.Rows[j].FindControl("hidMethodId") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidEntrustId = Grid2.Rows[j].FindControl("hidEntrustId") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidNDT_Code = Grid2.Rows[j].FindControl("hidNDT_Code") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidJointDesc = Grid2.Rows[j].FindControl("hidJointDesc") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidTextureMaterial1 = Grid2.Rows[j].FindControl("hidTextureMaterial1") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidTextureMaterial2 = Grid2.Rows[j].FindControl("hidTextureMaterial2") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWMEName = Grid2.Rows[j].FindControl("hidWMEName") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWeldingId = Grid2.Rows[j].FindControl("hidWeldingId") as System.Web.UI.WebControls.HiddenField;
                        // Looks up the method record by the row's MethodId so it can be stamped as
                        // printed.
                        var mangagementMethod = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == hidMethodId.Value);
                        // A missing record is skipped silently, and the form for that row is still
                        // built from the procedures below.
                        if (mangagementMethod != null)
                        {
                            // Printer gets the exporting user's ID, which is the column
                            // BindGrid1's printed filter tests. PrinterDate is the column
                            // Grid1_RowDataBound uses to colour project rows.
                            mangagementMethod.Printer = this.CurrUser.UserId;
                            mangagementMethod.PrinterDate = DateTime.Now;
                            // Saved per row and before the form is built. The row counts as
                            // printed even if the procedures below return nothing for it or a
                            // later row throws.
                            Funs.DB.SubmitChanges();
                        }
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@MethodId", hidMethodId.Value));
                        listStr.Add(new SqlParameter("@IsRepair", "0"));
                        SqlParameter[] parameter = listStr.ToArray();
                        // Header data comes from stored procedure TestTitleRecordPrint, keyed by
                        // MethodId with IsRepair "0". Only its first row is ever read, on every
                        // page of the form.
                        DataTable table1head = SQLHelper.GetDataTableRunProc("TestTitleRecordPrint", parameter);
                        // With no header row there is no form at all for this record, and rowNo
                        // stays where it was.
                        if (table1head.Rows.Count > 0)
                        {
                            DataTable tableTest = new DataTable();
                            // The detail lines come from TestRecordPrint, using the row's entrust
                            // ID, code, joint description, both materials, weld method name and
                            // weld ID, with IsRepair again "0".
                            List<SqlParameter> lsparameter = new List<SqlParameter>();
                            lsparameter.Add(new SqlParameter("@EntrustId", hidEntrustId.Value));
                            lsparameter.Add(new SqlParameter("@NDT_Code", hidNDT_Code.Value));
                            lsparameter.Add(new SqlParameter("@IsRepair", "0"));
                            lsparameter.Add(new SqlParameter("@Desc", hidJointDesc.Value));
                            lsparameter.Add(new SqlParameter("@TextureMaterial1", hidTextureMaterial1.Value));
                            lsparameter.Add(new SqlParameter("@TextureMaterial2", hidTextureMaterial2.Value));
                            lsparameter.Add(new SqlParameter("@WME_Name", hidWMEName.Value));
                            lsparameter.Add(new SqlParameter("@WeldingId", hidWeldingId.Value));
                            SqlParameter[] paratable = lsparameter.ToArray();
                            // Replaces the empty table created above, which is never read.
                            tableTest = SQLHelper.GetDataTableRunProc("TestRecordPrint", paratable);
                            // An empty detail table also produces no form for this record.
                            if (tableTest.Rows.Count > 0)
                            {
                                // sumPage is this record's page count, and it appears in every
                                // page counter. indexHeight is how far rowNo jumps past the last
                                // data row when a page is finished; it is set per page so that the
                                // jump clears that page's footer.
                                int sumPage = 0;
                                int indexHeight = 0;
                                // Grid style for the form body: thin borders on all sides,
                                // centred, 8-point wrapped text. The row helpers put it on every
                                // cell they create, and the header code below overrides single
                                // cells or whole rows where needed.
                                ICellStyle headstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                // lineRightstyle, rightstyle, lineLeftstyle, centerBorderTopstyle
                                // and leftstyle are used only on the RT exposure-parameter row.
                                // There, mixed borders and alignment make each unit label and its
                                // blank value cell read as one joined field.
                                ICellStyle lineRightstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle rightstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle lineLeftstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle centerBorderTopstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle leftstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                    fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                // headTitlestyle, titlestyle and centerstyle are borderless 10, 14
                                // and 20-point styles for the form-code row, the organisation row
                                // and the form title at the top of each first and second page.
                                ICellStyle headTitlestyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.None, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.None, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                  fontsize: 10, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle titlestyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.None, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.None, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                   fontsize: 14, wrapText: true, bold: false, fontname: "宋体");
                                ICellStyle centerstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.None, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.None, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                   fontsize: 20, wrapText: true, bold: false, fontname: "宋体");
                                // The layout depends on the row's inspection code. RT uses columns
                                // 0–14 and the other forms use 0–13. A code that matches none of
                                // the branches produces no form, although the record was already
                                // stamped as printed.
                                if (hidNDT_Code.Value == "RT")
                                {
                                    // Ten lines fit on page 1, 26 more on page 2, then 34 per
                                    // page. Traced: 5 lines give 1 page; 20 give 2; 50 give
                                    // ceil(14/34) + 2 = 3; 80 give ceil(44/34) + 2 = 4.
                                    sumPage = tableTest.Rows.Count < 10 ? 1 : tableTest.Rows.Count > 10 && tableTest.Rows.Count < 36 ? 2 : (int)Math.Ceiling((tableTest.Rows.Count - 36) / 34f) + 2;
                                    // Each pass draws one page starting at rowNo and ends by
                                    // moving rowNo past it, so page p + 1 always starts below page
                                    // p.
                                    for (int p = 1; p <= sumPage; p++)
                                    {
                                        // BeginNum and EndNum select the slice of tableTest for
                                        // this page, with the end exclusive. BeginNum_Test and
                                        // EndNum_Test are the inclusive sheet rows that will hold
                                        // the slice.
                                        int BeginNum = 0;
                                        int EndNum = 0;
                                        int BeginNum_Test = 0;
                                        int EndNum_Test = 0;
                                        if (p == 1)
                                        {
                                            // The first-page footer takes two rows here. With
                                            // indexHeight 4, rowNo lands four rows past the last
                                            // data row, which leaves one blank row before whatever
                                            // comes next.
                                            indexHeight = 4;
                                            // Creates the 17 header rows rowNo..rowNo+16 with the
                                            // grid style. The first row gets ExcelCreateRowTitle's
                                            // borderless style, and the three title rows are
                                            // restyled again below.
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 16, headstyle, 0, 14, false);
                                            BeginNum = 0;
                                            EndNum = 10;
                                            BeginNum_Test = rowNo + 17;
                                            EndNum_Test = rowNo + 27;
                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 14);//起始行，结束行，起始列，结束列
                                            // Merges the full width of the row so the form code
                                            // can sit right-aligned at the page edge.
                                            sheet1.AddMergedRegion(region1);
                                            // Writes a fixed form code for the first RT page; the
                                            // continuation pages carry a different code.
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-107.2-2019");
                                            // Sets the borderless style on all fifteen cells of
                                            // the merged row, so none of them keeps the grid
                                            // border that ExcelCreateRowTitle gave it.
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = sheet1.GetRow(rowNo).GetCell(14).CellStyle = headTitlestyle;
                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 14);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            // Issuing-organisation line in the 14-point style,
                                            // spanning the page. The text is fixed and the same on
                                            // every form.
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(14).CellStyle = titlestyle;
                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 14);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            // Form title in the 20-point style across all fifteen
                                            // columns.
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(14).CellStyle = centerstyle;

                                            // Row rowNo+3 pairs labels with merged value cells:
                                            // project code from the header's TestEngineeringCode,
                                            // guide book code, record code, and then the page
                                            // counter.
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("指导书编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue(table1head.Rows[0]["GuideBookCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(7).SetCellValue("记录编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 8, 9);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(8).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            // The page counter is split over five cells. Cells 11
                                            // and 13 receive sumPage and p as numbers, not text,
                                            // between fixed text pieces.
                                            sheet1.GetRow(rowNo + 3).GetCell(10).SetCellValue("共");
                                            sheet1.GetRow(rowNo + 3).GetCell(11).SetCellValue(sumPage);
                                            sheet1.GetRow(rowNo + 3).GetCell(12).SetCellValue("页 第");
                                            sheet1.GetRow(rowNo + 3).GetCell(13).SetCellValue(p);
                                            sheet1.GetRow(rowNo + 3).GetCell(14).SetCellValue("页");

                                            // Row rowNo+4 shows the client unit from the header, a
                                            // fixed construction unit, and the entrust date in the
                                            // form ToString gives for the procedure's value.
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("委托单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["UnitName"].ToString());

                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue("施工单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 6, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(6).SetCellValue("示例建设集团");

                                            sheet1.GetRow(rowNo + 4).GetCell(9).SetCellValue("委托日期");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(10).SetCellValue(table1head.Rows[0]["EntrustData"].ToString());

                                            // Row rowNo+5 shows project name and code, the
                                            // requesting user, and the batch code in the last
                                            // merged cell, columns 12–14.
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("工程名称");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 2, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(2).SetCellValue(table1head.Rows[0]["ProjectName"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue("施工号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 6, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(6).SetCellValue(table1head.Rows[0]["ProjectCode"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue("委托人");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 10, 11);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(10).SetCellValue(table1head.Rows[0]["UserName"].ToString());
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 12, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(12).SetCellValue(table1head.Rows[0]["BatchCode"].ToString());

                                            // The section label in column 0 spans
                                            // rowNo+6..rowNo+8. A merge only joins cells, so only
                                            // the first row's cell gets text.
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 8, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(0).SetCellValue("工件信息");
                                            sheet1.GetRow(rowNo + 6).GetCell(1).SetCellValue("工件编号");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            // The tag number and equipment name come from the
                                            // header. The workpiece type beside them is fixed
                                            // text, the same on every form.
                                            sheet1.GetRow(rowNo + 6).GetCell(2).SetCellValue(table1head.Rows[0]["TagNum"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 5, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(9).SetCellValue("工件类型");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(10).SetCellValue("□容器□管道□试件√压力");

                                            sheet1.GetRow(rowNo + 7).GetCell(1).SetCellValue("工件材质");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            // Material comes from the header's STE_Code, and the
                                            // groove form and ratio that follow come from JST_Name
                                            // and NDTR_Rate.
                                            sheet1.GetRow(rowNo + 7).GetCell(2).SetCellValue(table1head.Rows[0]["STE_Code"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(4).SetCellValue("坡口型式");
                                            sheet1.GetRow(rowNo + 7).GetCell(5).SetCellValue(table1head.Rows[0]["JST_Name"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(6).SetCellValue("检测比例");
                                            sheet1.GetRow(rowNo + 7).GetCell(7).SetCellValue(table1head.Rows[0]["NDTR_Rate"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(8).SetCellValue("焊接方法");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 9, 14);
                                            sheet1.AddMergedRegion(region1);
                                            // The weld method name is taken from the header row
                                            // here, although the Grid2 row's own weld method name
                                            // was also passed to TestRecordPrint.
                                            sheet1.GetRow(rowNo + 7).GetCell(9).SetCellValue(table1head.Rows[0]["WME_Name"].ToString());

                                            sheet1.GetRow(rowNo + 8).GetCell(1).SetCellValue("热处理状况");
                                            sheet1.GetRow(rowNo + 8).GetCell(2).SetCellValue("□消应力 □");

                                            sheet1.GetRow(rowNo + 8).GetCell(3).SetCellValue("检测时机");
                                            sheet1.GetRow(rowNo + 8).GetCell(4).SetCellValue("焊后");

                                            sheet1.GetRow(rowNo + 8).GetCell(5).SetCellValue("表面状况");
                                            sheet1.GetRow(rowNo + 8).GetCell(6).SetCellValue("机械打磨");

                                            sheet1.GetRow(rowNo + 8).GetCell(7).SetCellValue("检测地点");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 8, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(8).SetCellValue("□厂房  □现场 □曝光室");

                                            // The equipment section spans two rows,
                                            // rowNo+9..rowNo+10, under one merged label. Every
                                            // value in it is fixed text, and the instrument cell
                                            // is written blank.
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 10, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(0).SetCellValue("器材");
                                            sheet1.GetRow(rowNo + 9).GetCell(1).SetCellValue("射线种类");
                                            sheet1.GetRow(rowNo + 9).GetCell(2).SetCellValue("□X □Y");

                                            sheet1.GetRow(rowNo + 9).GetCell(3).SetCellValue("仪器型号和编号");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 4, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(4).SetCellValue("");

                                            sheet1.GetRow(rowNo + 9).GetCell(7).SetCellValue("焦点尺寸");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 8, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(8).SetCellValue("□0.6□2.0□3.0□5.5");

                                            sheet1.GetRow(rowNo + 10).GetCell(1).SetCellValue("胶片型号/分类");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 2, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(2).SetCellValue("Agfa C7、C5类□/Agfa C4、C4类□");

                                            sheet1.GetRow(rowNo + 10).GetCell(5).SetCellValue("增感方式");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 6, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(6).SetCellValue("Pb(□0.03/0.1,□0.1/□0.1)");

                                            sheet1.GetRow(rowNo + 10).GetCell(9).SetCellValue("像质计");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(10).SetCellValue("□ FE JB □专用FE");

                                            // The technique section spans rowNo+11..rowNo+14. Only
                                            // the acceptance value comes from data, the header's
                                            // AcceptGrade2; the rest is fixed text.
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 14, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(0).SetCellValue("检测技术参数");
                                            sheet1.GetRow(rowNo + 11).GetCell(1).SetCellValue("标准、合格等级");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(2).SetCellValue(table1head.Rows[0]["AcceptGrade2"].ToString());

                                            sheet1.GetRow(rowNo + 11).GetCell(4).SetCellValue("检测技术等级");
                                            sheet1.GetRow(rowNo + 11).GetCell(5).SetCellValue("AB");

                                            sheet1.GetRow(rowNo + 11).GetCell(6).SetCellValue("透照技术");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 7, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(7).SetCellValue("□单片，□双片");

                                            sheet1.GetRow(rowNo + 11).GetCell(9).SetCellValue("透照方式");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(10).SetCellValue("□SD □SS □FZ ");

                                            // The exposure row is the only header row given
                                            // per-cell styles. The value cells after KV and mA×mi
                                            // are written blank, and each sits against its label.
                                            sheet1.GetRow(rowNo + 12).GetCell(1).SetCellValue("曝光参数");
                                            sheet1.GetRow(rowNo + 12).GetCell(2).SetCellValue("KV");
                                            // A full border with right alignment, so "KV" is
                                            // pushed toward the blank value cell that follows.
                                            sheet1.GetRow(rowNo + 12).GetCell(2).CellStyle = lineRightstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(3).SetCellValue("");
                                            // No left border, so this blank cell visually joins
                                            // the label before it; the same pattern follows
                                            // "mA×mi".
                                            sheet1.GetRow(rowNo + 12).GetCell(3).CellStyle = centerBorderTopstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(4).SetCellValue("mA×mi");
                                            sheet1.GetRow(rowNo + 12).GetCell(4).CellStyle = lineLeftstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(5).SetCellValue("");
                                            sheet1.GetRow(rowNo + 12).GetCell(5).CellStyle = centerBorderTopstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(6).SetCellValue("Ci×min");
                                            sheet1.GetRow(rowNo + 12).GetCell(6).CellStyle = lineLeftstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(7).SetCellValue("焦距  F");
                                            // Focal distance label and its "mm" unit cell have
                                            // their own border settings, so the two read as one
                                            // field.
                                            sheet1.GetRow(rowNo + 12).GetCell(7).CellStyle = leftstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(8).SetCellValue("mm");
                                            sheet1.GetRow(rowNo + 12).GetCell(8).CellStyle = rightstyle;
                                            sheet1.GetRow(rowNo + 12).GetCell(9).SetCellValue("有效长度");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            // Effective length is a merged blank cell across
                                            // columns 10–14.
                                            sheet1.GetRow(rowNo + 12).GetCell(10).SetCellValue("");

                                            sheet1.GetRow(rowNo + 13).GetCell(1).SetCellValue("显定影配方");
                                            sheet1.GetRow(rowNo + 13).GetCell(2).SetCellValue("手工配方");

                                            sheet1.GetRow(rowNo + 13).GetCell(3).SetCellValue("暗室处理方式");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 4, 5);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(4).SetCellValue("□自动□手工");

                                            sheet1.GetRow(rowNo + 13).GetCell(6).SetCellValue("显定影参数");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 7, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(7).SetCellValue("℃,显  min,定  min");

                                            sheet1.GetRow(rowNo + 13).GetCell(9).SetCellValue("检测区域");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(10).SetCellValue("焊缝及两侧各5mm");

                                            sheet1.GetRow(rowNo + 14).GetCell(1).SetCellValue("底片黑度");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(2).SetCellValue("□1.5~4.5/□2.0~4.5");


                                            sheet1.GetRow(rowNo + 14).GetCell(4).SetCellValue("观片技术");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(5).SetCellValue("□单片，□双片");

                                            sheet1.GetRow(rowNo + 14).GetCell(7).SetCellValue("无用射线防护");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 8, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(8).SetCellValue("□背散射防护，□滤光板防护，□侧散射防护");

                                            // Row rowNo+15 is a remarks line, merged across
                                            // columns 2–14 and left blank.
                                            sheet1.GetRow(rowNo + 15).GetCell(0).SetCellValue("");
                                            sheet1.GetRow(rowNo + 15).GetCell(1).SetCellValue("其它说明");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 2, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(2).SetCellValue("");

                                            // Column-heading row at rowNo+16, the row
                                            // ExcelCreateRowTitle makes 30 points tall. Its merges
                                            // 10–11 and 12–14 match those ExcelCreateRow puts on
                                            // every RT data row, so the headings line up over the
                                            // data.
                                            sheet1.GetRow(rowNo + 16).GetCell(0).SetCellValue("序号");
                                            sheet1.GetRow(rowNo + 16).GetCell(1).SetCellValue("焊缝编号");
                                            sheet1.GetRow(rowNo + 16).GetCell(2).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 16).GetCell(3).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 16).GetCell(4).SetCellValue("底片编号");
                                            sheet1.GetRow(rowNo + 16).GetCell(5).SetCellValue("返修次数");
                                            sheet1.GetRow(rowNo + 16).GetCell(6).SetCellValue("灵敏度值");
                                            sheet1.GetRow(rowNo + 16).GetCell(7).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 16).GetCell(8).SetCellValue("缺陷定量");
                                            sheet1.GetRow(rowNo + 16).GetCell(9).SetCellValue("超标缺陷部位");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 10, 11);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(10).SetCellValue("评定结果");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 12, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(12).SetCellValue("备注");
                                        }
                                        else if (p == 2)
                                        {
                                            // Page 2 has no footer, so indexHeight 2 leaves one
                                            // blank row between this page and the next.
                                            indexHeight = 2;
                                            // Continuation header: six rows, rowNo..rowNo+5,
                                            // created with xuTitle true, which makes the
                                            // column-heading row at rowNo+5 30 points tall.
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 5, headstyle, 0, 13, true);
                                            BeginNum = 10;
                                            EndNum = 36;
                                            BeginNum_Test = rowNo + 6;
                                            EndNum_Test = rowNo + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 14);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            // Continuation pages carry their own fixed form code,
                                            // distinct from page 1's.
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-107.3-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 14);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 14);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 4);
                                            sheet1.AddMergedRegion(region1);
                                            // Project code and record code are written blank on
                                            // this continuation header. Only the page counter, tag
                                            // number and equipment name are filled.
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue("记录编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 7, 9);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(7).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 10, 14);
                                            sheet1.AddMergedRegion(region1);
                                            // On this page the counter is one merged cell of
                                            // formatted text. For example, sumPage 3 and p 2 give
                                            // "共3页 第2页".
                                            sheet1.GetRow(rowNo + 3).GetCell(10).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("工件编号");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["TagNum"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 7, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(7).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            // Column headings repeat page 1's set with the same
                                            // 10–11 and 12–14 merges, so continuation data lines
                                            // up the same way.
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("序号");
                                            sheet1.GetRow(rowNo + 5).GetCell(1).SetCellValue("焊缝编号");
                                            sheet1.GetRow(rowNo + 5).GetCell(2).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 5).GetCell(3).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("底片编号");
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue("返修次数");
                                            sheet1.GetRow(rowNo + 5).GetCell(6).SetCellValue("灵敏度值");
                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue("缺陷定量");
                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue("超标缺陷部位");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 10, 11);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(10).SetCellValue("评定结果");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 12, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(12).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages 3 and later have no header rows at all. The 34
                                            // data rows start directly at rowNo, and rowNo then
                                            // moves two rows past the last one.
                                            indexHeight = 2;
                                            int isok = (p - 2) * 34;
                                            BeginNum = p != 3 ? (36 + ((p - 3) * 34)) : 36;
                                            EndNum = 36 + isok;
                                            BeginNum_Test = rowNo;
                                            EndNum_Test = rowNo + 33;
                                        }
                                        // Creates this page's data rows with grid borders and RT's
                                        // per-row merges. It has to run before any data cell is
                                        // written, because NPOI's GetRow returns null for rows
                                        // that were never created.
                                        sheet1 = ExcelCreateRow(sheet1, hssfworkbook, BeginNum_Test, EndNum_Test, headstyle, 0, 14, hidNDT_Code.Value);

                                        // Placeholder detection: exactly one detail line with a
                                        // blank FilmNum is treated as an empty template and
                                        // replaced by generated lines. It sits inside the page
                                        // loop, but the generated lines always carry a letter, so
                                        // later passes skip it.
                                        if (tableTest.Rows.Count == 1 && string.IsNullOrWhiteSpace(tableTest.Rows[0]["FilmNum"].ToString()))
                                        {
                                            //如果是空模板，那么默认根据焊接方式，口径，计算图片数量，默认带出
                                            var weldInformation = Funs.DB.PV_WeldInformation.FirstOrDefault(x => x.WeldingId == hidWeldingId.Value);
                                            if (weldInformation != null)
                                            {
                                                double weldLength = 1;
                                                // The placeholder is removed only after the weld is
                                                // found, so the table never ends up empty here.
                                                tableTest.Rows.RemoveAt(0);

                                                // WeldUnit 1 gives one film per started 250 units of
                                                // WeldLength. For example, "φ600" gives 600/250 =
                                                // 2.4, rounded up to 3 lines (A, B, C), and "φ250"
                                                // gives exactly 1. Any other WeldUnit falls to the
                                                // fixed counts below.
                                                if (weldInformation.WeldUnit == 1)//对接
                                                {
                                                    // The φ sign is stripped before parsing. Any other
                                                    // non-numeric text makes float.Parse throw
                                                    // FormatException, and a null WeldLength throws
                                                    // before that; either ends the request.
                                                    weldLength = Math.Ceiling(float.Parse(weldInformation.WeldLength.Replace("φ", "")) / 250f);
                                                    // A length of 0 would give no lines at all, so at
                                                    // least one line is kept.
                                                    if (weldLength == 0)
                                                        weldLength = 1;
                                                }
                                                else//角焊
                                                {
                                                    // For the non-1 weld units, the length only chooses
                                                    // between two fixed counts: above 100 gives 6 lines,
                                                    // and exactly 100 or less gives 3.
                                                    if (float.Parse(weldInformation.WeldLength.Replace("φ", "")) > 100f)
                                                    {
                                                        weldLength = 6;//正常放6张图片即可
                                                    }
                                                    else
                                                    {
                                                        weldLength = 3;//正常放3张图片即可
                                                    }
                                                }
                                                // Builds one line per film. Number counts up from 1,
                                                // weld code and joint description come from the
                                                // weld, welder and remarks are blank, and FilmNum is
                                                // a letter from ZiMu. sumPage was computed from the
                                                // single placeholder line, so this record has one
                                                // page and at most its first ten generated lines
                                                // reach the sheet.
                                                for (int i = 1; i <= weldLength; i++)
                                                {
                                                    DataRow row = tableTest.NewRow();
                                                    row["Number"] = i;
                                                    row["WeldingCode"] = weldInformation.WeldingCode;
                                                    row["JointDesc"] = weldInformation.JointDesc;
                                                    row["WelderNo"] = "";
                                                    // ZiMu maps 1–6 to A–F. A seventh or later film gets
                                                    // the default "A" as well.
                                                    row["FilmNum"] = ZiMu(i);
                                                    row["Remarks"] = "";
                                                    tableTest.Rows.Add(row);
                                                }
                                            }
                                        }

                                        DataTable tableTestP = GetPageToTable(tableTest, BeginNum, EndNum);
                                        for (int j1 = 0; j1 < tableTestP.Rows.Count; j1++)
                                        {
                                            int indexTemp = BeginNum_Test + j1;
                                            // RT fills number, weld code, joint description,
                                            // welder and film number from the data. The evaluation
                                            // cells 5 to 10 are cleared to empty strings.
                                            sheet1.GetRow(indexTemp).GetCell(0).SetCellValue(tableTestP.Rows[j1]["Number"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(1).SetCellValue(tableTestP.Rows[j1]["WeldingCode"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(2).SetCellValue(tableTestP.Rows[j1]["JointDesc"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(3).SetCellValue(tableTestP.Rows[j1]["WelderNo"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(4).SetCellValue(tableTestP.Rows[j1]["FilmNum"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(5).SetCellValue("");
                                            sheet1.GetRow(indexTemp).GetCell(6).SetCellValue("");
                                            sheet1.GetRow(indexTemp).GetCell(7).SetCellValue("");
                                            sheet1.GetRow(indexTemp).GetCell(8).SetCellValue("");
                                            sheet1.GetRow(indexTemp).GetCell(9).SetCellValue("");
                                            sheet1.GetRow(indexTemp).GetCell(10).SetCellValue("");
                                            // Remarks go into cell 12, the first cell of the 12–14
                                            // merge that ExcelCreateRow adds, so they show across
                                            // the whole remarks column.
                                            sheet1.GetRow(indexTemp).GetCell(12).SetCellValue(tableTestP.Rows[j1]["Remarks"].ToString());
                                        }

                                        // Only the first page of a record gets the sign-off
                                        // footer, on the rows right after its data rows. Later
                                        // pages end at their last data row.
                                        if (p == 1)
                                        {
                                            // These rows lie outside the range ExcelCreateRow
                                            // made, so each row and each cell is created here
                                            // before it can be styled or filled.
                                            sheet1.CreateRow(EndNum_Test + 1);
                                            // footRowstyle frames the end cells 0 and 14. The
                                            // inner cells get styles without left and bottom
                                            // borders; cell 3 uses a separately created instance
                                            // with the same settings.
                                            ICellStyle footRowstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            ICellStyle footRowstyleDown = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                                  fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            ICellStyle footRowstyleDowncenter = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                                  fontsize: 8, wrapText: true, bold: false, fontname: "宋体");

                                            for (int h = 0; h <= 14; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 1).CreateCell(h);
                                                if (h == 0 || h == 14)
                                                {
                                                    sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyle;
                                                }
                                                else if (h == 3)
                                                {
                                                    sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyleDowncenter;
                                                }
                                                else
                                                {
                                                    sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyleDown;
                                                }
                                            }
                                            // Merges 0–1, 10–12 and 13–14, so the sign-off labels
                                            // sit in cells 0, 2, 4, 6, 8 and 10 with blank room
                                            // beside each one.
                                            CellRangeAddress region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 10, 12);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 13, 14);
                                            sheet1.AddMergedRegion(region1);
                                            // At 22.5 points this row is slightly taller than the
                                            // 21-point data rows.
                                            sheet1.GetRow(EndNum_Test + 1).HeightInPoints = 22.5f;
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(0).SetCellValue("复核:");
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(2).SetCellValue("评片：");
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(4).SetCellValue("冲洗：");
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(6).SetCellValue("摄片：");
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(8).SetCellValue("日期：");
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(10).SetCellValue("摄片张数:");

                                            // Second footer row: one cell merged across all
                                            // fifteen columns holds the legend of the
                                            // abbreviations used on the form. It is 39 points tall
                                            // so the wrapped text fits.
                                            sheet1.CreateRow(EndNum_Test + 2);
                                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                                          fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 14; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 2).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 2).GetCell(h).CellStyle = style1;
                                            }
                                            region1 = new CellRangeAddress(EndNum_Test + 2, EndNum_Test + 2, 0, 14);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 2).HeightInPoints = 39f;
                                            sheet1.GetRow(EndNum_Test + 2).GetCell(0).SetCellValue("说明：1.透照方式：Z-纵缝透照、FW-环缝外透、FN-环缝内透、FZ-环缝中心透照、SD-双壁单影、SS-双壁双影；2.缺陷性质：A-裂纹、B-未熔合、C-未焊透、D-条形缺陷、E-圆形缺陷、F-深孔、G-内凹、H-咬边。3.缺陷定量：条状缺陷1条长度5mm记为L=5，条状缺陷3条最大长度8mm记为L=8×3，圆形缺陷6点记为d=6，大于1/2壁厚的圆形缺陷和深孔记为ΦX");
                                        }
                                        // Moves rowNo past this page plus the gap set by
                                        // indexHeight. The next page, or the next record's first
                                        // page, starts there.
                                        rowNo = EndNum_Test + indexHeight;
                                    }
                                }
                                else if (hidNDT_Code.Value == "PT")
                                {
                                    // Same paging as RT: 10 lines on page 1, 26 on page 2, then 34
                                    // per page. For example, 40 lines give ceil(4/34) + 2 = 3
                                    // pages.
                                    sumPage = tableTest.Rows.Count < 10 ? 1 : tableTest.Rows.Count > 10 && tableTest.Rows.Count < 36 ? 2 : (int)Math.Ceiling((tableTest.Rows.Count - 36) / 34f) + 2;
                                    for (int p = 1; p <= sumPage; p++)
                                    {
                                        int BeginNum = 0;
                                        int EndNum = 0;
                                        int BeginNum_Test = 0;
                                        int EndNum_Test = 0;
                                        if (p == 1)
                                        {
                                            // The first-page footer has three rows here, so
                                            // indexHeight 5 leaves one blank row before the next
                                            // page.
                                            indexHeight = 5;
                                            // Eighteen header rows, rowNo..rowNo+17, across
                                            // columns 0–13. The column headings sit on the last of
                                            // them, rowNo+17.
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 17, headstyle, 0, 13, false);
                                            BeginNum = 0;
                                            EndNum = 10;
                                            BeginNum_Test = rowNo + 18;
                                            EndNum_Test = rowNo + 27;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            // Fixed form code; on this form pages 1 and 2 share
                                            // the same code.
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            // The header rows follow the same label-and-value
                                            // pattern as RT, but here the page counter is one
                                            // merged cell, columns 9–13, holding formatted text.
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("指导书编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue(table1head.Rows[0]["GuideBookCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(7).SetCellValue("记录编号");
                                            sheet1.GetRow(rowNo + 3).GetCell(8).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("委托单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["UnitName"].ToString());

                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("施工单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue("示例建设集团");

                                            sheet1.GetRow(rowNo + 4).GetCell(7).SetCellValue("委托日期");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(8).SetCellValue(table1head.Rows[0]["EntrustData"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("工程名称");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            // The project name on the PT, MT and UT forms is a
                                            // fixed string, not the header's ProjectName column
                                            // that RT prints.
                                            sheet1.GetRow(rowNo + 5).GetCell(2).SetCellValue("示例建设集团无损检测");

                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("施工号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue(table1head.Rows[0]["ProjectCode"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("委托人");
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue(table1head.Rows[0]["UserName"].ToString());
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue(table1head.Rows[0]["BatchCode"].ToString());

                                            // The workpiece block spans four rows,
                                            // rowNo+6..rowNo+9. The labels sit in merged 1–2 cells
                                            // and each value starts at column 3.
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 9, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(0).SetCellValue("工件信息");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(1).SetCellValue("焊缝编号");
                                            // The weld code from the header appears in the
                                            // workpiece block, where RT shows a tag number
                                            // instead.
                                            sheet1.GetRow(rowNo + 6).GetCell(3).SetCellValue(table1head.Rows[0]["WeldingCode"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(1).SetCellValue("工件类型");
                                            sheet1.GetRow(rowNo + 7).GetCell(3).SetCellValue("□管道□容器");

                                            sheet1.GetRow(rowNo + 7).GetCell(4).SetCellValue("工件材质");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(5).SetCellValue(table1head.Rows[0]["STE_Code"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(7).SetCellValue("热处理状况");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(8).SetCellValue("□消应力□");

                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(1).SetCellValue("检测时机");
                                            sheet1.GetRow(rowNo + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");

                                            sheet1.GetRow(rowNo + 8).GetCell(4).SetCellValue("表面状况");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");

                                            sheet1.GetRow(rowNo + 8).GetCell(7).SetCellValue("检测比例");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // The inspection ratio comes from the header's
                                            // NDTR_Rate and is merged across columns 8–13.
                                            sheet1.GetRow(rowNo + 8).GetCell(8).SetCellValue(table1head.Rows[0]["NDTR_Rate"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(1).SetCellValue("检测地点");
                                            sheet1.GetRow(rowNo + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");

                                            sheet1.GetRow(rowNo + 9).GetCell(4).SetCellValue("检测区域");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");

                                            // The equipment block spans rowNo+10..rowNo+11. Apart
                                            // from labels it holds fixed text or blank cells.
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 11, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(0).SetCellValue("器材");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(1).SetCellValue("渗透剂牌号");
                                            sheet1.GetRow(rowNo + 10).GetCell(3).SetCellValue("□DPT-5A, □");

                                            sheet1.GetRow(rowNo + 10).GetCell(4).SetCellValue("渗透剂批号");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(5).SetCellValue("");

                                            sheet1.GetRow(rowNo + 10).GetCell(7).SetCellValue("显像剂批号");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(8).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(1).SetCellValue("灵敏度试块");
                                            sheet1.GetRow(rowNo + 11).GetCell(3).SetCellValue("B型试块");

                                            sheet1.GetRow(rowNo + 11).GetCell(4).SetCellValue("照度计型号/编号");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(5).SetCellValue("DSE-200E/L");

                                            sheet1.GetRow(rowNo + 11).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(8).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 16, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(0).SetCellValue("检测技术");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(1).SetCellValue("检测标准");
                                            // The standard code and acceptance level come from the
                                            // header's TestStandardCode and Ndt_Level. The
                                            // sensitivity level beside them is fixed text.
                                            sheet1.GetRow(rowNo + 12).GetCell(3).SetCellValue(table1head.Rows[0]["TestStandardCode"].ToString());

                                            sheet1.GetRow(rowNo + 12).GetCell(4).SetCellValue("合格等级");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(5).SetCellValue(table1head.Rows[0]["Ndt_Level"].ToString());

                                            sheet1.GetRow(rowNo + 12).GetCell(7).SetCellValue("灵敏度等级");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(8).SetCellValue("□A□B□C");

                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(1).SetCellValue("检测方法");
                                            sheet1.GetRow(rowNo + 13).GetCell(3).SetCellValue("□Ⅱc-d，□");

                                            sheet1.GetRow(rowNo + 13).GetCell(4).SetCellValue("检测温度");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(5).SetCellValue("     ℃");

                                            sheet1.GetRow(rowNo + 13).GetCell(7).SetCellValue("预处理方法");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(8).SetCellValue("□溶剂清洗□");

                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(1).SetCellValue("渗透剂施加方法");
                                            sheet1.GetRow(rowNo + 14).GetCell(3).SetCellValue("□喷□涂□刷");

                                            sheet1.GetRow(rowNo + 14).GetCell(4).SetCellValue("渗透时间");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(5).SetCellValue("       min");

                                            sheet1.GetRow(rowNo + 14).GetCell(7).SetCellValue("去除方法");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(8).SetCellValue("沾有清洗剂的布擦除");

                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(1).SetCellValue("干燥方法及时间");
                                            sheet1.GetRow(rowNo + 15).GetCell(3).SetCellValue("□自然干燥 □");

                                            sheet1.GetRow(rowNo + 15).GetCell(4).SetCellValue("显像时间");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(5).SetCellValue("       min");

                                            sheet1.GetRow(rowNo + 15).GetCell(7).SetCellValue("观察条件");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(8).SetCellValue("表面光照度    lx");

                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(1).SetCellValue("观察方式");
                                            sheet1.GetRow(rowNo + 16).GetCell(3).SetCellValue("目视");

                                            sheet1.GetRow(rowNo + 16).GetCell(4).SetCellValue("后处理方法");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(5).SetCellValue("□溶剂清洗 □水清洗");

                                            // Column headings. Their 1–2 and 9–13 merges match the
                                            // ones ExcelCreateRow adds to every PT data row, so
                                            // each heading sits over its data column.
                                            sheet1.GetRow(rowNo + 17).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 17, rowNo + 17, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            sheet1.GetRow(rowNo + 17).GetCell(3).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 17).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 17).GetCell(5).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 17).GetCell(6).SetCellValue("缺陷位置");
                                            sheet1.GetRow(rowNo + 17).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            sheet1.GetRow(rowNo + 17).GetCell(8).SetCellValue("质量等级");
                                            region1 = new CellRangeAddress(rowNo + 17, rowNo + 17, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 17).GetCell(9).SetCellValue("备注");
                                        }
                                        else if (p == 2)
                                        {
                                            // Continuation page: the same six-row header, the
                                            // slice 10–35 and the sheet rows rowNo+6..rowNo+31 as
                                            // on RT.
                                            indexHeight = 2;
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 5, headstyle, 0, 13, true);
                                            BeginNum = 10;
                                            EndNum = 36;
                                            BeginNum_Test = rowNo + 6;
                                            EndNum_Test = rowNo + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            // The record code gets a wider merge, 5–8, on this
                                            // page because the guide book field is dropped.
                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("记录编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // Same formatted page counter as page 1, filled with
                                            // this page's number.
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["WeldingCode"].ToString());

                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            // Continuation column headings with the same merges as
                                            // page 1, matching the data rows below.
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            sheet1.GetRow(rowNo + 5).GetCell(3).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 5).GetCell(6).SetCellValue("缺陷位置");
                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue("质量等级");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages 3 and later use the same 34-line slice
                                            // arithmetic and the same headerless layout as RT.
                                            indexHeight = 2;
                                            int isok = (p - 2) * 34;
                                            BeginNum = p != 3 ? (36 + ((p - 3) * 34)) : 36;
                                            EndNum = 36 + isok;
                                            BeginNum_Test = rowNo;
                                            EndNum_Test = rowNo + 33;
                                        }
                                        // PT data rows get the 1–2 and 9–13 merges from
                                        // ExcelCreateRow.
                                        sheet1 = ExcelCreateRow(sheet1, hssfworkbook, BeginNum_Test, EndNum_Test, headstyle, 0, 13, hidNDT_Code.Value);

                                        DataTable tableTestP = GetPageToTable(tableTest, BeginNum, EndNum);
                                        for (int j1 = 0; j1 < tableTestP.Rows.Count; j1++)
                                        {
                                            int indexTemp = BeginNum_Test + j1;
                                            // PT writes only number, weld code, specification and
                                            // welder. The defect, level and remarks cells stay
                                            // empty from ExcelCreateRow.
                                            sheet1.GetRow(indexTemp).GetCell(0).SetCellValue(tableTestP.Rows[j1]["Number"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(1).SetCellValue(tableTestP.Rows[j1]["WeldingCode"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(3).SetCellValue(tableTestP.Rows[j1]["JointDesc"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(4).SetCellValue(tableTestP.Rows[j1]["WelderNo"].ToString());
                                        }

                                        // First-page footer: three rows, each created, styled
                                        // across columns 0–13 and set to 21 points.
                                        if (p == 1)
                                        {
                                            sheet1.CreateRow(EndNum_Test + 1);
                                            ICellStyle footRowstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 1).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyle;
                                            }
                                            sheet1.GetRow(EndNum_Test + 1).HeightInPoints = 21f;
                                            // A full-width merged statement line with a check box
                                            // in front.
                                            CellRangeAddress region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");

                                            sheet1.CreateRow(EndNum_Test + 2);
                                            ICellStyle footRowstyle1 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 2).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 2).GetCell(h).CellStyle = footRowstyle1;
                                            }
                                            sheet1.GetRow(EndNum_Test + 2).HeightInPoints = 21f;
                                            region1 = new CellRangeAddress(EndNum_Test + 2, EndNum_Test + 2, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // Second footer line: a full-width note referring to
                                            // the separate location sketch.
                                            sheet1.GetRow(EndNum_Test + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");

                                            // Sign-off row: merges 0–1, 2–3, 5–6 and 8–13. The
                                            // labels go in cells 2, 4 and 7, and the right-aligned
                                            // style pushes each label against the space that
                                            // follows.
                                            sheet1.CreateRow(EndNum_Test + 3);
                                            ICellStyle footRowstyle2 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 3).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 3).GetCell(h).CellStyle = footRowstyle2;
                                            }
                                            sheet1.GetRow(EndNum_Test + 3).HeightInPoints = 21f;
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(2).SetCellValue("检测：");
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(4).SetCellValue("复核：");
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(7).SetCellValue("日期：");
                                        }
                                        // rowNo moves past the page plus the gap. On page 1 the
                                        // footer rows +1..+3 fall inside that span, so nothing
                                        // overwrites them.
                                        rowNo = EndNum_Test + indexHeight;
                                    }
                                }
                                else if (hidNDT_Code.Value == "MT")//磁粉
                                {
                                    // MT uses the same paging formula and the same row geometry as
                                    // PT.
                                    sumPage = tableTest.Rows.Count < 10 ? 1 : tableTest.Rows.Count > 10 && tableTest.Rows.Count < 36 ? 2 : (int)Math.Ceiling((tableTest.Rows.Count - 36) / 34f) + 2;
                                    for (int p = 1; p <= sumPage; p++)
                                    {
                                        int BeginNum = 0;
                                        int EndNum = 0;
                                        int BeginNum_Test = 0;
                                        int EndNum_Test = 0;
                                        if (p == 1)
                                        {
                                            // As on PT, three footer rows plus one blank row on
                                            // the first page.
                                            indexHeight = 5;
                                            // Eighteen header rows, with the column headings on
                                            // rowNo+17 and the data on rowNo+18..rowNo+27.
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 17, headstyle, 0, 13, false);
                                            BeginNum = 0;
                                            EndNum = 10;
                                            BeginNum_Test = rowNo + 18;
                                            EndNum_Test = rowNo + 27;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            // Fixed MT form code; page 2 uses its own code.
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-110-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("指导书编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            // On MT the guide book code is a fixed prefix, not the
                                            // header's GuideBookCode column.
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");

                                            sheet1.GetRow(rowNo + 3).GetCell(7).SetCellValue("记录编号");
                                            sheet1.GetRow(rowNo + 3).GetCell(8).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("委托单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["UnitName"].ToString());

                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("施工单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue("示例建设集团");

                                            sheet1.GetRow(rowNo + 4).GetCell(7).SetCellValue("委托日期");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(8).SetCellValue(table1head.Rows[0]["EntrustData"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("工程名称");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(2).SetCellValue("示例建设集团无损检测");

                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("施工号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue(table1head.Rows[0]["ProjectCode"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("委托人");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 8, 9);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue(table1head.Rows[0]["UserName"].ToString());
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 10, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(10).SetCellValue(table1head.Rows[0]["BatchCode"].ToString());

                                            // Workpiece block rowNo+6..rowNo+9 as on PT. The last
                                            // label/value pair on rowNo+9 is written blank.
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 9, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(0).SetCellValue("工件信息");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(1).SetCellValue("焊缝编号");
                                            sheet1.GetRow(rowNo + 6).GetCell(3).SetCellValue(table1head.Rows[0]["WeldingCode"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(1).SetCellValue("工件类型");
                                            sheet1.GetRow(rowNo + 7).GetCell(3).SetCellValue("□管道□容器");

                                            sheet1.GetRow(rowNo + 7).GetCell(4).SetCellValue("工件材质");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(5).SetCellValue(table1head.Rows[0]["STE_Code"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(7).SetCellValue("热处理状况");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(8).SetCellValue("□消应力□");

                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(1).SetCellValue("检测时机");
                                            sheet1.GetRow(rowNo + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");

                                            sheet1.GetRow(rowNo + 8).GetCell(4).SetCellValue("表面状况");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");

                                            sheet1.GetRow(rowNo + 8).GetCell(7).SetCellValue("检测比例");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(8).SetCellValue(table1head.Rows[0]["NDTR_Rate"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(1).SetCellValue("检测地点");
                                            sheet1.GetRow(rowNo + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");

                                            sheet1.GetRow(rowNo + 9).GetCell(4).SetCellValue("检测区域");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");

                                            sheet1.GetRow(rowNo + 9).GetCell(7).SetCellValue("");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(8).SetCellValue("");

                                            // The equipment block spans three rows,
                                            // rowNo+10..rowNo+12, one more than on PT. Its values
                                            // are fixed text or blanks.
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 12, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(0).SetCellValue("器材");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(1).SetCellValue("仪器型号");
                                            sheet1.GetRow(rowNo + 10).GetCell(3).SetCellValue("□MP-A3□MY-2□CDX-Ⅲ");

                                            sheet1.GetRow(rowNo + 10).GetCell(4).SetCellValue("仪器编号");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(5).SetCellValue("□743-006□0213□0486");

                                            sheet1.GetRow(rowNo + 10).GetCell(7).SetCellValue("提升力");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(8).SetCellValue("□≥45N□≥118N");

                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(1).SetCellValue("灵敏度试片");
                                            sheet1.GetRow(rowNo + 11).GetCell(3).SetCellValue("□A1:30/100□");

                                            sheet1.GetRow(rowNo + 11).GetCell(4).SetCellValue("磁粉型号/批号");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(5).SetCellValue("");

                                            sheet1.GetRow(rowNo + 11).GetCell(7).SetCellValue("运载介质");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(8).SetCellValue("□水□机油□");

                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(1).SetCellValue("磁悬液浓度/粒度");
                                            sheet1.GetRow(rowNo + 12).GetCell(3).SetCellValue("□1.2-2.4mL/100mL□");

                                            sheet1.GetRow(rowNo + 12).GetCell(4).SetCellValue("照度计型号/编号");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(5).SetCellValue("□DSE-200E/L□");

                                            sheet1.GetRow(rowNo + 12).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(8).SetCellValue("□Z-125W□SB-100P/F");

                                            // The technique block spans rowNo+13..rowNo+16. The
                                            // standard is fixed text, while the acceptance level
                                            // comes from the header's Ndt_Level.
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 16, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(0).SetCellValue("检测技术");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(1).SetCellValue("检测标准");
                                            sheet1.GetRow(rowNo + 13).GetCell(3).SetCellValue("NB/T47013-2015");

                                            sheet1.GetRow(rowNo + 13).GetCell(4).SetCellValue("合格等级");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(5).SetCellValue(table1head.Rows[0]["Ndt_Level"].ToString());

                                            sheet1.GetRow(rowNo + 13).GetCell(7).SetCellValue("磁化方法");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(8).SetCellValue("□连续磁轭法□");

                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(1).SetCellValue("磁化方向");
                                            sheet1.GetRow(rowNo + 14).GetCell(3).SetCellValue("□纵向□周向□复合磁化");

                                            sheet1.GetRow(rowNo + 14).GetCell(4).SetCellValue("磁化电流/电流值");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(5).SetCellValue("□交流电/");

                                            sheet1.GetRow(rowNo + 14).GetCell(7).SetCellValue("磁极间距 ");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(8).SetCellValue("□75~200mm□");

                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(1).SetCellValue("L/D值");
                                            sheet1.GetRow(rowNo + 15).GetCell(3).SetCellValue("");

                                            sheet1.GetRow(rowNo + 15).GetCell(4).SetCellValue("线圈安匝数");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(5).SetCellValue("");

                                            sheet1.GetRow(rowNo + 15).GetCell(7).SetCellValue("磁粉施加");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(8).SetCellValue("□喷□洒□");

                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(1).SetCellValue("磁化时间");
                                            sheet1.GetRow(rowNo + 16).GetCell(3).SetCellValue("□1-3s□");

                                            sheet1.GetRow(rowNo + 16).GetCell(4).SetCellValue("观察条件");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(5).SetCellValue("表面光照度    lx");

                                            sheet1.GetRow(rowNo + 16).GetCell(7).SetCellValue("观察方式");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(8).SetCellValue("目视");

                                            // Column headings; the merges match ExcelCreateRow's
                                            // MT merges, 1–2 and 9–13.
                                            sheet1.GetRow(rowNo + 17).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 17, rowNo + 17, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            sheet1.GetRow(rowNo + 17).GetCell(3).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 17).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 17).GetCell(5).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 17).GetCell(6).SetCellValue("缺陷位置");
                                            sheet1.GetRow(rowNo + 17).GetCell(7).SetCellValue("缺陷尺寸");
                                            sheet1.GetRow(rowNo + 17).GetCell(8).SetCellValue("质量等级");
                                            region1 = new CellRangeAddress(rowNo + 17, rowNo + 17, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 17).GetCell(9).SetCellValue("备注");
                                        }
                                        else if (p == 2)
                                        {
                                            indexHeight = 2;
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 5, headstyle, 0, 13, true);
                                            BeginNum = 10;
                                            EndNum = 36;
                                            BeginNum_Test = rowNo + 6;
                                            EndNum_Test = rowNo + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-110.1-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("记录编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // Formatted page counter for this continuation page.
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());
                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            sheet1.GetRow(rowNo + 5).GetCell(3).SetCellValue("检件规格");
                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue("缺陷性质");
                                            sheet1.GetRow(rowNo + 5).GetCell(6).SetCellValue("缺陷位置");
                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("缺陷尺寸");
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue("质量等级");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages 3 and later: 34 lines starting directly at
                                            // rowNo, with no header rows.
                                            indexHeight = 2;
                                            int isok = (p - 2) * 34;
                                            BeginNum = p != 3 ? (36 + ((p - 3) * 34)) : 36;
                                            EndNum = 36 + isok;
                                            BeginNum_Test = rowNo;
                                            EndNum_Test = rowNo + 33;
                                        }
                                        // MT data rows get the same two merges as PT.
                                        sheet1 = ExcelCreateRow(sheet1, hssfworkbook, BeginNum_Test, EndNum_Test, headstyle, 0, 13, hidNDT_Code.Value);

                                        DataTable tableTestP = GetPageToTable(tableTest, BeginNum, EndNum);
                                        for (int j1 = 0; j1 < tableTestP.Rows.Count; j1++)
                                        {
                                            int indexTemp = BeginNum_Test + j1;
                                            // Only number, weld code, specification and welder are
                                            // filled; the result cells stay blank.
                                            sheet1.GetRow(indexTemp).GetCell(0).SetCellValue(tableTestP.Rows[j1]["Number"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(1).SetCellValue(tableTestP.Rows[j1]["WeldingCode"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(3).SetCellValue(tableTestP.Rows[j1]["JointDesc"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(4).SetCellValue(tableTestP.Rows[j1]["WelderNo"].ToString());
                                        }
                                        // MT's first-page footer has the same three rows as PT's.
                                        if (p == 1)
                                        {
                                            sheet1.CreateRow(EndNum_Test + 1);
                                            ICellStyle footRowstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 1).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyle;
                                            }
                                            sheet1.GetRow(EndNum_Test + 1).HeightInPoints = 21f;
                                            CellRangeAddress region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");

                                            sheet1.CreateRow(EndNum_Test + 2);
                                            ICellStyle footRowstyle1 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 2).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 2).GetCell(h).CellStyle = footRowstyle1;
                                            }
                                            sheet1.GetRow(EndNum_Test + 2).HeightInPoints = 21f;
                                            region1 = new CellRangeAddress(EndNum_Test + 2, EndNum_Test + 2, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");

                                            sheet1.CreateRow(EndNum_Test + 3);
                                            ICellStyle footRowstyle2 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 3).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 3).GetCell(h).CellStyle = footRowstyle2;
                                            }
                                            sheet1.GetRow(EndNum_Test + 3).HeightInPoints = 21f;
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(2).SetCellValue("检测：");
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(4).SetCellValue("复核：");
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(7).SetCellValue("日期：");
                                        }
                                        rowNo = EndNum_Test + indexHeight;
                                    }
                                }
                                else if (hidNDT_Code.Value == "UT" || hidNDT_Code.Value == "TFOD" || hidNDT_Code.Value == "PAUT")
                                {
                                    // TFOD and PAUT share the UT form. Paging is the same as on
                                    // the other forms: 10, then 26, then 34 lines per page.
                                    sumPage = tableTest.Rows.Count < 10 ? 1 : tableTest.Rows.Count > 10 && tableTest.Rows.Count < 36 ? 2 : (int)Math.Ceiling((tableTest.Rows.Count - 36) / 34f) + 2;
                                    for (int p = 1; p <= sumPage; p++)
                                    {
                                        int BeginNum = 0;
                                        int EndNum = 0;
                                        int BeginNum_Test = 0;
                                        int EndNum_Test = 0;
                                        if (p == 1)
                                        {
                                            // The first-page footer has four rows here, so
                                            // indexHeight 5 moves rowNo to the row right after the
                                            // footer, with no blank row in between.
                                            indexHeight = 5;
                                            // Seventeen header rows, rowNo..rowNo+16. The column
                                            // headings sit on rowNo+16, the row
                                            // ExcelCreateRowTitle makes 30 points tall.
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 16, headstyle, 0, 13, false);
                                            BeginNum = 0;
                                            EndNum = 10;
                                            // Data rows run from rowNo+17 through rowNo+27,
                                            // directly under the headings.
                                            BeginNum_Test = rowNo + 17;
                                            EndNum_Test = rowNo + 27;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-108-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("指导书编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            // The guide book field holds the same fixed prefix
                                            // text that the MT form uses.
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");

                                            sheet1.GetRow(rowNo + 3).GetCell(7).SetCellValue("记录编号");
                                            sheet1.GetRow(rowNo + 3).GetCell(8).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("委托单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["UnitName"].ToString());

                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("施工单位");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue("示例建设集团");

                                            sheet1.GetRow(rowNo + 4).GetCell(7).SetCellValue("委托日期");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 8, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(8).SetCellValue(table1head.Rows[0]["EntrustData"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("工程名称");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(2).SetCellValue("示例建设集团无损检测");

                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("施工号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 5, 6);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue(table1head.Rows[0]["ProjectCode"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("委托人");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 8, 9);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue(table1head.Rows[0]["UserName"].ToString());
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 10, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(10).SetCellValue(table1head.Rows[0]["BatchCode"].ToString());

                                            // UT values sit in merged pairs, 3–4 and 6–7, and the
                                            // last value spans 9–13, so each header row holds
                                            // three label/value pairs.
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 9, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(0).SetCellValue("工件信息");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(1).SetCellValue("焊缝编号");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(3).SetCellValue(table1head.Rows[0]["WeldingCode"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(5).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(6).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            sheet1.GetRow(rowNo + 6).GetCell(8).SetCellValue("工件类型");
                                            region1 = new CellRangeAddress(rowNo + 6, rowNo + 6, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 6).GetCell(9).SetCellValue("□容器 □管道 √压力");

                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(1).SetCellValue("工件材质");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(3).SetCellValue(table1head.Rows[0]["STE_Code"].ToString());

                                            sheet1.GetRow(rowNo + 7).GetCell(5).SetCellValue("坡口型式");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 7).GetCell(6).SetCellValue("□V型 □U型 □X型");

                                            sheet1.GetRow(rowNo + 7).GetCell(8).SetCellValue("焊接方法");
                                            region1 = new CellRangeAddress(rowNo + 7, rowNo + 7, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // The weld method comes from the header's WME_Name, as
                                            // on RT.
                                            sheet1.GetRow(rowNo + 7).GetCell(9).SetCellValue(table1head.Rows[0]["WME_Name"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(1).SetCellValue("热处理状况");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(3).SetCellValue("□消应力 □");

                                            sheet1.GetRow(rowNo + 8).GetCell(5).SetCellValue("检测时机");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(6).SetCellValue("□焊后  □");

                                            sheet1.GetRow(rowNo + 8).GetCell(8).SetCellValue("表面状态");
                                            region1 = new CellRangeAddress(rowNo + 8, rowNo + 8, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 8).GetCell(9).SetCellValue("□光洁 □机械打磨");

                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(1).SetCellValue("检测比例");

                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(3).SetCellValue(table1head.Rows[0]["NDTR_Rate"].ToString());

                                            sheet1.GetRow(rowNo + 9).GetCell(5).SetCellValue("检测地点");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(6).SetCellValue("□实验室□厂房□现场");

                                            sheet1.GetRow(rowNo + 9).GetCell(8).SetCellValue("");
                                            region1 = new CellRangeAddress(rowNo + 9, rowNo + 9, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 9).GetCell(9).SetCellValue("");

                                            // The equipment block spans rowNo+10..rowNo+11; the
                                            // probe and block fields are written blank.
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 11, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(0).SetCellValue("器材");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(1).SetCellValue("仪器型号/编号");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(3).SetCellValue("□HS610系列 □");

                                            sheet1.GetRow(rowNo + 10).GetCell(5).SetCellValue("探头型号");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(6).SetCellValue("");

                                            sheet1.GetRow(rowNo + 10).GetCell(8).SetCellValue("探头实测值");
                                            region1 = new CellRangeAddress(rowNo + 10, rowNo + 10, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 10).GetCell(9).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(1).SetCellValue("试块型号");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(3).SetCellValue("");

                                            sheet1.GetRow(rowNo + 11).GetCell(5).SetCellValue("耦合剂");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(6).SetCellValue("□水 □机油 □化学浆糊");
                                            sheet1.GetRow(rowNo + 11).GetCell(8).SetCellValue("");
                                            region1 = new CellRangeAddress(rowNo + 11, rowNo + 11, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 11).GetCell(9).SetCellValue("");

                                            // The technique block spans rowNo+12..rowNo+15. The
                                            // standard and acceptance level come from the header,
                                            // and the rest is fixed text or blank.
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 15, 0, 0);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(0).SetCellValue("检测技术参数");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(1).SetCellValue("检测标准");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(3).SetCellValue(table1head.Rows[0]["TestStandardCode"].ToString());

                                            sheet1.GetRow(rowNo + 12).GetCell(5).SetCellValue("合格等级");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(6).SetCellValue(table1head.Rows[0]["Ndt_Level"].ToString());

                                            sheet1.GetRow(rowNo + 12).GetCell(8).SetCellValue("检测技术等级");
                                            region1 = new CellRangeAddress(rowNo + 12, rowNo + 12, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 12).GetCell(9).SetCellValue("□B级□C级");

                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(1).SetCellValue("检测方法");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(3).SetCellValue("□横波一次反射法 □");

                                            sheet1.GetRow(rowNo + 13).GetCell(5).SetCellValue("检测面");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(6).SetCellValue("");

                                            sheet1.GetRow(rowNo + 13).GetCell(8).SetCellValue("检测区域");
                                            region1 = new CellRangeAddress(rowNo + 13, rowNo + 13, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 13).GetCell(9).SetCellValue("□焊缝宽度+两侧各10mm □");

                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(1).SetCellValue("扫查方式");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(3).SetCellValue("□锯齿扫查 □斜平行扫查 □");

                                            sheet1.GetRow(rowNo + 14).GetCell(5).SetCellValue("探头移动范围");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(6).SetCellValue("□1.25P □0.75P □");
                                            sheet1.GetRow(rowNo + 14).GetCell(8).SetCellValue("耦合补偿");
                                            region1 = new CellRangeAddress(rowNo + 14, rowNo + 14, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 14).GetCell(9).SetCellValue("");

                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(1).SetCellValue("检测灵敏度");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 3, 7);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(3).SetCellValue("");
                                            sheet1.GetRow(rowNo + 15).GetCell(8).SetCellValue("其它说明");
                                            region1 = new CellRangeAddress(rowNo + 15, rowNo + 15, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 15).GetCell(9).SetCellValue("");

                                            sheet1.GetRow(rowNo + 16).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(1).SetCellValue("检件编号/部位名称");
                                            // UT headings add length, amplitude, position, depth
                                            // and size columns. Columns 10–12 merge for the
                                            // quality level, and the remarks heading sits alone in
                                            // cell 13.
                                            sheet1.GetRow(rowNo + 16).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            sheet1.GetRow(rowNo + 16).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 16).GetCell(5).SetCellValue("检测长度(mm)");
                                            sheet1.GetRow(rowNo + 16).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            sheet1.GetRow(rowNo + 16).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            sheet1.GetRow(rowNo + 16).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            sheet1.GetRow(rowNo + 16).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            region1 = new CellRangeAddress(rowNo + 16, rowNo + 16, 10, 12);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 16).GetCell(10).SetCellValue("质量等级");
                                            sheet1.GetRow(rowNo + 16).GetCell(13).SetCellValue("备注");
                                        }
                                        else if (p == 2)
                                        {
                                            indexHeight = 2;
                                            sheet1 = ExcelCreateRowTitle(sheet1, hssfworkbook, rowNo, rowNo + 5, headstyle, 0, 13, true);
                                            BeginNum = 10;
                                            EndNum = 36;
                                            BeginNum_Test = rowNo + 6;
                                            EndNum_Test = rowNo + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(rowNo, rowNo, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo).GetCell(0).SetCellValue("YA-BK-108.1-2019");
                                            sheet1.GetRow(rowNo).GetCell(0).CellStyle = sheet1.GetRow(rowNo).GetCell(1).CellStyle = sheet1.GetRow(rowNo).GetCell(2).CellStyle = sheet1.GetRow(rowNo).GetCell(3).CellStyle = sheet1.GetRow(rowNo).GetCell(4).CellStyle = sheet1.GetRow(rowNo).GetCell(5).CellStyle = sheet1.GetRow(rowNo).GetCell(6).CellStyle = sheet1.GetRow(rowNo).GetCell(7).CellStyle = sheet1.GetRow(rowNo).GetCell(8).CellStyle = sheet1.GetRow(rowNo).GetCell(9).CellStyle = sheet1.GetRow(rowNo).GetCell(10).CellStyle = sheet1.GetRow(rowNo).GetCell(11).CellStyle = sheet1.GetRow(rowNo).GetCell(12).CellStyle = sheet1.GetRow(rowNo).GetCell(13).CellStyle = headTitlestyle;

                                            region1 = new CellRangeAddress(rowNo + 1, rowNo + 1, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 1).GetCell(0).SetCellValue("示例鉴定服务机构");
                                            sheet1.GetRow(rowNo + 1).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 1).GetCell(13).CellStyle = titlestyle;

                                            region1 = new CellRangeAddress(rowNo + 2, rowNo + 2, 0, 13);//起始行，结束行，起始列，结束列
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            sheet1.GetRow(rowNo + 2).GetCell(0).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(1).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(2).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(3).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(4).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(5).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(6).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(7).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(8).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(9).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(10).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(11).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(12).CellStyle = sheet1.GetRow(rowNo + 2).GetCell(13).CellStyle = centerstyle;

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(0).SetCellValue("工程编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(2).SetCellValue(table1head.Rows[0]["TestEngineeringCode"].ToString());

                                            sheet1.GetRow(rowNo + 3).GetCell(4).SetCellValue("记录编号");
                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 5, 8);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(5).SetCellValue(table1head.Rows[0]["RecordCode"].ToString());

                                            region1 = new CellRangeAddress(rowNo + 3, rowNo + 3, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", sumPage, p));

                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            // Weld code and equipment name repeat on the
                                            // continuation header, so each page identifies its
                                            // workpiece.
                                            sheet1.GetRow(rowNo + 4).GetCell(0).SetCellValue("焊缝编号");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 2, 3);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(2).SetCellValue(table1head.Rows[0]["WeldingCode"].ToString());
                                            sheet1.GetRow(rowNo + 4).GetCell(4).SetCellValue("工件名称");
                                            region1 = new CellRangeAddress(rowNo + 4, rowNo + 4, 5, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 4).GetCell(5).SetCellValue(table1head.Rows[0]["EquipmentName"].ToString());

                                            sheet1.GetRow(rowNo + 5).GetCell(0).SetCellValue("序号");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 1, 2);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            sheet1.GetRow(rowNo + 5).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            sheet1.GetRow(rowNo + 5).GetCell(4).SetCellValue("焊工号");
                                            sheet1.GetRow(rowNo + 5).GetCell(5).SetCellValue("检测长度(mm)");
                                            sheet1.GetRow(rowNo + 5).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            sheet1.GetRow(rowNo + 5).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            sheet1.GetRow(rowNo + 5).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            sheet1.GetRow(rowNo + 5).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            region1 = new CellRangeAddress(rowNo + 5, rowNo + 5, 10, 12);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(rowNo + 5).GetCell(10).SetCellValue("质量等级");
                                            sheet1.GetRow(rowNo + 5).GetCell(13).SetCellValue("备注");
                                        }
                                        else
                                        {
                                            // Pages 3 and later use the shared 34-line arithmetic
                                            // and start directly at rowNo.
                                            indexHeight = 2;
                                            int isok = (p - 2) * 34;
                                            BeginNum = p != 3 ? (36 + ((p - 3) * 34)) : 36;
                                            EndNum = 36 + isok;
                                            BeginNum_Test = rowNo;
                                            EndNum_Test = rowNo + 33;
                                        }
                                        // ExcelCreateRow adds the 1–2 and 10–12 merges only when
                                        // the code is exactly "UT". TFOD and PAUT rows get borders
                                        // but no merges.
                                        sheet1 = ExcelCreateRow(sheet1, hssfworkbook, BeginNum_Test, EndNum_Test, headstyle, 0, 13, hidNDT_Code.Value);

                                        DataTable tableTestP = GetPageToTable(tableTest, BeginNum, EndNum);
                                        for (int j1 = 0; j1 < tableTestP.Rows.Count; j1++)
                                        {
                                            int indexTemp = BeginNum_Test + j1;
                                            // UT leaves the number column empty and fills only
                                            // weld code, specification and welder.
                                            sheet1.GetRow(indexTemp).GetCell(1).SetCellValue(tableTestP.Rows[j1]["WeldingCode"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(3).SetCellValue(tableTestP.Rows[j1]["JointDesc"].ToString());
                                            sheet1.GetRow(indexTemp).GetCell(4).SetCellValue(tableTestP.Rows[j1]["WelderNo"].ToString());
                                        }

                                        if (p == 1)
                                        {
                                            // The first four footer rows are 24, 24, 24 and 21
                                            // points tall, and each spans columns 0–13.
                                            sheet1.CreateRow(EndNum_Test + 1);
                                            ICellStyle footRowstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 1).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 1).GetCell(h).CellStyle = footRowstyle;
                                            }
                                            sheet1.GetRow(EndNum_Test + 1).HeightInPoints = 24f;
                                            CellRangeAddress region1 = new CellRangeAddress(EndNum_Test + 1, EndNum_Test + 1, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // Full-width legend of the size abbreviations used in
                                            // the heading of column 9.
                                            sheet1.GetRow(EndNum_Test + 1).GetCell(0).SetCellValue("说明：缺陷定量中Φ-缺陷直径、L-缺陷长度、S-缺陷面积、%-1m2范围内缺陷面积比、Δ-底波降低量");

                                            sheet1.CreateRow(EndNum_Test + 2);
                                            ICellStyle footRowstyle1 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 2).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 2).GetCell(h).CellStyle = footRowstyle1;
                                            }
                                            sheet1.GetRow(EndNum_Test + 2).HeightInPoints = 24f;
                                            region1 = new CellRangeAddress(EndNum_Test + 2, EndNum_Test + 2, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图。 ");

                                            sheet1.CreateRow(EndNum_Test + 3);
                                            ICellStyle footRowstyle2 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Left,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 3).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 3).GetCell(h).CellStyle = footRowstyle2;
                                            }
                                            sheet1.GetRow(EndNum_Test + 3).HeightInPoints = 24f;
                                            region1 = new CellRangeAddress(EndNum_Test + 3, EndNum_Test + 3, 0, 13);
                                            sheet1.AddMergedRegion(region1);
                                            // A check-box statement line, merged full width.
                                            sheet1.GetRow(EndNum_Test + 3).GetCell(0).SetCellValue("□检测结束后，经复验，检测时基线和灵敏度未超出标准允许变化。");

                                            // Sign-off row with merges 0–1, 3–4, 6–7 and 9–13. The
                                            // labels go in cells 0, 5 and 8.
                                            sheet1.CreateRow(EndNum_Test + 4);
                                            ICellStyle footRowstyle3 = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.Thin, borderStylebottom: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleleft: NPOI.SS.UserModel.BorderStyle.Thin, borderStyleright: NPOI.SS.UserModel.BorderStyle.Thin, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Right,
                                                                   fontsize: 8, wrapText: true, bold: false, fontname: "宋体");
                                            for (int h = 0; h <= 13; h++)
                                            {
                                                sheet1.GetRow(EndNum_Test + 4).CreateCell(h);
                                                sheet1.GetRow(EndNum_Test + 4).GetCell(h).CellStyle = footRowstyle2;
                                            }
                                            sheet1.GetRow(EndNum_Test + 4).HeightInPoints = 21f;
                                            region1 = new CellRangeAddress(EndNum_Test + 4, EndNum_Test + 4, 0, 1);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 4, EndNum_Test + 4, 3, 4);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 4, EndNum_Test + 4, 6, 7);
                                            sheet1.AddMergedRegion(region1);
                                            region1 = new CellRangeAddress(EndNum_Test + 4, EndNum_Test + 4, 9, 13);
                                            sheet1.AddMergedRegion(region1);
                                            sheet1.GetRow(EndNum_Test + 4).GetCell(0).SetCellValue("检测：");
                                            sheet1.GetRow(EndNum_Test + 4).GetCell(5).SetCellValue("复核：");
                                            sheet1.GetRow(EndNum_Test + 4).GetCell(8).SetCellValue("日期：");
                                        }
                                        // Advances rowNo past the page plus the gap, ready for the
                                        // next page or the next record.
                                        rowNo = EndNum_Test + indexHeight;
                                    }
                                }
                            }
                        }
                    }
                }
                #region 打印
                // Left and right margins of 0.2 inch, portrait, A4. They apply to the one sheet
                // that holds every exported record.
                sheet1.SetMargin(NPOI.SS.UserModel.MarginType.LeftMargin, 0.2);//左边距,单位为英寸
                sheet1.SetMargin(NPOI.SS.UserModel.MarginType.RightMargin, 0.2);//右边距,单位为英寸
                sheet1.PrintSetup.Landscape = false;//纵向打印
                sheet1.PrintSetup.PaperSize = (short)NPOI.SS.UserModel.PaperSize.A4;//打印纸张A4
                // Asks Excel to recalculate formulas on open; the cells written here hold literal
                // values only.
                sheet1.ForceFormulaRecalculation = true;
                #endregion
                // The using block closes the stream before FileInfo reads the length, so
                // Content-Length matches the finished file.
                using (FileStream sw = File.OpenWrite(savePath))
                {
                    hssfworkbook.Write(sw);
                }
                FileInfo fi = new FileInfo(savePath);
                //清除缓存区中的数据，包括报头（头信息）
                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                //设置Http报头信息
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("检测记录打印.xlsx"));
                // The length comes from the saved file on disk, not from the in-memory workbook.
                Response.AddHeader("Content-Length", fi.Length.ToString());
                //为客户端给出的响应指定格式
                Response.ContentType = "application/ms-excel";//不直接输出到浏览器，用IO流向浏览器输出
                // Streams the saved file to the client. The file stays on disk in its timestamped
                // folder afterwards.
                Response.WriteFile(fi.FullName);
                // Response.End stops page processing here by raising ThreadAbortException, so no
                // page markup or ajax reply follows the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Creates sheet rows sRows..eRows inclusive, each 21 points tall, with cells cStart..cEnd
        /// in the given style, then adds the per-row merges that the form's data columns need. It
        /// returns the same sheet it was given, and callers assign the result back to sheet1.
        /// </summary>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, string ndtCode)
        {
            CellRangeAddress region1;
            // The bounds are inclusive: rowNo+6..rowNo+31 gives 26 rows, and rowNo..rowNo+33 gives
            // 34.
            for (int j = sRows; j <= eRows; j++)
            {
                ws.CreateRow(j);
                ws.GetRow(j).HeightInPoints = 21f;
                for (int h = cStart; h <= cEnd; h++)
                {
                    // Every cell in the range is created and styled, including cells that will
                    // stay empty, so the grid borders print on blank cells too.
                    ws.GetRow(j).CreateCell(h);
                    ws.GetRow(j).GetCell(h).CellStyle = style;
                }
                // The merge layout must match the column headings of the same code: RT joins 10–11
                // and 12–14, PT and MT join 1–2 and 9–13, and UT joins 1–2 and 10–12. Any other
                // code gets no merges.
                if (ndtCode == "RT")
                {
                    region1 = new CellRangeAddress(j, j, 10, 11);
                    ws.AddMergedRegion(region1);
                    region1 = new CellRangeAddress(j, j, 12, 14);
                    ws.AddMergedRegion(region1);
                }
                else if (ndtCode == "PT")
                {
                    region1 = new CellRangeAddress(j, j, 1, 2);
                    ws.AddMergedRegion(region1);
                    region1 = new CellRangeAddress(j, j, 9, 13);
                    ws.AddMergedRegion(region1);
                }
                else if (ndtCode == "MT")
                {
                    region1 = new CellRangeAddress(j, j, 1, 2);
                    ws.AddMergedRegion(region1);
                    region1 = new CellRangeAddress(j, j, 9, 13);
                    ws.AddMergedRegion(region1);
                }
                else if (ndtCode == "UT")
                {
                    region1 = new CellRangeAddress(j, j, 1, 2);
                    ws.AddMergedRegion(region1);
                    region1 = new CellRangeAddress(j, j, 10, 12);
                    ws.AddMergedRegion(region1);
                }
            }
            return ws;
        }

        /// <summary>
        /// Creates the header rows of one page, sRows..eRows inclusive, with cells cStart..cEnd.
        /// The first row gets a borderless 10-point centred style and all other rows the passed
        /// grid style. Rows are 25 points high, except for one 30-point row chosen by xuTitle.
        /// </summary>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, bool xuTitle = false)
        {
            ICellStyle headstyle = CommonPrint.SetExcelStyle(hssfworkbook, borderStyletop: NPOI.SS.UserModel.BorderStyle.None, borderStylebottom: NPOI.SS.UserModel.BorderStyle.None, borderStyleleft: NPOI.SS.UserModel.BorderStyle.None, borderStyleright: NPOI.SS.UserModel.BorderStyle.None, verticle: NPOI.SS.UserModel.VerticalAlignment.Center, align: NPOI.SS.UserModel.HorizontalAlignment.Center,
                                    fontsize: 10, wrapText: true, bold: false, fontname: "宋体");
            for (int j = sRows; j <= eRows; j++)
            {
                ws.CreateRow(j);
                if (xuTitle)
                {
                    // Continuation headers (xuTitle true) make sRows+5 tall, where their column
                    // headings go; first-page headers make sRows+16 tall. For example, with sRows
                    // 40 and eRows 56 on a first page, row 56 is 30 points and rows 40–55 are 25.
                    ws.GetRow(j).HeightInPoints = j == (sRows + 5) ? 30f : 25f;
                }
                else
                {
                    ws.GetRow(j).HeightInPoints = j == (sRows + 16) ? 30f : 25f;
                }
                for (int h = cStart; h <= cEnd; h++)
                {
                    ws.GetRow(j).CreateCell(h);
                    // Row sRows later carries the form code and gets no border here. Callers
                    // restyle its cells with headTitlestyle anyway.
                    ws.GetRow(j).GetCell(h).CellStyle = j == sRows ? headstyle : style;
                }
            }
            return ws;
        }

        #region  截取table部分数据 更改DataTable从startNum到endNum之间的数据
        /// <summary>
        /// 更改DataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="StartNum">从第几条开始</param>
        /// <param name="EndNum">到第几条为止</param>
        /// <returns></returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 returns the input table itself, unsliced. None of the calls in
            // btnPrint_Click pass 0; they pass 10, 36 or 36 plus a multiple of 34.
            if (EndNum == 0) return dt;
            if (dt == null) return new DataTable(); //异常情况的处理
            // Copy followed by Clear keeps the column schema but no rows, so the new table can
            // take rows with the same column names.
            DataTable newTable = dt.Copy();
            newTable.Clear();
            // A start at or past the end gives an empty page. For example, StartNum 36 on a
            // 20-line table returns no rows, and the sheet rows for that page stay blank.
            if (StartNum >= dt.Rows.Count) return newTable;
            // Clamps the end to the table size. For example, StartNum 10 and EndNum 36 on 20 lines
            // copy indices 10–19.
            if (EndNum > dt.Rows.Count) EndNum = dt.Rows.Count; //给定的范围越界的处理
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newRow = newTable.NewRow();
                DataRow row = dt.Rows[i];

                foreach (DataColumn column in dt.Columns)
                {
                    // Copies values by column name into a fresh row of newTable. The source rows
                    // are neither moved nor changed.
                    newRow[column.ColumnName] = row[column.ColumnName];
                }
                newTable.Rows.Add(newRow);
            }
            return newTable;
        }
        #endregion

        /// <summary>
        /// Returns the film letter for a 1-based position: 1 gives A through 6 gives F. Any other
        /// number, including 0 or 7, keeps the default "A".
        /// </summary>
        public string ZiMu(int num)
        {
            string str = "A";
            if (num == 1) { str = "A"; }
            if (num == 2) { str = "B"; }
            if (num == 3) { str = "C"; }
            if (num == 4) { str = "D"; }
            if (num == 5) { str = "E"; }
            if (num == 6) { str = "F"; }
            return str;
        }
        #endregion

        /// <summary>
        /// Gives a project row the CSS class color3 when any weld of that project has a
        /// management-method row with a PrinterDate, that is, when something from the project has
        /// been printed.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            DataRowView row = e.DataItem as DataRowView;
            // Takes the project ID from the second data key of the row, so Grid1 must declare at
            // least two data keys.
            string projectId = Grid1.DataKeys[e.RowIndex][1].ToString();
            // Joins welds to printed management methods by WeldingId and filters by the weld's
            // ProjectId. The query runs once for each bound row.
            var p = Funs.DB.PV_WeldInformation.Join(from x in Funs.DB.PV_ManagementMethod where x.PrinterDate != null select x, a => a.WeldingId, b => b.WeldingId, (a, b) => new { a, b }).Where(h => h.a.ProjectId == projectId).Select(h => h.a);
            // Count() executes the query, and a single match is enough to colour the row.
            if (p.Count() > 0)
            {
                e.RowCssClass = "color3";
            }
        }
    }
}
