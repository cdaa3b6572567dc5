/*
 * Backs a list page of contractor safety punishment records taken from View_EMC_Punishment where
 * Flag is '1'. On first load it shows buttons by the user's permissions, fills the contract-admin
 * filter and binds the grid. BindGrid turns the FO_NO text, the chosen admin and a picked month
 * into a parameterized query, then pages the result into Grid1. Search, paging, sorting, deletion
 * and closing the edit window all refresh the grid through BindGrid. New, edit and view open
 * CSafePunishEdit.aspx in Window1, while other handlers mail the unsent punishments and export the
 * filtered rows into an Excel template.
 */
using System;
using System.Data;
using System.Linq;
using FineUIPro;
using System.Data.SqlClient;
using BLL;
using System.Collections.Generic;
using System.Collections.Specialized;
using BLL.SendEmail;

namespace FineUIPro.Web.SES
{
    public partial class CSafePunish : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, because postbacks keep control state and
            // rebinding here would reset the filters and the grid page.
            if (!IsPostBack)
            {
                //绑定功能按钮权限
                GetButtonPower();

                // The New button opens the edit page in the browser, and "return false;" stops the
                // click from also posting back to the server.
                this.btnNew.OnClientClick = Window1.GetShowReference("CSafePunishEdit.aspx") + "return false;";
                // With no row selected, the browser shows an alert instead of posting back; with a
                // selection, the confirm text below asks before the server handler runs.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", this.Grid1.GetSelectedCountReference());

                // The admin filter offers only admins that already have a Flag '1' record with a
                // non-null admin id. Distinct on the bound query removes repeats of the same id
                // and name pair.
                var getV = from x in Funs.DB.View_EMC_Punishment                    
                           where x.Flag == "1" && x.Contract_AdminId != null
                           orderby x.Contract_Admin
                           select new { x.Contract_AdminId, x.Contract_Admin };
                this.drpContractAdmin.DataValueField = "Contract_AdminId";
                this.drpContractAdmin.DataTextField = "Contract_Admin";
                this.drpContractAdmin.DataSource = getV.Distinct();
                this.drpContractAdmin.DataBind();
                
                // Runs after DataBind so it works on the freshly bound items; Window1_Close
                // repeats the same order.
                Funs.FineUIPleaseSelect(this.drpContractAdmin);

                // Keeps the page-size dropdown in step with the grid's current PageSize, so the
                // first value shown matches the grid.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Each filter below appends an AND clause together with a matching SqlParameter, so
            // user input reaches the SQL only through parameters.
            string strSql = @"SELECT * FROM dbo.View_EMC_Punishment WHERE Flag='1' ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Empty or whitespace text adds no filter; otherwise the match is a contains match, so
            // "12" becomes "%12%" and matches "FO-0123".
            if (!string.IsNullOrEmpty(this.txtFO_NO.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.txtFO_NO.Text.Trim() + "%"));
            }
            // The string "null" is treated the same as a real null, and both mean no admin filter.
            if (this.drpContractAdmin.SelectedValue != "null" && this.drpContractAdmin.SelectedValue != null)
            {
                strSql += " AND Contract_AdminId = @Contract_AdminId";
                listStr.Add(new SqlParameter("@Contract_AdminId", this.drpContractAdmin.SelectedValue));
            }
            // The picker text plus "-01" must parse as a date, so a year-month value becomes the
            // first day of that month; Convert.ToDateTime throws if it does not parse.
            if (!string.IsNullOrEmpty(this.txtPunishDate.Text))
            {
                DateTime startMonth = Convert.ToDateTime(this.txtPunishDate.Text + "-01");
                DateTime endMonth = startMonth.AddMonths(1);

                strSql += " AND PunishDate >= @StartDate";
                listStr.Add(new SqlParameter("@StartDate", startMonth));

                // The upper bound is exclusive at the first day of the next month, so records with
                // a time on the last day of the month still match and the next month's first day
                // does not.
                strSql += " AND PunishDate < @EndDate"; 
                listStr.Add(new SqlParameter("@EndDate", endMonth));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole filtered result is loaded into memory, and paging happens afterwards on
            // this table.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount gets the full row count before paging, so the pager can show the total
            // number of pages.
            Grid1.RecordCount = tb.Rows.Count;
            // Returns only the rows for Grid1's current PageIndex and PageSize, which the paging
            // handlers set before they call BindGrid.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 编辑
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The check runs on the server, so edit requests sent from the context menu or a
            // double-click are also refused when nothing is selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // Only SelectedRowID is used, so when several rows are selected just one of them is
            // opened.
            string id = Grid1.SelectedRowID;
            // Opens the record in Window1 through the punishmentId query value; closing the window
            // fires Window1_Close, which refreshes the grid and the admin list.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CSafePunishEdit.aspx?punishmentId={0}", id, "编辑 - ")));
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The toolbar handler ignores sender and e, so the context-menu item and the row
            // double-click can reuse it by passing null.
            this.btnEdit_Click(null, null);
        }

