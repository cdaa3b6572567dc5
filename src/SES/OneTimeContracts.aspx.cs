/*
 * Lists one-time contract records in a paged, filterable main grid and manages two kinds of file
 * attachments for each contract in a pair of tabbed child grids. Page_Load wires the header-filter
 * callback, applies the user's button rights, fills the drop-downs and binds the main grid.
 * Search, filter, sort, paging and popup-close events all lead back into BindGrid, which queries
 * the contracts view with parameterized SQL and then pages the result. Selecting a main row or
 * switching tabs stores the contract id in hdID, and the child grids and their delete, filter and
 * window-close handlers reuse that stored id. Export fills a copy of an Excel template using the
 * same search-box and discipline criteria and streams it to the browser.
 */
using BLL;
using FineUIPro;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class OneTimeContracts : PageBase
    {
        /// <summary>
        /// A new page object serves each request, so the filter callback is assigned before the
        /// IsPostBack check; the filter, paging and sort postbacks that rebind the grid need it in
        /// place. Everything inside the check runs only on the first load: button rights, drop-down
        /// contents and the initial bind. The page-size list is set to the grid's own PageSize so
        /// the two agree before the user changes either.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                this.GetButtonPower();
                BLL.DisciplineService.InitDropDownList(this.drpDisciplineId, true);
                // The signed-tab filter list and the signed-tab upload chooser are filled from the
                // same drop-list source. The handlers treat the selected value "null" as meaning
                // no file type is chosen.
                this.drpFileType2.DataTextField = "Text";
                this.drpFileType2.DataValueField = "Value";
                this.drpFileType2.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2);
                this.drpFileType2Select.DataTextField = "Text";
                this.drpFileType2Select.DataValueField = "Value";
                this.drpFileType2Select.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2Select.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2Select);
                BLL.FileTypeService.InitFileTypeDropDownList(this.drpFileType3, true);
                BLL.FileTypeService.InitFileTypeDropDownList(this.drpFileType3Select, true);
                // The New button opens the edit page with no id purely on the client, and the
                // trailing return false stops a postback. The delete confirmation embeds a client
                // script reference, so the prompt shows the live count of selected rows.
                btnNew.OnClientClick = Window1.GetShowReference("OneTimeContractsEdit.aspx") + "return false;";
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                btnDelete.ConfirmText = string.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?",
                    Grid1.GetSelectedCountReference());
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        private void BindGrid()
        {
            string strSql = @"SELECT * From View_EMC_OneTimeContracts WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtItemNumber.Text.Trim()))
            {
                strSql += " AND ItemNumber LIKE @ItemNumber";
                listStr.Add(new SqlParameter("@ItemNumber", "%" + this.txtItemNumber.Text.Trim() + "%"));
            }
            // The value "null" marks that no discipline is chosen. The condition is then left out
            // and every discipline is listed.
            if (this.drpDisciplineId.SelectedValue != "null")
            {
                strSql += " AND DisciplineId =@disciplineId";
                listStr.Add(new SqlParameter("@disciplineId", this.drpDisciplineId.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the filtered table before paging, so the pager reflects
            // every matching row and not only the current page. For example, 45 matches at page
            // size 20 give three pages, and the last page holds 5 rows.
            DataTable table = this.GetFilteredTable(Grid1.FilteredData, tb);
            Grid1.RecordCount = table.Rows.Count;
            DataTable newtable = GetPagedDataTable(Grid1, table);

            Grid1.DataSource = newtable;
            Grid1.DataBind();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// Row-level test for the grid's header filters. It returns true only when the column is
        /// one of the names below and the cell value, compared as text via ToString, either equals
        /// the filter value under "equal" or contains it under "contain". Any other column or
        /// operator returns false. For example, ItemNumber "A-1023" tested against "102" is true
        /// for contain and false for equal. Dates and the budget are matched on their string form
        /// as well.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool hasFillteredFinished = false;

            #region 过滤规则


            if (column == "ItemNumber")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "Discipline")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "ItemName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "RegistrationDate")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            if (column == "ContractAdminName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "CostEngineerName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "BuyerName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            if (column == "ProjectManagerName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "ConstructionManagerName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            if (column == "ConstructionEngineerName")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            // The budget is compared as text, so "equal" needs exactly the text the stored value
            // prints as, not just the same number.
            if (column == "TotalBudget")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }


            if (column == "PriceScheme")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            if (column == "Contractor")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }


            if (column == "DesignUnits")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            if (column == "Progress")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }


            if (column == "EndDate")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }

            if (column == "Remark")
            {
                var srcValue = sourceObj.ToString();
                var reqValue = fillteredObj.ToString();


                if (fillteredOperator == "equal" && srcValue == reqValue)
                {
                    hasFillteredFinished = true;
                }
                else if (fillteredOperator == "contain" && (srcValue.Contains(reqValue)))
                {
                    hasFillteredFinished = true;
                }
            }
            return hasFillteredFinished;
            #endregion
        }

        #region 删除数据
        /// <summary>
        /// The toolbar delete button and the context-menu delete button share DeleteData, so both
        /// follow the same cascade.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // Deletes each selected main row whose record is found and passes judgementDelete. Its
            // signed-contract attachments and contract-management attachments are removed before
            // the contract itself, so no attachment rows are left referring to a deleted contract.
            // The grid rebind, the log entry and the success notice happen once after the loop,
            // however many rows were actually removed. With no selection nothing happens and no
            // message appears.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key configured for the grid is used as the contract id for
                    // the lookups and deletes below.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var oneTimeContracts = BLL.OneTimeContractsService.GetOneTimeContractsById(rowID);
                    if (oneTimeContracts != null && judgementDelete(rowID, false))
                    {
                        // Each child set is deleted in bulk by contract id, and only when at least
                        // one child row is found for it.
                        if (BLL.OneTimeSignedContractsService.GetOneTimeSignedContractsByOneTimeId(rowID) != null)
                        {
                            BLL.OneTimeSignedContractsService.DeleteOneTimeSignedContractsList(rowID);
                        }
                        if (BLL.OneTimeContractManagementService.GetOneTimeContractManagementByOneTimeId(rowID) != null)
                        {
                            BLL.OneTimeContractManagementService.DeleteOneTimeContractManagementList(rowID);
                        }
                        BLL.OneTimeContractsService.DeleteOneTimeContractsById(rowID);
                    }
                }
                BindGrid();
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete One Time Contracts");
                ShowNotify("Deleted successfully!");

            }
        }
        #endregion

        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the new index is stored here. BindGrid then re-queries, and the paging helper
            // receives Grid1 carrying the updated index.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The drop-down values are parsed as integers, so each entry's value must be numeric.
            // The page index is left as it is when the size changes.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored on the grid before BindGrid runs again. BindGrid's SQL
            // has no ORDER BY, so the row order shown comes from the helpers that receive Grid1.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 表行事件
        /// <summary>
        /// Rebinds whenever a search box changes, using the current text and the current discipline
        /// choice.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the edit window closes makes added or changed contracts appear in
            // the list.
            BindGrid();
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Opens the edit page for Grid1.SelectedRowID, which is a single row even when several
            // rows are selected. The menu-edit and row double-click handlers call this method with
            // null arguments, which it never reads.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("OneTimeContractsEdit.aspx?oneTimeContractsId={0}", rowID, "编辑 - ")));

        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            btnEdit_Click(null, null);
        }

        /// <summary>
        /// Double-click only fires when GetButtonPower has enabled it, which it does for users
        /// holding the Save right.
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }
        #endregion

        #region 删除校验
        /// <summary>
        /// 删除判断检查
        /// </summary>
        private bool judgementDelete(string id, bool isShow)
        {
            var errInfo = string.Empty;
           

            if (string.IsNullOrEmpty(errInfo))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errInfo);
                }
                return false;
            }
        }

        #endregion

        #region 导出

        /// <summary>
        /// 导出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Writes the contract list into a copy of the Excel template and sends it as a
            // download. The workbook is saved under a folder named from the current time and then
            // streamed from disk. Only the search box and the discipline drop-down filter the
            // rows; header filters and paging do not apply, so the file can hold more rows than
            // the grid shows.
            string rootPath = Server.MapPath("~/");
            string initTemplatePath = rootPath + "File\\Excel\\OneTimeContracts.xlsx";
            string uploadfilepath = rootPath + "File\\Excel\\" + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(uploadfilepath))
            {
                Directory.CreateDirectory(uploadfilepath);
            }
            // 保存路径
            string filePath = uploadfilepath + "out.xlsx";
            #region 读取模板
            // The template must contain a sheet named OneTimeContracts. Its first row is left
            // untouched, and data starts below it.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(initTemplatePath, FileMode.Open, FileAccess.Read), false);
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("OneTimeContracts");
            // The font is applied to the item-number cells. The date style, with format yyyy/m/d,
            // is given only to cells that actually receive a date.
            NPOI.XSSF.UserModel.XSSFFont curFont = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();
            curFont.FontName = "sans-serif";
            curFont.FontHeightInPoints = 10;
            NPOI.SS.UserModel.IDataFormat dataformat = workbook.CreateDataFormat();
            NPOI.SS.UserModel.ICellStyle dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = dataformat.GetFormat("yyyy/m/d"); //定义单元格格式  
            #endregion
            // ItemNumber is text, so the descending order is by string: "2" is listed before "10".
            var table = from x in Funs.DB.View_EMC_OneTimeContracts select x;
            table = table.OrderByDescending(x => x.ItemNumber);
            if (!string.IsNullOrEmpty(this.txtItemNumber.Text.Trim()))
            {
                // This gives the same substring match on item number as BindGrid's LIKE search.
                table = table.Where(x => x.ItemNumber.Contains(this.txtItemNumber.Text.Trim()));
            }
            if (this.drpDisciplineId.SelectedValue != "null")
            {
                table = table.Where(x => x.DisciplineId == this.drpDisciplineId.SelectedValue);
            }
            var tableList = table.ToList();
            if (tableList.Count > 0)
            {
                // Rows are numbered from 1 so the template's first row is kept; three records fill
                // rows 1, 2 and 3. Rows and cells are created only when the template lacks them,
                // so any formatting already in the template is reused.
                int rowIndex = 1;
                foreach (var item in tableList)
                {
                    #region 赋值
                    // GetRow returns null for a row the template does not contain, so the row is
                    // created before any cell is touched.
                    if (sheet.GetRow(rowIndex) == null)
                    {
                        sheet.CreateRow(rowIndex);
                    }
                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(0);
                    }
                    sheet.GetRow(rowIndex).GetCell(0).SetCellValue(item.ItemNumber.ToString());
                    sheet.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(curFont);

                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(1);
                    }
                    sheet.GetRow(rowIndex).GetCell(1).SetCellValue(item.Discipline);

                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(2);
                    }
                    sheet.GetRow(rowIndex).GetCell(2).SetCellValue(item.ItemName);

                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(3);
                    }
                    // A missing registration date leaves the cell empty rather than writing a
                    // value. EndDate in column 15 is handled the same way.
                    if (item.RegistrationDate.HasValue)
                    {
                        sheet.GetRow(rowIndex).GetCell(3).SetCellValue((DateTime)item.RegistrationDate);
                        sheet.GetRow(rowIndex).GetCell(3).CellStyle = dateStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(4);
                    }
                    sheet.GetRow(rowIndex).GetCell(4).SetCellValue(item.ContractAdminName);
                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(5);
                    }
                    sheet.GetRow(rowIndex).GetCell(5).SetCellValue(item.CostEngineerName);
                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(6);
                    }
                    sheet.GetRow(rowIndex).GetCell(6).SetCellValue(item.BuyerName);
                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(7);
                    }
                    sheet.GetRow(rowIndex).GetCell(7).SetCellValue(item.ProjectManagerName);
                    if (sheet.GetRow(rowIndex).GetCell(8) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(8);
                    }
                    sheet.GetRow(rowIndex).GetCell(8).SetCellValue(item.ConstructionManagerName);
                    if (sheet.GetRow(rowIndex).GetCell(9) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(9);
                    }
                    sheet.GetRow(rowIndex).GetCell(9).SetCellValue(item.ConstructionEngineerName);
                    if (sheet.GetRow(rowIndex).GetCell(10) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(10);
                    }
                    // The budget is written via ToString, so Excel holds it as a string, not a
                    // number.
                    sheet.GetRow(rowIndex).GetCell(10).SetCellValue(item.TotalBudget.ToString());
                    if (sheet.GetRow(rowIndex).GetCell(11) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(11);
                    }
                    sheet.GetRow(rowIndex).GetCell(11).SetCellValue(item.PriceScheme);
                    if (sheet.GetRow(rowIndex).GetCell(12) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(12);
                    }
                    sheet.GetRow(rowIndex).GetCell(12).SetCellValue(item.Contractor);
                    if (sheet.GetRow(rowIndex).GetCell(13) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(13);
                    }
                    sheet.GetRow(rowIndex).GetCell(13).SetCellValue(item.DesignUnits);
                    if (sheet.GetRow(rowIndex).GetCell(14) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(14);
                    }
                    sheet.GetRow(rowIndex).GetCell(14).SetCellValue(item.Progress);
                    if (sheet.GetRow(rowIndex).GetCell(15) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(15);
                    }
                    if (item.EndDate.HasValue)
                    {
                        sheet.GetRow(rowIndex).GetCell(15).SetCellValue((DateTime)item.EndDate);
                        sheet.GetRow(rowIndex).GetCell(15).CellStyle = dateStyle;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(16) == null)
                    {
                        sheet.GetRow(rowIndex).CreateCell(16);
                    }
                    sheet.GetRow(rowIndex).GetCell(16).SetCellValue(item.Remark);
                    rowIndex++;
                    #endregion
                }
            }
            // This makes Excel recompute any template formulas when the file is opened, because
            // the values written here do not trigger recalculation.
            sheet.ForceFormulaRecalculation = true;
            using (FileStream fs = System.IO.File.OpenWrite(filePath))
            {
                // 向打开的这个xls文件中写入并保存。  
                workbook.Write(fs, false);
            }
            // The file is read back from disk so Content-Length can be set to its exact size.
            // Response.End then stops the page, so no page markup is appended to the download.
            System.IO.FileInfo info = new System.IO.FileInfo(filePath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名  
            Response.AddHeader("Content-Disposition", "attachment; filename=OneTimeContracts" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度  
            Response.AddHeader("Content-Length", info.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载  
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端  
            Response.WriteFile(info.FullName);
            // 停止页面的执行  
            Response.End();
        }

        /// <summary>
        /// 执行SQL语句并返回指定表名的数据表
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="tableName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // Runs a text SQL command against Funs.ConnString and returns the rows in a DataTable,
            // named tableName when one is given and unnamed otherwise. Parameters are attached
            // only when the array is not null; calling with no parameters passes an empty array.
            // The connection is closed in finally, so it is released even when the query throws,
            // and the exception still propagates to the caller.
            DataTable dt = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            using (SqlConnection conn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.CommandType = CommandType.Text;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(cmd);
                    adapter.Fill(dt);
                }
                finally
                {
                    conn.Close();
                }
            }
            return dt;
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the current user's button rights for this page's menu id and turns them into
            // control state. The add, modify and delete rights for the main grid and for both
            // attachment tabs only ever unhide controls; this method never hides them. Save,
            // SignedModify and ManageModify switch row double-click on or off for their grids, and
            // SignedView and ManageView show or hide their tabs. With an empty list nothing is
            // changed, so every control keeps the state declared in the markup.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))//新增
                {
                    btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))//修改
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Delete"))//删除
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
                // Row double-click on the main grid opens the edit window, and it is governed by
                // the Save right rather than by Modify.
                if (buttonList.Contains("Save"))//保存
                {
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("SignedAdd"))
                {
                    this.btnAddFile2.Hidden = false;
                }
                if (buttonList.Contains("SignedModify"))
                {
                    this.btnMenuEdit2.Hidden = false;
                    this.Grid2.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid2.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("SignedDelete"))
                {
                    this.btnMenuDelete2.Hidden = false;
                }
                if (buttonList.Contains("SignedView"))
                {
                    this.TabSigned.Hidden = false;
                }
                else
                {
                    TabSigned.Hidden = true;
                }
                if (buttonList.Contains("ManageAdd"))
                {
                    this.btnAddFile3.Hidden = false;
                }
                if (buttonList.Contains("ManageModify"))
                {
                    this.btnMenuEdit3.Hidden = false;
                    this.Grid3.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid3.EnableRowDoubleClickEvent = false;
                }
                if (buttonList.Contains("ManageDelete"))
                {
                    this.btnMenuDelete3.Hidden = false;
                }
                if (buttonList.Contains("ManageView"))
                {
                    this.TabManagement.Hidden = false;
                }
                else
                {
                    TabManagement.Hidden = true;
                }
            }
        }
        #endregion

        #region 查看项
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Works like edit but adds view=1 to the edit page's query string. Like edit, it uses
            // only the single SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("OneTimeContractsEdit.aspx?oneTimeContractsId={0}&view=1", rowID, "查看 - ")));
        }
        #endregion

        #region 附件上传
        #region 行选择事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Stores the selected contract id in hdID, which the child-grid delete, filter and
            // window-close handlers read later. It then binds only the grid of the active tab:
            // index 0 binds the signed-contract files (Grid2), and index 1 binds the
            // contract-management files (Grid3). If the selected id's record no longer exists,
            // nothing is bound and the child grid stays as it was.
            this.hdID.Text = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                var getView = BLL.OneTimeContractsService.GetOneTimeContractsById(this.hdID.Text);
                if (getView != null)
                {
                    if (this.TabStrip1.ActiveTabIndex == 0)
                    {
                        this.BindGrid2(this.hdID.Text);
                    }
                    else if (TabStrip1.ActiveTabIndex == 1)
                    {
                        this.BindGrid3(this.hdID.Text);
                    }
                }
            }
        }
        #endregion

        #region Grd2
        /// <summary>
        /// Lists the signed-contract attachments of one contract, newest upload first, optionally
        /// narrowed by the file-type filter, and then pages them. The CASE maps the stored FileType
        /// codes '1' and '2' to display labels; any other code shows as NULL because there is no
        /// ELSE. The LEFT JOIN keeps uploads whose uploader has no user record, with an empty
        /// uploader name.
        /// </summary>
        private void BindGrid2(string id)
        {
            string strSql = @"SELECT Signed.FileId, 
                                     Signed.OneTimeContractsId, 
                                     Signed.FileName, 
                                     (CASE Signed.FileType WHEN '1' THEN '合同' WHEN '2' THEN '变更的合同' END) AS FileType, 
                                     Signed.FileTypeCode, 
                                     Signed.UploadMan, 
                                     Signed.UploadDate, 
                                     Signed.Remark,
                                     Signed.AttachUrl,
                                     U.UserName AS UploadManName
                                FROM EMC_OneTimeSignedContracts AS Signed
                                LEFT JOIN Sys_User AS U ON U.UserId = Signed.UploadMan
                                WHERE Signed.OneTimeContractsId=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            if (this.drpFileType2.SelectedValue != "null")
            {
                strSql += " AND Signed.FileType=@FileType";
                listStr.Add(new SqlParameter("@FileType", this.drpFileType2.SelectedValue));
            }
            // ORDER BY is appended after the optional filter so it always ends the statement.
            strSql += " ORDER BY Signed.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // No header filtering is applied here, unlike the main grid, so RecordCount is the
            // full query count.
            Grid2.RecordCount = tb.Rows.Count;

            DataTable newtable = GetPagedDataTable(Grid2, tb);

            Grid2.DataSource = newtable;
            Grid2.DataBind();
            // After binding, each row's link text is rebuilt from the attachment path held in the
            // link's CommandArgument. Backslashes become forward slashes first, so
            // FileUpload\SES\a.pdf turns into FileUpload/SES/a.pdf, and ShowAttachment is then
            // called with the "../" prefix. Rows with an empty path keep their link text
            // unchanged.
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                var lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid2.Rows[i].FindControl("lbtnUrl1");
                string attachUrl = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(attachUrl))
                {
                    attachUrl = attachUrl.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", attachUrl);
                }
            }
        }
        #endregion

        #region Grid3
        /// <summary>
        /// Same shape as BindGrid2, but for contract-management attachments. The file-type name
        /// comes from a LEFT JOIN to Base_FileType on FileTypeId, and the filter compares
        /// FileTypeId with drpFileType3's value. A file whose FileTypeId has no match in
        /// Base_FileType is still listed, with an empty type.
        /// </summary>
        private void BindGrid3(string id)
        {
            string strSql = @"SELECT con.FileId, 
                                     con.OneTimeContractsId, 
                                     con.FileName, 
                                     con.FileTypeId, 
                                     con.FileTypeCode, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     F.FileType
                             FROM EMC_OneTimeContractManagement AS con 
                             LEFT JOIN Base_FileType AS F ON F.FileTypeId=con.FileTypeId
                             LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan 
                             WHERE con.OneTimeContractsId=@id ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@id", id));
            if (this.drpFileType3.SelectedValue != "null")
            {
                strSql += " AND con.FileTypeId=@FileType";
                listStr.Add(new SqlParameter("@FileType", this.drpFileType3.SelectedValue));
            }
            strSql += " ORDER BY con.UploadDate DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid3.RecordCount = tb.Rows.Count;

            DataTable newtable = GetPagedDataTable(Grid3, tb);

            Grid3.DataSource = newtable;
            Grid3.DataBind();
            // The link control here is lbtnUrl2; the path handling is the same as for Grid2.
            for (int i = 0; i < Grid3.Rows.Count; i++)
            {
                var lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid3.Rows[i].FindControl("lbtnUrl2");
                string attachUrl = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(attachUrl))
                {
                    attachUrl = attachUrl.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", attachUrl);
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-picks which contract's files to show when the tab changes: the selected main row if
        /// there is one, otherwise the first row on the current page, otherwise none. hdID is
        /// cleared first so a stale id from an earlier selection is not reused. Only the newly
        /// active tab's grid is bound, which is what refreshes it on every switch.
        /// </summary>
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            this.hdID.Text = string.Empty;
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                this.hdID.Text = Grid1.SelectedRowID;
            }
            else
            {
                // Grid1 holds only the paged rows, so this takes the first contract on the page
                // currently shown.
                if (Grid1.Rows.Count > 0 && !string.IsNullOrEmpty(Grid1.Rows[0].RowID))
                {
                    this.hdID.Text = Grid1.Rows[0].RowID;
                }
            }
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                var getView = BLL.OneTimeContractsService.GetOneTimeContractsById(this.hdID.Text);
                if (getView != null)
                {
                    if (this.TabStrip1.ActiveTabIndex == 0)
                    {
                        this.BindGrid2(this.hdID.Text);
                    }
                    else if (TabStrip1.ActiveTabIndex == 1)
                    {
                        this.BindGrid3(this.hdID.Text);
                    }
                }
            }
        }

        #region Tab1
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddFile2_Click(object sender, EventArgs e)
        {
            // A selected contract and a chosen file type are both required before the uploader
            // opens. The query string carries the file type as toKeyId and the contract id as
            // mainTableId, plus the SignedContracts storage path and the same menu id used for the
            // rights lookup.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select One Time Contracts Record!");
                return;
            }

            if (this.drpFileType2Select.SelectedValue == "null")
            {
                Alert.ShowInParent("Please select FileType!");
                return;
            }
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/SignedContracts&menuId={1}&mainTableId={2}",
                 this.drpFileType2Select.SelectedValue, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C", Grid1.SelectedRowID)));
        }

        protected void Grid2_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit2_Click(null, null);
        }

        /// <summary>
        /// Edit passes the attachment row's own id as toKeyId with type=edit and carries no
        /// mainTableId.
        /// </summary>
        protected void btnMenuEdit2_Click(object sender, EventArgs e)
        {
            if (Grid2.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select Signed Contracts!");
                return;
            }
            string rowID = Grid2.SelectedRowID;
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/SignedContracts&menuId={1}",
                 rowID, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")));
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete2_Click(object sender, EventArgs e)
        {
            // Deletes each selected attachment that is still found, then rebinds Grid2 for the
            // contract in hdID and writes one log entry. Only attachment rows are removed here;
            // the contract itself is left in place.
            if (Grid2.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid2.SelectedRowIndexArray)
                {
                    string rowID = Grid2.DataKeys[rowIndex][0].ToString();
                    var attachUrl = BLL.OneTimeSignedContractsService.GetOneTimeSignedContractsById(rowID);
                    if (attachUrl != null)
                    {
                        BLL.OneTimeSignedContractsService.DeleteOneTimeSignedContractsById(rowID);
                    }
                }
                // hdID, not the current Grid1 selection, decides which contract's list is
                // reloaded.
                BindGrid2(this.hdID.Text);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Signed Contracts");
                ShowNotify("Deleted successfully!");
            }
        }

        #region 类型
        /// <summary>
        /// 字段下拉选择添加点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpFileType2_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds Grid2 for the contract id held in hdID, so the new file-type filter takes
            // effect for that contract.
            BindGrid2(this.hdID.Text);
        }
        #endregion

        /// <summary>
        /// The same upload window serves both tabs, so closing it rebinds both child grids for the
        /// contract in hdID.
        /// </summary>
        protected void WindowAtt_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid2(this.hdID.Text);
            BindGrid3(this.hdID.Text);
        }
        #endregion

        #region Tab2
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddFile3_Click(object sender, EventArgs e)
        {
            // Applies the same checks as the signed-contract upload, but uses drpFileType3Select
            // and the ContractManagement storage path.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select One Time Contracts Record!");
                return;
            }

            if (this.drpFileType3Select.SelectedValue == "null")
            {
                Alert.ShowInParent("Please select FileType!");
                return;
            }
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/ContractManagement&menuId={1}&mainTableId={2}",
                 this.drpFileType3Select.SelectedValue, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C", Grid1.SelectedRowID)));

        }

        protected void Grid3_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit3_Click(null, null);
        }

        protected void btnMenuEdit3_Click(object sender, EventArgs e)
        {
            // Opens the shared uploader in edit mode with the management row's id and the
            // ContractManagement path.
            if (Grid3.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string rowID = Grid3.SelectedRowID;
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/OneTimeContracts/ContractManagement&menuId={1}",
                   rowID, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C")));
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete3_Click(object sender, EventArgs e)
        {
            // Works like the signed-file delete, but for Grid3 rows. Only contract-management
            // attachments found by id are removed, and the list is reloaded for the contract in
            // hdID.
            if (Grid3.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid3.SelectedRowIndexArray)
                {
                    string rowID = Grid3.DataKeys[rowIndex][0].ToString();
                    var attachUrl = BLL.OneTimeContractManagementService.GetOneTimeContractManagementById(rowID);
                    if (attachUrl != null)
                    {
                        BLL.OneTimeContractManagementService.DeleteOneTimeContractManagementById(rowID);
                    }
                }
                BindGrid3(this.hdID.Text);
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Contract Management");
                ShowNotify("Deleted successfully!");
            }
        }

        #region 类型
        /// <summary>
        /// 字段下拉选择添加点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpFileType3_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds Grid3 for the contract in hdID, so the new file-type filter applies to that
            // contract's files.
            BindGrid3(this.hdID.Text);
        }
        #endregion

        /// <summary>
        /// Rebinds only the management grid for the contract held in hdID.
        /// </summary>
        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid3(this.hdID.Text);
        }
        #endregion

        #endregion

    }
}
