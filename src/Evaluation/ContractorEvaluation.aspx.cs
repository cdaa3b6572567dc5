/*
 * Lists contractor evaluation records from View_Contractor_Evaluation in a paged, filterable grid,
 * and lets permitted users open an edit window, send reminder emails and export one record to an
 * Excel form. Page loads, paging, sorting, filter changes and popup closes all lead to BindGrid,
 * which queries the view again each time. Row selection decides for each record whether editing is
 * shown, while GetButtonPower unhides the export, send and add buttons from the user's menu
 * rights. The email handler scans contracts within about six months of expiry and mails their
 * coordinators, skipping addresses already logged as sent. The export fills a copy of an xlsx
 * template from the selected view row, from monthly scores returned by a stored procedure and from
 * safety bonus data, then streams the file back.
 */
using BLL;
using Model;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Appsettings = FineUIPro.Web.common.Appsettings;
using ConfigHelper = FineUIPro.Web.common.ConfigHelper;
using HeBingSQL = FineUIPro.Web.common.HeBingSQL;
using JsonHelper = FineUIPro.Web.common.JsonHelper;
using StrToIdHelper = FineUIPro.Web.common.StrToIdHelper;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Data.SqlClient;
using System.Data;
using FineUIPro.Web.common;
using BLL.Common;

namespace FineUIPro.Web.Evaluation
{
    public partial class ContractorEvaluation : PageBase
    {
        #region 定义项
        /// <summary>
        /// 年初至今数据对象
        /// </summary>
        public class YearToDateModel
        {
            /// <summary>
            /// 合同编码
            /// </summary>
            public string FO_NO { get; set; } = string.Empty;
            /// <summary>
            /// 月份
            /// </summary>
            public string dataMonth { get; set; } = string.Empty;
            /// <summary>
            /// 总分值
            /// </summary>
            public string SumScore { get; set; } = string.Empty;
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Permissions and the first grid fill run only on the initial request; on postbacks
            // the event handlers rebind the grid themselves.
            if (!IsPostBack)
            {
                // GetButtonPower only ever unhides buttons, so it never undoes a visibility set
                // elsewhere.
                this.GetButtonPower();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional FO_NO condition be appended with a leading AND, whether
            // or not it is used.
            string strSql = @"SELECT * from View_Contractor_Evaluation WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtFO_NO.Text.Trim()))
            {
                // The filter is a contains match: the trimmed text is wrapped in % and passed as a
                // parameter, so typing 123 matches any FO_NO with 123 anywhere in it, and an empty
                // box returns every row of the view.
                strSql += " AND FO_NO LIKE @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.txtFO_NO.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before paging, so the pager shows the total
            // number of matching rows and not just those on the current page.
            Grid1.RecordCount = table.Rows.Count;
            // GetPagedDataTable receives Grid1 together with the whole table; the paging and sort
            // handlers set Grid1's properties before they rebind, so this call sees the new
            // values.
            DataTable newtb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = newtb.DefaultView;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before BindGrid so the rebuilt page is the one that was
            // requested.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页显示的条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value is the page size as text; Convert.ToInt32 turns it into the
            // number of rows per page before the grid is rebuilt.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The sort field and direction are stored on Grid1, and the data is queried again
            // instead of being re-sorted in memory here.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region Grid行点击事件
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // With nothing selected the handler does nothing, so the edit button and double click
            // keep their current state.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                // Rights are read again on each selection, before the check that is specific to
                // the record.
                this.GetButtonPower();
                // unit may be null when the user's department is not found; the condition below
                // tests for null before it reads DepartCode.
                var unit = BLL.DepartService.GetDepartById(this.CurrUser.DepartId);
                var sesData = BLL.SESRelatedDataService.GetSESRelatedDataById(Grid1.SelectedRowID);
                // When the selected ID has no SESRelatedData record, the edit visibility stays as
                // it was for the previous selection.
                if (sesData != null)
                {
                    // Editing is allowed for the system administrator, the record's main
                    // coordinator, the record's buyer (compared by user ID), or anyone whose
                    // department code contains CT/K. Every other user gets the edit button hidden
                    // and row double click turned off, which closes the other route into
                    // btnEdit_Click.
                    if (this.CurrUser.UserId == Const.sysglyUserId || (this.CurrUser.UserId == sesData.Main_Coordinator || this.CurrUser.UserId == sesData.BuyerId || (unit != null && unit.DepartCode.Contains("CT/K"))))
                    {
                        btnEdit.Hidden = false;
                        Grid1.EnableRowDoubleClickEvent = true;
                    }
                    else
                    {
                        btnEdit.Hidden = true;
                        Grid1.EnableRowDoubleClickEvent = false;
                    }
                }
            }
        }
        #endregion

        #region 重新绑定列表
        /// <summary>
        /// 过滤文本框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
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

