/*
 * Imports inspection results from an uploaded .xls sheet in two steps, an audit and then an
 * import. The audit button saves the upload under the Excel folder with a generated name kept in a
 * hidden field. It reads the first worksheet through the Jet OLE DB provider and checks every row
 * against the current login project's trust batches, weld joints and trust items, plus the units,
 * existing NDE items and defects. The resulting message list goes into the errorInfos view-state
 * property. The import button proceeds only when that property is empty and the hidden field holds
 * a file name; it then rereads the same file and writes Batch_NDE headers and Batch_NDEItem rows.
 * The template download asks for confirmation, and its OK raises a custom page event that streams
 * the template file.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using BLL;
using Model;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using FineUIPro;
using NPOI.XSSF.UserModel;
using Grid = FineUIPro.Grid;
using NPOI.HSSF.UserModel;
using Button = FineUIPro.Button;
using CheckBox = FineUIPro.CheckBox;
using DropDownList = FineUIPro.DropDownList;
using Window = FineUIPro.Window;
using System.Text;
namespace FineUIPro.Web.WeldingProcess.CheckManage
{
    public partial class CheckManageIn : PageBase
    {
        #region 定义项
        /// <summary>
        /// 验证错误信息
        /// </summary>
        public string errorInfos
        {
            // Kept in ViewState so the audit result survives the postback between the audit and
            // import clicks; it reads as null until something sets it.
            get
            {
                return (string)ViewState["errorInfos"];
            }
            set
            {
                ViewState["errorInfos"] = value;
            }
        }
        /// <summary>
        /// Relative folder under the site root; the audit, the import and its path check all build
        /// paths from it, so they must stay in agreement.
        /// </summary>
        private string initPath = "File\\Excel\\";
        #endregion

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reset only on the first request; later postbacks keep the hidden fields and view
            // state so the import can see what the last audit left.
            if (!IsPostBack)
            {
                this.hdFileName.Text = string.Empty;
                this.hdCheckResult.Text = string.Empty;
                errorInfos = string.Empty;
            }
        }
        #endregion

        #region 按钮事件

        #region 审核
        /// <summary>
        /// 审核按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            try
            {
                //判断文件是否存在
                if (fuAttachUrl.HasFile == false)
                {
                    ShowNotify("请您选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }
                // Trimmed and lower-cased, so "Data.XLS" passes; ".xlsx" is rejected, which
                // matches the Excel 8.0 format the reader below opens.
                string fileExtension = System.IO.Path.GetExtension(this.fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls")
                {
                    ShowNotify("只可以选择Excel文件！", MessageBoxIcon.Warning);
                    return;
                }
                // Clears the previous audit's messages before this run; if the new sheet has no
                // rows, the check method never writes the property, so it stays empty.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }
                //获取文件路径
                string serverFileName = Server.MapPath("~/");

                string serverPath = serverFileName + initPath;
                if (!Directory.Exists(serverPath))
                {
                    Directory.CreateDirectory(serverPath);
                }
                // The generated name plus the extension is kept in a hidden field, which is how
                // the later import click finds this same saved copy.
                this.hdFileName.Text = Funs.GetNewFileName() + fileExtension;

                string serverFile = serverPath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(serverFile);

                // The path passed here is the same file just saved above.
                ImportXlsToData(serverFileName + initPath + this.hdFileName.Text);
            }
            catch (Exception ex)
            {
                // Failures from saving, opening or checking the sheet, including ones rethrown by
                // the reader, all end here as a warning showing the exception message in quotes.
                ShowNotify("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取Excel数据至DATASET
        /// <summary>
        /// 获取Excel数据至DATASET
        /// </summary>
        /// <param name="fileName" >Excel文件名</param>
        private void ImportXlsToData(string fileName)
        {
            try
            {
                //建立连接
                string strConn = string.Empty;
                // No HDR option is given, so the provider's default treats the first sheet row as
                // column headers; that is why data row index 0 is reported as sheet row 2 in the
                // messages.
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                strConn += "Data Source=";
                strConn += fileName;
                strConn += ";Extended Properties=Excel 8.0;";
                //声明对像
                OleDbConnection conn = null;
                OleDbDataAdapter odda = null;

                DataTable dt = new DataTable();
                DataSet ds = new DataSet();

                conn = new OleDbConnection(strConn);
                conn.Open();
                //获取Excel表名
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dt != null && dt.Rows.Count > 0)
                {
                    dt.TableName = dt.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string strcom = " SELECT *  FROM [" + (dt.TableName) + "]";
                odda = new OleDbDataAdapter(strcom, conn);

                // The whole sheet lands in one table, which is the dataset's first table passed on
                // below.
                odda.Fill(ds, "m_tableName");

                odda.Dispose();
                // The connection is closed before the database checks run, so the saved file is
                // not held open during them.
                conn.Close();
                conn.Dispose();
                //获取DataSet插入SQL
                AddDatasetToSQL(ds.Tables[0], 13);
            }
            catch (Exception ex)
            {
                // Rethrown to the audit click handler, whose catch shows the message.
                throw ex;
            }
        }
        #endregion

        #region 审核
        /// <summary>
        /// 获取Excel表全部信息
        /// </summary>
        /// <param name="pds">DataTable</param>
        /// <param name="Cols">字段长度</param>
        private bool AddDatasetToSQL(DataTable pds, int Cols)
        {
            // This local shadows the property of the same name; messages pile up here and are
            // copied to this.errorInfos only once all rows are checked.
            string errorInfos = string.Empty;
            int colsCount = pds.Columns.Count;

            // The sheet must have 13 columns, indexes 0 to 12. The notice does not stop the
            // method, so a narrower sheet later fails on a column index, and that exception
            // reaches the audit handler's catch.
            if (colsCount < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + colsCount.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            int rows = pds.Rows.Count;
            if (pds != null && rows > 0)
            {
                // These are deferred queries scoped to the login project where filtered; nothing
                // loads here, and each FirstOrDefault or Count below runs its own lookup.
                var unit = from x in Funs.DB.Base_Unit select x;
                var trust = from x in Funs.DB.Batch_BatchTrust where x.ProjectId == CurrUser.LoginProjectId select x;
                var joinItem = from x in Funs.DB.View_Batch_BatchTrustItem where x.ProjectId == CurrUser.LoginProjectId select x;
                var joint = from x in Funs.DB.View_Pipeline_WeldJoint where x.ProjectId == CurrUser.LoginProjectId select x;
                var defect = from x in Funs.DB.Base_Defect select x;
                for (int i = 0; i < rows; i++)
                {
                    // A row is checked field by field only when its pipeline code (column 3) and
                    // weld joint code (column 4) match a joint in the project; otherwise it gets
                    // the single message further down.
                    var joins = joint.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.PipelineCode == pds.Rows[i][3].ToString() && x.WeldJointCode == pds.Rows[i][4].ToString());
                    if (joins != null)
                    {
                          // A blank cell holds DBNull, whose ToString gives an empty string, so
                          // blank cells count as empty in the checks below.
                          var col0 = pds.Rows[i][0].ToString();
                          var col1 = pds.Rows[i][1].ToString();
                          var col2 = pds.Rows[i][2].ToString();
                          var col3 = pds.Rows[i][3].ToString();
                          var col4 = pds.Rows[i][4].ToString();
                          var col5 = pds.Rows[i][5].ToString();
                          var col6 = pds.Rows[i][6].ToString();
                          var col7 = pds.Rows[i][7].ToString();
                          var col8 = pds.Rows[i][8].ToString();
                          var col9 = pds.Rows[i][9].ToString();
                          var col10 = pds.Rows[i][10].ToString();
                          var col11 = pds.Rows[i][11].ToString();
                          var col12 = pds.Rows[i][12].ToString();

                        // Column 0, the trust batch code, is required and must match exactly one
                        // trust in the project: no match adds an error, and two or more matches
                        // add a duplicate message.
                        if (!string.IsNullOrEmpty(col0))
                        {
                            var q = trust.Where(x => x.TrustBatchCode == col0);
                            if (q.Count() == 0)
                            {
                                errorInfos += "第" + (i + 2) + "行,委托单号,[" + col0 + "]错误！|";
                            }
                            else
                            {
                                if (q.Count() > 1)
                                {
                                    errorInfos += "第" + (i + 2) + "行,委托单号,[" + col0 + "]重复！|";
                                }
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (i + 2) + "行,委托单号,此项为必填项！|";
                        }
                        // Column 1, the detection date, is required and must convert with
                        // Convert.ToDateTime under the current culture; a conversion failure is
                        // caught and recorded instead of thrown.
                        if (!string.IsNullOrEmpty(col1))
                        {
                            try
                            {
                                var a = Convert.ToDateTime(col1);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (i + 2) + "行,探伤日期,[" + col1 + "]错误！|";
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (i + 2) + "行,探伤日期,此项为必填项！|";
                        }
                        // Column 2 must equal a unit name exactly; the unit query is not limited
                        // to the project.
                        if (!string.IsNullOrEmpty(col2))
                        {
                            var q = unit.FirstOrDefault(e => e.UnitName == col2);
                            if (q == null)
                            {
                                errorInfos += "第" + (i + 2) + "行,检测单位名称,[" + col2 + "]错误！|";
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (i + 2) + "行,检测单位名称,此项为必填项！|";
                        }

                        if (!string.IsNullOrEmpty(col3))
                        {
                            var q = joint.FirstOrDefault(e => e.PipelineCode == col3);
                            if (q == null)
                            {
                                errorInfos += "第" + (i + 2) + "行,管线号,[" + col3 + "]错误！|";
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (i + 2) + "行,管线号,此项为必填项！|";
                        }

                        if (!string.IsNullOrEmpty(col4))
                        {
                            var q = joint.FirstOrDefault(e => e.PipelineCode == col3 && e.WeldJointCode == col4);
                            if (q == null)
                            {
                                errorInfos += "第" + (i + 2) + "行,焊口号,[" + col4 + "]错误！|";
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (i + 2) + "行,焊口号,此项为必填项！|";
                        }

                        // The trust code and joint pair must appear among the trust's items. If
                        // they do, any NDE item already linked to that trust item blocks the row,
                        // so one joint cannot receive a second inspection record from an import.
                        var batchTrustItem = joinItem.FirstOrDefault(x => x.TrustBatchCode == col0 && x.PipelineCode == col3 && x.WeldJointCode == col4);
                        if (batchTrustItem == null)
                        {
                            errorInfos += "第" + (i + 2) + "行,委托单中不存在对应焊口信息,错误！|";
                        }
                        else
                        {
                            var NDEItemCount = (from x in Funs.DB.Batch_NDEItem where x.TrustBatchItemId == batchTrustItem.TrustBatchItemId select x).ToList();
                            if (NDEItemCount.Count() > 0)
                            {
                                errorInfos += "第" + (i + 2) + "行,该委托单中焊口的检测信息已存在，不能重复导入！|";
                            }
                        }

                        // Film date (column 5) and report date (column 6) are optional and checked
                        // only when filled in.
                        if (!string.IsNullOrEmpty(col5))
                        {
                            try
                            {
                                var a = Convert.ToDateTime(col5);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (i + 2) + "行,拍片日期,[" + col5 + "]错误！|";
                            }
                        }
                        if (!string.IsNullOrEmpty(col6))
                        {
                            try
                            {
                                var a = Convert.ToDateTime(col6);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (i + 2) + "行,报告日期,[" + col6 + "]错误！|";
                            }
                        }
                        // Total film (column 7) and pass film (column 8) are optional whole
                        // numbers; Convert.ToInt32 rejects a value such as "3.5", and the failure
                        // is recorded.
                        if (!string.IsNullOrEmpty(col7))
                        {
                            try
                            {
                                var a = Convert.ToInt32(col7);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (i + 2) + "行,拍片总数,[" + col7 + "]错误！|";
                            }
                        }
                        if (!string.IsNullOrEmpty(col8))
                        {
                            try
                            {
                                var a = Convert.ToInt32(col8);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (i + 2) + "行,合格片数,[" + col8 + "]错误！|";
                            }
                        }
                        // Both counts go through Funs.GetNewIntOrZero before the comparison; for
                        // example, total 4 with pass 5 adds an error that names the pass value 5.
                        var irow = Funs.GetNewIntOrZero(col7);
                        var ipass = Funs.GetNewIntOrZero(col8);
                        if (irow < ipass)
                        {
                            errorInfos += "第" + (i + 2) + "行,拍片总数不能小于合格片数,[" + col8 + "]错误！|";
                        }

                        // Column 9, the grade, must be one of the five Roman numeral characters Ⅰ
                        // to Ⅴ; "II" typed as two Latin letters does not match "Ⅱ" and is
                        // reported.
                        if (!string.IsNullOrEmpty(col9))
                        {
                            if (col9 != "Ⅰ" && col9 != "Ⅱ" && col9 != "Ⅲ" && col9 != "Ⅳ" && col9 != "Ⅴ")
                            {
                                errorInfos += "第" + (i + 2) + "行,评定级别,[" + col9 + "]错误！|";
                            }
                        }
                        // Column 10 holds comma-separated defect names that must each equal a
                        // defect name exactly. Empty pieces such as the middle of "A,,B" are
                        // skipped, and pieces are not trimmed, so "A, B" checks " B" with its
                        // leading space.
                        if (!string.IsNullOrEmpty(col10))
                        {
                            var a = col10.Split(',');
                            foreach (var item in a)
                            {
                                if (!string.IsNullOrEmpty(item))
                                {
                                    var q = defect.FirstOrDefault(e => e.DefectName == item);
                                    if (q == null)
                                    {
                                        errorInfos += "第" + (i + 2) + "行,缺陷,[" + item + "]错误！|";
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This message carries no "|" separator, unlike the others.
                        errorInfos += "第" + (i + 2) + "行焊口信息不存在。";
                    }
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    // Everything from the last "|" onward is cut, which removes the separator
                    // after the final message before the list is shown.
                    if (errorInfos.Contains("|"))
                    {
                        errorInfos = errorInfos.Substring(0, errorInfos.LastIndexOf("|"));
                    }
                    // Storing a non-empty list in view state is what makes the import button
                    // refuse until a clean audit replaces it.
                    this.errorInfos = errorInfos;
                    Alert alert = new Alert();
                    alert.Message = errorInfos;
                    alert.Target = Target.Self;
                    alert.Show();
                }
                else
                {
                    // A clean audit empties the property, which is the condition the import button
                    // checks.
                    this.errorInfos = string.Empty;
                    ShowNotify("审核完成,请点击导入！", MessageBoxIcon.Success);
                }
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Warning);
            }
            // Returns true on every path; callers do not read the result.
            return true;
        }
        #endregion
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Holds what the most recent audit stored; empty means the last audited sheet raised
            // no messages.
            string errorInfos = this.errorInfos;
            if (string.IsNullOrEmpty(errorInfos) == true)
            {
                // The hidden field is filled by the audit, so an empty value means no file has
                // been audited on this page yet.
                if (!string.IsNullOrEmpty(this.hdFileName.Text))
                {
                    string serverFileName = Server.MapPath("~/");
                    // Both paths are normalised before the prefix test, so a hidden value such as
                    // "..\x.xls" resolves outside the Excel folder and is refused with the same
                    // notice as a missing audit.
                    string serverPath = Path.GetFullPath(serverFileName + initPath);
                    string serverFile = Path.GetFullPath(serverFileName + initPath + this.hdFileName.Text);
                    if (!serverFile.StartsWith(serverPath, StringComparison.OrdinalIgnoreCase))
                    {
                        ShowNotify("请先审核要导入的文件！", MessageBoxIcon.Warning);
                        return;
                    }
                    //导入Excel
                    this.ImportXlsToData2(serverFile);
                }
                else
                {
                    ShowNotify("请先审核要导入的文件！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("请先将错误数据修正，再重新导入保存！", MessageBoxIcon.Warning);
            }
        }

        #region 获取Excel数据至DATASET
        /// <summary>
        /// 获取Excel数据至DATASET
        /// </summary>
        /// <param name="fileName" >Excel文件名</param>
        private void ImportXlsToData2(string fileName)
        {
            try
            {
                //建立连接
                string strConn = string.Empty;
                // Same connection string and first-sheet read as the audit reader, so the import
                // works on the same rows the audit checked.
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                strConn += "Data Source=";
                strConn += fileName;
                strConn += ";Extended Properties=Excel 8.0;";
                //声明对像
                OleDbConnection conn = null;
                OleDbDataAdapter odda = null;

                DataTable dt = new DataTable();
                DataSet ds = new DataSet();

                conn = new OleDbConnection(strConn);
                conn.Open();
                //获取Excel表名
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (dt != null && dt.Rows.Count > 0)
                {
                    dt.TableName = dt.Rows[0]["TABLE_NAME"].ToString().Trim();
                }
                string strcom = " SELECT *  FROM [" + (dt.TableName) + "]";
                odda = new OleDbDataAdapter(strcom, conn);

                odda.Fill(ds, "m_tableName");

                odda.Dispose();
                conn.Close();
                conn.Dispose();
                //获取DataSet插入SQL
                AddDatasetToSQL2(ds.Tables[0], 13);
            }
            catch (Exception ex)
            {
                // Rethrown to the import click handler.
                throw ex;
            }
        }

        /// <summary>
        /// 获取Excel表全部信息
        /// </summary>
        /// <param name="pds">DataTable</param>
        /// <param name="Cols">字段长度</param>
        private bool AddDatasetToSQL2(DataTable pds, int Cols)
        {
            // These three values are set again for every row, from either the newly created header
            // or the existing one.
            string ndeId = string.Empty;
            string trustBatchId = string.Empty;
            string detectionTypeId = string.Empty;
            int colsCount = pds.Columns.Count;
            // Same 13-column notice as the audit, which likewise does not stop the method.
            if (colsCount < Cols)
            {
                ShowNotify("导入Excel格式错误！Excel只有" + colsCount.ToString().Trim() + "列", MessageBoxIcon.Warning);
            }
            int rows = pds.Rows.Count;
            if (pds != null && rows > 0)
            {
                var unit = from x in Funs.DB.Base_Unit select x;
                var trust = from x in Funs.DB.Batch_BatchTrust where x.ProjectId == CurrUser.LoginProjectId select x;
                // Unlike the audit, this item query has no project filter; the lookup below
                // narrows it by trust batch id instead.
                var joinItem = from x in Funs.DB.View_Batch_BatchTrustItem select x;
                var joint = from x in Funs.DB.View_Pipeline_WeldJoint where x.ProjectId == CurrUser.LoginProjectId select x;
                var defect = from x in Funs.DB.Base_Defect select x;

                for (int i = 0; i < rows; i++)
                {
                    // Rows whose pipeline and joint are not found in the project are skipped
                    // without an insert or a message.
                    var joins = joint.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.PipelineCode == pds.Rows[i][3].ToString() && x.WeldJointCode == pds.Rows[i][4].ToString());
                    if (joins != null)
                    {
                        var col0 = pds.Rows[i][0].ToString();
                        var col1 = pds.Rows[i][1].ToString();
                        var col2 = pds.Rows[i][2].ToString();
                        var col3 = pds.Rows[i][3].ToString();
                        var col4 = pds.Rows[i][4].ToString();
                        var col5 = pds.Rows[i][5].ToString();
                        var col6 = pds.Rows[i][6].ToString();
                        var col7 = pds.Rows[i][7].ToString();
                        var col8 = pds.Rows[i][8].ToString();
                        var col9 = pds.Rows[i][9].ToString();
                        var col10 = pds.Rows[i][10].ToString();
                        var col11 = pds.Rows[i][11].ToString();
                        var col12 = pds.Rows[i][12].ToString();

                        // The header is looked up by code within the project, and the code used is
                        // the trust batch code from column 0, so the header and its items share
                        // that value.
                        var q = from x in Funs.DB.View_Batch_NDE where x.ProjectId == CurrUser.LoginProjectId && x.NDECode == col0 select x;
                        var nde = q.FirstOrDefault();
                        //保存检测单
                        if (nde == null)
                        {
                            Model.Batch_NDE newItem = new Model.Batch_NDE();
                            newItem.NDEID = SQLHelper.GetNewID(typeof(Model.Batch_NDE));
                            // This relies on the audit having confirmed that the trust code and
                            // the unit name each match; the header takes its trust, unit and
                            // installation from that trust.
                            var trust1 = trust.FirstOrDefault(e => e.TrustBatchCode == col0);
                            newItem.TrustBatchId = trust1.TrustBatchId;
                            newItem.ProjectId = CurrUser.LoginProjectId;
                            newItem.UnitId = trust1.UnitId;
                            newItem.InstallationId = trust1.InstallationId;
                            var unit1 = unit.FirstOrDefault(x => x.UnitName == col2);
                            newItem.NDEUnit = unit1.UnitId;
                            newItem.NDECode = col0;
                            // The detection date was proven convertible by the audit, which is why
                            // it is converted here without a guard.
                            newItem.NDEDate = Convert.ToDateTime(col1);
                            newItem.NDEMan = CurrUser.UserId;
                            Batch_NDEService.AddNDE(newItem);
                            ndeId = newItem.NDEID;
                            trustBatchId = newItem.TrustBatchId;
                            // A new header's detection type comes from its trust; an existing
                            // header supplies its own type in the else branch.
                            detectionTypeId = trust1.DetectionTypeId;

                        }
                        else
                        {
                            ndeId = nde.NDEID;
                            trustBatchId = nde.TrustBatchId;
                            detectionTypeId = nde.DetectionTypeId;
                        }
                        Model.Batch_NDEItem newItem1 = new Model.Batch_NDEItem();
                        newItem1.NDEItemID = SQLHelper.GetNewID(typeof(Model.Batch_NDEItem));
                        newItem1.NDEID = ndeId;
                        // The trust item is matched by trust id plus pipeline and joint codes;
                        // when none matches, TrustBatchItemId is left unset on the item.
                        var trustItem = joinItem.FirstOrDefault(x => x.TrustBatchId == trustBatchId && x.PipelineCode == col3 && x.WeldJointCode == col4);

                        if (trustItem != null)
                        {
                            newItem1.TrustBatchItemId = trustItem.TrustBatchItemId;

                        }
                        newItem1.DetectionTypeId = detectionTypeId;
                        newItem1.NDEReportNo = col0;
                        newItem1.FilmDate = Funs.GetNewDateTime(col5);
                        newItem1.ReportDate = Funs.GetNewDateTime(col6);
                        newItem1.TotalFilm = Funs.GetNewInt(col7);
                        newItem1.PassFilm = Funs.GetNewInt(col8);
                        // && binds tighter than ||, so the result is "1" when the counts are equal
                        // or both are missing. It is "2" when the total exceeds the pass count,
                        // e.g. 4 and 3. With total 4 and pass blank, every lifted comparison
                        // against null is false, so CheckResult stays unset.
                        if (newItem1.TotalFilm == newItem1.PassFilm || newItem1.TotalFilm == null && newItem1.PassFilm == null)
                        {
                            newItem1.CheckResult = "1";
                        }
                        else
                        {
                            if (newItem1.TotalFilm > newItem1.PassFilm)
                            {
                                newItem1.CheckResult = "2";
                            }
                        }
                        // The grade is stored only when the cell has one, leaving the field unset
                        // otherwise.
                        if (!string.IsNullOrEmpty(col9))
                        {
                            newItem1.JudgeGrade = col9;
                        }
                        // Defect names become defect ids joined by commas, e.g. "A,B" gives
                        // "idA,idB" once the trailing comma is cut; unknown names are dropped
                        // silently here because the audit already reported them.
                        if (!string.IsNullOrEmpty(col10))
                        {
                            string defectStrs = string.Empty;
                            var a = col10.Split(',');
                            foreach (var item in a)
                            {
                                var q2 = defect.FirstOrDefault(x => x.DefectName == item);
                                if (q2 != null)
                                {
                                    defectStrs += q2.DefectId + ",";
                                }
                            }
                            if (!string.IsNullOrEmpty(defectStrs))
                            {
                                defectStrs = defectStrs.Substring(0, defectStrs.LastIndexOf(","));
                                newItem1.CheckDefects = defectStrs;
                            }
                        }
                        // Repair location and remark are copied as they are, which gives empty
                        // strings for blank cells.
                        newItem1.RepairLocation = col11;
                        newItem1.Remark = col12;
                        Batch_NDEItemService.AddNDEItem(newItem1);
                    }
                }
                ShowNotify("导入成功！", MessageBoxIcon.Success);
                // Closes the window hosting this page and triggers a postback on the page that
                // opened it.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("导入数据为空！", MessageBoxIcon.Warning);
            }
            return true;
        }
        #endregion
        #endregion

        #region 输出错误日志
        /// <summary>
        /// 输出错误日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 审核关闭
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
        }
        #endregion

        #region 输出不合格信息保存关闭
        /// <summary>
        /// 审核关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
        }
        #endregion

        #region 按钮事件

        #region 下载模板

        /// <summary>
        /// 模板下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {

            // OK raises the custom event "Confirm_OK" through PageManager1, and Cancel raises
            // "Confirm_Cancel", which the handler below ignores.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("确定下载导入模板吗？", String.Empty, MessageBoxIcon.Question
                , PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// Only the "Confirm_OK" argument from the download confirmation is acted on.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            //选择下载模板确定按钮
            if (e.EventArgument == "Confirm_OK")
            {
                //获取模板文件路径
                string serverFileName = Server.MapPath("~/");

                // The template location is fixed under the site root; FileInfo.Length below throws
                // if the file is not there.
                string serverPath = serverFileName + @"File\Excel\HJGL_DataIn\检测单导入模版.xls";
                string fileNameExtension = @"File\Excel\HJGL_DataIn\检测单导入模版.xls";
                string name = Path.GetFileName(fileNameExtension);
                FileInfo fileInfo = new FileInfo(serverPath);
                long fileSize = fileInfo.Length;
                Response.ClearContent();
                // The file name is URL-encoded in UTF-8 so its non-ASCII characters survive inside
                // the header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(name, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                // The file is streamed straight from disk using the length read above, and
                // Response.End stops the page so no page markup is appended to the download.
                Response.TransmitFile(serverPath, 0, fileSize);
                Response.End();
            }
        }
        #endregion
        #endregion

        #region 覆盖基类验证服务器控件的方法
        /// <summary>
        /// 覆盖基类验证服务器控件的方法
        /// </summary>
        /// <param name="control"></param>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        #endregion
    }
}
