/*
 * Imports welder records from an uploaded .xls workbook in three postback steps, with a template
 * download on the side. Audit saves the upload under File\Excel with a generated name and reads
 * its first sheet through Jet OLE DB. It then checks each row, keeping the joined error text in
 * session. Import reads the same file again, found through the name kept in hdFileName, and builds
 * HJGL_BS_Welder objects into a session list shown in Grid1. Save writes those objects whose code
 * check passes and deletes the file. Both Import and Save require the session error text to be
 * empty, and Save works only on what Import or Window2_Close left in the list.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using Model;
using BLL;
using System.Collections.Generic;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderIn : PageBase
    {
        #region 定义变量
        /// <summary>
        /// Static, yet the data is per user: each access reads the current request's session under
        /// its own key. When no list is stored, the getter stores a new empty one, so reads never
        /// return null. A first page load and each audit clear it, Import fills it, and Save reads
        /// it.
        /// </summary>
        public static List<Model.HJGL_BS_Welder> welders
        {
            get
            {
                var list = System.Web.HttpContext.Current.Session["WelderIn_welders"] as List<Model.HJGL_BS_Welder>;
                if (list == null)
                {
                    list = new List<Model.HJGL_BS_Welder>();
                    System.Web.HttpContext.Current.Session["WelderIn_welders"] = list;
                }
                return list;
            }
            set
            {
                System.Web.HttpContext.Current.Session["WelderIn_welders"] = value;
            }
        }

        /// <summary>
        /// Holds the validation messages from the last audit, joined by '|', kept in session. A
        /// missing value reads as empty. Import and Save proceed only while this is empty, so a
        /// failed audit blocks both until a clean audit replaces it.
        /// </summary>
        public static string errorInfos
        {
            get
            {
                return (System.Web.HttpContext.Current.Session["WelderIn_errorInfos"] as string) ?? string.Empty;
            }
            set
            {
                System.Web.HttpContext.Current.Session["WelderIn_errorInfos"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 文件路径
        /// </summary>
        private string initPath = "File\\Excel\\";

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first GET the page starts a fresh import. Clearing the stored file name, the
            // list and the errors drops anything an earlier visit in the same session left behind.
            if (!IsPostBack)
            {
                this.hdFileName.Text = string.Empty;
                if (welders != null)
                {
                    welders.Clear();
                }

                errorInfos = string.Empty;
            }
        }
        #endregion

        #region 文件审核
        /// <summary>
        /// 文件审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            try
            {
                // The audit is the first step. It saves the upload and validates it; it does not
                // create any welder objects.
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("请您选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }
                string extension = Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                // The extension is trimmed and lower-cased before comparing, so "A.XLS" passes
                // while ".xlsx" is refused. The Jet Excel 8.0 provider used below reads the older
                // binary workbook format.
                if (extension != ".xls")
                {
                    ShowNotify("只可以选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }

                // Cleared before the new file is read, so rows and errors from an earlier upload
                // cannot carry into this audit's result.
                if (welders != null)
                {
                    welders.Clear();
                }

                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                string txtPath = Server.MapPath("~/");
                string inFilePath = txtPath + this.initPath;
                // The upload folder under the application root is created on demand.
                if (!Directory.Exists(inFilePath))
                {
                    Directory.CreateDirectory(inFilePath);
                }

                // The file is stored under a generated name plus the extension, not the uploaded
                // name. That name is kept in the hidden field so the later Import and Save
                // postbacks can find the same file through GetExcelFilePath.
                this.hdFileName.Text = Funs.GetNewFileName() + extension;
                string excelPath = inFilePath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(excelPath);
                this.ImportXlsToData(txtPath + this.initPath + this.hdFileName.Text);
            }
            catch (Exception ex)
            {
                // Any exception from saving, reading or validating ends here as a warning showing
                // its message in quotes. This includes exceptions rethrown by ImportXlsToData.
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        ///  OleDb方式导入数据到Datatable
        /// </summary>
        /// <param name="fileName">文件名</param>
        private void ImportXlsToData(string fileName)
        {
            try
            {
                //连接Excel的字符串
                string strExcelConn = string.Empty;
                // Jet OLE DB with Excel 8.0 properties opens the saved workbook as a database in
                // which worksheets appear as tables.
                strExcelConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                strExcelConn += "Data Source=";
                strExcelConn += fileName;
                strExcelConn += ";Extended Properties=Excel 8.0;";
                //打开数据连接
                System.Data.OleDb.OleDbConnection myConn = null;
                System.Data.OleDb.OleDbDataAdapter myAdapter = null;
                DataTable dSchMa = new DataTable();
                DataSet ds = new DataSet();
                myConn = new System.Data.OleDb.OleDbConnection(strExcelConn);
                myConn.Open();
                // Only the first entry in the schema table is queried, so one sheet is read and
                // any other sheets are ignored.
                dSchMa = myConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                if (dSchMa != null && dSchMa.Rows.Count > 0)
                {
                    dSchMa.TableName = dSchMa.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string sSql = " SELECT *  FROM [" + dSchMa.TableName + "]";
                myAdapter = new System.Data.OleDb.OleDbDataAdapter(sSql, myConn);
                myAdapter.Fill(ds, "m_tableName");
                myAdapter.Dispose();
                myConn.Close();
                myConn.Dispose();

                // 11 is the column count the sheet is expected to have. AddDatasetToSQL only warns
                // when there are fewer.
                this.AddDatasetToSQL(ds.Tables[0], 11);
            }
            catch (Exception ex)
            {
                // Rethrown so the caller's catch in btnAudit_Click turns it into the user-facing
                // warning.
                throw ex;
            }
        }

        /// <summary>
        /// 添加Dataset数据
        /// </summary>
        /// <param name="pds"></param>
        /// <returns></returns>
        private bool AddDatasetToSQL(DataTable pds, int Cols)
        {
            string errors = string.Empty;
            int iColumns = pds.Columns.Count;
            // A short sheet produces a warning but execution does not return. The loop below still
            // reads columns up to index 7, and a missing column there throws, which reaches
            // btnAudit_Click's catch.
            if (iColumns < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + iColumns.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            // 行号
            int rowIndex = pds.Rows.Count;
            //【1】单位信息
            if (pds != null && rowIndex > 0)
            {
                // The query is defined once. Each FirstOrDefault below evaluates it again with the
                // row's name as the condition.
                var getUnitPackInfos = Funs.DB.Base_Unit.OrderBy(x => x.UnitCode);
                #region 遍历数据 验证
                // Columns 0 (unit, which must equal an existing UnitName exactly), 1 (code), 2
                // (name) and 5 (ID card) are required. Columns 4 and 7 may be empty but must parse
                // as dates when present. Columns 3, 6, 8, 9 and 10 are not checked here.
                for (int r = 0; r < rowIndex; r++)
                {
                    #region 单位
                    string col0 = pds.Rows[r][0].ToString();
                    if (!string.IsNullOrEmpty(col0))
                    {
                        Model.Base_Unit unit = getUnitPackInfos.FirstOrDefault(e => e.UnitName == col0);
                        if (unit == null)
                        {
                            // r + 2 turns the zero-based data row into the row number the user
                            // sees in the sheet. The first data row, r = 0, is reported as row 2,
                            // because the header row is not among the data rows.
                            errors += "第" + (r + 2).ToString() + "行,单位,[" + col0 + "]错误！|";
                        }
                    }
                    else
                    {
                        errors += "第" + (r + 2).ToString() + "行,单位,此项为必填项！|";
                    }
                    #endregion

                    #region 焊工代号
                    string col1 = pds.Rows[r][1].ToString();
                    if (string.IsNullOrEmpty(col1))
                    {
                        errors += "第" + (r + 2).ToString() + "行,焊工代号,此项为必填项！|";
                    }
                    #endregion

                    #region 焊工姓名
                    string col2 = pds.Rows[r][2].ToString();
                    if (string.IsNullOrEmpty(col2))
                    {
                        errors += "第" + (r + 2).ToString() + "行,焊工姓名,此项为必填项！|";
                    }
                    #endregion

                    #region 出生日期
                    string col4 = pds.Rows[r][4].ToString();
                    if (!string.IsNullOrEmpty(col4))
                    {
                        try
                        {
                            // The conversion serves only as a test, and the parsed value is
                            // discarded. A failure adds the row's error and the audit continues
                            // with the next field.
                            DateTime birthday = Convert.ToDateTime(col4);
                        }
                        catch (Exception)
                        {
                            errors += "第" + (r + 2).ToString() + "行,出生日期,[" + col4 + "]格式不正确！|";
                        }
                    }
                    #endregion

                    #region 身份证号码
                    string col5 = pds.Rows[r][5].ToString();
                    if (string.IsNullOrEmpty(col5))
                    {
                        errors += "第" + (r + 2).ToString() + "行,身份证号,此项为必填项！|";
                    }
                    #endregion

                    #region 有效期限
                    string col7 = pds.Rows[r][7].ToString();
                    if (!string.IsNullOrEmpty(col7))
                    {
                        try
                        {
                            DateTime limitDate = Convert.ToDateTime(col7);
                        }
                        catch (Exception)
                        {
                            errors += "第" + (r + 2).ToString() + "行,有效期限,[" + col7 + "]格式不正确！|";
                        }
                    }
                    #endregion
                }
                #endregion
                if (!string.IsNullOrEmpty(errors))
                {
                    // Drops the trailing separator. For example,
                    // "第2行,单位,此项为必填项！|第3行,焊工姓名,此项为必填项！|" becomes the same text without the final
                    // '|'.
                    errors = errors.Substring(0, errors.LastIndexOf("|"));
                    errorInfos = errors;
                    // All errors go into one alert, with the '|' separators left inside the
                    // message.
                    Alert alert = new Alert();
                    alert.Message = errors;
                    alert.Target = Target.Self;
                    alert.Show();
                }
                else
                {
                    // Clearing errorInfos here is what lets btnImport_Click and btnSave_Click go
                    // ahead.
                    errorInfos = string.Empty;
                    ShowNotify("审核完成,请点击导入！", MessageBoxIcon.Success);
                }
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Warning);
            }

            // Returns true on every path, and neither caller uses the result.
            return true;
        }
        #endregion

        #region 导入文件
        /// <summary>
        /// 导入文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Both conditions must hold: a clean audit, and a stored file name that resolves
            // inside the upload folder. On a freshly loaded page errorInfos is empty but
            // hdFileName is too, so the user is told to audit first.
            if (string.IsNullOrEmpty(errorInfos))
            {
                string excelFilePath = this.GetExcelFilePath(this.hdFileName.Text);
                if (!string.IsNullOrEmpty(excelFilePath))
                {
                    //本地服务器上Excel文件的路径
                    this.ImportXlsToData2(excelFilePath);
                }
                else
                {
                    ShowNotify("请先审核要导入的文件！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("请先将错误数据修正，再重新导入提交！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// OleDb方式导入数据到Datatable
        /// </summary>
        /// <param name="fileName">文件名</param>
        private void ImportXlsToData2(string fileName)
        {
            try
            {
                //连接Excel的字符串
                string strExcelConn = string.Empty;
                // Reads the sheet the same way as ImportXlsToData, on the file the audit saved,
                // but hands the table to AddDatasetToSQL2, which builds objects instead of
                // checking.
                strExcelConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                strExcelConn += "Data Source=";
                strExcelConn += fileName;
                strExcelConn += ";Extended Properties=Excel 8.0;";
                //打开数据连接
                System.Data.OleDb.OleDbConnection myConn = null;
                System.Data.OleDb.OleDbDataAdapter myAdapter = null;
                DataTable dSchMa = new DataTable();
                DataSet ds = new DataSet();
                myConn = new System.Data.OleDb.OleDbConnection(strExcelConn);
                myConn.Open();
                dSchMa = myConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                if (dSchMa != null && dSchMa.Rows.Count > 0)
                {
                    dSchMa.TableName = dSchMa.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string sSql = " SELECT *  FROM [" + dSchMa.TableName + "]";
                myAdapter = new System.Data.OleDb.OleDbDataAdapter(sSql, myConn);
                myAdapter.Fill(ds, "m_tableName");
                myAdapter.Dispose();
                myConn.Close();
                myConn.Dispose();

                this.AddDatasetToSQL2(ds.Tables[0], 11);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加Dataset数据
        /// </summary>
        /// <param name="pds"></param>
        /// <returns></returns>
        private bool AddDatasetToSQL2(DataTable pds, int Cols)
        {
            // The list is emptied first, so pressing Import twice rebuilds it rather than
            // appending a second copy of every row.
            welders.Clear();
            int iColumns = pds.Columns.Count;
            if (iColumns < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + iColumns.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            // 行号
            int rowIndex = pds.Rows.Count;
            if (pds != null && rowIndex > 0)
            {
                var getUnitPackInfos = Funs.DB.Base_Unit.OrderBy(x => x.UnitCode);
                for (int r = 0; r < rowIndex; r++)
                {
                    Model.HJGL_BS_Welder welder = new Model.HJGL_BS_Welder();
                    // Columns 0 through 10, the 11 the caller expects, are read and trimmed up
                    // front. A missing column throws at this point.
                    string col0 = pds.Rows[r][0].ToString().Trim();
                    string col1 = pds.Rows[r][1].ToString().Trim();
                    string col2 = pds.Rows[r][2].ToString().Trim();
                    string col3 = pds.Rows[r][3].ToString().Trim();
                    string col4 = pds.Rows[r][4].ToString().Trim();
                    string col5 = pds.Rows[r][5].ToString().Trim();
                    string col6 = pds.Rows[r][6].ToString().Trim();
                    string col7 = pds.Rows[r][7].ToString().Trim();
                    string col8 = pds.Rows[r][8].ToString().Trim();
                    string col9 = pds.Rows[r][9].ToString().Trim();
                    string col10 = pds.Rows[r][10].ToString().Trim();

                    #region 单位
                    // The unit name is turned into its UnitId. An unknown or empty name leaves
                    // WED_Unit unset, though the audit would already have reported such a row.
                    if (!string.IsNullOrEmpty(col0))
                    {
                        Model.Base_Unit unit = getUnitPackInfos.FirstOrDefault(e => e.UnitName == col0);
                        if (unit != null)
                        {
                            welder.WED_Unit = unit.UnitId;
                        }
                    }
                    #endregion

                    #region 焊工代号
                    if (!string.IsNullOrEmpty(col1))
                    {
                        welder.WED_Code = col1;
                    }
                    #endregion

                    #region 焊工姓名
                    if (!string.IsNullOrEmpty(col2))
                    {
                        welder.WED_Name = col2;
                    }
                    #endregion

                    #region 性别
                    if (!string.IsNullOrEmpty(col3))
                    {
                        // "男" is stored as "1" and "女" as "2"; any other text leaves WED_Sex
                        // unset. WelderManage's list shows everything except '2' as male.
                        if (col3 == "男")
                        {
                            welder.WED_Sex = "1";
                        }
                        else if (col3 == "女")
                        {
                            welder.WED_Sex = "2";
                        }
                    }
                    #endregion

                    #region 出生日期
                    if (!string.IsNullOrEmpty(col4))
                    {
                        welder.WED_Birthday = Funs.GetNewDateTime(col4);
                    }
                    #endregion

                    #region 身份证号码
                    if (!string.IsNullOrEmpty(col5))
                    {
                        welder.IdentityCard = col5;
                    }
                    #endregion

                    #region 资格证号码
                    if (!string.IsNullOrEmpty(col6))
                    {
                        welder.WED_WorkCode = col6;
                    }
                    #endregion

                    #region 有效期限
                    if (!string.IsNullOrEmpty(col7))
                    {
                        welder.LimitDate = Funs.GetNewDateTime(col7);
                    }
                    #endregion

                    #region 班组
                    if (!string.IsNullOrEmpty(col8))
                    {
                        welder.WED_Class = col8;
                    }
                    #endregion       

                    #region 是否专职
                    // Only the exact text "否" gives false. An empty cell or any other text, such
                    // as "是", gives true.
                    if (col9 == "否")
                    {
                        welder.WED_IfOnGuard = false;
                    }
                    else
                    {
                        welder.WED_IfOnGuard = true;
                    }
                    #endregion       

                    #region 备注
                    if (!string.IsNullOrEmpty(col10))
                    {
                        welder.WED_Remark = col10;
                    }
                    #endregion       

                    // The ID is generated at import time, so the grid and Save work with the same
                    // ID. Save also passes it to the duplicate-code check.
                    welder.WED_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_Welder));
                    welders.Add(welder);
                }

                // The grid stays hidden until at least one row has been built.
                if (welders.Count > 0)
                {
                    this.Grid1.Hidden = false;
                    this.Grid1.DataSource = welders;
                    this.Grid1.DataBind();
                }
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Warning);
            }

            return true;
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only errorInfos gates saving; the list is whatever Import or Window2_Close last put
            // in session. Pressing Save with an empty list writes nothing, still deletes any
            // stored file and reports success.
            if (string.IsNullOrEmpty(errorInfos))
            {
                int count = welders.Count();
                for (int i = 0; i < count; i++)
                {
                    // Rows whose WED_Code IsExistWEDCode reports as taken, given the row's own ID,
                    // are skipped without a message. The rest are copied field by field into a new
                    // entity and added one at a time.
                    if (!BLL.HJGL_PersonManageService.IsExistWEDCode(welders[i].WED_Code, welders[i].WED_ID))
                    {
                        Model.HJGL_BS_Welder newWelder = new Model.HJGL_BS_Welder();
                        newWelder.WED_Unit = welders[i].WED_Unit;
                        newWelder.WED_Code = welders[i].WED_Code;
                        newWelder.WED_Name = welders[i].WED_Name;
                        newWelder.WED_Sex = welders[i].WED_Sex;
                        newWelder.WED_Birthday = welders[i].WED_Birthday;
                        newWelder.IdentityCard = welders[i].IdentityCard;
                        newWelder.WED_WorkCode = welders[i].WED_WorkCode;
                        newWelder.LimitDate = welders[i].LimitDate;
                        newWelder.WED_Class = welders[i].WED_Class;
                        newWelder.WED_IfOnGuard = welders[i].WED_IfOnGuard;
                        newWelder.WED_Remark = welders[i].WED_Remark;
                        newWelder.WED_ID = welders[i].WED_ID;

                        BLL.HJGL_PersonManageService.AddBSWelder(newWelder);
                    }
                }

                // The upload is removed only after all rows are processed. The path is resolved
                // through GetExcelFilePath, the same way Import finds it.
                string excelPath = this.GetExcelFilePath(this.hdFileName.Text);
                if (!string.IsNullOrEmpty(excelPath) && File.Exists(excelPath))
                {
                    File.Delete(excelPath);
                }
                ShowNotify("导入成功！", MessageBoxIcon.Success);
                // Closing the active window with a postback lets the page that opened it react.
                // WelderManage rebinds its grid in Window1_Close.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("请先将错误数据修正，再重新导入提交！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 获取上传目录下Excel文件的完整路径，文件不在该目录下时返回null
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        private string GetExcelFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            // folder is the absolute form of the application root plus File\Excel\. A stored name
            // like "abc.xls" resolves to folder + "abc.xls" and is returned. A name that climbs
            // out through ".." fails the StartsWith test, and one that resolves to exactly the
            // folder fails the length test; both return null.
            string folder = Path.GetFullPath(Server.MapPath("~/") + this.initPath);
            string fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
            if (!fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == folder.Length)
            {
                return null;
            }

            return fullPath;
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            // If the session holds a list under the plain "welders" key, it replaces this page's
            // list through the setter, so it is kept under the page's own key. The grid is then
            // rebound from it.
            if (Session["welders"] != null)
            {
                welders = Session["welders"] as List<Model.HJGL_BS_Welder>;
            }

            if (welders.Count > 0)
            {
                this.Grid1.Hidden = false;
                this.Grid1.DataSource = welders;
                this.Grid1.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // This step only asks for confirmation. The two custom event names registered here
            // come back to PageManager1_CustomEvent, which sends the file on "Confirm_OK".
            PageContext.RegisterStartupScript(Confirm.GetShowReference("确定下载导入模板吗？", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// 确认下载模板事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // "Confirm_Cancel" or any other argument does nothing.
            if (e.EventArgument == "Confirm_OK")
            {
                string txtPath = Server.MapPath("~/");
                string mTemplatePath = txtPath + "File\\Excel\\焊工导入模板.xls";
                var fileUrl = "File\\Excel\\焊工导入模板.xls";
                var filename = Path.GetFileName(fileUrl);
                FileInfo fInfo = new FileInfo(mTemplatePath);
                long len = fInfo.Length;
                Response.ClearContent();
                // The non-ASCII template name is URL-encoded as UTF-8 for the header.
                // Content-Length comes from the file on disk, and Response.End stops the page so
                // nothing else is written after the file.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(filename, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", len.ToString().Trim());
                Response.TransmitFile(mTemplatePath, 0, len);
                Response.End();
            }
        }

        #region ConvertUnitName
        /// <summary>
        /// 转换单位名称
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        protected string ConvertUnitName(object unitId)
        {
            // Returns the unit's name for a UnitId. It returns null when the id is null or no unit
            // matches.
            if (unitId != null)
            {
                Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(unitId.ToString());
                if (unit != null)
                {
                    return unit.UnitName;
                }
            }

            return null;
        }
        #endregion
    }
}
