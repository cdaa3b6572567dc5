/*
 * Lists SSR records in a FineUIPro grid, lets users with the right permissions add, edit, view,
 * delete or mark them returned, and exports the filtered list to an Excel workbook. BindGrid is
 * the one path that loads data. It builds a parameterized SQL query from the search box, the date
 * boxes and the drop-downs, runs it, applies the grid's column filters, sets the record count and
 * binds a single page. The paging, sorting, filter, page-size, window-close, delete, return and
 * export handlers all call BindGrid, so every refresh reads the current search controls again.
 * Export rebinds with a page size large enough to hold every matching row, then copies the grid
 * rows into a template workbook.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Model;
using BLL;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using FineUIPro;

namespace FineUIPro.Web.SES
{
    public partial class SSR : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter callback is assigned on every request, before the IsPostBack check, so
            // column filtering still uses FilterDataRowItemImplement on postbacks and not only on
            // the first load.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                 // Permissions are applied before anything else on the first load. GetButtonPower
                 // only ever shows buttons, so any button the user is not granted keeps the state
                 // its markup gives it.
                 GetButtonPower();

                ////权限按钮方法
                this.btnNew.OnClientClick = Window1.GetShowReference("SSREdit.aspx") + "return false;";
                // The no-selection alert runs in the browser, so clicking Delete with no rows
                // selected never reaches btnDelete_Click.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The script reference is placed inside the confirm text so that the dialog shows
                // the live count of selected rows at the moment the user clicks.
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                this.drpContractAdmin.DataTextField = "UserName";
                this.drpContractAdmin.DataValueField = "UserId";
                // The contract admin list holds the users returned for this fixed role id.
                // UserName is shown and UserId is the value, which BindGrid compares with
                // ssr.ContractAdmin.
                this.drpContractAdmin.DataSource =   BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", true);
                this.drpContractAdmin.DataBind();
                // The literal string "null" marks the "search all" entry at index 0. BindGrid
                // skips the contract admin condition only when the selected value equals this
                // exact string.
                this.drpContractAdmin.Items.Insert(0, new ListItem("Search by Contract Admin", "null"));

               

                //初始化分页控件
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                // The first load binds with the default search controls: empty text boxes, the
                // "null" admin entry and whatever status value the markup selects.
                BindGrid();
                
            }
            else
            {
                // Filter changes made in the grid come back as a postback whose event argument is
                // "FilterChange". The data is rebound here so the new column filters are applied.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "FilterChange")
                {
                    BindGrid();
                }
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            #region 查询条件

            // WorkOrderOp and NetworkOp join their two parts with '-' only when both are present.
            // Otherwise ISNULL turns the missing part into '', so WorkOrder "4500" with Op "0010"
            // gives "4500-0010", a null Op gives "4500", and both null give ''. NotRetrunDuration
            // counts days from submission to return, or to today while no return date exists. For
            // example, a record submitted 10 days ago and not yet returned shows 10. It is NULL
            // when there is no submission date. Style 23 formats a date as yyyy-mm-dd and style 20
            // adds hh:mi:ss. WHERE 1=1 lets every optional condition below be appended as " AND
            // ...".
            string strSql = @"select ssr.[SSRId], ssr.[SES_No], 
                                    (CASE WHEN ssr.WorkOrder IS NOT NULL AND ssr.Op IS NOT NULL
		                                    THEN ssr.WorkOrder + '-' + ssr.Op
		                                    ELSE (ISNULL(ssr.WorkOrder,'') + ISNULL(ssr.Op,'')) END) AS WorkOrderOp,
                                    (CASE WHEN ssr.Network IS NOT NULL AND ssr.Nop IS NOT NULL
		                                    THEN ssr.Network + '-' + ssr.Nop
		                                    ELSE (ISNULL(ssr.Network,'') + ISNULL(ssr.Nop,'')) END) AS NetworkOp,
                                    ssr.[RequisitionerId], ssr.[RequisitionerName], 
                                    ssr.[DepartmentId], ssr.[DepartmentName], 
                                    CONVERT(varchar(10),ssr.SubmmisionDate,23) AS SubmmisionDate, 
                                    CONVERT(nvarchar(30),ssr.ReturnDate,20) AS ReturnDate, 
                                    CONVERT(nvarchar(10),ssr.CompletionDate,23) as CompletionDate, 
                                    ssr.[ContractNo], ssr.[Address],ssr.[Remark],
                                    CONVERT(nvarchar(30), ssr.InputDate,20) as InputDate,
                                    ssr.[IsRetruned],ssr.[RetrunDuration],
									(CASE WHEN ssr.SubmmisionDate IS NOT NULL THEN 
									(CASE WHEN ssr.ReturnDate IS NOT NULL THEN DATEDIFF(DAY,ssr.SubmmisionDate,ssr.ReturnDate)
									ELSE  DATEDIFF(DAY,ssr.SubmmisionDate,GETDATE()) END)
									ELSE NULL END) AS NotRetrunDuration,
                                    u.UserName AS ContractAdmin,ssr.ReturnStatus
                                from SSR ssr
								LEFT JOIN dbo.Sys_User u ON u.UserId = ssr.ContractAdmin
                                WHERE 1=1 ";
            // Every user-entered value is passed as a SqlParameter and never concatenated into
            // strSql. Only fixed condition text is added to the query string.
            List<SqlParameter> listStr = new List<SqlParameter>();




            // The SES number search is a substring match. Typing "102" wraps it as "%102%", which
            // matches "SES-1024".
            if (!string.IsNullOrEmpty(txtSES_NO.Text.Trim()))
            {
                strSql += " AND ssr.SES_No LIKE @SES_No";
                listStr.Add(new SqlParameter("@SES_No", "%" + this.txtSES_NO.Text.Trim() + "%"));
            }
            // The return date is compared as a yyyy-mm-dd string of its date part. The text box
            // value must therefore arrive in that exact form to match, and the time of day is
            // ignored.
            if (!string.IsNullOrEmpty(reternDate.Text.Trim()))
            {
                strSql += " AND CONVERT(nvarchar(10),ssr.ReturnDate,23)=@ReturnDate";
                listStr.Add(new SqlParameter("@ReturnDate", this.reternDate.Text.Trim()));
            }
            // The input date works the same way as the return date: only the yyyy-mm-dd date part
            // is compared, as a string.
            if (!string.IsNullOrEmpty(txtInputDate.Text.Trim()))
            {
                strSql += " AND CONVERT(nvarchar(10),ssr.InputDate,23)=@InputDate";
                listStr.Add(new SqlParameter("@InputDate", this.txtInputDate.Text.Trim()));
            }
            // Any value other than the "null" sentinel filters on the admin's UserId.
            if (drpContractAdmin.SelectedValue != "null")
            {
                strSql += " AND ssr.ContractAdmin=@ContractAdmin";
                listStr.Add(new SqlParameter("@ContractAdmin", this.drpContractAdmin.SelectedValue));
            }
            // A status value of "0" means no status condition. Any other selected value must equal
            // ssr.ReturnStatus.
            if (drpStatus.SelectedValue != "0")
            {
                strSql += " AND ssr.ReturnStatus=@ReturnStatus";
                listStr.Add(new SqlParameter("@ReturnStatus", this.drpStatus.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            #endregion

            // The SQL conditions narrow the rows in the database first. The grid's own column
            // filters are applied afterwards, in memory, on the returned table.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Grid1.FilteredData holds the filters the user set in the column headers. The
            // matching for each row value is decided by FilterDataRowItemImplement, which
            // Page_Load assigned.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The record count is set from the full filtered table before paging, so the pager
            // shows the total number of matches and not the size of one page.
            Grid1.RecordCount = tb.Rows.Count;

            // Only the rows for Grid1's current page index and page size are bound. The
            // RecordCount above still reflects every match.
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 表格过滤事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinding reruns the whole query, so the column filters are always applied together
            // with the current search box and drop-down conditions.
            BindGrid();
        }





        /// <summary>
        /// 自定义表格数据过滤实现方法
        /// </summary>
        /// <param name="sourceObj">数据行中参与数据过滤的源对象</param>
        /// <param name="filterOper">表格中数据过滤的操作符</param>
        /// <param name="filterObj">表格中数据过滤的条件对象</param>
        /// <param name="column">表格中数据过滤的列编号</param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string filterOper, object filterObj, string column)
        {
            // Every supported column uses the same rule. "equal" needs an exact, case-sensitive
            // string match, and "contain" needs the filter text to appear as a substring. For
            // example, source "SES-1024" with filter "102" matches under "contain" but not under
            // "equal". Any other operator, or a column not listed here such as ContractAdmin,
            // leaves match false, so that row is filtered out.
            bool match = false;
            // 0. SES_NO
            if (column == "SES_No")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                // Dates are compared as the strings the SQL produced. A SubmmisionDate filter must
                // therefore use the yyyy-mm-dd form to match with "equal", while "contain" also
                // accepts a part such as "-05".
                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }
            if (column == "WorkOrderOp")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            if (column == "NetworkOp")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 0. RequisitionerName
            if (column == "RequisitionerName")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }


            // 3. DepartmentName
            if (column == "DepartmentName")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }
            // 3. SubmmisionDate
            if (column == "SubmmisionDate")
              {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 4. CompletionDate
            if (column == "CompletionDate")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 6. ContractNo
            if (column == "ContractNo")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 7. Address
            if (column == "Address")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }
            if (column == "InputDate")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 8. NotRetrunDuration
            if (column == "NotRetrunDuration")
            {
                // NotRetrunDuration is compared through its text form, so "contain" with "1"
                // matches 1, 10 and 21 days alike.
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // 9. ReturnDate
            if (column == "ReturnDate")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }

            // ReturnStatus is compared through its string form, just like the text columns.
            if (column == "ReturnStatus")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }
            // 10. Remark
            if (column == "Remark")
            {
                string source = sourceObj.ToString();
                string filter = filterObj.ToString();

                if (filterOper == "equal" && source == filter)
                {
                    match = true;
                }
                else if (filterOper == "contain" && source.Contains(filter))
                {
                    match = true;
                }
            }


            // The column branches are independent ifs, but each tests a different column name, so
            // at most one of them can set match.
            return match;
        }


        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {

            // Deleting from the toolbar and deleting from the context menu share one
            // implementation.
            DeleteData();
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();      
        }


        private void DeleteData()
        {
            // An empty selection does nothing here: no rebind, no log entry and no message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Selected indices refer to rows of the page currently bound. The first data
                    // key holds the SSRId, which DeleteData uses to load and delete the record.
                    string SSRId = Grid1.DataKeys[rowIndex][0].ToString();
                    var ssr = BLL.SSRService.GetSSRById(SSRId);
                    // A record that can no longer be found is skipped silently. The loop carries
                    // on with the other selected rows.
                    if (ssr != null)
                    {
                        // The check is called with isShow false, so a refused delete shows no
                        // alert and the loop moves on to the next row.
                        if (judgementDelete(SSRId, false))
                        {
                            BLL.SSRService.DeleteSSRById(SSRId);
                        }
                    }
                }

                // The grid is rebound once after all deletions. One log entry and one success
                // message are written for the whole batch, whatever the number of rows actually
                // removed.
                BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete SSR");
                ShowNotify("Deleted successfully!");
            }
        }


        #endregion

        #region 分页、排序

        /// <summary>
        /// 分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored before rebinding, because BindGrid reads Grid1's page
            // index when it cuts out the page.
            Grid1.PageIndex = e.NewPageIndex;

            BindGrid();
        }

        /// <summary>
        /// 分页条数下拉框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values are used directly as the number of rows per page, so they must
            // be integer strings.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);

            BindGrid();
        }


        /// <summary>
        /// 表格排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The SQL in BindGrid has no ORDER BY. The stored field and direction take effect only
            // through code that reads them from Grid1 during binding, such as GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #endregion

        #region 事件

        /// <summary>
        /// 分页文本框回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {

            // The pager's text box triggers a full rebind with the current search conditions.
            BindGrid();
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the edit window closes makes changes saved in SSREdit.aspx show in
            // the list.
            BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit and view need a selection. When there is none, the handler alerts and returns
            // before any window opens.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // SelectedRowID gives the id of the selected row, which is passed to SSREdit.aspx in
            // the query string. The new-record button opens the same page without an id.
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SSREdit.aspx?SSRId={0}", id, "编辑 - ")));
        }

        /// <summary>
        /// 菜单编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The handler ignores its sender and event arguments, so passing null is enough to
            // reuse it from the menu.
            btnEdit_Click(null, null);
        }


        /// <summary>
        /// 表格中行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
                // Double-click opens the editor only while EnableRowDoubleClickEvent is true, and
                // GetButtonPower sets that from the "Save" permission.
                btnEdit_Click(null, null);
        }
        #endregion


        

        /// <summary>
        /// 删除判断：被其他表关联的不允许删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string errorInfos = string.Empty;

            if (!string.IsNullOrEmpty(errorInfos))
            {
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos);
                    return false;
                }

                return false;
            }
            return true;

        }


        protected void btnExport_Click(object sender, EventArgs e)
        {
            // row walks the sheet rows and col walks the columns. Both are reset for each grid
            // row.
            int row;
            int col = 0;
            // The template and the output live under File\Excel in the application root. Each
            // export writes out.xlsx into a new folder named by the current timestamp, so the
            // template itself is never written to.
            string newPath = Server.MapPath("~/") + "File\\Excel\\";
            string sourcePath = newPath + "SSR_collection.xlsx";   // 模板文件

            string currDataPath = newPath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(currDataPath))
            {
                Directory.CreateDirectory(currDataPath);
            }

            string targetPath = currDataPath + "out.xlsx";

            FileStream fs = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);
            // The template is opened read-only, and the workbook built from it is written to a
            // separate file.
            XSSFWorkbook workbook = new XSSFWorkbook(fs, false);   // XSSF针对xlsx文件  HSSF针对xls文件
            ISheet sheetSales = workbook.GetSheet("SSR_Collection");     // Sheet名称为SSR_Collection
            IDataFormat dataFmt = workbook.CreateDataFormat();
            var CellStyleStr = workbook.CreateCellStyle(); // 根据合并样式
            CellStyleStr.DataFormat = dataFmt.GetFormat("#,##0.00");
           
            ICellStyle dateType = workbook.CreateCellStyle();   // 设置样式
            // Date-only cells use the yyyy/m/d format, and the date-time cell below also shows the
            // time.
            dateType.DataFormat = dataFmt.GetFormat("yyyy/m/d"); //设置时间格式 yyyy年m月d日
            ICellStyle dateTimeType = workbook.CreateCellStyle();   // 设置样式
            dateTimeType.DataFormat = dataFmt.GetFormat("yyyy/m/d HH:mm:ss"); //设置时间格式 yyyy年m月d日HH时mm分ss秒

            XSSFFont myfont = (XSSFFont)workbook.CreateFont();
            myfont.FontName = "sans-serif";
            myfont.FontHeightInPoints = 10;

            //导出全部
            Grid1.PageSize = 1000000;
            // The grid is rebound as one very large first page, so that Grid1.Rows holds every row
            // matching the current search and column filters, not just the page on screen.
            Grid1.PageIndex = 0;

            this.BindGrid();
            if (Grid1.Rows.Count() > 0)
            {
                // Sheet row 0 is left untouched and data start at row 1. Grid row r-1 is written
                // to sheet row r, and existing template rows and cells are reused when present.
                for (row = 1; row <= Grid1.Rows.Count(); row++)
                {
                    col = 0;
                    if (sheetSales.GetRow(row) == null)  //当行为行时None时，需要先创建每一行
                    {
                        sheetSales.CreateRow(row);
                    }

                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    // Grid values 0 to 14 go to sheet columns 0 to 14 in the same order. Most are
                    // written as text through ToString.
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[0].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[1].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[2].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[3].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[4].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }

                    // Values 5 and 6 are written as real dates with the date style when non-empty.
                    // An empty value leaves the cell blank instead of failing in
                    // Convert.ToDateTime.
                    if (((object[])Grid1.Rows[row - 1].Values)[5] != null && ((object[])Grid1.Rows[row - 1].Values)[5].ToString() != "")
                    {
                        sheetSales.GetRow(row).GetCell(col).SetCellValue(Convert.ToDateTime(((object[])Grid1.Rows[row - 1].Values)[5].ToString()));
                        sheetSales.GetRow(row).GetCell(col).CellStyle = dateType;
                    }
                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    if (((object[])Grid1.Rows[row - 1].Values)[6] != null && ((object[])Grid1.Rows[row - 1].Values)[6].ToString() != "")
                    {
                        sheetSales.GetRow(row).GetCell(col).SetCellValue(Convert.ToDateTime(((object[])Grid1.Rows[row - 1].Values)[6].ToString()));
                        sheetSales.GetRow(row).GetCell(col).CellStyle = dateType;
                    }

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[7].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[8].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    // Value 9 is written as a date-time with the date-time style. It too stays
                    // blank when null or empty.
                    if (((object[])Grid1.Rows[row - 1].Values)[9] != null && ((object[])Grid1.Rows[row - 1].Values)[9].ToString() != "")
                    {
                        sheetSales.GetRow(row).GetCell(col).SetCellValue(Convert.ToDateTime(((object[])Grid1.Rows[row - 1].Values)[9].ToString()));
                        sheetSales.GetRow(row).GetCell(col).CellStyle = dateTimeType;
                    }

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[10].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[11].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }
                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[12].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }

                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[13].ToString());

                    col++;
                    if (sheetSales.GetRow(row).GetCell(col) == null)   //当列为列时None时，需要先创建每一列
                    {
                        sheetSales.GetRow(row).CreateCell(col);
                    }

                    sheetSales.GetRow(row).GetCell(col).SetCellValue(((object[])Grid1.Rows[row - 1].Values)[14].ToString());
                }
            }
           

            // Recalculation is forced so that any formulas in the template are evaluated against
            // the new data when the file is opened.
            sheetSales.ForceFormulaRecalculation = true;

            // The workbook must be written to disk and the stream closed before FileInfo reads the
            // length for the Content-Length header.
            using (FileStream _fs = File.OpenWrite(targetPath))
            {
                workbook.Write(_fs);   // 向打开的这个xls文件中写入数据 
            }
            FileInfo fileInfo = new FileInfo(targetPath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The attachment name carries the current timestamp, so each download gets its own
            // file name.
            Response.AddHeader("Content-Disposition", "attachment; filename=SSR_collection_" +
                           Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            // Response.End stops the page after the file is sent, so no page markup is appended to
            // the workbook bytes.
            Response.End();
        }

        private void GetButtonPower()
        {
            // The permission list holds the button names granted to the current user for this
            // fixed menu id. Nothing is changed when the list is empty.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "C4BDD8A5-131C-47AE-855A-01E50F004046");

            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }

                // "Save" controls both the return button and row double-click editing. Without it,
                // double-click is switched off even when "Modify" is granted.
                if (buttonList.Contains("Save"))
                {
                    this.btnReturn.Hidden = false;
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }

        /// <summary>
        /// 设置SSR单的归还状态为已归还
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // An empty selection does nothing: no save and no message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string ssrId = Grid1.DataKeys[rowIndex][0].ToString();
                    var getSSR = BLL.SSRService.GetSSRById(ssrId);
                    if (getSSR != null)
                    {
                        // Once ReturnDate is set, NotRetrunDuration for this record counts up to
                        // this moment and stops growing. The IsRetruned flag is set in the same
                        // update.
                        getSSR.ReturnDate = DateTime.Now;
                        getSSR.IsRetruned = true;
                        BLL.SSRService.UpdateSSRRetrunDate(getSSR);
                    }
                }
                // The success message is shown after the loop, even if some selected records no
                // longer existed and were skipped.
                ShowNotify("Save successfully!", FineUIPro.MessageBoxIcon.Success);
                BindGrid();
            }
        }

        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // Viewing opens the same edit page as btnEdit_Click. The only difference is the added
            // view=1 query value.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SSREdit.aspx?SSRId={0}&view=1", id, "编辑 - ")));
        }
    }
}
