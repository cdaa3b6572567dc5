/*
 * Lets a user pick one of their projects, list its test-trust items grouped per trust, ISO, joint
 * description, STE_ID, STE_ID2 and weld method, and export the selected groups as RT, PT, MT or UT
 * record forms on one Excel sheet. Grid1 holds the projects, and a row click passes its ID to
 * BindGrid1, which fills Grid2 and preselects every row. btnPrint_Click stamps each chosen group's
 * trust items with the current user and time, then reads header and detail data through stored
 * procedures. It stacks the paged forms down the sheet using the shared row cursor k,
 * ExcelCreateRowTitle, ExcelCreateRow and GetPageToTable, and streams the saved file as a
 * download.
 */
using BLL;
using Model;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace FineUIPro.Web.ContinuousPrint
{
    public partial class TestRecordtPrint : PageBase
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. On postbacks the dropdowns keep their items and
            // selections through view state, so binding them again here would reset whatever the
            // user chose before pressing a button.
            if (!IsPostBack)
            {
                // The NDT dropdown shows each type's code as its text but posts back the NDT_ID,
                // which is the value BindGrid1 compares against Trust.CH_NDTMethod in the SQL
                // filter.
                this.drpNDT.DataTextField = "NDT_Code";
                this.drpNDT.DataValueField = "NDT_ID";
                // The list of NDT types is bound once. Adding a type in the database only shows up
                // here after the page is opened again, because postbacks skip this block.
                drpNDT.DataSource = HJGL_TestingService.GetNDTTypeNameList();
                drpNDT.DataBind();
                // Adds a leading prompt entry through Funs.FineUIPleaseSelect. BindGrid1 skips the
                // print-status filter when the selected value is the string "null", and it drops
                // "null" from the NDT selection, so that string stands for no choice in both
                // dropdowns.
                Funs.FineUIPleaseSelect(drpNDT);
                // The print-status dropdown binds Text for display and Value for the posted value.
                // BindGrid1 feeds that value to Convert.ToBoolean, so every item except the prompt
                // must carry a value that parses as a Boolean.
                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                // Items come from the shared true/false list, so the meaning of each choice is set
                // by BindGrid1: true lists groups with a printer name and false lists groups
                // without one.
                drpIsPrint.DataSource = DropListService.IsTrueOrFalseDrpList();
                drpIsPrint.DataBind();
                Funs.FineUIPleaseSelect(drpIsPrint);
                // Only Grid1 is filled at load time. Grid2 stays empty until a project row is
                // clicked, because BindGrid1 needs the selected project's ID to build its query.
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGrid()
        {
            // Starts from the projects returned for the current user with the "1" argument. The
            // list is filtered in memory below, so the record count and paging always reflect the
            // filtered list, not the full one.
            var getLists = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            #region 查询条件
            // The emptiness check uses the raw text but the match uses the trimmed text. Text made
            // only of spaces trims to an empty string, and Contains with an empty string matches
            // every project, so the result is the same as no filter.
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // This is String.Contains on an in-memory list, so it is ordinal and
                // case-sensitive: "AB" matches "XAB-1" but not "xab-1". A project whose
                // ProjectCode is null would throw here.
                getLists = getLists.Where(e => e.ProjectCode.Contains(txtProjectCode.Text.Trim())).ToList();
            }
            #endregion

            // RecordCount gets the total of the filtered list so Grid1's pager can size itself.
            // The rows actually bound come from GetPagedDataTable, which is handed both the grid
            // and the whole list.
            Grid1.RecordCount = getLists.Count;
            // GetPagedDataTable comes from PageBase and receives Grid1 itself, so the grid's page
            // index and page size set by the paging handlers must already be stored before this
            // call.
            var table = this.GetPagedDataTable(Grid1, getLists);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Fills Grid2 for one project. It builds extra WHERE conditions from the print-status and
        /// NDT dropdowns, runs a grouped query over trust items, sorts in memory by Grid2's sort
        /// settings and binds the result with every row selected. Every caller on this page passes
        /// Grid1.SelectedRowID as the project ID.
        /// </summary>
        public void BindGrid1(string ProjectId)
        {
            // strWhere collects SQL fragments that each begin with " and ". That lets them be
            // appended after the fixed project condition in any combination, including none.
            string strWhere = string.Empty;
            // listStr carries every parameter the query uses, including @ProjectId, which is added
            // after the text is built. The dropdown values reach the SQL only as parameters, never
            // as literal text, and the fragments themselves are fixed strings and parameter names.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The value "null" means no print-status choice. In that case no condition is added,
            // and printed and unprinted groups are both listed.
            if (drpIsPrint.SelectedValue!="null")
            {
                // Convert.ToBoolean accepts "True" or "False" in any letter case, with surrounding
                // spaces, and throws a FormatException for any other text.
                if (Convert.ToBoolean(drpIsPrint.SelectedValue))
                {
                    // Printed means the item has a non-empty Record_Printer. isnull turns a NULL
                    // printer into '', so NULL and empty both count as not printed in both
                    // branches.
                    strWhere += " and isnull(TrustItem.Record_Printer,'')!=''";
                }
                else
                {
                    strWhere += " and isnull(TrustItem.Record_Printer,'')=''";
                }
            }
            
            // The NDT filter applies when several types are selected, or when exactly one is
            // selected and it is not the "null" prompt. With nothing selected the array is empty,
            // both tests fail and no NDT condition is added.
            if (drpNDT.SelectedValueArray.Length > 1 || (drpNDT.SelectedValueArray.Length == 1 && drpNDT.SelectedValue != "null"))
            {
                // strType builds the comma-separated list of parameter names that goes inside the
                // IN clause. It holds names only, never the IDs themselves.
                string strType = string.Empty;
                // The prompt value is removed first so it never becomes a parameter. If it was
                // picked together with real types, only the real ones remain in the list.
                var vals = drpNDT.SelectedValueArray.Where(p=>p!= "null").ToList();
                // index numbers the parameters from 0 so each one gets a distinct name within this
                // query.
                int index = 0;
                foreach (var v in vals)
                {
                    // Each chosen ID gets its own numbered parameter, for example two IDs give
                    // @NDTMethod0 and @NDTMethod1. An IN list cannot take one list-valued
                    // SqlParameter, so the list is spelled out as separate names.
                    string paramName = "@NDTMethod" + index;
                    index++;
                    listStr.Add(new SqlParameter(paramName, v));
                    // The first name is written bare and each later one with a leading comma, so
                    // the list has no stray separator at either end.
                    if (string.IsNullOrEmpty(strType))
                    {
                        strType += paramName;
                    }
                    else
                    {
                        strType += "," + paramName;
                    }

                }
                // With IDs A and B selected, this appends " and Trust.CH_NDTMethod in
                // (@NDTMethod0,@NDTMethod1) ", and the two parameters carry A and B.
                strWhere += " and Trust.CH_NDTMethod in (" + strType + ") ";
            }

            // The inner query joins each trust item to its trust, joint and weld method, keeps the
            // chosen project plus the filters above, and groups by trust, ISO, joint description,
            // STE_ID, STE_ID2, weld method, printer and print day. Joints sharing these values
            // therefore collapse into one Grid2 row. CONVERT style 111 reduces the print date to
            // yyyy/mm/dd text, so items printed at different times on one day still fall into the
            // same group.
            string strSql = @"SELECT v.*,iso.ISO_IsoNo,ndt.NDT_Code,project.ProjectCode,
                                     v.CH_TrustID+','+isnull(v.JOT_JointDesc,'')+','+v.ISO_ID as NewIds,v.STE_ID,v.STE_ID2,v.WME_ID,v.WME_Name
                               FROM
                               (SELECT Trust.CH_TrustID, Trust.CH_TrustCode,
                                     Trust.BatchId,
                                     JointInfo.ISO_ID,
                                     Trust.CH_NDTMethod,
                                     Trust.CH_TrustDate,
                                     Trust.ProjectId,
                                     TrustItem.Record_Printer,
                                     JointInfo.STE_ID,
									 JointInfo.STE_ID2,
									 JointInfo.WME_ID,
									 WeldMethod.WME_Name,
									 CONVERT(varchar(12) , TrustItem.Record_PrintDate, 111 ) AS Record_PrintDate,
                                     JointInfo.JOT_JointDesc,
                                     dbo.HJGL_Fun_GetTrustRecordJoint(Trust.CH_TrustID,JointInfo.ISO_ID,JointInfo.JOT_JointDesc,JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID) AS JOT_JointNo
                                FROM dbo.HJGL_CH_TrustItem AS TrustItem
                                LEFT JOIN dbo.HJGL_CH_Trust AS Trust ON TrustItem.CH_TrustID=Trust.CH_TrustID
                                LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = TrustItem.JOT_ID 
                                LEFT JOIN HJGL_BS_WeldMethod as WeldMethod on WeldMethod.WME_ID=JointInfo.WME_ID
                             WHERE Trust.ProjectId=@ProjectId " + strWhere;
            // @ProjectId is added after the NDT parameters. Order in the list does not matter,
            // because SqlClient matches parameters to the text by name.
            listStr.Add(new SqlParameter("@ProjectId", ProjectId));
         
            // The GROUP BY text is appended directly after strWhere and closes the derived table
            // v. The outer query then adds the ISO number, NDT code and project code. NewIds joins
            // trust ID, joint description (NULL turned into '') and ISO ID with commas, for
            // example "T1,ABC,I9". JOT_JointNo comes from a database function given the same keys
            // the group is built on.
            strSql += @"GROUP by Trust.CH_TrustID,Trust.CH_TrustCode,Trust.BatchId,JointInfo.ISO_ID,Trust.CH_NDTMethod,
                         TrustItem.Record_Printer, CONVERT(varchar(12) , TrustItem.Record_PrintDate, 111 ),      
                         Trust.CH_TrustDate,Trust.ProjectId, JointInfo.JOT_JointDesc,JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID,WeldMethod.WME_Name) v
                              LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = v.ISO_ID
                              LEFT JOIN HJGL_BS_NDTType AS ndt ON ndt.NDT_ID = v.CH_NDTMethod 
                              LEFT JOIN Base_Project AS project ON project.ProjectId = v.ProjectId";
            // Turns the parameter list into the array form that SQLHelper.GetDataTableRunText
            // takes.
            SqlParameter[] parameter = listStr.ToArray();
            // Runs the text query with all the parameters and returns every matching group as a
            // DataTable. The whole result is bound at once, because Grid2 is not paged here.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            DataView view = tb.DefaultView;
            // Sorting is done in memory through the table's default view. It happens only when
            // Grid2 has a sort field and there are rows, so an empty result is bound unsorted.
            if (!string.IsNullOrEmpty(Grid2.SortField) && view.Count > 0)
            {
                // The sort string is the field name followed by the direction, for example
                // "CH_TrustCode ASC". The field must be a column of the result table, or the
                // DataView throws.
                view.Sort = string.Format("{0} {1}", Grid2.SortField, Grid2.SortDirection);
            }
            // ToTable copies the rows in sorted order. That is the order Grid2 displays, and
            // btnPrint_Click later walks the rows by index in this same order.
            DataTable newtb = view.ToTable();
            Grid2.DataSource = newtb;
            Grid2.DataBind();
            // All rows start selected, so pressing print right after loading exports every listed
            // group unless the user deselects some. Each reload through sorting or filtering
            // selects everything again.
            Grid2.SelectAllRows();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored before rebinding, because BindGrid hands Grid1 to
            // GetPagedDataTable, which builds the page from the grid's current state.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be whole numbers, since Convert.ToInt32 throws on anything
            // else. The grid is rebound so the new page size takes effect at once.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// Sorting Grid1 only rebuilds its page through BindGrid. No sort expression is applied in
        /// this handler.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// Re-runs the whole Grid2 query for the selected project. BindGrid1 then sorts the fresh
        /// rows by Grid2's sort field and selects all of them again, so earlier deselections are
        /// lost.
        /// </summary>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// Clicking a project row loads its trust groups into Grid2 with the current print-status
        /// and NDT choices. Grid1's selected row ID is used as the project ID.
        /// </summary>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }
        #region 窗体关闭时刷新grid数据
        /// <summary>
        /// 窗体关闭时刷新grid数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Only Grid1 is refreshed when the window closes. Grid2 keeps its rows until another
            // project click or filter change reloads it.
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The query button applies the project-code text to Grid1 only. Grid2 keeps showing
            // the previously clicked project.
            BindGrid();
        }

        /// <summary>
        /// This text-change handler reloads Grid2 for the selected project with the current
        /// dropdown filters. Any change that fires it also reselects every row.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// Changing the print-status choice reloads Grid2 immediately for the selected project.
        /// </summary>
        protected void drpIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
        }

        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // When no Grid2 row is selected, nothing is written to the database, no folder is
            // created and the user only gets a warning in the top window.
            if (Grid2.SelectedRowIndexArray.Length==0)
            {
                Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                return;
            }

            // Output goes under the site root's File\Excel folder, inside a subfolder named from
            // the current time down to the second. The hh specifier gives the hour on a 12-hour
            // clock.
            string newUrl = Server.MapPath("~/") + "File\\Excel\\";
            newUrl += System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            // The folder can already exist if another export ran in the same second, and in that
            // case it is reused.
            if (!Directory.Exists(newUrl))
            {
                Directory.CreateDirectory(newUrl); //创建目录
            }
            // The file on disk is always named out1.xlsx. The name the browser offers for saving
            // is set separately in the response header.
            string newExcelFileName = newUrl + "out1.xlsx"; //生成的路径文件存储Excel文件名
            // The sheet is built only when Grid2 has rows. Since a selection already exists at
            // this point, this test normally passes.
            if (Grid2.Rows.Count > 0)
            {
                // k is the sheet row where the next form block starts. Each page of each selected
                // group moves it down, so all forms stack top to bottom on a single sheet.
                int k = 0;
                //创建excel对象
                XSSFWorkbook hssfworkbook = new XSSFWorkbook();
                // One sheet holds every record. CreateSheet returns ISheet, so the cast is needed
                // because the layout helpers take and return XSSFSheet.
                XSSFSheet ws = (XSSFSheet)hssfworkbook.CreateSheet("检测记录打印");
                // These are fixed widths for the 14 columns, 0 to 13, that every form layout uses.
                // NPOI measures width in 1/256 of a character, so 1024 is four characters wide.
                ws.SetColumnWidth(0, 1024);
                ws.SetColumnWidth(1, 1953);
                ws.SetColumnWidth(2, 3489);
                ws.SetColumnWidth(3, 4001);
                ws.SetColumnWidth(4, 1697);
                ws.SetColumnWidth(5, 1697);
                ws.SetColumnWidth(6, 1697);
                ws.SetColumnWidth(7, 2319);
                ws.SetColumnWidth(8, 2063);
                ws.SetColumnWidth(9, 3233);
                // Columns 10 to 13 are narrow, and the forms mostly merge them into one wider cell
                // for page counters, dates and remarks.
                ws.SetColumnWidth(10, 417);
                ws.SetColumnWidth(11, 673);
                ws.SetColumnWidth(12, 929);
                ws.SetColumnWidth(13, 1119);
                // Rows are walked by index rather than through the selection array, so forms come
                // out in Grid2's display order whatever order the rows were selected in.
                for (int dataCount = 0; dataCount < Grid2.Rows.Count; dataCount++)
                {
                    // Contains is LINQ over the selected-index array. Unselected rows are skipped
                    // entirely, and their trust items are not stamped.
                    if (Grid2.SelectedRowIndexArray.Contains(dataCount))
                    {
                        // The hidden fields inside each row's template carry that row's values.
                        // The trust ID, joint description and ISO ID are the keys used for
                        // stamping and for both stored-procedure calls.
                        System.Web.UI.WebControls.HiddenField hidCH_TrustID = Grid2.Rows[dataCount].FindControl("hidCH_TrustID") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidJOT_JointDesc = Grid2.Rows[dataCount].FindControl("hidJOT_JointDesc") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidISO_ID = Grid2.Rows[dataCount].FindControl("hidISO_ID") as System.Web.UI.WebControls.HiddenField;
                        // hidCH_NDTMethod and hidWME_ID are read but not used below. The branch
                        // choice rests on hidNDT_Code, and the weld method reaches the detail
                        // procedure by name through hidWME_Name.
                        System.Web.UI.WebControls.HiddenField hidCH_NDTMethod = Grid2.Rows[dataCount].FindControl("hidCH_NDTMethod") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidNDT_Code = Grid2.Rows[dataCount].FindControl("hidNDT_Code") as System.Web.UI.WebControls.HiddenField;
                        // The two STE IDs and the weld method name go only to the detail
                        // procedure. That narrows its rows to the same group Grid2 showed.
                        System.Web.UI.WebControls.HiddenField hidSTE_ID = Grid2.Rows[dataCount].FindControl("hidSTE_ID") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidSTE_ID2 = Grid2.Rows[dataCount].FindControl("hidSTE_ID2") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWME_ID = Grid2.Rows[dataCount].FindControl("hidWME_ID") as System.Web.UI.WebControls.HiddenField;
                        System.Web.UI.WebControls.HiddenField hidWME_Name = Grid2.Rows[dataCount].FindControl("hidWME_Name") as System.Web.UI.WebControls.HiddenField;
                        // commonType is the stored procedure that returns the detail lines. PT and
                        // MT share one procedure, and any other NDT code leaves it empty.
                        string commonType = string.Empty;
                        // The NDT code comparisons are exact and case-sensitive, so "rt" would
                        // fall through to the skip below.
                        if (hidNDT_Code.Value == "RT")
                        {
                            commonType = "HJGL_sp_rpt_TrustItemRecordRT";
                        }
                        else if (hidNDT_Code.Value == "PT")
                        {
                            commonType = "HJGL_sp_rpt_TrustRecordPTItem";
                        }
                        else if (hidNDT_Code.Value == "MT")
                        {
                            commonType = "HJGL_sp_rpt_TrustRecordPTItem";
                        }
                        else if (hidNDT_Code.Value == "UT")
                        {
                            commonType = "HJGL_sp_rpt_TrustRecordUTItem";
                        }
                        // Rows with an NDT code other than RT, PT, MT or UT are skipped before any
                        // database write. They are neither stamped nor printed.
                        if (string.IsNullOrEmpty(commonType)) continue;

                        // Finds every trust item of this trust whose joint has the same joint
                        // description and ISO. STE and weld method are not part of this match, so
                        // items of another Grid2 row that shares these three values are stamped as
                        // well.
                        var getTrustItems = from x in Funs.DB.HJGL_CH_TrustItem
                                            join y in Funs.DB.HJGL_PW_JointInfo on x.JOT_ID equals y.JOT_ID
                                            where x.CH_TrustID == hidCH_TrustID.Value && y.JOT_JointDesc == hidJOT_JointDesc.Value && y.ISO_ID == hidISO_ID.Value
                                            select x;
                        // The query is deferred. Count() runs it once, and the foreach below runs
                        // it a second time to load the items.
                        if (getTrustItems != null && getTrustItems.Count() > 0)
                        {
                            foreach (var item in getTrustItems)
                            {
                                // Each item gets the current user's name and the current time
                                // before any report data is read. The stamp therefore stays even
                                // when the procedures below return no rows.
                                item.Record_Printer = CurrUser.UserName;
                                item.Record_PrintDate = DateTime.Now;
                                // Items are saved one at a time through
                                // HJGL_CH_TrustItemService.UpdateTrustItem. On the next Grid2 load
                                // these groups show a printer name and fall under the printed
                                // filter.
                                BLL.HJGL_CH_TrustItemService.UpdateTrustItem(item);
                            }
                        }

                        // Header query: HJGL_sp_rpt_TrustRecord gets the group's trust, ISO and
                        // joint description, with IsRepair "0" and empty Flag and STE_Code. Only
                        // its first row is used, and it supplies the form header fields.
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@CH_TrustID", hidCH_TrustID.Value));
                        listStr.Add(new SqlParameter("@ISO_ID", hidISO_ID.Value));
                        listStr.Add(new SqlParameter("@IsRepair", "0"));
                        listStr.Add(new SqlParameter("@Desc", hidJOT_JointDesc.Value));
                        listStr.Add(new SqlParameter("@Flag", ""));
                        listStr.Add(new SqlParameter("@STE_Code", ""));
                        SqlParameter[] parameter = listStr.ToArray();
                        // dt is read only at Rows[0] in the layouts below. Every header value
                        // there is converted with ToString, so a DBNull prints as an empty cell.
                        DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_TrustRecord", parameter);
                        // Without a header row the group produces no form at all, even though its
                        // items were already stamped above.
                        if (dt.Rows.Count > 0)
                        {
                            DataTable tb = new DataTable();
                            // Detail query: the same keys, plus Flag "0", both STE IDs and the
                            // weld method name, sent to the procedure chosen by NDT code. Each
                            // returned row becomes one numbered line on the form.
                            List<SqlParameter> listStr1 = new List<SqlParameter>();
                            listStr1.Add(new SqlParameter("@CH_TrustID", hidCH_TrustID.Value));
                            listStr1.Add(new SqlParameter("@ISO_ID", hidISO_ID.Value));
                            listStr1.Add(new SqlParameter("@IsRepair", "0"));
                            listStr1.Add(new SqlParameter("@Desc", hidJOT_JointDesc.Value));
                            listStr1.Add(new SqlParameter("@Flag", "0"));
                            listStr1.Add(new SqlParameter("@STE_Code", ""));
                            listStr1.Add(new SqlParameter("@STE_ID", hidSTE_ID.Value));
                            listStr1.Add(new SqlParameter("@STE_ID2", hidSTE_ID2.Value));
                            listStr1.Add(new SqlParameter("@WME_Name", hidWME_Name.Value));
                            SqlParameter[] parameter1 = listStr1.ToArray();
                            // tb replaces the empty table made just above. Its row count decides
                            // how many pages this group's form takes.
                            tb = SQLHelper.GetDataTableRunProc(commonType, parameter1);
                            // A header with no detail lines also yields no form. k is unchanged,
                            // so the next group starts at the same row.
                            if (tb.Rows.Count > 0)
                            {
                                // ww is the gap added after a page's last detail row to reach the
                                // next block's first row. Each branch sets it for each page: 4 or
                                // 5 on a first page and 2 on later pages.
                                int ww = 0;
                                // Four cell styles are made for each printed group. style3 is
                                // bordered and centred for grid cells, style5 is borderless and
                                // left-aligned for the form-code line, and style2 and style4 are
                                // borderless and centred for the unit line and the record title.
                                ICellStyle style3 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10, true, false, "宋体");
                                ICellStyle style5 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, true, "宋体");
                                ICellStyle style2 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 16, true, true, "方正姚体");
                                ICellStyle style4 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 22, true, true, "宋体");
                                #region RT
                                // RT form: the first page carries the full header, 10 detail lines
                                // and a signature and legend footer. Each later page carries a
                                // short header and 26 lines.
                                if (hidNDT_Code.Value == "RT")
                                {
                                    // Page one holds up to 10 lines and each later page 26. For
                                    // example, 9 rows give 1 page. 10 rows give 0/26 rounded up to
                                    // 0, plus 1, so 1 page. 11 rows give 1/26 rounded up to 1,
                                    // plus 1, so 2 pages. 40 rows give 30/26 rounded up to 2, plus
                                    // 1, so 3 pages.
                                    double pages = tb.Rows.Count < 10 ? 1 : Math.Ceiling((float)(tb.Rows.Count - 10) / 26f) + 1;
                                    // pages is a double from Math.Ceiling, so the int counter is
                                    // compared as a double. The same value is printed as the total
                                    // in every page header.
                                    for (int pagesNum = 1; pagesNum <= pages; pagesNum++)
                                    {
                                        // start and end pick detail rows [start, end) from tb. row
                                        // and rowe are the first and last sheet rows of this
                                        // page's detail grid.
                                        int start = 0;
                                        int end = 0;
                                        int row = 0;
                                        int rowe = 0;
                                        if (pagesNum == 1)
                                        {
                                            // With ww at 4, rowe+1 and rowe+2 hold the footer,
                                            // rowe+3 stays blank, and the next block starts at
                                            // rowe+4.
                                            ww = 4;
                                            #region 标题
                                            // Creates the 17 header rows k to k+16. The first gets
                                            // a borderless style, the column-title row k+16 is
                                            // 30pt tall and the rest are 25pt.
                                            ws = ExcelCreateRowTitle(ws, hssfworkbook, k, k + 16, style3, 0, 13, false);
                                            // Page one shows tb rows 0 to 9 on sheet rows k+17 to
                                            // k+26, ten rows in all.
                                            start = 0;
                                            end = 10;
                                            row = k + 17;
                                            rowe = k + 26;

                                            // Row k carries the form code, merged across all 14
                                            // columns.
                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-107.2-2019");
                                            // The style is set on all 14 cells of the merged row,
                                            // not just the first. Excel draws a merged area's
                                            // borders from every covered cell, so this keeps the
                                            // row looking uniform.
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            // Row k+1 carries the inspecting unit's name as fixed
                                            // text, merged and styled like row k but with style2.
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            // Row k+2 carries the radiographic test record title
                                            // in the title style, spanning the full width.
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            // Row k+3 pairs labels with merged value cells:
                                            // TestEngineeringCode as the project number,
                                            // GuideBookCode, RecordCode, and the page counter in
                                            // columns 10 to 13.
                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("指导书编号");
                                            CellRangeAddress region6 = new CellRangeAddress(k + 3, k + 3, 5, 6);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue(dt.Rows[0]["GuideBookCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(7).SetCellValue("记录编号");
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 8, 9);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(8).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region8 = new CellRangeAddress(k + 3, k + 3, 10, 13);
                                            ws.AddMergedRegion(region8);
                                            // The page counter reads total pages first, then the
                                            // current page, for example 共3页 第1页 on page one of
                                            // three. pages is a whole-valued double, so it formats
                                            // without decimals.
                                            ws.GetRow(k + 3).GetCell(10).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));




                                            // Row k+4 holds the client unit from ConUnitName, a
                                            // fixed contractor name, and the trust date taken as
                                            // the text of CH_TrustDate.
                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("委托单位");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 4);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ConUnitName"].ToString());
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue("施工单位");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 6, 8);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(6).SetCellValue("示例施工企业");
                                            ws.GetRow(k + 4).GetCell(9).SetCellValue("委托日期");
                                            CellRangeAddress region12 = new CellRangeAddress(k + 4, k + 4, 10, 13);
                                            ws.AddMergedRegion(region12);
                                            ws.GetRow(k + 4).GetCell(10).SetCellValue(dt.Rows[0]["CH_TrustDate"].ToString());


                                            // Row k+5 holds a fixed project name, ProjectCode as
                                            // the construction number, TrustManName, and BatchCode
                                            // in the last merged pair.
                                            CellRangeAddress region13 = new CellRangeAddress(k + 5, k + 5, 0, 1);
                                            ws.AddMergedRegion(region13);
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("工程名称");
                                            CellRangeAddress region14 = new CellRangeAddress(k + 5, k + 5, 2, 4);
                                            ws.AddMergedRegion(region14);
                                            ws.GetRow(k + 5).GetCell(2).SetCellValue("示例施工企业无损检测");
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue("施工号");
                                            CellRangeAddress region15 = new CellRangeAddress(k + 5, k + 5, 6, 8);
                                            ws.AddMergedRegion(region15);
                                            ws.GetRow(k + 5).GetCell(6).SetCellValue(dt.Rows[0]["ProjectCode"].ToString());
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue("委托人");
                                            CellRangeAddress region16 = new CellRangeAddress(k + 5, k + 5, 10, 11);
                                            ws.AddMergedRegion(region16);
                                            ws.GetRow(k + 5).GetCell(10).SetCellValue(dt.Rows[0]["TrustManName"].ToString());
                                            CellRangeAddress region17 = new CellRangeAddress(k + 5, k + 5, 12, 13);
                                            ws.AddMergedRegion(region17);
                                            ws.GetRow(k + 5).GetCell(12).SetCellValue(dt.Rows[0]["BatchCode"].ToString());


                                            // Rows k+6 to k+8 form the workpiece block, with its
                                            // label merged down column 0. Values come from
                                            // ISO_IsoNo, ProjectName, STE_Code, JST_Name,
                                            // NDTR_Name and WME_Name, and the rest are checkbox
                                            // text for marking by hand.
                                            CellRangeAddress region18 = new CellRangeAddress(k + 6, k + 8, 0, 0);
                                            ws.AddMergedRegion(region18);
                                            ws.GetRow(k + 6).GetCell(0).SetCellValue("工件信息");
                                            ws.GetRow(k + 6).GetCell(1).SetCellValue("工件编号");
                                            CellRangeAddress region19 = new CellRangeAddress(k + 6, k + 6, 2, 3);
                                            ws.AddMergedRegion(region19);
                                            ws.GetRow(k + 6).GetCell(2).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 6).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region20 = new CellRangeAddress(k + 6, k + 6, 5, 8);
                                            ws.AddMergedRegion(region20);
                                            ws.GetRow(k + 6).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());
                                            ws.GetRow(k + 6).GetCell(9).SetCellValue("工件类型");
                                            CellRangeAddress region21 = new CellRangeAddress(k + 6, k + 6, 10, 13);
                                            ws.AddMergedRegion(region21);
                                            ws.GetRow(k + 6).GetCell(10).SetCellValue("□容器□管道□试件");
                                            ws.GetRow(k + 7).GetCell(1).SetCellValue("工件材质");
                                            CellRangeAddress region22 = new CellRangeAddress(k + 7, k + 7, 2, 3);
                                            ws.AddMergedRegion(region22);
                                            ws.GetRow(k + 7).GetCell(2).SetCellValue(dt.Rows[0]["STE_Code"].ToString());
                                            ws.GetRow(k + 7).GetCell(4).SetCellValue("坡口型式");
                                            ws.GetRow(k + 7).GetCell(5).SetCellValue(dt.Rows[0]["JST_Name"].ToString());
                                            ws.GetRow(k + 7).GetCell(6).SetCellValue("检测比例");
                                            ws.GetRow(k + 7).GetCell(7).SetCellValue(dt.Rows[0]["NDTR_Name"].ToString());
                                            ws.GetRow(k + 7).GetCell(8).SetCellValue("焊接方法");
                                            CellRangeAddress region23 = new CellRangeAddress(k + 7, k + 7, 9, 13);
                                            ws.AddMergedRegion(region23);
                                            ws.GetRow(k + 7).GetCell(9).SetCellValue(dt.Rows[0]["WME_Name"].ToString());
                                            ws.GetRow(k + 8).GetCell(1).SetCellValue("热处理状况");
                                            ws.GetRow(k + 8).GetCell(2).SetCellValue("□消应力 □");
                                            ws.GetRow(k + 8).GetCell(3).SetCellValue("检测时机");
                                            ws.GetRow(k + 8).GetCell(4).SetCellValue("焊后");
                                            ws.GetRow(k + 8).GetCell(5).SetCellValue("表面状况");
                                            ws.GetRow(k + 8).GetCell(6).SetCellValue("机械打磨");
                                            ws.GetRow(k + 8).GetCell(7).SetCellValue("检测地点");
                                            CellRangeAddress region24 = new CellRangeAddress(k + 8, k + 8, 8, 13);
                                            ws.AddMergedRegion(region24);
                                            ws.GetRow(k + 8).GetCell(8).SetCellValue("□厂房  □现场 □曝光室");


                                            // Rows k+9 and k+10 form the equipment block, with its
                                            // label merged down column 0. Every value here is
                                            // fixed checkbox text or a blank cell to fill in by
                                            // hand.
                                            CellRangeAddress region25 = new CellRangeAddress(k + 9, k + 10, 0, 0);
                                            ws.AddMergedRegion(region25);
                                            ws.GetRow(k + 9).GetCell(0).SetCellValue("器材");
                                            ws.GetRow(k + 9).GetCell(1).SetCellValue("射线种类");
                                            ws.GetRow(k + 9).GetCell(2).SetCellValue("□X □Y");
                                            ws.GetRow(k + 9).GetCell(3).SetCellValue("仪器型号和编号");
                                            CellRangeAddress region26 = new CellRangeAddress(k + 9, k + 9, 4, 6);
                                            ws.AddMergedRegion(region26);
                                            ws.GetRow(k + 9).GetCell(4).SetCellValue("");
                                            ws.GetRow(k + 9).GetCell(7).SetCellValue("焦点尺寸");
                                            CellRangeAddress region27 = new CellRangeAddress(k + 9, k + 9, 8, 13);
                                            ws.AddMergedRegion(region27);
                                            ws.GetRow(k + 9).GetCell(8).SetCellValue("□0.6□2.0□3.0□5.5");
                                            ws.GetRow(k + 10).GetCell(1).SetCellValue("胶片型号/分类");
                                            CellRangeAddress region28 = new CellRangeAddress(k + 10, k + 10, 2, 4);
                                            ws.AddMergedRegion(region28);
                                            ws.GetRow(k + 10).GetCell(2).SetCellValue("Agfa C7、C5类□/Agfa C4、C4类□");
                                            ws.GetRow(k + 10).GetCell(5).SetCellValue("增感方式");
                                            CellRangeAddress region29 = new CellRangeAddress(k + 10, k + 10, 6, 8);
                                            ws.AddMergedRegion(region29);
                                            ws.GetRow(k + 10).GetCell(6).SetCellValue("Pb(□0.03/0.1,□0.1/□0.1)");
                                            ws.GetRow(k + 10).GetCell(9).SetCellValue("像质计");
                                            CellRangeAddress region30 = new CellRangeAddress(k + 10, k + 10, 10, 13);
                                            ws.AddMergedRegion(region30);
                                            ws.GetRow(k + 10).GetCell(10).SetCellValue("□ FE JB □专用FE");

                                            // Rows k+11 to k+14 hold the technique parameters,
                                            // with the label merged over four rows. Only
                                            // AcceptGrade2 comes from the header data, and
                                            // everything else is fixed text.
                                            CellRangeAddress region31 = new CellRangeAddress(k + 11, k + 14, 0, 0);
                                            ws.AddMergedRegion(region31);
                                            ws.GetRow(k + 11).GetCell(0).SetCellValue("检测技术参数");
                                            ws.GetRow(k + 11).GetCell(1).SetCellValue("标准、合格等级");
                                            CellRangeAddress region32 = new CellRangeAddress(k + 11, k + 11, 2, 3);
                                            ws.AddMergedRegion(region32);
                                            ws.GetRow(k + 11).GetCell(2).SetCellValue(dt.Rows[0]["AcceptGrade2"].ToString());
                                            ws.GetRow(k + 11).GetCell(4).SetCellValue("检测技术等级");
                                            ws.GetRow(k + 11).GetCell(5).SetCellValue("AB");
                                            ws.GetRow(k + 11).GetCell(6).SetCellValue("透照技术");
                                            CellRangeAddress region33 = new CellRangeAddress(k + 11, k + 11, 7, 8);
                                            ws.AddMergedRegion(region33);
                                            ws.GetRow(k + 11).GetCell(7).SetCellValue("□单片，□双片");
                                            ws.GetRow(k + 11).GetCell(9).SetCellValue("透照方式");
                                            CellRangeAddress region34 = new CellRangeAddress(k + 11, k + 11, 10, 13);
                                            ws.AddMergedRegion(region34);
                                            ws.GetRow(k + 11).GetCell(10).SetCellValue("□SD □SS □FZ ");
                                            ws.GetRow(k + 12).GetCell(1).SetCellValue("曝光参数");
                                            ws.GetRow(k + 12).GetCell(2).SetCellValue("KV");
                                            ws.GetRow(k + 12).GetCell(3).SetCellValue("");
                                            ws.GetRow(k + 12).GetCell(4).SetCellValue("mA×mi");
                                            ws.GetRow(k + 12).GetCell(5).SetCellValue("");
                                            ws.GetRow(k + 12).GetCell(6).SetCellValue("Ci×min");
                                            ws.GetRow(k + 12).GetCell(7).SetCellValue("焦距  F");
                                            ws.GetRow(k + 12).GetCell(8).SetCellValue("mm");
                                            ws.GetRow(k + 12).GetCell(9).SetCellValue("有效长度");
                                            CellRangeAddress region35 = new CellRangeAddress(k + 12, k + 12, 10, 13);
                                            ws.AddMergedRegion(region35);
                                            ws.GetRow(k + 12).GetCell(10).SetCellValue("");
                                            ws.GetRow(k + 13).GetCell(1).SetCellValue("显定影配方");
                                            ws.GetRow(k + 13).GetCell(2).SetCellValue("手工配方");
                                            ws.GetRow(k + 13).GetCell(3).SetCellValue("暗室处理方式");
                                            CellRangeAddress region36 = new CellRangeAddress(k + 13, k + 13, 4, 5);
                                            ws.AddMergedRegion(region36);
                                            ws.GetRow(k + 13).GetCell(4).SetCellValue("□自动□手工");
                                            ws.GetRow(k + 13).GetCell(6).SetCellValue("显定影参数");
                                            CellRangeAddress region37 = new CellRangeAddress(k + 13, k + 13, 7, 8);
                                            ws.AddMergedRegion(region37);
                                            ws.GetRow(k + 13).GetCell(7).SetCellValue("℃,显  min,定  min");
                                            ws.GetRow(k + 13).GetCell(9).SetCellValue("检测区域");
                                            CellRangeAddress region38 = new CellRangeAddress(k + 13, k + 13, 10, 13);
                                            ws.AddMergedRegion(region38);
                                            ws.GetRow(k + 13).GetCell(10).SetCellValue("℃,显  min,定  min");
                                            ws.GetRow(k + 14).GetCell(1).SetCellValue("底片黑度");
                                            CellRangeAddress region39 = new CellRangeAddress(k + 14, k + 14, 2, 3);
                                            ws.AddMergedRegion(region39);
                                            ws.GetRow(k + 14).GetCell(2).SetCellValue("□1.5~4.5/□2.0~4.5");
                                            ws.GetRow(k + 14).GetCell(4).SetCellValue("观片技术");
                                            CellRangeAddress region40 = new CellRangeAddress(k + 14, k + 14, 5, 6);
                                            ws.AddMergedRegion(region40);
                                            ws.GetRow(k + 14).GetCell(5).SetCellValue("□单片，□双片");
                                            ws.GetRow(k + 14).GetCell(7).SetCellValue("无用射线防护");
                                            CellRangeAddress region41 = new CellRangeAddress(k + 14, k + 14, 8, 13);
                                            ws.AddMergedRegion(region41);
                                            ws.GetRow(k + 14).GetCell(8).SetCellValue("□背散射防护，□滤光板防护，□侧散射防护");

                                            // Row k+15 is a remarks row, left blank and merged
                                            // over columns 2 to 13.
                                            ws.GetRow(k + 15).GetCell(0).SetCellValue("");
                                            ws.GetRow(k + 15).GetCell(1).SetCellValue("其它说明");
                                            CellRangeAddress region42 = new CellRangeAddress(k + 15, k + 15, 2, 13);
                                            ws.AddMergedRegion(region42);
                                            ws.GetRow(k + 15).GetCell(2).SetCellValue("");


                                            // Row k+16 holds the detail column titles. Its merges
                                            // 10-11 and 12-13 match the merges ExcelCreateRow puts
                                            // on each RT detail row, so each title sits over its
                                            // data.
                                            ws.GetRow(k + 16).GetCell(0).SetCellValue("序号");
                                            ws.GetRow(k + 16).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(k + 16).GetCell(2).SetCellValue("检件规格");
                                            ws.GetRow(k + 16).GetCell(3).SetCellValue("焊工号");
                                            ws.GetRow(k + 16).GetCell(4).SetCellValue("底片编号");
                                            ws.GetRow(k + 16).GetCell(5).SetCellValue("返修次数");
                                            ws.GetRow(k + 16).GetCell(6).SetCellValue("灵敏度值");
                                            ws.GetRow(k + 16).GetCell(7).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 16).GetCell(8).SetCellValue("缺陷定量");
                                            ws.GetRow(k + 16).GetCell(9).SetCellValue("超标缺陷部位");
                                            CellRangeAddress region43 = new CellRangeAddress(k + 16, k + 16, 10, 11);
                                            ws.AddMergedRegion(region43);
                                            ws.GetRow(k + 16).GetCell(10).SetCellValue("评定结果");
                                            CellRangeAddress region44 = new CellRangeAddress(k + 16, k + 16, 12, 13);
                                            ws.AddMergedRegion(region44);
                                            ws.GetRow(k + 16).GetCell(12).SetCellValue("备注");
                                            #endregion
                                        }
                                        else
                                        {
                                            // On later RT pages, ww at 2 leaves one empty row
                                            // between this page's last detail row and the next
                                            // block, because no footer is printed.
                                            ww = 2;
                                            // Creates six header rows, k to k+5. With the
                                            // continuation flag, the 30pt row is k+5, the
                                            // column-title row. The helper changes the same sheet
                                            // object, so its result is not reassigned here.
                                            ExcelCreateRowTitle(ws, hssfworkbook, k, k + 5, style3, 0, 13, true);
                                            // Page p shows tb rows from 10+(p-2)*26 up to, but not
                                            // including, 36+(p-2)*26, on sheet rows k+6 to k+31.
                                            // For example, page 3 covers tb rows 36 to 61.
                                            int count = (pagesNum - 2) * 26;
                                            start = 10 + count;
                                            end = 36 + count;
                                            row = k + 6;
                                            rowe = k + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            // Later RT pages print a different form code from page
                                            // one.
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-107.3-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("射 线 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            // Row k+3 on later RT pages has labels with blank
                                            // merged value cells and the same page counter. No
                                            // header data from dt is filled in here.
                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 4);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue("");
                                            CellRangeAddress region6 = new CellRangeAddress(k + 3, k + 3, 5, 6);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue("记录编号");
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 7, 9);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(7).SetCellValue("");
                                            CellRangeAddress region8 = new CellRangeAddress(k + 3, k + 3, 10, 13);
                                            ws.AddMergedRegion(region8);
                                            ws.GetRow(k + 3).GetCell(10).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));




                                            // Row k+4 has the workpiece number and name labels
                                            // with blank merged value cells.
                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("工件编号");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 4);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue("");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 6);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue("工件名称");
                                            CellRangeAddress region12 = new CellRangeAddress(k + 4, k + 4, 7, 13);
                                            ws.AddMergedRegion(region12);
                                            ws.GetRow(k + 4).GetCell(7).SetCellValue("");


                                            // Row k+5 repeats the detail column titles with the
                                            // same merges as on page one.
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("序号");
                                            ws.GetRow(k + 5).GetCell(1).SetCellValue("焊缝编号");
                                            ws.GetRow(k + 5).GetCell(2).SetCellValue("检件规格");
                                            ws.GetRow(k + 5).GetCell(3).SetCellValue("焊工号");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("底片编号");
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue("返修次数");
                                            ws.GetRow(k + 5).GetCell(6).SetCellValue("灵敏度值");
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue("缺陷定量");
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue("超标缺陷部位");
                                            CellRangeAddress region43 = new CellRangeAddress(k + 5, k + 5, 10, 11);
                                            ws.AddMergedRegion(region43);
                                            ws.GetRow(k + 5).GetCell(10).SetCellValue("评定结果");
                                            CellRangeAddress region44 = new CellRangeAddress(k + 5, k + 5, 12, 13);
                                            ws.AddMergedRegion(region44);
                                            ws.GetRow(k + 5).GetCell(12).SetCellValue("备注");
                                        }
                                        // Creates the bordered detail rows row to rowe at 21pt
                                        // with the RT merges. It always makes the full 10 or 26
                                        // rows, even when fewer data rows remain, so every page
                                        // has a fixed-size grid. These rows are created fresh, so
                                        // this must run before any value is written to them.
                                        ws = ExcelCreateRow(ws, hssfworkbook, row, rowe, style3, 0, 13, hidNDT_Code.Value);
                                        // Takes this page's slice of tb. A start past the end
                                        // yields an empty table. A last-page slice is cut at the
                                        // row count, so start 36 and end 62 with 40 rows gives
                                        // rows 36 to 39.
                                        DataTable tbn = GetPageToTable(tb, start, end);
                                        for (int tbCount = 0; tbCount < tbn.Rows.Count; tbCount++)
                                        {
                                            // Slice row i goes to sheet row row+i. A slice never
                                            // has more than end-start rows, so it always fits
                                            // inside the grid created above.
                                            int tbcountRow = row + tbCount;
                                            ws.GetRow(tbcountRow).GetCell(0).SetCellValue(tbn.Rows[tbCount]["Number"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(1).SetCellValue(tbn.Rows[tbCount]["JOT_JointNo"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(2).SetCellValue(tbn.Rows[tbCount]["JOT_JointDesc"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(3).SetCellValue(tbn.Rows[tbCount]["WED_Code"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(4).SetCellValue(tbn.Rows[tbCount]["FilmNum"].ToString());
                                            // RepairMark is read only if the procedure returned
                                            // that column. Otherwise the repair-count cell is left
                                            // blank.
                                            ws.GetRow(tbcountRow).GetCell(5).SetCellValue(tbn.Columns.Contains("RepairMark") ? tbn.Rows[tbCount]["RepairMark"].ToString() : "");
                                            // Columns 6 to 10 are written empty for hand entry of
                                            // sensitivity, defect type, defect size, defect
                                            // location and result.
                                            ws.GetRow(tbcountRow).GetCell(6).SetCellValue("");
                                            ws.GetRow(tbcountRow).GetCell(7).SetCellValue("");
                                            ws.GetRow(tbcountRow).GetCell(8).SetCellValue("");
                                            ws.GetRow(tbcountRow).GetCell(9).SetCellValue("");
                                            ws.GetRow(tbcountRow).GetCell(10).SetCellValue("");
                                            // CheckAddress goes in the remarks cell, which is
                                            // merged over 12 and 13. Cell 11 is covered by the
                                            // 10-11 merge and is not written.
                                            ws.GetRow(tbcountRow).GetCell(12).SetCellValue(tbn.Rows[tbCount]["CheckAddress"].ToString());
                                        }

                                        // Only page one gets the footer. Later pages end at rowe.
                                        if (pagesNum == 1)
                                        {
                                            #region 复核
                                            // Footer row rowe+1 is created here rather than by
                                            // ExcelCreateRow, with its own 14 bordered cells in a
                                            // smaller style.
                                            ws.CreateRow(rowe + 1);
                                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 6, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 1).CreateCell(i);
                                                ws.GetRow(rowe + 1).GetCell(i).CellStyle = style1;
                                            }
                                            //复核
                                            CellRangeAddress region1 = new CellRangeAddress(rowe + 1, rowe + 1, 10, 12);
                                            // Columns 10 to 12 merge to hold the film-count label.
                                            // The other labels sit in the even columns 0 to 8,
                                            // leaving the odd cells between them blank for hand
                                            // entry.
                                            ws.AddMergedRegion(region1);

                                            ws.GetRow(rowe + 1).HeightInPoints = 22.5F;

                                            ws.GetRow(rowe + 1).GetCell(0).SetCellValue("复核:");
                                            ws.GetRow(rowe + 1).GetCell(2).SetCellValue("评片：");
                                            ws.GetRow(rowe + 1).GetCell(4).SetCellValue("冲洗：");
                                            ws.GetRow(rowe + 1).GetCell(6).SetCellValue("摄片：");
                                            ws.GetRow(rowe + 1).GetCell(8).SetCellValue("日期：");
                                            ws.GetRow(rowe + 1).GetCell(10).SetCellValue("摄片张数:");

                                            ws.CreateRow(rowe + 2);

                                            ICellStyle style6 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 7, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 2).CreateCell(i);
                                                ws.GetRow(rowe + 2).GetCell(i).CellStyle = style6;
                                            }
                                            // Row rowe+2 is one merged 39pt cell carrying the
                                            // legend for the transillumination, defect-type and
                                            // defect-size codes used on the form.
                                            CellRangeAddress region2 = new CellRangeAddress(rowe + 2, rowe + 2, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(rowe + 2).HeightInPoints = 39F;
                                            ws.GetRow(rowe + 2).GetCell(0).SetCellValue("说明：1.透照方式：Z-纵缝透照、FW-环缝外透、FN-环缝内透、FZ-环缝中心透照、SD-双壁单影、SS-双壁双影；2.缺陷性质：A-裂纹、B-未熔合、C-未焊透、D-条形缺陷、E-圆形缺陷、F-深孔、G-内凹、H-咬边。3.缺陷定量：条状缺陷1条长度5mm记为L=5，条状缺陷3条最大长度8mm记为L=8×3，圆形缺陷6点记为d=6，大于1/2壁厚的圆形缺陷和深孔记为ΦX");
                                            #endregion
                                        }
                                        // Moves the cursor past this page: k becomes rowe+4 after
                                        // page one and rowe+2 after later pages. For example, a
                                        // first block at k 0 ends at rowe 26, so page two starts
                                        // at row 30.
                                        k = rowe + ww;
                                    }

                                }
                                #endregion
                                #region PT
                                else if (hidNDT_Code.Value == "PT")
                                {
                                    // PT allows 9 lines on page one and 26 on each later page. For
                                    // example, 9 rows give 0/26 rounded up to 0, plus 1, so 1
                                    // page. 10 rows give 2 pages. 35 rows give 26/26 = 1, plus 1,
                                    // so 2 pages.
                                    double pages = tb.Rows.Count < 9 ? 1 : Math.Ceiling((float)(tb.Rows.Count - 9) / 26f) + 1;
                                    for (int pagesNum = 1; pagesNum <= pages; pagesNum++)
                                    {
                                        int start = 0;
                                        int end = 0;
                                        int row = 0;
                                        int rowe = 0;
                                        if (pagesNum == 1)
                                        {
                                            // With ww at 5, the footer uses rowe+1 to rowe+3,
                                            // rowe+4 stays blank, and the next block starts at
                                            // rowe+5.
                                            ww = 5;
                                            #region 标题
                                            // Creates 18 header rows, k to k+17. Without the
                                            // continuation flag, the helper makes the row at
                                            // offset 16, k+16, the 30pt one, while k+17 holds the
                                            // column titles.
                                            ws = ExcelCreateRowTitle(ws, hssfworkbook, k, k + 17, style3, 0, 13, false);
                                            // Page one lists tb rows 0 to 8 on sheet rows k+18 to
                                            // k+26.
                                            start = 0;
                                            end = 9;
                                            row = k + 18;
                                            rowe = k + 26;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            // The PT form code. The same code is printed on later
                                            // PT pages.
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            // Row k+3 holds the project number, the instruction
                                            // code, RecordCode in the single cell 8, and the page
                                            // counter merged over 9 to 13. This column split
                                            // differs from RT.
                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("指导书编号");
                                            CellRangeAddress region6 = new CellRangeAddress(k + 3, k + 3, 5, 6);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue(dt.Rows[0]["GuideBookCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(k + 3).GetCell(8).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));




                                            // Row k+4 holds the client unit, a fixed contractor
                                            // name and the trust date, using 2-3, 5-6 and 8-13
                                            // merges.
                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("委托单位");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ConUnitName"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("施工单位");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 6);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue("示例施工企业");
                                            ws.GetRow(k + 4).GetCell(7).SetCellValue("委托日期");
                                            CellRangeAddress region12 = new CellRangeAddress(k + 4, k + 4, 8, 13);
                                            ws.AddMergedRegion(region12);
                                            ws.GetRow(k + 4).GetCell(8).SetCellValue(dt.Rows[0]["CH_TrustDate"].ToString());


                                            // Row k+5 holds a fixed project name, ProjectCode,
                                            // TrustManName in cell 8, and BatchCode merged over 9
                                            // to 13.
                                            CellRangeAddress region13 = new CellRangeAddress(k + 5, k + 5, 0, 1);
                                            ws.AddMergedRegion(region13);
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("工程名称");
                                            CellRangeAddress region14 = new CellRangeAddress(k + 5, k + 5, 2, 3);
                                            ws.AddMergedRegion(region14);
                                            ws.GetRow(k + 5).GetCell(2).SetCellValue("示例施工企业无损检测");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("施工号");
                                            CellRangeAddress region15 = new CellRangeAddress(k + 5, k + 5, 5, 6);
                                            ws.AddMergedRegion(region15);
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue(dt.Rows[0]["ProjectCode"].ToString());
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("委托人");
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue(dt.Rows[0]["TrustManName"].ToString());
                                            CellRangeAddress region17 = new CellRangeAddress(k + 5, k + 5, 9, 13);
                                            ws.AddMergedRegion(region17);
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue(dt.Rows[0]["BatchCode"].ToString());



                                            // Rows k+6 to k+9 form the workpiece block. Labels
                                            // span columns 1-2 and values start in column 3, with
                                            // ISO_IsoNo, ProjectName, STE_Code and NDTR_Name taken
                                            // from the header row.
                                            CellRangeAddress region18 = new CellRangeAddress(k + 6, k + 9, 0, 0);
                                            ws.AddMergedRegion(region18);
                                            ws.GetRow(k + 6).GetCell(0).SetCellValue("工件信息");
                                            CellRangeAddress region19 = new CellRangeAddress(k + 6, k + 6, 1, 2);
                                            ws.AddMergedRegion(region19);
                                            ws.GetRow(k + 6).GetCell(1).SetCellValue("工件编号");
                                            ws.GetRow(k + 6).GetCell(3).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 6).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region20 = new CellRangeAddress(k + 6, k + 6, 5, 13);
                                            ws.AddMergedRegion(region20);
                                            ws.GetRow(k + 6).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());

                                            CellRangeAddress region21 = new CellRangeAddress(k + 7, k + 7, 1, 2);
                                            ws.AddMergedRegion(region21);
                                            ws.GetRow(k + 7).GetCell(1).SetCellValue("工件类型");
                                            ws.GetRow(k + 7).GetCell(3).SetCellValue("□管道□容器");
                                            ws.GetRow(k + 7).GetCell(4).SetCellValue("工件材质");
                                            CellRangeAddress region22 = new CellRangeAddress(k + 7, k + 7, 5, 6);
                                            ws.AddMergedRegion(region22);
                                            ws.GetRow(k + 7).GetCell(5).SetCellValue(dt.Rows[0]["STE_Code"].ToString());
                                            ws.GetRow(k + 7).GetCell(7).SetCellValue("热处理状况");
                                            CellRangeAddress region23 = new CellRangeAddress(k + 7, k + 7, 8, 13);
                                            ws.AddMergedRegion(region23);
                                            ws.GetRow(k + 7).GetCell(8).SetCellValue("□消应力□");

                                            CellRangeAddress region24 = new CellRangeAddress(k + 8, k + 8, 1, 2);
                                            ws.AddMergedRegion(region24);
                                            ws.GetRow(k + 8).GetCell(1).SetCellValue("检测时机");
                                            ws.GetRow(k + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");
                                            ws.GetRow(k + 8).GetCell(4).SetCellValue("表面状况");
                                            CellRangeAddress region25 = new CellRangeAddress(k + 8, k + 8, 5, 6);
                                            ws.AddMergedRegion(region25);
                                            ws.GetRow(k + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");
                                            ws.GetRow(k + 8).GetCell(7).SetCellValue("检测比例");
                                            CellRangeAddress region26 = new CellRangeAddress(k + 8, k + 8, 8, 13);
                                            ws.AddMergedRegion(region26);
                                            ws.GetRow(k + 8).GetCell(8).SetCellValue(dt.Rows[0]["NDTR_Name"].ToString());

                                            CellRangeAddress region27 = new CellRangeAddress(k + 9, k + 9, 1, 2);
                                            ws.AddMergedRegion(region27);
                                            ws.GetRow(k + 9).GetCell(1).SetCellValue("检测地点");
                                            ws.GetRow(k + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(k + 9).GetCell(4).SetCellValue("检测区域");
                                            CellRangeAddress region28 = new CellRangeAddress(k + 9, k + 9, 5, 13);
                                            ws.AddMergedRegion(region28);
                                            ws.GetRow(k + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");


                                            // Rows k+10 and k+11 form the penetrant equipment
                                            // block, with fixed text and blank cells for the batch
                                            // numbers.
                                            CellRangeAddress region31 = new CellRangeAddress(k + 10, k + 11, 0, 0);
                                            ws.AddMergedRegion(region31);
                                            ws.GetRow(k + 10).GetCell(0).SetCellValue("器材");
                                            CellRangeAddress region29 = new CellRangeAddress(k + 10, k + 10, 1, 2);
                                            ws.AddMergedRegion(region29);
                                            ws.GetRow(k + 10).GetCell(1).SetCellValue("渗透剂牌号");
                                            // The 5-6 merge object is built on this line but added
                                            // only after cell 4's label is set. Merges and cell
                                            // values are independent, so the order has no effect.
                                            ws.GetRow(k + 10).GetCell(3).SetCellValue("□DPT-5A, □"); CellRangeAddress region30 = new CellRangeAddress(k + 10, k + 10, 5, 6);
                                            ws.GetRow(k + 10).GetCell(4).SetCellValue("渗透剂批号");
                                            ws.AddMergedRegion(region30);
                                            ws.GetRow(k + 10).GetCell(5).SetCellValue("");
                                            ws.GetRow(k + 10).GetCell(7).SetCellValue("显像剂批号");
                                            CellRangeAddress region32 = new CellRangeAddress(k + 10, k + 10, 8, 13);
                                            ws.AddMergedRegion(region32);
                                            ws.GetRow(k + 10).GetCell(8).SetCellValue("");

                                            CellRangeAddress region33 = new CellRangeAddress(k + 11, k + 11, 1, 2);
                                            ws.AddMergedRegion(region33);
                                            ws.GetRow(k + 11).GetCell(1).SetCellValue("灵敏度试块");
                                            ws.GetRow(k + 11).GetCell(3).SetCellValue("B型试块");
                                            ws.GetRow(k + 11).GetCell(4).SetCellValue("照度计型号/编号");
                                            CellRangeAddress region34 = new CellRangeAddress(k + 11, k + 11, 5, 6);
                                            ws.AddMergedRegion(region34);
                                            ws.GetRow(k + 11).GetCell(5).SetCellValue("DSE-200E/L");
                                            ws.GetRow(k + 11).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            CellRangeAddress region35 = new CellRangeAddress(k + 11, k + 11, 8, 13);
                                            ws.AddMergedRegion(region35);
                                            ws.GetRow(k + 11).GetCell(8).SetCellValue("");
                                            // Rows k+12 to k+16 form the technique block, with the
                                            // label merged down five rows. CH_NDTCriteria and
                                            // AcceptGrade come from the header data.
                                            CellRangeAddress region18_1 = new CellRangeAddress(k + 12, k + 16, 0, 0);
                                            ws.AddMergedRegion(region18_1);
                                            ws.GetRow(k + 12).GetCell(0).SetCellValue("检测技术");
                                            CellRangeAddress region36 = new CellRangeAddress(k + 12, k + 12, 1, 2);
                                            ws.AddMergedRegion(region36);
                                            ws.GetRow(k + 12).GetCell(1).SetCellValue("检测标准");
                                            ws.GetRow(k + 12).GetCell(3).SetCellValue(dt.Rows[0]["CH_NDTCriteria"].ToString());
                                            ws.GetRow(k + 12).GetCell(4).SetCellValue("合格等级");
                                            CellRangeAddress region37 = new CellRangeAddress(k + 12, k + 12, 5, 6);
                                            ws.AddMergedRegion(region37);
                                            ws.GetRow(k + 12).GetCell(5).SetCellValue(dt.Rows[0]["AcceptGrade"].ToString());
                                            ws.GetRow(k + 12).GetCell(7).SetCellValue("灵敏度等级");
                                            CellRangeAddress region38 = new CellRangeAddress(k + 12, k + 12, 8, 13);
                                            ws.AddMergedRegion(region38);
                                            ws.GetRow(k + 12).GetCell(8).SetCellValue("□A□B□C");


                                            CellRangeAddress region39 = new CellRangeAddress(k + 13, k + 13, 1, 2);
                                            ws.AddMergedRegion(region39);
                                            ws.GetRow(k + 13).GetCell(1).SetCellValue("检测方法");
                                            ws.GetRow(k + 13).GetCell(3).SetCellValue("□Ⅱc-d，□");
                                            ws.GetRow(k + 13).GetCell(4).SetCellValue("检测温度");
                                            CellRangeAddress region40 = new CellRangeAddress(k + 13, k + 13, 5, 6);
                                            ws.AddMergedRegion(region40);
                                            ws.GetRow(k + 13).GetCell(5).SetCellValue("     ℃");
                                            ws.GetRow(k + 13).GetCell(7).SetCellValue("预处理方法");
                                            CellRangeAddress region41 = new CellRangeAddress(k + 13, k + 13, 8, 13);
                                            ws.AddMergedRegion(region41);
                                            ws.GetRow(k + 13).GetCell(8).SetCellValue("□溶剂清洗□");

                                            CellRangeAddress region42 = new CellRangeAddress(k + 14, k + 14, 1, 2);
                                            ws.AddMergedRegion(region42);
                                            ws.GetRow(k + 14).GetCell(1).SetCellValue("渗透剂施加方法");
                                            ws.GetRow(k + 14).GetCell(3).SetCellValue("□喷□涂□刷");
                                            ws.GetRow(k + 14).GetCell(4).SetCellValue("渗透时间");
                                            CellRangeAddress region43 = new CellRangeAddress(k + 14, k + 14, 5, 6);
                                            ws.AddMergedRegion(region43);
                                            ws.GetRow(k + 14).GetCell(5).SetCellValue("       min");
                                            ws.GetRow(k + 14).GetCell(7).SetCellValue("去除方法");
                                            CellRangeAddress region44 = new CellRangeAddress(k + 14, k + 14, 8, 13);
                                            ws.AddMergedRegion(region44);
                                            ws.GetRow(k + 14).GetCell(8).SetCellValue("沾有清洗剂的布擦除");

                                            CellRangeAddress region45 = new CellRangeAddress(k + 15, k + 15, 1, 2);
                                            ws.AddMergedRegion(region45);
                                            ws.GetRow(k + 15).GetCell(1).SetCellValue("干燥方法及时间");
                                            ws.GetRow(k + 15).GetCell(3).SetCellValue("□自然干燥 □");
                                            ws.GetRow(k + 15).GetCell(4).SetCellValue("显像时间");
                                            CellRangeAddress region46 = new CellRangeAddress(k + 15, k + 15, 5, 6);
                                            ws.AddMergedRegion(region46);
                                            ws.GetRow(k + 15).GetCell(5).SetCellValue("       min");
                                            ws.GetRow(k + 15).GetCell(7).SetCellValue("观察条件");
                                            CellRangeAddress region47 = new CellRangeAddress(k + 15, k + 15, 8, 13);
                                            ws.AddMergedRegion(region47);
                                            ws.GetRow(k + 15).GetCell(8).SetCellValue("表面光照度    lx");

                                            CellRangeAddress region48 = new CellRangeAddress(k + 16, k + 16, 1, 2);
                                            ws.AddMergedRegion(region48);
                                            ws.GetRow(k + 16).GetCell(1).SetCellValue("观察方式");
                                            ws.GetRow(k + 16).GetCell(3).SetCellValue("目视");
                                            ws.GetRow(k + 16).GetCell(4).SetCellValue("后处理方法");
                                            CellRangeAddress region49 = new CellRangeAddress(k + 16, k + 16, 5, 13);
                                            ws.AddMergedRegion(region49);
                                            ws.GetRow(k + 16).GetCell(5).SetCellValue("□溶剂清洗 □水清洗");

                                            // Row k+17 holds the detail column titles. Its 1-2 and
                                            // 9-13 merges match the PT merges ExcelCreateRow
                                            // applies to each detail row.
                                            ws.GetRow(k + 17).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region50 = new CellRangeAddress(k + 17, k + 17, 1, 2);
                                            ws.AddMergedRegion(region50);
                                            ws.GetRow(k + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 17).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(k + 17).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 17).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 17).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(k + 17).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            ws.GetRow(k + 17).GetCell(8).SetCellValue("质量等级");
                                            CellRangeAddress region51 = new CellRangeAddress(k + 17, k + 17, 9, 13);
                                            ws.AddMergedRegion(region51);
                                            ws.GetRow(k + 17).GetCell(9).SetCellValue("备注");
                                            #endregion
                                        }
                                        else
                                        {
                                            // On later PT pages, ww at 2 leaves one blank row
                                            // after the grid, because no footer follows.
                                            ww = 2;
                                            ExcelCreateRowTitle(ws, hssfworkbook, k, k + 5, style3, 0, 13, true);
                                            // Later PT pages show tb rows from 9+(p-2)*26 up to,
                                            // but not including, 35+(p-2)*26. For example, page 2
                                            // covers rows 9 to 34.
                                            int count = (pagesNum - 2) * 26;
                                            start = 9 + count;
                                            end = 35 + count;
                                            row = k + 6;
                                            rowe = k + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            // Later PT pages repeat page one's form code and,
                                            // unlike RT, fill the project, record, ISO and name
                                            // cells from dt.
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-111-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("渗 透 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("记录编号");
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 5, 8);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region8 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region8);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));



                                            // Row k+4 shows ISO_IsoNo and ProjectName beside their
                                            // labels, with ProjectName merged over 5 to 13.
                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 13);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());


                                            // Row k+5 repeats the PT column titles with the same
                                            // merges as on page one.
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region50 = new CellRangeAddress(k + 5, k + 5, 1, 2);
                                            ws.AddMergedRegion(region50);
                                            ws.GetRow(k + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 5).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 5).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("缺陷尺寸 （mm）");
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue("质量等级");
                                            CellRangeAddress region51 = new CellRangeAddress(k + 5, k + 5, 9, 13);
                                            ws.AddMergedRegion(region51);
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        // Creates 9 or 26 bordered detail rows with the 1-2 and
                                        // 9-13 merges before any value is written.
                                        ws = ExcelCreateRow(ws, hssfworkbook, row, rowe, style3, 0, 13, hidNDT_Code.Value);
                                        DataTable tbn = GetPageToTable(tb, start, end);
                                        for (int tbCount = 0; tbCount < tbn.Rows.Count; tbCount++)
                                        {
                                            // Only the number, joint number, specification and
                                            // welder code are filled. The defect columns 5 to 8
                                            // and the remarks stay blank for hand entry.
                                            int tbcountRow = row + tbCount;
                                            ws.GetRow(tbcountRow).GetCell(0).SetCellValue(tbn.Rows[tbCount]["Number"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(1).SetCellValue(tbn.Rows[tbCount]["JOT_JointNo"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(3).SetCellValue(tbn.Rows[tbCount]["Specification"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(4).SetCellValue(tbn.Rows[tbCount]["WED_Code"].ToString());
                                        }
                                        if (pagesNum == 1)
                                        {
                                            #region 复核
                                            // The page-one footer is three rows. Row rowe+1 holds
                                            // a re-check statement with a checkbox, rowe+2 points
                                            // to the location diagram, and rowe+3 carries the
                                            // inspector, checker and date labels.
                                            ws.CreateRow(rowe + 1);
                                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 1).CreateCell(i);
                                                ws.GetRow(rowe + 1).GetCell(i).CellStyle = style1;
                                            }
                                            // Each PT footer row is given a 21pt height to match
                                            // the detail rows.
                                            ws.GetRow(rowe + 1).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region1 = new CellRangeAddress(rowe + 1, rowe + 1, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(rowe + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");

                                            ws.CreateRow(rowe + 2);

                                            ICellStyle style6 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 2).CreateCell(i);
                                                ws.GetRow(rowe + 2).GetCell(i).CellStyle = style6;
                                            }
                                            ws.GetRow(rowe + 2).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region2 = new CellRangeAddress(rowe + 2, rowe + 2, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(rowe + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");

                                            ws.CreateRow(rowe + 3);

                                            ICellStyle style7 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 3).CreateCell(i);
                                                ws.GetRow(rowe + 3).GetCell(i).CellStyle = style7;
                                            }
                                            ws.GetRow(rowe + 3).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region3 = new CellRangeAddress(rowe + 3, rowe + 3, 0, 1);
                                            // The signature row merges 0-1, 2-3, 5-6 and 8-13,
                                            // leaving cells 4 and 7 unmerged. The labels go in
                                            // cells 2, 4 and 7, and the merged areas are left for
                                            // handwriting.
                                            ws.AddMergedRegion(region3);
                                            CellRangeAddress region4 = new CellRangeAddress(rowe + 3, rowe + 3, 2, 3);
                                            ws.AddMergedRegion(region4);
                                            CellRangeAddress region5 = new CellRangeAddress(rowe + 3, rowe + 3, 5, 6);
                                            ws.AddMergedRegion(region5);
                                            CellRangeAddress region6 = new CellRangeAddress(rowe + 3, rowe + 3, 8, 13);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(rowe + 3).GetCell(2).SetCellValue("检测：");
                                            ws.GetRow(rowe + 3).GetCell(4).SetCellValue("复核：");
                                            ws.GetRow(rowe + 3).GetCell(7).SetCellValue("日期：");
                                            #endregion
                                        }
                                        // The next block starts at rowe+5 after page one and at
                                        // rowe+2 after later pages.
                                        k = rowe + ww;
                                    }
                                }
                                #endregion
                                #region MT
                                else if (hidNDT_Code.Value == "MT")
                                {
                                    // MT paging matches PT: 9 lines on page one and 26 on each
                                    // later page.
                                    double pages = tb.Rows.Count < 9 ? 1 : Math.Ceiling((float)(tb.Rows.Count - 9) / 26f) + 1;
                                    for (int pagesNum = 1; pagesNum <= pages; pagesNum++)
                                    {
                                        int start = 0;
                                        int end = 0;
                                        int row = 0;
                                        int rowe = 0;
                                        if (pagesNum == 1)
                                        {
                                            // With ww at 5, as for PT, the footer takes three
                                            // rows, then one row is left blank.
                                            ww = 5;
                                            #region 标题
                                            // Uses the same 18-row header layout as PT, with
                                            // detail rows k+18 to k+26 holding tb rows 0 to 8.
                                            ws = ExcelCreateRowTitle(ws, hssfworkbook, k, k + 17, style3, 0, 13, false);
                                            start = 0;
                                            end = 9;
                                            row = k + 18;
                                            rowe = k + 26;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            // MT page one and later MT pages print different form
                                            // codes.
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-110-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("指导书编号");
                                            CellRangeAddress region6 = new CellRangeAddress(k + 3, k + 3, 5, 6);
                                            ws.AddMergedRegion(region6);
                                            // For MT, the instruction-book cell holds fixed prefix
                                            // text instead of GuideBookCode.
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");
                                            ws.GetRow(k + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(k + 3).GetCell(8).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));




                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("委托单位");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ConUnitName"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("施工单位");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 6);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue("示例施工企业");
                                            ws.GetRow(k + 4).GetCell(7).SetCellValue("委托日期");
                                            CellRangeAddress region12 = new CellRangeAddress(k + 4, k + 4, 8, 13);
                                            ws.AddMergedRegion(region12);
                                            ws.GetRow(k + 4).GetCell(8).SetCellValue(dt.Rows[0]["CH_TrustDate"].ToString());


                                            CellRangeAddress region13 = new CellRangeAddress(k + 5, k + 5, 0, 1);
                                            ws.AddMergedRegion(region13);
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("工程名称");
                                            CellRangeAddress region14 = new CellRangeAddress(k + 5, k + 5, 2, 3);
                                            ws.AddMergedRegion(region14);
                                            ws.GetRow(k + 5).GetCell(2).SetCellValue("示例施工企业无损检测");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("施工号");
                                            CellRangeAddress region15 = new CellRangeAddress(k + 5, k + 5, 5, 6);
                                            ws.AddMergedRegion(region15);
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue(dt.Rows[0]["ProjectCode"].ToString());
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("委托人");
                                            // On MT row k+5, TrustManName gets an 8-9 merge and
                                            // BatchCode 10-13, unlike PT, where they sit in cell 8
                                            // and 9-13.
                                            CellRangeAddress region16 = new CellRangeAddress(k + 5, k + 5, 8, 9);
                                            ws.AddMergedRegion(region16);
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue(dt.Rows[0]["TrustManName"].ToString());
                                            CellRangeAddress region17 = new CellRangeAddress(k + 5, k + 5, 10, 13);
                                            ws.AddMergedRegion(region17);
                                            ws.GetRow(k + 5).GetCell(10).SetCellValue(dt.Rows[0]["BatchCode"].ToString());



                                            // Rows k+6 to k+9 form the workpiece block, laid out
                                            // like PT. Row k+9 also adds an empty cell 7 and an
                                            // empty merged 8-13 area.
                                            CellRangeAddress region18 = new CellRangeAddress(k + 6, k + 9, 0, 0);
                                            ws.AddMergedRegion(region18);
                                            ws.GetRow(k + 6).GetCell(0).SetCellValue("工件信息");
                                            CellRangeAddress region19 = new CellRangeAddress(k + 6, k + 6, 1, 2);
                                            ws.AddMergedRegion(region19);
                                            ws.GetRow(k + 6).GetCell(1).SetCellValue("工件编号");
                                            ws.GetRow(k + 6).GetCell(3).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 6).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region20 = new CellRangeAddress(k + 6, k + 6, 5, 13);
                                            ws.AddMergedRegion(region20);
                                            ws.GetRow(k + 6).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());

                                            CellRangeAddress region21 = new CellRangeAddress(k + 7, k + 7, 1, 2);
                                            ws.AddMergedRegion(region21);
                                            ws.GetRow(k + 7).GetCell(1).SetCellValue("工件类型");
                                            ws.GetRow(k + 7).GetCell(3).SetCellValue("□管道□容器");
                                            ws.GetRow(k + 7).GetCell(4).SetCellValue("工件材质");
                                            CellRangeAddress region22 = new CellRangeAddress(k + 7, k + 7, 5, 6);
                                            ws.AddMergedRegion(region22);
                                            ws.GetRow(k + 7).GetCell(5).SetCellValue(dt.Rows[0]["STE_Code"].ToString());
                                            ws.GetRow(k + 7).GetCell(7).SetCellValue("热处理状况");
                                            CellRangeAddress region23 = new CellRangeAddress(k + 7, k + 7, 8, 13);
                                            ws.AddMergedRegion(region23);
                                            ws.GetRow(k + 7).GetCell(8).SetCellValue("□消应力□");

                                            CellRangeAddress region24 = new CellRangeAddress(k + 8, k + 8, 1, 2);
                                            ws.AddMergedRegion(region24);
                                            ws.GetRow(k + 8).GetCell(1).SetCellValue("检测时机");
                                            ws.GetRow(k + 8).GetCell(3).SetCellValue("□焊后 □机加工后□");
                                            ws.GetRow(k + 8).GetCell(4).SetCellValue("表面状况");
                                            CellRangeAddress region25 = new CellRangeAddress(k + 8, k + 8, 5, 6);
                                            ws.AddMergedRegion(region25);
                                            ws.GetRow(k + 8).GetCell(5).SetCellValue("□机械打磨 □光洁");
                                            ws.GetRow(k + 8).GetCell(7).SetCellValue("检测比例");
                                            CellRangeAddress region26 = new CellRangeAddress(k + 8, k + 8, 8, 13);
                                            ws.AddMergedRegion(region26);
                                            ws.GetRow(k + 8).GetCell(8).SetCellValue(dt.Rows[0]["NDTR_Name"].ToString());

                                            CellRangeAddress region27 = new CellRangeAddress(k + 9, k + 9, 1, 2);
                                            ws.AddMergedRegion(region27);
                                            ws.GetRow(k + 9).GetCell(1).SetCellValue("检测地点");
                                            ws.GetRow(k + 9).GetCell(3).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(k + 9).GetCell(4).SetCellValue("检测区域");
                                            CellRangeAddress region28 = new CellRangeAddress(k + 9, k + 9, 5, 6);
                                            ws.AddMergedRegion(region28);
                                            ws.GetRow(k + 9).GetCell(5).SetCellValue("□焊缝两侧+10mm □");
                                            ws.GetRow(k + 9).GetCell(7).SetCellValue("");
                                            CellRangeAddress region29 = new CellRangeAddress(k + 9, k + 9, 8, 13);
                                            ws.AddMergedRegion(region29);
                                            ws.GetRow(k + 9).GetCell(8).SetCellValue("");


                                            // Rows k+10 to k+12 form the magnetic-particle
                                            // equipment block, with fixed checkbox text and one
                                            // blank merged cell for the powder batch.
                                            CellRangeAddress region31 = new CellRangeAddress(k + 10, k + 12, 0, 0);
                                            ws.AddMergedRegion(region31);
                                            ws.GetRow(k + 10).GetCell(0).SetCellValue("器材");

                                            CellRangeAddress region30 = new CellRangeAddress(k + 10, k + 10, 1, 2);
                                            ws.AddMergedRegion(region30);
                                            ws.GetRow(k + 10).GetCell(1).SetCellValue("仪器型号");
                                            ws.GetRow(k + 10).GetCell(3).SetCellValue("□MP-A3□MY-2□CDX-Ⅲ");
                                            ws.GetRow(k + 10).GetCell(4).SetCellValue("仪器编号");
                                            CellRangeAddress region32 = new CellRangeAddress(k + 10, k + 10, 5, 6);
                                            ws.AddMergedRegion(region32);
                                            ws.GetRow(k + 10).GetCell(5).SetCellValue("□743-006□0213□0486");
                                            ws.GetRow(k + 10).GetCell(7).SetCellValue("提升力");
                                            CellRangeAddress region33 = new CellRangeAddress(k + 10, k + 10, 8, 13);
                                            ws.AddMergedRegion(region33);
                                            ws.GetRow(k + 10).GetCell(8).SetCellValue("□≥45N□≥118N");

                                            CellRangeAddress region34 = new CellRangeAddress(k + 11, k + 11, 1, 2);
                                            ws.AddMergedRegion(region34);
                                            ws.GetRow(k + 11).GetCell(1).SetCellValue("灵敏度试片");
                                            ws.GetRow(k + 11).GetCell(3).SetCellValue("□A1:30/100□");
                                            ws.GetRow(k + 11).GetCell(4).SetCellValue("磁粉型号/批号");
                                            CellRangeAddress region35 = new CellRangeAddress(k + 11, k + 11, 5, 6);
                                            ws.AddMergedRegion(region35);
                                            ws.GetRow(k + 11).GetCell(5).SetCellValue("");
                                            ws.GetRow(k + 11).GetCell(7).SetCellValue("运载介质");
                                            CellRangeAddress region36 = new CellRangeAddress(k + 11, k + 11, 8, 13);
                                            ws.AddMergedRegion(region36);
                                            ws.GetRow(k + 11).GetCell(8).SetCellValue("□水□机油□");

                                            CellRangeAddress region37 = new CellRangeAddress(k + 12, k + 12, 1, 2);
                                            ws.AddMergedRegion(region37);
                                            ws.GetRow(k + 12).GetCell(1).SetCellValue("磁悬液浓度/粒度");
                                            ws.GetRow(k + 12).GetCell(3).SetCellValue("□1.2-2.4mL/100mL□");
                                            ws.GetRow(k + 12).GetCell(4).SetCellValue("照度计型号/编号");
                                            CellRangeAddress region38 = new CellRangeAddress(k + 12, k + 12, 5, 6);
                                            ws.AddMergedRegion(region38);
                                            ws.GetRow(k + 12).GetCell(5).SetCellValue("□DSE-200E/L□");
                                            ws.GetRow(k + 12).GetCell(7).SetCellValue("黑光灯型号/编号");
                                            CellRangeAddress region39 = new CellRangeAddress(k + 12, k + 12, 8, 13);
                                            ws.AddMergedRegion(region39);
                                            ws.GetRow(k + 12).GetCell(8).SetCellValue("□Z-125W□SB-100P/F");





                                            // Rows k+13 to k+16 form the technique block. The
                                            // standard is fixed text, and only AcceptGrade comes
                                            // from the header data.
                                            CellRangeAddress region18_1 = new CellRangeAddress(k + 13, k + 16, 0, 0);
                                            ws.AddMergedRegion(region18_1);
                                            ws.GetRow(k + 13).GetCell(0).SetCellValue("检测技术");
                                            CellRangeAddress region40 = new CellRangeAddress(k + 13, k + 13, 1, 2);
                                            ws.AddMergedRegion(region40);
                                            ws.GetRow(k + 13).GetCell(1).SetCellValue("检测标准");
                                            ws.GetRow(k + 13).GetCell(3).SetCellValue("NB/T47013-2015");
                                            ws.GetRow(k + 13).GetCell(4).SetCellValue("合格等级");
                                            CellRangeAddress region41 = new CellRangeAddress(k + 13, k + 13, 5, 6);
                                            ws.AddMergedRegion(region41);
                                            ws.GetRow(k + 13).GetCell(5).SetCellValue(dt.Rows[0]["AcceptGrade"].ToString());
                                            ws.GetRow(k + 13).GetCell(7).SetCellValue("磁化方法");
                                            CellRangeAddress region42 = new CellRangeAddress(k + 13, k + 13, 8, 13);
                                            ws.AddMergedRegion(region42);
                                            ws.GetRow(k + 13).GetCell(8).SetCellValue("□连续磁轭法□");


                                            CellRangeAddress region43 = new CellRangeAddress(k + 14, k + 14, 1, 2);
                                            ws.AddMergedRegion(region43);
                                            ws.GetRow(k + 14).GetCell(1).SetCellValue("磁化方向");
                                            ws.GetRow(k + 14).GetCell(3).SetCellValue("□纵向□周向□复合磁化");
                                            ws.GetRow(k + 14).GetCell(4).SetCellValue("磁化电流/电流值");
                                            CellRangeAddress region44 = new CellRangeAddress(k + 14, k + 14, 5, 6);
                                            ws.AddMergedRegion(region44);
                                            ws.GetRow(k + 14).GetCell(5).SetCellValue("□交流电/");
                                            ws.GetRow(k + 14).GetCell(7).SetCellValue("磁极间距 ");
                                            CellRangeAddress region45 = new CellRangeAddress(k + 14, k + 14, 8, 13);
                                            ws.AddMergedRegion(region45);
                                            ws.GetRow(k + 14).GetCell(8).SetCellValue("□75~200mm□");

                                            CellRangeAddress region46 = new CellRangeAddress(k + 15, k + 15, 1, 2);
                                            ws.AddMergedRegion(region46);
                                            ws.GetRow(k + 15).GetCell(1).SetCellValue("L/D值");
                                            ws.GetRow(k + 15).GetCell(3).SetCellValue("");
                                            ws.GetRow(k + 15).GetCell(4).SetCellValue("线圈安匝数");
                                            CellRangeAddress region47 = new CellRangeAddress(k + 15, k + 15, 5, 6);
                                            ws.AddMergedRegion(region47);
                                            ws.GetRow(k + 15).GetCell(5).SetCellValue("");
                                            ws.GetRow(k + 15).GetCell(7).SetCellValue("磁粉施加");
                                            CellRangeAddress region48 = new CellRangeAddress(k + 15, k + 15, 8, 13);
                                            ws.AddMergedRegion(region48);
                                            ws.GetRow(k + 15).GetCell(8).SetCellValue("□喷□洒□");

                                            CellRangeAddress region49 = new CellRangeAddress(k + 16, k + 16, 1, 2);
                                            ws.AddMergedRegion(region49);
                                            ws.GetRow(k + 16).GetCell(1).SetCellValue("磁化时间");
                                            ws.GetRow(k + 16).GetCell(3).SetCellValue("□1-3s□");
                                            ws.GetRow(k + 16).GetCell(4).SetCellValue("观察条件");
                                            CellRangeAddress region50 = new CellRangeAddress(k + 16, k + 16, 5, 6);
                                            ws.AddMergedRegion(region50);
                                            ws.GetRow(k + 16).GetCell(5).SetCellValue("表面光照度    lx");
                                            ws.GetRow(k + 16).GetCell(7).SetCellValue("观察方式");
                                            CellRangeAddress region51 = new CellRangeAddress(k + 16, k + 16, 8, 13);
                                            ws.AddMergedRegion(region51);
                                            ws.GetRow(k + 16).GetCell(8).SetCellValue("目视");

                                            // Row k+17 holds the detail column titles, with merges
                                            // that match ExcelCreateRow's MT merges of 1-2 and
                                            // 9-13.
                                            ws.GetRow(k + 17).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region52 = new CellRangeAddress(k + 17, k + 17, 1, 2);
                                            ws.AddMergedRegion(region52);
                                            ws.GetRow(k + 17).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 17).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(k + 17).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 17).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 17).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(k + 17).GetCell(7).SetCellValue("缺陷尺寸");
                                            ws.GetRow(k + 17).GetCell(8).SetCellValue("质量等级");
                                            CellRangeAddress region53 = new CellRangeAddress(k + 17, k + 17, 9, 13);
                                            ws.AddMergedRegion(region53);
                                            ws.GetRow(k + 17).GetCell(9).SetCellValue("备注");
                                            #endregion
                                        }
                                        else
                                        {
                                            ww = 2;
                                            ExcelCreateRowTitle(ws, hssfworkbook, k, k + 5, style3, 0, 13, true);
                                            // Later MT pages use the same slice arithmetic as PT.
                                            // For example, page 3 shows rows 35 to 60.
                                            int count = (pagesNum - 2) * 26;
                                            start = 9 + count;
                                            end = 35 + count;
                                            row = k + 6;
                                            rowe = k + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-110.1-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("磁 粉 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("记录编号");
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 5, 8);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region8 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region8);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));



                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 13);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());


                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region50 = new CellRangeAddress(k + 5, k + 5, 1, 2);
                                            ws.AddMergedRegion(region50);
                                            ws.GetRow(k + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 5).GetCell(3).SetCellValue("检件规格");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue("缺陷性质");
                                            ws.GetRow(k + 5).GetCell(6).SetCellValue("缺陷位置");
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("缺陷尺寸");
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue("质量等级");
                                            CellRangeAddress region51 = new CellRangeAddress(k + 5, k + 5, 9, 13);
                                            ws.AddMergedRegion(region51);
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue("备注");
                                        }
                                        // Creates the bordered MT detail rows with the 1-2 and
                                        // 9-13 merges for this page.
                                        ws = ExcelCreateRow(ws, hssfworkbook, row, rowe, style3, 0, 13, hidNDT_Code.Value);
                                        DataTable tbn = GetPageToTable(tb, start, end);
                                        for (int tbCount = 0; tbCount < tbn.Rows.Count; tbCount++)
                                        {
                                            // Writes the number, joint number, specification and
                                            // welder code. The defect cells are left for hand
                                            // entry.
                                            int tbcountRow = row + tbCount;
                                            ws.GetRow(tbcountRow).GetCell(0).SetCellValue(tbn.Rows[tbCount]["Number"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(1).SetCellValue(tbn.Rows[tbCount]["JOT_JointNo"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(3).SetCellValue(tbn.Rows[tbCount]["Specification"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(4).SetCellValue(tbn.Rows[tbCount]["WED_Code"].ToString());
                                        }
                                        if (pagesNum == 1)
                                        {
                                            #region 复核
                                            // The MT footer repeats the PT footer: three 21pt rows
                                            // with a statement, a diagram pointer and signature
                                            // labels.
                                            ws.CreateRow(rowe + 1);
                                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 1).CreateCell(i);
                                                ws.GetRow(rowe + 1).GetCell(i).CellStyle = style1;
                                            }
                                            ws.GetRow(rowe + 1).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region1 = new CellRangeAddress(rowe + 1, rowe + 1, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(rowe + 1).GetCell(0).SetCellValue("□经复验，检测灵敏度符合标准要求。");

                                            ws.CreateRow(rowe + 2);

                                            ICellStyle style6 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 2).CreateCell(i);
                                                ws.GetRow(rowe + 2).GetCell(i).CellStyle = style6;
                                            }
                                            ws.GetRow(rowe + 2).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region2 = new CellRangeAddress(rowe + 2, rowe + 2, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(rowe + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图");

                                            ws.CreateRow(rowe + 3);

                                            ICellStyle style7 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 3).CreateCell(i);
                                                ws.GetRow(rowe + 3).GetCell(i).CellStyle = style7;
                                            }
                                            ws.GetRow(rowe + 3).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region3 = new CellRangeAddress(rowe + 3, rowe + 3, 0, 1);
                                            ws.AddMergedRegion(region3);
                                            CellRangeAddress region4 = new CellRangeAddress(rowe + 3, rowe + 3, 2, 3);
                                            ws.AddMergedRegion(region4);
                                            CellRangeAddress region5 = new CellRangeAddress(rowe + 3, rowe + 3, 5, 6);
                                            ws.AddMergedRegion(region5);
                                            CellRangeAddress region6 = new CellRangeAddress(rowe + 3, rowe + 3, 8, 13);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(rowe + 3).GetCell(2).SetCellValue("检测：");
                                            ws.GetRow(rowe + 3).GetCell(4).SetCellValue("复核：");
                                            ws.GetRow(rowe + 3).GetCell(7).SetCellValue("日期：");
                                            #endregion
                                        }
                                        // The cursor advances exactly as in the PT branch.
                                        k = rowe + ww;
                                    }
                                }
                                #endregion
                                #region UT
                                else if (hidNDT_Code.Value == "UT")
                                {
                                    // UT paging matches PT and MT: 9 lines on page one, then 26
                                    // per page.
                                    double pages = tb.Rows.Count < 9 ? 1 : Math.Ceiling((float)(tb.Rows.Count - 9) / 26f) + 1;
                                    for (int pagesNum = 1; pagesNum <= pages; pagesNum++)
                                    {
                                        int start = 0;
                                        int end = 0;
                                        int row = 0;
                                        int rowe = 0;
                                        if (pagesNum == 1)
                                        {
                                            // ww is 5, but the UT footer uses four rows, rowe+1 to
                                            // rowe+4, so the next block starts right after it
                                            // without a blank row.
                                            ww = 5;
                                            #region 标题
                                            // Creates 17 header rows, k to k+16. Here offset 16 is
                                            // the column-title row, so that row is the 30pt one.
                                            ws = ExcelCreateRowTitle(ws, hssfworkbook, k, k + 16, style3, 0, 13, false);
                                            start = 0;
                                            end = 9;
                                            row = k + 17;
                                            // Detail rows k+17 to k+25 hold tb rows 0 to 8.
                                            rowe = k + 25;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            // The UT form code for page one. Later UT pages print
                                            // a different code.
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-108-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            // Row k+3 holds the project number, the instruction
                                            // code text, RecordCode in cell 8 and the page counter
                                            // over 9 to 13.
                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("指导书编号");
                                            CellRangeAddress region6 = new CellRangeAddress(k + 3, k + 3, 5, 6);
                                            ws.AddMergedRegion(region6);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue("YA-TYGY-MT-");
                                            ws.GetRow(k + 3).GetCell(7).SetCellValue("记录编号");
                                            ws.GetRow(k + 3).GetCell(8).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));



                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("委托单位");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ConUnitName"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("施工单位");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 6);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue("示例施工企业");
                                            ws.GetRow(k + 4).GetCell(7).SetCellValue("委托日期");
                                            CellRangeAddress region12 = new CellRangeAddress(k + 4, k + 4, 8, 13);
                                            ws.AddMergedRegion(region12);
                                            ws.GetRow(k + 4).GetCell(8).SetCellValue(dt.Rows[0]["CH_TrustDate"].ToString());


                                            // Row k+5 holds a fixed project name, ProjectCode,
                                            // TrustManName over 8-9 and BatchCode over 10-13.
                                            CellRangeAddress region13 = new CellRangeAddress(k + 5, k + 5, 0, 1);
                                            ws.AddMergedRegion(region13);
                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("工程名称");
                                            CellRangeAddress region14 = new CellRangeAddress(k + 5, k + 5, 2, 3);
                                            ws.AddMergedRegion(region14);
                                            ws.GetRow(k + 5).GetCell(2).SetCellValue("示例施工企业无损检测");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("施工号");
                                            CellRangeAddress region15 = new CellRangeAddress(k + 5, k + 5, 5, 6);
                                            ws.AddMergedRegion(region15);
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue(dt.Rows[0]["ProjectCode"].ToString());
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("委托人");
                                            CellRangeAddress region16 = new CellRangeAddress(k + 5, k + 5, 8, 9);
                                            ws.AddMergedRegion(region16);
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue(dt.Rows[0]["TrustManName"].ToString());
                                            CellRangeAddress region17 = new CellRangeAddress(k + 5, k + 5, 10, 13);
                                            ws.AddMergedRegion(region17);
                                            ws.GetRow(k + 5).GetCell(10).SetCellValue(dt.Rows[0]["BatchCode"].ToString());



                                            // Rows k+6 to k+9 form the workpiece block in a 1-2
                                            // label, 3-4 value, 5 label, 6-7 value, 8 label, 9-13
                                            // value pattern. ISO_IsoNo, ProjectName, STE_Code,
                                            // WME_Name and NDTR_Name come from the header data.
                                            CellRangeAddress region18 = new CellRangeAddress(k + 6, k + 9, 0, 0);
                                            ws.AddMergedRegion(region18);
                                            ws.GetRow(k + 6).GetCell(0).SetCellValue("工件信息");
                                            CellRangeAddress region19 = new CellRangeAddress(k + 6, k + 6, 1, 2);
                                            ws.AddMergedRegion(region19);
                                            ws.GetRow(k + 6).GetCell(1).SetCellValue("工件编号");
                                            CellRangeAddress region19_1 = new CellRangeAddress(k + 6, k + 6, 3, 4);
                                            ws.AddMergedRegion(region19_1);
                                            ws.GetRow(k + 6).GetCell(3).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 6).GetCell(5).SetCellValue("工件名称");
                                            CellRangeAddress region20 = new CellRangeAddress(k + 6, k + 6, 6, 7);
                                            ws.AddMergedRegion(region20);
                                            ws.GetRow(k + 6).GetCell(6).SetCellValue(dt.Rows[0]["ProjectName"].ToString());
                                            ws.GetRow(k + 6).GetCell(8).SetCellValue("工件类型");
                                            CellRangeAddress region21 = new CellRangeAddress(k + 6, k + 6, 9, 13);
                                            ws.AddMergedRegion(region21);
                                            ws.GetRow(k + 6).GetCell(9).SetCellValue("□容器 □管道 □");

                                            CellRangeAddress region22 = new CellRangeAddress(k + 7, k + 7, 1, 2);
                                            ws.AddMergedRegion(region22);
                                            ws.GetRow(k + 7).GetCell(1).SetCellValue("工件材质");
                                            CellRangeAddress region22_1 = new CellRangeAddress(k + 7, k + 7, 3, 4);
                                            ws.AddMergedRegion(region22_1);
                                            ws.GetRow(k + 7).GetCell(3).SetCellValue(dt.Rows[0]["STE_Code"].ToString());
                                            ws.GetRow(k + 7).GetCell(5).SetCellValue("坡口型式");
                                            CellRangeAddress region23 = new CellRangeAddress(k + 7, k + 7, 6, 7);
                                            ws.AddMergedRegion(region23);
                                            ws.GetRow(k + 7).GetCell(6).SetCellValue("□V型 □U型 □X型");
                                            ws.GetRow(k + 7).GetCell(8).SetCellValue("焊接方法");
                                            CellRangeAddress region23_1 = new CellRangeAddress(k + 7, k + 7, 9, 13);
                                            ws.AddMergedRegion(region23_1);
                                            ws.GetRow(k + 7).GetCell(9).SetCellValue(dt.Rows[0]["WME_Name"].ToString());

                                            CellRangeAddress region24 = new CellRangeAddress(k + 8, k + 8, 1, 2);
                                            ws.AddMergedRegion(region24);
                                            ws.GetRow(k + 8).GetCell(1).SetCellValue("热处理状况");
                                            CellRangeAddress region24_1 = new CellRangeAddress(k + 8, k + 8, 3, 4);
                                            ws.AddMergedRegion(region24_1);
                                            ws.GetRow(k + 8).GetCell(3).SetCellValue("□消应力 □");
                                            ws.GetRow(k + 8).GetCell(5).SetCellValue("检测时机");
                                            CellRangeAddress region25 = new CellRangeAddress(k + 8, k + 8, 6, 7);
                                            ws.AddMergedRegion(region25);
                                            ws.GetRow(k + 8).GetCell(6).SetCellValue("□焊后  □");
                                            ws.GetRow(k + 8).GetCell(8).SetCellValue("表面状态");
                                            CellRangeAddress region26 = new CellRangeAddress(k + 8, k + 8, 9, 13);
                                            ws.AddMergedRegion(region26);
                                            ws.GetRow(k + 8).GetCell(9).SetCellValue("□光洁 □机械打磨");

                                            CellRangeAddress region27 = new CellRangeAddress(k + 9, k + 9, 1, 2);
                                            ws.AddMergedRegion(region27);
                                            ws.GetRow(k + 9).GetCell(1).SetCellValue("检测比例");
                                            CellRangeAddress region27_1 = new CellRangeAddress(k + 9, k + 9, 3, 4);
                                            ws.AddMergedRegion(region27_1);
                                            ws.GetRow(k + 9).GetCell(3).SetCellValue(dt.Rows[0]["NDTR_Name"].ToString());
                                            ws.GetRow(k + 9).GetCell(5).SetCellValue("检测地点");
                                            CellRangeAddress region28 = new CellRangeAddress(k + 9, k + 9, 6, 7);
                                            ws.AddMergedRegion(region28);
                                            ws.GetRow(k + 9).GetCell(6).SetCellValue("□实验室□厂房□现场");
                                            ws.GetRow(k + 9).GetCell(8).SetCellValue("");
                                            CellRangeAddress region29 = new CellRangeAddress(k + 9, k + 9, 9, 13);
                                            ws.AddMergedRegion(region29);
                                            ws.GetRow(k + 9).GetCell(9).SetCellValue("");


                                            // Rows k+10 and k+11 form the ultrasonic equipment
                                            // block, with fixed checkbox text and blank cells for
                                            // the probe and test-block details.
                                            CellRangeAddress region31 = new CellRangeAddress(k + 10, k + 11, 0, 0);
                                            ws.AddMergedRegion(region31);
                                            ws.GetRow(k + 10).GetCell(0).SetCellValue("器材");

                                            CellRangeAddress region30 = new CellRangeAddress(k + 10, k + 10, 1, 2);
                                            ws.AddMergedRegion(region30);
                                            ws.GetRow(k + 10).GetCell(1).SetCellValue("仪器型号/编号");
                                            CellRangeAddress region32 = new CellRangeAddress(k + 10, k + 10, 3, 4);
                                            ws.AddMergedRegion(region32);
                                            ws.GetRow(k + 10).GetCell(3).SetCellValue("□HS610系列 □");
                                            ws.GetRow(k + 10).GetCell(5).SetCellValue("探头型号");
                                            CellRangeAddress region33 = new CellRangeAddress(k + 10, k + 10, 6, 7);
                                            ws.AddMergedRegion(region33);
                                            ws.GetRow(k + 10).GetCell(6).SetCellValue("");
                                            ws.GetRow(k + 10).GetCell(8).SetCellValue("探头实测值");
                                            CellRangeAddress region34 = new CellRangeAddress(k + 10, k + 10, 9, 13);
                                            ws.AddMergedRegion(region34);
                                            ws.GetRow(k + 10).GetCell(9).SetCellValue("");

                                            CellRangeAddress region35 = new CellRangeAddress(k + 11, k + 11, 1, 2);
                                            ws.AddMergedRegion(region35);
                                            ws.GetRow(k + 11).GetCell(1).SetCellValue("试块型号");
                                            CellRangeAddress region36 = new CellRangeAddress(k + 11, k + 11, 3, 4);
                                            ws.AddMergedRegion(region36);
                                            ws.GetRow(k + 11).GetCell(3).SetCellValue("");
                                            ws.GetRow(k + 11).GetCell(5).SetCellValue("耦合剂");
                                            CellRangeAddress region37 = new CellRangeAddress(k + 11, k + 11, 6, 7);
                                            ws.AddMergedRegion(region37);
                                            ws.GetRow(k + 11).GetCell(6).SetCellValue("□水 □机油 □化学浆糊");
                                            ws.GetRow(k + 11).GetCell(8).SetCellValue("");
                                            CellRangeAddress region38 = new CellRangeAddress(k + 11, k + 11, 9, 13);
                                            ws.AddMergedRegion(region38);
                                            ws.GetRow(k + 11).GetCell(9).SetCellValue("");

                                            // Rows k+12 to k+15 form the technique block, with
                                            // CH_NDTCriteria and AcceptGrade from the header data
                                            // and fixed or blank values elsewhere.
                                            CellRangeAddress region18_1 = new CellRangeAddress(k + 12, k + 15, 0, 0);
                                            ws.AddMergedRegion(region18_1);
                                            ws.GetRow(k + 12).GetCell(0).SetCellValue("检测技术参数");
                                            CellRangeAddress region40 = new CellRangeAddress(k + 12, k + 12, 1, 2);
                                            ws.AddMergedRegion(region40);
                                            ws.GetRow(k + 12).GetCell(1).SetCellValue("检测标准");
                                            CellRangeAddress region40_1 = new CellRangeAddress(k + 12, k + 12, 3, 4);
                                            ws.AddMergedRegion(region40_1);
                                            ws.GetRow(k + 12).GetCell(3).SetCellValue(dt.Rows[0]["CH_NDTCriteria"].ToString());
                                            ws.GetRow(k + 12).GetCell(5).SetCellValue("合格等级");
                                            CellRangeAddress region41 = new CellRangeAddress(k + 12, k + 12, 6, 7);
                                            ws.AddMergedRegion(region41);
                                            ws.GetRow(k + 12).GetCell(6).SetCellValue(dt.Rows[0]["AcceptGrade"].ToString());
                                            ws.GetRow(k + 12).GetCell(8).SetCellValue("检测技术等级");
                                            CellRangeAddress region42 = new CellRangeAddress(k + 12, k + 12, 9, 13);
                                            ws.AddMergedRegion(region42);
                                            ws.GetRow(k + 12).GetCell(9).SetCellValue("□B级□C级");


                                            CellRangeAddress region43 = new CellRangeAddress(k + 13, k + 13, 1, 2);
                                            ws.AddMergedRegion(region43);
                                            ws.GetRow(k + 13).GetCell(1).SetCellValue("检测方法");
                                            CellRangeAddress region43_1 = new CellRangeAddress(k + 13, k + 13, 3, 4);
                                            ws.AddMergedRegion(region43_1);
                                            ws.GetRow(k + 13).GetCell(3).SetCellValue("□横波一次反射法 □");
                                            ws.GetRow(k + 13).GetCell(5).SetCellValue("检测面");
                                            CellRangeAddress region44 = new CellRangeAddress(k + 13, k + 13, 6, 7);
                                            ws.AddMergedRegion(region44);
                                            ws.GetRow(k + 13).GetCell(6).SetCellValue("");
                                            ws.GetRow(k + 13).GetCell(8).SetCellValue("检测区域");
                                            CellRangeAddress region45 = new CellRangeAddress(k + 13, k + 13, 9, 13);
                                            ws.AddMergedRegion(region45);
                                            ws.GetRow(k + 13).GetCell(9).SetCellValue("□焊缝宽度+两侧各10mm □");


                                            CellRangeAddress region46 = new CellRangeAddress(k + 14, k + 14, 1, 2);
                                            ws.AddMergedRegion(region46);
                                            ws.GetRow(k + 14).GetCell(1).SetCellValue("扫查方式");
                                            CellRangeAddress region46_1 = new CellRangeAddress(k + 14, k + 14, 3, 4);
                                            ws.AddMergedRegion(region46_1);
                                            ws.GetRow(k + 14).GetCell(3).SetCellValue("□锯齿扫查 □斜平行扫查 □");
                                            ws.GetRow(k + 14).GetCell(5).SetCellValue("探头移动范围");
                                            CellRangeAddress region47 = new CellRangeAddress(k + 14, k + 14, 6, 7);
                                            ws.AddMergedRegion(region47);
                                            ws.GetRow(k + 14).GetCell(6).SetCellValue("□1.25P □0.75P □");
                                            ws.GetRow(k + 14).GetCell(8).SetCellValue("耦合补偿");
                                            CellRangeAddress region48 = new CellRangeAddress(k + 14, k + 14, 9, 13);
                                            ws.AddMergedRegion(region48);
                                            ws.GetRow(k + 14).GetCell(9).SetCellValue("");

                                            CellRangeAddress region49 = new CellRangeAddress(k + 15, k + 15, 1, 2);
                                            ws.AddMergedRegion(region49);
                                            ws.GetRow(k + 15).GetCell(1).SetCellValue("检测灵敏度");
                                            CellRangeAddress region50 = new CellRangeAddress(k + 15, k + 15, 3, 7);
                                            ws.AddMergedRegion(region50);
                                            ws.GetRow(k + 15).GetCell(3).SetCellValue("");
                                            ws.GetRow(k + 15).GetCell(8).SetCellValue("其它说明");
                                            CellRangeAddress region51 = new CellRangeAddress(k + 15, k + 15, 9, 13);
                                            ws.AddMergedRegion(region51);
                                            ws.GetRow(k + 15).GetCell(9).SetCellValue("");

                                            // Row k+16 holds the detail column titles. Its 1-2 and
                                            // 10-12 merges match ExcelCreateRow's UT merges, and
                                            // the remarks label sits alone in cell 13.
                                            ws.GetRow(k + 16).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region52 = new CellRangeAddress(k + 16, k + 16, 1, 2);
                                            ws.AddMergedRegion(region52);
                                            ws.GetRow(k + 16).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 16).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            ws.GetRow(k + 16).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 16).GetCell(5).SetCellValue("检测长度(mm)");
                                            ws.GetRow(k + 16).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            ws.GetRow(k + 16).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            ws.GetRow(k + 16).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            ws.GetRow(k + 16).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            CellRangeAddress region53 = new CellRangeAddress(k + 16, k + 16, 10, 12);
                                            ws.AddMergedRegion(region53);
                                            ws.GetRow(k + 16).GetCell(10).SetCellValue("质量等级");
                                            ws.GetRow(k + 16).GetCell(13).SetCellValue("备注");
                                            #endregion
                                        }
                                        else
                                        {
                                            // On later UT pages, ww at 2 leaves one blank row
                                            // after the 26-row grid.
                                            ww = 2;
                                            ExcelCreateRowTitle(ws, hssfworkbook, k, k + 5, style3, 0, 13, true);
                                            // Later UT pages show tb rows from 9+(p-2)*26 up to,
                                            // but not including, 35+(p-2)*26, on sheet rows k+6 to
                                            // k+31.
                                            int count = (pagesNum - 2) * 26;
                                            start = 9 + count;
                                            end = 35 + count;
                                            row = k + 6;
                                            rowe = k + 31;

                                            CellRangeAddress region1 = new CellRangeAddress(k, k, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(k).GetCell(0).SetCellValue("YA-BK-108.1-2019");
                                            ws.GetRow(k).GetCell(13).CellStyle = ws.GetRow(k).GetCell(12).CellStyle = ws.GetRow(k).GetCell(11).CellStyle = ws.GetRow(k).GetCell(10).CellStyle = ws.GetRow(k).GetCell(9).CellStyle = ws.GetRow(k).GetCell(8).CellStyle = ws.GetRow(k).GetCell(7).CellStyle = ws.GetRow(k).GetCell(6).CellStyle = ws.GetRow(k).GetCell(5).CellStyle = ws.GetRow(k).GetCell(4).CellStyle = ws.GetRow(k).GetCell(3).CellStyle = ws.GetRow(k).GetCell(2).CellStyle = ws.GetRow(k).GetCell(1).CellStyle = ws.GetRow(k).GetCell(0).CellStyle = style5;

                                            CellRangeAddress region2 = new CellRangeAddress(k + 1, k + 1, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(k + 1).GetCell(0).SetCellValue("示例质检单位");
                                            ws.GetRow(k + 1).GetCell(13).CellStyle = ws.GetRow(k + 1).GetCell(12).CellStyle = ws.GetRow(k + 1).GetCell(11).CellStyle = ws.GetRow(k + 1).GetCell(10).CellStyle = ws.GetRow(k + 1).GetCell(9).CellStyle = ws.GetRow(k + 1).GetCell(8).CellStyle = ws.GetRow(k + 1).GetCell(7).CellStyle = ws.GetRow(k + 1).GetCell(6).CellStyle = ws.GetRow(k + 1).GetCell(5).CellStyle = ws.GetRow(k + 1).GetCell(4).CellStyle = ws.GetRow(k + 1).GetCell(3).CellStyle = ws.GetRow(k + 1).GetCell(2).CellStyle = ws.GetRow(k + 1).GetCell(1).CellStyle = ws.GetRow(k + 1).GetCell(0).CellStyle = style2;

                                            CellRangeAddress region3 = new CellRangeAddress(k + 2, k + 2, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(k + 2).GetCell(0).SetCellValue("超 声 波 检 测 记 录");
                                            ws.GetRow(k + 2).GetCell(13).CellStyle = ws.GetRow(k + 2).GetCell(12).CellStyle = ws.GetRow(k + 2).GetCell(11).CellStyle = ws.GetRow(k + 2).GetCell(10).CellStyle = ws.GetRow(k + 2).GetCell(9).CellStyle = ws.GetRow(k + 2).GetCell(8).CellStyle = ws.GetRow(k + 2).GetCell(7).CellStyle = ws.GetRow(k + 2).GetCell(6).CellStyle = ws.GetRow(k + 2).GetCell(5).CellStyle = ws.GetRow(k + 2).GetCell(4).CellStyle = ws.GetRow(k + 2).GetCell(3).CellStyle = ws.GetRow(k + 2).GetCell(2).CellStyle = ws.GetRow(k + 2).GetCell(1).CellStyle = ws.GetRow(k + 2).GetCell(0).CellStyle = style4;



                                            CellRangeAddress region4 = new CellRangeAddress(k + 3, k + 3, 0, 1);
                                            ws.AddMergedRegion(region4);
                                            ws.GetRow(k + 3).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region5 = new CellRangeAddress(k + 3, k + 3, 2, 3);
                                            ws.AddMergedRegion(region5);
                                            ws.GetRow(k + 3).GetCell(2).SetCellValue(dt.Rows[0]["TestEngineeringCode"].ToString());
                                            ws.GetRow(k + 3).GetCell(4).SetCellValue("记录编号");
                                            CellRangeAddress region7 = new CellRangeAddress(k + 3, k + 3, 5, 8);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(k + 3).GetCell(5).SetCellValue(dt.Rows[0]["RecordCode"].ToString());
                                            CellRangeAddress region8 = new CellRangeAddress(k + 3, k + 3, 9, 13);
                                            ws.AddMergedRegion(region8);
                                            ws.GetRow(k + 3).GetCell(9).SetCellValue(string.Format("共{0}页 第{1}页", pages, pagesNum));



                                            CellRangeAddress region9 = new CellRangeAddress(k + 4, k + 4, 0, 1);
                                            ws.AddMergedRegion(region9);
                                            ws.GetRow(k + 4).GetCell(0).SetCellValue("工程编号");
                                            CellRangeAddress region10 = new CellRangeAddress(k + 4, k + 4, 2, 3);
                                            ws.AddMergedRegion(region10);
                                            ws.GetRow(k + 4).GetCell(2).SetCellValue(dt.Rows[0]["ISO_IsoNo"].ToString());
                                            ws.GetRow(k + 4).GetCell(4).SetCellValue("工件名称");
                                            CellRangeAddress region11 = new CellRangeAddress(k + 4, k + 4, 5, 13);
                                            ws.AddMergedRegion(region11);
                                            ws.GetRow(k + 4).GetCell(5).SetCellValue(dt.Rows[0]["ProjectName"].ToString());


                                            ws.GetRow(k + 5).GetCell(0).SetCellValue("序号");
                                            CellRangeAddress region52 = new CellRangeAddress(k + 5, k + 5, 1, 2);
                                            ws.AddMergedRegion(region52);
                                            ws.GetRow(k + 5).GetCell(1).SetCellValue("检件编号/部位名称");
                                            ws.GetRow(k + 5).GetCell(3).SetCellValue("检件规格(mm×mm)");
                                            ws.GetRow(k + 5).GetCell(4).SetCellValue("焊工号");
                                            ws.GetRow(k + 5).GetCell(5).SetCellValue("检测长度(mm)");
                                            ws.GetRow(k + 5).GetCell(6).SetCellValue("峰值波幅(dB)");
                                            ws.GetRow(k + 5).GetCell(7).SetCellValue("缺陷位置 （mm）");
                                            ws.GetRow(k + 5).GetCell(8).SetCellValue("缺陷深度（mm）");
                                            ws.GetRow(k + 5).GetCell(9).SetCellValue("缺陷定量Φ/L/S/%/Δ");
                                            CellRangeAddress region53 = new CellRangeAddress(k + 5, k + 5, 10, 12);
                                            ws.AddMergedRegion(region53);
                                            ws.GetRow(k + 5).GetCell(10).SetCellValue("质量等级");
                                            ws.GetRow(k + 5).GetCell(13).SetCellValue("备注");
                                        }
                                        // Creates the UT detail rows with the 1-2 and 10-12
                                        // merges, for the full 9 or 26 rows.
                                        ws = ExcelCreateRow(ws, hssfworkbook, row, rowe, style3, 0, 13, hidNDT_Code.Value);
                                        DataTable tbn = GetPageToTable(tb, start, end);
                                        for (int tbCount = 0; tbCount < tbn.Rows.Count; tbCount++)
                                        {
                                            // Writes the number, joint number, specification and
                                            // welder code. Length, amplitude, defect data and
                                            // grade stay blank.
                                            int tbcountRow = row + tbCount;
                                            ws.GetRow(tbcountRow).GetCell(0).SetCellValue(tbn.Rows[tbCount]["Number"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(1).SetCellValue(tbn.Rows[tbCount]["JOT_JointNo"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(3).SetCellValue(tbn.Rows[tbCount]["Specification"].ToString());
                                            ws.GetRow(tbcountRow).GetCell(4).SetCellValue(tbn.Rows[tbCount]["WED_Code"].ToString());
                                        }
                                        if (pagesNum == 1)
                                        {
                                            #region 复核
                                            // The page-one UT footer is four rows: a 24pt legend
                                            // for the defect-size symbols, a 24pt diagram pointer,
                                            // a 24pt re-check statement and a 21pt signature row.
                                            ws.CreateRow(rowe + 1);
                                            ICellStyle style1 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 1).CreateCell(i);
                                                ws.GetRow(rowe + 1).GetCell(i).CellStyle = style1;
                                            }
                                            ws.GetRow(rowe + 1).HeightInPoints = 24F;
                                            //复核
                                            CellRangeAddress region1 = new CellRangeAddress(rowe + 1, rowe + 1, 0, 13);
                                            ws.AddMergedRegion(region1);
                                            ws.GetRow(rowe + 1).GetCell(0).SetCellValue("说明：缺陷定量中Φ-缺陷直径、L-缺陷长度、S-缺陷面积、%-1m2范围内缺陷面积比、Δ-底波降低量");

                                            ws.CreateRow(rowe + 2);

                                            ICellStyle style6 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 2).CreateCell(i);
                                                ws.GetRow(rowe + 2).GetCell(i).CellStyle = style6;
                                            }
                                            ws.GetRow(rowe + 2).HeightInPoints = 24F;
                                            //复核
                                            CellRangeAddress region2 = new CellRangeAddress(rowe + 2, rowe + 2, 0, 13);
                                            ws.AddMergedRegion(region2);
                                            ws.GetRow(rowe + 2).GetCell(0).SetCellValue("检测部位见无损检测部位示意图。 ");
                                            ws.CreateRow(rowe + 3);

                                            ICellStyle style7 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 3).CreateCell(i);
                                                ws.GetRow(rowe + 3).GetCell(i).CellStyle = style7;
                                            }
                                            ws.GetRow(rowe + 3).HeightInPoints = 24F;
                                            //复核
                                            CellRangeAddress region3 = new CellRangeAddress(rowe + 3, rowe + 3, 0, 13);
                                            ws.AddMergedRegion(region3);
                                            ws.GetRow(rowe + 3).GetCell(0).SetCellValue("□检测结束后，经复验，检测时基线和灵敏度未超出标准允许变化。");
                                            ws.CreateRow(rowe + 4);

                                            ICellStyle style8 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.BorderStyle.Thin, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, 10, true, false, "宋体");
                                            for (int i = 0; i <= 13; i++)
                                            {
                                                ws.GetRow(rowe + 4).CreateCell(i);
                                                ws.GetRow(rowe + 4).GetCell(i).CellStyle = style7;
                                            }
                                            ws.GetRow(rowe + 4).HeightInPoints = 21F;
                                            //复核
                                            CellRangeAddress region4 = new CellRangeAddress(rowe + 4, rowe + 4, 0, 1);
                                            // The signature row merges 0-1, 3-4, 6-7 and 9-13,
                                            // with labels in cells 0, 5 and 8. Every cell of this
                                            // row takes style7.
                                            ws.AddMergedRegion(region4);
                                            CellRangeAddress region5 = new CellRangeAddress(rowe + 4, rowe + 4, 3, 4);
                                            ws.AddMergedRegion(region5);
                                            CellRangeAddress region6 = new CellRangeAddress(rowe + 4, rowe + 4, 6, 7);
                                            ws.AddMergedRegion(region6);
                                            CellRangeAddress region7 = new CellRangeAddress(rowe + 4, rowe + 4, 9, 13);
                                            ws.AddMergedRegion(region7);
                                            ws.GetRow(rowe + 4).GetCell(0).SetCellValue("检测：");
                                            ws.GetRow(rowe + 4).GetCell(5).SetCellValue("复核：");
                                            ws.GetRow(rowe + 4).GetCell(8).SetCellValue("日期：");
                                            #endregion
                                        }
                                        // After page one, k is rowe+5, the row just below the last
                                        // footer row. After later pages it is rowe+2.
                                        k = rowe + ww;
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
                // Page setup is applied once, after every block is laid out, so it covers the
                // whole sheet: zero left and right margins, portrait orientation and paper size
                // code 9.
                ws.SetMargin(MarginType.LeftMargin, 0);
                ws.SetMargin(MarginType.RightMargin, 0);
                ws.PrintSetup.Landscape = false;
                ws.PrintSetup.PaperSize = 9;
                // Tells Excel to recalculate formulas when the file is opened.
                ws.ForceFormulaRecalculation = true;
                // The workbook is written to disk and the stream is closed by the using block
                // before the response is built, because Response.WriteFile sends the saved file,
                // not the in-memory workbook.
                using (FileStream files = File.OpenWrite(newExcelFileName))
                {
                    hssfworkbook.Write(files);//向打开的这个Excel文件中写入表单并保存。
                }


                // FileInfo is created after the stream is closed, so its length includes every
                // byte written and matches what the browser receives.
                FileInfo fileInfo = new FileInfo(newExcelFileName);
                // Clears any buffered page output, so only the file bytes reach the browser.
                Response.Clear();
                Response.Charset = "GB2312";
                // The download name is URL-encoded so its Chinese characters survive in the
                // header. The response is sent as an Excel attachment with its exact length, and
                // Response.End stops the page so no markup follows the file.
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("检测记录打印.xlsx"));
                // 添加头信息，指定文件大小，让浏览器能够显示下载进度
                Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                //指定返回的是一个不能被客户端读取的流，必须被下载
                Response.ContentType = "application/ms-excel";
                //把文件流发送到客户端
                Response.WriteFile(fileInfo.FullName);
                //停止页面的执行
                Response.End();
            }
        }

        /// <summary>
        /// Creates rows sRows to eRows inclusive at 21pt, with cells cStart to cEnd in the given
        /// style. It then adds the per-row merges for the NDT code so data cells line up under the
        /// column titles. Any other code gets no merges. It returns the same sheet it was given.
        /// </summary>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, string ndtCode)
        {
            for (int i = sRows; i <= eRows; i++)
            {
                // CreateRow replaces any row already at that index, so callers must run this
                // before writing values into these rows.
                ws.CreateRow(i);
                ws.GetRow(i).HeightInPoints = 21F;
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;
                }
                // RT rows merge 10-11 and 12-13, PT and MT rows merge 1-2 and 9-13, and UT rows
                // merge 1-2 and 10-12. Every row gets two merges, so 26 rows add 52 regions.
                if (ndtCode == "RT")
                {
                    CellRangeAddress region1 = new CellRangeAddress(i, i, 10, 11);
                    ws.AddMergedRegion(region1);
                    CellRangeAddress region2 = new CellRangeAddress(i, i, 12, 13);
                    ws.AddMergedRegion(region2);
                }
                else if (ndtCode == "PT")
                {
                    CellRangeAddress region1 = new CellRangeAddress(i, i, 1, 2);
                    ws.AddMergedRegion(region1);
                    CellRangeAddress region2 = new CellRangeAddress(i, i, 9, 13);
                    ws.AddMergedRegion(region2);
                }
                else if (ndtCode == "MT")
                {
                    CellRangeAddress region1 = new CellRangeAddress(i, i, 1, 2);
                    ws.AddMergedRegion(region1);
                    CellRangeAddress region2 = new CellRangeAddress(i, i, 9, 13);
                    ws.AddMergedRegion(region2);
                }
                else if (ndtCode == "UT")
                {
                    CellRangeAddress region1 = new CellRangeAddress(i, i, 1, 2);
                    ws.AddMergedRegion(region1);
                    CellRangeAddress region2 = new CellRangeAddress(i, i, 10, 12);
                    ws.AddMergedRegion(region2);
                }
            }
            return ws;
        }

        /// <summary>
        /// Creates header rows sRows to eRows inclusive. Every cell gets the given bordered style
        /// except the first row, which gets a borderless centred style made here. One row is 30pt
        /// and the rest are 25pt: offset 5 when xuTitle is true, which is the continuation header,
        /// and offset 16 otherwise.
        /// </summary>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, ICellStyle style, int cStart, int cEnd, bool xuTitle = false)
        {
            // A new borderless style is created on every call, which means once per page block.
            ICellStyle style6 = CommonPrint.SetExcelStyle(hssfworkbook, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.BorderStyle.None, NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10, true, false, "宋体");
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);
                if (xuTitle)
                {
                    // With xuTitle set, the 30pt row is sRows+5. For a six-row continuation header
                    // that is the last row, the column-title row.
                    ws.GetRow(i).HeightInPoints = i == sRows + 5 ? 30f : 25f;
                }
                else
                {
                    ws.GetRow(i).HeightInPoints = i == sRows + 16 ? 30f : 25f;
                }
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    // Row sRows gets style6. Every caller then restyles rows sRows to sRows+2 with
                    // its own borderless styles.
                    ws.GetRow(i).GetCell(j).CellStyle = i == sRows ? style6 : style;
                }

            }
            return ws;
        }


        /// <summary>
        /// Returns rows [StartNum, EndNum) of dt as a new table with the same columns. EndNum 0
        /// returns dt itself, and that check runs before the null check. A null dt otherwise gives
        /// an empty table without columns. A StartNum at or past the row count gives an empty table
        /// with the columns. An EndNum past the end is cut to the row count.
        /// </summary>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            if (EndNum == 0)
                return dt;
            if (dt == null)
            {
                return new DataTable();
            }
            // Copy followed by Clear keeps the column schema without the rows. Only the requested
            // range is then added back.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            if (StartNum >= dt.Rows.Count)
            {
                return newdt;
            }
            // For example, with 40 rows, StartNum 36 and EndNum 62, EndNum is cut to 40 and rows
            // 36 to 39 are copied.
            if (EndNum > dt.Rows.Count)
            {
                EndNum = dt.Rows.Count;
            }
            for (int i = StartNum; i <= EndNum - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are copied by column name from the source row into a row built on the
                    // copied schema, so column names and types match.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }       
    }
}
