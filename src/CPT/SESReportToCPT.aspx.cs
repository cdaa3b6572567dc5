/*
 * Imports an uploaded SES report spreadsheet into CPT records for the current user, and shows that
 * user's CPTs in Grid1 and the SES rows of the chosen CPT in Grid2. btnAudit_Click saves and reads
 * the Excel file, checks every row into FC_SESReportToCPT objects, and derives SESList figures
 * such as tax value, deviation and day spans. It then serialises these lists into ViewState as
 * JSON and asks for confirmation. The answer comes back through PageManager1_CustomEvent:
 * SaveConfirm_OK1 steps through the warning dialogs in isOkMsg using the code kept in
 * ViewState["msg"], and SaveConfirm_OK runs isOk, which replaces and inserts the rows in one
 * database transaction. The static helpers at the end parse dates and comma or dot numbers for
 * both validation and conversion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Newtonsoft.Json;

namespace FineUIPro.Web.CPT
{
    public partial class SESReportToCPT : PageBase
    {
        #region 定义项
        /// <summary>
        /// Static per thread, so each request thread keeps its own value. Each import resets
        /// it before collecting row errors.
        /// </summary>
        [ThreadStatic]
        public static string errorInfos = string.Empty;

        /// <summary>
        /// Folder below the site root (Server.MapPath("~/")) where btnAudit_Click saves each upload
        /// under a generated name, so that NPOIHelper can read it back from disk in the same
        /// request.
        /// </summary>
        private string initPath = "File\\Excel\\";
        #endregion

        #region 加载
      
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on a postback, binding the director list again would
            // replace the director the user has already picked before pressing the import button.
            if (!IsPostBack)
            {
                // Deferred LINQ to SQL query over posted users whose role name contains "CT GM" or
                // "CT Director". Nothing runs here; each Where(...).ToList() or FirstOrDefault
                // below sends its own, further filtered query to the database.
                var users = from x in Funs.DB.Sys_User
                            join y in Funs.DB.Sys_Role on x.RoleId equals y.RoleId
                            where (y.RoleName.Contains("CT GM") || y.RoleName.Contains("CT Director")) 
                            && x.IsPost==true
                            select new
                            {
                                x.UserId,
                                x.UserName,
                                y.RoleId,
                                y.RoleName
                            };
                ddlCtDirector.DataValueField = "UserId";
                ddlCtDirector.DataTextField = "UserName";
                // Only users whose role name contains "CT Director" can be picked; the chosen
                // UserId is written to CT_Director of every CPT that isOk saves.
                ddlCtDirector.DataSource = users.Where(p=> p.RoleName.Contains("CT Director")).ToList();
                // Only the first matching CT GM's UserId is kept, in a hidden field that survives
                // postbacks, and isOk copies it into CT_GM of each saved CPT. When no such user
                // exists, FirstOrDefault yields null and the field holds no id.
                hidCTGM.Text = users.Where(p => p.RoleName.Contains("CT GM")).Select(p => p.UserId).FirstOrDefault();
                ddlCtDirector.DataBind();
                // btnAudit_Click treats a SelectedValue of "null" on this list as no director
                // having been chosen.
                Funs.FineUIPleaseSelect(ddlCtDirector);
                // Makes the page-size dropdown show the grid's current PageSize, so that
                // ddlPageSize_SelectedIndexChanged starts from a matching value.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Lists the CPTs owned by @UserId, newest Report_Date first. The contractor column
            // joins the English and Chinese names with a space, and the LEFT JOIN keeps a CPT
            // whose FC_Price_Scheme matches no price scheme, showing its PriceScheme as null.
            string sqlStr = @"SELECT cpt.ID,cpt.CPT_No,cpt.Contract_No,
                                    (cpt.ContractorEng+' '+cpt.ContractorCN) AS Contractor,
                                    cpt.FC_Desctription,cpt.Report_Date,ps.PriceScheme,
                                    cpt.FC_Start_Date,cpt.FC_End_Date
                              FROM dbo.CPTList cpt
                              LEFT JOIN dbo.Base_PriceScheme ps ON ps.PriceSchemeId=cpt.FC_Price_Scheme
                              WHERE cpt.UserId=@UserId
                              ORDER BY cpt.Report_Date DESC";

            // The grid is filled only when the current user holds the fixed role id that
            // btnAudit_Click also requires of an importer; for anyone else nothing is bound, so
            // the grid stays as it was.
            List<Model.Sys_User> _Users = BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", false);
            if (_Users != null && _Users.FirstOrDefault(x => x.UserId == this.CurrUser.UserId) != null)
            {
                // The user id is passed as @UserId rather than pasted into the SQL text, so quotes
                // inside an id cannot change the statement.
                List<SqlParameter> listStr = new List<SqlParameter>
                {
                    new SqlParameter("@UserId", this.CurrUser.UserId)
                };

                SqlParameter[] parameter = listStr.ToArray();
                DataTable resultTable = BLL.SQLHelper.GetDataTableRunText(sqlStr, parameter);
                // RecordCount takes the full row count before GetPagedDataTable supplies the table
                // that is bound, so the pager can work out the number of pages from all rows and
                // not only the ones shown.
                Grid1.RecordCount = resultTable.Rows.Count;
                var tb = GetPagedDataTable(Grid1, resultTable);
                Grid1.DataSource = tb;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid1(string CPT_No)
        {
            // CPT_No is Grid1's row id; Grid1_RowClick and isOk pass it in. An empty value clears
            // Grid2 instead of querying.
            if (!string.IsNullOrEmpty(CPT_No))
            {
                // Starts from SESList rows assigned to the CPT and LEFT JOINs the imported report
                // rows by SES number. An SES that has no FC_SESReportToCPT row still produces a
                // row, with every c.* column null.
                string sqlStr = @" SELECT c.* FROM dbo.SESList s
                                              LEFT JOIN dbo.FC_SESReportToCPT c ON s.SES=c.SES_No
                                    WHERE s.CPT_No=@CPT_No";

                List<SqlParameter> listStr = new List<SqlParameter>
                {
                    new SqlParameter("@CPT_No", CPT_No)
                };

                SqlParameter[] parameter = listStr.ToArray();
                DataTable resultTable = BLL.SQLHelper.GetDataTableRunText(sqlStr, parameter);
                Grid2.RecordCount = resultTable.Rows.Count;
                var tb = GetPagedDataTable(Grid2, resultTable);
                Grid2.DataSource = tb;
                Grid2.DataBind();
            }
            else
            {
                // Binding a null source empties Grid2, for example after the selection is cleared
                // or when no CPT number is known.
                Grid2.DataSource = null;
                Grid2.DataBind();
            }
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each paging, page-size or sort event only changes Grid1's settings and calls
            // BindGrid again, which queries the database afresh and applies the new state.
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
            // The dropdown values are expected to be integers; Convert.ToInt32 throws a
            // FormatException on any other text.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }


        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds Grid1 so that changes saved in the window opened by btnEdit_Click show up
            // once it closes.
            this.BindGrid();
        }


        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // SelectedRowIndexArray is empty when no row is chosen. With several rows selected,
            // only SelectedRowID, a single id, is used below.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string FO = Grid1.SelectedRowID;
            // The selected row id is passed to the edit page as the FO query value and shown in
            // Window1; the third Format argument has no placeholder, so it does not appear in the
            // URL.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SESReportToCPTEdit.aspx?FO={0}", FO, "编辑 - ")));
        }
        #endregion

        #region 审核
        /// <summary>
        /// 保存字段验证
        /// </summary>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            // second is used below as the constant 1 in (1 + tax rate) and as the 1 per cent floor
            // for By_Perc.
            int second = 1;
            // randomNumber is the factor 100 that turns a deviation ratio into a percentage, for
            // example 0.05 into 5.
            int randomNumber = 100;

            // Matches the "null" value that btnAudit_Click treats as no director chosen in the
            // dropdown prepared by Page_Load.
            if (ddlCtDirector.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select CT Director!", MessageBoxIcon.Warning);
                return;
            }

            // "0" is the unanswered state of the last-payment dropdown; "Y" turns on the
            // accepted-SES check further down, and isOk stores the chosen value in Last_Payment.
            if (ddlLastPayment.SelectedValue == "0")
            {
                Alert.ShowInTop("Please select Last payment of this contract!", MessageBoxIcon.Warning);
                return;
            }

            // error holds the message from the most recent TimeValidation call. errorInfos gathers
            // every row's messages and is cleared so that nothing from an earlier import on this
            // thread is left in it.
            string error = string.Empty;
            errorInfos = string.Empty;
            List<FC_SESReportToCPT> fcCptList = new List<FC_SESReportToCPT>();
            List<CPTList> cptList = new List<CPTList>();
            List<SESList> sesList = new List<SESList>();

            List<string> sesFoList = new List<string>();
            List<string> sesNoList = new List<string>();
            List<string> cptNoList = new List<string>();
            // All SSR rows are loaded once into memory; each SES is later looked up in this list
            // for its completion date instead of sending one query per spreadsheet row.
            List<SSR> ssrList = Funs.DB.SSR.ToList();

            // Every exception thrown below, whether from parsing, the file system or the database,
            // ends in the catch at the bottom and is shown as a general save warning.
            try
            {
                // Only a user whose RoleId equals the fixed role id used by BindGrid may run the
                // import.
                Model.Sys_User adminUser = BLL.Sys_UserService.GetUsersByUserId(this.CurrUser.UserId);
                if (adminUser != null)
                {
                    if (adminUser.RoleId != "483fa2a4-f9c6-448a-ab6c-ad7424131514")
                    {
                        Alert.ShowInTop("Error in getting Contract Admin!", MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (!cptAttachUrl.HasFile)
                {
                    Alert.ShowInTop("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }

                // The extension is trimmed and lowercased, so ".XLSX" and ".xls" pass while every
                // other file type is rejected before anything is saved.
                string fileExtension = Path.GetExtension(cptAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    Alert.ShowInTop("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }

                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                #region 上传文件
                var fileName = string.Empty;
                // The upload folder is built from the site root and initPath, and is created on
                // first use so that SaveAs has a folder to write into.
                var rootPath = Server.MapPath("~/");
                var path = rootPath + initPath;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // The file on disk is named by Funs.GetNewFileName plus the uploaded extension;
                // the client's own file name is not used for storage.
                fileName = Funs.GetNewFileName() + fileExtension;
                var fileUrl = path + fileName;
                cptAttachUrl.PostedFile.SaveAs(fileUrl);
                // The stored name is written to the hidden field and read back on the next line to
                // build the path that NPOIHelper opens.
                hidFileName.Text = fileName;
                #endregion

                #region 获取FC_SESReportToCPT数据

                // NPOIHelper reports read failures by writing text into errorInfos through ref
                // instead of throwing, so a non-empty errorInfos right after the call stops the
                // import with that text.
                System.Data.DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath + initPath + hidFileName.Text, ref errorInfos, true);
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                // Only rows with a non-empty FO are kept. Clone copies the column layout without
                // rows, and ImportRow adds copies of the selected rows, so the loops below see
                // only the filtered rows and index them from 0.
                var rows = ds.Tables[0].Select("FO <> ''");
                DataTable table = ds.Tables[0].Clone();
                for (int i = 0; i < rows.Length; i++)
                {
                    table.ImportRow(rows[i]);
                }

                if (!string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                {
                    // A CPT number has the form CPT-<FO>-<suffix>, as built from the "CPT-" + FO +
                    // "-" prefix below, so element 1 of the '-' split is its FO. That FO must
                    // equal the FO of the first imported row when a CPT is selected.
                    if (txtCPTNO.Text.Trim().Split('-')[1] != table.Rows[0]["FO"].ToString())
                    {
                        Alert.ShowInTop("The imported contract number is different with the selected CPT number, please check!", MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Collects every row's FO and SES number, so the sheet can be checked against a
                // single contract and against SES numbers already in the database.
                List<string> foNoNewList = new List<string>();
                List<string> sesNoNewList = new List<string>();
                for (int k = 0; k < table.Rows.Count; k++)
                {
                    foNoNewList.Add(table.Rows[k]["FO"].ToString());
                    sesNoNewList.Add(table.Rows[k]["SES No."].ToString());
                }

                // Every row must share one FO: FO values A, A, B give a distinct count of 2 and
                // stop the import. The CPT checks and numbering below depend on this.
                if (foNoNewList.Distinct().Count() > 1)
                {
                    Alert.ShowInTop("导入的Excel中存在多个FO（Contractor No）, please check!", MessageBoxIcon.Warning);
                    return;
                }

                // For a last payment, every SES of this FO marked accepted in FC_SESReport must be
                // covered, either by the sheet or by a CPT that already exists.
                if (ddlLastPayment.SelectedValue == "Y")
                {
                    string fo = foNoNewList[0];
                    // Accepted is matched as "X" or "x"; only SES numbers of the sheet's FO are
                    // returned.
                    var dbSesNo = Funs.DB.FC_SESReport.Where(y => (y.Accepted == "X" || y.Accepted == "x") && y.FO == fo).Select(p => p.SES_No).ToArray();

                    //已经完成的CPT的合同
                    var yesChecked = Funs.DB.SESList.Where(y => y.CPT_No.Contains(fo)).Select(x => x.SES).ToList();

                    // SES numbers already assigned to CPTs whose number contains the FO count as
                    // covered, just like those in the sheet.
                    sesNoNewList.AddRange(yesChecked);

                    string[] allSesNoArr = sesNoNewList.ToArray();
                    // Set difference: accepted SES numbers found in neither list. For example,
                    // accepted {S1, S2, S3}, sheet {S1} and existing CPTs {S2} leave S3, which
                    // blocks the import.
                    string[] unMatchedSESData = dbSesNo.Where(x => !allSesNoArr.Contains(x)).ToArray();
                    if (unMatchedSESData.Count() > 0)
                    {
                        string _sesNo = string.Empty;
                        foreach (var item in unMatchedSESData)
                        {
                            // Builds "S3,S4," and then cuts the trailing comma; the list is
                            // non-empty here, so the Substring length is never negative.
                            _sesNo = _sesNo + item + ",";
                        }
                        _sesNo = _sesNo.Substring(0, _sesNo.Length - 1);
                        Alert.ShowInTop("SES Report中的Accepted为 X 的SES" + "(" + _sesNo + ")" + "不存在于已经完成及当前正在做的CPT中, please check!", MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Builds one FC_SESReportToCPT per row. Required columns add a message to
                // errorInfos when blank; optional ones are left unset or set to "". The row is
                // added to fcCptList in either case, and any message stops the import later at the
                // errorInfos check.
                if (table.Rows.Count > 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        FC_SESReportToCPT fcCptModel = new FC_SESReportToCPT();

                        if (table.Rows[i]["SES No."] != null && !string.IsNullOrEmpty(table.Rows[i]["SES No."].ToString()))
                        {
                            fcCptModel.SES_No = table.Rows[i]["SES No."].ToString();
                        }
                        else
                        {
                            // (i + 2) turns the zero-based row index into a spreadsheet row
                            // number, counting the header as row 1, so i = 0 is reported as row 2.
                            errorInfos =
                              errorInfos + (i + 2) + "Line, [SES No.] is null/empty!";
                        }
                        // Optional text columns become "" rather than null when the cell is empty.
                        fcCptModel.Short_Descrption = table.Rows[i]["Short Descrption"] != null && !string.IsNullOrEmpty(table.Rows[i]["Short Descrption"].ToString()) ? table.Rows[i]["Short Descrption"].ToString() : "";

                        // Date cells follow one pattern: TimeValidation checks the text first and
                        // TimeValue converts it only when no message came back. Text containing a
                        // dot is read strictly as dd.MM.yyyy; anything else goes through the
                        // general date parsers. An empty Start Date leaves the field null without
                        // any error.
                        if (table.Rows[i]["Start Date"] != null && !string.IsNullOrEmpty(table.Rows[i]["Start Date"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Start Date"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Start_Date = TimeValue(table.Rows[i]["Start Date"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [Start Date]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Start Date]" + error + "</br>";
                            }

                        }

                        // End Date is optional, like Start Date; when present it is copied to the
                        // SES record's End_Date further down.
                        if (table.Rows[i]["End Date"] != null && !string.IsNullOrEmpty(table.Rows[i]["End Date"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["End Date"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.End_Date = TimeValue(table.Rows[i]["End Date"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [End Date]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [End Date]" + error + "</br>";
                            }

                        }

                        fcCptModel.Created_by = table.Rows[i]["Created by"] != null && !string.IsNullOrEmpty(table.Rows[i]["Created by"].ToString()) ? table.Rows[i]["Created by"].ToString() : "";

                        // Created on is optional and is stored only on the imported row.
                        if (table.Rows[i]["Created on"] != null && !string.IsNullOrEmpty(table.Rows[i]["Created on"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Created on"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Created_on = TimeValue(table.Rows[i]["Created on"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [Created on]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Created on]" + error + "</br>";
                            }

                        }

                        // TECO Date fills both TECO_Date and TECO_Format with the same date-only
                        // value from TimeValue.
                        if (table.Rows[i]["TECO Date"] != null && !string.IsNullOrEmpty(table.Rows[i]["TECO Date"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["TECO Date"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.TECO_Date = TimeValue(table.Rows[i]["TECO Date"]);
                                    fcCptModel.TECO_Format = TimeValue(table.Rows[i]["TECO Date"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [TECO Date]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [TECO Date]" + error + "</br>";
                            }

                        }

                        fcCptModel.Requisitioner = table.Rows[i]["Requisitioner"] != null && !string.IsNullOrEmpty(table.Rows[i]["Requisitioner"].ToString()) ? table.Rows[i]["Requisitioner"].ToString() : "";

                        if (table.Rows[i]["FO"] != null && !string.IsNullOrEmpty(table.Rows[i]["FO"].ToString()))
                        {
                            fcCptModel.FO = table.Rows[i]["FO"].ToString();
                        }
                        else
                        {
                            errorInfos =
                             errorInfos + (i + 2) + "Line, [FO] is null/empty!</br>";
                        }

                        // Item is required and must be a whole number: IsWholeNumber allows an
                        // optional minus sign and digits only, so "12" passes and "12.5" fails.
                        // Digits beyond the int range make int.Parse throw an OverflowException,
                        // which the catch reports as the same format error.
                        if (table.Rows[i]["Item"] != null && !string.IsNullOrEmpty(table.Rows[i]["Item"].ToString()))
                        {
                            try
                            {
                                if (IsWholeNumber(table.Rows[i]["Item"]))
                                {
                                    fcCptModel.Item = int.Parse(table.Rows[i]["Item"].ToString());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line，[Item]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line，[Item]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                               errorInfos + (i + 2) + "Line, [Item] is null/empty!</br>";
                        }

                        // Vendor Name is required; a blank cell adds an error message for the row.
                        if (table.Rows[i]["Vendor Name"] != null && !string.IsNullOrEmpty(table.Rows[i]["Vendor Name"].ToString()))
                        {
                            fcCptModel.Vendor_Name = table.Rows[i]["Vendor Name"].ToString();
                        }
                        else
                        {
                            errorInfos =
                               errorInfos + (i + 2) + "line,[Vendor Name] is null/empty!</br>";
                        }

                        // IsNumber passes the text through DecibelConversion before matching it,
                        // so "1.234,56" is accepted and stored as 1234.56. Text that decimal.Parse
                        // cannot read throws inside that conversion and ends up in the catch with
                        // the same message.
                        if (table.Rows[i]["SSR budget"] != null && !string.IsNullOrEmpty(table.Rows[i]["SSR budget"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["SSR budget"]))
                                {
                                    fcCptModel.SSR_budget = DecibelConversion(table.Rows[i]["SSR budget"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [SSR budget]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [SSR budget]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[SSR budget] is null/empty!</br>";
                        }
                        fcCptModel.Currency = table.Rows[i]["Currency"] != null && !string.IsNullOrEmpty(table.Rows[i]["Currency"].ToString()) ? table.Rows[i]["Currency"].ToString() : "";

                        // Contractor quotation is required and is read the same way as SSR budget;
                        // it feeds the SES Quotation and later the Deduction.
                        if (table.Rows[i]["Contractor quotation"] != null && !string.IsNullOrEmpty(table.Rows[i]["Contractor quotation"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Contractor quotation"]))
                                {
                                    fcCptModel.Contractor_quotation = DecibelConversion(table.Rows[i]["Contractor quotation"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Contractor quotation]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Contractor quotation]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[Contractor quotation] is null/empty!</br>";
                        }

                        // SSR Actual cost is required; it becomes the SES Net_Value that the
                        // deviation, tax value and CPT totals are computed from.
                        if (table.Rows[i]["SSR Actual cost"] != null && !string.IsNullOrEmpty(table.Rows[i]["SSR Actual cost"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["SSR Actual cost"]))
                                {
                                    fcCptModel.SSR_Actual_cost = DecibelConversion(table.Rows[i]["SSR Actual cost"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [SSR Actual cost]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [SSR Actual cost]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[SSR Actual cost] is null/empty!</br>";
                        }

                        // The value is always read as a percentage: "%" is removed and the number
                        // divided by 100, so "13%" and "13" both become 0.13.
                        if (table.Rows[i]["Tax rate"] != null && !string.IsNullOrEmpty(table.Rows[i]["Tax rate"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Tax rate"].ToString().Replace("%", "")))
                                {
                                    fcCptModel.Tax_rate = DecibelConversion(table.Rows[i]["Tax rate"].ToString().Replace("%", "").Trim()) / 100;
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line Error in getting Tax Rate!</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line Error in getting Tax Rate!</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[Tax rate] is null/empty!</br>";
                        }

                        // Deviation and Deviation Percentage are optional numeric columns stored
                        // as read from the sheet; the SES record computes its own Deviation and
                        // By_Perc further down.
                        if (table.Rows[i]["Deviation"] != null && !string.IsNullOrEmpty(table.Rows[i]["Deviation"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Deviation"]))
                                {
                                    fcCptModel.Deviation = DecibelConversion(table.Rows[i]["Deviation"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Deviation]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Deviation]Must be in numeric format</br>";
                            }
                        }

                        if (table.Rows[i]["Deviation Percentage"] != null && !string.IsNullOrEmpty(table.Rows[i]["Deviation Percentage"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Deviation Percentage"]))
                                {
                                    fcCptModel.Deviation_Percentage = DecibelConversion(table.Rows[i]["Deviation Percentage"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Deviation Percentage]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Deviation Percentage]Must be in numeric format</br>";
                            }
                        }

                        fcCptModel.Long_text = table.Rows[i]["Long text"] != null && !string.IsNullOrEmpty(table.Rows[i]["Long text"].ToString()) ? table.Rows[i]["Long text"].ToString() : "";

                        // Work Order is optional and must be a whole number within the int range,
                        // checked the same way as Item.
                        if (table.Rows[i]["Work Order"] != null && !string.IsNullOrEmpty(table.Rows[i]["Work Order"].ToString()))
                        {
                            try
                            {
                                if (IsWholeNumber(table.Rows[i]["Work Order"]))
                                {
                                    fcCptModel.Work_Order = int.Parse(table.Rows[i]["Work Order"].ToString());
                                }
                                else
                                {
                                    errorInfos =
                               errorInfos + (i + 2) + "line, [Work Order]Must be in pure number format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                              errorInfos + (i + 2) + "line, [Work Order]Must be in pure number format</br>";
                            }
                        }

                        fcCptModel.Function_location = table.Rows[i]["Function location"] != null && !string.IsNullOrEmpty(table.Rows[i]["Function location"].ToString()) ? table.Rows[i]["Function location"].ToString() : "";

                        fcCptModel.Main_work_center = table.Rows[i]["Main work center"] != null && !string.IsNullOrEmpty(table.Rows[i]["Main work center"].ToString()) ? table.Rows[i]["Main work center"].ToString() : "";

                        fcCptModel.Work_Center = table.Rows[i]["Work Center"] != null && !string.IsNullOrEmpty(table.Rows[i]["Work Center"].ToString()) ? table.Rows[i]["Work Center"].ToString() : "";

                        fcCptModel.Cost_center = table.Rows[i]["Cost center"] != null && !string.IsNullOrEmpty(table.Rows[i]["Cost center"].ToString()) ? table.Rows[i]["Cost center"].ToString() : "";

                        fcCptModel.WBS = table.Rows[i]["WBS"] != null && !string.IsNullOrEmpty(table.Rows[i]["WBS"].ToString()) ? table.Rows[i]["WBS"].ToString() : "";

                        fcCptModel.Network = table.Rows[i]["Network"] != null && !string.IsNullOrEmpty(table.Rows[i]["Network"].ToString()) ? table.Rows[i]["Network"].ToString() : "";

                        // Claim sheets receive is required; it fills both Claim_sheets_receive and
                        // CS_REC_Format and is the date that the Con_Days and BoQ_Days spans start
                        // or end at.
                        if (table.Rows[i]["Claim sheets receive"] != null && !string.IsNullOrEmpty(table.Rows[i]["Claim sheets receive"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Claim sheets receive"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Claim_sheets_receive = TimeValue(table.Rows[i]["Claim sheets receive"]);
                                    fcCptModel.CS_REC_Format = TimeValue(table.Rows[i]["Claim sheets receive"]);
                                }
                                else
                                {
                                    errorInfos =
                               errorInfos + (i + 2) + "Line, [Claim sheets receive]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Claim sheets receive]" + error + "</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[Claim sheets receive] is null/empty!</br>";
                        }

                        // Contractor duration is optional and is stored only on the imported row.
                        if (table.Rows[i]["Contractor duration"] != null && !string.IsNullOrEmpty(table.Rows[i]["Contractor duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Contractor duration"]))
                                {
                                    fcCptModel.Contractor_duration = DecibelConversion(table.Rows[i]["Contractor duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Contractor duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Contractor duration]Must be in numeric format</br>";
                            }
                        }

                        // Engineer confirmed o is required; it ends the BoQ_Days span and starts
                        // the SES_Days span.
                        if (table.Rows[i]["Engineer confirmed o"] != null && !string.IsNullOrEmpty(table.Rows[i]["Engineer confirmed o"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Engineer confirmed o"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Engineer_confirmed_o = TimeValue(table.Rows[i]["Engineer confirmed o"]);
                                    fcCptModel.ENG_CONF_Format = TimeValue(table.Rows[i]["Engineer confirmed o"]);
                                }
                                else
                                {
                                    errorInfos =
                               errorInfos + (i + 2) + "Line, [Engineer confirmed o]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Engineer confirmed o]" + error + "</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[Engineer confirmed o] is null/empty!</br>";
                        }

                        // BoQ confirmation dur, Settlement duration, Invoice duration and Payment
                        // duration are optional numbers stored only on the imported row.
                        if (table.Rows[i]["BoQ confirmation dur"] != null && !string.IsNullOrEmpty(table.Rows[i]["BoQ confirmation dur"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["BoQ confirmation dur"]))
                                {
                                    fcCptModel.BoQ_confirmation_dur = DecibelConversion(table.Rows[i]["BoQ confirmation dur"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [BoQ confirmation dur]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [BoQ confirmation dur]Must be in numeric format</br>";
                            }
                        }

                        // SES Confirmed on is required and ends the SES_Days span.
                        if (table.Rows[i]["SES Confirmed on"] != null && !string.IsNullOrEmpty(table.Rows[i]["SES Confirmed on"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["SES Confirmed on"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.SES_Confirmed_on = TimeValue(table.Rows[i]["SES Confirmed on"]);
                                    fcCptModel.SES_CONF_Format = TimeValue(table.Rows[i]["SES Confirmed on"]);
                                }
                                else
                                {
                                    errorInfos =
                               errorInfos + (i + 2) + "Line, [SES Confirmed on]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [SES Confirmed on]" + error + "</br>";
                            }
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line,[SES Confirmed on] is null/empty!</br>";
                        }

                        if (table.Rows[i]["Settlement duration"] != null && !string.IsNullOrEmpty(table.Rows[i]["Settlement duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Settlement duration"]))
                                {
                                    fcCptModel.Settlement_duration = DecibelConversion(table.Rows[i]["Settlement duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Settlement duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Settlement duration]Must be in numeric format</br>";
                            }
                        }

                        // Invoiced on and Payment made on are optional dates; blank cells leave
                        // them null.
                        if (table.Rows[i]["Invoiced on"] != null && !string.IsNullOrEmpty(table.Rows[i]["Invoiced on"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Invoiced on"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Invoiced_on = TimeValue(table.Rows[i]["Invoiced on"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [Invoiced on]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Invoiced on]" + error + "</br>";
                            }
                        }

                        if (table.Rows[i]["Invoice duration"] != null && !string.IsNullOrEmpty(table.Rows[i]["Invoice duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Invoice duration"]))
                                {
                                    fcCptModel.Invoice_duration = DecibelConversion(table.Rows[i]["Invoice duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Invoice duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Invoice duration]Must be in numeric format</br>";
                            }
                        }

                        if (table.Rows[i]["Payment made on"] != null && !string.IsNullOrEmpty(table.Rows[i]["Payment made on"].ToString()))
                        {
                            try
                            {
                                error = TimeValidation(table.Rows[i]["Payment made on"]);
                                if (string.IsNullOrEmpty(error))
                                {
                                    fcCptModel.Payment_made_on = TimeValue(table.Rows[i]["Payment made on"]);
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "Line, [Payment made on]" + error + "</br>";
                                }

                            }
                            catch (Exception)
                            {
                                errorInfos =
                                errorInfos + (i + 2) + "Line, [Payment made on]" + error + "</br>";
                            }
                        }

                        if (table.Rows[i]["Payment duration"] != null && !string.IsNullOrEmpty(table.Rows[i]["Payment duration"].ToString()))
                        {
                            try
                            {
                                if (IsNumber(table.Rows[i]["Payment duration"]))
                                {
                                    fcCptModel.Payment_duration = DecibelConversion(table.Rows[i]["Payment duration"].ToString().Trim());
                                }
                                else
                                {
                                    errorInfos =
                                errorInfos + (i + 2) + "line, [Payment duration]Must be in numeric format</br>";
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos =
                               errorInfos + (i + 2) + "line, [Payment duration]Must be in numeric format</br>";
                            }
                        }

                        // Accepted is required; the text is stored as given.
                        if (table.Rows[i]["Accepted"] != null && !string.IsNullOrEmpty(table.Rows[i]["Accepted"].ToString()))
                        {
                            fcCptModel.Accepted = table.Rows[i]["Accepted"].ToString();
                        }
                        else
                        {
                            errorInfos =
                              errorInfos + (i + 2) + "line, [Accepted] is null/empty!</br>";
                        }
                        fcCptModel.Deleted = table.Rows[i]["Deleted"] != null && !string.IsNullOrEmpty(table.Rows[i]["Deleted"].ToString()) ? table.Rows[i]["Deleted"].ToString() : "";

                        fcCptModel.Blocked = table.Rows[i]["Blocked"] != null && !string.IsNullOrEmpty(table.Rows[i]["Blocked"].ToString()) ? table.Rows[i]["Blocked"].ToString() : "";

                        fcCptModel.Changed_by = table.Rows[i]["Changed by"] != null && !string.IsNullOrEmpty(table.Rows[i]["Changed by"].ToString()) ? table.Rows[i]["Changed by"].ToString() : "";


                        // Import time and importer are stamped on every row; the later
                        // FC_SESReport check reads Accepted from its own table, not from here.
                        fcCptModel.DateIn = DateTime.Now;
                        fcCptModel.UserId = this.CurrUser.UserId;
                        fcCptList.Add(fcCptModel);

                        // errorInfos builds up across all rows, so once any row has produced an
                        // error, no SES record is built for that row or for any later one. sesList
                        // is only used after the check below has passed, when every row passed
                        // too.
                        if (string.IsNullOrEmpty(errorInfos))
                        {
                            // Punishment total for this SES number from EMC_Punishment, with null
                            // amounts counted as 0: rows (Company 100, Individual 50) and (Company
                            // null, Individual 20) give 150 + 20 = 170.
                            var empPunishment = decimal.Zero;
                            var punishmentBySesNo = Funs.DB.EMC_Punishment.Where(x => x.SES_No == fcCptModel.SES_No);
                            if (punishmentBySesNo.Count() > 0)
                            {
                                //罚款总金额
                                empPunishment = punishmentBySesNo.Sum(x => x.Company == null ? 0 : x.Company.Value)
                                + punishmentBySesNo.Sum(x => x.Individual == null ? 0 : x.Individual.Value);
                            }

                            // Derives the SESList row for this SES: the values are copied from the
                            // validated sheet row and the computed figures are added below.
                            SESList sesModel = new SESList();
                            sesModel.SES = fcCptModel.SES_No;
                            sesModel.Requistioner = fcCptModel.Requisitioner;
                            sesModel.Short_Description = fcCptModel.Short_Descrption;
                            if (fcCptModel.Start_Date != null)
                            {
                                sesModel.Start_Date = fcCptModel.Start_Date;
                            }
                            if (fcCptModel.End_Date != null)
                            {
                                sesModel.End_Date = fcCptModel.End_Date;
                            }

                            sesModel.Budget = fcCptModel.SSR_budget;
                            sesModel.Quotation = fcCptModel.Contractor_quotation;
                            //SES No 获取罚款信息
                            sesModel.Punishment = empPunishment;

                            if (fcCptModel.SSR_Actual_cost != null)
                            {
                                sesModel.Net_Value = fcCptModel.SSR_Actual_cost;
                            }

                            // byPerType is the punishment without tax, punishment / (1 + tax).
                            // Deviation is how far Net_Value plus that amount exceeds Budget,
                            // shown only when it is positive: Net 1000, punishment 113, tax 0.13
                            // and budget 1050 give byPerType 100 and Deviation "50.00".
                            if (sesModel.Budget != null && sesModel.Net_Value != null)
                            {
                                decimal byPerType = 0;
                                if (empPunishment != decimal.Zero)
                                {
                                    byPerType = (empPunishment / (Convert.ToDecimal(second) + fcCptModel.Tax_rate)).Value;
                                }

                                sesModel.Deviation = (sesModel.Net_Value + byPerType - sesModel.Budget) > 0 ? ((decimal)(sesModel.Net_Value + byPerType - sesModel.Budget)).ToString("0.00") : "";
                                // By_Perc is the excess as a percentage of Budget, kept only above
                                // 1 per cent and rounded to 2 places. With the numbers above, 50 /
                                // 1050 * 100 = 4.7619… becomes "4.76". A zero Budget is excluded
                                // so the division cannot fail.
                                if (((decimal)((sesModel.Net_Value + byPerType - sesModel.Budget) != null ? sesModel.Net_Value + byPerType - sesModel.Budget : 0)) > 0 && sesModel.Budget != 0)
                                {
                                    decimal? d = (sesModel.Net_Value + byPerType - sesModel.Budget) / sesModel.Budget;
                                    decimal? byPerc = d > 0 ? d * randomNumber : 0;
                                    if (byPerc > second)
                                    {
                                        var result = Math.Round((decimal)byPerc, 2);
                                        sesModel.By_Perc = result.ToString();
                                    }
                                    else
                                    {
                                        sesModel.By_Perc = "";
                                    }
                                }
                                else
                                {
                                    sesModel.By_Perc = "";
                                }
                            }

                            if (sesModel.Net_Value != null)
                            {
                                // Tax_Value is Net_Value including tax, rounded by formatting to
                                // two decimals and parsing back: Net 1000 at tax 0.13 gives
                                // 1130.00.
                                sesModel.Tax_Value = decimal.Parse((((decimal)sesModel.Net_Value) * ((decimal)second + fcCptModel.Tax_rate)).Value.ToString("0.00"));

                                if (sesModel.Quotation != null)
                                {
                                    // Deduction is Quotation minus the tax-inclusive value minus
                                    // the punishment, as text with two decimals: quotation 1200,
                                    // Tax_Value 1130 and punishment 113 give "-43.00".
                                    sesModel.Deduction = (((decimal)(sesModel.Quotation - sesModel.Tax_Value)) - empPunishment).ToString("0.00");
                                }
                            }

                            // Completion date of the first SSR row with this SES number, taken
                            // from the list loaded before the loop; null when no SSR row matches.
                            var ssrSes = ssrList.Where(p => p.SES_No == sesModel.SES).Count() > 0 ? ssrList.Where(p => p.SES_No == sesModel.SES).Select(p => p.CompletionDate).FirstOrDefault() : null;
                            if (fcCptModel.Claim_sheets_receive != null && ssrSes != null)
                            {
                                // Con_Days counts whole days from SSR completion to the claim
                                // sheets; GetTimeSpan returns 0 instead of a negative value when
                                // the claim date is earlier.
                                sesModel.Con_Days = GetTimeSpan((DateTime)ssrSes, (DateTime)fcCptModel.Claim_sheets_receive, 1);
                            }

                            if (fcCptModel.Engineer_confirmed_o != null && fcCptModel.Claim_sheets_receive != null)
                            {
                                // BoQ_Days runs from the claim sheets to the engineer's
                                // confirmation, and SES_Days from that confirmation to SES
                                // confirmation; each stays null when one of its dates is missing.
                                sesModel.BoQ_Days = GetTimeSpan((DateTime)fcCptModel.Claim_sheets_receive, (DateTime)fcCptModel.Engineer_confirmed_o, 1);
                            }

                            if (fcCptModel.SES_Confirmed_on != null && fcCptModel.Engineer_confirmed_o != null)
                            {
                                sesModel.SES_Days = GetTimeSpan((DateTime)fcCptModel.Engineer_confirmed_o, (DateTime)fcCptModel.SES_Confirmed_on, 1);
                            }

                            sesModel.Submit_Date = DateTime.Now;
                            sesModel.UserId = this.CurrUser.UserId;
                            sesList.Add(sesModel);
                        }
                    }
                }

                // A sheet with no rows left after the FO filter ends here silently, without a
                // message.
                if (table.Rows.Count <= 0)
                {
                    return;
                }

                #endregion
                #region 将SES，CPT，Contract保存到Json中
                // All row errors gathered above are shown together in one warning, and nothing is
                // stored in ViewState or the database.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Warning);
                    return;
                }

                if (fcCptList.Count > 0)
                {
                    // The distinct FO list has one entry after the single-FO check; it selects the
                    // contract records for that FO.
                    sesFoList = fcCptList.Select(p => p.FO).Distinct().ToList();
                    sesNoList = fcCptList.Select(p => p.SES_No).ToList();
                    cptNoList = new List<string>();
                    // Both queries are deferred. The view query runs again at each Count and
                    // ToList below and supplies the contract data that isOk copies into the CPT.
                    var fcSesRelatedDataList = Funs.DB.FC_SESRelatedData.Where(p => sesFoList.Contains(p.FO_NO));
                    var viewFcSesRelatedDataList = Funs.DB.View_FC_SESRelatedData.Where(p => sesFoList.Contains(p.FO_NO));
                    // SES numbers of this sheet that already exist in SESList; their presence
                    // means an overwrite, not a fresh insert.
                    var exisSesList = Funs.DB.SESList.Where(p => sesNoList.Contains(p.SES)).ToList();
                    if (exisSesList != null && exisSesList.Count > 0)
                    {
                        // Target CPT numbers for the confirmation text: the CPTs of the existing
                        // SES rows, or the selected CPT when one is chosen.
                        if (string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                        {
                            cptNoList = exisSesList.Select(p => p.CPT_No).Distinct().ToList();
                        }
                        else
                        {
                            cptNoList.Add(txtCPTNO.Text.Trim());
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                        {
                            foreach (var item in fcCptList.GroupBy(p => p.FO).Select(p => p.Key).ToList())
                            {
                                // For a fresh import a new number is requested per FO with the
                                // prefix "CPT-<FO>-". This number only appears in the confirmation
                                // text; isOk asks SpGetNewCode4 again when it creates the CPT.
                                cptNoList.Add(BLL.SQLHelper.RunProcNewId("SpGetNewCode4", "dbo.CPTList", "CPT_No", "CPT-" + item + "-"));
                            }
                        }
                        else
                        {
                            cptNoList.Add(txtCPTNO.Text.Trim());
                        }
                    }
                    // Contract data for the FO must exist in View_FC_SESRelatedData, because isOk
                    // copies contract admin, contractor and validity dates from it.
                    if (viewFcSesRelatedDataList == null || viewFcSesRelatedDataList.Count() <= 0)
                    {
                        Alert.ShowInTop("Error in getting Contract NO.!", MessageBoxIcon.Question);
                        return;
                    }
                    //判断Net Value字段是否是0
                    if (sesList.Where(p => p.Net_Value == null || p.Net_Value.Value <= decimal.Zero).Count() > 0)
                    {
                        Alert.ShowInTop("Net value of SES (" + String.Join(",", sesList.Where(p => p.Net_Value == null || p.Net_Value.Value <= decimal.Zero).Select(p => p.SES).ToList()) + ") is null/0! Please recheck it!", MessageBoxIcon.Question);
                        return;
                    }

                    // Positive tax rates must all be equal: rates 0.13 and 0.09 stop the import,
                    // while 0.13 and 0 pass because zero rates are left out of this check.
                    if (fcCptList.Where(p => p.Tax_rate > 0).Select(p => p.Tax_rate).Distinct().Count() > 1)
                    {
                        Alert.ShowInTop("More than one Tax Rate exist!Please recheck the Tax!", MessageBoxIcon.Question);
                        return;
                    }
                    // The first row's tax rate must match an entry in Base_TaxRate, or the import
                    // stops with a warning.
                    if (Funs.DB.Base_TaxRate.Count(p => p.TaxRate == fcCptList.FirstOrDefault().Tax_rate) <= 0)
                    {
                        Alert.ShowInTop("More than one Tax Rate exist!Please recheck the Tax!", MessageBoxIcon.Question);
                        return;
                    }

                    #region  计算Func_Progress
                    // Per contract record with Validate_Date before Expire_Date, a value is added:
                    // 0 when the contract has not started and 100 when it has expired. Only
                    // whether the list ends up empty is used, so a contract without such a record
                    // stops the import.
                    List<float> timeSpanList = new List<float>();
                    foreach (var item in fcSesRelatedDataList)
                    {
                        if (item.Validate_Date != null && item.Expire_Date != null)
                        {
                            if (item.Validate_Date.Value < item.Expire_Date.Value)
                            {
                                if (item.Validate_Date.Value > DateTime.Now)
                                {
                                    timeSpanList.Add(0);
                                    continue;
                                }

                                if (item.Expire_Date.Value < DateTime.Now)
                                {
                                    timeSpanList.Add(100);
                                    continue;
                                }

                                int span1 = GetTimeSpan(item.Validate_Date.Value, DateTime.Now, 1);
                                int span2 = GetTimeSpan(item.Validate_Date.Value, item.Expire_Date.Value, 1);
                                timeSpanList.Add((float)(span1 / span2 * 100));
                            }
                        }
                    }
                    if (timeSpanList.Count() == 0)
                    {
                        Alert.ShowInTop("Error:getting the time span:Wrong time input for this contract!Please recheck it!", MessageBoxIcon.Question);
                        return;
                    }
                    #endregion

                    #region  到会话框
                    // The lists travel to the confirmation postback as JSON in ViewState;
                    // PageManager1_CustomEvent rebuilds them from there, so the spreadsheet is not
                    // read a second time.
                    this.ViewState["sesNoList"] = JsonConvert.SerializeObject(sesNoList);
                    this.ViewState["fcCptList"] = JsonConvert.SerializeObject(fcCptList);
                    this.ViewState["sesRelateFoList"] = JsonConvert.SerializeObject(viewFcSesRelatedDataList.ToList());
                    this.ViewState["sesList"] = JsonConvert.SerializeObject(sesList);
                    this.ViewState["exisSesList"] = JsonConvert.SerializeObject(exisSesList);

                    #endregion

                    string msg = string.Empty;
                    string msg1 = string.Empty;
                    string msg2 = string.Empty;
                    string msg3 = string.Empty;
                    string msg4 = string.Empty;
                    string msg5 = string.Empty;
                    string cptStr = string.Empty;
                    string cptDays = string.Empty;
                    string sesDays = string.Empty;
                    string budget = string.Empty;
                    string msgDel = string.Empty;

                    // Joins the target CPT numbers; with the single FO this is normally one
                    // number, which the query below compares with CPT_No.
                    cptStr = string.Join(",", cptNoList);
                    //判断数据库中是否存在该CPT的SES，如果存在且与新生成的SES不一直，则删除
                    List<SESList> delSesList = Funs.DB.SESList.Where(p => p.CPT_No == cptStr && !sesNoList.Contains(p.SES)).ToList();
                    var delSes = string.Join(",", delSesList.Select(p => p.SES));
                    if (!string.IsNullOrEmpty(delSes))
                    {
                        msgDel = "SES:(" + delSes + ")将会被删除！";
                    }

                    // The main confirmation text depends on two facts: whether any SES already
                    // exists in the database, and whether a CPT is selected in txtCPTNO.
                    if (exisSesList != null && exisSesList.Count > 0)
                    {
                        var exisSesStr = string.Join(",", exisSesList.Select(p => p.SES));
                        if (string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                        {
                            msg = string.Format("SES:({0}) 已存在于CPT:{1}，是否需要覆盖CPT NO:{2}？{3} 确认(覆盖)/取消(退出）", exisSesStr, cptStr, cptStr, msgDel);

                        }
                        else
                        {
                            msg = string.Format("SES:({0}) 已存在于CPT:{1}，是否删除已存在的SES并且将数据导入CPT NO:{2}? {3} 确认(继续)/取消(退出）", exisSesStr, cptStr, txtCPTNO.Text.Trim(), msgDel);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                        {
                            msg = string.Format("新的CPT:({0})将会生成？确认 / 取消(退出）", cptStr);
                        }
                        else
                        {
                            msg = string.Format("是否删除已存在的SES并且将数据导入CPT NO:{0}? {1} 确认(继续)/取消(退出）", txtCPTNO.Text.Trim(), msgDel);
                        }
                    }

                    // GetTimeSpan never returns a negative value, so these warnings in practice
                    // list the SES rows whose span is null because one of its two dates was
                    // missing.
                    if (sesList.Where(p => p.BoQ_Days == null || p.BoQ_Days < 0).Count() > 0)
                    {
                        cptDays = String.Join(",", sesList.Where(p => p.BoQ_Days == null || p.BoQ_Days <= 0).Select(p => p.SES).ToList());
                        msg2 = "BoQ_Days of:(" + cptDays + ")是空或负值，确定(继续)，取消(退出)!";
                    }
                    if (sesList.Where(p => p.Con_Days == null || p.Con_Days < 0).Count() > 0)
                    {
                        sesDays = String.Join(",", sesList.Where(p => p.Con_Days == null || p.Con_Days < 0).Select(p => p.SES).ToList());
                        msg1 = "CON of:(" + sesDays + ")是空或负值，确定(继续)，取消(退出)!";
                    }

                    if (sesList.Where(p => p.SES_Days == null || p.SES_Days < 0).Count() > 0)
                    {
                        string sesDay = string.Join(",", sesList.Where(p => p.SES_Days == null || p.SES_Days < 0).Select(p => p.SES).ToList());
                        msg3 = "Ses_Day of:(" + sesDay + ")是空或负值，确定(继续)，取消(退出)!";
                    }
                    // A zero Budget is only warned about; it also skips By_Perc for that SES.
                    if (sesList.Where(p => p.Budget == 0).Count() > 0)
                    {
                        budget = string.Join(",", sesList.Where(p => p.Budget == 0).Select(p => p.SES).ToList());
                        msg5 = "Budget of:(" + budget + ")值为0，确定(继续)，取消(退出)!";
                    }
                    if (fcCptList.Where(p => p.Tax_rate == null || p.Tax_rate <= 0).Count() > 0)
                    {
                        msg4 = "The Tax Rate of SES:(" + string.Join(",", fcCptList.Where(p => p.Tax_rate == null || p.Tax_rate <= 0).Select(p => p.SES_No).ToList()) + ") is null/0 ，Is it right?";
                    }

                    // Stores the code of the first pending warning: 2 tax rate, 3 Con_Days, 4
                    // BoQ_Days, 5 SES_Days, 6 budget. isOkMsg shows the warning for that code and
                    // stores the code of the next one.
                    if (msg4 != string.Empty)
                    {
                        ViewState["msg"] = JsonConvert.SerializeObject("2");
                    }
                    else if (msg1 != string.Empty)
                    {
                        ViewState["msg"] = JsonConvert.SerializeObject("3");
                    }
                    else if (msg2 != string.Empty)
                    {
                        ViewState["msg"] = JsonConvert.SerializeObject("4");
                    }
                    else if (msg3 != string.Empty)
                    {
                        ViewState["msg"] = JsonConvert.SerializeObject("5");
                    }
                    else if (msg5 != string.Empty)
                    {
                        ViewState["msg"] = JsonConvert.SerializeObject("6");
                    }

                    if (msg4 == string.Empty && msg1 == string.Empty && msg2 == string.Empty && msg3 == string.Empty && msg5 == string.Empty)
                    {
                        // With no warnings, OK goes straight to SaveConfirm_OK and the save;
                        // otherwise it goes to SaveConfirm_OK1 and the warning chain. Cancel sends
                        // SaveConfirm_Cancel, which PageManager1_CustomEvent does not handle, so
                        // nothing is saved.
                        PageContext.RegisterStartupScript(Confirm.GetShowReference(msg, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Confirm.GetShowReference(msg, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK1"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                    }
                }
                else
                {
                    Alert.ShowInTop("No data!", MessageBoxIcon.Warning);
                }

                #endregion
            }
            catch (Exception)
            {
                // Names the SES numbers collected so far; cptList is not filled in this method, so
                // the CPT part of the message stays empty.
                Alert.ShowInTop("Error in saving SES (" + String.Join(",", sesNoList) + ") to DB!Error in saving " + String.Join(",", cptList.Select(p => p.CPT_No).ToList()) + " to DB!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 确认框返回事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Confirm_OK comes from btnDownLoad_Click and streams the template file stored on disk
            // as "SES ReportToCPT.xlsx", offered to the browser under the name "SES Report.xlsx".
            // Response.End stops the rest of the page from running.
            if (e.EventArgument == "Confirm_OK")
            {
                //打开Excel下载界面
                string zipPath = "File\\Excel\\SES ReportToCPT.xlsx";
                string fileName = Path.GetFileName("File\\Excel\\SES Report.xlsx");

                string filePath = Server.MapPath("~/") + zipPath;

                FileInfo fileInfo = new FileInfo(filePath);
                long fileSize = fileInfo.Length;
                Response.ClearContent();
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                Response.TransmitFile(filePath, 0, fileSize);
                Response.End();
            }
            else if (e.EventArgument == "SaveConfirm_OK")
            {
                //执行保存操作
                var sesNoList = JsonConvert.DeserializeObject<List<string>>(ViewState["sesNoList"].ToString());
                var fcCptList = JsonConvert.DeserializeObject<List<FC_SESReportToCPT>>(ViewState["fcCptList"].ToString());
                var sesRelateFoList = JsonConvert.DeserializeObject<List<View_FC_SESRelatedData>>(ViewState["sesRelateFoList"].ToString());
                var sesList = JsonConvert.DeserializeObject<List<SESList>>(ViewState["sesList"].ToString());
                var exisSesList = JsonConvert.DeserializeObject<List<SESList>>(ViewState["exisSesList"].ToString());
                isOk(sesNoList, fcCptList, sesRelateFoList, sesList, exisSesList);
            }
            else if (e.EventArgument == "SaveConfirm_OK1")
            {
                //执行保存操作
                var msg = JsonConvert.DeserializeObject<string>(ViewState["msg"].ToString());
                var fcCptList = JsonConvert.DeserializeObject<List<FC_SESReportToCPT>>(ViewState["fcCptList"].ToString());
                var sesList = JsonConvert.DeserializeObject<List<SESList>>(ViewState["sesList"].ToString());
                isOkMsg(fcCptList, sesList, msg);
            }
        }

        /// <summary>
        /// Shows one warning of the chain per call. It rebuilds all warning texts, shows the one
        /// for code msg, and sets ViewState["msg"] to the next warning present. The dialog's OK
        /// goes to SaveConfirm_OK1 while more warnings remain and to SaveConfirm_OK after the last
        /// one. For example, with tax and BoQ warnings it shows the tax text with code "2" and then
        /// the BoQ text with code "4", after which OK saves. It always returns true.
        /// </summary>
        private bool isOkMsg(List<FC_SESReportToCPT> fcCptList, List<SESList> sesList, string msg)
        {
            string msg4 = string.Empty;
            string msg1 = string.Empty;
            string msg2 = string.Empty;
            string msg3 = string.Empty;
            string msg5 = string.Empty;

            string errMsg = string.Empty;

            // These checks must stay in line with the ones at the end of btnAudit_Click, or a code
            // can point at a warning whose text here is empty.
            if (fcCptList.Where(p => p.Tax_rate == null || p.Tax_rate <= 0).Count() > 0)
            {
                msg4 = "The Tax Rate of SES:(" + string.Join(",", fcCptList.Where(p => p.Tax_rate == null || p.Tax_rate <= 0).Select(p => p.SES_No).ToList()) + ") is null/0 ，Is it right?";
            }

            if (sesList.Where(p => p.BoQ_Days == null || p.BoQ_Days < 0).Count() > 0)
            {
                string cptDays = String.Join(",", sesList.Where(p => p.BoQ_Days == null || p.BoQ_Days <= 0).Select(p => p.SES).ToList());
                msg2 = "BoQ_Days of:(" + cptDays + ")是空或负值，确定(继续)，取消(退出)!";
            }
            if (sesList.Where(p => p.Con_Days == null || p.Con_Days < 0).Count() > 0)
            {
                errMsg = string.Join(",", sesList.Where(p => p.Con_Days == null || p.Con_Days < 0).Select(p => p.SES).ToList());
                msg1 = "CON of:(" + errMsg + ")是空或负值，确定(继续)，取消(退出)!";
            }

            if (sesList.Where(p => p.SES_Days == null || p.SES_Days < 0).Count() > 0)
            {
                string sesDay = string.Join(",", sesList.Where(p => p.SES_Days == null || p.SES_Days < 0).Select(p => p.SES).ToList());
                msg3 = "Ses_Day of:(" + sesDay + ")是空或负值，确定(继续)，取消(退出)!";
            }

            if (sesList.Where(p => p.Budget == 0).Count() > 0)
            {
                string budget = string.Join(",", sesList.Where(p => p.Budget == 0).Select(p => p.SES).ToList());
                msg5 = "Budget of:(" + budget + ")值为0，确定(继续)，取消(退出)!";
            }
            // Tax warning shown; the next code is the first of Con_Days, BoQ_Days, SES_Days and
            // budget that has a warning.
            if (msg == "2")
            {
                if (msg1 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("3");
                }
                else if (msg2 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("4");
                }
                else if (msg3 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("5");
                }
                else if (msg5 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("6");
                }

                if (msg1 == string.Empty && msg2 == string.Empty && msg3 == string.Empty && msg5 == string.Empty)
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg4, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg4, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK1"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
            }
            // Con_Days warning shown; BoQ_Days, SES_Days and budget warnings may still follow.
            if (msg == "3")
            {
                if (msg2 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("4");
                }
                else if (msg3 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("5");
                }
                else if (msg5 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("6");
                }

                if (msg2 == string.Empty && msg3 == string.Empty && msg5 == string.Empty)
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg1, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg1, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK1"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
            }
            // BoQ_Days warning shown; SES_Days and budget warnings may still follow.
            if (msg == "4")
            {
                if (msg3 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("5");
                }
                else if (msg5 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("6");
                }
                if (msg3 == string.Empty && msg5 == string.Empty)
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg2, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg2, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK1"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
            }

            // SES_Days warning shown; only the budget warning can follow.
            if (msg == "5")
            {
                if (msg5 != string.Empty)
                {
                    ViewState["msg"] = JsonConvert.SerializeObject("6");
                }
                if (msg5 == string.Empty)
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg3, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Confirm.GetShowReference(msg3, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK1"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
                }
            }
            // Budget is the last warning, so its OK always leads to SaveConfirm_OK and the save.
            if (msg == "6")
            {
                PageContext.RegisterStartupScript(Confirm.GetShowReference(msg5, string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "SaveConfirm_OK"), PageManager1.GetCustomEventReference("SaveConfirm_Cancel")));
            }
            return true;
        }

        /// <summary>
        /// 保存字段判断并完成覆盖
        /// </summary>
        /// <returns></returns>
        private void isOk(List<string> sesNoList, List<FC_SESReportToCPT> fcCptList, List<View_FC_SESRelatedData> sesRelateFoList, List<SESList> sesList,
            List<SESList> exisSesList)
        {
            // Saves a confirmed import. It opens the connection only when it is closed, so
            // openedHere remembers whether finally must close it again. The transaction is set on
            // the DataContext, so every SubmitChanges below runs inside it; without it each
            // SubmitChanges would commit on its own.
            List<CPTList> cptList = new List<CPTList>();
            string cptNo = string.Empty;
            bool openedHere = Funs.DB.Connection.State != ConnectionState.Open;
            if (openedHere)
            {
                Funs.DB.Connection.Open();
            }
            Funs.DB.Transaction = Funs.DB.Connection.BeginTransaction();
            try
            {
            // SES numbers being re-imported are first removed from SESList and FC_SESReportToCPT,
            // and that is submitted before the new rows are inserted with the same SES numbers,
            // all within one transaction.
            if (exisSesList.Count > 0)
            {
                // Existing rows are found again by SES number in the database, since the objects
                // from ViewState are copies not tracked by this DataContext.
                List<string> exisSes = exisSesList.Select(p => p.SES).ToList();
                List<SESList> delSesList = Funs.DB.SESList.Where(p => exisSes.Contains(p.SES)).ToList();
                List<FC_SESReportToCPT> delFoList = Funs.DB.FC_SESReportToCPT.Where(p => exisSes.Contains(p.SES_No)).ToList();
                if (delSesList.Count > 0)
                {
                    Funs.DB.SESList.DeleteAllOnSubmit(delSesList);
                }

                if (delFoList.Count > 0)
                {
                    Funs.DB.FC_SESReportToCPT.DeleteAllOnSubmit(delFoList);
                }

                Funs.DB.SubmitChanges();
            }

            // Overwrite path: a selected CPT, or SES numbers that already belong to a CPT, mean an
            // existing CPT row is updated instead of a new one being inserted.
            if (!string.IsNullOrEmpty(txtCPTNO.Text.Trim()) || exisSesList.Count > 0)
            {
                if (!string.IsNullOrEmpty(txtCPTNO.Text.Trim()))
                {
                    cptNo = txtCPTNO.Text.Trim();
                }
                else
                {
                    // Without a selection, the CPT of the first existing SES is used; SES spread
                    // over several CPTs still update only this one.
                    cptNo = exisSesList.Select(p => p.CPT_No).Distinct().FirstOrDefault().ToString();
                }

                List<CPTList> existCpt = Funs.DB.CPTList.Where(p => p.CPT_No == cptNo).ToList();
                if (existCpt.Count > 0)
                {
                    foreach (var item in existCpt)
                    {
                        FC_SESReportToCPT foItem = fcCptList.FirstOrDefault(p => p.FO == item.Contract_No);
                        View_FC_SESRelatedData relateItem = sesRelateFoList.FirstOrDefault(p => p.FO_NO == item.Contract_No);
                        // Contract data is refreshed from View_FC_SESRelatedData when a record
                        // matches the CPT's Contract_No; otherwise the CPT keeps its stored
                        // values.
                        if (relateItem != null)
                        {
                            item.Contract_No = relateItem.FO_NO;
                            item.CA = relateItem.Contract_Admin;
                            item.Contractor = relateItem.ContractorId;
                            item.ContractorEng = relateItem.Contractor_Eng;
                            item.ContractorCN = relateItem.Contraor_CN;
                            item.FC_Desctription = relateItem.Discipline;
                            item.FC_Price_Scheme = relateItem.Pricing_SchemeId;
                            item.FC_Start_Date = relateItem.Validate_Date;
                            item.FC_End_Date = relateItem.Expire_Date;
                        }
                        if (foItem != null)
                        {
                            item.Tax = foItem.Tax_rate;
                            item.Currency = foItem.Currency;
                        }
                        // CPT totals add up every SES of this import, skipping null values: net
                        // values 1000 and 500 give Net_Amount 1500. Tax_Amount is stored as text.
                        item.Net_Amount = sesList.Where(p => p.Net_Value != null).Sum(p => p.Net_Value);
                        item.Tax_Amount = sesList.Where(p => p.Tax_Value != null).Sum(p => p.Tax_Value).ToString();
                        item.CT_Director = ddlCtDirector.SelectedValue;
                        item.CT_GM = hidCTGM.Text;

                        List<string> foNoList = fcCptList.Where(p => sesNoList.Contains(p.SES_No) && !string.IsNullOrEmpty(p.FO) && !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)).Select(p => p.FO).ToList();
                        // Comment is written only when the filter finds at least one FO; otherwise
                        // the CPT keeps its earlier Comment.
                        if (foNoList.Count > 0)
                        {
                            item.Comment = string.Join("/", foNoList);
                        }
                        item.Report_Date = DateTime.Now;
                        item.UserId = this.CurrUser.UserId;
                        // Last_Payment records the dropdown value that enabled the accepted-SES
                        // check in btnAudit_Click.
                        item.Last_Payment = ddlLastPayment.SelectedValue;
                        cptList.Add(item);

                        // After the CPT is updated, every SES row still assigned to it is deleted
                        // along with its imported rows, so the CPT ends up holding only the SES of
                        // this import, as the confirmation warned.
                        List<SESList> delSesList = Funs.DB.SESList.Where(p => p.CPT_No == item.CPT_No).ToList();
                        List<string> deleteSesNo = delSesList.Select(p => p.SES).ToList();
                        List<FC_SESReportToCPT> delFoList = Funs.DB.FC_SESReportToCPT.Where(p => deleteSesNo.Contains(p.SES_No)).ToList();
                        Funs.DB.SESList.DeleteAllOnSubmit(delSesList);
                        Funs.DB.FC_SESReportToCPT.DeleteAllOnSubmit(delFoList);

                        Funs.DB.SubmitChanges();
                    }
                }
            }
            else
            {
                // New-CPT path: one CPT per distinct FO, a single one after the single-FO check,
                // numbered by SpGetNewCode4 with the prefix "CPT-<FO>-".
                List<string> mainGroupList = fcCptList.GroupBy(p => p.FO).Select(p => p.Key).ToList();
                List<View_FC_SESRelatedData> relateList = sesRelateFoList.Where(p => mainGroupList.Contains(p.FO_NO)).ToList();
                if (mainGroupList.Count > 0)
                {
                    foreach (var item in mainGroupList)
                    {
                        FC_SESReportToCPT foItem = fcCptList.FirstOrDefault(p => p.FO == item);
                        View_FC_SESRelatedData relateItem = relateList.FirstOrDefault(p => p.FO_NO == item);
                        CPTList newCpt = new CPTList();
                        newCpt.Contract_No = item;
                        cptNo = BLL.SQLHelper.RunProcNewId("SpGetNewCode4", "dbo.CPTList", "CPT_No", "CPT-" + item + "-");
                        newCpt.CPT_No = cptNo;
                        if (relateItem != null)
                        {
                            newCpt.CA = relateItem.Contract_Admin;
                            newCpt.Contractor = relateItem.ContractorId;
                            newCpt.ContractorEng = relateItem.Contractor_Eng;
                            newCpt.ContractorCN = relateItem.Contraor_CN;
                            newCpt.FC_Desctription = relateItem.Discipline;
                            newCpt.FC_Price_Scheme = relateItem.Pricing_SchemeId;
                            newCpt.FC_Start_Date = relateItem.Validate_Date;
                            newCpt.FC_End_Date = relateItem.Expire_Date;
                        }

                        if (foItem != null)
                        {
                            newCpt.Tax = foItem.Tax_rate;
                            newCpt.Currency = foItem.Currency;
                        }

                        // The new CPT's totals are computed the same way as in the overwrite path,
                        // from every SES of this import.
                        newCpt.Net_Amount = sesList.Where(p => p.Net_Value != null).Sum(p => p.Net_Value);
                        newCpt.Tax_Amount = sesList.Where(p => p.Tax_Value != null).Sum(p => p.Tax_Value).ToString();
                        newCpt.CT_Director = ddlCtDirector.SelectedValue;
                        newCpt.CT_GM = hidCTGM.Text;
                        List<string> foNoList = fcCptList.Where(p => p.SES_No == item && !string.IsNullOrEmpty(p.FO) && !string.IsNullOrEmpty(p.WBS) || !string.IsNullOrEmpty(p.Network)).Select(p => p.FO).ToList();
                        if (foNoList.Count > 0)
                        {
                            newCpt.Comment = string.Join("/", foNoList);
                        }
                        newCpt.Report_Date = DateTime.Now;
                        newCpt.UserId = this.CurrUser.UserId;
                        newCpt.Last_Payment = ddlLastPayment.SelectedValue;
                        cptList.Add(newCpt);
                    }
                }
                if (cptList.Count > 0)
                {
                    // New CPT rows are queued here and written by the final SubmitChanges together
                    // with the SES rows that refer to them.
                    Funs.DB.CPTList.InsertAllOnSubmit(cptList);
                }

            }

            // Every imported sheet row is inserted; their SES numbers are free again because the
            // earlier deletes were submitted inside the same transaction.
            Funs.DB.FC_SESReportToCPT.InsertAllOnSubmit(fcCptList);
            if (sesList.Count > 0)
            {
                // Each SES takes the CPT number of the CPT whose Contract_No equals its row's FO,
                // in both the new and the updated case; only when none matches is the selected CPT
                // number used.
                for (int i = 0; i < fcCptList.Count; i++)
                {
                    var sesInfo = sesList.FirstOrDefault(p => p.SES == fcCptList[i].SES_No);
                    var cptInfo = cptList.FirstOrDefault(p => p.Contract_No == fcCptList[i].FO);
                    if (cptInfo != null)
                    {
                        sesInfo.CPT_No = cptInfo.CPT_No;
                    }
                    else
                    {
                        sesInfo.CPT_No = txtCPTNO.Text.Trim();
                    }
                }
                Funs.DB.SESList.InsertAllOnSubmit(sesList);
            }
            // The inserts and CPT updates are submitted in this final SubmitChanges, and the
            // transaction holding the deletes above is committed only after it succeeds.
            Funs.DB.SubmitChanges();
            Funs.DB.Transaction.Commit();
            }
            catch
            {
                // Rolls back every delete and insert of this save, then rethrows, so the rebinding
                // and success notice below do not run.
                Funs.DB.Transaction.Rollback();
                throw;
            }
            finally
            {
                // Clears the finished transaction from the DataContext, and closes the connection
                // only when this method opened it.
                Funs.DB.Transaction = null;
                if (openedHere)
                {
                    Funs.DB.Connection.Close();
                }
            }

            // After a successful save the grid is rebound, the saved CPT is selected, and its SES
            // rows are loaded into Grid2.
            ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

            this.BindGrid();
            Grid1.SelectedRowID = cptNo;
            this.BindGrid1(cptNo);
            // The notice lists the imported SES numbers and the CPT numbers created or updated.
            ShowNotify("Saved SES (" + String.Join(",", sesNoList) + ") into DB!<br/>"
                + " Saved CPT " + String.Join(",", cptList.Select(p => p.CPT_No).ToList())
                + " into DB!", MessageBoxIcon.Success);
        }
        #endregion
        #region 下载模板
        /// <summary>
        /// 下载模板按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Only asks for confirmation; the file is sent when OK returns Confirm_OK to
            // PageManager1_CustomEvent.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", string.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }


        #endregion

        #region 时间验证方法（TimeValidation）
        /// <summary>
        /// 时间验证方法（TimeValidation）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string TimeValidation(object time)
        {
            // Returns "" when the value parses as a date and a fixed message when it does not;
            // parse exceptions are caught here rather than passed on. Text with a dot must match
            // dd.MM.yyyy exactly under the invariant culture, and other text goes through
            // Convert.ToDateTime under the current culture.
            string content = string.Empty;
            try
            {         
                if (time.ToString().Contains("."))
                {
                    DateTime dat = DateTime.ParseExact(time.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                }
                else
                {
                    DateTime dat = Convert.ToDateTime(time);
                }
            }
            catch (Exception)
            {
                content = "Please enter a valid time format！";
            }
            return content;
        }
        #endregion

        #region 验证是否是数字
        /// <summary>
        /// True when the value, after DecibelConversion and decimal.ToString, is an integer or a
        /// dot decimal with an optional minus sign. Text that DecibelConversion cannot parse makes
        /// it throw instead of returning false.
        /// </summary>
        public static bool IsNumber(object input)
        {
            Regex regex = new Regex(@"^-?\d+$|^(-?\d+)(\.\d+)?$");
            string str = input != null ? DecibelConversion(input.ToString()).ToString() : "";
            return regex.IsMatch(str.Trim());
        }

        /// <summary>
        /// 验证是否纯数字
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsWholeNumber(object input)
        {
            // Accepts an optional minus sign followed by digits only, so "007" and "-5" pass while
            // "5.0", " 5" and "" do not; the size of the number is not checked.
            Regex number = new Regex(@"^[-]?[0-9]\d*$");
            string str = input != null ? input.ToString() : "";
            return number.IsMatch(str);
        }
        #endregion

        #region 小数转化
        /// <summary>
        /// Turns European-style number text into a decimal. With both comma and dot, dots are
        /// dropped as thousands separators and the text after the last comma becomes the fraction:
        /// "1.234.567,89" gives 1234567.89. A lone comma is taken as the decimal point, so "12,5"
        /// gives 12.5. Text longer than 18 characters is cut to its first 17, empty text gives 0,
        /// and anything decimal.Parse rejects throws a FormatException.
        /// </summary>
        public static decimal DecibelConversion(string input)
        {
            string str = string.Empty;
            if (input.Contains(',') && input.Contains('.'))
            {
                var arr = input.Replace(".", "").Split(',');
                if (arr.Length > 0)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        str += (i < (arr.Length - 1) ? arr[i] : ("." + arr[i]));
                    }
                }
            }
            else if (input.Contains(','))
            {
                str = input.Replace(",", ".");
            }
            else
            {
                str = input;
            }

            str = str.Length > 18 ? (str.Substring(0, 17)) : str;

            if (string.IsNullOrEmpty(str))
            {
                str = "0";
            }

            return decimal.Parse(str);
        }
        #endregion

        #region 时间转化
        /// <summary>
        /// Parses the value as TimeValidation does and returns the date with the time of day
        /// dropped, by formatting it as yyyy-MM-dd and parsing that again. A null value leaves dt
        /// empty, and DateTime.Parse then throws a FormatException.
        /// </summary>
        public static DateTime TimeValue(object value)
        {
            string dt = string.Empty;
            if (value != null)
            {
                if (value.ToString().Contains("."))
                {
                    dt = DateTime.ParseExact(value.ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                }
                else
                {
                    dt = DateTime.Parse(value.ToString()).ToString("yyyy-MM-dd");
                }
            }

            return DateTime.Parse(dt);
        }

        #region 获取时间差
        /// <summary>
        /// 获取时间差返回天数
        /// </summary>
        /// <param name="timeType">时间格式（1:天,2:h,3:m,其他:秒）</param>
        /// <returns></returns>
        public int GetTimeSpan(DateTime startTime, DateTime endTime, int timeType = 1)
        {
            // A start later than the end gives 0, never a negative span. Type 1 returns whole
            // days, with partial days cut off, so 47 hours give 1; types 2 and 3 and the default
            // return only the hours, minutes or seconds part, so 26 hours give 2 for type 2.
            if (startTime > endTime)
            {
                return 0;
            }
            TimeSpan ts = endTime - startTime;
            switch (timeType)
            {
                case 1: return ts.Days;
                case 2: return ts.Hours;
                case 3: return ts.Minutes;
                default: return ts.Seconds;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Selecting a CPT loads its SES rows and fills txtCPTNO, which makes the next import
        /// target that CPT and requires the sheet's FO to match it.
        /// </summary>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            BindGrid1(Grid1.SelectedRowID);
            txtCPTNO.Text = Grid1.SelectedRowID;
        }

        /// <summary>
        /// Clearing the CPT number makes the next import use the CPTs of SES rows that already
        /// exist, or create a new CPT.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            txtCPTNO.Text = string.Empty;
        }

        /// <summary>
        /// Returns the contractor's Contractor and ContractorCN text joined without a separator, or
        /// null when the id is null or no contractor is found.
        /// </summary>
        protected string ConvertContract(object con)
        {
            if (con != null)
            {
                var contractInfo = BLL.ContractorService.GetContractorById(con.ToString());
                if (contractInfo != null)
                {
                    return contractInfo.Contractor + contractInfo.ContractorCN;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the price scheme's name, or null when the id is null or no scheme is found.
        /// </summary>
        protected string ConvertPriceScheme(object ps)
        {
            if (ps != null)
            {
                var psInfo = BLL.PriceSchemeService.GetPriceSchemeById(ps.ToString());
                if (psInfo != null)
                {
                    return psInfo.PriceScheme;
                }
            }

            return null;
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Like editing, export needs a selected row; only SelectedRowID, the CPT number, is
            // passed on to ExportExcel.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string cptNo = Grid1.SelectedRowID;

            ExportExcel(cptNo);
        }
    }
}
