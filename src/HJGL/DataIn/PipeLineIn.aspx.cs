/*
 * Imports process pipeline records from an uploaded .xls sheet and then shows the records that
 * were added. imgbtnImport_Click saves the upload to disk and reads the first sheet through the
 * Jet OLE DB provider into a DataTable. It hands that table to AddDatasetToSQL, which checks each
 * row against the lookup tables, inserts the rows that pass, and appends each new ID to ISO_IDStr.
 * BindGrid then queries only the IDs held in ISO_IDStr, so the grid lists just what was imported
 * on this page. Importing and deleting both require a button permission, but downloading the
 * template does not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BLL;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using Model;

namespace FineUIPro.Web.HJGL.DataIn
{
    public partial class PipeLineIn : PageBase
    {
        #region 定义私有变量
        /// <summary>
        /// 导入的工艺管线Id
        /// </summary>
        public string ISO_IDStr
        {
            get
            {
                // Holds a comma-separated list of inserted IDs in ViewState, so it survives
                // postbacks of this page only. It is null until Page_Load sets it to an empty
                // string on the first request.
                return (string)ViewState["ISO_IDStr"];
            }
            set
            {
                ViewState["ISO_IDStr"] = value;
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
            // The reset happens only on the first request, so postbacks such as paging or deleting
            // keep the accumulated ID list.
            if (!IsPostBack)
            {
                ISO_IDStr = string.Empty;
                // The ID list is empty at this point, and CHARINDEX against an empty string
                // returns 0, so the grid starts with no rows.
                BindGrid();
            }
        }
        #endregion 

        #region 绑定
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Every lookup table is joined with LEFT OUTER JOIN, so a pipeline row still appears
            // when a referenced service, steel, class, standard or material standard is missing;
            // those name columns are simply null.
            string strSql = @"SELECT  i.ISO_ID, i.BSU_ID,i.ProjectId,i.SER_ID,ser.SER_Name AS SERName,i.ISO_IsoNo,i.ISO_Insulator,i.STE_ID,st.STE_Code AS STECode,
                           exe.ExecStandardName AS ISO_Executive,i.ISO_Modifier,i.ISO_ModifyDate,i.ISO_Creator,i.ISO_CreateDate,i.ISO_Dia,i.ISO_Sch,
                           i.ISO_DesignPress,i.ISO_DesignTemperature,i.ISO_TestPress,i.ISO_TestTemperature,ic.ISC_IsoName AS IDName,i.ISO_Remark,i.MaterialStandardId,
                           i.PressureTestPackageNo,i.OperatingPressure,i.OperatingTemperature,i.PipeLineClass,i.PipeLineLength,i.LeakageTest,i.TestCategoryNum,
		                   ms.MaterialStandardCode  FROM dbo.HJGL_PW_IsoInfo i LEFT OUTER JOIN
                           dbo.HJGL_BS_Service ser ON ser.SER_ID=i.SER_ID LEFT OUTER JOIN
                           dbo.HJGL_BS_Steel st ON st.STE_ID=i.STE_ID LEFT OUTER JOIN
                           dbo.HJGL_BS_IsoClass ic ON ic.ISC_ID=i.ISC_ID LEFT OUTER JOIN
                           dbo.HJGL_BS_ExecStandard exe ON exe.ExecStandardId=i.ISO_Executive LEFT OUTER JOIN
                           dbo.HJGL_BS_MaterialStandard ms ON ms.MaterialStandardId = i.MaterialStandardId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // Keeps each row whose ISO_ID occurs inside the comma list. For example, with the list
            // "A1,B2", the row with ISO_ID "B2" gives CHARINDEX 4, which is greater than 0, so the
            // row is kept.
            strSql += " where CHARINDEX(i.ISO_ID,@ISO_ID)>0";
            listStr.Add(new SqlParameter("@ISO_ID", ISO_IDStr));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result before the grid's filters are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;

            // The result is filtered and paged against Grid1's current state by helpers from the
            // page base before binding.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be set before rebinding, because BindGrid reads Grid1's
            // state when it pages the table.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the drop-down's selected value to an int to use as the new page size, then
            // rebinds with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region  导入
        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            //数据导入
            if (this.GetButtonPower("导入"))
            {
                try
                {
                    // Stops with a warning when no file was uploaded, before anything is written
                    // to disk.
                    if (!this.FileExcel.HasFile)
                    {
                        Alert.ShowInTop("请您选择Excel文件！", MessageBoxIcon.Warning);
                        return;
                    }

                    #region Excel文件格式判断
                    //后缀名
                    var extension = Path.GetExtension(this.FileExcel.FileName).ToString().Trim().ToLower();
                    // Only .xls is accepted because the connection string below uses the Jet 4.0
                    // provider with Excel 8.0, which reads the binary workbook format; .xlsx files
                    // are rejected here.
                    if (extension != ".xls")
                    {
                        Alert.ShowInTop("只可以选择Excel文件");
                        return;
                    }
                    //检查服务器上是否存在这个物理目录
                    string resDir = Server.MapPath("~/");
                    // The upload is stored under File\Excel in the application root, and the
                    // folder is created on first use.
                    string saveUrl = resDir + "File\\Excel\\";
                    if (!Directory.Exists(saveUrl))
                    {
                        Directory.CreateDirectory(saveUrl);
                    }
                    // The file is stored under a name from Funs.GetNewFileName plus the extension,
                    // not under the name the user uploaded.
                    var newFileName = Funs.GetNewFileName() + extension;
                    var path = Path.Combine(saveUrl, newFileName);

                    FileExcel.PostedFile.SaveAs(path);
                    #endregion

                    #region 读取Excel文件
                    // With these extended properties, Jet treats the sheet's first row as column
                    // headers, so data row index 0 is sheet row 2. The error messages rely on
                    // this.
                    string strConn = string.Empty;
                    strConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    strConn += "Data Source=";
                    strConn += path;
                    strConn += ";Extended Properties=Excel 8.0;";
                    //链接Excel
                    OleDbConnection ExcelConn = null;
                    OleDbDataAdapter myCommand = null;
                    DataTable schemaTable = new DataTable();
                    DataSet pds = new DataSet();
                    ExcelConn = new OleDbConnection(strConn);
                    ExcelConn.Open();
                    // Reads the workbook's table list and takes the first entry the provider
                    // returns as the sheet to read; trimming removes stray spaces around the name.
                    schemaTable = ExcelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (schemaTable != null && schemaTable.Rows.Count > 0)
                    {
                        schemaTable.TableName = schemaTable.Rows[0]["TABLE_NAME"].ToString().Trim();//表名可能存在空格
                    }
                    string sql = " SELECT *  FROM [" + schemaTable.TableName + "]";
                    myCommand = new OleDbDataAdapter(sql, ExcelConn);
                    myCommand.SelectCommand.CommandTimeout = 3600; //1个小时的超时
                    // Fills one table into the DataSet, so pds.Tables[0] below is this sheet.
                    myCommand.Fill(pds, "m_tableName");
                    myCommand.Dispose();
                    ExcelConn.Close();
                    ExcelConn.Dispose();
                    #endregion
                    // The import runs before the saved file is deleted. If it throws, the catch
                    // shows the message, and rows inserted before the exception stay in the
                    // database.
                    AddDatasetToSQL(pds.Tables[0]);
                    if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    // Clears the upload control so the same file is not resent on the next
                    // postback.
                    FileExcel.Reset();
                }
                catch (Exception ex)
                {
                    // Any exception from saving, reading or importing becomes a warning
                    // notification instead of an error page.
                    ShowNotify(ex.Message, MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }
        }

        /// <summary>
        /// 将excel文件导入到数据库
        /// </summary>
        /// <param name="pds">dataset 数据集</param>
        private void AddDatasetToSQL(DataTable pds)
        {
            string errorInfos = string.Empty;
            // A null or empty table skips all processing and only shows the "import data is empty"
            // notice.
            if (pds != null && pds.Rows.Count > 0)
            {
                // Each row is checked on its own. A failing row is skipped and reported, while the
                // other rows are still inserted.
                for (int i = 0; i < pds.Rows.Count; i++)
                {
                    // errorInfo collects one row's messages; errorInfos joins the messages of all
                    // rows. Every message ends with "|".
                    string errorInfo = string.Empty;
                    //工艺管线参数信息
                    //单位名称
                    string unitName = pds.Rows[i][0].ToString().Trim();
                    //项目编号
                    string projectCode = pds.Rows[i][1].ToString().Trim();
                    //单线图号
                    string iso_IsoNo = pds.Rows[i][2].ToString().Trim();
                    //管道等级
                    string isC_IsoName = pds.Rows[i][3].ToString().Trim();
                    //执行标准
                    string execStandardName = pds.Rows[i][4].ToString().Trim();
                    //材质
                    string ste_Code = pds.Rows[i][5].ToString().Trim();
                    //材料标准
                    string materialStandardCode = pds.Rows[i][6].ToString().Trim();
                    //介质
                    string ser_Name = pds.Rows[i][7].ToString().Trim();
                    // The columns are read by fixed position up to index 22, so the sheet needs at
                    // least 23 columns; otherwise the indexer throws and the whole import stops in
                    // the caller's catch. Column 9 is the pipeline class and column 14 the leakage
                    // test.
                    string pressureTestPackageNo = pds.Rows[i][8].ToString().Trim();
                    string iso_Paint = pds.Rows[i][10].ToString().Trim();
                    string iso_Insulator = pds.Rows[i][11].ToString().Trim();
                    string operatingPressure = pds.Rows[i][12].ToString().Trim();
                    string operatingTemperature = pds.Rows[i][13].ToString().Trim();
                    string iso_DesignPress = pds.Rows[i][15].ToString().Trim();
                    string iso_DesignTemperature = pds.Rows[i][16].ToString().Trim();
                    string iso_TestPress = pds.Rows[i][17].ToString().Trim();
                    string iso_Dia = pds.Rows[i][18].ToString().Trim();
                    string iso_Sch = pds.Rows[i][19].ToString().Trim();
                    string pipeLineClass = pds.Rows[i][9].ToString().Trim();
                    string pipeLineLength = pds.Rows[i][20].ToString().Trim();
                    string leakageTest = pds.Rows[i][14].ToString().Trim();
                    string testCategoryNum = pds.Rows[i][21].ToString().Trim();
                    string iso_Remark = pds.Rows[i][22].ToString().Trim();

                    // Each lookup matches the trimmed cell text exactly and takes the first match.
                    // Unit and project are needed later to build the duplicate-check key.
                    Model.Base_Unit unit = Funs.DB.Base_Unit.FirstOrDefault(x => x.UnitName == unitName);
                    Model.Base_Project project = Funs.DB.Base_Project.FirstOrDefault(x => x.ProjectCode == projectCode);
                    Model.HJGL_BS_IsoClass isoClass = Funs.DB.HJGL_BS_IsoClass.FirstOrDefault(x => x.ISC_IsoName == isC_IsoName);
                    Model.HJGL_BS_ExecStandard execStandard = Funs.DB.HJGL_BS_ExecStandard.FirstOrDefault(x => x.ExecStandardName == execStandardName);
                    Model.HJGL_BS_Steel steel = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Code == ste_Code);
                    Model.HJGL_BS_MaterialStandard materialStandard = Funs.DB.HJGL_BS_MaterialStandard.FirstOrDefault(x => x.MaterialStandardCode == materialStandardCode);
                    Model.HJGL_BS_Service service = Funs.DB.HJGL_BS_Service.FirstOrDefault(x => x.SER_Name == ser_Name);
                    // The pipeline class is matched against the Value of the drop-down items from
                    // DropListService. A missing or unknown value adds no error and leaves
                    // PipeLineClass unset.
                    var pipeLineClasss = BLL.DropListService.HJGL_PipeLineClassItem().FirstOrDefault(x => x.Value == pipeLineClass);
                    Model.HJGL_PW_IsoInfo newIsoInof = new Model.HJGL_PW_IsoInfo();
                    // Row numbers in messages are i + 2 because of the header row; for example, i
                    // = 0 gives "第2行". An empty cell and an unknown value get different messages.
                    if (unit == null)
                    {
                        if (string.IsNullOrEmpty(unitName))
                        {
                            errorInfo += "第" + (i + 2) + "行,单位不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该单位不存在" + "|";
                        }
                    }
                    if (project == null)
                    {
                        if (string.IsNullOrEmpty(projectCode))
                        {
                            errorInfo += "第" + (i + 2) + "行,项目号不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该项目不存在" + "|";
                        }
                    }
                    // The drawing number is required but is not looked up; it becomes part of the
                    // duplicate key below.
                    if (string.IsNullOrEmpty(iso_IsoNo))
                    {
                        errorInfo += "第" + (i + 2) + "行,单线图号不能为空" + "|";
                    }
                    if (isoClass == null)
                    {
                        if (string.IsNullOrEmpty(isC_IsoName))
                        {
                            errorInfo += "第" + (i + 2) + "行,管道等级不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该管道等级不存在" + "|";
                        }
                    }
                    if (execStandard == null)
                    {
                        if (string.IsNullOrEmpty(execStandardName))
                        {
                            errorInfo += "第" + (i + 2) + "行,执行标准不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该执行标准不存在" + "|";
                        }
                    }
                    if (steel == null)
                    {
                        if (string.IsNullOrEmpty(ste_Code))
                        {
                            errorInfo += "第" + (i + 2) + "行,材质不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该材质不存在" + "|";
                        }
                    }
                    if (service == null)
                    {
                        if (string.IsNullOrEmpty(ser_Name))
                        {
                            errorInfo += "第" + (i + 2) + "行,介质不能为空" + "|";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该介质不存在" + "|";
                        }
                    }
                    // The numeric fields are optional, and an empty cell leaves the property null.
                    // If Funs.GetNewDecimal throws, a format error is recorded for this row and
                    // the property stays unset. The same pattern repeats for each numeric column.
                    if (!string.IsNullOrEmpty(iso_DesignPress))
                    {
                        try
                        {
                            decimal? designPress = Funs.GetNewDecimal(iso_DesignPress);
                            newIsoInof.ISO_DesignPress = designPress;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,设计压力格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(iso_DesignTemperature))
                    {
                        try
                        {
                            decimal? iso_DesignTemperatures = Funs.GetNewDecimal(iso_DesignTemperature);
                            newIsoInof.ISO_DesignTemperature = iso_DesignTemperatures;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,设计温度格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(iso_TestPress))
                    {
                        try
                        {
                            decimal? testPress = Funs.GetNewDecimal(iso_TestPress);
                            newIsoInof.ISO_TestPress = testPress;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,耐压试验格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(iso_Dia))
                    {
                        try
                        {
                            decimal? iso_Dias = Funs.GetNewDecimal(iso_Dia);
                            newIsoInof.ISO_Dia = iso_Dias;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,外径格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(iso_Sch))
                    {
                        try
                        {
                            decimal? iso_Schs = Funs.GetNewDecimal(iso_Sch);
                            newIsoInof.ISO_Sch = iso_Schs;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,壁厚格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(pipeLineLength))
                    {
                        try
                        {
                            decimal? pipeLineLengths = Funs.GetNewDecimal(pipeLineLength);
                            newIsoInof.PipeLineLength = pipeLineLengths;
                        }
                        catch (Exception)
                        {
                            errorInfo += "第" + (i + 2) + "行,管线长度格式输入有误" + "|";
                        }
                    }

                    #region
                    // No error for this row means every required lookup was found, because each
                    // null lookup added a message. So project, unit, execStandard, isoClass, steel
                    // and service cannot be null here.
                    if (string.IsNullOrEmpty(errorInfo))
                    {
                        newIsoInof.ProjectId = project.ProjectId;
                        newIsoInof.BSU_ID = unit.UnitId;
                        newIsoInof.ISO_Executive = execStandard.ExecStandardId;
                        newIsoInof.ISC_ID = isoClass.ISC_ID;
                        newIsoInof.STE_ID = steel.STE_ID;
                        newIsoInof.SER_ID = service.SER_ID;
                        // The material standard is optional: an unknown code is silently ignored
                        // rather than reported.
                        if (materialStandard != null)
                        {
                            newIsoInof.MaterialStandardId = materialStandard.MaterialStandardId;
                        }
                        if (pipeLineClasss != null)
                        {
                            newIsoInof.PipeLineClass = pipeLineClasss.Value;
                        }
                        // The text fields are copied as trimmed strings, so an empty cell stores
                        // an empty string rather than null.
                        newIsoInof.PressureTestPackageNo = pressureTestPackageNo;
                        newIsoInof.ISO_Paint = iso_Paint;
                        newIsoInof.ISO_Insulator = iso_Insulator;
                        newIsoInof.OperatingPressure = operatingPressure;
                        newIsoInof.OperatingTemperature = operatingTemperature;
                        newIsoInof.LeakageTest = leakageTest;
                        newIsoInof.TestCategoryNum = testCategoryNum;
                        newIsoInof.ISO_Remark = iso_Remark;
                        // Uniqueness is by unit, project and drawing number. An existing match is
                        // reported as a duplicate, and the row is not updated.
                        Model.HJGL_PW_IsoInfo isoInof = Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.BSU_ID == unit.UnitId && x.ProjectId == project.ProjectId && x.ISO_IsoNo == iso_IsoNo);
                        if (isoInof == null)
                        {
                            newIsoInof.ISO_IsoNo = iso_IsoNo;

                            // A new ID is generated before the insert so the record has its key
                            // when AddIsoInfo stores it.
                            newIsoInof.ISO_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_IsoInfo));
                            BLL.HJGL_PW_IsoInfoService.AddIsoInfo(newIsoInof);
                            // Reads the just-inserted row back by the same key and appends its ID
                            // plus a comma to ISO_IDStr, which feeds BindGrid's filter.
                            this.ISO_IDStr += Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.BSU_ID == unit.UnitId && x.ProjectId == project.ProjectId && x.ISO_IsoNo == iso_IsoNo).ISO_ID + ",";
                        }
                        else
                        {
                            errorInfo += "第" + (i + 2) + "行,该工艺管线已存在" + "|";
                        }
                    }
                    #endregion
                    errorInfos += errorInfo;
                }
                if (!string.IsNullOrEmpty(this.ISO_IDStr) && this.ISO_IDStr.EndsWith(","))
                {
                    // Removes only the final trailing comma. This is skipped when the list is
                    // empty or has no trailing comma, so no stored ID is cut off.
                    ISO_IDStr = ISO_IDStr.Substring(0, ISO_IDStr.LastIndexOf(","));
                }
                // Rebinding after the loop shows every row inserted in this import together with
                // earlier ones still in ISO_IDStr.
                BindGrid();
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    // Drops the final "|". For example, "第2行,单位不能为空|第3行,该介质不存在|" becomes
                    // "第2行,单位不能为空|第3行,该介质不存在". Successful rows were still saved, so the message
                    // says data was imported.
                    errorInfos = "未成功数据：" + errorInfos.Substring(0, errorInfos.LastIndexOf("|"));
                    Alert.ShowInParent("数据已导入！" + errorInfos, MessageBoxIcon.Warning);
                }
                else
                {
                    ShowNotify("数据导入成功！", MessageBoxIcon.Success);
                }
            }
            else
            {
                // An empty sheet reaches this branch, which uses the success icon with the "import
                // data is empty" text.
                ShowNotify("导入数据为空！", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 模板下载
        /// <summary>
        /// Sends the import template from File\Excel\HJGL_DataIn under the app root. No button
        /// permission is checked here.
        /// </summary>
        protected void imgbtnUpload_Click(object sender, EventArgs e)
        {
            string rootPath = Server.MapPath("~/");
            string downloadFile = rootPath + "File\\Excel\\HJGL_DataIn\\工艺管线参数信息导入模板.xls";
            // Path.GetFileName takes only the last segment, so the download is named
            // 工艺管线参数信息导入模板.xls.
            string fileName = Path.GetFileName("File\\Excel\\HJGL_DataIn\\工艺管线参数信息导入模板.xls");
            FileInfo info = new FileInfo(downloadFile);
            if (info.Exists)
            {
                long fileSize = info.Length;
                Response.Clear();
                Response.ContentType = "application/x-zip-compressed";
                // URL-encoding the name in UTF-8 keeps the Chinese file name intact in the
                // Content-Disposition header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.AddHeader("Content-Length", fileSize.ToString());
                // Transmits the whole file from offset 0 for its full length, which matches the
                // Content-Length header set above.
                Response.TransmitFile(downloadFile, 0, fileSize);
                Response.Flush();
                // Flushing and then closing the response ends it after the file bytes, so no page
                // markup follows them.
                Response.Close();
            }
            else
            {
                // When the template is missing on disk, a warning is shown and nothing is sent.
                ShowNotify("文件不存在！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With no rows selected, nothing is deleted, but the grid is still rebound below.
                if (Grid1.SelectedRowIndexArray.Length != 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The record ID is the first data key of the selected row, not a cell
                        // value.
                        string strId = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(strId);
                        // A record that no longer exists is skipped quietly. A success notice is
                        // shown for each deleted row.
                        if (isoInfo != null)
                        {
                            BLL.HJGL_PW_IsoInfoService.DeleteIsoInfo(strId);
                            ShowNotify("删除数据成功!（表格数据已重新绑定）");
                        }
                    }
                }
                // The deleted IDs stay in ISO_IDStr, but they no longer match any row, so they
                // drop out of the grid.
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }
        }

        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Checks the named button against the current user's permissions for the login
            // project, using a fixed identifier string for this page. "导入" gates the import and
            // "删除" gates the delete.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "560df42d-4e77-4ba2-ab4b-c1d57bb8874f", button);
        }
        #endregion
    }
}