        #endregion

        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }

        #region 删除
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item both go through DeleteData.
            this.DeleteData();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // With no selection this does nothing and shows no message; the client-side alert on
            // the toolbar button normally catches that case first.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // DataKeys[rowIndex][0] holds the record id; the index refers to a row on the
                    // current page.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    var studentRectification = BLL.PunishmentService.GetPunishmentById(id);
                    // Records that can no longer be loaded are skipped. Passing false to
                    // judgementDelete means a refusal shows no alert for each row.
                    if (studentRectification != null && judgementDelete(id, false))
                    {
                        BLL.PunishmentService.DeletePunishmentById(id);                      
                    }
                }
                // The grid refresh, the log entry and the notice each run once per click, however
                // many rows were actually deleted.
                BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor Safety Punishment");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion   
        
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void btnEmail_Click(object sender, EventArgs e)
        {
            // Candidates are Flag '1' records whose EmailIsSend holds the view's not-sent text and
            // whose CreateDate is not later than now.
            var getV = from x in Funs.DB.View_EMC_Punishment
                       where x.Flag == "1" && x.EmailIsSend == "否" && x.CreateDate <= DateTime.Now
                       select x;
            // The list is built once, so the same records feed both the mail and the sent-flag
            // updates that follow.
            List<Model.View_EMC_Punishment> punishments = getV.ToList();
            if (punishments.Count() > 0)
            {
                // The sender settings come from one fixed Email_Pop row. If that row is missing,
                // the method returns without any message to the user.
                Model.Email_Pop emailPop = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                if (emailPop == null)
                {
                    return;
                }
                string[] sArray = null;
                // CC and BCC stay empty, and dateTime carries the time of sending into the mail
                // call.
                string CC = string.Empty;
                string BCC = string.Empty;
                string dateTime = string.Empty;
                string attachUrl = string.Empty;
                string[] sArrayJSFS = null;
                string mess;
                string qd;
                dateTime = DateTime.Now.ToString();

                // The template is found by a fragment of its name; if nothing matches, the method
                // ends with no message to the user.
                var getSendEmail = Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("违规扣款通知"));
                if (getSendEmail.Count() > 0)
                {
                    // Recipients are fetched twice with the flags "0" and "1". Addresses from the
                    // first list go into sArray and those from the second into sArrayJSFS, and
                    // null addresses are dropped from both.
                    List<Model.Email_ToPeople> zss = SendEmailTemplateService.GetSenderTopeopleList(getSendEmail.First().EmailId, "0");
                    List<Model.Email_ToPeople> csfss = SendEmailTemplateService.GetSenderTopeopleList(getSendEmail.First().EmailId, "1");

                    sArray = zss.Where(o => o.EmuaerEmailAddress != null).Select(o => o.EmuaerEmailAddress).ToList().ToArray();
                    sArrayJSFS = csfss.Where(o => o.EmuaerEmailAddress != null).Select(o => o.EmuaerEmailAddress).ToList().ToArray();

                    string nrTemp = getSendEmail.Select(x => x.EmailContext).FirstOrDefault();
                    NameValueCollection repMessList = new NameValueCollection();
                    NameValueCollection qdList = new NameValueCollection();
                    // Both replacement collections are empty, so the body and the subject are
                    // built from the template text with no substitutions added here. The
                    // punishment rows reach the mail only through the punishments argument.
                    mess = FineUIPro.Web.common.TemplateHelper.BulidByFile2(nrTemp, repMessList);
                    qd = FineUIPro.Web.common.TemplateHelper.BulidByFile2(getSendEmail.Select(x => x.EmailName).FirstOrDefault(), qdList);


                    string error = string.Empty;
                    // SendPunishMail returns true on success. On failure it can fill error by
                    // reference, but only a generic alert is shown.
                    if (BLL.Common.MailHelper.SendPunishMail(emailPop, emailPop.EmailYx, sArray, qd, mess, CC, dateTime, BCC, sArrayJSFS, punishments, ref error))
                    {
                        foreach (var item in punishments)
                        {
                            // Each record is reloaded and marked as sent, so the next run's query
                            // leaves it out.
                            var m = PunishmentService.GetPunishmentById(item.PunishmentId);
                            m.EmailIsSend = true;
                            Funs.DB.SubmitChanges();
                        }

                        ShowNotify("Email sent successfully!", MessageBoxIcon.Success);
                    }
                    else
                    {
                        Alert.ShowInTop("Email sending failed!", MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Reached when the query found no record waiting to be mailed.
                Alert.ShowInTop("No eligible emails need to be send!", MessageBoxIcon.Error);
            }
        }

        #region 查看
        protected void btnMenuView_Click(object sender, EventArgs e)
        {

            // Uses the same selection check as edit, and like edit it uses only SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // Opens the same edit page, adding view=1 to the query string next to punishmentId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("CSafePunishEdit.aspx?punishmentId={0}&view=1", id, "查看 - ")));

        }
        #endregion

        #region 判断是否可以删除
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;

            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                // isShow decides whether a refusal is shown as an alert; DeleteData passes false.
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 弹出窗口关闭后刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds with the current filters, then rebuilds the admin list, since the edit
            // window may have added records for new admins.
            this.BindGrid();

            // The list is cleared first so the new binding does not sit beside the old items.
            this.drpContractAdmin.Items.Clear();
            var getV = from x in Funs.DB.View_EMC_Punishment
                       where x.Flag == "1" && x.Contract_AdminId != null
                       orderby x.Contract_Admin
                       select new { x.Contract_AdminId, x.Contract_Admin };
            this.drpContractAdmin.DataValueField = "Contract_AdminId";
            this.drpContractAdmin.DataTextField = "Contract_Admin";
            this.drpContractAdmin.DataSource = getV.Distinct();
            this.drpContractAdmin.DataBind();
            Funs.FineUIPleaseSelect(this.drpContractAdmin);
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored before rebinding, because BindGrid pages using Grid1's
            // current PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The grid's page size is set from the dropdown value, and BindGrid then cuts the page
            // using it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The handler only stores the sort field and direction on the grid before rebinding;
            // BindGrid's SQL itself has no ORDER BY.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        #region 导出Excel
        /// <summary>
        /// 导出Excel
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The export fills a copy of File\Excel\CSafePunish.xlsx and sends the filled copy as
            // a download.
            string rootPath = Server.MapPath("~/");
            string initTemplatePath = rootPath + "File\\Excel\\" + "CSafePunish.xlsx";
            // Each export writes into a new folder named after the current time, which keeps the
            // output files of different exports apart.
            string uploadPath = rootPath + "File\\Excel\\" + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!System.IO.Directory.Exists(uploadPath))
            {
                System.IO.Directory.CreateDirectory(uploadPath);
            }
            string newFileName = uploadPath + "out.xlsx";
            // The template is opened read-only and the filled workbook is written to newFileName,
            // so the template file itself stays unchanged.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new System.IO.FileStream(initTemplatePath, System.IO.FileMode.Open, System.IO.FileAccess.Read), false);
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("Sheet1");
             
            #region 数据源 
            NPOI.SS.UserModel.IDataFormat dataFormatCustom = workbook.CreateDataFormat();
            NPOI.XSSF.UserModel.XSSFCellStyle cellStyleText = (NPOI.XSSF.UserModel.XSSFCellStyle)workbook.CreateCellStyle();
            cellStyleText.DataFormat = dataFormatCustom.GetFormat("#,##0.00");
            NPOI.XSSF.UserModel.XSSFCellStyle cellStyleValue = (NPOI.XSSF.UserModel.XSSFCellStyle)workbook.CreateCellStyle();
            cellStyleValue.DataFormat = dataFormatCustom.GetFormat("yyyy/m/d");
            NPOI.XSSF.UserModel.XSSFCellStyle cellStyleTime = (NPOI.XSSF.UserModel.XSSFCellStyle)workbook.CreateCellStyle();
            cellStyleTime.DataFormat = dataFormatCustom.GetFormat("yyyy/m/d HH:mm:ss");
            // This font is applied to every exported cell through that cell's style.
            NPOI.XSSF.UserModel.XSSFFont font = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();//创建XSSFFont对象
            font.FontName = "等线";//字体
            font.FontHeightInPoints = 10;//字号

            // A very large page size on page 0 puts all the filtered rows on one page, so
            // Grid1.Rows holds every row for the loop below.
            Grid1.PageSize = 1000000;
            Grid1.PageIndex = 0;
            this.BindGrid();

            if (Grid1.Rows.Count() > 0)
            {
                // Sheet row i gets grid row i-1, so sheet row 0 (the template header) is left
                // untouched. Sheet column c gets grid value c+1, and grid value 0 is never
                // exported.
                for (int i = 1; i <= Grid1.Rows.Count(); i++)
                {
                    #region 数据绑定
                    if (sheet.GetRow(i) == null)
                    {
                        sheet.CreateRow(i); //如果不存在行，则创建新行，序号行从1开始
                    }
                    if (sheet.GetRow(i).GetCell(0) == null)
                    {
                        sheet.GetRow(i).CreateCell(0);
                    }
                    // Grid value 1 is a date and is written as yyyy/MM/dd text. When it is null or
                    // empty, the cell is left blank.
                    if (Grid1.Rows[i - 1].Values[1] != null && Grid1.Rows[i - 1].Values[1].ToString() != "")
                    {
                        DateTime itemrp = Convert.ToDateTime(Grid1.Rows[i - 1].Values[1]);
                        sheet.GetRow(i).GetCell(0).SetCellValue(itemrp.ToString("yyyy/MM/dd"));
                        // SetFont changes the cell's style object, which the template may share
                        // among many cells.
                        sheet.GetRow(i).GetCell(0).CellStyle.SetFont(font);
                    }

                    if (sheet.GetRow(i).GetCell(1) == null)
                    {
                        sheet.GetRow(i).CreateCell(1);
                    }
                    // The non-date columns call ToString directly on the grid value, so they
                    // expect a non-null value.
                    sheet.GetRow(i).GetCell(1).SetCellValue(Grid1.Rows[i - 1].Values[2].ToString());
                    sheet.GetRow(i).GetCell(1).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(2) == null)
                    {
                        sheet.GetRow(i).CreateCell(2);
                    }
                    sheet.GetRow(i).GetCell(2).SetCellValue(Grid1.Rows[i - 1].Values[3].ToString());
                    sheet.GetRow(i).GetCell(2).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(3) == null)
                    {
                        sheet.GetRow(i).CreateCell(3);
                    }
                    sheet.GetRow(i).GetCell(3).SetCellValue(Grid1.Rows[i - 1].Values[4].ToString());
                    sheet.GetRow(i).GetCell(3).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(4) == null)
                    {
                        sheet.GetRow(i).CreateCell(4);
                    }
                    sheet.GetRow(i).GetCell(4).SetCellValue(Grid1.Rows[i - 1].Values[5].ToString());
                    sheet.GetRow(i).GetCell(4).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(5) == null)
                    {
                        sheet.GetRow(i).CreateCell(5);
                    }
                    sheet.GetRow(i).GetCell(5).SetCellValue(Grid1.Rows[i - 1].Values[6].ToString());
                    sheet.GetRow(i).GetCell(5).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(6) == null)
                    {
                        sheet.GetRow(i).CreateCell(6);
                    }
                    sheet.GetRow(i).GetCell(6).SetCellValue(Grid1.Rows[i - 1].Values[7].ToString());
                    sheet.GetRow(i).GetCell(6).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(7) == null)
                    {
                        sheet.GetRow(i).CreateCell(7);
                    }
                    sheet.GetRow(i).GetCell(7).SetCellValue(Grid1.Rows[i - 1].Values[8].ToString());
                    sheet.GetRow(i).GetCell(7).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(8) == null)
                    {
                        sheet.GetRow(i).CreateCell(8);
                    }
                    sheet.GetRow(i).GetCell(8).SetCellValue(Grid1.Rows[i - 1].Values[9].ToString());
                    sheet.GetRow(i).GetCell(8).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(9) == null)
                    {
                        sheet.GetRow(i).CreateCell(9);                     
                    }
                    sheet.GetRow(i).GetCell(9).SetCellValue(Grid1.Rows[i - 1].Values[10].ToString());
                    sheet.GetRow(i).GetCell(9).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(10) == null)
                    {
                        sheet.GetRow(i).CreateCell(10);
                    }
                    sheet.GetRow(i).GetCell(10).SetCellValue(Grid1.Rows[i - 1].Values[11].ToString());
                    sheet.GetRow(i).GetCell(10).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(11) == null)
                    {
                        sheet.GetRow(i).CreateCell(11);
                    }
                    sheet.GetRow(i).GetCell(11).SetCellValue(Grid1.Rows[i - 1].Values[12].ToString());
                    sheet.GetRow(i).GetCell(11).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(12) == null)
                    {
                        sheet.GetRow(i).CreateCell(12);
                    }
                    sheet.GetRow(i).GetCell(12).SetCellValue(Grid1.Rows[i - 1].Values[13].ToString());
                    sheet.GetRow(i).GetCell(12).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(13) == null)
                    {
                        sheet.GetRow(i).CreateCell(13);
                    }
                    sheet.GetRow(i).GetCell(13).SetCellValue(Grid1.Rows[i - 1].Values[14].ToString());
                    sheet.GetRow(i).GetCell(13).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(14) == null)
                    {
                        sheet.GetRow(i).CreateCell(14);
                    }
                    sheet.GetRow(i).GetCell(14).SetCellValue(Grid1.Rows[i - 1].Values[15].ToString());
                    sheet.GetRow(i).GetCell(14).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(15) == null)
                    {
                        sheet.GetRow(i).CreateCell(15);
                    }
                    sheet.GetRow(i).GetCell(15).SetCellValue(Grid1.Rows[i - 1].Values[16].ToString());
                    sheet.GetRow(i).GetCell(15).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(16) == null)
                    {
                        sheet.GetRow(i).CreateCell(16);
                    }
                    sheet.GetRow(i).GetCell(16).SetCellValue(Grid1.Rows[i - 1].Values[17].ToString());
                    sheet.GetRow(i).GetCell(16).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(17) == null)
                    {
                        sheet.GetRow(i).CreateCell(17);
                    }
                    sheet.GetRow(i).GetCell(17).SetCellValue(Grid1.Rows[i - 1].Values[18].ToString());
                    sheet.GetRow(i).GetCell(17).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(18) == null)
                    {
                        sheet.GetRow(i).CreateCell(18);
                    }
                    sheet.GetRow(i).GetCell(18).SetCellValue(Grid1.Rows[i - 1].Values[19].ToString());
                    sheet.GetRow(i).GetCell(18).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(19) == null)
                    {
                        sheet.GetRow(i).CreateCell(19);
                    }
                    sheet.GetRow(i).GetCell(19).SetCellValue(Grid1.Rows[i - 1].Values[20].ToString());
                    sheet.GetRow(i).GetCell(19).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(20) == null)
                    {
                        sheet.GetRow(i).CreateCell(20);
                    }
                    // Grid value 21 is the second date column and follows the same rule as grid
                    // value 1: yyyy/MM/dd text, or blank when empty.
                    if (Grid1.Rows[i - 1].Values[21] != null && Grid1.Rows[i - 1].Values[21].ToString() != "")
                    {
                        DateTime itemrp = Convert.ToDateTime(Grid1.Rows[i - 1].Values[21]);
                        sheet.GetRow(i).GetCell(20).SetCellValue(itemrp.ToString("yyyy/MM/dd"));
                        sheet.GetRow(i).GetCell(20).CellStyle.SetFont(font);
                    }

                    if (sheet.GetRow(i).GetCell(21) == null)
                    {
                        sheet.GetRow(i).CreateCell(21);
                    }
                    sheet.GetRow(i).GetCell(21).SetCellValue(Grid1.Rows[i - 1].Values[22].ToString());
                    sheet.GetRow(i).GetCell(21).CellStyle.SetFont(font);

                    if (sheet.GetRow(i).GetCell(22) == null)
                    {
                        sheet.GetRow(i).CreateCell(22);
                    }
                    sheet.GetRow(i).GetCell(22).SetCellValue(Grid1.Rows[i - 1].Values[23].ToString());
                    sheet.GetRow(i).GetCell(22).CellStyle.SetFont(font);
                    #endregion
                }
            }
            #endregion

            // Asks Excel to recalculate any template formulas on open, since the new rows may feed
            // them.
            sheet.ForceFormulaRecalculation = true;
            // The target file is new inside a fresh folder, so OpenWrite starts from an empty
            // file.
            using (var fs = System.IO.File.OpenWrite(newFileName))
            {
                workbook.Write(fs, false);   //向打开的这个xls文件中写入数据    
            }

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(newFileName);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name carries a new timestamp and is URL-encoded.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "CSafe_Punishment_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // Content-Length is taken from the file just written, so it matches the bytes sent by
            // WriteFile.
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            // Response.End stops page processing, so no page markup is added after the file bytes.
            Response.End();
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names the current user may use on this menu entry. Matching
            // buttons are only un-hidden here; any other button keeps the visibility set in the
            // markup.
            List<string> Buttons = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "244D0EA5-BF8A-47A2-A2FA-EE4B7B284029");
            if (Buttons.Count() > 0)
            {
                //新增
                if (Buttons.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                //删除
                if (Buttons.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    btnMenuDelete.Hidden = false;
                }
                if (Buttons.Contains("Send"))
                {
                    this.btnEmail.Hidden = false;
                }
                if (Buttons.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion
    }
}
