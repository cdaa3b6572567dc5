/*
 * Lists the entrust records of the chosen project that have rework rows, shows the rework welds of
 * a clicked record, and exports the selected records as stacked inspection-request forms on one
 * .xlsx sheet that is then streamed to the browser. Page_Load fills the project picker before
 * BindGrid, because BindGrid reads drpProject. Project or code changes rebind Grid1 and empty
 * Grid2 by calling BindGrid1 with no id. btnExport_Click checks a button permission, marks each
 * selected record as printed and runs two queries per record. It draws a fixed-height form through
 * ExcelCreateRow and advances the shared row offset p past each form and its footer, so forms
 * never overlap. The sheet is saved to a timestamped folder and then written to the response.
 */
using BLL;
using Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Collections.Generic;
using SS = NPOI.SS.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using NPOI.SS.Converter;
using System.Text;
using NPOI.SS.Util;

namespace FineUIPro.Web.YLRQ.EntrustedManagement
{
    public partial class ReworkCommissionPrint : PageBase
    {
        #region 加载
        /// <summary>
        /// Runs on every request, but the grids are bound only on the first load. Later postbacks
        /// rely on the event handlers below to rebind them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // BridProjectGrid must run first. It sets drpProject to the login project, and
                // BindGrid reads that value to decide whether to query at all.
                BridProjectGrid();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定项目
        /// </summary>
        public void BridProjectGrid()
        {
            // Loads the projects the current user may pick, passing the fixed argument "2"
            // unchanged. It then preselects the user's login project without checking that it
            // appears in the list.
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }
        #endregion

        #region 数据列表
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGrid()
        {
            // With no project chosen, Grid1 is bound to null, so it shows no rows instead of stale
            // ones.
            if (string.IsNullOrEmpty(this.drpProject.Value))
            {
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
            else
            {
                // The inner join to PV_ReworkManagementMethod keeps only entrust records that have
                // at least one rework row, and repeats each record once per rework row. The GROUP
                // BY appended below lists every selected column, so it collapses those repeats to
                // one row per record. Base_Project is joined twice on the same key, so both
                // ProjectCode columns hold the same value.
                string strSql = @"select a.Id,a.EntrustCode,f.ProjectCode,a.EntrustData,g.Ndt_NdtCode,g.Ndt_NdtrRate,g.Ndt_Level,d.WME_Code,e.JST_Name,g.ndt_TestStandardCode,b.ProjectCode from PV_EntrustRecord as a 
                                    inner join PV_ReworkManagementMethod as s on s.EntrustId=a.Id
                                    left join Base_Project as b on b.ProjectId=a.ProjectId
                                    left join HJGL_BS_WeldMethod as d on d.WME_ID=a.WmeId
                                    left join HJGL_BS_SlopeType as e on e.JST_ID=a.GrooveType
                                    left join Base_Project as f on f.ProjectId=a.ProjectId
                                    left join PV_TestMethod as g on g.Ndt_Id=a.NdtId
                                    where a.ProjectId=@ProjectId ";
              
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
                // The code filter is optional, and whitespace-only input counts as empty.
                if (!string.IsNullOrWhiteSpace(this.txtEntrustCode.Text))
                {
                    strSql += @" and a.EntrustCode like @EntrustCode ";
                    // The text is passed as a parameter but wrapped in % wildcards for a contains
                    // match, so % or _ typed by the user still act as LIKE pattern characters.
                    // Example: typing 12 matches a code such as A-012-B.
                    listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text + "%"));
                }

                // This has to be appended after the optional filter, because GROUP BY must follow
                // the WHERE clause.
                strSql += @" group by a.Id,a.EntrustCode,f.ProjectCode,a.EntrustData,g.Ndt_NdtCode,g.Ndt_NdtrRate,g.Ndt_Level,d.WME_Code,e.JST_Name,g.ndt_TestStandardCode,b.ProjectCode"; 
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is taken from the full result so the pager can show the total. Only
                // the table returned by GetPagedDataTable for Grid1 is bound.
                Grid1.RecordCount = tb.Rows.Count;
                //绑定表格
                DataTable source = GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = source;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGrid1(string entrustId="")
        {
            // The default empty id is how the filter handlers clear the detail grid.
            // Grid1_RowClick is the only caller in this page that passes an id.
            if (string.IsNullOrEmpty(entrustId))
            {
                this.Grid2.DataSource = null;
                this.Grid2.DataBind();
            }
            else
            {
                // Lists the rework rows of one entrust record. Weld data is reached through the
                // repair item record (c joins on b.WeldingId), so a rework row with no matching
                // repair item gets empty weld columns instead of being dropped. The 1=1 lets the
                // id condition start with and.
                string strSql = @" select a.ReworkId,a.EntrustId,a.WeldingId,b.ProjectId,b.FilmNum,b.RepairMark,a.DefectNature,b.DefectResult,c.WeldingCode,c.TextureMaterial1,c.TextureMaterial2,c.WeldLength,c.GrooveType,c.Thickness,c.HeatTreatmentType,c.CreateId,c.CreateTime,c.SortField,b.SerialNumber from PV_ReworkManagementMethod as a 
                                       left join PV_CH_RepairItemRecord as b on a.RepairItemRecordId=b.RepairItemRecordId
                                       left join PV_WeldInformation as c on c.WeldingId=b.WeldingId where 1=1 and a.EntrustId=@EntrustId ";
            
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@EntrustId", entrustId));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // As in BindGrid, the total is taken before GetPagedDataTable is given Grid2 and
                // the full table.
                Grid2.RecordCount = tb.Rows.Count;
                //绑定表格
                DataTable source = GetPagedDataTable(Grid2, tb);
                Grid2.DataSource = source;
                Grid2.DataBind();
            }
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Changing the project rebuilds Grid1, so an earlier row click no longer applies.
            // Calling BindGrid1 with no id empties Grid2 to match.
            this.BindGrid();
            this.BindGrid1();
        }

        protected void txtEntrustCode_TextChanged(object sender, EventArgs e)
        {
            // This does the same reset as a project change, so Grid2 never keeps rows from the
            // previous listing.
            this.BindGrid();
            this.BindGrid1();
        }

        #region 转化处理方式
        /// <summary>
        /// 转化处理方式
        /// </summary> 
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // Returns an empty string for null. Any other value, including a database null, is
            // turned to text and handed to HJGL_PW_JointInfoService for conversion.
            string values = string.Empty;
            if (ProessTypes != null)
            {
                values = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return values;
        }
        #endregion

        /// <summary>
        /// 主表行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Takes the first data key of the clicked row as the entrust id. An empty key leaves
            // Grid2 as it was.
            var entrustId = this.Grid1.DataKeys[e.RowIndex][0].ToString();
            if (!string.IsNullOrEmpty(entrustId))
            {
                this.BindGrid1(entrustId);
            }
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Reruns the whole query, and the result is passed through GetPagedDataTable with
            // Grid1 again.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also just rebinds. The SQL has no ORDER BY, so the query itself fixes no row
            // order.
            this.BindGrid();
        }

