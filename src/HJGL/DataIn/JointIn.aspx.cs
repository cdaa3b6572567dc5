/*
 * Imports welding joint records from an uploaded .xls sheet, checks each row against project,
 * pipeline, installation and base-data tables, and inserts the rows that pass; the grid then lists
 * only the joints inserted on this page. imgbtnImport_Click saves the file and reads the first
 * listed sheet through Jet OLE DB, then passes the rows to AddDatasetToSQL. That method collects
 * per-row errors, inserts passing rows, fills sort columns with a SQL update and appends each new
 * ID to JOT_IDStr. BindGrid queries the joint view for the IDs in that ViewState list, so import,
 * paging, page-size changes and deletion all end by rebinding through it. Import and delete are
 * gated by GetButtonPower.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using System.Data.SqlClient;
using System.Text;
using System.Data.OleDb;
using System.IO;

namespace FineUIPro.Web.HJGL.DataIn
{
    public partial class JointIn : PageBase
    {
        /// <summary>
        /// JOT_ID
        /// </summary>
        public string JOT_IDStr
        {
            // Holds the comma-separated JOT_ID values of joints inserted by imports on this page.
            // ViewState keeps it across postbacks, so paging, page-size changes and deletions
            // still show the same set. The getter yields null until a value is stored, which
            // Page_Load does on the first request.
            get
            {
                return (string)ViewState["JOT_IDStr"];
            }
            set
            {
                ViewState["JOT_IDStr"] = value;
            }
        }

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request clears the list. Every postback keeps the IDs gathered so
            // far, so a later import adds to what the grid already shows.
            if (!IsPostBack)
            {
                this.JOT_IDStr = string.Empty;
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Joins the joint view to projects to get the project code and derives display
            // columns. The material column joins both steel names with "/" only when both exist
            // and differ; otherwise it shows whichever one is present. The WLO_Code, JointStatus
            // and IS_Proess codes become text labels. The filter keeps a row when its JOT_ID
            // occurs anywhere inside the @JOT_ID text, which is how the comma-separated list in
            // JOT_IDStr is matched without splitting it. Until an import has added IDs, the list
            // has none to match.
            string strSql = @"SELECT JOT_ID,J.ProjectId,P.ProjectCode,JOT_JointNo,InstallationName,convert(int,dbo.Fun_GetParseInt(JOT_JointNo)) AS ConvertJointNo
                              ,JOT_DailyReportNo,JOT_WeldDate,ISO_ID,ISO_IsoNo,STE_Name1,STE_Name2,WED_Code1,WED_Name1,WED_Code2
                              ,(CASE WHEN STE_Name1 IS NOT NULL AND STE_Name2 IS NOT NULL and STE_Name1!=STE_Name2 THEN STE_Name1 + '/' + STE_Name2
                                WHEN STE_Name1 IS NOT NULL THEN STE_Name1 ELSE ISNULL(STE_Name2,'') END) AS STE_Name --材质
                              ,WED_Name2,WLO_Code,(CASE WHEN WLO_Code='F' THEN '安装' WHEN WLO_Code='S' THEN '预制' ELSE '' END) AS WLO_Name
                              ,JOT_DoneDin,IS_Compute,Component1,Component2,WeldMat,JointStatus
                              ,(CASE WHEN JointStatus='1' THEN '点口' WHEN JointStatus='2' THEN '扩透' WHEN JointStatus='3' THEN '已切除' ELSE '' END) AS JointStatusName
                              ,JOT_Dia,JOT_Size,JOT_Sch,JOT_FactSch,JOT_JointDesc,WeldSilk,JOTY_Name,WME_Name
                              ,JST_Name,(CASE WHEN IS_Proess= '1' THEN '是' ELSE '否' END) AS IS_Proess
                              ,JOT_PrepareTemp,JOT_CellTemp,JOT_LastTemp,JOT_JointAttribute,BatchCode,PointDate
                              ,ProessTypes,JOT_Remark,NDTR_Name,Is_hj,If_dk FROM HJGL_View_JointInfo J left join Base_Project P on J.ProjectId=P.ProjectId where CHARINDEX(JOT_ID,@JOT_ID)>0";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The whole ID list is passed as one parameter value and is not spliced into the query
            // text.
            listStr.Add(new SqlParameter("@JOT_ID", this.JOT_IDStr));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The count given to the grid is taken before the column filters run, so it is the
            // number of all matched joints, not of the filtered ones.
            Grid1.RecordCount = tb.Rows.Count;
            // Applies the grid's column filters to the full table. GetPagedDataTable then cuts out
            // the rows for the current PageIndex and PageSize, so only one page is bound.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页，排序
        /// <summary>
        /// 分页、排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index first, because BindGrid reads it when it cuts the page out
            // of the requeried table.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down value is parsed as the new page size, and the grid is then requeried
            // so the page slice uses it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 导入EXCEL
        /// <summary>
        /// Saves the posted workbook to disk, reads its first listed sheet into a DataSet through
        /// OLE DB, passes the rows to AddDatasetToSQL and then deletes the saved file.
        /// </summary>
        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            // Import runs only when the user holds the "导入" button right. Otherwise a notice is
            // shown and no file is read.
            if (GetButtonPower("导入"))
            {
                try
                {
                    if (!FileExcel.HasFile)
                    {
                        Alert.ShowInTop("请您选择Excel文件！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Only the lower-cased ".xls" extension passes. This matches the Jet 4.0
                    // provider with Excel 8.0 properties used below, which reads the older binary
                    // workbook format. For example, "Data.XLS" becomes ".xls" and passes, while
                    // ".xlsx" is rejected.
                    string houzhui = System.IO.Path.GetExtension(this.FileExcel.FileName).ToString().Trim().ToLower();
                    if (houzhui != ".xls")
                    {
                        Alert.ShowInTop("只可以选择Excel文件");
                        return;
                    }

                    // The upload is written under File\Excel in the site root, and the folder is
                    // created on first use. The OLE DB provider reads from a file path, not from
                    // the posted stream.
                    string path = Server.MapPath("~/");
                    string pathOld = path + "File\\Excel\\";
                    if (!Directory.Exists(pathOld))
                    {
                        Directory.CreateDirectory(pathOld);
                    }

                    // The file is saved under a name from Funs.GetNewFileName plus the extension,
                    // so the user's own file name is not used on disk.
                    string saveFileSrc = pathOld + BLL.Funs.GetNewFileName() + houzhui;
                    this.FileExcel.PostedFile.SaveAs(saveFileSrc);

                    // The Jet 4.0 connection string points at the saved file. It has no HDR
                    // setting, so the provider treats the first sheet row as column headers. This
                    // is why error messages number data rows from 2.
                    string strConn = string.Empty;
                    strConn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    strConn += "Data Source=";
                    strConn += saveFileSrc;
                    strConn += ";Extended Properties=Excel 8.0;";

                    OleDbConnection myConn = null;
                    OleDbDataAdapter myCommand = null;
                    DataTable dtSheetName = new DataTable();
                    DataSet myDataSet = new DataSet();

                    myConn = new OleDbConnection(strConn);
                    myConn.Open();
                    // Asks the provider for its table list. The TABLE_NAME of the first listed row
                    // becomes the name queried below, so only that one sheet is imported and any
                    // other sheets are ignored.
                    dtSheetName = myConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                    if ((dtSheetName != null) && (dtSheetName.Rows.Count > 0))
                    {
                        dtSheetName.TableName = dtSheetName.Rows[0]["TABLE_NAME"].ToString().Trim();
                    }

                    // Reads every column of that sheet. The 3600-second timeout allows up to an
                    // hour for a large workbook.
                    string strExcel = " SELECT *  FROM [" + dtSheetName.TableName + "]";
                    myCommand = new OleDbDataAdapter(strExcel, myConn);
                    myCommand.SelectCommand.CommandTimeout = 3600;
                    myCommand.Fill(myDataSet, "m_tableName");
                    // The adapter and connection are released before row processing. The rows
                    // already sit in myDataSet, and AddDatasetToSQL works only on that in-memory
                    // table.
                    myCommand.Dispose();
                    myConn.Close();
                    myConn.Dispose();
                    this.AddDatasetToSQL(myDataSet.Tables[0]);

                    // The saved upload is removed once its rows are processed, and the upload
                    // control is reset for the next file.
                    if (!string.IsNullOrEmpty(saveFileSrc) && File.Exists(saveFileSrc))
                    {
                        System.IO.File.Delete(saveFileSrc);
                    }
                    this.FileExcel.Reset();
                }
                catch (Exception ex)
                {
                    // Any exception from saving, reading or processing ends the import with its
                    // message shown as a warning. This includes a sheet with fewer than the 31
                    // columns AddDatasetToSQL reads by position.
                    ShowNotify(ex.Message, MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// Validates and inserts the sheet rows in order. Each row reads 31 positional columns and
        /// resolves names and codes to IDs through Funs.DB lookups. It gathers every problem of the
        /// row into errInfo instead of stopping at the first one, and inserts the joint only when
        /// errInfo stays empty. A rejected row is skipped and later rows continue. All messages are
        /// joined into one summary, shown after the grid is rebound.
        /// </summary>
        private void AddDatasetToSQL(DataTable pds)
        {
            string getError = string.Empty;
            if (pds != null && pds.Rows.Count > 0)
            {
                int rowsCount = pds.Rows.Count;
                for (int i = 0; i < rowsCount; i++)
                {
                    var errInfo = string.Empty;
                    // Sheet positions are fixed: 0 project code, 1 pipeline number, 2 joint
                    // number, 3 installation name, 4 and 5 steel codes, 6 joint type, 7 slope
                    // type, 8 joint attribute, 9 weld method, 10 outer diameter, 11 wall
                    // thickness, 12 size, 13 weld location, 14 and 15 components, 16 to 18
                    // temperatures, 19 and 20 weld material codes, 21 current, 22 voltage, 23
                    // heat-treatment flag, 24 process types, 25 special flag, 27 NDT rate, 28 NDT
                    // class, 29 WeldL, 30 remark. A blank cell reads as DBNull, whose ToString
                    // gives an empty string.
                    var col0 = pds.Rows[i][0].ToString().Trim();
                    var col1 = pds.Rows[i][1].ToString().Trim();
                    var col2 = pds.Rows[i][2].ToString().Trim();
                    var col3 = pds.Rows[i][3].ToString().Trim();
                    var col4 = pds.Rows[i][4].ToString().Trim();
                    var col5 = pds.Rows[i][5].ToString().Trim();
                    var col6 = pds.Rows[i][6].ToString().Trim();
                    var col7 = pds.Rows[i][7].ToString().Trim();
                    var col8 = pds.Rows[i][8].ToString().Trim();
                    var col9 = pds.Rows[i][9].ToString().Trim();
                    var col10 = pds.Rows[i][10].ToString().Trim();
                    var col11 = pds.Rows[i][11].ToString().Trim();
                    var col12 = pds.Rows[i][12].ToString().Trim();
                    var col13 = pds.Rows[i][13].ToString().Trim();
                    var col14 = pds.Rows[i][14].ToString().Trim();
                    var col15 = pds.Rows[i][15].ToString().Trim();
                    var col16 = pds.Rows[i][16].ToString().Trim();
                    var col17 = pds.Rows[i][17].ToString().Trim();
                    var col18 = pds.Rows[i][18].ToString().Trim();
                    var col19 = pds.Rows[i][19].ToString().Trim();
                    var col20 = pds.Rows[i][20].ToString().Trim();
                    var col21 = pds.Rows[i][21].ToString().Trim();
                    var col22 = pds.Rows[i][22].ToString().Trim();
                    var col23 = pds.Rows[i][23].ToString().Trim();
                    var col24 = pds.Rows[i][24].ToString().Trim();
                    var col25 = pds.Rows[i][25].ToString().Trim();
                    var col26 = pds.Rows[i][26].ToString().Trim();
                    var col27 = pds.Rows[i][27].ToString().Trim();
                    var col28 = pds.Rows[i][28].ToString().Trim();
                    var col29 = pds.Rows[i][29].ToString().Trim();
                    var col30 = pds.Rows[i][30].ToString().Trim();
                    Model.HJGL_PW_IsoInfo PWisInfo = new Model.HJGL_PW_IsoInfo();
                    // The pipeline and installation are searched only within the found project.
                    // When the project code is unknown they stay null, so one bad project code
                    // yields three errors on that row: project, pipeline and installation.
                    Model.Base_Project getProject = Funs.DB.Base_Project.FirstOrDefault(x => x.ProjectCode == col0);
                    Model.HJGL_PW_IsoInfo getPWisInfo = null;
                    Model.Project_Installation getInstallation = null;
                    if (getProject != null)
                    {
                        getPWisInfo = Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.ProjectId == getProject.ProjectId && x.ISO_IsoNo == col1);
                        getInstallation = Funs.DB.Project_Installation.FirstOrDefault(x => x.ProjectId == getProject.ProjectId && x.InstallationName == col3);
                    }
                    // Base-data lookups are global, not limited to the project, and match the
                    // exact trimmed cell text.
                    Model.HJGL_BS_Steel getSte = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Code == col4);
                    Model.HJGL_BS_Steel getSte2 = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Code == col5);
                    Model.HJGL_BS_JointType getJOTY = Funs.DB.HJGL_BS_JointType.FirstOrDefault(x => x.JOTY_Name == col6);
                    Model.HJGL_BS_SlopeType getJST = Funs.DB.HJGL_BS_SlopeType.FirstOrDefault(x => x.JST_Name == col7);
                    Model.HJGL_BS_WeldMethod getWME = Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(x => x.WME_Name == col9);
                    Model.HJGL_BS_Component getCom1 = Funs.DB.HJGL_BS_Component.FirstOrDefault(x => x.COM_Name == col14);
                    Model.HJGL_BS_Component Com2 = Funs.DB.HJGL_BS_Component.FirstOrDefault(x => x.COM_Name == col15);
                    // The two weld-material columns are looked up in the same table. They are told
                    // apart only by the WMT_MatType code: "1" for column 19 and "2" for column 20.
                    Model.HJGL_BS_WeldMaterial getWeldSilk = Funs.DB.HJGL_BS_WeldMaterial.FirstOrDefault(x => x.WMT_MatType == "1" && x.WMT_MatCode == col19);
                    Model.HJGL_BS_WeldMaterial getWeldMat = Funs.DB.HJGL_BS_WeldMaterial.FirstOrDefault(x => x.WMT_MatType == "2" && x.WMT_MatCode == col20);
                    Model.HJGL_BS_NDTRate getNDT = Funs.DB.HJGL_BS_NDTRate.FirstOrDefault(x => x.NDTR_Name == col27);
                    // The NDT class is matched against the Value of the drop-down items from
                    // DropListService, and that Value itself is what gets stored later.
                    var getNDTClass = BLL.DropListService.HJGL_NDTClassItem().FirstOrDefault(x => x.Value == col28);

                    // Created before the checks because several checks store their converted value
                    // into it directly. If the row is rejected, those values are discarded with
                    // the object.
                    Model.HJGL_PW_JointInfo JointInfo = new Model.HJGL_PW_JointInfo();

                    #region 错误检查               
                    // Each error names the sheet row as i + 2. Data index 0 sits on sheet row 2
                    // below the header, so a problem in the third data row reads "第4行". Required
                    // lookups report "cannot be empty" when the cell is blank and "does not exist"
                    // when it is filled but unmatched. Every message ends with "|", which later
                    // separates the messages.
                    if (getProject == null)
                    {
                        if (string.IsNullOrEmpty(col0))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,项目号不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该项目不存在" + "|";
                        }
                    }

                    if (getPWisInfo == null)
                    {
                        if (string.IsNullOrEmpty(col1))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,管线号不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该管线不存在" + "|";
                        }
                    }
                    if (getInstallation == null)
                    {
                        if (string.IsNullOrEmpty(col3))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,装置不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该装置不存在" + "|";
                        }
                    }
                    if (getSte == null)
                    {
                        if (string.IsNullOrEmpty(col4))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,材质一不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该材质一不存在" + "|";
                        }
                    }
                    if (getJOTY == null)
                    {
                        if (string.IsNullOrEmpty(col6))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,焊缝类型不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该焊缝类型不存在" + "|";
                        }
                    }
                    if (getJST == null)
                    {
                        if (string.IsNullOrEmpty(col7))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,坡口类型不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该坡口类型不存在" + "|";
                        }
                    }
                    if (getWME == null)
                    {
                        if (string.IsNullOrEmpty(col9))
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,焊接方法不能为空" + "|";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该焊接方法不存在" + "|";
                        }
                    }
                    // The joint attribute is required and must be exactly "活动" or "固定". A blank
                    // cell gets only the empty message, not also the invalid-value one.
                    if (string.IsNullOrEmpty(col8))
                    {
                        errInfo += "第" + (i + 2).ToString() + "行,焊口属性不能为空" + "|";
                    }
                    if (!string.IsNullOrEmpty(col8))
                    {
                        if (col8 != "活动" && col8 != "固定")
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,焊口属性输入有误" + "|";
                        }
                    }
                    // The outer diameter is optional. When present, any exception thrown while
                    // Funs.GetNewDecimal converts it is turned into a format error instead of
                    // aborting the whole import.
                    if (!string.IsNullOrEmpty(col10))
                    {
                        try
                        {
                            var values = Funs.GetNewDecimal(col10);
                            JointInfo.JOT_Dia = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,外径格式输入有误" + "|";
                        }
                    }
                    if (string.IsNullOrEmpty(col11))
                    {
                        errInfo += "第" + (i + 2).ToString() + "行,壁厚不能为空" + "|";
                    }
                    // The wall thickness is only test-converted here. The trimmed text itself is
                    // stored in JOT_Sch later.
                    if (!string.IsNullOrEmpty(col11))
                    {
                        try
                        {
                            Funs.GetNewDecimal(col11);
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,壁厚格式输入有误" + "|";
                        }
                    }
                    // The size is required, and its converted value goes into JOT_Size.
                    if (string.IsNullOrEmpty(col12))
                    {
                        errInfo += "第" + (i + 2).ToString() + "行,寸径不能为空" + "|";
                    }
                    if (!string.IsNullOrEmpty(col12))
                    {
                        try
                        {
                            var values = Funs.GetNewDecimal(col12);
                            JointInfo.JOT_Size = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,寸径格式输入有误" + "|";
                        }
                    }
                    // The weld location may be blank. If filled, it must be "现场安装" or "预制". A
                    // blank cell passes and is later stored as "S", the same as "预制".
                    if (!string.IsNullOrEmpty(col13))
                    {
                        if (col13 != "现场安装" && col13 != "预制")
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,焊接区域输入有误" + "|";
                        }
                    }
                    // The three temperature columns are optional and stored after conversion:
                    // column 16 into JOT_LastTemp, 17 into JOT_CellTemp and 18 into
                    // JOT_PrepareTemp.
                    if (!string.IsNullOrEmpty(col16))
                    {
                        try
                        {
                            var values = Funs.GetNewDecimal(col16);
                            JointInfo.JOT_LastTemp = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,后热温度格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(col17))
                    {
                        try
                        {
                            var values = Funs.GetNewDecimal(col17);
                            JointInfo.JOT_CellTemp = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,层间温度格式输入有误" + "|";
                        }
                    }
                    if (!string.IsNullOrEmpty(col18))
                    {
                        try
                        {
                            var values = Funs.GetNewDecimal(col18);
                            JointInfo.JOT_PrepareTemp = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,预热温度格式输入有误" + "|";
                        }
                    }
                    // The heat-treatment flag must be "是" or "否". The process-type column must be
                    // filled when the flag is "是" and left blank when it is "否".
                    if (string.IsNullOrEmpty(col23))
                    {
                        errInfo += "第" + (i + 2).ToString() + "行,是否热处理不能为空" + "|";
                    }
                    if (!string.IsNullOrEmpty(col23))
                    {
                        if (col23 != "是" && col23 != "否")
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,是否热处理格式输入有误" + "|";
                        }
                        else
                        {
                            if (col23 == "是" && !string.IsNullOrEmpty(col24))
                            {
                                string procetype = string.Empty;
                                // Each comma-separated name maps to a code, kept in the order
                                // given: 预热 1, 消氢 2, 后热 3, 消应力热处理 4, 稳定化处理 5. Unknown names are
                                // dropped without an error, and items are not trimmed. For
                                // example, "预热,后热" builds "1,3," and stores "1,3". "预热, 后热" stores
                                // only "1", because " 后热" has a leading space. "预热,预热" stores
                                // "1,1".
                                var processtypearray = col24.Split(',');
                                foreach (var item in processtypearray)
                                {
                                    if (item == "预热" || item == "消氢" || item == "后热" || item == "消应力热处理" || item == "稳定化处理")
                                    {
                                        if (item == "预热")
                                        {
                                            procetype += "1,";
                                        }
                                        if (item == "消氢")
                                        {
                                            procetype += "2,";
                                        }
                                        if (item == "后热")
                                        {
                                            procetype += "3,";
                                        }
                                        if (item == "消应力热处理")
                                        {
                                            procetype += "4,";
                                        }
                                        if (item == "稳定化处理")
                                        {
                                            procetype += "5,";
                                        }
                                    }
                                }
                                // The row gets an error only when no listed name matched. Before
                                // storing, the trailing comma is cut off at its last position.
                                if (!string.IsNullOrEmpty(procetype))
                                {
                                    JointInfo.ProessTypes = procetype.Substring(0, procetype.LastIndexOf(","));
                                }
                                else
                                {
                                    errInfo += "第" + (i + 2).ToString() + "行,热处理类型输入有误" + "|";
                                }
                            }
                            else if (col23 == "是" && string.IsNullOrEmpty(col24))
                            {
                                errInfo += "第" + (i + 2).ToString() + "行,热处理类型为是时，热处理类型不能为空" + "|";
                            }
                            else if (col23 == "否" && !string.IsNullOrEmpty(col24))
                            {
                                errInfo += "第" + (i + 2).ToString() + "行,热处理类型为否时，热处理类型应为空" + "|";
                            }
                        }
                    }
                    // The special flag is optional. Anything other than "是", including a blank
                    // cell, later stores IsSpecial as false.
                    if (!string.IsNullOrEmpty(col25))
                    {
                        if (col25 != "是" && col25 != "否")
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,是否特殊格式输入有误" + "|";
                        }
                    }
                    // Column 29 is converted with Funs.GetNewInt into WeldL. A conversion
                    // exception becomes a format error.
                    if (!string.IsNullOrEmpty(col29))
                    {
                        try
                        {
                            var values = Funs.GetNewInt(col29);
                            JointInfo.WeldL = values;
                        }
                        catch (Exception)
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,非常焊缝格式输入有误" + "|";
                        }
                    }

                    #endregion

                    // A row is written only when it has no errors at all. Every lookup
                    // dereferenced below (project, pipeline, first steel, joint type, slope type,
                    // weld method, installation) was found, because a null one would have added an
                    // error above.
                    if (string.IsNullOrEmpty(errInfo))
                    {
                        JointInfo.ProjectId = getProject.ProjectId;
                        JointInfo.ISO_ID = getPWisInfo.ISO_ID;
                        // The description is built from the raw cell text. For example, diameter
                        // "219" and thickness "8" give "Φ219×8", and a blank diameter gives "Φ×8".
                        JointInfo.JOT_JointDesc = "Φ" + col10 + "×" + col11;
                        JointInfo.STE_ID = getSte.STE_ID;
                        // The optional lookups (second steel, components, weld materials, NDT rate
                        // and NDT class) are set only when found. A filled but unmatched value is
                        // left unset without any message.
                        if (getSte2 != null)
                        {
                            JointInfo.STE_ID2 = getSte2.STE_ID;
                        }
                        JointInfo.JOTY_ID = getJOTY.JOTY_ID;
                        JointInfo.JST_ID = getJST.JST_ID;
                        JointInfo.JOT_JointAttribute = col8;
                        JointInfo.WME_ID = getWME.WME_ID;
                        JointInfo.JOT_Sch = col11;
                        // The weld location text becomes WLO_Code: "现场安装" gives "F", and anything
                        // else, including a blank cell, gives "S".
                        if (col13 == "现场安装")
                        {
                            JointInfo.WLO_Code = "F";
                        }
                        else
                        {
                            JointInfo.WLO_Code = "S";
                        }
                        if (getCom1 != null)
                        {
                            JointInfo.JOT_Component1 = getCom1.COM_ID;
                        }
                        if (Com2 != null)
                        {
                            JointInfo.JOT_Component2 = Com2.COM_ID;
                        }
                        if (getWeldSilk != null)
                        {
                            JointInfo.JOT_WeldSilk = getWeldSilk.WMT_ID;
                        }
                        if (getWeldMat != null)
                        {
                            JointInfo.JOT_WeldMat = getWeldMat.WMT_ID;
                        }
                        JointInfo.JOT_Electricity = col21;
                        JointInfo.JOT_Voltage = col22;
                        // The validated flag becomes IS_Proess "1" for "是" and "0" for "否".
                        if (col23 == "是")
                        {
                            JointInfo.IS_Proess = "1";
                        }
                        else
                        {
                            JointInfo.IS_Proess = "0";
                        }
                        JointInfo.JOT_Remark = col30;
                        JointInfo.InstallationId = getInstallation.InstallationId;
                        if (getNDT != null)
                        {
                            JointInfo.NDTR_ID = getNDT.NDTR_ID;
                        }
                        if (getNDTClass != null)
                        {
                            JointInfo.JOT_QualifiedLevel = getNDTClass.Value;
                        }
                        if (col25 == "是")
                        {
                            JointInfo.IsSpecial = true;
                        }
                        else
                        {
                            JointInfo.IsSpecial = false;
                        }
                        // Checks for a duplicate by project, pipeline and joint number. An
                        // existing joint is reported as already present and is left unchanged, not
                        // updated.
                        Model.HJGL_PW_JointInfo jotInfo = Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(x => x.ProjectId == getProject.ProjectId && x.ISO_ID == getPWisInfo.ISO_ID && x.JOT_JointNo == col2);
                        if (jotInfo == null)
                        {
                            JointInfo.JOT_JointNo = col2;
                            // A new key comes from SQLHelper.GetNewID before the insert through
                            // HJGL_PW_JointInfoService.
                            JointInfo.JOT_ID = SQLHelper.GetNewID(typeof(Model.HJGL_PW_JointInfo));
                            HJGL_PW_JointInfoService.AddJointInfo(JointInfo);
                            // After the insert, fills Sort1 to Sort5 for this joint from its
                            // number text. Sort1 is "B" when the number starts with a letter, else
                            // "C". Sort2 is the whole number without dots if it is numeric, else
                            // the numeric part before "Z", else the leading digits, else 0. Sort3
                            // is the first character. Sort4 and Sort5 take numeric pieces around
                            // "Z" or after the first character, with 0 as the default. For
                            // example, "12Z3" gives C, 12, "1", 2, 3, and "A5" gives B, 0, "A", 5,
                            // 0.
                            string getSql = @"UPDATE dbo.HJGL_PW_JointInfo SET 
                                           Sort1=(case when PATINDEX('[A-Z]%',JOT_JointNo)>0   THEN 'B'
                                                       WHEN ISNUMERIC(JOT_JointNo)=1 then 'C' ELSE  'C' END),
									       Sort2=(CASE WHEN ISNUMERIC(JOT_JointNo)=1 then try_cast(REPLACE(JOT_JointNo,'.','') AS INT)
                                                       WHEN ISNUMERIC(SUBSTRING(JOT_JointNo,0,CHARINDEX('Z',JOT_JointNo)))=1 
                                                       THEN TRY_CAST(SUBSTRING(JOT_JointNo,0,CHARINDEX('Z',JOT_JointNo)) as int)
                                                       WHEN PATINDEX('[0-9]%',JOT_JointNo)>0 then 
                                                       TRY_CAST(left(JOT_JointNo,PATINDEX('%[^0-9]%',JOT_JointNo)-1) as int)
                                                       ELSE 0  END),
                                           Sort3= SUBSTRING(JOT_JointNo,1,1),
                                           Sort4=(CASE WHEN CHARINDEX('Z',JOT_JointNo)>0 and SUBSTRING(JOT_JointNo,1,1)<>'Z' 
                                                        THEN ISNULL(TRY_CAST(SUBSTRING(replace(JOT_JointNo,'#',''),2,CHARINDEX('Z',JOT_JointNo)-2) as int),0)   
	                                                    WHEN PATINDEX('%[A-G]%',SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)))>0 
	                                                    THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,2,len(JOT_JointNo)-2) as int),0)
                                                        ELSE ISNULL(TRY_CAST(SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)) as int),0) END),
                                           Sort5=(CASE WHEN CHARINDEX('Z',JOT_JointNo)>0 
                                                       THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,charindex('Z',JOT_JointNo)+1,len(JOT_JointNo)) AS INT),0)
	                                                   WHEN PATINDEX('%[A-Y]',SUBSTRING(replace(JOT_JointNo,'#',''),2,len(JOT_JointNo)))>0 
	                                                   THEN ISNULL(TRY_CAST(SUBSTRING(JOT_JointNo,2,len(JOT_JointNo)-1) as int),0) ELSE 0 END)
                                      WHERE JOT_ID='" + JointInfo.JOT_ID + "'";
                            SQLHelper.ExecutSql(getSql);
                            // The saved joint is read back by the same three keys, and its JOT_ID
                            // is appended with a trailing comma. Two inserts give "id1,id2,",
                            // which the loop's end trims to "id1,id2".
                            this.JOT_IDStr += Funs.DB.HJGL_PW_JointInfo.FirstOrDefault(x => x.ProjectId == getProject.ProjectId && x.ISO_ID == getPWisInfo.ISO_ID && x.JOT_JointNo == col2).JOT_ID + ",";
                        }
                        else
                        {
                            errInfo += "第" + (i + 2).ToString() + "行,该焊口已存在" + "|";
                        }
                    }
                    // Errors from every row, including the duplicate message, accumulate in
                    // getError for the final summary.
                    getError += errInfo;
                }
                if (!string.IsNullOrEmpty(this.JOT_IDStr))
                {
                    this.JOT_IDStr = this.JOT_IDStr.TrimEnd(',');
                }
                // Rebinds so the grid shows the joints whose IDs were just collected.
                this.BindGrid();
                if (!string.IsNullOrEmpty(getError))
                {
                    // Drops the final "|", so "第2行,…|第5行,…|" ends as "第2行,…|第5行,…" after the
                    // prefix is added.
                    getError = "未成功数据：" + getError.Substring(0, getError.LastIndexOf("|"));
                    Alert.ShowInParent("数据已导入！" + getError, MessageBoxIcon.Warning);
                }
                else
                {
                    ShowNotify("数据导入成功！", MessageBoxIcon.Success);
                }
            }
            else
            {
                // Reached when the sheet has no data rows below the header.
                ShowNotify("导入数据为空！", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 下载模板
        /// <summary>
        /// Sends the import template as a download, or shows a warning when the file is missing on
        /// disk.
        /// </summary>
        protected void imgbtnUpload_Click(object sender, EventArgs e)
        {
            // The template sits at a fixed path under the site root. The download name is only the
            // last path segment, the template's file name.
            string path = Server.MapPath("~/") + "File\\Excel\\HJGL_DataIn\\焊口信息导入模板.xls";
            string fileName = System.IO.Path.GetFileName("File\\Excel\\HJGL_DataIn\\焊口信息导入模板.xls");

            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                long fileSize = info.Length;
                Response.Clear();
                Response.ContentType = "application/x-zip-compressed";
                // The name is URL-encoded as UTF-8 so its non-ASCII characters survive in the
                // header. Content-Length is the file's size on disk.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.AddHeader("Content-Length", fileSize.ToString());
                // TransmitFile writes the file to the response without loading it into memory.
                // Close then closes the connection to the client after the flush.
                Response.TransmitFile(path, 0, fileSize);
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
        /// Deletes every selected grid row after a permission check on "删除".
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // When no row is selected, nothing happens and no message appears.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // Each selected row's first data key is used as its JOT_ID. The row is
                        // deleted only if the service still finds it, and a notice is raised for
                        // each deleted row.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(id);

                        if (jointInfo != null)
                        {
                            BLL.HJGL_PW_JointInfoService.DeleteJointInfo(id);
                            ShowNotify("删除数据成功!（表格数据已重新绑定）");
                        }
                    }
                    // One rebind after the loop refreshes the grid for all the deletions at once.
                    this.BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 判断权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="button">按钮名称</param>
        /// <returns>有权限为True，没有权限为False</returns>
        private bool GetButtonPower(string button)
        {
            // The right is granted when the service confirms it for the current user's login
            // project and user ID, a fixed identifier string and the given button name.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "e8874b8a-42fd-4ae4-9f10-fb116d70f9f1", button);
        }
        #endregion
    }
}