        #region 按钮事件
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // btnEdit_Click is also reached from a row double click, so the selection is checked
            // here as well as through button visibility.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            // The grid row ID serves as the SESRelatedData key; an ID that no longer resolves
            // shows a message instead of opening the window.
            var eva = BLL.SESRelatedDataService.GetSESRelatedDataById(Grid1.SelectedRowID);
            if (eva == null)
            {
                Alert.ShowInParent("The record does not exist!");
                return;
            }
            // The edit page opens in Window1 with the contract number as foNo; closing Window1
            // fires Window1_Close, which rebinds the grid so the changes show.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ContractorEvaluationEdit.aspx?foNo={0}", eva.FO_NO, "编辑 - ")));
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSendEmail_Click(object sender, EventArgs e)
        {
            // info collects success lines and errInfo collects failure lines across all contracts;
            // both are shown together in one alert at the end.
            string errInfo = string.Empty;
            string info = string.Empty;
            // A contract qualifies when its expiry date is today or later and the date six months
            // and seven days before expiry is today or earlier. For example, a contract expiring
            // five months from now qualifies, one expiring seven months from now does not, and one
            // that expired yesterday does not.
            var foList = Funs.DB.FC_SESRelatedData.Where(x => x.Expire_Date != null && x.Expire_Date.Value.AddMonths(-6).AddDays(-7).Date <= DateTime.Now.Date && x.Expire_Date.Value.Date >= DateTime.Now.Date);
            if (foList.Count() > 0)
            {
                // 合同到期前约6个月起通知相关人员填写框架合同评估表
                foreach (var fo in foList)
                {
                    #region 获取接收人、发送邮件内容信息
                    //获取接收人
                    List<Sys_User> users = new List<Sys_User>();

                    // The sending mailbox settings are looked up by a fixed EmailID on every pass
                    // of the loop; when that record is missing the handler returns at once and no
                    // alert is shown.
                    Email_Pop popsw = Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == "7EC5E991-B7A0-495A-90ED-2BE15370C959");
                    if (popsw == null)
                    {
                        return;
                    }
                    #region MyRegion
                    string[] mailTo = null; //发送对象
                    string body = string.Empty; //正文
                    string ccEmail = string.Empty;
                    string secretCopy = string.Empty;
                    string attachUrl = string.Empty;
                    string[] copyArry = null; //抄送人
                    #endregion
                    string resultMsg = "";

                    // A contract with no or an unknown discipline is reminded with an empty discipline name.
                    var discipline = BLL.DisciplineService.GetDisciplineById(fo.DisciplineId) ?? new Base_Discipline { Discipline = string.Empty };

                    // Each named role on the contract adds at most one recipient, and only a user
                    // with a non-empty email. Contract admin, main coordinator and user
                    // representative are matched by UserId, while the buyer is matched by
                    // UserName.
                    var coordinator1 = Funs.DB.Sys_User.Where(x => x.UserId == fo.Contract_Admin && x.Email != null && x.Email != "");
                    if (coordinator1.Count() > 0)
                    {
                        users.Add(coordinator1.First());
                    }
                    var coordinator2 = Funs.DB.Sys_User.Where(x => x.UserName == fo.Buyer && x.Email != null && x.Email != "");
                    if (coordinator2.Count() > 0)
                    {
                        users.Add(coordinator2.First());
                    }
                    var coordinator3 = Funs.DB.Sys_User.Where(x => x.UserId == fo.Main_Coordinator && x.Email != null && x.Email != "");
                    if (coordinator3.Count() > 0)
                    {
                        users.Add(coordinator3.First());
                    }
                    var coordinator4 = Funs.DB.Sys_User.Where(x => x.UserId == fo.User_Representative && x.Email != null && x.Email != "");
                    if (coordinator4.Count() > 0)
                    {
                        users.Add(coordinator4.First());
                    }
                    // CTS/S 
                    var coordinator5 = Funs.DB.Sys_User.Join(Funs.DB.Sys_Role, x => x.RoleId, y => y.RoleId, (x, y) => new
                    {
                        x,
                        y
                    }).Where(x => x.y.RoleName == "CTS/S" && x.x.Email != null && x.x.Email != "").Select(x => x.x);
                    // Every user holding the CTS/S role who has an email is added whatever the
                    // contract is, so these users get a reminder for each qualifying contract.
                    if (coordinator5.Count() > 0)
                    {
                        foreach (var item in coordinator5)
                        {
                            users.Add(item);
                        }
                    }
                    // CTE/D Manager 、Cost Engineer / Contractor Leader
                    var coordinator6 = Funs.DB.Sys_User.Join(Funs.DB.Sys_Role, x => x.RoleId, y => y.RoleId, (x, y) => new
                    {
                        x,
                        y
                    }).Where(x => x.x.Email != null && x.x.Email != "" && (x.y.RoleName == "CTE/D Manager" || x.y.RoleName == "Cost Engineer Leader"
                                                                      || x.y.RoleName == "Contractor_Leader")).Select(x => x.x);

                    // Distinct removes an address repeated across roles, for example a user who is
                    // both buyer and main coordinator, so each person appears once in the To list.
                    mailTo = users.Select(x => x.Email).Distinct().ToArray();

                    // The CC list comes only from role membership and does not go through Distinct
                    // or the send-log filter below, so these users are copied on every mail that
                    // is sent.
                    copyArry = coordinator6.Select(x => x.Email).ToArray();

                    // 邮件重复发送
                    var sentEmailList = Funs.DB.Email_SendLog.Where(p => p.EmailStatus == "发送成功" && p.EmailTile.Contains("框架合同评估表") && p.EmailTile.Contains(discipline.Discipline.Replace("\r\n", "")) && p.EmailTile.Contains(fo.FO_NO) && mailTo.Contains(p.EmailURL)).ToList();
                    // A recipient is dropped when a successful send is logged to that address with
                    // a title containing the form phrase, the discipline name and the contract
                    // number. Running the button again therefore mails only the people not yet
                    // reached for that contract and discipline.
                    if (sentEmailList.Count > 0)
                    {
                        List<string> emailurl = sentEmailList.Select(p => p.EmailURL).ToList();
                        mailTo = mailTo.Where(p => !emailurl.Contains(p)).ToArray();
                    }

                    // If every recipient was already mailed, or none had an email, the contract is
                    // skipped with no message and adds nothing to info or errInfo.
                    if (mailTo != null && mailTo.Count() > 0)
                    {
                        // The body comes from the first template whose name contains the form
                        // phrase; without such a template no mail is sent for any contract.
                        var getContent = Funs.DB.SendEmailTemplate.Where(x => x.EmailName.Contains("框架合同评估"));
                        if (getContent.Count() > 0)
                        {
                            var context = getContent.Select(p => p.EmailContext).FirstOrDefault();
                            // 插入正文参数
                            NameValueCollection parame = new NameValueCollection();
                            // The parameter collection is empty, so the body is built with no
                            // values from this contract; the contract number and discipline appear
                            // only in the subject.
                            body = common.TemplateHelper.BulidByFile2(context, parame);

                            // The subject is the contract number, a dash, the discipline with line
                            // breaks removed, then the form phrase. This uses the same line-break
                            // removal as the send-log check above, so the search terms built there
                            // match this title.
                            if (BLL.Common.MailHelper.SendNetMail1(popsw, popsw.EmailYx, mailTo, fo.FO_NO + "-" + discipline.Discipline.Replace("\r\n", "") + " 框架合同评估表填写通知", body, ccEmail, secretCopy, attachUrl, copyArry, null, ref resultMsg))
                            {
                                info = info + ("合同:" + fo.FO_NO + "，专业:" + discipline.Discipline.Replace("\r\n", "") + "，框架合同评估表填写通知邮件发送成功!");
                            }
                            else
                            {
                                errInfo = errInfo + ("合同:" + fo.FO_NO + "，专业:" + discipline.Discipline.Replace("\r\n", "") + "，框架合同评估表填写通知邮件发送失败!");
                            }
                        }
                    }
                    #endregion
                }

                // Both strings stay empty only when no contract reached the send step, for example
                // because all its recipients were already mailed; that case shows the general
                // notice that the mails have been sent.
                if (info == string.Empty && errInfo == string.Empty)
                {
                    Alert.ShowInParent("框架合同评估表填写通知邮件已发送!");
                }
                else
                {
                    Alert.ShowInParent(info + errInfo);
                }
            }
            else
            {
                // Reached when no contract falls inside the expiry window.
                Alert.ShowInParent("无框架合同评估表填写通知邮件需发送!");
            }
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the edit window closes, so edited values show without another search.
            BindGrid();
        }
        #endregion