        /// <summary>
        /// 改变分页数量事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is parsed as an integer. A non-numeric value makes
            // Convert.ToInt32 throw before the rebind happens.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #endregion

        #region 打印Excel
        /// <summary>
        /// 打印按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The export runs only if the user holds the named button right for the fixed menu id
            // within the login project. Otherwise a notice is shown and nothing is written or
            // marked.
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "72F49205-6AB8-492A-BF7B-B35D636EFF0F", "检验委托单打印"))
            {
                // With no selected rows, the method stops before any folder or file is created.
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                    return;
                }
                // Each export goes into a new folder under File\Excel in the site root, named by
                // the current time to the second. The fixed file name out1.xlsx is only unique
                // within that folder.
                string newFileName = Server.MapPath("~/") + "File\\Excel\\";
                string newFileName2 = newFileName + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";

                if (!Directory.Exists(newFileName2)) // 判断文件存不存在
                {
                    Directory.CreateDirectory(newFileName2);  // 创建文件的路径
                }

                string saveName = newFileName2 + "out1.xlsx";

                //列宽设置
                if (this.Grid1.Rows.Count > 0)
                {
                    #region 数据逻辑处理
                    // p is the sheet row where the next form starts. All selected records are
                    // drawn one below another on this single sheet, and p grows only after a form
                    // has actually been drawn.
                    int p = 0;//已经放入到表格行数
                    XSSFWorkbook hssfworkbook = new XSSFWorkbook();

                    XSSFSheet ws = (XSSFSheet)hssfworkbook.CreateSheet("返修设备及构件焊缝检测委托单");
                    // Widths are in 1/256 of a character, so 2816 is 11 characters and 1024 is 4.
                    // Column 1 is narrow because it is merged with column 0 in most form rows.
                    ws.SetColumnWidth(0, 2816);
                    ws.SetColumnWidth(1, 1024);
                    ws.SetColumnWidth(2, 3161);
                    ws.SetColumnWidth(3, 2957);
                    ws.SetColumnWidth(4, 3943);
                    ws.SetColumnWidth(5, 3113);
                    ws.SetColumnWidth(6, 4864);

                    // Walks the rows Grid1 currently holds and keeps those whose index is in the
                    // selection. Forms therefore appear in grid order, not in the order the rows
                    // were selected.
                    for (int j = 0; j < this.Grid1.Rows.Count; j++)
                    {
                        if (this.Grid1.SelectedRowIndexArray.Contains(j))
                        {
                            // The first data key is taken as the entrust id, as in Grid1_RowClick.
                            string entrustId = this.Grid1.Rows[j].DataKeys[0].ToString();
                            Model.PV_EntrustRecord pE = Funs.DB.PV_EntrustRecord.FirstOrDefault(x => x.Id == entrustId);
                            // Each selected record is marked printed with the current user and
                            // saved at once, before its form is built. A record with no rework
                            // rows is still marked, even though it adds nothing to the sheet.
                            if (pE != null)
                            {
                                pE.IsPrint = 1;
                                // Only the date part of the current time is stored.
                                pE.PrintTime = DateTime.Now.Date;
                                pE.PrinterId = this.CurrUser.UserId;
                                Funs.DB.SubmitChanges();
                            }

                            #region 根据委托单ID查询出其他的数据
                            // Header query. It returns one row per rework row of the entrust
                            // because of the inner join, and only the first row is read. Project
                            // name, equipment name and tag number come through the weld's project,
                            // while ProjectId is the entrust's own.
                            string strSql = @" select a.Id,a.ProjectId,i.ProjectName,a.EntrustCode,a.EntrustData,b.Ndt_NdtCode,b.Ndt_NdtName,b.Ndt_NdtrRate,b.Ndt_Level,c.WME_Code,d.JST_Code,e.TestStandardCode,e.TestStandardName,g.DetectionTime,h.WeldingCode,i.EquipmentName,i.TagNum from PV_EntrustRecord as a 
                                                left join PV_TestMethod as b on a.NdtId=b.Ndt_Id
                                                left join HJGL_BS_WeldMethod as c on c.WME_ID=a.WmeId
                                                left join HJGL_BS_SlopeType as d on d.JST_ID=a.GrooveType
                                                left join HJGL_BS_TestStandard as e on e.TestStandardId=a.TestStandardId
                                                inner join PV_ReworkManagementMethod as f on f.EntrustId=a.Id
                                                left join PV_DetectionTime as g on g.Id=f.DetectionTimeId
                                                left join PV_WeldInformation as h on h.WeldingId=f.WeldingId
                                                left join Base_Project as i on i.ProjectId=h.ProjectId
                                                where 1=1 and a.Id=@Id ";

                            List<SqlParameter> listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@Id", entrustId));
                            SqlParameter[] parameter = listStr.ToArray();
                            DataTable tb = SQLHelper.GetSqlDataReaderToDataTable(strSql, parameter);

                            //查询返修设备构件返修信息
                            strSql = @"SELECT ROW_NUMBER() OVER(ORDER BY b.WeldingCode) as Number,a.ReworkId,a.EntrustId,a.EntrustCode,b.WeldingCode,record.FilmNum,ISNULL((select a.pkidStr from(SELECT STUFF((SELECT  ',' + convert(VARCHAR, WED_Code) FROM(select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(b.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a), '')+',' + ISNULL((select a.pkidStr from(SELECT STUFF((SELECT  ',' + convert(VARCHAR, WED_Code) FROM(select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(b.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a), '') as WelderCode,(CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code != Steel2.STE_Code THEN Steel.STE_Code + '/' + Steel2.STE_Code WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code ELSE ISNULL(Steel2.STE_Code, '') END) AS STE_Code, a.Remarks,b.JointDesc FROM PV_ReworkManagementMethod AS a LEFT JOIN dbo.PV_WeldInformation AS b ON a.WeldingId = b.WeldingId LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID = b.TextureMaterial1 LEFT JOIN dbo.HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID = b.TextureMaterial2 left join PV_CH_RepairItemRecord as record on a.RepairItemRecordId=record.RepairItemRecordId where 1=1 and a.EntrustId=@EntrustId";
                            // In the item query, WelderCode is the backing welder codes, a comma,
                            // then the cover welder codes, each list built with STUFF over FOR XML
                            // PATH and defaulted to empty by ISNULL. STE_Code shows two different
                            // materials as X/Y, and shows a single or identical material once. It
                            // is empty when neither material is set.
                            listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@EntrustId", entrustId));
                            parameter = listStr.ToArray();
                            DataTable tbItem = SQLHelper.GetSqlDataReaderToDataTable(strSql, parameter);
                            #endregion
                            // The pE check also guarantees that tb has a row. tb inner joins the
                            // same rework table on the same id, so when tbItem has rows and the
                            // entrust exists, tb.Rows[0] below cannot be out of range.
                            if (tbItem.Rows.Count > 0 && pE != null)
                            {
                                // The entrust's project is used to find the first project unit
                                // whose UnitType contains "8". If none matches, the detection unit
                                // cell stays blank.
                                string projectId = tb.Rows[0]["ProjectId"].ToString();

                                //获取检测单位
                                var unit = Funs.DB.View_Common_Project_UnitList.FirstOrDefault(x => x.ProjectId == projectId && x.UnitType.Contains("8"));

                                // pages is how many rows the form spans after its first row,
                                // always a multiple of 28. It is 28 for up to 18 items, and
                                // ceil((n+10)/28)*28 otherwise. Example: 20 items give
                                // ceil(30/28)=2, so 56, and 47 items give ceil(57/28)=3, so 84.
                                // Items start at p+8 and pages is at least n+10 once n exceeds 18,
                                // so the last item row never passes p+pages.
                                double pages = tbItem.Rows.Count > 18 ? (Math.Ceiling((tbItem.Rows.Count + 10) / 28f) * 28) : 28;

                                #region 样式设定    
                                // All styles use the 宋体 font and are rebuilt for each drawn form.
                                // flowSignStyle0 boxes and centres a cell, and tableHead is the
                                // 16-point title style.
                                SS.ICellStyle flowSignStyle0 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
                                                    SS.VerticalAlignment.Center, SS.HorizontalAlignment.Center, 10.5, true, false, "宋体");//左右上下加边框样式
                                SS.ICellStyle flowSignStyle1 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
                                            SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");//左右上下加边框样式
                                SS.ICellStyle tableRowStyle10 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Double, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
                                                    SS.VerticalAlignment.Center, SS.HorizontalAlignment.Center, 10, true, false, "宋体");//左右上下加边框样式
                                SS.ICellStyle tableSignStyle10 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.None, SS.BorderStyle.None, SS.BorderStyle.None, SS.BorderStyle.None,
                                                    SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");//不加边框样式
                                SS.ICellStyle tableSignStyle11 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.None, SS.BorderStyle.None, SS.BorderStyle.None, SS.BorderStyle.None,
                                                    SS.VerticalAlignment.Center, SS.HorizontalAlignment.Right, 10.5, true, false, "宋体");//不加边框样式
                                SS.ICellStyle tableHead = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
                                                    SS.VerticalAlignment.Center, SS.HorizontalAlignment.Center, 16, true, true, "宋体");//左右上下加边框样式
                                #endregion

                                #region 样式
                                // Creates rows p to p+pages inclusive with cells 0–6, each 21.8
                                // points high and sharing flowSignStyle0, so every cell written
                                // below already exists. Example: the first form with pages=28
                                // fills rows 0 to 28.
                                ws = ExcelCreateRow(ws, hssfworkbook, p, (int)(p + pages), flowSignStyle0, 0, 6);
                                // The top three rows form the header band: a code block over
                                // columns 0–1, the title over 2–4, and the project text over 5–6,
                                // split into a one-row block and a two-row block.
                                CellRangeAddress region7 = new CellRangeAddress(p, p + 2, 0, 1);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p).GetCell(0).SetCellValue("SH/T 3543—G339");

                                region7 = new CellRangeAddress(p, p + 2, 2, 4);//合并列
                                ws.AddMergedRegion(region7);
                                if (pages == 33)
                                {
                                    ws.GetRow(p).GetCell(2).SetCellValue("返修设备及构件焊缝检测委托单");
                                }
                                else
                                {
                                    ws.GetRow(p).GetCell(2).SetCellValue("返修设备及构件焊缝检测委托单(续)");
                                }
                                // Only the top-left cell of the merged title gets tableHead. The
                                // other cells under the merge keep flowSignStyle0.
                                ws.GetRow(p).GetCell(2).CellStyle = tableHead;
                                region7 = new CellRangeAddress(p, p, 5, 6);//合并列
                                ws.AddMergedRegion(region7);
                                // The project name comes from the first header row, which is the
                                // project of the first rework weld's record.
                                ws.GetRow(p).GetCell(5).SetCellValue("工程名称：" + tb.Rows[0]["ProjectName"].ToString());

                                //检测单位
                                region7 = new CellRangeAddress(p + 1, p + 2, 5, 6);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p + 1).GetCell(5).SetCellValue("单位工程名称：容器");

                                // Rows p+3 to p+6 are label/value pairs. Each row has a label
                                // merged over columns 0–1 with its value in column 2, then two
                                // more pairs in columns 3–4 and 5–6.
                                region7 = new CellRangeAddress(p + 3, p + 3, 0, 1);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p + 3).GetCell(0).SetCellValue("检测单位");
                                ws.GetRow(p + 3).GetCell(0).CellStyle = flowSignStyle0;

                                string unitName = string.Empty;
                                if (unit != null)
                                {
                                    unitName = unit.UnitName;
                                }
                                ws.GetRow(p + 3).GetCell(2).SetCellValue(unitName);
                                ws.GetRow(p + 3).GetCell(2).CellStyle = flowSignStyle0;

                                ws.GetRow(p + 3).GetCell(3).SetCellValue("接收人");
                                ws.GetRow(p + 3).GetCell(3).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 3).GetCell(4).SetCellValue("");
                                ws.GetRow(p + 3).GetCell(4).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 3).GetCell(5).SetCellValue("委托单编号");
                                ws.GetRow(p + 3).GetCell(5).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 3).GetCell(6).SetCellValue(tb.Rows[0]["EntrustCode"].ToString());
                                ws.GetRow(p + 3).GetCell(6).CellStyle = flowSignStyle0;

                                region7 = new CellRangeAddress(p + 4, p + 4, 0, 1);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p + 4).GetCell(0).SetCellValue("检件编号");
                                ws.GetRow(p + 4).GetCell(0).CellStyle = flowSignStyle0;

                                // Tag number, detection time and equipment name come from the
                                // first header row. With several rework welds, only the first
                                // weld's values show.
                                ws.GetRow(p + 4).GetCell(2).SetCellValue(tb.Rows[0]["TagNum"].ToString());
                                ws.GetRow(p + 4).GetCell(2).CellStyle = flowSignStyle0;

                                ws.GetRow(p + 4).GetCell(3).SetCellValue("检测时机");
                                ws.GetRow(p + 4).GetCell(3).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 4).GetCell(4).SetCellValue(tb.Rows[0]["DetectionTime"].ToString());
                                ws.GetRow(p + 4).GetCell(4).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 4).GetCell(5).SetCellValue("检测标准");
                                ws.GetRow(p + 4).GetCell(5).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 4).GetCell(6).SetCellValue(tb.Rows[0]["TestStandardCode"].ToString());
                                ws.GetRow(p + 4).GetCell(6).CellStyle = flowSignStyle0;

                                region7 = new CellRangeAddress(p + 5, p + 5, 0, 1);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p + 5).GetCell(0).SetCellValue("检件名称");
                                ws.GetRow(p + 5).GetCell(0).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 5).GetCell(2).SetCellValue(tb.Rows[0]["EquipmentName"].ToString());
                                ws.GetRow(p + 5).GetCell(2).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 5).GetCell(3).SetCellValue("焊接方法");
                                ws.GetRow(p + 5).GetCell(3).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 5).GetCell(4).SetCellValue(tb.Rows[0]["WME_Code"].ToString());
                                ws.GetRow(p + 5).GetCell(4).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 5).GetCell(5).SetCellValue("合格级别");
                                ws.GetRow(p + 5).GetCell(5).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 5).GetCell(6).SetCellValue(tb.Rows[0]["Ndt_Level"].ToString());
                                ws.GetRow(p + 5).GetCell(6).CellStyle = flowSignStyle0;

                                region7 = new CellRangeAddress(p + 6, p + 6, 0, 1);//合并列
                                ws.AddMergedRegion(region7);
                                ws.GetRow(p + 6).GetCell(0).SetCellValue("检测方法");
                                ws.GetRow(p + 6).GetCell(0).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 6).GetCell(2).SetCellValue(tb.Rows[0]["Ndt_NdtCode"].ToString());
                                ws.GetRow(p + 6).GetCell(2).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 6).GetCell(3).SetCellValue("坡口形式");
                                ws.GetRow(p + 6).GetCell(3).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 6).GetCell(4).SetCellValue(tb.Rows[0]["JST_Code"].ToString());
                                ws.GetRow(p + 6).GetCell(4).CellStyle = flowSignStyle0;
                                ws.GetRow(p + 6).GetCell(5).SetCellValue("检测比例");
                                ws.GetRow(p + 6).GetCell(5).CellStyle = flowSignStyle0;
                                // A percent sign is appended to the rate, so 20 prints as 20%, and
                                // an empty rate prints as just %.
                                ws.GetRow(p + 6).GetCell(6).SetCellValue(tb.Rows[0]["Ndt_NdtrRate"].ToString() + "%");
                                ws.GetRow(p + 6).GetCell(6).CellStyle = flowSignStyle0;

                                // Row p+7 holds the column headings, and item rows start at p+8.
                                int i = p + 7;
                                // Merges columns 0–1 on every row from the heading row to the last
                                // form row, filled or not, so blank rows keep the same grid. With
                                // pages=28 that covers rows p+7 to p+28, which is 22 merges.
                                for (int k = i; k <= p + pages; k++)
                                {
                                    region7 = new CellRangeAddress(k, k, 0, 1);//合并列
                                    ws.AddMergedRegion(region7);
                                }
                                ws.GetRow(i).GetCell(0).SetCellValue("检测批号");
                                ws.GetRow(i).GetCell(2).SetCellValue("焊缝编号");
                                ws.GetRow(i).GetCell(3).SetCellValue("焊工号");
                                ws.GetRow(i).GetCell(4).SetCellValue("焊缝规格");
                                ws.GetRow(i).GetCell(5).SetCellValue("检件材质");
                                ws.GetRow(i).GetCell(6).SetCellValue("备注");

                                for (int t = 0; t < tbItem.Rows.Count; t++)
                                {
                                    // td = p+8+t places item t. The pages formula keeps td within
                                    // the rows ExcelCreateRow built.
                                    int td = i + t + 1;
                                    // The batch number is the entrust code with hyphens turned
                                    // into slashes, so A-01 becomes A/01.
                                    ws.GetRow(td).GetCell(0).SetCellValue(tbItem.Rows[t]["EntrustCode"].ToString().ToString().Replace("-", "/"));
                                    // Weld number and film number are joined with a hyphen, so W3
                                    // and 2 give W3-2. A missing film number leaves a trailing
                                    // hyphen, as in W3-.
                                    ws.GetRow(td).GetCell(2).SetCellValue(string.Format("{0}-{1}", tbItem.Rows[t]["WeldingCode"], tbItem.Rows[t]["FilmNum"]));

                                    string welderCode = string.Empty;
                                    if (tbItem.Rows[t]["WelderCode"] != null)
                                    {
                                        // The SQL joins backing and cover welder codes with a
                                        // comma, so a welder who did both passes shows twice;
                                        // Distinct removes the duplicate. A missing side gives an
                                        // empty part, which is dropped.
                                        var codes = tbItem.Rows[t]["WelderCode"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Distinct();
                                        // Example: backing W01,W02 and cover W02 arrive as
                                        // W01,W02,W02 and print as W01/W02. With neither side set,
                                        // the text is a lone comma and prints as empty.
                                        welderCode = string.Join("/", codes);
                                    }
                                    ws.GetRow(td).GetCell(3).SetCellValue(welderCode);
                                    ws.GetRow(td).GetCell(4).SetCellValue(tbItem.Rows[t]["JointDesc"].ToString());
                                    ws.GetRow(td).GetCell(5).SetCellValue(tbItem.Rows[t]["STE_Code"].ToString());
                                    ws.GetRow(td).GetCell(6).SetCellValue(tbItem.Rows[t]["Remarks"].ToString());
                                }
                                #endregion

                                #region 底部
                                #region 行
                                // Footer starts one row after the last form row. footerRow = p+pages+1
                                // falls outside the range ExcelCreateRow built, so these rows are
                                // created here.
                                int footerRow = Int32.Parse((p + pages + 1).ToString());
                                // Each footer row gets the same 21.8-point height as the form
                                // rows.
                                ws.CreateRow(footerRow); ws.GetRow(footerRow).HeightInPoints = 21.8f;
                                ws.CreateRow(footerRow + 1); ws.GetRow(footerRow + 1).HeightInPoints = 21.8f;
                                ws.CreateRow(footerRow + 2); ws.GetRow(footerRow + 2).HeightInPoints = 21.8f;
                                ws.CreateRow(footerRow + 3); ws.GetRow(footerRow + 3).HeightInPoints = 21.8f;
                                #endregion

                                #region 样式
                                #region 样式
                                #region 样式3
                                // Rebuilt for the footer. Compared with the body version, the
                                // first border argument changes from Double to Thin, the fourth
                                // becomes None and the font grows to 10.5 points. This style is
                                // used on the date row.
                                tableRowStyle10 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.None,
                                                       SS.VerticalAlignment.Center, SS.HorizontalAlignment.Center, 10.5, true, false, "宋体");
                                #endregion

                                #region 样式4
                                // Left-aligned style with the first border argument set to None,
                                // used on the first footer row.
                                SS.ICellStyle tableRowStyle11 = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.None, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
                                                        SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                #endregion

                                #region 样式5
                                tableHead = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.None, SS.BorderStyle.None, SS.BorderStyle.Thin, SS.BorderStyle.Thin,
SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                #endregion

                                #region 样式6
                                tableHead = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.None, SS.BorderStyle.Thin, SS.BorderStyle.None, SS.BorderStyle.Thin,
                                                        SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                #endregion

                                #region 样式7
                                tableHead = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.None, SS.BorderStyle.Thin, SS.BorderStyle.None,
                                                        SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                #endregion

                                #region 样式8
                                tableHead = CommonPrint.SetExcelStyle(hssfworkbook, SS.BorderStyle.Thin, SS.BorderStyle.Thin, SS.BorderStyle.None, SS.BorderStyle.None,
                                                        SS.VerticalAlignment.Center, SS.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                #endregion
                                #endregion

                                // The footer rows were created bare, so their seven cells must
                                // exist before they are merged, styled or written.
                                for (int l = 0; l <= 6; l++)
                                {
                                    ws.GetRow(footerRow).CreateCell(l);
                                    ws.GetRow(footerRow + 1).CreateCell(l);
                                    ws.GetRow(footerRow + 2).CreateCell(l);
                                    ws.GetRow(footerRow + 3).CreateCell(l);
                                }

                                #region 行1
                                // Each of the first two footer rows is split into a left block
                                // over columns 0–3 and a right block over columns 4–6. The style
                                // is set on all seven cells, so every cell under a block carries
                                // the same borders.
                                region7 = new CellRangeAddress(footerRow, footerRow, 0, 3);//合并列
                                ws.AddMergedRegion(region7);
                                region7 = new CellRangeAddress(footerRow, footerRow, 4, 6);//合并列
                                ws.AddMergedRegion(region7);
                                ICell hci1 = ws.GetRow(footerRow).GetCell(0);
                                ICell hci2 = ws.GetRow(footerRow).GetCell(1);
                                ICell hci3 = ws.GetRow(footerRow).GetCell(2);
                                ICell hci4 = ws.GetRow(footerRow).GetCell(3);
                                ICell hci5 = ws.GetRow(footerRow).GetCell(4);
                                ICell hci6 = ws.GetRow(footerRow).GetCell(5);
                                hci1.CellStyle = hci2.CellStyle = hci3.CellStyle = hci4.CellStyle = hci5.CellStyle = hci6.CellStyle = ws.GetRow(footerRow).GetCell(6).CellStyle = tableRowStyle11;
                                ws.GetRow(footerRow).GetCell(0).SetCellValue("委托单位：");
                                ws.GetRow(footerRow).GetCell(4).SetCellValue("委托人：");
                                #endregion

                                #region 行2
                                region7 = new CellRangeAddress(footerRow + 1, footerRow + 1, 0, 3);//合并列
                                ws.AddMergedRegion(region7);
                                region7 = new CellRangeAddress(footerRow + 1, footerRow + 1, 4, 6);//合并列
                                ws.AddMergedRegion(region7);
                                ICell hci7 = ws.GetRow(footerRow + 1).GetCell(0);
                                ICell hci8 = ws.GetRow(footerRow + 1).GetCell(1);
                                ICell hci9 = ws.GetRow(footerRow + 1).GetCell(2);
                                ICell hci10 = ws.GetRow(footerRow + 1).GetCell(3);
                                ICell hci11 = ws.GetRow(footerRow + 1).GetCell(4);
                                ICell hci12 = ws.GetRow(footerRow + 1).GetCell(5);
                                // Row two carries only a date line in the right block. footerRow+2
                                // and footerRow+3 get cells and a height but no value or style.
                                hci7.CellStyle = hci8.CellStyle = hci9.CellStyle = hci10.CellStyle = hci11.CellStyle = hci12.CellStyle = ws.GetRow(footerRow + 1).GetCell(6).CellStyle = tableRowStyle10;
                                ws.GetRow(footerRow + 1).GetCell(4).SetCellValue("日期：    年  月  日");
                                #endregion
                                #endregion

                                // Moves the start row past this form's pages+1 body rows and its
                                // four footer rows (footerRow to footerRow+3), so the next form starts on
                                // the row after the footer.
                                p += (int)(pages + 5);
                                #endregion
                            }
                        }
                    }
                    #endregion

                    #region 设置页边距和打印方向
                    // Margins are in inches and apply to the whole sheet, which every form shares.
                    ws.SetMargin(MarginType.LeftMargin, 0.7);//左
                    ws.SetMargin(MarginType.RightMargin, 0.5);//右
                    ws.SetMargin(MarginType.BottomMargin, 1);//下
                    ws.SetMargin(MarginType.TopMargin, 1);//上
                    ws.SetMargin(MarginType.FooterMargin, 0.5);//页脚
                    ws.SetMargin(MarginType.HeaderMargin, 0.5);//页眉
                    //设定为纵向打印
                    ws.PrintSetup.Landscape = false;
                    ws.PrintSetup.PaperSize = 9;
                    #endregion

                    #region 输出
                    //输出
                    ws.ForceFormulaRecalculation = true;
                    // The workbook is written to disk first, and the file's size then supplies
                    // Content-Length for the download.
                    using (FileStream sw = File.OpenWrite(saveName))
                    {
                        hssfworkbook.Write(sw);
                    }
                    FileInfo fileInfo = new FileInfo(saveName);
                    // Clearing the response drops any output buffered so far, so only the workbook
                    // bytes are sent.
                    Response.Clear();
                    Response.Charset = "GB2312";
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    // The file name is URL-encoded so its Chinese characters survive in the
                    // header.
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("返修设备及构件焊缝检测委托单.xlsx"));
                    Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                    Response.ContentType = "application/ms-excel";
                    Response.WriteFile(fileInfo.FullName);
                    // Ending the response stops the request once the file is sent, so the page is
                    // not rendered. If no selected record had rework rows, the download is a
                    // workbook whose sheet has only column widths set.
                    Response.End();
                    #endregion
                }
            }
            else
            {
                // Shown when the permission check fails. In that case no record is marked as
                // printed.
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 创建Excel
        /// <summary>
        /// 创建行
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows">开始行</param>
        /// <param name="eRows">结束行</param>
        /// <param name="cStart">开始列</param>
        /// <param name="cEnd">结束行</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, SS.ICellStyle style, int cStart, int cEnd)
        {
            // Builds rows sRows to eRows and columns cStart to cEnd, both inclusive. Each row is
            // 21.8 points high and every cell gets the same style object. The sheet passed in is
            // returned, so callers can assign the result back to it.
            for (int j = sRows; j <= eRows; j++)
            {
                ws.CreateRow(j);
                ws.GetRow(j).HeightInPoints = 21.8f;
                for (int i = cStart; i <= cEnd; i++)
                {
                    ws.GetRow(j).CreateCell(i);
                    ws.GetRow(j).GetCell(i).CellStyle = style;
                }
            }

            return ws;
        }

        /// <summary>
        /// 创建行
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="hssfworkbook"></param>
        /// <param name="sRows">开始行</param>
        /// <param name="eRows">结束行</param>
        /// <param name="cStart">开始列</param>
        /// <param name="cEnd">结束行</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows, SS.ICellStyle style, int cStart, int cEnd)
        {
            // Works like ExcelCreateRow, except that row height follows the offset from sRows.
            // Offsets 0 to 8 get 34.5, 23.3, 21.8, 12, 24, 22.5, 22.5, 24 and 20.3 points, and
            // every later row gets 21.8.
            for (int j = sRows; j <= eRows; j++)
            {
                ws.CreateRow(j);
                ws.GetRow(j).HeightInPoints = (j == sRows) ? 34.5f : (j == sRows + 1) ? 23.3f : (j == sRows + 2) ? 21.8f : (j == sRows + 3) ? 12f : (j == sRows + 4) ? 24f : (j == sRows + 5) ? 22.5f : (j == sRows + 6) ? 22.5f : (j == sRows + 7) ? 24f : (j == sRows + 8) ? 20.3f : 21.8f;
                for (int i = cStart; i <= cEnd; i++)
                {
                    ws.GetRow(j).CreateCell(i);
                    ws.GetRow(j).GetCell(i).CellStyle = style;
                }
            }

            return ws;
        }
        #endregion

        #region 获取指定行列
        /// <summary> 
        /// 根据页码后制定记录范围获取dt 
        /// </summary> 
        /// <param name="dt">要处理的表格数据</param> 
        /// <param name="StartNum">记录起始索引</param> 
        /// <param name="EndNum">记录结束索引</param> 
        /// <returns>一个新的datatable</returns> 
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // An EndNum of 0 returns the table itself, not a copy. This test runs before the null
            // check, so a null table with EndNum 0 comes back as null.
            if (EndNum == 0)
                return dt;
            if (dt == null)
                return new DataTable();
            // Copy followed by Clear keeps the columns but drops the rows, giving an empty table
            // with the same schema.
            DataTable newdt = dt.Copy();
            newdt.Clear();

            // A start at or past the row count yields the empty table. An end past the last row is
            // cut down to the row count.
            if (StartNum >= dt.Rows.Count)
                return newdt;

            if (EndNum > dt.Rows.Count)
                EndNum = dt.Rows.Count;

            // Copies rows from StartNum up to but not including EndNum, column by column by name.
            // Example: 25 rows with StartNum 20 and EndNum 30 clamp the end to 25 and return rows
            // 20–24, five rows. A negative StartNum is not checked and fails at dt.Rows[i].
            for (int i = StartNum; i < EndNum; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion
    }
}
