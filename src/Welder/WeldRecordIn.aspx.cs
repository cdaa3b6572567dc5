/*
 * Lists, imports, deletes and exports welders' yearly welding performance records. BindGrid
 * queries WeldRecordIn joined to HJGL_BS_Welder, applies optional code and name filters and pages
 * the rows into Grid1. The search, paging, page-size, import and delete handlers all end by
 * calling it, so the grid shows the current table. Import saves an uploaded .xls, reads its first
 * sheet through Jet OLEDB and hands the rows to AddDatasetToSQL, which checks each welder before
 * inserting. Export packs one welder's year into fixed quarter-and-method slots of a
 * pipe-separated string and opens a report-print window with it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace FineUIPro.Web.Welder
{
    /// <summary>
    /// 详细表描述：焊接单位人员业绩
    /// </summary>
    public partial class WeldRecordIn : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on first load; postbacks rebind through their own handlers.
            if (!IsPostBack)
            {
                this.BindGrid();
            }
        }

        #endregion

        #region 绑定列表
        /// <summary>
        /// 绑定列表
        /// </summary>
        private void BindGrid()
        {
            // "where 1=1" lets each optional filter be appended as " AND ..." without tracking
            // whether a WHERE already exists. The left join keeps records whose WelderId matches
            // no welder, with the welder columns null.
            string strSql = @"select R.*,W.WED_Code,W.IdentityCard,W.WED_Name 
                             from WeldRecordIn R left join HJGL_BS_Welder W on R.WelderId=W.WED_ID where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Filters are passed as parameters, and the trimmed text is wrapped in % for a
            // substring match, so "12" matches code "A123". A blank or whitespace-only box adds no
            // condition.
            if (!string.IsNullOrEmpty(this.txtWelderCode.Text.Trim()))
            {
                strSql += " AND W.WED_Code LIKE @WED_Code";
                listStr.Add(new SqlParameter("@WED_Code", "%" + this.txtWelderCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWelderName.Text.Trim()))
            {
                strSql += " AND W.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name", "%" + this.txtWelderName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the rows the query returned, so the pager has a total to
            // work from.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // GetPagedDataTable receives Grid1, so the slice follows the grid's PageIndex and
            // PageSize; the paging handlers set those before calling BindGrid.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFind_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Export needs both a welder name and a year. The name is matched exactly (==), unlike
            // the LIKE used by the grid search.
            if (string.IsNullOrEmpty(this.txtWelderName.Text.Trim()))
            {
                Alert.ShowInTop("请输入焊工姓名！", MessageBoxIcon.Warning);
            }
            else if (string.IsNullOrEmpty(this.txtYear.Text.Trim()))
            {
                Alert.ShowInTop("请选择年份！", MessageBoxIcon.Warning);
            }
            else
            {
                string welderName = this.txtWelderName.Text.Trim();
                // Takes the first welder with exactly this name; its code and identity card fill
                // the report header.
                Model.HJGL_BS_Welder welder = BLL.Funs.DB.HJGL_BS_Welder.FirstOrDefault(x => x.WED_Name == welderName);
                // s is joined to month-day suffixes, so the box text has to be a bare year for
                // Convert.ToDateTime to parse; any other text throws a FormatException, which is
                // not caught in this method.
                string s = this.txtYear.Text.Trim();
                //1季度
                DateTime startDate1 = Convert.ToDateTime(s + "-01-01");
                // startDate1 to endDate1 spans the whole year and bounds the query below;
                // endDate11 closes the first quarter, and endDate1 also closes the fourth.
                DateTime endDate1 = Convert.ToDateTime(s + "-12-31");
                DateTime endDate11 = Convert.ToDateTime(s + "-3-31");
                //2季度
                DateTime startDate2 = Convert.ToDateTime(s + "-04-01");
                DateTime endDate2 = Convert.ToDateTime(s + "-6-30");
                //3季度
                DateTime startDate3 = Convert.ToDateTime(s + "-07-01");
                DateTime endDate3 = Convert.ToDateTime(s + "-9-30");
                //4季度
                DateTime startDate4 = Convert.ToDateTime(s + "-10-01");
                // The query is deferred, so Count and every FirstOrDefault below each run their
                // own database query.
                var records = from x in BLL.Funs.DB.WeldRecordIn
                              join y in BLL.Funs.DB.HJGL_BS_Welder
                              on x.WelderId equals y.WED_ID
                              where y.WED_Name == welderName && x.WeldingDate >= startDate1 && x.WeldingDate <= endDate1
                              select x;
                // If the welder has no record dated in the year, a warning is shown instead of the
                // print window.
                if (records.Count() > 0)
                {
                    //2行2列 特种设备焊接操作人员焊绩记录表(**年)
                    string varValue = string.Empty;
                    // The header takes four fields: the title with the year, the name, the welder
                    // code and the identity card.
                    varValue = "特种设备焊接操作人员焊绩记录表（" + s + "年）|" + welderName + "|" + welder.WED_Code + "|" + welder.IdentityCard;

                    #region
                    //4行1列
                    var records1 = records.Where(x => x.WeldingDate >= startDate1 && x.WeldingDate <= endDate11);
                    // Quarter subsets: April 1 to June 30, July 1 to September 30, and October 1
                    // to endDate1. Each narrows the whole-year query.
                    var records2 = records.Where(x => x.WeldingDate >= startDate2 && x.WeldingDate <= endDate2);
                    var records3 = records.Where(x => x.WeldingDate >= startDate3 && x.WeldingDate <= endDate3);
                    var records4 = records.Where(x => x.WeldingDate >= startDate4 && x.WeldingDate <= endDate1);

                    //4行2列
                    Model.WeldRecordIn x1 = records1.FirstOrDefault(x => x.WeldMothed == "GTAW");
                    // Each slot takes the first record in the quarter with that method. A hit
                    // appends four fields: qualified project code, welding date as yyyy-MM-dd
                    // (empty when missing), project code and weld joint.
                    if (x1 != null)
                    {
                        varValue += "|" + x1.QualifiedProjectCode + "|" + (x1.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x1.WeldingDate) : "")
                            + "|" + x1.ProjectCode + "|" + x1.WeldJoint;
                    }
                    else
                    {
                        // "||||" appends four empty fields, so every later slot stays at a fixed
                        // position whether or not this method has a record.
                        varValue += "||||";
                    }

                    //4行3列
                    Model.WeldRecordIn x2 = records1.FirstOrDefault(x => x.WeldMothed == "SMAW");
                    if (x2 != null)
                    {
                        varValue += "|" + x2.QualifiedProjectCode + "|" + (x2.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x2.WeldingDate) : "")
                            + "|" + x2.ProjectCode + "|" + x2.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行5列
                    Model.WeldRecordIn x3 = records1.FirstOrDefault(x => x.WeldMothed == "GMAW" || x.WeldMothed == "FCAW");
                    // GMAW and FCAW share one slot, filled by whichever matching record comes
                    // first.
                    if (x3 != null)
                    {
                        varValue += "|" + x3.QualifiedProjectCode + "|" + (x3.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x3.WeldingDate) : "")
                            + "|" + x3.ProjectCode + "|" + x3.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行11列
                    Model.WeldRecordIn x4 = records1.FirstOrDefault(x => x.WeldMothed == "SAW");
                    if (x4 != null)
                    {
                        varValue += "|" + x4.QualifiedProjectCode + "|" + (x4.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x4.WeldingDate) : "")
                            + "|" + x4.ProjectCode + "|" + x4.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行13列
                    Model.WeldRecordIn x5 = records1.FirstOrDefault(x => x.WeldMothed == "ESW");
                    if (x5 != null)
                    {
                        varValue += "|" + x5.QualifiedProjectCode + "|" + (x5.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x5.WeldingDate) : "")
                            + "|" + x5.ProjectCode + "|" + x5.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行2列
                    Model.WeldRecordIn x21 = records2.FirstOrDefault(x => x.WeldMothed == "GTAW");
                    // Second-quarter slots repeat the same five-method order as the first quarter:
                    // GTAW, SMAW, GMAW/FCAW, SAW, ESW.
                    if (x21 != null)
                    {
                        varValue += "|" + x21.QualifiedProjectCode + "|" + (x21.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x21.WeldingDate) : "")
                            + "|" + x21.ProjectCode + "|" + x21.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行3列
                    Model.WeldRecordIn x22 = records2.FirstOrDefault(x => x.WeldMothed == "SMAW");
                    if (x22 != null)
                    {
                        varValue += "|" + x22.QualifiedProjectCode + "|" + (x22.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x22.WeldingDate) : "")
                            + "|" + x22.ProjectCode + "|" + x22.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行5列
                    Model.WeldRecordIn x23 = records2.FirstOrDefault(x => x.WeldMothed == "GMAW" || x.WeldMothed == "FCAW");
                    if (x23 != null)
                    {
                        varValue += "|" + x23.QualifiedProjectCode + "|" + (x23.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x23.WeldingDate) : "")
                            + "|" + x23.ProjectCode + "|" + x23.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行11列
                    Model.WeldRecordIn x24 = records2.FirstOrDefault(x => x.WeldMothed == "SAW");
                    if (x24 != null)
                    {
                        varValue += "|" + x24.QualifiedProjectCode + "|" + (x24.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x24.WeldingDate) : "")
                            + "|" + x24.ProjectCode + "|" + x24.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行13列
                    Model.WeldRecordIn x25 = records2.FirstOrDefault(x => x.WeldMothed == "ESW");
                    if (x25 != null)
                    {
                        varValue += "|" + x25.QualifiedProjectCode + "|" + (x25.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x25.WeldingDate) : "")
                            + "|" + x25.ProjectCode + "|" + x25.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行2列
                    Model.WeldRecordIn x31 = records3.FirstOrDefault(x => x.WeldMothed == "GTAW");
                    // Third-quarter slots, in the same method order.
                    if (x31 != null)
                    {
                        varValue += "|" + x31.QualifiedProjectCode + "|" + (x31.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x31.WeldingDate) : "")
                            + "|" + x31.ProjectCode + "|" + x31.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行3列
                    Model.WeldRecordIn x32 = records3.FirstOrDefault(x => x.WeldMothed == "SMAW");
                    if (x32 != null)
                    {
                        varValue += "|" + x32.QualifiedProjectCode + "|" + (x32.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x32.WeldingDate) : "")
                            + "|" + x32.ProjectCode + "|" + x32.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行5列
                    Model.WeldRecordIn x33 = records3.FirstOrDefault(x => x.WeldMothed == "GMAW" || x.WeldMothed == "FCAW");
                    if (x33 != null)
                    {
                        varValue += "|" + x33.QualifiedProjectCode + "|" + (x33.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x33.WeldingDate) : "")
                            + "|" + x33.ProjectCode + "|" + x33.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行11列
                    Model.WeldRecordIn x34 = records3.FirstOrDefault(x => x.WeldMothed == "SAW");
                    if (x34 != null)
                    {
                        varValue += "|" + x34.QualifiedProjectCode + "|" + (x34.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x34.WeldingDate) : "")
                            + "|" + x34.ProjectCode + "|" + x34.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行13列
                    Model.WeldRecordIn x35 = records3.FirstOrDefault(x => x.WeldMothed == "ESW");
                    if (x35 != null)
                    {
                        varValue += "|" + x35.QualifiedProjectCode + "|" + (x35.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x35.WeldingDate) : "")
                            + "|" + x35.ProjectCode + "|" + x35.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行2列
                    Model.WeldRecordIn x41 = records4.FirstOrDefault(x => x.WeldMothed == "GTAW");
                    // Fourth-quarter slots, in the same method order; these are the last fields of
                    // the string.
                    if (x41 != null)
                    {
                        varValue += "|" + x41.QualifiedProjectCode + "|" + (x41.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x41.WeldingDate) : "")
                            + "|" + x41.ProjectCode + "|" + x41.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行3列
                    Model.WeldRecordIn x42 = records4.FirstOrDefault(x => x.WeldMothed == "SMAW");
                    if (x42 != null)
                    {
                        varValue += "|" + x42.QualifiedProjectCode + "|" + (x42.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x42.WeldingDate) : "")
                            + "|" + x42.ProjectCode + "|" + x42.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行5列
                    Model.WeldRecordIn x43 = records4.FirstOrDefault(x => x.WeldMothed == "GMAW" || x.WeldMothed == "FCAW");
                    if (x43 != null)
                    {
                        varValue += "|" + x43.QualifiedProjectCode + "|" + (x43.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x43.WeldingDate) : "")
                            + "|" + x43.ProjectCode + "|" + x43.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行11列
                    Model.WeldRecordIn x44 = records4.FirstOrDefault(x => x.WeldMothed == "SAW");
                    if (x44 != null)
                    {
                        varValue += "|" + x44.QualifiedProjectCode + "|" + (x44.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x44.WeldingDate) : "")
                            + "|" + x44.ProjectCode + "|" + x44.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }

                    //4行13列
                    Model.WeldRecordIn x45 = records4.FirstOrDefault(x => x.WeldMothed == "ESW");
                    if (x45 != null)
                    {
                        varValue += "|" + x45.QualifiedProjectCode + "|" + (x45.WeldingDate.HasValue ? string.Format("{0:yyyy-MM-dd}", x45.WeldingDate) : "")
                            + "|" + x45.ProjectCode + "|" + x45.WeldJoint;
                    }
                    else
                    {
                        varValue += "||||";
                    }
                    #endregion

                    // The finished string always has 84 pipe-separated fields: 4 header fields
                    // plus 4 quarters × 5 slots × 4 fields. UrlEncodeUnicode makes the Chinese
                    // text and the bars safe to carry in the query string.
                    varValue = System.Web.HttpUtility.UrlEncodeUnicode(varValue);
                    // The report template id comes from ExcelOutputService, looked up for the
                    // current user's unit and this page's menu id. replaceParameter is sent empty
                    // and projectId as 0.
                    PageContext.RegisterStartupScript(Window1.GetShowReference("../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId=" + BLL.ExcelOutputService.getOutPutModelByMenuId(this.CurrUser.UnitId, Const.WeldRecordIn_MenuId).PrintId + "&replaceParameter="
                            + string.Empty + "&varValue=" + varValue + "&projectId=0" + "&toKeyId=", "打印 - " + ""));
                }
                else
                {
                    Alert.ShowInTop("该焊工在所选年份无焊工焊绩可导出！", MessageBoxIcon.Warning);
                }
            }
        }

        #region Grid行点击事件
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {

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
            // The new page index must be set before rebinding, because BindGrid reads it when
            // slicing.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes from the dropdown's value text; a non-numeric value would make
            // Convert.ToInt32 throw.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region Excel导入

        /// <summary>
        /// 导入Exce按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            // Import requires the "导入" button permission for this menu.
            if (this.GetButtonPower("导入"))
            {
                try
                {
                    if (!this.FileExcel.HasFile)
                    {
                        Alert.ShowInTop("请您选择Excel文件！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Only ".xls" (Excel 97–2003) is accepted, the format the Jet 4.0 / Excel 8.0
                    // provider below opens. The check lowercases the extension, so ".XLS" passes
                    // and ".xlsx" is rejected.
                    string extension = Path.GetExtension(FileExcel.FileName).ToString().Trim().ToLower();
                    if (extension != ".xls")
                    {
                        Alert.ShowInTop("只可以选择Excel文件");
                        return;
                    }
                    //取得服务器上的文件路径，保存文件
                    string savePath = this.Server.MapPath("~/");
                    string SaveFile = savePath + @"File\Excel\";
                    if (!System.IO.Directory.Exists(SaveFile))
                    {
                        System.IO.Directory.CreateDirectory(SaveFile);
                    }
                    // The file gets a new name from GetNewFileName under File\Excel, and the
                    // folder is created on first use.
                    string path = SaveFile + BLL.Funs.GetNewFileName() + extension;
                    FileExcel.PostedFile.SaveAs(path);

                    string strCon = string.Empty;
                    // No HDR option is given, so the provider's default treats the first sheet row
                    // as column headers. That is why AddDatasetToSQL reports data row 0 as
                    // spreadsheet row 2.
                    strCon = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    strCon += "Data Source=";
                    strCon += path;
                    strCon += ";Extended Properties=Excel 8.0;";

                    OleDbConnection sqlCon = null;
                    OleDbDataAdapter sqlDa = null;
                    DataTable dtSchema = new DataTable();
                    DataSet ds = new DataSet();
                    //建立连接
                    sqlCon = new OleDbConnection(strCon);
                    sqlCon.Open();
                    // The schema lists the workbook's tables, and only the first entry's name is
                    // queried, so just one sheet is imported.
                    dtSchema = sqlCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (dtSchema != null && dtSchema.Rows.Count > 0)
                    {
                        dtSchema.TableName = dtSchema.Rows[0]["TABLE_NAME"].ToString().Trim();
                    }

                    //查询数据
                    string sqlStr = " SELECT *  FROM [" + dtSchema.TableName + "]";
                    sqlDa = new OleDbDataAdapter(sqlStr, sqlCon);
                    // A one-hour command timeout allows large sheets to load.
                    sqlDa.SelectCommand.CommandTimeout = 3600;
                    sqlDa.Fill(ds, "m_tableName");
                    sqlDa.Dispose();

                    // The connection is closed before the rows are processed and before
                    // File.Delete, which releases the provider's hold on the file.
                    sqlCon.Close();
                    sqlCon.Dispose();
                    //数据添加进SQL数据库中
                    this.AddDatasetToSQL(ds.Tables[0]);
                    //删除上传的文件
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    // Clears the upload control so a later postback does not resubmit the same
                    // file.
                    this.FileExcel.Reset();
                }
                catch (Exception ex)
                {
                    // Any exception in the import is shown as a notification and nothing is
                    // rethrown; rows already inserted before it stay saved.
                    ShowNotify(ex.Message, MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// 数据添加进SQL数据库中
        /// </summary>
        /// <param name="pds">DataSet</param>
        private void AddDatasetToSQL(DataTable pds)
        {
            string errorInfos = string.Empty;
            string errorInfo = string.Empty;
            // A null or empty table only shows the "empty data" notice.
            if (pds != null && pds.Rows.Count > 0)
            {
                int rowsCount = pds.Rows.Count;
                for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
                {
                    // Columns are read by position 0–5: welder code, method, qualified project
                    // code, welding date, project code and weld joint. Header names are ignored.
                    string welderCode = pds.Rows[rowIndex][0].ToString().Trim();
                    string weldMothed = pds.Rows[rowIndex][1].ToString().Trim();
                    string qualifiedProjectCode = pds.Rows[rowIndex][2].ToString().Trim();
                    string weldingDate = pds.Rows[rowIndex][3].ToString().Trim();
                    string projectCode = pds.Rows[rowIndex][4].ToString().Trim();
                    string weldJoint = pds.Rows[rowIndex][5].ToString().Trim();


                    Model.WeldRecordIn newRecord = new Model.WeldRecordIn();
                    // The welder is looked up by exact code, first match. Rows with an unknown
                    // code are skipped with an error in the else branch.
                    Model.HJGL_BS_Welder newWelder = BLL.Funs.DB.HJGL_BS_Welder.FirstOrDefault(x => x.WED_Code == welderCode);
                    if (newWelder != null)
                    {
                        // A welder not on guard or with IsOAM false causes the row to be skipped
                        // with continue and noted as spreadsheet row rowIndex + 2.
                        if (newWelder.WED_IfOnGuard == false)
                        {
                            errorInfo += "第" + (rowIndex + 2).ToString() + "行,该焊工不在岗|";
                            continue;
                        }
                        if (newWelder.IsOAM == false)
                        {
                            errorInfo += "第" + (rowIndex + 2).ToString() + "行,该焊工不是从OA同步|";
                            continue;
                        }
                        newRecord.WelderId = newWelder.WED_ID;
                        newRecord.WeldMothed = weldMothed;
                        newRecord.QualifiedProjectCode = qualifiedProjectCode;
                        // An empty date leaves WeldingDate unset. An unparsable date adds an
                        // error, but there is no continue, so the row is still saved without a
                        // date.
                        if (!string.IsNullOrEmpty(weldingDate.ToString()))
                        {
                            try
                            {
                                newRecord.WeldingDate = Convert.ToDateTime(weldingDate);
                            }
                            catch (Exception)
                            {
                                errorInfo += "第" + (rowIndex + 2).ToString() + "行,焊接时间格式有误！|";
                            }
                        }
                        newRecord.ProjectCode = projectCode;
                        newRecord.WeldJoint = weldJoint;
                        // Each saved row gets a fresh id from SQLHelper before being inserted one
                        // by one through WeldRecordInService.
                        newRecord.WeldRecordInId = SQLHelper.GetNewID(typeof(Model.WeldRecordIn));
                        BLL.WeldRecordInService.AddWeldRecor(newRecord);
                    }
                    else
                    {
                        errorInfo += "第" + (rowIndex + 2).ToString() + "行,该焊工不存在于焊工表！|";
                        continue;
                    }

                }

                // Rebinds after the loop, so rows that were inserted show up even when other rows
                // failed.
                this.BindGrid();
                if (!string.IsNullOrEmpty(errorInfo))
                {
                    // Each error ends in "|", so the text is cut at the last bar. For example,
                    // "第3行,…|第5行,…|" becomes "第3行,…|第5行,…".
                    errorInfos = "未成功数据：" + errorInfo.Substring(0, errorInfo.LastIndexOf("|"));
                    Alert.ShowInParent("数据已导入！" + errorInfos, MessageBoxIcon.Warning);
                }
                else
                {
                    ShowNotify("数据导入成功！", MessageBoxIcon.Information);
                }
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Information);
            }
        }

        #endregion

        #region 导入模板

        /// <summary>
        /// 导入模板按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnUpload_Click(object sender, EventArgs e)
        {
            // Both lines name the same template. The first builds the full disk path, and the
            // second keeps just the file name for the download header.
            string newPath = Server.MapPath("~/") + @"File\Excel\HJGL_DataIn\特种设备焊工焊绩记录导入模板.xls";
            string fileName = Path.GetFileName("File\\Excel\\HJGL_DataIn\\特种设备焊工焊绩记录导入模板.xls");
            System.IO.FileInfo file = new System.IO.FileInfo(newPath);
            if (file.Exists)
            {
                long fileSize = file.Length;
                Response.Clear();
                Response.ContentType = "application/x-zip-compressed";
                // The file name is URL-encoded as UTF-8 so the Chinese name survives in the
                // Content-Disposition header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.AddHeader("Content-Length", fileSize.ToString());
                // Sends the whole file, from offset 0 to its length, then flushes and closes the
                // response so no page markup follows.
                Response.TransmitFile(newPath, 0, fileSize);
                Response.Flush();
                Response.Close();
            }
            else
            {
                ShowNotify("文件不存在！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With no rows selected, nothing is deleted and no message is shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the record id. Each record is
                        // fetched before deletion, and a notification is raised for every row
                        // actually deleted.
                        string Id = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.WeldRecordIn T = BLL.WeldRecordInService.GetWeldRecorById(Id);
                        if (T != null)
                        {
                            BLL.WeldRecordInService.DeleteWeldRecorById(Id);
                            ShowNotify("删除数据成功!（表格数据已重新绑定）");
                        }
                    }
                    // Rebinds once after all selected rows have been handled.
                    BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button">按钮名称</param>
        /// <returns>是否拥有该权限</returns>
        private bool GetButtonPower(string button)
        {
            // Permission is checked against the current user's login project, user id, this page's
            // menu id and the button's name.
            return CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, Const.WeldRecordIn_MenuId, button);
        }
    }
}
