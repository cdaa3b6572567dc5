/*
 * Shows the site job report in a paged, sortable grid filtered by the job number box, and exports
 * the same data to Excel through a template. Each grid event handler first stores its new state on
 * Grid1 (page index, page size or sort) and then calls BindGrid, which reruns Proc_SiteJobReport
 * and binds the resulting page. Export runs the same procedure without paging, fills the template
 * sheet row by row, saves the workbook into a new folder and streams it to the browser. On first
 * load the permission check decides whether the export button is shown. The static text-query
 * helper opens its own connection and uses no page state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

namespace FineUIPro.Web.Report
{
    public partial class SiteJobReport : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; postbacks rely on the grid and drop-down
            // keeping their own state.
            if (!IsPostBack)
            {
                // The permission check runs before binding so the export button's visibility is
                // settled on the first render.
                GetButtonPower();

                // Makes the page-size drop-down match the grid's configured page size before the
                // first bind.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
                
            }
        }
        #endregion
        #region 绑定
       

        /// <summary>
        /// Rebuilds the grid from scratch on every call: it runs the stored procedure and gives the
        /// grid the total row count and one page of rows.
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            //工作量清单控制号
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                // The trimmed text gets a trailing % (for example "J12" becomes "J12%"); when the
                // box is blank, no @jobNo parameter is passed at all.
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim() + "%"));
            }

          
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunProc("Proc_SiteJobReport", parameter);
            // The count comes from the full result before paging, so the pager sees the total
            // number of matching rows rather than the size of one page.
            Grid1.RecordCount = table.Rows.Count;

            // Grid1 is passed along with the full table, so the page index, page size and sort
            // stored on the grid at this point shape the page that is bound.
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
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

        #region 显示记录数
        /// <summary>
        /// 显示记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before rebinding, because BindGrid reads paging from
            // Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values must be integers; Convert.ToInt32 throws on anything else.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region Grid排序
        /// <summary>
        /// Grid排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before BindGrid, because the rebind
            // passes Grid1 to the paging step.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出Excel表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The template and each export folder live under File\Excel in the site root.
            string rootPath = Server.MapPath("~/") + "File\\Excel\\";
            string initTemplatePath = rootPath + "SiteJobReport.xlsx";
            // Each export writes into a folder named by the current time and a unique suffix, so
            // exports do not overwrite each other's out.xlsx.
            string filePath = rootPath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // The folder name includes a fresh GUID, so this check normally finds nothing and the
            // folder is created.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            string newFileName = filePath + "out.xlsx";
            // The template is only read; the filled workbook is saved under a new name, so the
            // template file stays unchanged.
            FileStream fs = new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read);
            XSSFWorkbook workbook = new XSSFWorkbook(fs, false);
            // The template must contain a sheet with exactly this name; every later write goes to
            // it.
            XSSFSheet hssfsheet = (XSSFSheet)workbook.GetSheet("SiteJobReport");

            XSSFFont headfont = (XSSFFont)workbook.CreateFont();
            headfont.FontName = "sans-serif";
            //设置字体大小
            headfont.FontHeightInPoints = 10;

            // A single date style, sharing the 10-point font, is created once and reused for all
            // four date columns.
            IDataFormat format = workbook.CreateDataFormat();
            ICellStyle cellStyle = workbook.CreateCellStyle();
            cellStyle.DataFormat = format.GetFormat("yyyy/m/d");//设置单元格格式为年月日
            cellStyle.SetFont(headfont);

            // This builds the same filter as BindGrid, but the result is not paged, so the export
            // holds every matching row and not just the visible page.
            List<SqlParameter> listStr = new List<SqlParameter>();
            //工作量清单控制号
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@jobNo", this.txtJobNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunProc("Proc_SiteJobReport", parameter);
            if (table.Rows.Count > 0)
            {
                // Sheet row 0 is left for the template's header, so data row i goes to sheet row i
                // + 1; three results fill sheet rows 1 to 3.
                int j = 1;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Rows and cells that already exist in the template are reused, which keeps
                    // their formatting; missing ones are created.
                    if (hssfsheet.GetRow(j) == null)
                    {
                        hssfsheet.CreateRow(j);
                    }
                    if (hssfsheet.GetRow(j).GetCell(0) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(0);
                    }
                    hssfsheet.GetRow(j).GetCell(0).SetCellValue(table.Rows[i]["ProjectControl_JobNo"].ToString());
                    // Styles belong to the workbook, so this changes the font of every cell that
                    // shares cell 0's template style.
                    hssfsheet.GetRow(j).GetCell(0).CellStyle.SetFont(headfont);

                    if (hssfsheet.GetRow(j).GetCell(1) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(1);
                    }
                    hssfsheet.GetRow(j).GetCell(1).SetCellValue(table.Rows[i]["ProjectControl_JobType"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(2) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(2);
                    }
                    hssfsheet.GetRow(j).GetCell(2).SetCellValue(table.Rows[i]["ProjectControl_JobTitle"].ToString());

                    // The budget cell is only created and filled when the value is non-empty, so
                    // blank budgets leave column 3 untouched.
                    if (!string.IsNullOrEmpty(table.Rows[i]["ProjectControl_OrginalBudget"].ToString()))
                    {
                        if (hssfsheet.GetRow(j).GetCell(3) == null)
                        {
                            hssfsheet.GetRow(j).CreateCell(3);
                        }
                        // The value is written as text through {0:N}; for a number this gives two
                        // decimals with group separators, for example 12345.6 becomes "12,345.60"
                        // under an en-US culture.
                        hssfsheet.GetRow(j).GetCell(3).SetCellValue(string.Format("{0:N}", table.Rows[i]["ProjectControl_OrginalBudget"]));
                    }

                    if (hssfsheet.GetRow(j).GetCell(4) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(4);
                    }
                    hssfsheet.GetRow(j).GetCell(4).SetCellValue(table.Rows[i]["ProjectControl_BUCode"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(5) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(5);
                    }
                    hssfsheet.GetRow(j).GetCell(5).SetCellValue(table.Rows[i]["ProjectControl_ConstManager"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(6) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(6);
                    }
                    hssfsheet.GetRow(j).GetCell(6).SetCellValue(table.Rows[i]["PM_General_Priority"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(7) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(7);
                    }
                    // A DBNull value turns into "" through ToString, so missing dates leave the
                    // cell blank and unstyled; present dates are parsed back from their string
                    // form and get the date style.
                    if (table.Rows[i]["CM_CC_RevisedStart"] != null && table.Rows[i]["CM_CC_RevisedStart"].ToString() != "")
                    {
                        hssfsheet.GetRow(j).GetCell(7).SetCellValue(Convert.ToDateTime(table.Rows[i]["CM_CC_RevisedStart"].ToString()));
                        hssfsheet.GetRow(j).GetCell(7).CellStyle = cellStyle;
                    }

                    if (hssfsheet.GetRow(j).GetCell(8) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(8);
                    }
                    if (table.Rows[i]["CM_CC_RevisedEnd"] != null && table.Rows[i]["CM_CC_RevisedEnd"].ToString() != "")
                    {
                        hssfsheet.GetRow(j).GetCell(8).SetCellValue(Convert.ToDateTime(table.Rows[i]["CM_CC_RevisedEnd"].ToString()));
                        hssfsheet.GetRow(j).GetCell(8).CellStyle = cellStyle;
                    }

                    if (hssfsheet.GetRow(j).GetCell(9) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(9);
                    }
                    hssfsheet.GetRow(j).GetCell(9).SetCellValue(table.Rows[i]["CM_CC_AcutalProgress"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(10) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(10);
                    }
                    if (table.Rows[i]["CM_CM_RevisedStart"] != null && table.Rows[i]["CM_CM_RevisedStart"].ToString() != "")
                    {
                        hssfsheet.GetRow(j).GetCell(10).SetCellValue(Convert.ToDateTime(table.Rows[i]["CM_CM_RevisedStart"].ToString()));
                        hssfsheet.GetRow(j).GetCell(10).CellStyle = cellStyle;
                    }

                    if (hssfsheet.GetRow(j).GetCell(11) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(11);
                    }
                    if (table.Rows[i]["CM_CM_RevisedEnd"] != null && table.Rows[i]["CM_CM_RevisedEnd"].ToString() != "")
                    {
                        hssfsheet.GetRow(j).GetCell(11).SetCellValue(Convert.ToDateTime(table.Rows[i]["CM_CM_RevisedEnd"].ToString()));
                        hssfsheet.GetRow(j).GetCell(11).CellStyle = cellStyle;
                    }

                    if (hssfsheet.GetRow(j).GetCell(12) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(12);
                    }
                    hssfsheet.GetRow(j).GetCell(12).SetCellValue(table.Rows[i]["CM_CM_AcutalProgress"].ToString());

                    if (hssfsheet.GetRow(j).GetCell(13) == null)
                    {
                        hssfsheet.GetRow(j).CreateCell(13);
                    }
                    hssfsheet.GetRow(j).GetCell(13).SetCellValue(table.Rows[i]["Schedule"].ToString());

                    j++;
                }
            }

            // This tells Excel to recalculate any template formulas when the file is opened, since
            // the cells they depend on were changed.
            hssfsheet.ForceFormulaRecalculation = true;
            // File.OpenWrite does not truncate, but the target sits in a newly created folder, so
            // the file starts empty.
            using (FileStream tempez = File.OpenWrite(newFileName))
            {
                workbook.Write(tempez, false);
            }

            // The length is read from the saved file so the Content-Length header matches the
            // bytes sent.
            FileInfo fileInfo = new FileInfo(newFileName);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = Encoding.UTF8;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P41_SiteJob_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            // Ending the response stops page processing, so no page markup is appended after the
            // file.
            Response.End();
        }

        #region 获取文本
        /// <summary>
        /// 获取文本
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="strSql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // A non-empty tableName names the returned table; otherwise it is unnamed.
            DataTable table = String.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (SqlConnection conn = new SqlConnection(BLL.Funs.ConnString))
            {
                try
                {
                    conn.Open();

                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.CommandType = CommandType.Text;
                    // An explicit null for the params array is allowed and means that no
                    // parameters are added.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    // Fill adds columns and rows to the table; a query that matches no rows still
                    // returns the table, just with no rows.
                    adapter.Fill(table);
                }
                finally
                {
                    conn.Close();
                }
            }
            return table;
        }
        #endregion
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // The user's allowed buttons are looked up for this menu's fixed identifier.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "8B7335BA-2473-4F87-8E70-4D4A897EC4DD");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    // This only un-hides the button when "Export" is granted; nothing here hides
                    // it.
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
