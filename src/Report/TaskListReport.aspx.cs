/*
 * Shows a task list report in a paged, sortable grid and exports the same rows to an Excel
 * workbook. BindGrid and btnExport_Click build the same optional filters from the department, user
 * and job number controls and run the stored procedure Proc_TaskListReport. The grid path keeps
 * the full result in memory and binds one page of it. The export path copies every row into a copy
 * of a template workbook and streams that copy as a download. Paging, page-size and sort events
 * only change Grid1 state and then rebind, while the department dropdown refills the user dropdown
 * that feeds the user filter.
 */
using BLL;
using FineUIPro;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.Report
{
    public partial class TaskListReport : PageBase
    {
        #region Load页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request: permissions decide the export button, the
            // department list is filled, and the page-size dropdown is matched to Grid1's PageSize
            // before the first bind, so later postbacks keep control state instead of resetting
            // it.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                BLL.DepartService.InitCTEDepartDropDownList(this.drpDepart, false);
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A department filter is sent only for a real choice; the "null" value and the item
            // whose text is "CTE" both mean no department filter, so the procedure gets no
            // @departId at all.
            if (this.drpDepart.SelectedValue != "null" && this.drpDepart.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@departId", this.drpDepart.SelectedValue.Trim()));
            }

            // The user filter is skipped both when nothing is selected (null) and when the "null"
            // value is selected.
            if (this.drpUser.SelectedValue != "null" && this.drpUser.SelectedValue != null)
            {
                listStr.Add(new SqlParameter("@userId", this.drpUser.SelectedValue.Trim()));
            }

            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The job number is trimmed and given a trailing %, so " J12 " is sent as "J12%";
                // empty or blank text adds no parameter.
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // Only the parameters collected above are passed, so with no choices the procedure
            // runs with none of the filters supplied.
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_TaskListReport", parameter);
            // RecordCount takes the row count of the whole result before GetPagedDataTable cuts it
            // down for Grid1, so the pager reflects every matching row, not just the bound page.
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable source = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = source;
            Grid1.DataBind();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        // 部门下拉框选择时
        protected void drpDepart_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpUser.DataValueField = "UserId";
            this.drpUser.DataTextField = "UserName";
            // Refills the user list with the chosen department's users, UserId as value and
            // UserName as text; the grid is not rebound here, so a new user filter only applies on
            // the next search or paging.
            this.drpUser.DataSource = BLL.Sys_UserService.GetUserListByDepartId(this.drpDepart.SelectedValue.Trim());
            this.drpUser.DataBind();
            Funs.FineUIPleaseSelect(this.drpUser);
        }


        #region 分页、排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The query is rerun on every page change and the requested page is cut from the fresh
            // result.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 页数变换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 needs numeric item values; the size is set on Grid1 before rebinding
            // so the paging in BindGrid uses it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are kept on Grid1, which BindGrid hands to
            // GetPagedDataTable, and the whole query is rerun.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion


        #region 导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The template TaskListReport.xlsx and every per-export folder live under File\Excel
            // in the site root.
            string path = Server.MapPath("~/") + @"File\Excel\";
            string hz = path + @"TaskListReport.xlsx";
            // Each export writes into its own folder, named by the time down to the second as 14
            // digits from "yyyyMMddHHmmss" and a unique suffix.
            string filePath = path + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            if (!System.IO.Directory.Exists(filePath))
            {
                System.IO.Directory.CreateDirectory(filePath);
            }

            // The filled workbook is saved as out.xlsx in the new folder; the template is only
            // opened for reading, so it stays unchanged between exports.
            string newUrl = filePath + @"out.xlsx";
            System.IO.FileStream files = new System.IO.FileStream(hz, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            IWorkbook workbook = new XSSFWorkbook(files, false);
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("TaskList");
            XSSFFont displayFont = (XSSFFont)workbook.CreateFont();
            displayFont.FontName = "sans-serif";
            displayFont.FontHeightInPoints = 10;

            IDataFormat format = workbook.CreateDataFormat();
            ICellStyle dataStyle = workbook.CreateCellStyle();
            // This date format, yyyy/m/d, is given only to the receive-date cells that get a
            // value.
            dataStyle.DataFormat = format.GetFormat("yyyy/m/d");

            // Filters are built exactly as in BindGrid, so the export holds the same rows as the
            // grid, but all of them rather than one page.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (this.drpDepart.SelectedValue != "null" && this.drpDepart.SelectedItem.Text != "CTE")
            {
                listStr.Add(new SqlParameter("@departId", this.drpDepart.SelectedValue.Trim()));
            }

            if (this.drpUser.SelectedValue != "null" && this.drpUser.SelectedValue != null)
            {
                listStr.Add(new SqlParameter("@userId", this.drpUser.SelectedValue.Trim()));
            }

            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc("Proc_TaskListReport", parameter);
            if (tb.Rows.Count > 0)
            {
                // n is the sheet row index and starts at 1, leaving row 0 as the template has it;
                // row i of tb goes to sheet row i + 1.
                int n = 1;
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Rows and cells are created only when the template lacks them, so existing
                    // template cells keep their own styles.
                    if (sheet.GetRow(n) == null)
                    {
                        sheet.CreateRow(n);
                    }

                    if (sheet.GetRow(n).GetCell(0) == null)
                    {
                        sheet.GetRow(n).CreateCell(0);
                    }

                    sheet.GetRow(n).GetCell(0).SetCellValue(tb.Rows[i]["ProjectControl_JobNo"].ToString());
                    sheet.GetRow(n).GetCell(0).CellStyle.SetFont(displayFont);
                    if (sheet.GetRow(n).GetCell(1) == null)
                    {
                        sheet.GetRow(n).CreateCell(1);
                    }

                    sheet.GetRow(n).GetCell(1).SetCellValue(tb.Rows[i]["ProjectControl_JobTitle"].ToString());
                    if (sheet.GetRow(n).GetCell(2) == null)
                    {
                        sheet.GetRow(n).CreateCell(2);
                    }

                    // The receive date is written only when the column has text; otherwise cell 2
                    // stays blank and unstyled. Convert.ToDateTime parses that text with the
                    // server's current culture.
                    if (tb.Rows[i]["PM_MA_JobReveive"] != null && tb.Rows[i]["PM_MA_JobReveive"].ToString() != "")
                    {
                        sheet.GetRow(n).GetCell(2).SetCellValue(Convert.ToDateTime(tb.Rows[i]["PM_MA_JobReveive"].ToString()));
                        sheet.GetRow(n).GetCell(2).CellStyle = dataStyle;
                    }

                    if (sheet.GetRow(n).GetCell(3) == null)
                    {
                        sheet.GetRow(n).CreateCell(3);
                    }

                    sheet.GetRow(n).GetCell(3).SetCellValue(Convert.ToDouble(tb.Rows[i]["PlanManHours"]));
                    if (sheet.GetRow(n).GetCell(4) == null)
                    {
                        sheet.GetRow(n).CreateCell(4);
                    }

                    sheet.GetRow(n).GetCell(4).SetCellValue(Convert.ToDouble(tb.Rows[i]["ActualManHours"]));
                    n++;
                }
            }

            // Asks Excel to recalculate any template formulas on open, since values were changed
            // by code.
            sheet.ForceFormulaRecalculation = true;
            // The using block closes out.xlsx before its length is read for the Content-Length
            // header.
            using (System.IO.FileStream writefile = System.IO.File.OpenWrite(newUrl))
            {
                workbook.Write(writefile, false);
            }

            System.IO.FileInfo DownloadFile = new System.IO.FileInfo(newUrl);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=P13_TaskList_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));

            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", DownloadFile.Length.ToString());

            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";

            // 把文件流发送到客户端
            Response.WriteFile(DownloadFile.FullName);

            // 停止页面的执行
            Response.End();
        }
        #endregion


        #region 执行返回值为table的SQL语句
        /// <summary>
        /// 执行返回值为Table的sql语句
        /// </summary>
        /// <param name="strSql">sql语句</param>
        /// <returns>表</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // An empty or null tableName gives an unnamed table; the command runs as plain text
            // and parameters are added only when the array is not null. The finally closes the
            // connection even if Fill throws, and the exception still reaches the caller.
            DataTable dt = string.IsNullOrEmpty(tableName) ? (new DataTable()) : (new DataTable(tableName));
            using (SqlConnection cn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, cn);
                    cmd.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }

                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    sda.Fill(dt);
                }
                finally
                {
                    cn.Close();
                }
            }

            return dt;
        }
        #endregion

        #region 获取按钮权限
        private void GetButtonPower()
        {
            // Gets the buttons the current user may use under this page's fixed permission
            // identifier; the export button is only ever shown here, never hidden, so without
            // "Export" it keeps its existing visibility.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "739DE271-D915-49AB-A226-B9DAB3167924");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
