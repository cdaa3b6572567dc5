/*
 * Imports weld material records from an uploaded .xls workbook in two passes followed by a save.
 * btnAudit_Click stores the upload under File\Excel with a generated name kept in hdFileName,
 * reads the first sheet through the Jet OLE DB provider, and validates each row in
 * AddDatasetToSQL, putting any messages into errorInfos. btnImport_Click runs only while
 * errorInfos is empty; it re-reads the same file and builds Weld_WeldInfo objects in the session
 * list weldInfos to preview them in Grid1. btnSave_Click writes to the database the rows that pass
 * the duplicate check, deletes the uploaded file, and closes the dialog with a postback.
 */
using System;
using System.Web.UI;
using BLL;
using System.Data.OleDb;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class WeldInfoIn :PageBase
    {
        #region 定义变量
        /// <summary>
        /// 焊材信息集合
        /// </summary>
        public List<Model.Weld_WeldInfo> weldInfos
        {
            get
            {
                // The list lives in Session so it survives the postbacks between import and save.
                // It is created on first read, so the getter never returns null. Because the key
                // is fixed, all copies of this page in one session share the same list.
                var list = Session["WeldInfoIn_weldInfos"] as List<Model.Weld_WeldInfo>;
                if (list == null)
                {
                    list = new List<Model.Weld_WeldInfo>();
                    Session["WeldInfoIn_weldInfos"] = list;
                }
                return list;
            }
            set
            {
                Session["WeldInfoIn_weldInfos"] = value;
            }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorInfos
        {
            get
            {
                // Kept in ViewState so it travels with the page. It is null until Page_Load sets
                // it, and the IsNullOrEmpty checks treat null and empty alike.
                return (string)ViewState["errorInfos"];
            }
            set
            {
                ViewState["errorInfos"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 初始化路径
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
            // Only the first request resets state, so a new dialog does not inherit rows or errors
            // left in the session by an earlier import.
            if (!IsPostBack)
            {
                this.hdFileName.Text = string.Empty;
                if (weldInfos != null)
                {
                    weldInfos.Clear();
                }
                errorInfos = string.Empty;
            }
        }
        #endregion

        #region 审核
        /// <summary>
        /// 审核按钮点击事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.fuAttachUrl.HasFile)
                {
                    ShowNotify("请您选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }
                // The extension is lower-cased so ".XLS" passes too; only the older .xls format is
                // accepted, which is what the Jet provider with Excel 8.0 reads.
                string extension = Path.GetExtension(this.fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (extension != ".xls")
                {
                    ShowNotify("只可以选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }
                // Results of any earlier audit are cleared before the new file is checked.
                if (weldInfos != null)
                {
                    weldInfos.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }
                string rootPath = Server.MapPath("~/");
                string newPath = rootPath + initPath;
                if (!Directory.Exists(newPath))
                {
                    Directory.CreateDirectory(newPath);
                }
                // The generated name is kept in hdFileName so the import and save steps, on later
                // postbacks, find the same stored file.
                this.hdFileName.Text = Funs.GetNewFileName() + extension;
                string filePath = newPath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(filePath);
                this.ImportXlsToData(rootPath + initPath + this.hdFileName.Text);           
            }
            catch (Exception ex)
            {
                // Clearing the file name on failure makes the import step ask for an audit first.
                this.hdFileName.Text = string.Empty;
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 导执Excel表格数据到临时表
        /// </summary>
        /// <param name="fileName">文件名（包含路径 如：D:\\test\\aa.xls）</param>
        private void ImportXlsToData(string fileName)
        {
            try
            {
                string connstring = string.Empty;
                // The Jet 4.0 provider with Excel 8.0 properties opens the .xls file as a
                // database, where each sheet is a table.
                connstring = "Provider=Microsoft.Jet.OLEDB.4.0;";
                connstring += "Data Source=";
                connstring += fileName;
                connstring += ";Extended Properties=Excel 8.0;";
                OleDbConnection conn = null;
                OleDbDataAdapter da = null;
                DataTable dtSheetName = new DataTable();
                DataSet ds = new DataSet();
                conn = new OleDbConnection(connstring);
                conn.Open();
                // The schema table lists the workbook's tables; only the first entry's TABLE_NAME
                // is read.
                dtSheetName = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dtSheetName != null && dtSheetName.Rows.Count > 0)
                {
                    dtSheetName.TableName = dtSheetName.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string strExcel = " SELECT *  FROM [" + dtSheetName.TableName + "]";
                da = new OleDbDataAdapter(strExcel, conn);
                // Jet treats the first sheet row as column headers by default, so data row 0 is
                // sheet row 2.
                da.Fill(ds, "m_tableName");
                da.Dispose();
                conn.Close();
                conn.Dispose();
                // Seven columns are expected: code, brand name, spec, weld type name, steel type,
                // conversion value and warning amount, in that order, as AddDatasetToSQL2 maps
                // them.
                this.AddDatasetToSQL(ds.Tables[0], 7);
            }
            catch (Exception ex)
            {
                // Passes the failure up to btnAudit_Click, whose catch shows the message and
                // clears the file name.
                throw ex;
            }
        }
        /// <summary>
        /// 数据导入
        /// </summary>
        /// <param name="pds">结果集</param>
        /// <param name="Cols">列数</param>
        /// <returns>bool</returns>
        private bool AddDatasetToSQL(DataTable pds, int Cols)
        {
            string errorInfo = string.Empty;
            int cols = pds.Columns.Count;
            // Warns when the sheet has fewer columns than the expected count.
            if (cols < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + cols.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            int rowNum = pds.Rows.Count;
            if (pds != null && pds.Rows.Count > 0)
            {
                var weldTypes = Funs.DB.Weld_WeldType.OrderBy(x => x.WeldTypeName);
                for (int j = 0; j < rowNum; j++)        //遍历每一行
                {
                    // Column 1, the brand name, is required; column 0, the code, is not checked.
                    string col1 = pds.Rows[j][1].ToString();
                    if (string.IsNullOrEmpty(col1))
                    {
                        // Messages are joined with "|". The row number is j+2 because the header
                        // occupies sheet row 1; for example, j=0 is reported as row 2.
                        errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "焊材牌号" + ",此项为必填项！|";
                    }
                    string col3 = pds.Rows[j][3].ToString();
                    if (!string.IsNullOrEmpty(col3))
                    {
                        // The weld type must match an existing WeldTypeName exactly, as read and
                        // untrimmed.
                        var weldtype = weldTypes.FirstOrDefault(e => e.WeldTypeName == col3);
                        if (weldtype == null)
                        {
                            errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "焊材类型" + ",[" + col3 + "]错误！|";
                        }
                    }
                    else
                    {
                        errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "焊材类型" + ",此项为必填项！|";
                    }
                    string col4 = pds.Rows[j][4].ToString();
                    if (!string.IsNullOrEmpty(col4))
                    {
                        // The steel type must be one of the five listed texts exactly; anything
                        // else is reported as wrong.
                        if (col4 != "FeⅠ" && col4 != "FeⅡ" && col4 != "FeⅢ" && col4 != "FeⅣ" && col4 != "其他")
                        {
                            errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "钢材类型" + ",[" + col4 + "]错误！|";
                        }
                    }
                    else
                    {
                        errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "钢材材类型" + ",此项为必填项！|";
                    }

                    string col5 = pds.Rows[j][5].ToString();
                    if (!string.IsNullOrEmpty(col5))
                    {
                        // Columns 5 and 6 are optional, but when present they must convert to
                        // decimal under the server's culture; the converted value itself is
                        // discarded.
                        try
                        {
                            decimal x = Convert.ToDecimal(col5);
                        }
                        catch (Exception)
                        {
                            errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "条和盘和重量的转换" + ",[" + col5 + "]格式不正确！|";
                        }
                    }
                    string col6 = pds.Rows[j][6].ToString();
                    if (!string.IsNullOrEmpty(col6))
                    {
                        try
                        {
                            decimal x = Convert.ToDecimal(col6);
                        }
                        catch (Exception)
                        {
                            errorInfo = errorInfo + "第" + (j + 2).ToString() + "行," + "最低警示数量" + ",[" + col6 + "]格式不正确！|";
                        }
                    }
                }
                if (!string.IsNullOrEmpty(errorInfo))
                {
                    // Removes the trailing separator; for example, "A|B|" becomes "A|B".
                    errorInfo = errorInfo.Substring(0, errorInfo.LastIndexOf("|"));
                    // A non-empty errorInfos blocks both import and save until a later audit comes
                    // back clean.
                    errorInfos = errorInfo;
                    // The alert is shown inside this dialog page (Target.Self) instead of the top
                    // window.
                    Alert alert = new Alert();
                    alert.Message = errorInfo;
                    alert.Target = Target.Self;
                    alert.Show();
                }
                else
                {
                    // A clean audit clears the flag that import and save check.
                    errorInfos = string.Empty;
                    ShowNotify("审核完成,请点击导入！", MessageBoxIcon.Success);
                }
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Warning);
            }
            bool sign = true;
            return sign;
        }
        #endregion

        #region 导入

        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Import needs both a clean audit and a stored file name from it.
            if (string.IsNullOrEmpty(errorInfos))
            {
                if (!string.IsNullOrEmpty(this.hdFileName.Text))
                {
                    string rootPath = Server.MapPath("~/");
                    // Path.GetFileName keeps only the name part of the stored value before it is
                    // joined with the folder.
                    this.ImportXlsToData2(rootPath + initPath + Path.GetFileName(this.hdFileName.Text));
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
        private void ImportXlsToData2(string fileName)
        {
            try
            {
                string connstring = string.Empty;
                connstring = "Provider=Microsoft.Jet.OLEDB.4.0;";
                connstring += "Data Source=";
                connstring += fileName;
                connstring += ";Extended Properties=Excel 8.0;";
                OleDbConnection conn = null;
                OleDbDataAdapter da = null;
                DataTable dtSheetName = new DataTable();
                DataSet ds = new DataSet();
                conn = new OleDbConnection(connstring);
                conn.Open();
                dtSheetName = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dtSheetName != null && dtSheetName.Rows.Count > 0)
                {
                    dtSheetName.TableName = dtSheetName.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string strExcel = " SELECT *  FROM [" + dtSheetName.TableName + "]";
                da = new OleDbDataAdapter(strExcel, conn);
                da.Fill(ds, "m_tableName");
                da.Dispose();
                conn.Close();
                conn.Dispose();
                this.AddDatasetToSQL2(ds.Tables[0], 7);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 数据展示
        /// </summary>
        /// <param name="pds">结果集</param>
        /// <param name="Cols">列数</param>
        /// <returns>bool</returns>
        private bool AddDatasetToSQL2(DataTable pds, int Cols)
        {
            // The session list is emptied so that importing again does not add the rows twice.
            weldInfos.Clear();
            int cols = pds.Columns.Count;
            if (cols < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + cols.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            int rowNum = pds.Rows.Count;
            if (pds != null && pds.Rows.Count > 0)
            {
                var weldTypes = Funs.DB.Weld_WeldType.OrderBy(x => x.WeldTypeName);
                for (int j = 0; j < rowNum; j++)        //遍历每一行
                {
                    Model.Weld_WeldInfo newWeld = new Model.Weld_WeldInfo();
                    // Every cell is trimmed here, unlike in the audit pass.
                    string col0 = pds.Rows[j][0].ToString().Trim();
                    string col1 = pds.Rows[j][1].ToString().Trim();
                    string col2 = pds.Rows[j][2].ToString().Trim();
                    string col3 = pds.Rows[j][3].ToString().Trim();
                    string col4 = pds.Rows[j][4].ToString().Trim();
                    string col5 = pds.Rows[j][5].ToString().Trim();
                    string col6 = pds.Rows[j][6].ToString().Trim();
                    newWeld.WeldCode = col0;
                    newWeld.WeldName = col1;
                    newWeld.WeldSpec = col2;
                    if (!string.IsNullOrEmpty(col3))
                    {
                        // The type name is turned into its id; if no type matches, WeldTypeId
                        // stays unset.
                        var weldtype = weldTypes.FirstOrDefault(e => e.WeldTypeName == col3);
                        if (weldtype != null)
                        {
                            newWeld.WeldTypeId = weldtype.WeldTypeId;
                        }
                    }
                    newWeld.SteelType = col4;
                    newWeld.ConvertValue = Funs.GetNewDecimal(col5);
                    newWeld.WarnAmount = Funs.GetNewDecimal(col6);
                    // Ids are generated at preview time and kept in the session list, so save
                    // inserts the rows with these same ids.
                    newWeld.WeldId = BLL.SQLHelper.GetNewID(typeof(Model.Weld_WeldInfo));
                    weldInfos.Add(newWeld);
                }
                // The preview grid is shown only when at least one row was built.
                if (weldInfos.Count > 0)
                {
                    this.Grid1.Hidden = false;
                    this.Grid1.DataSource = weldInfos;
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
        /// 保存按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is refused while audit errors are recorded.
            if (string.IsNullOrEmpty(errorInfos))
            {
                int rowNum = weldInfos.Count();
                for (int j = 0; j < rowNum; j++)        //遍历每一行
                {
                    // Rows whose brand name and spec already exist are skipped without a message;
                    // the rest are inserted.
                    if (!WeldInfoService.IsExitWeld(weldInfos[j].WeldName, weldInfos[j].WeldSpec, weldInfos[j].WeldId))
                    {
                        // A fresh entity is filled from the session row, field by field, and then
                        // added.
                        Model.Weld_WeldInfo newWeld = new Model.Weld_WeldInfo();
                        newWeld.WeldCode = weldInfos[j].WeldCode;
                        newWeld.WeldName = weldInfos[j].WeldName;
                        newWeld.WeldSpec = weldInfos[j].WeldSpec;
                        
                        newWeld.WeldTypeId = weldInfos[j].WeldTypeId;
                        newWeld.SteelType = weldInfos[j].SteelType;
                        newWeld.ConvertValue = weldInfos[j].ConvertValue;
                        newWeld.WarnAmount = weldInfos[j].WarnAmount;
                        newWeld.WeldId = weldInfos[j].WeldId;
                        BLL.WeldInfoService.AddWeldInfo(newWeld);
                    }
                }
                // The uploaded workbook is deleted once the rows have been saved.
                string rootPath = Server.MapPath("~/");
                string newPath = rootPath + initPath;
                string filePath = newPath + Path.GetFileName(this.hdFileName.Text);
                if (filePath != string.Empty)
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                ShowNotify("导入成功！", MessageBoxIcon.Success);
                // Closes this dialog with a postback; the parent page's close handler then rebinds
                // its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("请先将错误数据修正，再重新导入提交！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 下载模板
        /// <summary>
        /// 下载模板按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Asks for confirmation; OK raises the custom event "Confirm_OK", which is handled in
            // PageManager1_CustomEvent.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("确定下载导入模板吗？", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// 提示框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Only OK streams the template; "Confirm_Cancel" does nothing.
            if (e.EventArgument == "Confirm_OK")
            {
                string rootPath = Server.MapPath("~/");
                string filePath = rootPath + "File\\Excel\\焊材信息导入模板.xls";
                string fileUrl = "File\\Excel\\焊材信息导入模板.xls";
                string fileName = Path.GetFileName(fileUrl);
                System.IO.FileInfo info = new System.IO.FileInfo(filePath);
                long fileSize = info.Length;
                Response.ClearContent();
                // The file name is URL-encoded in UTF-8 so the Chinese name stays intact in the
                // header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                // Sends the whole file, from offset 0 to its full length. Response.End then stops
                // the page so no page markup is added after the file.
                Response.TransmitFile(filePath, 0, fileSize);
                Response.End();
            }
        }
        #endregion

        /// <summary>
        /// 绑定焊材类型方法
        /// </summary>
        /// <param name="weldTypeId">焊材类型ID</param>
        /// <returns>焊材类型名称</returns>
        protected string ConvertWeldType(object weldTypeId)
        {
            // Returns the name of the weld type with the given id, or null when the id is null or
            // unknown.
            if (weldTypeId != null)
            {
                Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(weldTypeId.ToString());
                if (weldType != null)
                {
                    return weldType.WeldTypeName;
                }
            }
            return null;
        }
    }
}
