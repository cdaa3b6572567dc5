/*
 * Lets a user stage welding data from an uploaded .xls sheet, review it in a grid, and then commit
 * valid rows as pipeline and weld joint records. On import, the file is saved to disk and read
 * through OLE DB. Each sheet row with a non-empty fourth column becomes a Sys_DataInTemp row
 * holding Value1 to Value36 as text. On save, each staged row of the current user and project has
 * its codes resolved against lookup tables. Problems collect in ToopValue and are written back to
 * the staged row; rows without problems are written to pipeline, joint and detection-type records
 * and then removed from staging. BindGrid re-reads staging after each change, so every handler
 * that alters staged rows ends by calling it.
 */
using BLL;
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Model;
using System.Linq;

namespace FineUIPro.Web.WeldingProcess.DataIn
{
    public partial class DataIn : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On first load, the page-size drop-down is set to the grid's page size and the
            // installation list is filled with a placeholder entry before the first bind. Later
            // postbacks skip this, so the user's choices survive.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();              
                BLL.Project_InstallationService.InitInstallationDropDownList(this.drpInstallation, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect); ;
                this.BindGrid();
            }
            else if (this.GetRequestEventArgument() == "reloadGrid")
            {
                // A postback whose event argument is "reloadGrid" rebinds, so the grid shows
                // staged rows changed outside this page's own handlers.
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定、排序、分页
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Staged rows are always scoped to the current user. Each filter below appends one AND
            // clause and one matching parameter, so the SQL text and the parameter list must grow
            // together.
            string strSql = @"SELECT TempId,ProjectId,UserId,Time,RowNo,ToopValue,
Value1,Value2,Value3,Value4,Value5,Value6,Value7,Value8,Value9,Value10 ,Value11,Value12,Value13,Value14,Value15,Value16,Value17,Value18,Value19,Value20,
Value21,Value22,Value23,Value24,Value25,Value26,Value27,Value28,Value29,Value30 ,Value31,Value32,Value33,Value34,Value35,Value36
  FROM Sys_DataInTemp
   WHERE UserId=@UserId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@UserId", this.CurrUser.UserId));
            // With no login project, no project clause is added, and the grid shows the user's
            // staged rows from every project.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                strSql += " AND ProjectId=@ProjectId ";
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }
            // Filters are substring matches: the trimmed text is wrapped in % on both sides and
            // passed as a parameter. Typing "12" matches "A-123" and "120".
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
            // Filtering on ToopValue lets the user narrow the grid to rows whose last save attempt
            // left a given message.
            if (!string.IsNullOrEmpty(this.txtToopValue.Text.Trim()))
            {
                strSql += " AND ToopValue LIKE @ToopValue";
                listStr.Add(new SqlParameter("@ToopValue", "%" + this.txtToopValue.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            var table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the full query's row count, taken before the table goes through the
            // grid's filter and paging helpers.
            Grid1.RecordCount = table.Rows.Count;

            table = GetFilteredTable(Grid1.FilteredData, table);
            var tableData = GetPagedDataTable(Grid1, table);

            this.Grid1.DataSource = tableData;
            this.Grid1.DataBind();


            #region 标记红色
            // The query is only composed here. It runs again at each FirstOrDefault in the loop
            // and at the Count below. It filters by user only, not by project.
            var tableSource = Funs.DB.Sys_DataInTemp.Where(x => x.UserId == this.CurrUser.UserId);

            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                // A grid row is matched to its staged record through its first data key, the
                // TempId.
                var getSources = tableSource.FirstOrDefault(x => x.TempId == Grid1.Rows[i].DataKeys[0].ToString());
                if (getSources != null)
                {
                    // A row is marked red when its stored message is non-empty, which means the
                    // last save rejected it.
                    if (!string.IsNullOrEmpty(getSources.ToopValue))
                    {
                        //显示红色
                        Grid1.Rows[i].RowCssClass = "red";
                    }
                }
            }
            // The label counts the user's staged rows whose message is non-null, across all pages
            // of the grid and not just the rows shown.
            var getResult = tableSource.Where(x => x.ToopValue != null);
            this.lbDataCout.Text = getResult.Count().ToString();
            #endregion
        }

        /// <summary>
        /// 表格行双击修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // The selection is checked before the permission here; the edit button checks the
            // permission first. Either way, the edit window opens only when both pass.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Button rights are looked up for the login project and user against a fixed menu
            // identifier and the action name "修改". The delete and import handlers use the same
            // identifier with their own action names.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-3EFM-5DVZDF329001", "修改"))
            {
                // The edit page gets the selected row's id as TempId. It is opened in Window1 by a
                // startup script, not by a redirect.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DataInEdit.aspx?TempId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Same check and window as the double-click handler, but the permission is tested
            // before the selection.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-3EFM-5DVZDF329001", "修改"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DataInEdit.aspx?TempId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Deletion needs the "删除" right on the same menu identifier that editing uses.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-3EFM-5DVZDF329001", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                    return;
                }
                // Each selected row is deleted on its own and gets its own log entry. The success
                // notice and the rebind happen once, after the loop.
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // SelectedRowIndexArray holds indexes into the rows of the current page, which
                    // DataKeys is also indexed by. Key 0 is the TempId.
                    string tempId = Grid1.DataKeys[rowIndex][0].ToString();
                    DataInTempService.DeleteDataInTempByDataInTempID(tempId);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-3EFM-5DVZDF329001", "删除", string.Empty);
                }
                ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                BindGrid();
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // By the time this event fires, the grid already holds the new page index, so a rebind
            // shows the requested page.
            this.BindGrid();
        }

        /// <summary>
        /// 分页条数选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values must be integer strings; Convert.ToInt32 throws on anything
            // else.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting is handled by rebinding through the same path as paging.
            BindGrid();
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            // Import needs the "导入" right. Any exception inside the try block, from file handling,
            // OLE DB or staging, is shown to the user as a warning with its message.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ERDXV53M-09B1-6UIO-3EFM-5DVZDF329001", "导入"))
            {
                try
                {
                    // Here the message goes out as a script written straight into the response,
                    // unlike the notifications used elsewhere.
                    if (!FileExcel.HasFile)
                    {
                        Response.Write("<script>alert('" + Resources.Lan.EXCEL_format_file + "')</script> ");
                        return;
                    }
                    string fileExtension = System.IO.Path.GetExtension(this.FileExcel.FileName).ToString().Trim().ToLower();
                    // The extension is trimmed and lowercased before the test, so "Data.XLS"
                    // passes. Only the legacy .xls format is accepted; ".xlsx" is rejected.
                    if (fileExtension != ".xls")
                    {
                        Response.Write("<script>alert('" + Resources.Lan.EXCEL_format_file + "')</script>"); return;
                    }
                    //保存附件至服务器指定文件夹内
                    string rootPath = Server.MapPath("~/");
                    // Uploads go to File\Excel\ under the application root. The folder is created
                    // on first use.
                    string str = rootPath + "File\\Excel\\";
                    if (!System.IO.Directory.Exists(str))
                    {
                        System.IO.Directory.CreateDirectory(str);
                    }
                    // A fresh name from Funs.GetNewFileName keeps uploads from overwriting each
                    // other; the original extension is kept.
                    string filename = str + Funs.GetNewFileName() + fileExtension;
                    this.FileExcel.PostedFile.SaveAs(filename);
                    string strconn = string.Empty;

                    // The Excel 8.0 extended properties read the file as an .xls workbook. No HDR
                    // setting is given, so the provider's default applies and the first sheet row
                    // is taken as column headers, not data.
                    strconn = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    strconn += "Data Source="; strconn += filename; strconn += ";Extended Properties=Excel 8.0;";
                    System.Data.OleDb.OleDbConnection conn = null;
                    System.Data.OleDb.OleDbDataAdapter odda = null;
                    System.Data.DataTable odt = new System.Data.DataTable();
                    System.Data.DataSet ods = new System.Data.DataSet();
                    conn = new System.Data.OleDb.OleDbConnection(strconn);
                    conn.Open();

                    // The OLE DB schema table lists the workbook's sheets. Only the first listed
                    // sheet is read.
                    odt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                    if (odt != null && odt.Rows.Count > 0)
                    {
                        odt.TableName = odt.Rows[0]["TABLE_NAME"].ToString().Trim();
                    }
                    // The whole sheet is selected; columns are later picked by position, not by
                    // header name.
                    string strConn = " SELECT *  FROM [" + odt.TableName + "]";
                    odda = new System.Data.OleDb.OleDbDataAdapter(strConn, conn);
                    // CommandTimeout is in seconds, so a large sheet gets up to an hour to load.
                    odda.SelectCommand.CommandTimeout = 3600;
                    // The sheet lands as the dataset's only table, which is why Tables[0] is
                    // passed on.
                    odda.Fill(ods, "m_tableName");
                    odda.Dispose();
                    // The workbook connection is closed and disposed before the rows are staged,
                    // so the file is no longer held open.
                    conn.Close();
                    conn.Dispose();
                    this.AddDatasetToSQL(ods.Tables[0]);//添加数据入临时表  

                    #region  保存时删除EXCEL
                    // The uploaded workbook is deleted once its rows are staged; only the staging
                    // table keeps the data.
                    if (!string.IsNullOrEmpty(filename))
                    {
                        if (System.IO.File.Exists(filename))
                        {
                            System.IO.File.Delete(filename);
                        }
                    }
                    #endregion
                    #region  重置上传控件
                    // Resetting the upload control clears the chosen file, so a later postback
                    // does not submit it again.
                    FileExcel.Reset();
                    #endregion
                }
                catch (Exception ex)
                {
                    ShowNotify(ex.Message, MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 添加数据集合到数据库 
        /// </summary>
        /// <param name="pds"></param>
        private void AddDatasetToSQL(DataTable pds)
        {
            // A null or empty table adds nothing and only shows a notice.
            if (pds != null && pds.Rows.Count > 0)
            {
                int iCount = pds.Rows.Count;
                //数据转换
                for (int i = 0; i < iCount; i++)
                {
                    // A row is staged only when its fourth column, the weld joint code, has text.
                    // Other rows are skipped, but i still counts them.
                    if (!string.IsNullOrEmpty(pds.Rows[i][3].ToString()))
                    {
                        //Sys_DataInTemp
                        Model.Sys_DataInTemp drr = new Model.Sys_DataInTemp();
                        // Each staged row gets a new TempId and the current user, project and
                        // time. Those fields scope every later query on this page.
                        drr.TempId = SQLHelper.GetNewID(typeof(Model.Sys_DataInTemp));
                        drr.ProjectId = this.CurrUser.LoginProjectId;
                        drr.UserId = this.CurrUser.UserId;
                        drr.Time = System.DateTime.Now;
                        // RowNo gives the spreadsheet row number: the header is row 1, so data row
                        // i=0 is row 2. If i=1 is skipped, the row at i=2 is still recorded as row
                        // 4.
                        drr.RowNo = i + 2;
                        // Sheet columns 0 to 35 map in order to Value1 to Value36. A sheet with
                        // fewer than 36 columns makes the DataRow indexer throw. Rows already
                        // added stay staged, and the import handler shows the error.
                        drr.Value1 = pds.Rows[i][0].ToString();
                        drr.Value2 = pds.Rows[i][1].ToString();
                        drr.Value3 = pds.Rows[i][2].ToString();
                        drr.Value4 = pds.Rows[i][3].ToString();
                        drr.Value5 = pds.Rows[i][4].ToString();
                        drr.Value6 = pds.Rows[i][5].ToString();
                        drr.Value7 = pds.Rows[i][6].ToString();
                        drr.Value8 = pds.Rows[i][7].ToString();
                        drr.Value9 = pds.Rows[i][8].ToString();
                        drr.Value10 = pds.Rows[i][9].ToString();
                        drr.Value11 = pds.Rows[i][10].ToString();
                        drr.Value12 = pds.Rows[i][11].ToString();
                        drr.Value13 = pds.Rows[i][12].ToString();
                        drr.Value14 = pds.Rows[i][13].ToString();
                        drr.Value15 = pds.Rows[i][14].ToString();
                        drr.Value16 = pds.Rows[i][15].ToString();
                        drr.Value17 = pds.Rows[i][16].ToString();
                        drr.Value18 = pds.Rows[i][17].ToString();
                        drr.Value19 = pds.Rows[i][18].ToString();
                        drr.Value20 = pds.Rows[i][19].ToString();
                        drr.Value21 = pds.Rows[i][20].ToString();
                        drr.Value22 = pds.Rows[i][21].ToString();
                        drr.Value23 = pds.Rows[i][22].ToString();
                        drr.Value24 = pds.Rows[i][23].ToString();
                        drr.Value25 = pds.Rows[i][24].ToString();
                        drr.Value26 = pds.Rows[i][25].ToString();
                        drr.Value27 = pds.Rows[i][26].ToString();
                        drr.Value28 = pds.Rows[i][27].ToString();
                        drr.Value29 = pds.Rows[i][28].ToString();
                        drr.Value30 = pds.Rows[i][29].ToString();
                        drr.Value31 = pds.Rows[i][30].ToString();
                        drr.Value32 = pds.Rows[i][31].ToString();
                        drr.Value33 = pds.Rows[i][32].ToString();
                        drr.Value34 = pds.Rows[i][33].ToString();
                        drr.Value35 = pds.Rows[i][34].ToString();
                        drr.Value36 = pds.Rows[i][35].ToString();
                        // Rows are added one at a time, each through its own service call.
                        BLL.DataInTempService.AddDataInTemp(drr);
                    }
                }
                // The rebind comes before the success notice, so the grid and the red-row count
                // match the new staging contents.
                this.BindGrid();
                ShowNotify(Resources.Lan.Data_Into_Temp_Table, MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify(Resources.Lan.Data_Is_Empty, MessageBoxIcon.Success);
            }
        }

        #endregion

        #region 保存入库
        /// <summary>
        /// 保存入库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The string "null" as the selected value stands for "no installation chosen". The
            // work area lookup below needs a real installation id, so saving stops here.
            if (drpInstallation.SelectedValue == "null")
            {
                ShowNotify(Resources.Lan.SelectInstall, MessageBoxIcon.Success);
                return;
            }

            // These lookup queries are built once and reused for every staged row; each
            // FirstOrDefault on them runs its own query. Units must be linked to the login project
            // through Project_Unit, and work areas must belong to it. The other tables are not
            // filtered by project.
            var unit = from x in Funs.DB.Base_Unit
                       join y in Funs.DB.Project_Unit
                       on x.UnitId equals y.UnitId
                       where y.ProjectId == CurrUser.LoginProjectId
                       select x;

            var area = from x in Funs.DB.Project_WorkArea
                       where x.ProjectId == CurrUser.LoginProjectId
                       select x;

            var material = from x in Funs.DB.Base_Material
                           select x;

            var medium = from x in Funs.DB.Base_Medium
                         select x;

            var pipClass = from x in Funs.DB.Base_PipingClass
                           select x;

            var weldType = from x in Funs.DB.Base_WeldType
                           select x;

            var weldMethod = from x in Funs.DB.Base_WeldingMethod
                             select x;

            var groovType = from x in Funs.DB.Base_GrooveType
                            select x;

            var component = from x in Funs.DB.Base_Components
                            select x;

            var consumable = from x in Funs.DB.Base_Consumables
                             select x;

            var local = from x in Funs.DB.Base_WeldingLocation
                        select x;

            // Unlike BindGrid, saving always filters by both user and project, so staged rows from
            // another project are left alone.
            var tableSource = Funs.DB.Sys_DataInTemp.Where(x => x.UserId == this.CurrUser.UserId && x.ProjectId == this.CurrUser.LoginProjectId);
            // totalNo counts only rows that were committed and removed from staging. Rejected rows
            // are not counted.
            int totalNo = 0;
            foreach (var tempData in tableSource)
            {
                if (tempData != null)
                {
                    // Every check below appends its message to toopValue. An empty string at the
                    // end is the only sign that the row may be committed.
                    string toopValue = string.Empty;

                    // A joint is identified by unit code, work area code, pipeline code and joint
                    // code within the login project.
                    var joint = Funs.DB.View_WeldJointAndPipeline.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.WorkAreaCode == tempData.Value2 && x.PipelineCode == tempData.Value3 && x.WeldJointCode == tempData.Value4);



                    // A row is processed when its joint does not exist yet or the update checkbox
                    // is ticked. Otherwise it gets an "already exists" message and stays staged.
                    if (joint == null || this.ckUpdate.Checked == true)
                    {
                        var newPipeline = new Model.Pipeline_Pipeline();//管线主表
                        var newJoint = new Model.Pipeline_WeldJoint();//焊口

                        #region 管线相关字段
                        // Required lookups follow one pattern: empty gives label + IsRequired; an
                        // unknown code gives label + "[code]" + NoExistent; a match stores the id.
                        // Messages are joined with no separator, so a missing unit and unknown
                        // area "A9" yield CompanyCode+IsRequired+Area+"[A9]"+NoExistent.
                        if (!string.IsNullOrEmpty(tempData.Value1))
                        {
                            var getUnit = unit.FirstOrDefault(x => x.UnitCode == tempData.Value1);
                            if (getUnit == null)
                            {
                                toopValue += Resources.Lan.CompanyCode + "[" + tempData.Value1 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newPipeline.UnitId = getUnit.UnitId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.CompanyCode + Resources.Lan.IsRequired;
                        }

                        if (!string.IsNullOrEmpty(tempData.Value2))
                        {
                            // A work area must match both its code and the installation chosen in
                            // the drop-down. The pipeline's installation is taken from that work
                            // area.
                            var getWorkArea = area.FirstOrDefault(x => x.WorkAreaCode == tempData.Value2 && x.InstallationId == this.drpInstallation.SelectedValue);
                            if (getWorkArea == null)
                            {
                                toopValue += Resources.Lan.Area + "[" + tempData.Value2 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newPipeline.WorkAreaId = getWorkArea.WorkAreaId;
                                newPipeline.InstallationId = getWorkArea.InstallationId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.Area + Resources.Lan.IsRequired;
                        }
                        // Pipeline and joint codes are required but not looked up; they are stored
                        // as typed.
                        if (string.IsNullOrEmpty(tempData.Value3))
                        {
                            toopValue += Resources.Lan.PipelineCode + Resources.Lan.IsRequired;
                        }
                        else
                        {
                            newPipeline.PipelineCode = tempData.Value3;
                        }

                        if (string.IsNullOrEmpty(tempData.Value4))
                        {
                            toopValue += Resources.Lan.WeldingJointNumber + Resources.Lan.IsRequired;
                        }
                        else
                        {
                            newJoint.WeldJointCode = tempData.Value4;
                        }

                        // The first material is required. It becomes both the pipeline's main
                        // material and the joint's first material.
                        if (!string.IsNullOrEmpty(tempData.Value5))
                        {
                            var getMaterial = material.FirstOrDefault(x => x.MaterialCode == tempData.Value5);
                            if (getMaterial == null)
                            {
                                toopValue += Resources.Lan.MaterialSpecification1 + "[" + tempData.Value5 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newPipeline.MainMaterialId = getMaterial.MaterialId;
                                newJoint.Material1Id = getMaterial.MaterialId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.MaterialSpecification1 + Resources.Lan.IsRequired;
                        }
                        // The second material is optional: it is checked only when given, and an
                        // empty value adds no message.
                        if (!string.IsNullOrEmpty(tempData.Value6))
                        {
                            var getMaterial = material.FirstOrDefault(x => x.MaterialCode == tempData.Value6);
                            if (getMaterial == null)
                            {
                                toopValue += Resources.Lan.MaterialSpecification2 + "[" + tempData.Value6 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.Material2Id = getMaterial.MaterialId;
                            }
                        }

                        // The piping class is required and set on both records. For a newly
                        // created pipeline it also decides which detection rules get copied.
                        if (!string.IsNullOrEmpty(tempData.Value7))
                        {
                            var getPipClass = pipClass.FirstOrDefault(x => x.PipingClassCode == tempData.Value7);
                            if (getPipClass == null)
                            {
                                toopValue += Resources.Lan.PipingClass + "[" + tempData.Value7 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newPipeline.PipingClassId = getPipClass.PipingClassId;
                                newJoint.PipingClassId = getPipClass.PipingClassId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.PipingClass + Resources.Lan.IsRequired;
                        }

                        if (!string.IsNullOrEmpty(tempData.Value8))
                        {
                            var getMedium = medium.FirstOrDefault(x => x.MediumCode == tempData.Value8);
                            if (getMedium == null)
                            {
                                toopValue += Resources.Lan.MediumCode + "[" + tempData.Value8 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newPipeline.MediumId = getMedium.MediumId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.MediumCode + Resources.Lan.IsRequired;
                        }
                        // Values 9 to 13 and 15 to 19 are copied as raw text with no check.
                        newPipeline.Specification = tempData.Value9;

                        newPipeline.SingleNumber = tempData.Value10;
                        newPipeline.WorkPackageCode = tempData.Value11;
                        newPipeline.SystemNumber = tempData.Value12;
                        newPipeline.SubSystemNumber = tempData.Value13;
                        // The spool count is optional. When given, it must parse with
                        // Convert.ToInt32: "3" is stored, while "3.5" or "abc" throws
                        // FormatException and is reported as an error.
                        if (!string.IsNullOrEmpty(tempData.Value14))
                        {
                            try
                            {
                                var getValue = Convert.ToInt32(tempData.Value14);
                                newPipeline.PipeSegment = getValue;
                            }
                            catch (Exception)
                            {
                                toopValue += Resources.Lan.TotalSpoolNumbers + "[" + tempData.Value14 + "]" + Resources.Lan.Error;
                            }
                        }
                        newPipeline.Sheet = tempData.Value15;
                        newPipeline.DrawingsNum = tempData.Value16;
                        newPipeline.DesignTemperature = tempData.Value17;
                        newPipeline.TestPressure = tempData.Value18;
                        newPipeline.DesignPressure = tempData.Value19;
                        #endregion

                        #region 焊口相关字段
                        // From here the fields belong to the joint. The weld type is a required
                        // lookup.
                        if (!string.IsNullOrEmpty(tempData.Value20))
                        {
                            var getWeldType = weldType.FirstOrDefault(x => x.WeldTypeCode == tempData.Value20);
                            if (getWeldType == null)
                            {
                                toopValue += Resources.Lan.WeldingJointType + "[" + tempData.Value20 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.WeldTypeId = getWeldType.WeldTypeId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.WeldingJointType + Resources.Lan.IsRequired;
                        }

                        // Size, outside diameter and thickness are required decimals parsed by
                        // Convert.ToDecimal with the current culture. Text that will not parse
                        // becomes a label + "[value]" + Error message instead of an exception.
                        if (!string.IsNullOrEmpty(tempData.Value21))
                        {
                            try
                            {
                                var getSize = Convert.ToDecimal(tempData.Value21);
                                newJoint.Size = getSize;
                            }
                            catch (Exception)
                            {
                                toopValue += Resources.Lan.InchDiameter + "[" + tempData.Value21 + "]" + Resources.Lan.Error;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.InchDiameter + Resources.Lan.IsRequired;
                        }

                        if (!string.IsNullOrEmpty(tempData.Value22))
                        {
                            try
                            {
                                var getDia = Convert.ToDecimal(tempData.Value22);
                                newJoint.Dia = getDia;
                            }
                            catch (Exception)
                            {
                                toopValue += Resources.Lan.OutDia + "[" + tempData.Value22 + "]" + Resources.Lan.Error;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.OutDia + Resources.Lan.IsRequired;
                        }
                        if (!string.IsNullOrEmpty(tempData.Value23))
                        {
                            try
                            {
                                var getThickness = Convert.ToDecimal(tempData.Value23);
                                newJoint.Thickness = getThickness;
                            }
                            catch (Exception)
                            {
                                toopValue += Resources.Lan.WallThickness + "[" + tempData.Value23 + "]" + Resources.Lan.Error;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.WallThickness + Resources.Lan.IsRequired;
                        }
                        // The welding method is a required lookup by code.
                        if (!string.IsNullOrEmpty(tempData.Value24))
                        {
                            var getWeldMethod = weldMethod.FirstOrDefault(x => x.WeldingMethodCode == tempData.Value24);
                            if (getWeldMethod == null)
                            {
                                toopValue += Resources.Lan.WeldingMethod + "[" + tempData.Value24 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.WeldingMethodId = getWeldMethod.WeldingMethodId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.WeldingMethod + Resources.Lan.IsRequired;
                        }

                        // Heat numbers are copied as raw text.
                        newJoint.HeartNo1 = tempData.Value25;
                        newJoint.HeartNo2 = tempData.Value26;

                        // The groove type is a required lookup by code.
                        if (!string.IsNullOrEmpty(tempData.Value27))
                        {
                            var getGrooveType = groovType.FirstOrDefault(x => x.GrooveTypeCode == tempData.Value27);
                            if (getGrooveType == null)
                            {
                                toopValue += Resources.Lan.BevelType + "[" + tempData.Value27 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.GrooveTypeId = getGrooveType.GrooveTypeId;
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.BevelType + Resources.Lan.IsRequired;
                        }

                        // Only the exact, case-sensitive letters "S" or "F" are accepted. "S"
                        // gives JointArea "S" and attribute "活动S"; "F" gives "F" and "固定F". A
                        // lowercase "s" is reported as nonexistent.
                        if (!string.IsNullOrEmpty(tempData.Value28))
                        {
                            if (tempData.Value28 != "S" && tempData.Value28 != "F")
                            {
                                toopValue += Resources.Lan.WeldingJointQuality + "[" + tempData.Value28 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                if (tempData.Value28 == "S")
                                {
                                    newJoint.JointArea = "S";
                                    newJoint.JointAttribute = "活动" + tempData.Value28;
                                }
                                else
                                {
                                    newJoint.JointArea = "F";
                                    newJoint.JointAttribute = "固定" + tempData.Value28;
                                }
                            }
                        }
                        else
                        {
                            toopValue += Resources.Lan.WeldingJointQuality + Resources.Lan.IsRequired;
                        }

                        // Both components are optional lookups, checked only when a code is given.
                        if (!string.IsNullOrEmpty(tempData.Value29))
                        {
                            var getComponent = component.FirstOrDefault(x => x.ComponentsCode == tempData.Value29);
                            if (getComponent == null)
                            {
                                toopValue += Resources.Lan.Component1 + "[" + tempData.Value29 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.PipeAssembly1Id = getComponent.ComponentsId;
                            }
                        }
                        if (!string.IsNullOrEmpty(tempData.Value30))
                        {
                            var getComponent = component.FirstOrDefault(x => x.ComponentsCode == tempData.Value30);
                            if (getComponent == null)
                            {
                                toopValue += Resources.Lan.Component2 + "[" + tempData.Value30 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.PipeAssembly2Id = getComponent.ComponentsId;
                            }
                        }

                        // Wire and electrode share the consumables table and are told apart by
                        // ConsumablesType "1" and "2". A wire code that exists only as type "2" is
                        // reported as nonexistent.
                        if (!string.IsNullOrEmpty(tempData.Value31))
                        {
                            var getConsumable = consumable.FirstOrDefault(x => x.ConsumablesCode == tempData.Value31 && x.ConsumablesType == "1");
                            if (getConsumable == null)
                            {
                                toopValue += Resources.Lan.WeldingWire + "[" + tempData.Value31 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.WeldSilkId = getConsumable.ConsumablesId;
                            }
                        }

                        if (!string.IsNullOrEmpty(tempData.Value32))
                        {
                            var getConsumable = consumable.FirstOrDefault(x => x.ConsumablesCode == tempData.Value32 && x.ConsumablesType == "2");
                            if (getConsumable == null)
                            {
                                toopValue += Resources.Lan.Electrode + "[" + tempData.Value32 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.WeldMatId = getConsumable.ConsumablesId;
                            }
                        }

                        // Hot processing and pickling (Value34) compare the cell with the
                        // localized Yes and No texts. Any other text leaves the flag unset and
                        // adds no message.
                        if (!string.IsNullOrEmpty(tempData.Value33))
                        {
                            if (tempData.Value33 == Resources.Lan.Yes)
                            {
                                newJoint.IsHotProess = true;
                            }
                            else if (tempData.Value33 == Resources.Lan.No)
                            {
                                newJoint.IsHotProess = false;
                            }
                        }
                        if (!string.IsNullOrEmpty(tempData.Value34))
                        {
                            if (tempData.Value34 == Resources.Lan.Yes)
                            {
                                newPipeline.IfPickling = true;
                            }
                            else if (tempData.Value34 == Resources.Lan.No)
                            {
                                newPipeline.IfPickling = false;
                            }
                        }

                        // The welding location is an optional lookup.
                        if (!string.IsNullOrEmpty(tempData.Value35))
                        {
                            var getLocation = local.FirstOrDefault(x => x.WeldingLocationCode == tempData.Value35);
                            if (getLocation == null)
                            {
                                toopValue += Resources.Lan.WleldingLocation + "[" + tempData.Value35 + "]" + Resources.Lan.NoExistent;
                            }
                            else
                            {
                                newJoint.WeldingLocationId = getLocation.WeldingLocationId;
                            }
                        }

                        newJoint.Remark = tempData.Value36;

                        // The joint specification is built from the raw diameter and thickness
                        // text: "114.3" and "6.02" give "Φ114.3*6.02". It is only kept if both
                        // values also parsed above, since any parse error stops the commit.
                        if (!string.IsNullOrEmpty(tempData.Value22) && !string.IsNullOrEmpty(tempData.Value23))
                        {
                            newJoint.Specification = "Φ" + tempData.Value22 + "*" + tempData.Value23;
                        }
                        #endregion

                        #region 存入正式表
                        // Only a row with no messages is written. The project id is stamped on
                        // both records here.
                        if (string.IsNullOrEmpty(toopValue))
                        {
                            newPipeline.ProjectId = this.CurrUser.LoginProjectId;

                            newJoint.ProjectId = this.CurrUser.LoginProjectId;

                            // An existing pipeline is found through the joint view by unit, work
                            // area and pipeline code. When found, its id is reused and the
                            // pipeline is updated with this row's values.
                            var getPipeline = Funs.DB.View_WeldJointAndPipeline.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.WorkAreaCode == tempData.Value2 && x.PipelineCode == tempData.Value3);
                            if (getPipeline != null)
                            {

                                newPipeline.PipelineId = getPipeline.PipelineId;

                                newJoint.PipelineId = getPipeline.PipelineId;
                                Pipeline_PipelineService.UpdatePipeline(newPipeline);
                            }
                            else
                            {
                                // A new pipeline gets a new id before insertion, and the joint is
                                // linked to that id.
                                newPipeline.PipelineId = SQLHelper.GetNewID(typeof(Model.Pipeline_Pipeline));
                                newJoint.PipelineId = newPipeline.PipelineId;
                                Pipeline_PipelineService.AddPipeline(newPipeline);

                                // For a new pipeline, each detail row of its piping class is
                                // copied into a pipeline detection-type record, with weld type,
                                // detection type, rate, acceptance level and the thickness and
                                // size ranges. Existing pipelines keep their detection records
                                // unchanged.
                                var pipclassDetail = Funs.DB.Base_PipingClassDetail.Where(x => x.PipingClassId == newPipeline.PipingClassId);
                                if (pipclassDetail.Count() > 0)
                                {
                                    foreach (var detail in pipclassDetail)
                                    {
                                        Model.Pipeline_PipelineDetectionType newDetection = new Model.Pipeline_PipelineDetectionType();
                                        newDetection.PipelineDetectionTypeId = SQLHelper.GetNewID(typeof(Model.Pipeline_PipelineDetectionType));
                                        newDetection.PipelineId = newPipeline.PipelineId;
                                        newDetection.WeldTypeId = detail.WeldTypeId;
                                        newDetection.DetectionTypeId = detail.DetectionTypeId;
                                        newDetection.DetectionRateId = detail.DetectionRateId;
                                        newDetection.QualificationLevel = detail.AcceptLevel;

                                        newDetection.MinThickness = detail.ThicknessMin;
                                        newDetection.MaxThickness = detail.ThicknessMax;
                                        newDetection.MinDia = detail.SizeMin;
                                        newDetection.MaxDia = detail.SizeMax;

                                        BLL.Pipeline_PipelineDetectionTypeService.AddPipelineDetectionType(newDetection);
                                    }
                                }
                                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-3EFM-5TGED48F0001", "增加", newPipeline.PipelineId);
                            }


                            // The joint is looked up again because its pipeline may have been
                            // created just now. A missing joint is added.
                            var getJoint1 = Funs.DB.View_WeldJointAndPipeline.FirstOrDefault(x => x.ProjectId == CurrUser.LoginProjectId && x.UnitCode == tempData.Value1 && x.WorkAreaCode == tempData.Value2 && x.PipelineCode == tempData.Value3 && x.WeldJointCode == tempData.Value4);
                            if (getJoint1 == null)
                            {
                                BLL.Pipeline_WeldJointService.AddWeldJoint(newJoint);
                                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "32F5CC8C-E0F4-456C-AB88-77E36269FA50", "增加", string.Empty);
                            }
                            else if (string.IsNullOrEmpty(getJoint1.WeldingDailyId))
                            {
                                newJoint.WeldJointId = getJoint1.WeldJointId;
                                BLL.Pipeline_WeldJointService.UpdateWeldJoint(newJoint);
                            }

                            // Committed rows leave staging right away, so a second save does not
                            // process them again.
                            BLL.DataInTempService.DeleteDataInTempByDataInTempID(tempData.TempId);
                            totalNo++;
                        }
                        #endregion
                    }
                    else
                    {
                        toopValue = Resources.Lan.Exist_PipeLine_WeldLine;
                    }



                    // Rejected rows keep their messages in ToopValue. BindGrid turns these rows
                    // red, and the ToopValue filter can find them.
                    if (!string.IsNullOrEmpty(toopValue))
                    {
                        tempData.ToopValue = toopValue;
                        BLL.DataInTempService.UpdateDataInTemp(tempData);
                    }
                }
            }
            // The notice reports how many rows were committed; rejected rows show up only in the
            // grid.
            ShowNotify(Resources.Lan.Submit_prefix + " " + totalNo + " " + Resources.Lan.Submit_suffix, MessageBoxIcon.Success);
            this.BindGrid();
        }
        #endregion

        #region 全部删除
        /// <summary>
        /// 全部删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAllDelete_Click(object sender, EventArgs e)
        {
            // This clears every staged row of the current user in the login project, whether or
            // not it is selected or on the current page.
            DataInTempService.DeleteDataInTempByProjectIdAndUserId(this.CurrUser.LoginProjectId, this.CurrUser.UserId);
            this.BindGrid();
            ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
            // BindGrid has just set the count label; it is blanked here so an empty staging table
            // shows no count.
            this.lbDataCout.Text = string.Empty;
        }
        #endregion

        #region 模板下载

        /// <summary>
        /// 模板下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void imgbtnUpload_Click(object sender, EventArgs e)
        {
            // The "zh-CN" language setting gets the Chinese template; any other language gets the
            // English one. Both live under File\Excel\HJGL_DataIn.
            if (GetLanguage == "zh-CN")
            {
                TemplateUpload("File\\Excel\\HJGL_DataIn\\焊接数据导入模版.xls");
            }
            else
            {
                TemplateUpload("File\\Excel\\HJGL_DataIn\\Import_Template.xls");
            }
        }
        /// <summary>
        /// 文档下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lkAchievements_Click(object sender, EventArgs e)
        {
            // The instructions document is served through the same download helper as the
            // templates.
            TemplateUpload("Doc\\焊接数据导入说明.doc");
        }
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="initTemplatePath"></param>
        protected void TemplateUpload(string initTemplatePath)
        {
            // The path is resolved against the application root, and only the file name part is
            // sent to the browser.
            string fileName = Server.MapPath("~/") + initTemplatePath;
            string rootFileName = System.IO.Path.GetFileName(initTemplatePath);
            System.IO.FileInfo file = new System.IO.FileInfo(fileName);
            if (file.Exists)
            {
                long fileSize = file.Length;
                Response.Clear();
                Response.ContentType = "application/x-zip-compressed";
                // The file name is URL-encoded as UTF-8 so non-ASCII names, such as the Chinese
                // template's, survive in the header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(rootFileName, System.Text.Encoding.UTF8));
                Response.AddHeader("Content-Length", fileSize.ToString());
                // The file is streamed from disk without being loaded into memory. Flush and Close
                // end the response, so nothing else from the page is sent after the file.
                Response.TransmitFile(fileName, 0, fileSize);
                Response.Flush();
                Response.Close();

            }
            else
            {
                // A missing file gives a notice instead of an empty download.
                ShowNotify(Resources.Lan.File + Resources.Lan.NoExistent, MessageBoxIcon.Warning);
            }
        }
        #endregion

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any change in a filter text box triggers a rebind, so the grid follows the current
            // filter values.
            this.BindGrid();
        }
    }
}
