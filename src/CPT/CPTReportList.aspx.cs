/*
 * Lists CPT records in a searchable, paged grid and, for the clicked CPT, its SES rows in a second
 * grid. A search by SES number finds one or more CPT numbers. These are kept in
 * ViewState["CPT_No"] so that paging, page-size and sort events rebind Grid1 with the same filter,
 * while the contract-number box is read directly on every bind. A delete limited to one account
 * removes a CPT together with its SES rows and their report links. An export fills an Excel
 * template with accepted SES reports that belong to no CPT.
 */
using BLL;
using Model;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.CPT
{
    public partial class CPTReportList : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Grid setup runs only on the first request; postbacks rebind from their own event
            // handlers.
            if (!IsPostBack)
            {
                this.BindGrid("");

                // The delete button is shown only for the account named "gly"; btnDelete_Click
                // repeats the same check on the server.
                if (this.CurrUser.Account == "gly")
                {
                    this.btnDelete.Hidden = false;
                }
                else
                {
                    this.btnDelete.Hidden = true;
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid(string CPT_No = "")
        {
            // "WHERE 1=1" lets each optional filter be appended as " AND ..." whichever filters
            // are present. Contractor is the English and Chinese names joined by a space, and the
            // left joins keep rows that have no matching price scheme or user.
            string strSql = @"SELECT cpt.ID,cpt.CPT_No,cpt.Contract_No,
                                    (cpt.ContractorEng+' '+cpt.ContractorCN) AS Contractor,
                                    cpt.FC_Desctription,cpt.Report_Date,ps.PriceScheme,
                                    cpt.FC_Start_Date,cpt.FC_End_Date,u.UserName
                              FROM dbo.CPTList cpt
                              LEFT JOIN dbo.Base_PriceScheme ps ON ps.PriceSchemeId=cpt.FC_Price_Scheme
							  LEFT JOIN dbo.Sys_User u ON u.UserId = cpt.UserId
                              WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The contract number filter is an exact match on the trimmed text box value, passed
            // as a parameter.
            if (!string.IsNullOrEmpty(this.txtContract_No.Text))
            {
                strSql += " AND cpt.Contract_No=@Contract_No";
                listStr.Add(new SqlParameter("@Contract_No", this.txtContract_No.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(CPT_No))
            {
                // CHARINDEX tests whether the row's CPT_No occurs inside the parameter, so a
                // comma-joined list works: with @CPT_No = "C1,C2", rows with CPT_No "C1" and "C2"
                // both match, and a single number matches its own row the same way.
                strSql += " AND CHARINDEX(cpt.CPT_No,@CPT_No)>0";
                listStr.Add(new SqlParameter("@CPT_No", CPT_No));
            }
            strSql += "  ORDER BY cpt.Report_Date DESC";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the full row count so the pager knows the total; GetPagedDataTable
            // then takes only the rows for Grid1's current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        private void BindGrid1(string CPT_No)
        {
            // An empty CPT number clears Grid2; otherwise all SESList rows with exactly that
            // CPT_No are shown unpaged, though RecordCount is still set.
            if (!string.IsNullOrEmpty(CPT_No))
            {
                string strSql = @" SELECT * FROM dbo.SESList WHERE CPT_No=@CPT_No";
                SqlParameter[] parameter = new List<SqlParameter>
                {
                    new SqlParameter("@CPT_No",CPT_No)
                }.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

                Grid2.RecordCount = tb.Rows.Count;
                Grid2.DataSource = tb;
                Grid2.DataBind();
            }
            else
            {
                Grid2.DataSource = null;
                Grid2.DataBind();
            }
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Binding without an argument drops the SES-based CPT filter for this bind and leaves
            // only the contract-number box in effect; ViewState["CPT_No"] is not cleared, so a
            // later page or sort event applies it again.
            BindGrid();
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging re-applies the CPT filter saved by the last search; Convert.ToString turns a
            // missing ViewState entry into "", which means no filter.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(Convert.ToString(ViewState["CPT_No"]));
        }
        /// <summary>
        /// 每页显示条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid(Convert.ToString(ViewState["CPT_No"]));
        }
        /// <summary>
        /// 表格排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before BindGrid runs again with
            // the saved CPT filter.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(Convert.ToString(ViewState["CPT_No"]));
        }

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Grid1's selected row ID is used as a CPT number here and in btnDelete_Click.
            this.BindGrid1(Grid1.SelectedRowID);
        }
        #endregion
        #region 删除事件
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Any other account returns here without deleting, rebinding or notifying.
            if (this.CurrUser.Account != "gly")
            {
                return;
            }
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                // Matching is by CPT number, so every CPTList row with that number is removed, not
                // just one record.
                var cptList = BLL.Funs.DB.CPTList.Where(x => x.CPT_No == Grid1.SelectedRowID);
                var sesList = BLL.Funs.DB.SESList.Where(x => x.CPT_No == Grid1.SelectedRowID);

                // The SES numbers are loaded into a list first so the link-table query can filter
                // on them with Contains; links to these SES numbers are removed as well.
                var sesNoList = sesList.Select(p => p.SES).ToList();
                var fcSesReportList = BLL.Funs.DB.FC_SESReportToCPT.Where(x => sesNoList.Contains(x.SES_No));

                // Deletes are queued with dependents first (report links, then SES rows, then CPT
                // rows) and all are sent by the single SubmitChanges call; nothing reaches the
                // database before that call.
                BLL.Funs.DB.FC_SESReportToCPT.DeleteAllOnSubmit(fcSesReportList);
                BLL.Funs.DB.SESList.DeleteAllOnSubmit(sesList);
                BLL.Funs.DB.CPTList.DeleteAllOnSubmit(cptList);
                BLL.Funs.DB.SubmitChanges();

                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete CPT");
            }
            else
            {
                // With no row selected the handler stops here, so the grids are not rebound and no
                // success notice appears.
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            // Rebinding with no argument lists every CPT (subject to the contract box), and Grid2
            // is cleared because its CPT is gone.
            this.BindGrid();
            this.BindGrid1("");
            ShowNotify("Delete successfully!", MessageBoxIcon.Success);
        }
        #endregion
        #region 搜索
        /// <summary>
        /// 搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // An empty SES box goes to the else branch, which resets the saved CPT filter and
            // lists everything.
            if (!string.IsNullOrEmpty(this.txtSES_No.Text.Trim()))
            {
                List<Model.SESList> sesModel = null;
                // Several SES numbers may be separated by ASCII or full-width commas, but only one
                // kind is split on: if an ASCII comma is present, full-width ones stay inside the
                // pieces. Pieces are not trimmed, so "S1, S2" looks up "S1" and " S2"; "S1，S2"
                // gives "S1" and "S2".
                if (this.txtSES_No.Text.Trim().Contains(",") || this.txtSES_No.Text.Trim().Contains("，"))
                {
                    if (this.txtSES_No.Text.Trim().Contains(","))
                    {
                        var sesList = this.txtSES_No.Text.Trim().Split(',').ToList();
                        sesModel = BLL.Funs.DB.SESList.Where(p => sesList.Contains(p.SES)).ToList(); ;
                    }
                    else
                    {
                            var sesList = this.txtSES_No.Text.Trim().Split('，').ToList();
                            sesModel = BLL.Funs.DB.SESList.Where(p => sesList.Contains(p.SES)).ToList(); ;
                    }
                }
                else
                {
                    sesModel = BLL.Funs.DB.SESList.Where(p => p.SES == this.txtSES_No.Text.Trim()).ToList();
                }
                // The branches below depend on how many SES rows matched, not on how many distinct
                // CPT numbers those rows carry.
                if (sesModel != null && sesModel.Count() > 0)
                {
                    // With exactly one SES row, its trimmed CPT number becomes the saved filter
                    // and both grids show that CPT. The message shows the contract number of the
                    // latest-reported CPTList row with that number, and the contract admin from
                    // the View_FC_SESRelatedData row whose FO_NO equals it, or empty if there is
                    // none.
                    if (sesModel.Count() == 1)
                    {
                        ViewState["CPT_No"] = sesModel.First().CPT_No.Trim();
                        this.BindGrid(sesModel.First().CPT_No.Trim());
                        this.BindGrid1(sesModel.First().CPT_No.Trim());

                        var sesCPTModel = BLL.Funs.DB.CPTList.Where(p => p.CPT_No == sesModel.First().CPT_No.Trim()).OrderByDescending(p => p.Report_Date).FirstOrDefault();
                        var relate = BLL.Funs.DB.View_FC_SESRelatedData.FirstOrDefault(p => p.FO_NO == sesCPTModel.Contract_No);
                        Alert.ShowInTop("CPT No:" + sesModel.First().CPT_No + "；Contract No. (" + sesCPTModel.Contract_No + ")；Contract Admin (" + (relate != null ? relate.Contract_Admin : "") + ")", MessageBoxIcon.Information);
                    }
                    else
                    {
                        // With several SES rows, their CPT numbers are joined with commas and
                        // duplicates are kept, e.g. "C1,C1,C2", which BindGrid's CHARINDEX test
                        // accepts; Grid2 is cleared since no single CPT is chosen.
                        var id = string.Join(",", sesModel.Select(p => p.CPT_No).ToArray());
                        ViewState["CPT_No"] = id;
                        this.BindGrid(id);
                        this.BindGrid1("");
                    }
                }
                else
                {
                    Alert.ShowInTop("No CPT；No Contract No.；No Contract Admin", MessageBoxIcon.Information);
                }
            }
            else
            {
                ViewState["CPT_No"] = "";
                this.BindGrid("");
            }
        }

        /// <summary>
        /// 转换承包商
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        protected string ConvertContract(object con)
        {
            // Looks up the contractor by the value's string form and returns the English and
            // Chinese names joined without a separator; null input or an unknown ID gives null.
            if (con != null)
            {
                var getContract = BLL.ContractorService.GetContractorById(con.ToString());
                if (getContract != null)
                {
                    return getContract.Contractor + getContract.ContractorCN;
                }
            }
            return null;
        }

        /// <summary>
        /// 转换價格計劃
        /// </summary>
        /// <param name="ps"></param>
        /// <returns></returns>
        protected string ConvertPriceScheme(object ps)
        {
            // Returns the scheme name for the given ID, or null when the value is null or no
            // scheme matches.
            if (ps != null)
            {
                var psModel = BLL.PriceSchemeService.GetPriceSchemeById(ps.ToString());
                if (psModel != null)
                {
                    return psModel.PriceScheme;
                }
            }
            return null;
        }
        #endregion
        #region 导出列表
        /// <summary>
        /// 没有cpt的ses导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNoCpt_Click(object sender, EventArgs e)
        {
            // The template SES_without_CPT.xlsx under ~/File/Excel is read, filled and saved as
            // out.xls in a folder named from the current time (format yyyyMMddhhmmss), created if
            // absent.
            string strRootPath = Server.MapPath("~/") + "File\\Excel\\";
            string file = strRootPath + "SES_without_CPT.xlsx";
            string outPath = strRootPath + System.DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }
            string newPath = outPath + "out.xls";
            FileStream fs = (new FileStream(file, FileMode.Open, FileAccess.Read));
            XSSFWorkbook wb = new XSSFWorkbook(fs, false);
            XSSFSheet sheet = (XSSFSheet)wb.GetSheetAt(0);
            // Selects accepted reports (Accepted is 'X' in either case) whose SES_No appears in no
            // SESList row, ordered by FO then SES_No.
            DataTable dtItem = SQLHelper.GetDataTableRunText(@"SELECT FO,SES_No FROM dbo.FC_SESReport 
                              WHERE (Accepted='X' OR Accepted='x') 
                                           AND SES_No NOT IN (SELECT ses FROM dbo.SESList)
                              ORDER BY FO,SES_No", null);
            if (dtItem.Rows.Count > 0)
            {
                // Data starts at sheet row 1, leaving template row 0 untouched, and data row i-1
                // goes to sheet row i. Rows and cells missing from the template are created first,
                // since GetRow and GetCell return null for them.
                for (int i = 1; i <= dtItem.Rows.Count; i++)
                {
                    if (sheet.GetRow(i) == null)
                    {
                        sheet.CreateRow(i);
                    }
                    if (sheet.GetRow(i).GetCell(0) == null)
                    {
                        sheet.GetRow(i).CreateCell(0);
                    }
                    sheet.GetRow(i).GetCell(0).SetCellValue(dtItem.Rows[i - 1]["FO"].ToString());
                    if (sheet.GetRow(i).GetCell(1) == null)
                    {
                        sheet.GetRow(i).CreateCell(1);
                    }
                    sheet.GetRow(i).GetCell(1).SetCellValue(dtItem.Rows[i - 1]["SES_No"].ToString());
                }
            }
            // Makes Excel recalculate any formulas in the template when the file is opened.
            sheet.ForceFormulaRecalculation = true;
            using (FileStream fsWriter = File.OpenWrite(newPath))
            {
                wb.Write(fsWriter);
            }
            // The saved file is sent back as an attachment named SES_without_CPT_ plus a
            // timestamp, with Content-Length taken from the file size; Response.End stops further
            // page processing.
            FileInfo fileInfo = new FileInfo(newPath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.AddHeader("Content-Disposition", "attachment; filename=SES_without_CPT_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(fileInfo.FullName);
            Response.End();
        }
        #endregion

        /// <summary>
        /// 获取时间差
        /// </summary>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="timeType">计算类型（1天数 2小时 3分钟 其他秒钟）</param>
        /// <returns></returns>
        private int GetTimeSpan(DateTime startTime, DateTime endTime, int timeType = 1)
        {
            // A start after the end yields 0 rather than a negative value.
            if (startTime > endTime)
            {
                return 0;
            }
            TimeSpan ts = endTime - startTime;
            // Each case returns one component of the span, not its total: for an interval of 1 day
            // 3 hours, type 1 gives 1 and type 2 gives 3, not 27; minutes and seconds work the
            // same way.
            switch (timeType)
            {
                case 1: return ts.Days;
                case 2: return ts.Hours;
                case 3: return ts.Minutes;
                default: return ts.Seconds;
            }
        }
    }
}
