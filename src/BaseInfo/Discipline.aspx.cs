/*
 * Maintains discipline records: a grid lists each discipline with its two name fields merged into
 * one column, and a form edits the selected row. Selecting a row fills the form and keeps its id
 * in hfFormID. Save updates that id or, when the field is empty, inserts a new record, then resets
 * the form. Delete acts on hfFormID, while the context menu deletes every selected grid row.
 * Export rebinds the grid with a large page, writes its rows into a copy of an Excel template and
 * sends that copy to the browser.
 */
using BLL;
using BLL.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Collections.Generic;
using System.Linq;
namespace FineUIPro.Web.BaseInfo
{
    public partial class Discipline : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Permissions, page size and the first bind run only on the first request, so later
            // postbacks keep the user's paging and form state.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The displayed Discipline merges both name columns: a null column is skipped,
            // otherwise the two are concatenated, so "ABC" and "XYZ" become "ABCXYZ". When both
            // are null, the result is null.
            string strSql = @"SELECT dep.DisciplineId,dep.Remark,
                                    (CASE WHEN dep.Discipline IS NULL THEN dep.DisciplineCN
                                          WHEN dep.DisciplineCN IS NULL THEN dep.Discipline
	                                      ELSE dep.Discipline+dep.DisciplineCN END) as Discipline
                               FROM dbo.Base_Discipline AS dep WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // One parameter filters both name columns; the box is tested untrimmed but the value
            // is sent trimmed, so text of only spaces becomes the pattern "%%", which matches any
            // non-null name.
            if (!string.IsNullOrEmpty(this.txtDisciplineS.Text))
            {
                strSql += " AND (dep.Discipline LIKE @Discipline OR dep.DisciplineCN LIKE @Discipline)";
                listStr.Add(new SqlParameter("@Discipline", "%" + this.txtDisciplineS.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the full result size, set before GetPagedDataTable cuts out the
            // current page, so the pager knows the total.
            Grid1.RecordCount = source.Rows.Count;

            var table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 修改数据
        #region 表格分页、排序
        /// <summary>
        /// 表格分页
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The index is stored before rebinding because BindGrid reads it to pick the page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // Rebinds using the current search text and page settings.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 页码下拉选择
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen size becomes Grid1.PageSize; choosing 20, for example, makes each page
            // hold up to 20 rows.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 选行双击事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row loads it into the form, the same path the Modify menu item takes.
            EditData();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record EditData put in hfFormID, then clears the id so the next Save
            // inserts.
            BLL.DisciplineService.DeleteDisciplineById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Discipline");
            this.hfFormID.Text = string.Empty;
            this.BindGrid();

        }

        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no selection nothing changes; otherwise the record for each selected row's
            // first data key is deleted and logged, with one rebind after the loop.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowId = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.DisciplineService.DeleteDisciplineById(rowId);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Discipline");
                }

                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 右键菜单修改事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // A warning replaces the edit when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            // Only SelectedRowID is loaded, even when several rows are selected.
            string rowID = Grid1.SelectedRowID;
            Model.Base_Discipline sort = BLL.DisciplineService.GetDisciplineById(rowID);
            if (sort != null)
            {
                this.txtDiscipline.Text = sort.Discipline;
                this.txtDisciplineCN.Text = sort.DisciplineCN;
                this.txtRemark.Text = sort.Remark;
                // Keeping the id in hfFormID marks the form as editing this record for Save and
                // Delete.
                this.hfFormID.Text = rowID;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string rowID = this.hfFormID.Text;
            // Only the Discipline text is checked for duplicates, and DisciplineCN is not; the
            // current id is passed so an edited record can keep its own value.
            if (!BLL.DisciplineService.IsExitDiscipline(this.txtDiscipline.Text.Trim(), rowID))
            {
                Model.Base_Discipline sort = new Model.Base_Discipline
                {
                    Discipline = this.txtDiscipline.Text.Trim(),
                    DisciplineCN = this.txtDisciplineCN.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };

                // An empty hfFormID means insert with a newly generated id; otherwise the record
                // with the stored id is updated.
                if (string.IsNullOrEmpty(rowID))
                {
                    sort.DisciplineId = SQLHelper.GetNewID(typeof(Model.Base_Discipline));
                    BLL.DisciplineService.AddDiscipline(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Discipline");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    sort.DisciplineId = rowID;
                    BLL.DisciplineService.UpdateDiscipline(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Discipline");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                // The form controls are reset after a successful save, before the grid is rebound.
                SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                ShowNotify("The discipline entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the button names the current user may use on the menu identified by this
            // constant; buttons are only un-hidden here and never hidden.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "50E1351A-9D3C-4E23-A005-12537DF1574C");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }

                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }

                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

                // The Delete right un-hides both the form button and the context-menu item.
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clearing hfFormID puts the form in insert mode, and Delete is disabled because no
            // record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtDiscipline.Text = string.Empty;
            this.txtDisciplineCN.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;

        }
        #endregion

        #region 导出数据
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // 1.设置总记录数
            Grid1.PageSize = 10000;
            // With the page size set to 10000 and page 0 chosen, BindGrid puts up to 10000 rows
            // into Grid1, and the loop below reads those rows instead of querying again.
            Grid1.PageIndex = 0;
            this.BindGrid();

            string rootPath = Server.MapPath("~/");
            // The template Discipline.xlsx is opened for reading only, and the filled copy is
            // written as out.xls in a new folder named after the current time.
            string initFullPath = rootPath + "File\\Excel\\";

            string docPath = initFullPath + "Discipline.xlsx";
            // The folder name has second resolution, so exports made in different seconds get
            // separate folders.
            string newFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss");
            string DataName = initFullPath + newFileName + "\\";
            if (!Directory.Exists(DataName))
            {
                Directory.CreateDirectory(DataName);
            }
            string newFile = DataName + "out.xls";

            FileStream myFile = new FileStream(docPath, FileMode.Open, FileAccess.Read);
            NPOI.XSSF.UserModel.XSSFWorkbook wk = new NPOI.XSSF.UserModel.XSSFWorkbook(myFile);
            // Rows are written into the template's sheet named Sheet1.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)wk.GetSheet("Sheet1");

            NPOI.SS.UserModel.IFont fontContent = wk.CreateFont();
            fontContent.FontHeightInPoints = 11;
            fontContent.IsBold = false;
            fontContent.FontName = "Arial";
            NPOI.SS.UserModel.ICellStyle styleContent = wk.CreateCellStyle();
            styleContent.SetFont(fontContent);
            NPOI.SS.UserModel.ICellStyle styleContentCenter = wk.CreateCellStyle();
            styleContentCenter.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleContentCenter.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleContentCenter.SetFont(fontContent);

            NPOI.XSSF.UserModel.XSSFCellStyle styleColor = (NPOI.XSSF.UserModel.XSSFCellStyle)wk.CreateCellStyle();
            styleColor.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            NPOI.XSSF.UserModel.XSSFColor MyColor = new NPOI.XSSF.UserModel.XSSFColor();
            byte[] rgb = { 255, 192, 203 };
            MyColor.SetRgb(rgb);// 粉红色
            styleColor.SetFillForegroundColor(MyColor);
            styleColor.SetFont(fontContent);
            if (this.Grid1.Rows.Count > 0)
            {
                // Writing starts at sheet row 1, leaving the template's row 0 untouched; column 0
                // gets a running number that starts at 1.
                int beginRow = 1;
                for (int j = 0; j < this.Grid1.Rows.Count; j++)
                {
                    // A row or cell is created only when the template lacks it, so an existing
                    // template cell keeps its place.
                    if (sheet.GetRow(beginRow) == null)
                    {
                        sheet.CreateRow(beginRow);
                    }
                    if (sheet.GetRow(beginRow).GetCell(0) == null)
                    {
                        sheet.GetRow(beginRow).CreateCell(0);
                    }
                    sheet.GetRow(beginRow).GetCell(0).SetCellValue((beginRow).ToString());
                    sheet.GetRow(beginRow).GetCell(0).CellStyle = styleContent;
                    if (sheet.GetRow(beginRow).GetCell(1) == null)
                    {
                        sheet.GetRow(beginRow).CreateCell(1);
                    }
                    // Columns 1 and 2 take the grid row's values at positions 1 and 2, written as
                    // text.
                    sheet.GetRow(beginRow).GetCell(1).SetCellValue(this.Grid1.Rows[j].Values[1].ToString());
                    sheet.GetRow(beginRow).GetCell(1).CellStyle = styleContent;
                    if (sheet.GetRow(beginRow).GetCell(2) == null)
                    {
                        sheet.GetRow(beginRow).CreateCell(2);
                    }
                    sheet.GetRow(beginRow).GetCell(2).SetCellValue(this.Grid1.Rows[j].Values[2].ToString());
                    beginRow++;
                }
            }
            // Formula recalculation is forced so any formulas in the template update when the file
            // is opened.
            sheet.ForceFormulaRecalculation = true;
            // The workbook is written and the stream closed before FileInfo measures the file's
            // length.
            using (FileStream fs = File.OpenWrite(newFile))
            {
                wk.Write(fs);//向打开的这个xls文件中写入并保存。
            }
            FileInfo fi = new FileInfo(newFile);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.UTF8Encoding.UTF8;
            // The download is named Discipline plus a fresh timestamp and .xlsx, separate from the
            // out.xls name on disk.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "Discipline"
                + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fi.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fi.FullName);
            // Response.End stops the page so nothing else is appended after the file content.
            Response.End();
        }
        #endregion
    }
}
