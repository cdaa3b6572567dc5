/*
 * Lists contractor records in a paged grid with name and vendor-number filters, and lets the user
 * add, edit, delete and export them to Excel. Every search, paging, save, delete and export step
 * reloads the grid through BindGrid. Selecting a row or using the edit menu loads that record into
 * the side form and stores its id in hfFormID. Save and the form's Delete read that id: an empty
 * hfFormID makes Save insert, a filled one makes it update. Button visibility is set once on first
 * load from the user's permission list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    public partial class ContractorList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. On postbacks the grid is rebuilt by whichever
            // event handler fired, so binding here as well would bind twice per event.
            if (!IsPostBack)
            {
                GetButtonPower();
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #region 绑定Grid
        private void BindGrid()
        {
            // The computed Contractor column joins the two name columns. When one is NULL the
            // other is shown, or empty text if both are. Otherwise they are concatenated with no
            // separator, so 'Acme' and 'Ltd' display as 'AcmeLtd'. WHERE 1=1 lets each optional
            // filter below be appended with AND.
            string strSql = @"SELECT contractor.ContractorId, 
                                     contractor.VendorNumber, 
                                     (CASE WHEN contractor.Contractor IS NULL THEN ISNULL(contractor.ContractorCN,'')
											ELSE (CASE WHEN contractor.ContractorCN IS NULL THEN ISNULL(contractor.Contractor,'')
										ELSE (ISNULL(contractor.Contractor,'') + ISNULL(contractor.ContractorCN,'')) END) END)AS Contractor,
                                        contractor.ContractorShortName
                               FROM Base_Contractor AS contractor WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The name filter matches either name column with one parameter used twice. The
            // trimmed input is wrapped in %, so 'cme' matches 'Acme'. Blank or whitespace-only
            // input adds no condition.
            if (!string.IsNullOrEmpty(this.txtContractorCode.Text.Trim()))
            {
                strSql += " AND (contractor.ContractorCN LIKE @Contractor OR contractor.Contractor LIKE @Contractor)";
                listStr.Add(new SqlParameter("@Contractor", "%" + this.txtContractorCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtVendorNum.Text.Trim()))
            {
                strSql += " AND contractor.VendorNumber LIKE @VendorNumber";
                listStr.Add(new SqlParameter("@VendorNumber", "%" + this.txtVendorNum.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole filtered result is read and RecordCount gets its full row count, so the
            // pager shows the total. GetPagedDataTable then takes the rows for Grid1's current
            // PageIndex and PageSize, so paging happens after the query, not in SQL.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be set before rebinding because BindGrid pages by the grid's
            // PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #region 删除事件 
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record currently loaded in the form, then clears hfFormID so a following
            // Save adds a new record instead of updating the deleted one.
            BLL.ContractorService.DeleteContractorById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor");
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }
        #endregion

        #region 顶部工具栏的删除
        /// <summary>
        /// 顶部菜单明细删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Indices refer to rows of the bound page, and DataKeys maps each to its record id.
            // Each record is deleted and logged on its own. With nothing selected, nothing is
            // deleted and the grid is not rebound.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.ContractorService.DeleteContractorById(id);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor");
                }
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 顶部菜单明细编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }
        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // Several rows may be selected, but only SelectedRowID is loaded into the form.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.Base_Contractor table = BLL.ContractorService.GetContractorById(id);
            // If the id does not resolve to a record, the form and hfFormID keep their previous
            // values. Otherwise the id goes into hfFormID so Save updates this record and Delete
            // removes it.
            if (table != null)
            {
                this.txtVendorNumber.Text = table.VendorNumber;
                this.txtContractor.Text = table.Contractor;
                this.txtContractorCN.Text = table.ContractorCN;
                this.txtContractorShortName.Text = table.ContractorShortName;
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据（新增、编辑）
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string formId = this.hfFormID.Text;
            Model.Base_Contractor newtable = new Model.Base_Contractor();
            newtable.VendorNumber = this.txtVendorNumber.Text.Trim(); 
            newtable.Contractor = this.txtContractor.Text.Trim();
            newtable.ContractorCN = this.txtContractorCN.Text.Trim();
            newtable.ContractorShortName = this.txtContractorShortName.Text.Trim();
            // The contractor name is checked first, then the vendor number, each passed with the
            // current form id. The first hit shows a warning and returns before anything is
            // written.
            if (BLL.ContractorService.IsExitContractor(this.txtContractor.Text.Trim(), formId))
            {
                this.ShowNotify("The contractor already exists！", MessageBoxIcon.Warning);
                return;
            }
            if (BLL.ContractorService.IsExitVendor(this.txtVendorNumber.Text.Trim(), formId))
            {
                this.ShowNotify("The Vendor already exists！", MessageBoxIcon.Warning);
                return;
            }
            // An empty hfFormID means add mode, set by btnNew_Click or after a delete, and a new
            // id is generated. Otherwise the record with that id is overwritten with all four form
            // fields.
            if (string.IsNullOrEmpty(formId))
            {
                newtable.ContractorId = SQLHelper.GetNewID(typeof(Model.Base_Contractor));
                BLL.ContractorService.AddContractor(newtable);
                this.BindGrid();
                this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Contractor");
            }
            else
            {
                newtable.ContractorId = formId;
                BLL.ContractorService.UpdateContractor(newtable);
                this.BindGrid();
                this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Contractor");
            }
        }

        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮状态
        /// </summary>
        private void GetButtonPower()
        {
            // Buttons are only ever un-hidden here, so a permission missing from the list leaves
            // that button as the page markup sets it, and an empty list changes nothing. The
            // Delete permission reveals both the form and toolbar delete buttons.
            List<string> spList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "DC7D58FF-37B3-4C01-B75E-74E5B9990D4D");
            if (spList.Count() > 0)
            {
                if (spList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }

                if (spList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }

                if (spList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

                if (spList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 表格行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clearing hfFormID puts the form into add mode for the next Save. Delete is disabled
            // since no record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtVendorNumber.Text = string.Empty;
            this.txtContractor.Text = string.Empty;
            this.txtContractorCN.Text = string.Empty;
            this.txtContractorShortName.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Puts up to 10000 filtered rows on page 0 and rebinds, so Grid1.Rows holds the data
            // to export and not just the visible page.
            Grid1.PageSize = 10000;
            Grid1.PageIndex = 0;
            this.BindGrid();
            // Reads the template Contractor.xlsx and writes the filled copy into a new subfolder
            // named by the current timestamp, so the template file itself is only read.
            string tempfilepath = Server.MapPath("~/") + "File\\Excel\\";
            string filePath = tempfilepath + "Contractor.xlsx";
            string path = tempfilepath + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filePathUrl = path + "out.xls";
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(filePath, FileMode.Open, FileAccess.Read), false);
            NPOI.XSSF.UserModel.XSSFSheet sheet = ((NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("Sheet1"));
            NPOI.SS.UserModel.IFont font12 = workbook.CreateFont();
            font12.FontHeightInPoints = 11;
            font12.IsBold = false;
            font12.FontName = "Arial";
            NPOI.SS.UserModel.ICellStyle style1 = workbook.CreateCellStyle();
            style1.SetFont(font12);
            NPOI.SS.UserModel.ICellStyle style11 = workbook.CreateCellStyle();
            style11.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style11.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            style11.SetFont(font12);
            NPOI.XSSF.UserModel.XSSFCellStyle styleBg = ((NPOI.XSSF.UserModel.XSSFCellStyle)workbook.CreateCellStyle());
            styleBg.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            NPOI.XSSF.UserModel.XSSFColor myColor = new NPOI.XSSF.UserModel.XSSFColor();
            byte[] rgb = new byte[3] { 255, 192, 203 };
            myColor.SetRgb(rgb);
            styleBg.SetFillForegroundColor(myColor);
            styleBg.SetFont(font12);
            if (Grid1.Rows.Count > 0)
            {
                // Data starts at sheet row 1, leaving template row 0 as it is. Rows and cells are
                // created only where the template lacks them. Column 0 gets a running number as
                // text (1, 2, …), and columns 1 to 3 get grid values 1 to 3 as text. Only the
                // first two columns get style1.
                int row = 1;
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    if (sheet.GetRow(row) == null)
                    {
                        sheet.CreateRow(row);
                    }
                    if (sheet.GetRow(row).GetCell(0) == null)
                    {
                        sheet.GetRow(row).CreateCell(0);
                    }
                    sheet.GetRow(row).GetCell(0).SetCellValue((row).ToString());
                    sheet.GetRow(row).GetCell(0).CellStyle = style1;
                    if (sheet.GetRow(row).GetCell(1) == null)
                    {
                        sheet.GetRow(row).CreateCell(1);
                    }
                    sheet.GetRow(row).GetCell(1).SetCellValue(Grid1.Rows[i].Values[1].ToString());
                    sheet.GetRow(row).GetCell(1).CellStyle = style1;
                    if (sheet.GetRow(row).GetCell(2) == null)
                    {
                        sheet.GetRow(row).CreateCell(2);
                    }
                    sheet.GetRow(row).GetCell(2).SetCellValue(Grid1.Rows[i].Values[2].ToString());
                    if (sheet.GetRow(row).GetCell(3) == null)
                    {
                        sheet.GetRow(row).CreateCell(3);
                    }
                    sheet.GetRow(row).GetCell(3).SetCellValue(Grid1.Rows[i].Values[3].ToString());
                    row++;
                }
            }
            // Makes spreadsheet applications recalculate any template formulas on opening, since
            // the values beneath them changed.
            sheet.ForceFormulaRecalculation = true;
            using (FileStream fs = File.OpenWrite(filePathUrl))
            {
                workbook.Write(fs, false);
            }
            FileInfo fileUrl = new FileInfo(filePathUrl);
            // Sends the saved file as a download named Contractor plus a timestamp. Response.End
            // stops the request so no page markup follows the file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.AddHeader("Content-Disposition", "attachment; filename=Contractor" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileUrl.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileUrl.FullName);
            Response.End();
        }

    }
}