        #region 导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The template is read from File\Excel under the site root and only read; the filled
            // copy goes into a new folder named from the current time.
            string rootPath = Server.MapPath("~/");
            string fileUrl = rootPath + @"File\Excel\";
            string fileName = fileUrl + "承包商评估表.xlsx";
            string newUrl = rootPath + @"File\Excel\" + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";
            if (!System.IO.Directory.Exists(newUrl))
            {
                System.IO.Directory.CreateDirectory(newUrl);
            }
            string newFileName = newUrl + "out.xlsx";
            // The workbook is loaded from the template stream; every edit below happens in memory
            // and reaches disk only at the Write call near the end.
            IWorkbook wb = new XSSFWorkbook(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read), false);
            XSSFSheet sheet1 = (XSSFSheet)wb.GetSheet("Sheet1");
            IDataFormat dataFormat1 = wb.CreateDataFormat();
            ICellStyle style2 = wb.CreateCellStyle();
            style2.DataFormat = dataFormat1.GetFormat("#,##0.00");
            ICellStyle style3 = wb.CreateCellStyle();
            style3.DataFormat = dataFormat1.GetFormat("yyyy/m/d HH:mm:ss");
            XSSFFont font3 = (XSSFFont)wb.CreateFont();
            // font3 is applied to cells that hold the unticked marker S; style1 and newstyle2 are
            // used for ticked boxes, and newstyle3 (14 pt bold, centered) marks monthly scores
            // that belong to the current contract.
            font3.FontName = "Wingdings 2";
            font3.FontHeightInPoints = 11;
            XSSFFont font2 = (XSSFFont)wb.CreateFont();
            font2.FontName = "Arial";
            font2.FontHeightInPoints = 11;
            ICellStyle style1 = wb.CreateCellStyle();
            style1.VerticalAlignment = VerticalAlignment.Center;
            style1.SetFont(font2);
            XSSFFont newfont1 = (XSSFFont)wb.CreateFont();
            newfont1.FontName = "Arial";
            newfont1.FontHeightInPoints = 11;
            ICellStyle newstyle2 = wb.CreateCellStyle();
            newstyle2.VerticalAlignment = VerticalAlignment.Center;
            newstyle2.Alignment = HorizontalAlignment.Right;
            newstyle2.SetFont(newfont1);
            XSSFFont newfont = (XSSFFont)wb.CreateFont();
            newfont.FontName = "宋体";
            newfont.FontHeightInPoints = 8;
            ICellStyle newstyle = wb.CreateCellStyle();
            newstyle.DataFormat = dataFormat1.GetFormat("yyyy/m/d"); ;
            newstyle.VerticalAlignment = VerticalAlignment.Center;
            newstyle.Alignment = HorizontalAlignment.Center;
            newstyle.BorderTop = BorderStyle.Thin;
            newstyle.BorderRight = BorderStyle.Thin;
            newstyle.SetFont(newfont);

            XSSFFont newfont2 = (XSSFFont)wb.CreateFont();
            newfont2.FontName = "Arial";
            newfont2.FontHeightInPoints = 14;
            newfont2.IsBold = true;
            ICellStyle newstyle3 = wb.CreateCellStyle();
            newstyle3.VerticalAlignment = VerticalAlignment.Center;
            newstyle3.Alignment = HorizontalAlignment.Center;
            newstyle3.SetFont(newfont2);

