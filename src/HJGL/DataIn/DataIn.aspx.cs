/*
 * Lets a user load pipeline and weld-joint rows from an uploaded .xls sheet into a per-user
 * staging table, review and edit them in a grid, and then commit the valid ones into the pipeline
 * and joint tables. The IsPDMS view-state flag is fixed on first load from a project setting and
 * selects one of two sheet layouts. It is carried through every later step: it tags staged rows by
 * Type and picks the import column mapping, the visible grid columns, the validation branch on
 * submit and the template offered for download. Import writes staging rows. Submit reads the same
 * rows, writes each valid one to the target tables and deletes it, and stores the collected error
 * text on each row that failed. BindGrid then shows those failed rows in red and counts them, and
 * filters, paging, sorting and the delete actions all end by calling BindGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FineUIPro;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using BLL;
using System.Data;

namespace FineUIPro.Web.HJGL.DataIn
{
    public partial class DataIn : PageBase
    {
        #region 是否PDMS导入
        /// <summary>
        /// 是否PDMS导入
        /// </summary>
        private string IsPDMS
        {
            // Returns null until first assigned; Page_Load assigns "0" or "1" on the first
            // request, so later postbacks read one of those two strings.
            get
            {
                return (string)ViewState["IsPDMS"];
            }
            set
            {
                // Kept in ViewState so the mode chosen on first load survives postbacks without
                // reading the project setting again; every comparison on this page is against the
                // strings "0" and "1".
                ViewState["IsPDMS"] = value;
            }
        }
        #endregion
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Mode and page size are set only on the first request, and nothing else on this page
            // assigns IsPDMS, so the mode stays as it was first read for the life of the page.
            if (!IsPostBack)
            {
                IsPDMS = "0";
                // Setting record "4" for the login project decides the mode: when it exists and
                // IsAuto is true the page works in PDMS mode, otherwise it stays in the ISO mode
                // "0".
                var set = BLL.Project_SysSetService.GetSysSetBySetId("4", this.CurrUser.LoginProjectId);
                if (set != null && set.IsAuto == true)
                {
                    // 默认为PDMS导入
                    IsPDMS = "1";
                    // Only the upload hint text changes here; the import handler still accepts
                    // only .xls files in both modes.
                    FileExcel.EmptyText = "请上传PDMS模板的EXCEl格式文件";
                }

                // Syncs the page-size drop-down with the grid's initial PageSize so the first
                // binding and the selector agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                BindGrid();
            }
            else
            {
                // A postback raised from script with the argument "reloadGrid" rebinds the grid;
                // other postbacks are left to their own event handlers.
                string eventArgument = this.GetRequestEventArgument();
                if (eventArgument == "reloadGrid")
                {
                    BindGrid();
                }
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Reads the staging rows that belong to the current project, user and mode; Type holds
            // the IsPDMS string, so rows imported in one mode do not appear in the other. Every
            // filter value is sent as a SqlParameter rather than joined into the SQL text.
            string strSql = @"SELECT TempId,ProjectId,UserId,Time,RowNo,ToopValue,Value1,Value2,Value3,Value4,Value5,Value6,Value7,Value8,Value9,Value10 ,Value11,Value12,Value13,Value14,Value15,Value16,Value17,Value18,Value19,Value20,Value21,Value22,Value23,Value24,Value25,Value26,Value27,Value28,Value29,Value30 ,Value31,Value32,Value33,Value34,Value35,Value36,Value37,Value38,Value39,Value40,Value41,Value42,Value43,Value44,Value45,Value46,Value47,Value48,Value49,Value50 FROM HJGL_Sys_DataInTemp   WHERE ProjectId=@ProjectId AND UserId=@UserId AND Type=@Type";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            listStr.Add(new SqlParameter("@UserId", this.CurrUser.UserId));
            listStr.Add(new SqlParameter("@Type", IsPDMS));

            // Each non-empty search box adds one more AND clause with the trimmed text wrapped in
            // % on both sides, so typing "A1" in txtValue1 matches Value1 values such as "A1",
            // "XA12" or "A1-3".
            if (!string.IsNullOrEmpty(this.txtValue1.Text.Trim()))
            {
                strSql += " AND Value1 LIKE @Value1";
                listStr.Add(new SqlParameter("@Value1", "%" + this.txtValue1.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtValue2.Text.Trim()))
            {
                strSql += " AND Value2 LIKE @Value2";
                listStr.Add(new SqlParameter("@Value2", "%" + this.txtValue2.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtValue3.Text.Trim()))
            {
                strSql += " AND Value3 LIKE @Value3";
                listStr.Add(new SqlParameter("@Value3", "%" + this.txtValue3.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtValue4.Text.Trim()))
            {
                strSql += " AND Value4 LIKE @Value4";
                listStr.Add(new SqlParameter("@Value4", "%" + this.txtValue4.Text.Trim() + "%"));
            }

            // Filtering on ToopValue lets the user narrow the grid to rows whose stored submit
            // message contains a given text.
            if (!string.IsNullOrEmpty(this.txtToopValue.Text.Trim()))
            {
                strSql += " AND ToopValue LIKE @ToopValue";
                listStr.Add(new SqlParameter("@ToopValue", "%" + this.txtToopValue.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the SQL result before GetFilteredTable is given the grid's
            // FilteredData and before the page slice is cut.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Only the table returned by GetPagedDataTable for Grid1 is bound, so the row loop
            // below sees just the rows of the current page.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // A second, LINQ-based read of the same project, user and mode rows drives the row
            // colouring and the error count below.
            var tempDataList = from x in Funs.DB.HJGL_Sys_DataInTemp
                               where x.ProjectId == this.CurrUser.LoginProjectId && x.UserId == this.CurrUser.UserId && x.Type == IsPDMS
                               select x;
            // Each displayed grid row is matched back to its staging record through its first data
            // key, TempId; rows whose ToopValue holds any text get the red CSS class, so rows that
            // failed the last submit stand out.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                var count = tempDataList.FirstOrDefault(x => x.TempId == Grid1.Rows[i].DataKeys[0].ToString());
                if (count != null)
                {
                    if (!string.IsNullOrEmpty(count.ToopValue))
                    {
                        Grid1.Rows[i].RowCssClass = "red";
                    }
                }
            }

            // The guard skips the column changes when the grid has no columns. The indices are
            // positions in the grid's column list, so adding, removing or reordering columns in
            // the markup shifts which columns these lines hide.
            if (Grid1.Columns.Count() > 0)
            {
                // PDMS mode hides a fixed set of sixteen columns and renames one header; ISO mode
                // hides only the two columns at indices 35 and 36.
                if (IsPDMS=="1")
                {
                    Grid1.Columns[07].Hidden = true;
                    Grid1.Columns[10].Hidden = true;
                    Grid1.Columns[12].Hidden = true;
                    Grid1.Columns[13].Hidden = true;
                    Grid1.Columns[15].Hidden = true;
                    Grid1.Columns[17].Hidden = true;
                    Grid1.Columns[18].Hidden = true;
                    Grid1.Columns[23].Hidden = true;

                    Grid1.Columns[26].Hidden = true;
                    Grid1.Columns[27].Hidden = true;
                    Grid1.Columns[28].Hidden = true;
                    Grid1.Columns[30].Hidden = true;
                    Grid1.Columns[31].Hidden = true;
                    Grid1.Columns[32].Hidden = true;
                    Grid1.Columns[33].Hidden = true;
                    Grid1.Columns[34].Hidden = true;

                    // The caption at index 25 changes only in PDMS mode; nothing in BindGrid sets
                    // it back, and the mode stays fixed after the first request.
                    Grid1.Columns[25].HeaderText = "组件类型";
                }
                else
                {
                    Grid1.Columns[35].Hidden = true;
                    Grid1.Columns[36].Hidden = true;
                }
            }
            // Counts all staging rows for this project, user and mode with a non-null ToopValue,
            // across every page and ignoring the search boxes. The colouring above tests for
            // non-empty text instead, so a row holding an empty string is counted here but not
            // shown red.
            this.lbDataCout.Text = tempDataList.Where(x => x.ToopValue != null).Count().ToString();
        }
        #endregion

        #region 双击
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Opens the edit window for the selected row after confirming that a row is selected
            // and that the user holds the "增加" right under the same permission key the menu
            // handlers use.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-6666-5DVZDF329001", "增加"))
            {
                // The window is opened on the client through a startup script, and the edited row
                // is identified by the TempId taken from Grid1.SelectedRowID.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DataInEdit.aspx?TempId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region  右键菜单事件
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Unlike the double-click, this checks the permission before the selection, and the
            // right it requires is "修改"; both paths open the same DataInEdit.aspx address.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-6666-5DVZDF329001", "修改"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DataInEdit.aspx?TempId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Deletes every selected staging row one at a time and writes one log entry per
            // deleted row, then shows a single success message and rebinds.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-6666-5DVZDF329001", "删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // DataKeys is indexed by the selected row index, and its first key is the
                    // TempId the delete call expects.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.DataInTempService.DeleteDataInTempByDataInTempID(rowID);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除导入信息");
                }

                Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                // Rebinding after the deletes refreshes the page slice, the red rows and the error
                // count from the database.
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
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
            // Paging, page-size and sort events all rebuild the grid from the database through
            // BindGrid instead of reusing the previous binding.
            BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // PageSize has to be set before BindGrid so the next page slice uses the new size; the
            // drop-down values must parse as integers or Convert.ToInt32 throws.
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
            BindGrid();
        }
        #endregion

        #region 导入EXCEL文件
        /// <summary>
        /// 导入EXCEL文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            // Any exception during the upload, the sheet read or the row insertion is caught and
            // shown as a warning with its message. Because rows are inserted one by one, a failure
            // part way through leaves the rows already inserted in the staging table.
            try
            {
                // These two early exits write an alert script into the response with
                // Response.Write, while the other messages on the page go through FineUI
                // notifications.
                if (!this.FileExcel.HasFile)
                {
                    Response.Write("<script>alert('请您选择Excel文件')</script> ");
                    return;
                }
                // The extension is trimmed and lower-cased before the test, so "Book.XLS" passes
                // while ".xlsx" is rejected. This matches the Jet 4.0 provider with Excel 8.0
                // properties used below, which reads the binary workbook format.
                var ext = System.IO.Path.GetExtension(this.FileExcel.FileName).ToString().Trim().ToLower();
                if (ext != ".xls")
                {
                    Response.Write("<script>alert('只可以选择Excel文件')</script>");
                    return;
                }

                // The upload is saved under File\Excel\ below the application root, and the folder
                // is created on first use; the stored name is Funs.GetNewFileName plus the
                // original extension.
                string rootPath = Server.MapPath("~/");
                string newUrl = "File\\Excel\\";
                string uploadfilepath = rootPath + newUrl;// 获得文件路径;
                if (!Directory.Exists(uploadfilepath))
                {
                    Directory.CreateDirectory(uploadfilepath);
                }
                string excelName = uploadfilepath + BLL.Funs.GetNewFileName() + ext;
                this.FileExcel.PostedFile.SaveAs(excelName); //保存附件
                string strConn = string.Empty;
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                strConn += "Data Source=";
                strConn += excelName;
                strConn += ";Extended Properties=Excel 8.0;";

                OleDbConnection conn = null;
                OleDbDataAdapter adapter = null;
                DataTable schemaTable = new DataTable();
                DataSet pds = new DataSet();
                conn = new OleDbConnection(strConn);
                conn.Open();
                // The Tables schema lists the workbook's sheets. The TABLE_NAME of its first entry
                // becomes the table queried below, so only one sheet of a workbook is read.
                schemaTable = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                if (schemaTable != null && schemaTable.Rows.Count > 0)
                {
                    schemaTable.TableName = schemaTable.Rows[0]["TABLE_NAME"].ToString().Trim();//获取EXCEL存储的表名
                }

                // The sheet name is wrapped in square brackets because Jet sheet names normally
                // end in "$" and may contain spaces.
                string SQL = " SELECT *  FROM [" + schemaTable.TableName + "]";
                adapter = new OleDbDataAdapter(SQL, conn);
                // A command timeout of 3600 seconds, one hour, leaves room for large sheets.
                adapter.SelectCommand.CommandTimeout = 3600;
                adapter.Fill(pds, "m_tableName");

                // The adapter and connection are released before the rows are written and before
                // the saved workbook is deleted below.
                adapter.Dispose();
                conn.Close();
                conn.Dispose();
                // Only the first table of the filled DataSet is passed on; AddDatasetToSQL does
                // the row mapping, the inserts and the rebind.
                this.AddDatasetToSQL(pds.Tables[0]);

                if (!string.IsNullOrEmpty(excelName) && File.Exists(excelName))
                {
                    File.Delete(excelName);
                }

                // Clears the file field after a completed import.
                this.FileExcel.Reset();
            }
            catch (Exception ex)
            {
                ShowNotify(ex.Message, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Turns each sheet row into one staging record tagged with the current project, user, time
        /// and mode. Columns are read by position, not by header name, so the sheet's column order
        /// must follow the template for the active mode. A sheet with fewer columns than the
        /// mapping reads makes the DataRow indexer throw, which the caller's catch reports.
        /// </summary>
        private void AddDatasetToSQL(DataTable pds)
        {
            if (pds != null && pds.Rows.Count > 0)
            {
                int count = pds.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    // A row is staged only when its fourth column, which maps to Value4, is
                    // non-empty. Other rows, such as blank trailing lines, are skipped but still
                    // advance i, so RowNo stays aligned with the sheet.
                    if (!string.IsNullOrEmpty(pds.Rows[i][3].ToString()))
                    {
                        Model.HJGL_Sys_DataInTemp newData = new Model.HJGL_Sys_DataInTemp();
                        // A new TempId is generated per row and nothing checks for earlier copies,
                        // so importing the same sheet twice stages every row twice.
                        newData.TempId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_Sys_DataInTemp));
                        newData.ProjectId = this.CurrUser.LoginProjectId;
                        newData.UserId = this.CurrUser.UserId;
                        newData.Time = DateTime.Now;
                        newData.Type = IsPDMS;
                        // With the Jet default of treating the first sheet row as headers, data
                        // row i=0 is sheet row 2, so RowNo = i + 2 is the row number the user sees
                        // in Excel; for example, the tenth data row (i=9) is stored as 11.
                        newData.RowNo = i + 2;
                        // The first five columns map directly to Value1 through Value5 in both
                        // modes; Value1 to Value4 are the keys that submit later uses to find
                        // existing records.
                        newData.Value1 = pds.Rows[i][0].ToString();
                        newData.Value2 = pds.Rows[i][1].ToString();
                        newData.Value3 = pds.Rows[i][2].ToString();
                        newData.Value4 = pds.Rows[i][3].ToString();
                        newData.Value5 = pds.Rows[i][4].ToString();
                        // ISO mode copies columns 5 through 32 one-to-one into Value6 through
                        // Value33. PDMS mode reads only columns 5 through 17 and scatters them to
                        // the fields that submit validates, for example column 10 into Value35 and
                        // column 11 into Value13; fields it does not assign are left as
                        // constructed.
                        if (IsPDMS == "0")
                        {
                            // ISO文件模式
                            newData.Value6 = pds.Rows[i][5].ToString();
                            newData.Value7 = pds.Rows[i][6].ToString();
                            newData.Value8 = pds.Rows[i][7].ToString();
                            newData.Value9 = pds.Rows[i][8].ToString();
                            newData.Value10 = pds.Rows[i][9].ToString();
                            newData.Value11 = pds.Rows[i][10].ToString();
                            newData.Value12 = pds.Rows[i][11].ToString();
                            newData.Value13 = pds.Rows[i][12].ToString();
                            newData.Value14 = pds.Rows[i][13].ToString();
                            newData.Value15 = pds.Rows[i][14].ToString();
                            newData.Value16 = pds.Rows[i][15].ToString();
                            newData.Value17 = pds.Rows[i][16].ToString();
                            newData.Value18 = pds.Rows[i][17].ToString();
                            newData.Value19 = pds.Rows[i][18].ToString();
                            newData.Value20 = pds.Rows[i][19].ToString();
                            newData.Value21 = pds.Rows[i][20].ToString();
                            newData.Value22 = pds.Rows[i][21].ToString();
                            newData.Value23 = pds.Rows[i][22].ToString();
                            newData.Value24 = pds.Rows[i][23].ToString();
                            newData.Value25 = pds.Rows[i][24].ToString();
                            newData.Value26 = pds.Rows[i][25].ToString();
                            newData.Value27 = pds.Rows[i][26].ToString();
                            newData.Value28 = pds.Rows[i][27].ToString();
                            newData.Value29 = pds.Rows[i][28].ToString();
                            newData.Value30 = pds.Rows[i][29].ToString();
                            newData.Value31 = pds.Rows[i][30].ToString();
                            newData.Value32 = pds.Rows[i][31].ToString();
                            newData.Value33 = pds.Rows[i][32].ToString();
                        }
                        else
                        {
                            // PDMS文件模式
                            newData.Value7 = pds.Rows[i][5].ToString();
                            newData.Value20 = pds.Rows[i][6].ToString();
                            newData.Value15 = pds.Rows[i][7].ToString();
                            newData.Value21 = pds.Rows[i][8].ToString();
                            newData.Value23 = pds.Rows[i][9].ToString();
                            // Value35 is read on submit only in PDMS mode, as the nominal diameter
                            // for the size, the weld-method choice, the description text and the
                            // check against the schedule table.
                            newData.Value35 = pds.Rows[i][10].ToString();
                            newData.Value13 = pds.Rows[i][11].ToString();
                            newData.Value18 = pds.Rows[i][12].ToString();
                            newData.Value19 = pds.Rows[i][13].ToString();
                            newData.Value24 = pds.Rows[i][14].ToString();
                            newData.Value34 = pds.Rows[i][15].ToString();
                            newData.Value8 = pds.Rows[i][16].ToString();              
                            newData.Value28 = pds.Rows[i][17].ToString();
                        }
                        // Each record is inserted as soon as it is built, so rows processed before
                        // a failing row stay staged.
                        BLL.DataInTempService.AddDataInTemp(newData);
                    }
                }
                // BindGrid runs once, after the whole sheet has been processed.
                BindGrid();
                ShowNotify("数据已导入临时表！", MessageBoxIcon.Success);
            }
            else
            {
                // An empty or null table only shows a message, and nothing is written.
                ShowNotify("导入数据为空！", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // These are the lookup sources for submit. Units are limited to those linked to the
            // login project through Project_Unit and installations to the login project, while the
            // other code tables are read without a project filter. Lookups below match the staging
            // text exactly against a code column, except the PDMS component and weld-method
            // lookups, which use Contains.
            var units = from x in Funs.DB.Base_Unit
                        join y in Funs.DB.Project_Unit
                             on x.UnitId equals y.UnitId
                        where y.ProjectId == this.CurrUser.LoginProjectId
                        select x;
            var installs = from x in Funs.DB.Project_Installation
                           where x.ProjectId == this.CurrUser.LoginProjectId
                           select x;
            var steels = from x in Funs.DB.HJGL_BS_Steel
                          select x;

            var NDTRates = from x in Funs.DB.HJGL_BS_NDTRate
                            select x;

            var jointTypes = from x in Funs.DB.HJGL_BS_JointType
                              select x;

            var weldMethods = from x in Funs.DB.HJGL_BS_WeldMethod
                               select x;

            var weldMaterials = from x in Funs.DB.HJGL_BS_WeldMaterial
                                 select x;

            var services = from x in Funs.DB.HJGL_BS_Service
                            select x;

            var slopes = from x in Funs.DB.HJGL_BS_SlopeType
                          select x;

            var isoClasses = from x in Funs.DB.HJGL_BS_IsoClass
                              select x;

            var components = from x in Funs.DB.HJGL_BS_Component
                              select x;

            var schTabs = from x in Funs.DB.HJGL_BS_SchTab
                           select x;

            // Only this user's staging rows for the current project and mode are submitted, and
            // each row is handled on its own, so an invalid row does not stop the rows after it.
            var datas = from x in Funs.DB.HJGL_Sys_DataInTemp
                        where x.ProjectId == this.CurrUser.LoginProjectId && x.UserId == this.CurrUser.UserId && x.Type == IsPDMS
                        select x;
            // Counts rows that passed validation and were written; the count is shown in the final
            // message.
            int success = 0;
            foreach (var tempData in datas)
            {
                if (tempData != null)
                {
                    // Collects every problem found for the row, each message ending in a
                    // separator, so a row with several bad fields reports all of them at once; it
                    // stays empty only when every check passes.
                    string errInfo = string.Empty;
                    // An existing joint is identified by unit code, installation code, pipeline
                    // number and joint number together, and the same four values are used again
                    // later to choose between insert and update.
                    var jointInfoAndIsoInfo = Funs.DB.HJGL_View_JointInfoAndIsoInfo.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.InstallationCode ==  tempData.Value2 && x.ISO_IsoNo == tempData.Value3 && x.JOT_JointNo == tempData.Value4);
                    // Rows with no matching joint are always validated. Rows whose joint already
                    // exists are validated and written again only when ckUpdate is checked;
                    // otherwise they get an "already exists" message and stay in staging.
                    if (jointInfoAndIsoInfo == null || ckUpdate.Checked)
                    {
                        // Fresh entity objects are filled field by field; anything the row does
                        // not supply is left as constructed when they are passed to the add or
                        // update call.
                        Model.HJGL_PW_IsoInfo isoInfo = new Model.HJGL_PW_IsoInfo();
                        Model.HJGL_PW_JointInfo jointInfo = new Model.HJGL_PW_JointInfo();

                        #region 管线信息
                        // Value1 is a required unit code that must match a unit linked to the
                        // project, and its UnitId becomes the pipeline's BSU_ID.
                        if (!string.IsNullOrEmpty(tempData.Value1))
                        {
                            var unit = units.FirstOrDefault(x => x.UnitCode == tempData.Value1);
                            if (unit == null)
                            {
                                errInfo += "单位代码[" + tempData.Value1 + "]不存在；";
                            }
                            else
                            {
                                isoInfo.BSU_ID = unit.UnitId;
                            }
                        }
                        else
                        {
                            errInfo += "单位代码为必填项；";
                        }

                        // Value2 is required. The installation lookup runs only when the unit code
                        // resolves, so a bad unit reports only the unit error for that row. The
                        // installation is then found among the project's installations by its code
                        // alone.
                        if (!string.IsNullOrEmpty(tempData.Value2))
                        {
                            var unit = units.FirstOrDefault(x => x.UnitCode == tempData.Value1);
                            if (unit != null)
                            {
                                var install = installs.FirstOrDefault(x => x.InstallationCode == tempData.Value2);
                                if (install == null)
                                {
                                    errInfo += "装置号[" + tempData.Value2 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.InstallationId = install.InstallationId;
                                }
                            }
                        }
                        else
                        {
                            errInfo += "工区编号为必填项；";
                        }

                        // Pipeline and joint numbers, Value3 and Value4, are only checked for
                        // presence and are copied as text.
                        if (string.IsNullOrEmpty(tempData.Value3))
                        {
                            errInfo += "管线代号此项为必填项！";
                        }
                        else
                        {
                            isoInfo.ISO_IsoNo = tempData.Value3;
                        }

                        if (string.IsNullOrEmpty(tempData.Value4))
                        {
                            errInfo += "焊口代号此项为必填项！";
                        }
                        else
                        {
                            jointInfo.JOT_JointNo = tempData.Value4;
                        }

                        // Material 1, Value5, is required and sets STE_ID on both the pipeline and
                        // the joint; in PDMS mode this STE_ID is also an input to the
                        // weld-material pairing further down.
                        if (!string.IsNullOrEmpty(tempData.Value5))
                        {
                            var steel = steels.FirstOrDefault(x => x.STE_Code == tempData.Value5);
                            if (steel == null)
                            {
                                errInfo += "材质1[" + tempData.Value5 + "]不存在；";
                            }
                            else
                            {
                                isoInfo.STE_ID = steel.STE_ID;
                                jointInfo.STE_ID = steel.STE_ID;
                            }
                        }
                        else
                        {
                            errInfo += "材质1为必填项；";
                        }

                        // The joint type code in Value8 is required in both modes; in PDMS mode
                        // Value8 also decides the slope type below.
                        if (!string.IsNullOrEmpty(tempData.Value8))
                        {
                            var jointType = jointTypes.FirstOrDefault(x => x.JOTY_Code == tempData.Value8);
                            if (jointType == null)
                            {
                                errInfo += "焊缝类型代号[" + tempData.Value8 + "]不存在；";
                            }
                            else
                            {
                                jointInfo.JOTY_ID = jointType.JOTY_ID;
                            }
                        }
                        else
                        {
                            errInfo += "焊缝类型代号为必填项；";
                        }

                        // Value13 is required and stored as text in JOT_Sch.
                        if (string.IsNullOrEmpty(tempData.Value13))
                        {
                            errInfo += "壁厚此项为必填项！";
                        }
                        else
                        {
                            jointInfo.JOT_Sch = tempData.Value13;
                        }

                        // Numeric fields like this are optional: an empty value is skipped, and
                        // text that Convert.ToDecimal cannot parse under the server's current
                        // culture adds an error instead of throwing. With "." as the decimal
                        // separator, "1.6" sets ISO_TestPress to 1.6, while "1.6MPa" adds a
                        // test-pressure error.
                        if (!string.IsNullOrEmpty(tempData.Value15))
                        {
                            try
                            {
                                decimal testPress = Convert.ToDecimal(tempData.Value15);
                                isoInfo.ISO_TestPress = testPress;
                            }
                            catch (Exception)
                            {
                                errInfo += "试验压力[" + tempData.Value15 + "]错误；";
                            }
                        }

                        // The medium code in Value18 and the pipeline class in Value23 are
                        // optional, but when given they must exist in their code tables.
                        if (!string.IsNullOrEmpty(tempData.Value18))
                        {
                            var service = services.FirstOrDefault(x => x.SER_Code == tempData.Value18);
                            if (service == null)
                            {
                                errInfo += "介质代号[" + tempData.Value18 + "]不存在；";
                            }
                            else
                            {
                                isoInfo.SER_ID = service.SER_ID;
                            }
                        }

                        if (!string.IsNullOrEmpty(tempData.Value20))
                        {
                            try
                            {
                                decimal designPress = Convert.ToDecimal(tempData.Value20);
                                isoInfo.ISO_DesignPress = designPress;
                            }
                            catch (Exception)
                            {
                                errInfo += "设计压力[" + tempData.Value20 + "]错误；";
                            }
                        }

                        if (!string.IsNullOrEmpty(tempData.Value21))
                        {
                            try
                            {
                                decimal designTemperature = Convert.ToDecimal(tempData.Value21);
                                isoInfo.ISO_DesignTemperature = designTemperature;
                            }
                            catch (Exception)
                            {
                                errInfo += "设计温度[" + tempData.Value21 + "]错误；";
                            }
                        }

                        if (!string.IsNullOrEmpty(tempData.Value23))
                        {
                            var isoClass = isoClasses.FirstOrDefault(x => x.ISC_IsoCode == tempData.Value23);
                            if (isoClass == null)
                            {
                                errInfo += "管线等级代号[" + tempData.Value23 + "]不存在；";
                            }
                            else
                            {
                                isoInfo.ISC_ID = isoClass.ISC_ID;
                            }
                        }

                        // Component 1, Value24, is checked here by exact code in both modes; in
                        // PDMS mode a later lookup by name can replace the id set here.
                        if (!string.IsNullOrEmpty(tempData.Value24))
                        {
                            var component1 = components.FirstOrDefault(x => x.COM_Code == tempData.Value24);
                            if (component1 == null)
                            {
                                errInfo += "组件一代号[" + tempData.Value24 + "]不存在；";
                            }
                            else
                            {
                                jointInfo.JOT_Component1 = component1.COM_ID;
                            }
                        }
                        #endregion

                        // The ISO branch validates the extra joint fields that the ISO sheet
                        // supplies. The PDMS branch instead fills those fields from fixed defaults
                        // and derives them from Value8, Value13 and Value35.
                        if (IsPDMS == "0")
                        {
                            #region 焊口信息
                            // Material 2 is optional and only sets STE_ID2.
                            if (!string.IsNullOrEmpty(tempData.Value6))
                            {
                                var steel = steels.FirstOrDefault(x => x.STE_Code == tempData.Value6);
                                if (steel == null)
                                {
                                    errInfo += "材质2[" + tempData.Value6 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.STE_ID2 = steel.STE_ID;
                                }
                            }

                            if (!string.IsNullOrEmpty(tempData.Value9))
                            {
                                // Weld area accepts exactly two texts and stores a one-letter
                                // code: "安装" becomes "F" and "预制" becomes "S". Any other text,
                                // including the same word with extra spaces, is rejected.
                                if (tempData.Value9 != "安装" && tempData.Value9 != "预制")
                                {
                                    errInfo += "焊接区域[" + tempData.Value9 + "]不存在；";
                                }
                                else
                                {
                                    if (tempData.Value9 == "安装")
                                    {
                                        jointInfo.WLO_Code = "F";
                                    }
                                    else
                                    {
                                        jointInfo.WLO_Code = "S";
                                    }
                                }
                            }
                            else
                            {
                                errInfo += "焊接区域为必填项；";
                            }

                            // Joint attribute must be "固定" or "活动" and is stored unchanged.
                            if (!string.IsNullOrEmpty(tempData.Value10))
                            {
                                if (tempData.Value10 != "固定" && tempData.Value10 != "活动")
                                {
                                    errInfo += "焊口属性[" + tempData.Value10 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JOT_JointAttribute = tempData.Value10;
                                }
                            }
                            else
                            {
                                errInfo += "焊口属性为必填项；";
                            }

                            // Size, Value11, is required and must parse as a decimal, for example
                            // "2.5".
                            if (!string.IsNullOrEmpty(tempData.Value11))
                            {
                                try
                                {
                                    decimal size = Convert.ToDecimal(tempData.Value11);
                                    jointInfo.JOT_Size = size;
                                }
                                catch (Exception)
                                {
                                    errInfo += "寸径数[" + tempData.Value11 + "]错误；";
                                }
                            }
                            else
                            {
                                errInfo += "寸径数为必填项；";
                            }

                            if (string.IsNullOrEmpty(tempData.Value12))
                            {
                                errInfo += "规格此项为必填项！";
                            }
                            else
                            {
                                jointInfo.JOT_JointDesc = tempData.Value12;
                            }

                            // Weld method, Value14, is required and matched exactly by code.
                            if (!string.IsNullOrEmpty(tempData.Value14))
                            {
                                var weldMethod = weldMethods.FirstOrDefault(x => x.WME_Code == tempData.Value14);
                                if (weldMethod == null)
                                {
                                    errInfo += "焊接方法代号[" + tempData.Value14 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.WME_ID = weldMethod.WME_ID;
                                }
                            }
                            else
                            {
                                errInfo += "焊接方法代号为必填项；";
                            }

                            if (!string.IsNullOrEmpty(tempData.Value16))
                            {
                                // Both consumables come from the same table and are told apart by
                                // WMT_MatType. The code in Value16 must belong to a type "2"
                                // record and goes to JOT_WeldMat, while the code in Value17 must
                                // belong to a type "1" record and goes to JOT_WeldSilk. A code
                                // that exists only under the other type is reported as missing.
                                var weldMeterial = weldMaterials.FirstOrDefault(x => x.WMT_MatCode == tempData.Value16 && x.WMT_MatType == "2");
                                if (weldMeterial == null)
                                {
                                    errInfo += "焊条代号[" + tempData.Value16 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JOT_WeldMat = weldMeterial.WMT_ID;
                                }
                            }

                            if (!string.IsNullOrEmpty(tempData.Value17))
                            {
                                var weldMeterial = weldMaterials.FirstOrDefault(x => x.WMT_MatCode == tempData.Value17 && x.WMT_MatType == "1");
                                if (weldMeterial == null)
                                {
                                    errInfo += "焊丝代号[" + tempData.Value17 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JOT_WeldSilk = weldMeterial.WMT_ID;
                                }
                            }

                            // The slope code in Value22 is required in ISO mode.
                            if (!string.IsNullOrEmpty(tempData.Value22))
                            {
                                var slope = slopes.FirstOrDefault(x => x.JST_Code == tempData.Value22);
                                if (slope == null)
                                {
                                    errInfo += "坡口代号[" + tempData.Value22 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JST_ID = slope.JST_ID;
                                }
                            }
                            else
                            {
                                errInfo += "坡口代号必填项；";
                            }

                            // Component 2 is optional, and in ISO mode the two components can
                            // differ.
                            if (!string.IsNullOrEmpty(tempData.Value25))
                            {
                                var component2 = components.FirstOrDefault(x => x.COM_Code == tempData.Value25);
                                if (component2 == null)
                                {
                                    errInfo += "组件二代号[" + tempData.Value25 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JOT_Component2 = component2.COM_ID;
                                }
                            }

                            if (!string.IsNullOrEmpty(tempData.Value29))
                            {
                                try
                                {
                                    decimal PrepareTemp = Convert.ToDecimal(tempData.Value29);
                                    jointInfo.JOT_PrepareTemp = PrepareTemp;
                                }
                                catch (Exception)
                                {
                                    errInfo += "预热温度[" + tempData.Value29 + "]错误；";
                                }
                            }

                            // "是" sets IS_Proess to "1" and "否" sets it to "0"; an empty value
                            // leaves it unset, and any other text adds an error.
                            if (!string.IsNullOrEmpty(tempData.Value30))
                            {
                                if (tempData.Value30 != "是" && tempData.Value30 != "否")
                                {
                                    errInfo += "是否热处理[" + tempData.Value30 + "]错误；";
                                }
                                else
                                {
                                    if (tempData.Value30 == "是")
                                    {
                                        jointInfo.IS_Proess = "1";
                                    }
                                    else
                                    {
                                        jointInfo.IS_Proess = "0";
                                    }
                                }
                            }

                            // Welding position must be one of eleven fixed codes, compared
                            // case-sensitively, so "1g" or "2fr" is reported as unknown.
                            if (!string.IsNullOrEmpty(tempData.Value31))
                            {
                                if (tempData.Value31 != "1G" &&
                                    tempData.Value31 != "2G" &&
                                    tempData.Value31 != "3G" &&
                                    tempData.Value31 != "4G" &&
                                    tempData.Value31 != "5G" &&
                                    tempData.Value31 != "6G" &&
                                    tempData.Value31 != "1F" &&
                                    tempData.Value31 != "2F" &&
                                    tempData.Value31 != "2FR" &&
                                    tempData.Value31 != "4F" &&
                                    tempData.Value31 != "5F"
                                    )
                                {
                                    errInfo += "焊接位置[" + tempData.Value31 + "]不存在；";
                                }
                                else
                                {
                                    jointInfo.JOT_Location = tempData.Value31;
                                }
                            }
                            else
                            {
                                errInfo += "焊接位置必填项；";
                            }

                            // Outside diameter is optional and parsed like the other decimals.
                            if (!string.IsNullOrEmpty(tempData.Value32))
                            {
                                try
                                {
                                    decimal dia = Convert.ToDecimal(tempData.Value32);
                                    jointInfo.JOT_Dia = dia;
                                }
                                catch (Exception)
                                {
                                    errInfo += "外径[" + tempData.Value32 + "]错误；";
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            #region PDMS文件
                            // 施工类型
                            if (tempData.Value8 == "BW")
                            {
                                // Slope type follows the joint type: "BW" selects the slope coded
                                // "V" and "SW" the one coded "I". Any other Value8 leaves JST_ID
                                // unset, and a missing slope record is not reported as an error.
                                var i = slopes.FirstOrDefault(x => x.JST_Code == "V");
                                if (i != null)
                                {
                                    jointInfo.JST_ID = i.JST_ID;
                                }
                            }
                            if (tempData.Value8 == "SW")
                            {
                                var i = slopes.FirstOrDefault(x => x.JST_Code == "I");
                                if (i != null)
                                {
                                    jointInfo.JST_ID =i.JST_ID;
                                }
                            }

                            // 默认活动口，焊接区域默认预制
                            jointInfo.WLO_Code = "S";
                            // Weld area, joint attribute and position are fixed in PDMS mode, at
                            // "S", "活动" and "1G" for every row.
                            jointInfo.JOT_JointAttribute = "活动";

                            // 焊接位置默认为1G                   
                            jointInfo.JOT_Location = "1G";

                            // 寸径数
                            jointInfo.JOT_Size = BLL.HJGL_ControlService.GetSizeByDn(tempData.Value35);

                            // 焊接方法默认
                            if (BLL.Funs.GetNewIntOrZero(tempData.Value35) <= 50)
                            {
                                // Size comes from HJGL_ControlService.GetSizeByDn on Value35, and
                                // the weld method is chosen from the same number. A value of 50 or
                                // less picks the first method whose code contains GTAW, and a
                                // larger one picks the first whose code contains both GTAW and
                                // SMAW; for example, "50" takes the first branch and "80" the
                                // second. If no method matches, WME_ID stays unset and no error is
                                // added.
                                var i = weldMethods.FirstOrDefault(x => x.WME_Code.Contains("GTAW"));
                                if (i != null)
                                {
                                    jointInfo.WME_ID = i.WME_ID;
                                }
                            }
                            else
                            {
                                var i = weldMethods.FirstOrDefault(x => x.WME_Code.Contains("GTAW") && x.WME_Code.Contains("SMAW"));
                                if (i != null)
                                {
                                    jointInfo.WME_ID = i.WME_ID;
                                }
                            }

                            // 规格= 公称直径+“x”+壁厚 
                            if (!string.IsNullOrEmpty(tempData.Value35) && !string.IsNullOrEmpty(tempData.Value13))
                            {
                                // The description joins diameter and wall thickness with the
                                // multiplication sign, so "100" and "6" give "100×6"; it is set
                                // only when both values are present.
                                jointInfo.JOT_JointDesc = tempData.Value35 + "×" + tempData.Value13;
                            }

                            // 壁厚
                            if (!string.IsNullOrEmpty(tempData.Value13))
                            {
                                jointInfo.JOT_Sch = tempData.Value13;
                            }

                            // 焊接材料一致
                            var model = BLL.HJGL_MaterialCompareService.GetMaterialCompare(jointInfo.STE_ID, jointInfo.WME_ID);
                            // The consumables come from a material-pairing lookup keyed by the
                            // material and weld method chosen above, so this call has to stay
                            // after both are set; when no pairing is found, both consumable fields
                            // stay unset.
                            if (model != null)
                            {
                                // WMT_ID1 goes to the wire field and WMT_ID2 to the electrode
                                // field.
                                jointInfo.JOT_WeldSilk = model.WMT_ID1;
                                jointInfo.JOT_WeldMat = model.WMT_ID2;
                            }

                            // 组件一二一致
                            if (!string.IsNullOrEmpty(tempData.Value24))
                            {
                                // Here components are matched by name containing Value24 instead
                                // of by code, and the first match fills both component fields,
                                // replacing the code-based id set earlier.
                                var component = components.FirstOrDefault(x => x.COM_Name.Contains(tempData.Value24));
                                if (component != null)
                                {
                                    jointInfo.JOT_Component1 = component.COM_ID;
                                    jointInfo.JOT_Component2 = jointInfo.JOT_Component1;
                                }
                            }

                            // 验证公称直径是否填写错误
                            if (!string.IsNullOrEmpty(tempData.Value35))
                            {
                                // Value35 is optional, but when present it must equal a BST_DN
                                // value in the schedule table and also parse as an Int32; the
                                // parsed number is not kept, because the conversion serves only as
                                // a check.
                                var shtab = schTabs.FirstOrDefault(x => x.BST_DN == tempData.Value35);
                                if (shtab == null)
                                {
                                    errInfo += "公称直径[" + tempData.Value35 + "]基础表中不存在错误；";
                                }
                                else
                                {
                                    try
                                    {
                                        Int32 DN = Convert.ToInt32(tempData.Value35);
                                    }
                                    catch (Exception)
                                    {
                                        errInfo += "公称直径[" + tempData.Value35 + "]错误；";
                                    }
                                }
                            }
                            #endregion
                        }

                        // Writes happen only for rows with no errors. The pipeline is written
                        // first because the joint needs its ISO_ID.
                        if (string.IsNullOrEmpty(errInfo))
                        {
                            isoInfo.ProjectId = this.CurrUser.LoginProjectId;
                            jointInfo.ProjectId = this.CurrUser.LoginProjectId;
                            // The pipeline is matched by unit, installation and pipeline number
                            // without the joint number. Several staging rows for one pipeline
                            // therefore share one pipeline record, and each of those rows that
                            // gets written updates it with its own values.
                            var iso = Funs.DB.HJGL_View_JointInfoAndIsoInfo.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.InstallationCode == tempData.Value2 && x.ISO_IsoNo == tempData.Value3);
                            if (iso != null)
                            {
                                // 更新管线信息
                                isoInfo.ISO_ID = iso.ISO_ID;
                                // Both objects receive the existing ISO_ID, so the update targets
                                // that pipeline and the joint is attached to it.
                                jointInfo.ISO_ID = iso.ISO_ID;
                                BLL.HJGL_PW_IsoInfoService.UpdateIsoInfo(isoInfo);
                            }
                            else
                            {
                                // 添加管线信息
                                isoInfo.ISO_ID = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_PW_IsoInfo));
                                // A new pipeline gets a freshly generated id, and the joint
                                // references it.
                                jointInfo.ISO_ID = isoInfo.ISO_ID;
                                BLL.HJGL_PW_IsoInfoService.AddIsoInfo(isoInfo);
                            }

                            // The joint lookup is repeated after the pipeline write, using all
                            // four keys, to choose between insert and update.
                            var j = Funs.DB.HJGL_View_JointInfoAndIsoInfo.FirstOrDefault(x => x.ProjectId == this.CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.InstallationCode == tempData.Value2 && x.ISO_IsoNo == tempData.Value3 && x.JOT_JointNo == tempData.Value4);
                            if (j == null)
                            {
                                // 添加焊口信息
                                jointInfo.JOT_ID = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_PW_JointInfo));
                                BLL.HJGL_PW_JointInfoService.AddJointInfo(jointInfo);
                            }
                            else
                            {
                                // An existing joint is overwritten only when its DReportID is
                                // empty; otherwise the joint is left as it is, yet the staging row
                                // is still deleted and counted as a success below.
                                if (string.IsNullOrEmpty(j.DReportID))
                                {
                                    // 更新焊口信息
                                    jointInfo.JOT_ID = j.JOT_ID;
                                    BLL.HJGL_PW_JointInfoService.UpdateJointInfo(jointInfo);
                                }                         
                            }
                            // Each committed row is removed from staging at once, so the rows left
                            // afterwards are the ones that failed validation or already existed.
                            BLL.DataInTempService.DeleteDataInTempByDataInTempID(tempData.TempId);
                            success++;
                        }
                    }
                    else
                    {
                        // When the joint exists and ckUpdate is off, the row is not validated at
                        // all; it only receives this message.
                        errInfo = "该条记录已存在于管线、焊口信息表中。";
                    }
                    if (!string.IsNullOrEmpty(errInfo))
                    {
                        // The collected messages are saved into ToopValue, replacing any earlier
                        // message, and BindGrid colours and counts rows by this field; a row that
                        // later passes is deleted instead of having its message cleared.
                        tempData.ToopValue = errInfo;
                        BLL.DataInTempService.UpdateDataInTemp(tempData);
                    }
                }
            }
            // The count covers only the rows written in this run; failed rows remain in the grid
            // with their messages.
            ShowNotify("提交操作已完成，成功提交" + success.ToString() + "条数据到管线焊口表！", MessageBoxIcon.Success);
            BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 清除临时数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAllDelete_Click(object sender, EventArgs e)
        {
            // Clears every staging row of this user and project for the current mode only; rows
            // staged in the other mode are kept.
            BLL.DataInTempService.DeleteDataInTempByProjectIdUserId(this.CurrUser.LoginProjectId, this.CurrUser.UserId, IsPDMS);
            BindGrid();
            ShowNotify("删除成功！", MessageBoxIcon.Success);
            // The label is blanked after BindGrid has already refilled it.
            this.lbDataCout.Text = string.Empty;
        }
        #endregion

        #region 下载模板
        /// <summary>
        /// 模板下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnUpload_Click(object sender, EventArgs e)
        {
            // Each mode offers its own template file under File\Excel\HJGL_DataIn.
            if (IsPDMS == "0")
            {
                TemplateUpload(@"File\Excel\HJGL_DataIn\焊接数据导入模版(HJGL).xls");
            }
            else
            {
                TemplateUpload(@"File\Excel\HJGL_DataIn\PDMS导入模版.xls");
            }
        }

        /// <summary>
        /// 导入说明下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lkAchievements_Click(object sender, EventArgs e)
        {
            // The instructions document is the same in both modes.
            TemplateUpload(@"Doc\焊接数据导入说明.doc");
        }

        /// <summary>
        /// Streams a file below the application root as an attachment. The relative path is
        /// appended directly to the MapPath result, which ends in a separator, so the path must not
        /// start with a backslash.
        /// </summary>
        protected void TemplateUpload(string initTemplatePath)
        {
            string rootPath = Server.MapPath("~/");
            string initFullPath = rootPath + initTemplatePath;
            // Only the file-name part is sent to the browser, URL-encoded as UTF-8 so the Chinese
            // template names survive in the header; a space, for example, becomes "+".
            string newTemplatePath = Path.GetFileName(initTemplatePath);

            FileInfo fileInfo = new FileInfo(initFullPath);
            if (fileInfo.Exists)
            {
                // The Content-Length header and TransmitFile both use the size read from FileInfo,
                // so the whole file is sent starting at offset 0.
                long fileSize = fileInfo.Length;
                Response.Clear();
                Response.ContentType = "application/x-zip-compressed";
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(newTemplatePath, System.Text.Encoding.UTF8));
                //设置文件长度
                Response.AddHeader("Content-Length", fileSize.ToString());
                //读取要下载的文件
                Response.TransmitFile(initFullPath, 0, fileSize);
                //把缓冲区的信息输出
                Response.Flush();
                // Flush sends the buffered output and Close ends the connection, so none of the
                // normal page rendering follows the file bytes.
                Response.Close();
            }
            else
            {
                // A missing file only triggers a warning.
                ShowNotify("文件不存在！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region TextBox_TextChanged
        /// <summary>
        /// TextBox_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // All the search boxes share this handler, so editing any of them rebinds the grid
            // with all current filter values.
            this.BindGrid();
        }
        #endregion
    }
}
