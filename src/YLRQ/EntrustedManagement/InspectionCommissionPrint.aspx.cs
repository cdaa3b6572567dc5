/*
 * Lists a project's inspection commission records (entrust records with at least one
 * management-method row) in a paged master grid. It shows the welds of a clicked record in a
 * detail grid and exports the selected records as printable forms stacked in one Excel sheet.
 * Page_Load fills the project picker and then the master grid, and the project, code-filter,
 * paging, sort and page-size events all rebuild the master grid from the database through
 * BindGrid. Row clicks pass the entrust id held in the second data key of Grid1 to BindGrid1. The
 * export builds each form from two queries per selected record, marks the record as printed and
 * advances a shared rowStart cursor past that form. It then writes the workbook to a timestamped
 * folder and streams it back as a download.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web.UI;
using FineUIPro;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using NPOI.SS.Util;

namespace FineUIPro.Web.YLRQ.EntrustedManagement
{
    public partial class InspectionCommissionPrint : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request; postbacks rely on the event handlers below
            // to rebind what they need.
            if (!IsPostBack)
            {
                // BridProjectGrid must run first because it sets drpProject.Value, which BindGrid
                // reads to decide whether to query at all.
                BridProjectGrid();
                this.BindGrid();
            }
        }
        #endregion
        #region 绑定项目表
        /// <summary>
        /// 绑定项目表
        /// </summary>
        public void BridProjectGrid()
        {
            // Projects available to the current user feed the grid inside the project drop-down;
            // the second argument is passed through unchanged to the service.
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            // Preselects the user's login project; if that is null or empty, BindGrid shows an
            // empty master grid.
            this.drpProject.Value = CurrUser.LoginProjectId;
        }
        #endregion

        #region 加载主表
        /// <summary>
        /// 加载主表
        /// </summary>
        public void BindGrid()
        {
            // With no project chosen, binding null clears any rows left from an earlier selection
            // instead of querying every project.
            if (string.IsNullOrEmpty(this.drpProject.Value))
            {
                Grid1.DataSource = null;
                Grid1.DataBind();
            }
            else
            {
                // The inner join on PV_ManagementMethod keeps only entrust records that have at
                // least one method row, and it repeats a record once per such row; the GROUP BY
                // appended below folds those repeats back to one row per record. Base_Project is
                // joined twice, as b and f, on the same key, so both ProjectCode columns carry the
                // same value.
                string strSql = @"select a.Id,a.EntrustCode,f.ProjectCode,a.EntrustData,g.Ndt_NdtCode,g.Ndt_NdtrRate,g.Ndt_Level,
                                        d.WME_Code,e.JST_Name,g.ndt_TestStandardCode,b.ProjectCode
                                        from PV_EntrustRecord as a 
                                    inner join PV_ManagementMethod as s on s.EntrustId=a.Id
                                    left join Base_Project as b on b.ProjectId=a.ProjectId
                                    left join HJGL_BS_WeldMethod as d on d.WME_ID=a.WmeId 
                                    left join HJGL_BS_SlopeType as e on e.JST_ID=a.GrooveType 
                                    left join Base_Project as f on f.ProjectId=a.ProjectId
                                    left join PV_TestMethod as g on g.Ndt_Id=a.NdtId 
                                     where a.ProjectId=@ProjectId";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
                // The code filter is optional; empty or whitespace-only input is treated as no
                // filter.
                if (!string.IsNullOrWhiteSpace(this.txtEntrustCode.Text))
                {
                    strSql += " and a.EntrustCode like @EntrustCode ";
                    // Wrapping the text in % gives a substring match, and the text is passed as a
                    // parameter rather than spliced into the SQL; a % or _ typed by the user still
                    // acts as a LIKE wildcard.
                    listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text + "%"));
                }
                // The GROUP BY must list every selected column and must be appended after the
                // optional filter, because a WHERE condition cannot follow it.
                strSql += @" group by a.Id,a.EntrustCode,f.ProjectCode,a.EntrustData,g.Ndt_NdtCode,g.Ndt_NdtrRate,g.Ndt_Level,
                                        d.WME_Code,e.JST_Name,g.ndt_TestStandardCode,b.ProjectCode";

                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is set from the full, unpaged result before the table is handed to
                // GetPagedDataTable together with the grid.
                Grid1.RecordCount = tb.Rows.Count;
                DataTable table = GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }
        #endregion 


        #region 加载从表
        /// <summary>
        /// 加载从表
        /// </summary>
        /// <param name="entrustId"></param>
        public void BindGrid1(string entrustId)
        {
            // Welds are reached through PV_ManagementMethod rows whose EntrustId matches, so a
            // weld appears only if it has a method row for this record, and the GROUP BY collapses
            // a weld with several such rows into one. The two material columns join HJGL_BS_Steel
            // separately, giving STE_Code1 and STE_Code2, and the inner join to Base_Project drops
            // welds whose ProjectId has no project row.
            string strSql = @"select a.WeldingId, a.ProjectId, a.WeldingCode, 
	                        d.STE_Code as STE_Code1,a.TextureMaterial1,e.STE_Code as STE_Code2,a.TextureMaterial2,
	                        a.WeldLength, f.JST_Name, a.GrooveType, a.Thickness, a.HeatTreatmentType, 
	                        a.CreateId,a.CreateTime,a.SortField,c.UserName 
	                        from PV_WeldInformation as a
                        inner join Base_Project as b on a.ProjectId=b.ProjectId
                        inner join PV_ManagementMethod as m on m.WeldingId=a.WeldingId
                        left join Sys_User as c on c.UserId=a.CreateId
                        left join HJGL_BS_Steel as d on d.STE_ID=a.TextureMaterial1
                        left join HJGL_BS_Steel as e on e.STE_ID=a.TextureMaterial2
                        left join HJGL_BS_SlopeType as f on f.JST_ID=a.GrooveType
                        where 1=1 and m.EntrustId=@EntrustId group by 
                        	a.WeldingId, a.ProjectId, a.WeldingCode, 
	                        d.STE_Code,a.TextureMaterial1,e.STE_Code,a.TextureMaterial2,
	                        a.WeldLength, f.JST_Name, a.GrooveType, a.Thickness, a.HeatTreatmentType, 
	                        a.CreateId,a.CreateTime,a.SortField,c.UserName ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The id comes from Grid1's data key and is bound as a parameter, not concatenated
            // into the query text.
            listStr.Add(new SqlParameter("@EntrustId", entrustId));
          

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // As with the master grid, RecordCount holds the unpaged count for Grid2's pager.
            Grid2.RecordCount = tb.Rows.Count;
            DataTable table = GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }
        #endregion

        #region 项目
        /// <summary>
        /// 项目下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Changing the project reruns only the master query; Grid2 is not touched here and
            // keeps the welds of the last clicked record until another row is clicked.
            this.BindGrid();
        }
        #endregion

        #region 委托单号
        /// <summary>
        /// 委托单号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtEntrustCode_TextChanged(object sender, EventArgs e)
        {
            // Each change of the code box requeries the master grid with the new LIKE filter.
            this.BindGrid();
        }
        #endregion

        #region 树型显示工序类型
        /// <summary>
        /// 树型显示工序类型
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            // A null value yields an empty string, so callers get an empty result rather than an
            // exception for missing values.
            string result = string.Empty;
            if (ProessTypes != null)
            {
                result = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return result;
        }
        #endregion

        #region Grid1行单击事件
        /// <summary>
        /// Grid1行单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Index 1 of the row's data keys is used as the entrust id, the same slot
            // btnExport_Click reads; an empty id skips the detail query and leaves Grid2 as it
            // was.
            string entrustId = Grid1.DataKeys[e.RowIndex][1].ToString();
            if (!string.IsNullOrEmpty(entrustId))
            {
                BindGrid1(entrustId);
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
            // Paging has no separate data path: the whole master query runs again and paging is
            // applied to the fresh result in BindGrid.
            this.BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also just reruns BindGrid; the SQL itself carries no ORDER BY.
            this.BindGrid();
        }
        #endregion

        #region 每页条数
        /// <summary>
        /// 每页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down's value must parse as an integer; the new page size takes effect on
            // the rebind that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 导出按钮
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The export runs only if the user holds this menu button's permission for the login
            // project; otherwise the else branch shows a notice and no file is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "2F5B0BA8-2A19-44AD-9A71-22F43D5E2C01", "检验委托单打印"))
            {
                // With no selected rows there is nothing to print, so the handler stops before
                // creating any folder or file.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                    return;
                }
                string rootPath = Server.MapPath("~/");
                string initFullPath = rootPath + "File\\Excel\\";
                // Each export gets its own folder named from the current time to the second, with
                // hh being the 12-hour clock. The workbook is written there as out1.xlsx.
                string newpath = initFullPath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
                if (!Directory.Exists(newpath))
                {
                    Directory.CreateDirectory(newpath);
                }
                string filePath = newpath + "out1.xlsx";

                // All selected records go into one sheet, one form below another; rowStart is the
                // top row of the next form and only grows.
                if (this.Grid1.Rows.Count > 0)
                {
                    int rowStart = 0;  //打印行起始
                                       //创建Excel文档
                    XSSFWorkbook wb = new XSSFWorkbook();
                    XSSFSheet ws = (XSSFSheet)wb.CreateSheet("设备及构件焊缝检测委托单");
                    //设置列宽
                    ws.SetColumnWidth(0, 11 * 256);
                    // Widths are in 1/256 of a character width, so 11 * 256 and 4 * 256 are 11 and
                    // 4 characters, and a raw value such as 3161 is about 12.3 characters. Columns
                    // 0 and 1 together form the label column that most rows merge.
                    ws.SetColumnWidth(1, 4 * 256);
                    ws.SetColumnWidth(2, 3161);
                    ws.SetColumnWidth(3, 2957);
                    ws.SetColumnWidth(4, 3943);
                    ws.SetColumnWidth(5, 3113);
                    ws.SetColumnWidth(6, 19 * 256);
                    // Rows are visited by position in the grid, so forms appear in the sheet in
                    // the order the records sit in Grid1, not the order in which they were
                    // selected.
                    for (int i = 0; i < this.Grid1.Rows.Count; i++)
                    {
                        if (this.Grid1.SelectedRowIndexArray.Contains(i))
                        {
                            // The same data-key slot as in Grid1_RowClick yields the entrust id.
                            var entrustId = ((object[])Grid1.Rows[i].DataKeys)[1].ToString();
                            // The record is loaded through the shared data context so its print
                            // fields can be updated and saved.
                            var pvEntrustRecord = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == entrustId);
                            if (pvEntrustRecord != null)
                            {
                                pvEntrustRecord.IsPrint = 1;
                                pvEntrustRecord.PrintTime = DateTime.Now.Date;
                                pvEntrustRecord.PrinterId = CurrUser.UserId;
                                // SubmitChanges runs once per record, before that record's form is
                                // built. The printed flag, today's date with the time part dropped
                                // and the printer id are therefore stored even if a later step of
                                // this export throws.
                                BLL.Funs.DB.SubmitChanges();
                            }
                            // Header query: it returns one row per management-method row of the
                            // record, and only row 0 is read. ProjectName, EquipmentName and
                            // TagNum come from the project of that row's weld, because i joins on
                            // h.ProjectId, while ProjectId itself comes from the record.
                            string strSql = @"select a.Id,a.ProjectId, i.ProjectName,a.EntrustCode,a.EntrustData,   
                                            b.Ndt_NdtCode,b.Ndt_NdtName,b.Ndt_NdtrRate,b.Ndt_Level,
                                            c.WME_Code,d.JST_Code,e.TestStandardCode,e.TestStandardName,g.DetectionTime,h.WeldingCode,i.EquipmentName,i.TagNum
                                            from PV_EntrustRecord as a 
                                            left join PV_TestMethod as b on a.NdtId=b.Ndt_Id
                                            left join HJGL_BS_WeldMethod as c on c.WME_ID=a.WmeId 
                                            left join HJGL_BS_SlopeType as d on d.JST_ID=a.GrooveType 
                                            left join HJGL_BS_TestStandard as e on e.TestStandardId=a.TestStandardId
                                            inner join PV_ManagementMethod as f on f.EntrustId=a.Id
                                            left join PV_DetectionTime as g on g.Id=f.DetectionTimeId 
                                            left join PV_WeldInformation as h on h.WeldingId=f.WeldingId
                                            left join Base_Project as i on i.ProjectId=h.ProjectId
                                            where 1=1 and a.Id=@Id";
                            List<SqlParameter> listStr = new List<SqlParameter>();
                            listStr.Add(new SqlParameter("@Id", entrustId));
                            SqlParameter[] parameter = listStr.ToArray();
                            DataTable dt = BLL.SQLHelper.GetSqlDataReaderToDataTable(strSql, parameter);


                            // Body query: one row per management-method row of the record.
                            // WelderCode is the comma list of backing welder codes, a comma, then
                            // the comma list of cover welder codes. Each list maps the id string
                            // through StrToTable to HJGL_BS_Welder codes, and STUFF removes the
                            // leading comma that FOR XML PATH('') leaves. STE_Code shows "A/B"
                            // only when both materials exist and differ, otherwise whichever
                            // exists, else an empty string.
                            string strSql1 = @"SELECT ROW_NUMBER() OVER(ORDER BY b.WeldingCode) as Number,a.MethodId,a.EntrustId,a.EntrustCode,b.WeldingCode,
ISNULL((select a.pkidStr from(SELECT STUFF((SELECT  ',' + convert(VARCHAR, WED_Code) FROM(select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(b.BackingWelderId)))
t FOR XML PATH('')), 1, 1, '') AS pkidStr) a), '')+',' + ISNULL((select a.pkidStr from(SELECT STUFF((SELECT  ',' + convert(VARCHAR, WED_Code) FROM(select Welder.WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(b.CoverWelderId)))
t FOR XML PATH('')), 1, 1, '') AS pkidStr) a), '') as WelderCode
,(CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code 
                                          THEN Steel.STE_Code + '/' + Steel2.STE_Code 
                                          WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code ELSE ISNULL(Steel2.STE_Code, '') END) AS STE_Code , a.Remarks,b.JointDesc
FROM PV_ManagementMethod AS a 
   LEFT JOIN dbo.PV_WeldInformation AS b ON a.WeldingId = b.WeldingId 
   LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID = b.TextureMaterial1 
   LEFT JOIN dbo.HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID = b.TextureMaterial2 
where 1=1 and a.EntrustId=@EntrustId";
                            List<SqlParameter> listStr1 = new List<SqlParameter>();
                            listStr1.Add(new SqlParameter("@EntrustId", entrustId));
                            parameter = listStr1.ToArray();
                            DataTable dt2 = BLL.SQLHelper.GetSqlDataReaderToDataTable(strSql1, parameter);

                            // A form is produced only when the record exists and has at least one
                            // method row. In that case the header query also has a row, because it
                            // inner-joins the same method rows, so dt.Rows[0] is present. Skipped
                            // records leave rowStart unchanged.
                            if (dt2.Rows.Count > 0 && pvEntrustRecord != null)
                            {
                                string projectId = dt.Rows[0]["ProjectId"].ToString();
                                // Supplies the inspection unit name: the first unit of this
                                // project whose UnitType contains "8"; with no match the cell
                                // stays blank.
                                var project = BLL.Funs.DB.View_Common_Project_UnitList.FirstOrDefault(p => p.ProjectId == projectId && p.UnitType.Contains("8"));

                                // formRows is the offset of the body's last row from rowStart. Up
                                // to 18 welds give 28; above that it is the multiple of 28 at or
                                // above count + 10. For example, 19 welds give ceil(29 / 28) * 28
                                // = 56, and 47 give ceil(57 / 28) * 28 = 84. In every case
                                // formRows >= count + 10, so the seven header rows, the
                                // column-title row and all weld rows fit.
                                double formRows = (dt2.Rows.Count > 18) ? Math.Ceiling((double)(dt2.Rows.Count + 10) / 28f) * 28 : 28;//报告单数据行数

                                // ExcelCreateRow, called just below, creates every cell of rows
                                // rowStart to rowStart + formRows in columns 0 to 6 with this
                                // centered, thin-bordered style. Later lines override the style
                                // only where needed.
                                ICellStyle style = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10.5, true, false, "宋体");//居中设置
                                ICellStyle style1 = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");//左对齐设置
                                ICellStyle style2 = CommonPrint.SetExcelStyle(wb, BorderStyle.Double, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10, true, false, "宋体");
                                ICellStyle style3 = CommonPrint.SetExcelStyle(wb, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                ICellStyle style4 = CommonPrint.SetExcelStyle(wb, BorderStyle.None, BorderStyle.None, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Right, 10.5, true, false, "宋体");
                                ICellStyle style5 = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 16, true, true, "宋体");
                                #region 写入单
                                //添加行
                                ws = ExcelCreateRow(ws, wb, rowStart, int.Parse((rowStart + formRows).ToString()), style, 0, 6);
                                //标准
                                CellRangeAddress range = new CellRangeAddress(rowStart, rowStart + 2, 0, 1);
                                // Rows 0 to 2 of the form carry the standard code merged over
                                // columns 0–1 and the title merged over columns 2–4 across all
                                // three rows. The project name takes columns 5–6 of row 0 only.
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart).GetCell(0).SetCellValue("SH/T 3543—G339");
                                //标题
                                range = new CellRangeAddress(rowStart, rowStart + 2, 2, 4);
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart).GetCell(2).SetCellValue("设备及构件焊缝检测委托单");
                                // The title keeps its own style5, which replaces the body style
                                // that ExcelCreateRow set on that cell.
                                ws.GetRow(rowStart).GetCell(2).CellStyle = style5;
                                //工程名称
                                range = new CellRangeAddress(rowStart, rowStart, 5, 6);
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart).GetCell(5).SetCellValue("工程名称：" + dt.Rows[0]["ProjectName"].ToString());
                                //单位工程名称
                                range = new CellRangeAddress(rowStart + 1, rowStart + 2, 5, 6);
                                ws.AddMergedRegion(range);
                                // Rows 1–2 of columns 5–6 show fixed unit-project text rather than
                                // a database value.
                                ws.GetRow(rowStart + 1).GetCell(5).SetCellValue("单位工程名称：容器");

                                //检测单位行
                                range = new CellRangeAddress(rowStart + 3, rowStart + 3, 0, 1);
                                // Rows 3 to 6 share one layout: a label merged over columns 0–1
                                // with its value in column 2, then two label/value pairs in
                                // columns 3–4 and 5–6.
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart + 3).GetCell(0).SetCellValue("检测单位");
                                // A merged range shows the value and style of its top-left cell,
                                // so labels are written to column 0 and column 1 stays empty under
                                // the merge.
                                ws.GetRow(rowStart + 3).GetCell(0).CellStyle = style;
                                string unitName = string.Empty;
                                if (project!=null)
                                {
                                    unitName = project.UnitName;
                                }
                               
                                ws.GetRow(rowStart + 3).GetCell(2).SetCellValue(unitName);
                                ws.GetRow(rowStart + 3).GetCell(2).CellStyle = style;

                                ws.GetRow(rowStart + 3).GetCell(3).SetCellValue("接收人");
                                ws.GetRow(rowStart + 3).GetCell(3).CellStyle = style;
                                // The receiver's value cell is written as an empty string.
                                ws.GetRow(rowStart + 3).GetCell(4).SetCellValue("");
                                ws.GetRow(rowStart + 3).GetCell(4).CellStyle = style;
                                ws.GetRow(rowStart + 3).GetCell(5).SetCellValue("委托单编号");
                                ws.GetRow(rowStart + 3).GetCell(5).CellStyle = style;
                                //委托单号
                                ws.GetRow(rowStart + 3).GetCell(6).SetCellValue(dt.Rows[0]["EntrustCode"].ToString());
                                ws.GetRow(rowStart + 3).GetCell(6).CellStyle = style;
                                //检件编号行

                                range = new CellRangeAddress(rowStart + 4, rowStart + 4, 0, 1);
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart + 4).GetCell(0).SetCellValue("检件编号");
                                ws.GetRow(rowStart + 4).GetCell(0).CellStyle = style;
                                ws.GetRow(rowStart + 4).GetCell(2).SetCellValue(dt.Rows[0]["TagNum"].ToString());
                                ws.GetRow(rowStart + 4).GetCell(2).CellStyle = style;

                                ws.GetRow(rowStart + 4).GetCell(3).SetCellValue("检测时机");
                                ws.GetRow(rowStart + 4).GetCell(3).CellStyle = style;
                                // Detection time, like every header value, is taken from the first
                                // header row only, even when the record's method rows point to
                                // different detection times.
                                ws.GetRow(rowStart + 4).GetCell(4).SetCellValue(dt.Rows[0]["DetectionTime"].ToString());
                                ws.GetRow(rowStart + 4).GetCell(4).CellStyle = style;

                                ws.GetRow(rowStart + 4).GetCell(5).SetCellValue("检测标准");
                                ws.GetRow(rowStart + 4).GetCell(5).CellStyle = style;
                                ws.GetRow(rowStart + 4).GetCell(6).SetCellValue(dt.Rows[0]["TestStandardCode"].ToString());
                                ws.GetRow(rowStart + 4).GetCell(6).CellStyle = style;
                                //检件名称行
                                range = new CellRangeAddress(rowStart + 5, rowStart + 5, 0, 1);
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart + 5).GetCell(0).SetCellValue("检件名称");
                                ws.GetRow(rowStart + 5).GetCell(0).CellStyle = style;
                                ws.GetRow(rowStart + 5).GetCell(2).SetCellValue(dt.Rows[0]["EquipmentName"].ToString());
                                ws.GetRow(rowStart + 5).GetCell(2).CellStyle = style;

                                ws.GetRow(rowStart + 5).GetCell(3).SetCellValue("焊接方法");
                                ws.GetRow(rowStart + 5).GetCell(3).CellStyle = style;
                                ws.GetRow(rowStart + 5).GetCell(4).SetCellValue(dt.Rows[0]["WME_Code"].ToString());
                                ws.GetRow(rowStart + 5).GetCell(4).CellStyle = style;
                                ws.GetRow(rowStart + 5).GetCell(5).SetCellValue("合格级别");
                                ws.GetRow(rowStart + 5).GetCell(5).CellStyle = style;
                                ws.GetRow(rowStart + 5).GetCell(6).SetCellValue(dt.Rows[0]["Ndt_Level"].ToString());
                                ws.GetRow(rowStart + 5).GetCell(6).CellStyle = style;
                                //检测方法行
                                range = new CellRangeAddress(rowStart + 6, rowStart + 6, 0, 1);
                                ws.AddMergedRegion(range);
                                ws.GetRow(rowStart + 6).GetCell(0).SetCellValue("检测方法");
                                ws.GetRow(rowStart + 6).GetCell(0).CellStyle = style;
                                ws.GetRow(rowStart + 6).GetCell(2).SetCellValue(dt.Rows[0]["Ndt_NdtCode"].ToString());
                                ws.GetRow(rowStart + 6).GetCell(2).CellStyle = style;

                                ws.GetRow(rowStart + 6).GetCell(3).SetCellValue("坡口形式");
                                ws.GetRow(rowStart + 6).GetCell(3).CellStyle = style;
                                ws.GetRow(rowStart + 6).GetCell(4).SetCellValue(dt.Rows[0]["JST_Code"].ToString());
                                ws.GetRow(rowStart + 6).GetCell(4).CellStyle = style;
                                ws.GetRow(rowStart + 6).GetCell(5).SetCellValue("检测比例");
                                ws.GetRow(rowStart + 6).GetCell(5).CellStyle = style;
                                // The rate is printed as stored with a percent sign appended, so a
                                // stored 20 shows as 20%.
                                ws.GetRow(rowStart + 6).GetCell(6).SetCellValue(dt.Rows[0]["Ndt_NdtrRate"].ToString() + "%");
                                ws.GetRow(rowStart + 6).GetCell(6).CellStyle = style;
                                //表头
                                int row1 = rowStart + 7;
                                // Columns 0–1 are merged on every row from the column-title row to
                                // the form's last row, including the blank rows below the welds,
                                // so empty rows match the filled ones.
                                for (int m = row1; m <= rowStart + formRows; m++)
                                {
                                    range = new CellRangeAddress(m, m, 0, 1);
                                    ws.AddMergedRegion(range);//合并列
                                }
                                // Column titles sit on row1 (rowStart + 7), and weld rows start
                                // right below it.
                                ws.GetRow(row1).GetCell(0).SetCellValue("检测批号");
                                ws.GetRow(row1).GetCell(2).SetCellValue("焊缝编号");
                                ws.GetRow(row1).GetCell(3).SetCellValue("焊工号");
                                ws.GetRow(row1).GetCell(4).SetCellValue("焊缝规格");
                                ws.GetRow(row1).GetCell(5).SetCellValue("检件材质");
                                ws.GetRow(row1).GetCell(6).SetCellValue("备注");
                                //体
                                for (var k = 0; k < dt2.Rows.Count; k++)
                                {
                                    // Weld k goes to row row1 + k + 1. Since formRows >= count +
                                    // 10, the last weld row is at most rowStart + formRows - 3,
                                    // which is always a row ExcelCreateRow created. With 18 welds
                                    // and formRows 28, the last weld is at rowStart + 25.
                                    int row = row1 + k + 1;
                                    // The batch column shows the entrust code with every "-"
                                    // turned into "/".
                                    ws.GetRow(row).GetCell(0).SetCellValue(dt2.Rows[k]["EntrustCode"].ToString().Replace("-", "/"));
                                    ws.GetRow(row).GetCell(2).SetCellValue(dt2.Rows[k]["WeldingCode"].ToString());
                                    string wed_Code = string.Empty;
                                    // DataRow values are DBNull rather than null for SQL NULLs,
                                    // and DBNull.ToString() returns an empty string, so a missing
                                    // list yields an empty cell.
                                    if (dt2.Rows[k]["WelderCode"]!=null)
                                    {
                                        // Splitting with RemoveEmptyEntries drops the empty piece
                                        // left when one side of the backing/cover list is blank,
                                        // and Distinct drops welders who appear in both lists. For
                                        // example, "W1,W2,W1" becomes "W1/W2", and ",W3" becomes
                                        // "W3".
                                        var arrays = dt2.Rows[k]["WelderCode"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        var r= arrays.Distinct();
                                        wed_Code = string.Join("/", r);
                                    }
                                    ws.GetRow(row).GetCell(3).SetCellValue(wed_Code);
                                    ws.GetRow(row).GetCell(4).SetCellValue(dt2.Rows[k]["JointDesc"].ToString());
                                    ws.GetRow(row).GetCell(5).SetCellValue(dt2.Rows[k]["STE_Code"].ToString());
                                    ws.GetRow(row).GetCell(6).SetCellValue(dt2.Rows[k]["Remarks"].ToString());
                                }

                                //备注

                                int remarkRow = int.Parse((rowStart + formRows + 1).ToString());
                                // The remark block starts one row below the body: with rowStart 0
                                // and formRows 28 it spans rows 29 to 32, and the next form begins
                                // at 33. formRows is a whole multiple of 28, so its string has no
                                // decimal point and int.Parse succeeds.
                                ws.CreateRow(remarkRow);
                                ws.GetRow(remarkRow).HeightInPoints = 21.80f;
                                ws.CreateRow(remarkRow + 1);
                                ws.GetRow(remarkRow + 1).HeightInPoints = 21.80f;
                                ws.CreateRow(remarkRow + 2);
                                ws.GetRow(remarkRow + 2).HeightInPoints = 21.80f;
                                ws.CreateRow(remarkRow + 3);
                                ws.GetRow(remarkRow + 3).HeightInPoints = 21.80f;

                                // style6 and style7 differ from the body style in which border
                                // sides are drawn, and style7 is also left-aligned; style6 is used
                                // on the date row and style7 on the signature row.
                                ICellStyle style6 = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Center, 10.5, true, false, "宋体");
                                ICellStyle style7 = CommonPrint.SetExcelStyle(wb, BorderStyle.None, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                ICellStyle style8 = CommonPrint.SetExcelStyle(wb, BorderStyle.None, BorderStyle.None, BorderStyle.Thin, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                ICellStyle style9 = CommonPrint.SetExcelStyle(wb, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                ICellStyle style10 = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.None, BorderStyle.Thin, BorderStyle.None, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");
                                ICellStyle style11 = CommonPrint.SetExcelStyle(wb, BorderStyle.Thin, BorderStyle.Thin, BorderStyle.None, BorderStyle.None, VerticalAlignment.Center, NPOI.SS.UserModel.HorizontalAlignment.Left, 10.5, true, false, "宋体");

                                // Rows made by CreateRow start with no cells, and GetCell returns
                                // null for a missing cell, so all seven cells of the four remark
                                // rows are created before any is styled or written.
                                for (int n = 0; n <= 6; n++)
                                {
                                    ws.GetRow(remarkRow).CreateCell(n);
                                    ws.GetRow(remarkRow + 1).CreateCell(n);
                                    ws.GetRow(remarkRow + 2).CreateCell(n);
                                    ws.GetRow(remarkRow + 3).CreateCell(n);
                                }

                                // The signature row splits into two merged halves: columns 0–3 for
                                // the commissioning unit and 4–6 for the person commissioning.
                                range = new CellRangeAddress(remarkRow, remarkRow, 0, 3);
                                ws.AddMergedRegion(range);
                                range = new CellRangeAddress(remarkRow, remarkRow, 4, 6);
                                ws.AddMergedRegion(range);

                                ICell icell0 = ws.GetRow(remarkRow).GetCell(0);
                                ICell icell1 = ws.GetRow(remarkRow).GetCell(1);
                                ICell icell2 = ws.GetRow(remarkRow).GetCell(2);
                                ICell icell3 = ws.GetRow(remarkRow).GetCell(3);
                                ICell icell4 = ws.GetRow(remarkRow).GetCell(4);
                                ICell icell5 = ws.GetRow(remarkRow).GetCell(5);
                                ICell icell6 = ws.GetRow(remarkRow).GetCell(6);
                                // Every cell under the merges gets style7, because a merged
                                // region's borders are drawn from the styles of the individual
                                // cells it covers.
                                icell0.CellStyle = icell1.CellStyle = icell2.CellStyle = icell3.CellStyle = icell4.CellStyle = icell5.CellStyle = icell6.CellStyle = style7;
                                ws.GetRow(remarkRow).GetCell(0).SetCellValue("委托单位：");
                                ws.GetRow(remarkRow).GetCell(4).SetCellValue("委托人：");

                                //备注日期
                                range = new CellRangeAddress(remarkRow + 1, remarkRow + 1, 0, 3);
                                ws.AddMergedRegion(range);
                                range = new CellRangeAddress(remarkRow + 1, remarkRow + 1, 4, 6);
                                ws.AddMergedRegion(range);

                                ICell icell00 = ws.GetRow(remarkRow + 1).GetCell(0);
                                ICell icell01 = ws.GetRow(remarkRow + 1).GetCell(1);
                                ICell icell02 = ws.GetRow(remarkRow + 1).GetCell(2);
                                ICell icell03 = ws.GetRow(remarkRow + 1).GetCell(3);
                                ICell icell04 = ws.GetRow(remarkRow + 1).GetCell(4);
                                ICell icell05 = ws.GetRow(remarkRow + 1).GetCell(5);
                                ICell icell06 = ws.GetRow(remarkRow + 1).GetCell(6);
                                icell00.CellStyle = icell01.CellStyle = icell02.CellStyle = icell03.CellStyle = icell04.CellStyle = icell05.CellStyle = icell06.CellStyle = style6;
                                // Only the right half of the date row gets text, a blank
                                // year/month/day template. The last two remark rows are created
                                // and given cells but stay empty and unstyled.
                                ws.GetRow(remarkRow + 1).GetCell(4).SetCellValue("日期：    年  月  日");



                                // The next form starts on the row after this one's remark block,
                                // which writes up to remarkRow + 3, so no rows are shared.
                                rowStart += int.Parse((formRows + 5).ToString());
                                #endregion
                            }
                        }
                    }



                    //保存
                    ws.PrintSetup.Landscape = false;
                    // The sheet prints in portrait on A4 paper.
                    ws.PrintSetup.PaperSize = (short)PaperSize.A4;
                    // Marks the workbook so that formulas are recalculated when the file is
                    // opened.
                    ws.ForceFormulaRecalculation = true;
                    // The workbook goes to disk first because the response sends the file from
                    // that path and reads its length for Content-Length.
                    using (FileStream fs = File.OpenWrite(filePath))
                    {
                        wb.Write(fs);//向打开的这个xls文件中写入数据
                    }
                    FileInfo fileInfo = new FileInfo(filePath);
                    Response.Clear();
                    Response.Charset = "GB2312";
                    // The download name is URL-encoded so that the Chinese file name survives in
                    // the header.
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    //添加头信息，为"文件下载/另存为"对话框指定默认文件名 
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode("设备及构件焊缝检测委托单.xlsx"));
                    //添加头信息，指定文件大小，让浏览器能够显示下载进度 
                    Response.AddHeader("Content-Length", fileInfo.Length.ToString());
                    //指定返回的是一个不能被客户端读取的流，必须被下载 
                    Response.ContentType = "application/ms-excel";
                    //把文件流发送到客户端 
                    Response.WriteFile(fileInfo.FullName);
                    // Response.End stops the rest of the page lifecycle, so no page markup is
                    // appended after the file bytes.
                    Response.End();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 创建指定行填充样式
        /// <summary>
        /// 创建指定行填充样式
        /// </summary>
        /// <param name="ws">模块文件</param>
        /// <param name="hssfworkbook">模块源对象</param>
        /// <param name="sRows">行起始</param>
        /// <param name="eRows">行结束</param>
        /// <param name="style">样式</param>
        /// <param name="cStart">列起始</param>
        /// <param name="cEnd">列结束</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRow(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows,
            ICellStyle style, int cStart, int cEnd)
        {
            // sRows and eRows are both inclusive, so the export's call creates formRows + 1 rows.
            // CreateRow builds a fresh row at that index and replaces any row already there, so
            // the range must not reach rows of an earlier form.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);//创建新行
                // Every row gets the same 21.8-point height.
                ws.GetRow(i).HeightInPoints = 21.80f; //设置行高
                #region
                // Columns cStart to cEnd are also inclusive: 0 to 6 gives seven cells, each styled
                // so that empty cells still draw borders.
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;//设置样式
                }
                #endregion
            }
            // Returns the same sheet object it was given, so the caller's reassignment keeps the
            // same reference.
            return ws;
        }
        #endregion

        #region 创建标题行填充样式
        /// <summary>
        /// 创建指定行填充样式
        /// </summary>
        /// <param name="ws">模块文件</param>
        /// <param name="hssfworkbook">模块源对象</param>
        /// <param name="sRows">行起始</param>
        /// <param name="eRows">行结束</param>
        /// <param name="style">样式</param>
        /// <param name="cStart">列起始</param>
        /// <param name="cEnd">列结束</param>
        /// <returns></returns>
        private XSSFSheet ExcelCreateRowTitle(XSSFSheet ws, XSSFWorkbook hssfworkbook, int sRows, int eRows,
            ICellStyle style, int cStart, int cEnd)
        {
            // Same row and cell creation as ExcelCreateRow, except that the first nine rows get
            // individual heights by their offset from sRows. With sRows 10, row 10 is 34.5 points,
            // row 13 is 12, and rows from 19 on fall back to 21.8.
            for (int i = sRows; i <= eRows; i++)
            {
                ws.CreateRow(i);//创建新行
                                //设置行高
                ws.GetRow(i).HeightInPoints = 
                    i == sRows ? 34.50f :
                    i == sRows + 1 ? 23.30f :
                    i == sRows + 2 ? 21.80f :
                    i == sRows + 3 ? 12.00f :
                    i == sRows + 4 ? 24.00f :
                    i == sRows + 5 ? 22.50f :
                    i == sRows + 6 ? 22.50f :
                    i == sRows + 7 ? 24.00f :
                    i == sRows + 8 ? 20.30f : 21.80f;
                // Cells from cStart to cEnd, inclusive, all receive the given style.
                for (int j = cStart; j <= cEnd; j++)
                {
                    ws.GetRow(i).CreateCell(j);
                    ws.GetRow(i).GetCell(j).CellStyle = style;//设置样式
                }
            }
            return ws;
        }
        #endregion



        #region 获取当前DataTable页的数据
        /// <summary>
        /// 获取当前DataTable页的数据
        /// </summary>
        /// <param name="dt">原始table</param>
        /// <param name="StartNum">起始行位置</param>
        /// <param name="EndNum">结束行位置</param>
        /// <returns>返回DataTable</returns>
        public static DataTable GetPageToTable(DataTable dt, int StartNum, int EndNum)
        {
            // EndNum of 0 means no paging, and the input is returned as is. Because this check
            // comes before the null check, a null dt with EndNum 0 comes back as null.
            if (EndNum == 0)
            {
                return dt;
            }
            if (dt == null)
            {
                return new DataTable();
            }
            // Copy followed by Clear gives an empty table with the same columns, so every return
            // path below yields a table with the input's schema.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // A start at or past the last row returns that empty table.
            if (StartNum >= dt.Rows.Count)
            {
                return newdt;
            }

            // EndNum is exclusive and is clamped to the row count. For example, with 25 rows,
            // StartNum 20 and EndNum 30, indexes 20 to 24 are copied, five rows.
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
                    // Values are copied column by column, by name, into a new row of the copy, so
                    // the result rows belong to newdt and not to dt.
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion
    }
}