            string S = "£";
            // The selected grid row is matched against the view's ID as text. With no selection
            // eva is null, every fill step is skipped, and the template copy is still sent with no
            // changes.
            var eva = Funs.DB.View_Contractor_Evaluation.FirstOrDefault(x => x.ID.ToString() == Grid1.SelectedRowID);
            if (eva != null)
            {
                #region 第一部分
                #region 专业
                // Each target row and cell is created when the template lacks it before it is
                // written, because NPOI returns null for rows or cells that were never stored in
                // the file.
                if (sheet1.GetRow(3) == null)
                {
                    sheet1.CreateRow(3);
                }
                if (sheet1.GetRow(3).GetCell(2) == null)
                {
                    sheet1.GetRow(3).CreateCell(2);
                }
                sheet1.GetRow(3).GetCell(2).SetCellValue(eva.Discipline);
                #endregion
                #region 合同号
                if (sheet1.GetRow(5) == null)
                {
                    sheet1.CreateRow(5);
                }
                if (sheet1.GetRow(5).GetCell(2) == null)
                {
                    sheet1.GetRow(5).CreateCell(2);
                }
                sheet1.GetRow(5).GetCell(2).SetCellValue(eva.FO_NO);
                if (sheet1.GetRow(5).GetCell(6) == null)
                {
                    sheet1.GetRow(5).CreateCell(6);
                }
                // Start and expiry dates are written as yyyy/MM/dd text; when a date is missing
                // the cell keeps its template content.
                if (eva.Validate_Date != null)
                {
                    sheet1.GetRow(5).GetCell(6).SetCellValue(eva.Validate_Date.Value.ToString("yyyy/MM/dd"));
                }
                if (sheet1.GetRow(5).GetCell(8) == null)
                {
                    sheet1.GetRow(5).CreateCell(8);
                }
                if (eva.Expire_Date != null)
                {
                    sheet1.GetRow(5).GetCell(8).SetCellValue(eva.Expire_Date.Value.ToString("yyyy/MM/dd"));
                }
                #endregion
                #region 承包商
                if (sheet1.GetRow(6) == null)
                {
                    sheet1.CreateRow(6);
                }
                if (sheet1.GetRow(6).GetCell(2) == null)
                {
                    sheet1.GetRow(6).CreateCell(2);
                }
                sheet1.GetRow(6).GetCell(2).SetCellValue(eva.Contractor);
                if (sheet1.GetRow(6).GetCell(8) == null)
                {
                    sheet1.GetRow(6).CreateCell(8);
                }
                sheet1.GetRow(6).GetCell(8).SetCellValue(eva.VolumeAllocation);
                #endregion
                #region 预计投入 预计合同总额
                if (sheet1.GetRow(8) == null)
                {
                    sheet1.CreateRow(8);
                }
                if (sheet1.GetRow(8).GetCell(2) == null)
                {
                    sheet1.GetRow(8).CreateCell(2);
                }
                // Spending commitment, total and yearly average are written as text, with an empty
                // string when null.
                sheet1.GetRow(8).GetCell(2).SetCellValue(eva.Spending_commitment != null ? eva.Spending_commitment.ToString() : "");
                if (sheet1.GetRow(8).GetCell(4) == null)
                {
                    sheet1.GetRow(8).CreateCell(4);
                }
                sheet1.GetRow(8).GetCell(4).SetCellValue(eva.Forecasted.ToString());
                if (sheet1.GetRow(8).GetCell(6) == null)
                {
                    sheet1.GetRow(8).CreateCell(6);
                }
                sheet1.GetRow(8).GetCell(6).SetCellValue(eva.Total != null ? eva.Total.ToString() : "");
                if (sheet1.GetRow(8).GetCell(8) == null)
                {
                    sheet1.GetRow(8).CreateCell(8);
                }
                sheet1.GetRow(8).GetCell(8).SetCellValue(eva.YearAvg != null ? eva.YearAvg.ToString() : "");
                #endregion
                #region 是否续签 合同续签原合同号 续签原合同生效日期 续签原合同终结日期
                if (sheet1.GetRow(9) == null)
                {
                    sheet1.CreateRow(9);
                }
                if (sheet1.GetRow(9).GetCell(2) == null)
                {
                    sheet1.GetRow(9).CreateCell(2);
                }
                sheet1.GetRow(9).GetCell(2).SetCellValue(eva.IfExtend);
                if (sheet1.GetRow(9).GetCell(4) == null)
                {
                    sheet1.GetRow(9).CreateCell(4);
                }
                sheet1.GetRow(9).GetCell(4).SetCellValue(eva.PreviousFO);
                // The previous contract's own start and end dates are looked up in SESRelatedData
                // by PreviousFO; when it is not found, those two cells keep their template
                // content.
                var previousFo = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(eva.PreviousFO);
                if (previousFo != null)
                {
                    if (sheet1.GetRow(9).GetCell(6) == null)
                    {
                        sheet1.GetRow(9).CreateCell(6);
                    }
                    sheet1.GetRow(9).GetCell(6).SetCellValue(previousFo.Validate_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", previousFo.Validate_Date) : "");
                    if (sheet1.GetRow(9).GetCell(8) == null)
                    {
                        sheet1.GetRow(9).CreateCell(8);
                    }
                    sheet1.GetRow(9).GetCell(8).SetCellValue(previousFo.Expire_Date.HasValue ? string.Format("{0:yyyy-MM-dd}", previousFo.Expire_Date) : "");
                }
                #endregion
                #endregion 第一部分

                #region Sheet1
                // bad counts months in the 24-month quality table with a positive score below 60
                // and drives the conclusion text. badReport counts monthly overview reports with
                // Total below 60 and is written to the interview row.
                int bad = 0;
                int badReport = 0;
                #region 合规性(表格8)
                // Compliance is counted only for contracts whose FC_Status is Expired Soon or
                // Valid and that have a start date; any other contract reports 0.
                if (eva.FC_Status == "Expired Soon" || eva.FC_Status == "Valid")
                {
                    if (eva.Validate_Date != null)
                    {
                        // The window starts on the first day of the contract's start month and
                        // ends on the 13th of the current month, or of the expiry month when the
                        // contract has already expired. ReportMonth plus -01 is a first-of-month
                        // date, so ending on the 13th includes that last month: a contract that
                        // started in month 3 and expired in month 9 counts reports for months 3
                        // through 9.
                        DateTime startCurMonth = DateTime.Parse(eva.Validate_Date.Value.Year + "-" + eva.Validate_Date.Value.Month + "-01");
                        DateTime endCurMonth = DateTime.Parse(DateTime.Now.Year + "-" + DateTime.Now.Month + "-13");
                        if (eva.Expire_Date != null)
                        {
                            if (eva.Expire_Date.Value <= DateTime.Now)
                            {
                                endCurMonth = DateTime.Parse(eva.Expire_Date.Value.Year + "-" + eva.Expire_Date.Value.Month + "-13");
                            }
                        }
                        string strSql = @"select FO_NO,Total from FC_OverviewReport 
                                               where FO_NO= @FoNo AND CAST(ReportMonth+'-01' AS date)>=@StartTime
                                               AND CAST(ReportMonth+'-01' AS date)<=@EndTime ";
                        SqlParameter[] parameter = new List<SqlParameter>()
                            {
                                new SqlParameter("@StartTime", startCurMonth),
                                new SqlParameter("@EndTime", endCurMonth),
                                new SqlParameter("@FoNo",eva.FO_NO),
                            }.ToArray();
                        // DataTable.Select filters the returned rows in memory with Total<60.0; a
                        // report whose Total is null does not satisfy the comparison and is not
                        // counted.
                        badReport = BLL.SQLHelper.GetDataTableRunText(strSql, parameter).Select("Total<60.0").Count();
                    }
                }
                #endregion
                #region  安全表现(表格9)
                decimal? s = 0;
                // Only the contractor's entry with the latest Years value is used. With no entries
                // s stays 0; with a null Bonus s becomes null, which changes how the safety and
                // total cells render below.
                var safeProcSco = Funs.DB.SafetyPerformance.Where(x => x.ContractorId == eva.ContractorId).OrderByDescending(x => x.Years);
                if (safeProcSco.Count() > 0)
                {
                    s = safeProcSco.First().Bonus;
                }
                #endregion
                #region 质量管理(表格10)

                // The quality table always covers 24 calendar months ending with the current
                // month: start is 23 months back, and the loop below walks forward from the first
                // of that month. The upper bound sent to the procedure lags behind: on day 12 or
                // earlier it is the 13th of the month two months back, otherwise the 13th of last
                // month, while the labels still cover all 24 months.
                DateTime start = DateTime.Now.AddMonths(-23);
                DateTime startCur = DateTime.Parse(start.Year + "-" + start.Month + "-01");
                DateTime endCur = DateTime.Parse(DateTime.Now.Year + "-" + DateTime.Now.Month + "-13");
                if (DateTime.Now.Day <= 12)
                {
                    var dt = DateTime.Now.AddMonths(-2);
                    endCur = DateTime.Parse(dt.Year + "-" + dt.Month + "-13");
                }
                else
                {
                    var dt = DateTime.Now.AddMonths(-1);
                    endCur = DateTime.Parse(dt.Year + "-" + dt.Month + "-13");
                }
                // For a renewed contract (IfExtend Y), scores for the previous contract number are
                // fetched with the same window and merged in, so months before the renewal can
                // also be filled; cells from the current contract are then styled with newstyle3
                // to tell the two apart.
                if (eva.IfExtend == "Y")
                {
                    SqlParameter[] prams = new List<SqlParameter>()
                                    {
                                        new SqlParameter("@StartTime", startCur),
                                        new SqlParameter("@EndTime",endCur),
                                        new SqlParameter("@FoNo", eva.FO_NO),
                                    }.ToArray();
                    var query = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", prams);
                    
                    // PreviousFO is read again from SESRelatedData for the current contract
                    // instead of being taken from the view row.
                    var previousSes = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(eva.FO_NO);
                    if (previousSes != null && !string.IsNullOrEmpty(previousSes.PreviousFO))
                    {
                        SqlParameter[] Parameter = new List<SqlParameter>()
                                {
                                    new SqlParameter("@StartTime", startCur),
                                    new SqlParameter("@EndTime",endCur),
                                    new SqlParameter("@FoNo", previousSes.PreviousFO),
                                }.ToArray();
                        var previousQuery = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", Parameter);
                        // Merge adds the previous contract's rows to the same table; when both
                        // contain the same month, the lookups below use whichever row
                        // FirstOrDefault finds first.
                        query.Merge(previousQuery);
                    }

                    // The DataTable is turned into JSON and back to get YearToDateModel objects.
                    // Newtonsoft writes each row as an object keyed by column name, so only the
                    // columns FO_NO, dataMonth and SumScore are kept and any other column is
                    // ignored.
                    var datacbs = JsonConvert.DeserializeObject<List<YearToDateModel>>(JsonConvert.SerializeObject(query));
                    // Rows 14 to 25 hold the twelve pairs of month cells and must exist before the
                    // loop, which reads them without further null checks.
                    if (sheet1.GetRow(14) == null)
                    {
                        sheet1.CreateRow(14);
                    }
                    if (sheet1.GetRow(15) == null)
                    {
                        sheet1.CreateRow(15);
                    }
                    if (sheet1.GetRow(16) == null)
                    {
                        sheet1.CreateRow(16);
                    }
                    if (sheet1.GetRow(17) == null)
                    {
                        sheet1.CreateRow(17);
                    }
                    if (sheet1.GetRow(18) == null)
                    {
                        sheet1.CreateRow(18);
                    }
                    if (sheet1.GetRow(19) == null)
                    {
                        sheet1.CreateRow(19);
                    }
                    if (sheet1.GetRow(20) == null)
                    {
                        sheet1.CreateRow(20);
                    }
                    if (sheet1.GetRow(21) == null)
                    {
                        sheet1.CreateRow(21);
                    }
                    if (sheet1.GetRow(22) == null)
                    {
                        sheet1.CreateRow(22);
                    }
                    if (sheet1.GetRow(23) == null)
                    {
                        sheet1.CreateRow(23);
                    }
                    if (sheet1.GetRow(24) == null)
                    {
                        sheet1.CreateRow(24);
                    }
                    if (sheet1.GetRow(25) == null)
                    {
                        sheet1.CreateRow(25);
                    }
                    // Month i is the i-th month after start. Values of i from 0 to 11 go to row
                    // 14+i, with the label in column 0 and the score in column 2; values from 12
                    // to 23 go to row 2+i, with the label in column 3 and the score in column 4.
                    // For example, i = 13 writes row 15, columns 3 and 4.
                    for (int i = 0; i < 24; i++)
                    {
                        DateTime curDate = DateTime.Parse(start.Year + "-" + start.Month + "-01").AddMonths(i);
                        #region 赋值
                        if (i >= 0 && i < 12)
                        {
                            if (sheet1.GetRow(14 + i).GetCell(0) == null)
                            {
                                sheet1.GetRow(14 + i).CreateCell(0);
                            }
                            sheet1.GetRow(14 + i).GetCell(0).SetCellValue(curDate.ToString("yyyy-MM"));
                            // A month gets a score only when a matching dataMonth row exists and
                            // its SumScore is above 0; zero or missing scores fall through to the
                            // empty string below, and continue skips that clearing.
                            if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).Count() > 0)
                            {
                                var sumScore = Funs.GetNewDecimal(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                if (sumScore > 0)
                                {
                                    float curscore = float.Parse(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                    // The score is formatted with at most two decimals and the
                                    // below-60 test reads this rounded text, so a raw value of
                                    // 59.996 is written as 60.
                                    string s1 = curscore.ToString("0.##");
                                    sheet1.GetRow(14 + i).GetCell(2).SetCellValue(s1);
                                    // Marks months whose score row belongs to the current contract
                                    // and not to the one it renewed.
                                    if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().FO_NO == eva.FO_NO)
                                    {
                                        sheet1.GetRow(14 + i).GetCell(2).CellStyle = newstyle3;
                                    }
                                    if (Funs.GetNewDecimalOrZero(s1) < 60)
                                    {
                                        bad++;
                                    }
                                    continue;
                                }
                            }
                            // Cleared when no positive score is found, which overwrites any value
                            // the template had there.
                            sheet1.GetRow(14 + i).GetCell(2).SetCellValue("");
                        }
                        else
                        {
                            if (sheet1.GetRow(14 + i - 12).GetCell(3) == null)
                            {
                                sheet1.GetRow(14 + i - 12).CreateCell(3);
                            }
                            sheet1.GetRow(14 + i - 12).GetCell(3).SetCellValue(curDate.ToString("yyyy-MM"));
                            if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).Count() > 0)
                            {
                                var sumScore = Funs.GetNewDecimal(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                if (sumScore > 0)
                                {
                                    float curscore = float.Parse(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                    string s1 = curscore.ToString("0.##");
                                    sheet1.GetRow(14 + i - 12).GetCell(4).SetCellValue(s1);
                                    if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().FO_NO == eva.FO_NO)
                                    {
                                        sheet1.GetRow(14 + i - 12).GetCell(4).CellStyle = newstyle3;
                                    }
                                    if (Funs.GetNewDecimalOrZero(s1) < 60)
                                    {
                                        bad++;
                                    }
                                    continue;
                                }
                            }
                            sheet1.GetRow(14 + i - 12).GetCell(4).SetCellValue("");
                        }
                        #endregion
                    }
                }
                else
                {
                    // A contract that is not a renewal uses only its own scores and gives score
                    // cells no special styling.
                    SqlParameter[] prams = new List<SqlParameter>()
                                    {
                                        new SqlParameter("@StartTime", startCur),
                                        new SqlParameter("@EndTime",endCur),
                                        new SqlParameter("@FoNo", eva.FO_NO),
                                    }.ToArray();
                    var query = BLL.SQLHelper.GetDataTableRunProc("Sp_ContractorEvaluation", prams);
                    var datacbs = JsonConvert.DeserializeObject<List<YearToDateModel>>(JsonConvert.SerializeObject(query));
                    if (sheet1.GetRow(14) == null)
                    {
                        sheet1.CreateRow(14);
                    }
                    if (sheet1.GetRow(15) == null)
                    {
                        sheet1.CreateRow(15);
                    }
                    if (sheet1.GetRow(16) == null)
                    {
                        sheet1.CreateRow(16);
                    }
                    if (sheet1.GetRow(17) == null)
                    {
                        sheet1.CreateRow(17);
                    }
                    if (sheet1.GetRow(18) == null)
                    {
                        sheet1.CreateRow(18);
                    }
                    if (sheet1.GetRow(19) == null)
                    {
                        sheet1.CreateRow(19);
                    }
                    if (sheet1.GetRow(20) == null)
                    {
                        sheet1.CreateRow(20);
                    }
                    if (sheet1.GetRow(21) == null)
                    {
                        sheet1.CreateRow(21);
                    }
                    if (sheet1.GetRow(22) == null)
                    {
                        sheet1.CreateRow(22);
                    }
                    if (sheet1.GetRow(23) == null)
                    {
                        sheet1.CreateRow(23);
                    }
                    if (sheet1.GetRow(24) == null)
                    {
                        sheet1.CreateRow(24);
                    }
                    if (sheet1.GetRow(25) == null)
                    {
                        sheet1.CreateRow(25);
                    }
                    for (int i = 0; i < 24; i++)
                    {
                        DateTime curDate = DateTime.Parse(start.Year + "-" + start.Month + "-01").AddMonths(i);
                        #region 赋值
                        if (i >= 0 && i < 12)
                        {
                            if (sheet1.GetRow(14 + i).GetCell(0) == null)
                            {
                                sheet1.GetRow(14 + i).CreateCell(0);
                            }
                            sheet1.GetRow(14 + i).GetCell(0).SetCellValue(curDate.ToString("yyyy-MM"));
                            if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).Count() > 0)
                            {
                                var sumScore = Funs.GetNewDecimal(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                if (sumScore > 0)
                                {
                                    float curscore = float.Parse(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                    string s1 = curscore.ToString("0.##");

                                    sheet1.GetRow(14 + i).GetCell(2).SetCellValue(s1);
                                    if (Funs.GetNewDecimalOrZero(s1) < 60)
                                    {
                                        bad++;
                                    }
                                    continue;
                                }
                            }
                            sheet1.GetRow(14 + i).GetCell(2).SetCellValue("");
                        }
                        else
                        {
                            if (sheet1.GetRow(14 + i - 12).GetCell(3) == null)
                            {
                                sheet1.GetRow(14 + i - 12).CreateCell(3);
                            }

                            sheet1.GetRow(14 + i - 12).GetCell(3).SetCellValue(curDate.ToString("yyyy-MM"));
                            if (datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).Count() > 0)
                            {
                                var sumScore = Funs.GetNewDecimal(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                if (sumScore > 0)
                                {
                                    float curscore = float.Parse(datacbs.Where(p => p.dataMonth == curDate.ToString("yyyy-MM")).FirstOrDefault().SumScore);
                                    string s1 = curscore.ToString("0.##");
                                    sheet1.GetRow(14 + i - 12).GetCell(4).SetCellValue(s1);
                                    if (Funs.GetNewDecimalOrZero(s1) < 60)
                                    {
                                        bad++;
                                    }
                                    continue;
                                }
                            }
                            sheet1.GetRow(14 + i - 12).GetCell(4).SetCellValue("");
                        }
                        #endregion
                    }
                }

                // Row 13 column 5 takes the Enumeration text; from here on rows are read with
                // GetRow without a null check, so the template must already contain them.
                if (sheet1.GetRow(13).GetCell(5) == null)
                {
                    sheet1.GetRow(13).CreateCell(5);
                }
                sheet1.GetRow(13).GetCell(5).SetCellValue(eva.Enumeration);
                #endregion
                #region 价格竞争性 价格评分标准
                if (sheet1.GetRow(17).GetCell(6) == null)
                {
                    sheet1.GetRow(17).CreateCell(6);
                }
                // The two price evaluation texts go to column 6 of rows 17 and 18, the same rows
                // used by the quality table in columns 0 to 4.
                sheet1.GetRow(17).GetCell(6).SetCellValue(eva.PriceEvaluation1);
                if (sheet1.GetRow(18).GetCell(6) == null)
                {
                    sheet1.GetRow(18).CreateCell(6);
                }
                sheet1.GetRow(18).GetCell(6).SetCellValue(eva.PriceEvaluation2);
                if (sheet1.GetRow(21).GetCell(6) == null)
                {
                    sheet1.GetRow(21).CreateCell(6);
                }
                // PriceLevel selects one of five rows, 21 to 25 for the values 1 to 5. The
                // matching row gets a ticked box with style1; every other row gets the marker S,
                // with font3 set on the cell's existing style. A value outside 1 to 5 leaves all
                // five unticked.
                if (eva.PriceLevel == "1")
                {
                    sheet1.GetRow(21).GetCell(6).SetCellValue("☑");
                    sheet1.GetRow(21).GetCell(6).CellStyle = style1;
                }
                else
                {
                    sheet1.GetRow(21).GetCell(6).SetCellValue(S);
                    sheet1.GetRow(21).GetCell(6).CellStyle.SetFont(font3);
                }
                if (sheet1.GetRow(22).GetCell(6) == null)
                {
                    sheet1.GetRow(22).CreateCell(6);
                }
                if (eva.PriceLevel == "2")
                {
                    sheet1.GetRow(22).GetCell(6).SetCellValue("☑");
                    sheet1.GetRow(22).GetCell(6).CellStyle = style1;
                }
                else
                {
                    sheet1.GetRow(22).GetCell(6).SetCellValue(S);
                    sheet1.GetRow(22).GetCell(6).CellStyle.SetFont(font3);
                }
                if (sheet1.GetRow(23).GetCell(6) == null)
                {
                    sheet1.GetRow(23).CreateCell(6);
                }
                if (eva.PriceLevel == "3")
                {
                    sheet1.GetRow(23).GetCell(6).SetCellValue("☑");
                    sheet1.GetRow(23).GetCell(6).CellStyle = style1;
                }
                else
                {
                    sheet1.GetRow(23).GetCell(6).SetCellValue(S);
                    sheet1.GetRow(23).GetCell(6).CellStyle.SetFont(font3);
                }
                if (sheet1.GetRow(24).GetCell(6) == null)
                {
                    sheet1.GetRow(24).CreateCell(6);
                }
                if (eva.PriceLevel == "4")
                {
                    sheet1.GetRow(24).GetCell(6).SetCellValue("☑");
                    sheet1.GetRow(24).GetCell(6).CellStyle = style1;
                }
                else
                {
                    sheet1.GetRow(24).GetCell(6).SetCellValue(S);
                    sheet1.GetRow(24).GetCell(6).CellStyle.SetFont(font3);
                }
                if (sheet1.GetRow(25).GetCell(6) == null)
                {
                    sheet1.GetRow(25).CreateCell(6);
                }
                if (eva.PriceLevel == "5")
                {
                    sheet1.GetRow(25).GetCell(6).SetCellValue("☑");
                    sheet1.GetRow(25).GetCell(6).CellStyle = style1;
                }
                else
                {
                    sheet1.GetRow(25).GetCell(6).SetCellValue(S);
                    sheet1.GetRow(25).GetCell(6).CellStyle.SetFont(font3);
                }
                #endregion
                #region 访谈
                if (sheet1.GetRow(27).GetCell(2) == null)
                {
                    sheet1.GetRow(27).CreateCell(2);
                }
                // The interview count, the badReport number from the compliance step and the FC
                // review text share row 27.
                sheet1.GetRow(27).GetCell(2).SetCellValue(eva.InterviewTimes.ToString());
                if (sheet1.GetRow(27).GetCell(4) == null)
                {
                    sheet1.GetRow(27).CreateCell(4);
                }
                sheet1.GetRow(27).GetCell(4).SetCellValue(badReport.ToString());
                if (sheet1.GetRow(27).GetCell(5) == null)
                {
                    sheet1.GetRow(27).CreateCell(5);
                }
                sheet1.GetRow(27).GetCell(5).SetCellValue(eva.ReviewOfFC);
                #endregion
                #region NCR次数
                if (sheet1.GetRow(30).GetCell(2) == null)
                {
                    sheet1.GetRow(30).CreateCell(2);
                }
                sheet1.GetRow(30).GetCell(2).SetCellValue(eva.NCRTimes.ToString());
                #endregion
                #region 整改次数
                if (sheet1.GetRow(33).GetCell(2) == null)
                {
                    sheet1.GetRow(33).CreateCell(2);
                }
                sheet1.GetRow(33).GetCell(2).SetCellValue(eva.RectificationTimes.ToString());
                #endregion
                #region 政府监督管理部门检查记分
                if (sheet1.GetRow(36).GetCell(2) == null)
                {
                    sheet1.GetRow(36).CreateCell(2);
                }
                sheet1.GetRow(36).GetCell(2).SetCellValue(eva.GreenTimes.ToString());
                if (sheet1.GetRow(36).GetCell(4) == null)
                {
                    sheet1.GetRow(36).CreateCell(4);
                }
                sheet1.GetRow(36).GetCell(4).SetCellValue(eva.YellowGreenTimes.ToString());
                if (sheet1.GetRow(37).GetCell(2) == null)
                {
                    sheet1.GetRow(37).CreateCell(2);
                }
                sheet1.GetRow(37).GetCell(2).SetCellValue(eva.YellowTimes.ToString());
                if (sheet1.GetRow(37).GetCell(4) == null)
                {
                    sheet1.GetRow(37).CreateCell(4);
                }
                sheet1.GetRow(37).GetCell(4).SetCellValue(eva.RedYellowTimes.ToString());
                if (sheet1.GetRow(38).GetCell(2) == null)
                {
                    sheet1.GetRow(38).CreateCell(2);
                }
                sheet1.GetRow(38).GetCell(2).SetCellValue(eva.RedTimes.ToString());
                if (sheet1.GetRow(38).GetCell(3) == null)
                {
                    sheet1.GetRow(38).CreateCell(3);
                }
                // NotAudit holds a check mark when set, and it decides whether row 38 column 3
                // shows a ticked box or the unticked marker.
                if (eva.NotAudit == "√")
                {
                    sheet1.GetRow(38).GetCell(3).SetCellValue("☑");
                    sheet1.GetRow(38).GetCell(3).CellStyle = newstyle2;
                }
                else
                {
                    sheet1.GetRow(38).GetCell(3).SetCellValue(S);
                    sheet1.GetRow(38).GetCell(3).CellStyle.SetFont(font3);
                }
                if (sheet1.GetRow(40).GetCell(3) == null)
                {
                    sheet1.GetRow(40).CreateCell(3);
                }
                sheet1.GetRow(40).GetCell(3).SetCellValue(eva.OthersNum.ToString());
                #endregion
                #region 技术加减分
                // The technical bonus is rounded to one decimal by formatting and parsing it
                // again, so 2.36 becomes 2.4; a missing value counts as 0.
                decimal? tb = eva.TechnicalBonusMalus.HasValue ? Convert.ToDecimal(eva.TechnicalBonusMalus.Value.ToString("0.0")) : 0;
                if (sheet1.GetRow(42).GetCell(3) == null)
                {
                    sheet1.GetRow(42).CreateCell(3);
                }
                sheet1.GetRow(42).GetCell(3).SetCellValue(tb.ToString() + "%");
                #endregion
                #region 安全加减分
                if (sheet1.GetRow(43).GetCell(3) == null)
                {
                    sheet1.GetRow(43).CreateCell(3);
                }
                // A null safety bonus shows as 0 with no percent sign; otherwise it shows one
                // decimal followed by %.
                sheet1.GetRow(43).GetCell(3).SetCellValue(s.HasValue ? s.Value.ToString("0.0") + "%" : "0");
                #endregion
                #region 总分
                // The total is the rounded technical bonus plus the unrounded safety bonus, so 2.4
                // and 1.5 give 3.9 followed by %; if the safety bonus is null the sum is null and
                // the cell is blank.
                decimal? ts = tb + s;
                if (sheet1.GetRow(44).GetCell(3) == null)
                {
                    sheet1.GetRow(44).CreateCell(3);
                }
                sheet1.GetRow(44).GetCell(3).SetCellValue(ts.HasValue ? ts.ToString() + "%" : "");
                #endregion
                string all = string.Empty;
                string all2 = string.Empty;
                // The conclusion applies two exclusion rules: three or more low months in the
                // quality table, and three or more NCRs. When only one rule applies, it is
                // numbered 1 on its own line.
                if (bad >= 3 && eva.NCRTimes >= 3)
                {
                    all2 = "序号1：该合同累计3次月度评估低于60分, 不得参与下轮合同\r\n序号2：该合同累计三个NCR提前终止合同且不得参与下轮合同";
                }
                else
                {
                    if (bad >= 3)
                    {
                        all2 = "序号1：该合同累计3次月度评估低于60分, 不得参与下轮合同";
                    }
                    else
                    {
                        if (eva.NCRTimes >= 3)
                        {
                            all2 = "序号1：该合同累计三个NCR提前终止合同且不得参与下轮合同";
                        }
                    }
                }
                // The Proposed text is appended on a new line after any rule lines, or used alone
                // when no rule applied; with neither, the cell receives an empty string.
                if (!string.IsNullOrEmpty(eva.Proposed) && !string.IsNullOrEmpty(all2))
                {
                    all = all2 + "\r\n" + eva.Proposed;
                }
                else if (!string.IsNullOrEmpty(eva.Proposed) && string.IsNullOrEmpty(all2))
                {
                    all = eva.Proposed;
                }
                else
                {
                    all = all2;
                }
                #region 评估结论
                if (sheet1.GetRow(47).GetCell(0) == null)
                {
                    sheet1.GetRow(47).CreateCell(0);
                }
                sheet1.GetRow(47).GetCell(0).SetCellValue(all);
                #endregion
                #endregion Sheet1
            }
            // Asks Excel to recalculate the template's formulas when the file is opened, because
            // values changed through NPOI do not update them.
            sheet1.ForceFormulaRecalculation = true;
            // The filled workbook is saved as out.xlsx in the time-named folder, and that saved
            // file is what gets streamed.
            using (System.IO.FileStream fs = System.IO.File.OpenWrite(newFileName))
            {
                wb.Write(fs);
            }
            System.IO.FileInfo FI = new System.IO.FileInfo(newFileName);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;//设置输出文件的编码方式， 
            // The download name is the form name plus a new timestamp, URL-encoded; Content-Length
            // is taken from the saved file so the browser knows the size.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "承包商评估表_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", FI.Length.ToString());//指定文件大小 
            Response.ContentType = "application/ms-excel";
            Response.WriteFile(FI.FullName);//把文件流发送到客户端 
            // Response.End stops the request after the file is written, so no page markup follows
            // the workbook bytes.
            Response.End();
        }
        #endregion
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit handler, which only reads Grid1's selection, so the null sender and
            // arguments do not matter.
            btnEdit_Click(null, null);
        }

        protected void btnAddSafeS_Click(object sender, EventArgs e)
        {
            // Opens SafetyPerformance.aspx in Window2.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("SafetyPerformance.aspx", "编辑 - ")));
        }
        /// <summary>
        /// 按钮权限判断
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names granted to the current user for a fixed menu ID; each
            // listed right unhides one button.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "7E2A5BAA-1F3C-4930-9E76-0FBABBA40B20");
            // Buttons are only unhidden here, never hidden; the edit button's visibility is set
            // separately in Grid1_RowSelect.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
                if (buttonList.Contains("Send"))
                {
                    this.btnSendEmail.Hidden = false;
                }
                if (buttonList.Contains("Add"))
                {
                    this.btnAddSafeS.Hidden = false;
                }
            }
        }
    }
}
