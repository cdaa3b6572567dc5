/*
 * Lists the quality punishment records (Flag '2') in a paged, sortable grid, lets the user filter
 * them, and exports them to Excel. Page_Load sets up button visibility, client-side scripts, the
 * contract-admin filter and the first grid load; after that, every event handler that changes the
 * filter, page, sort or data calls BindGrid again. Edit, audit and delete each load the selected
 * record through PunishmentService and check the current user against the roles stored on it
 * before acting. Framework contracts (IsFrame) take the main coordinator from the SES related data
 * found by FO_NO; other contracts use the record's Requisitioner. Edit, audit and view all open
 * CQualityPunishEdit.aspx in Window1, and closing that window refreshes both the grid and the
 * filter list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Model;
namespace FineUIPro.Web.SES
{
    public partial class CQualityPunish : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the controls keep their state and
            // are re-bound only by the handlers.
            if (!IsPostBack)
            {
                // Runs before any data binding so buttons the user has no right to use stay hidden
                // from the first render.
                this.GetButtonPower();
                // The trailing "return false;" stops the postback, so the new-record dialog opens
                // entirely on the client.
                this.btnNew.OnClientClick = Window1.GetShowReference("CQualityPunishEdit.aspx") + "return false;";
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The selected-row count is written in by the client when the confirm box is
                // shown, so the prompt names the actual number of rows.
                this.btnDelete.ConfirmText = string.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", this.Grid1.GetSelectedCountReference());

                // The filter list holds only Flag '2' records that have a contract admin, sorted
                // by the admin's display name.
                var listPunishment = from x in Funs.DB.View_EMC_Punishment where x.Flag == "2" && x.Contract_AdminId != null orderby x.Contract_Admin select new { x.Contract_AdminId ,x.Contract_Admin};
                this.drpContractAdmin.DataValueField = "Contract_AdminId";
                this.drpContractAdmin.DataTextField = "Contract_Admin";
                // Distinct removes repeated id/name pairs, because many punishment rows share the
                // same admin.
                this.drpContractAdmin.DataSource = listPunishment.Distinct();
                this.drpContractAdmin.DataBind();
                // Adds a "please select" entry after binding; BindGrid treats the value "null" as
                // no admin filter.
                BLL.Funs.FineUIPleaseSelect(this.drpContractAdmin);
                ////每页记录数
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                /////绑定表格
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The SQL is built in pieces: a base query chosen by the user's rights, then one AND
            // clause per filled filter, with every value passed as a parameter.
            string strSql = string.Empty;
            Sys_User buttonForm = BLL.Sys_ButtonPowerService.GetButtonPowerByUserId(this.CurrUser.UserId);
            // The system admin, and any user for whom the button-power lookup returns a record,
            // see every Flag '2' row; all other users see only rows where they hold one of four
            // roles.
            if (this.CurrUser.UserId == BLL.Const.sysglyUserId || buttonForm != null)
            {
                strSql = @"SELECT * FROM dbo.View_EMC_Que_Punishment WHERE Flag='2'  ";
            }
            else
            {
                //获取当前用户能看见的处罚单
                strSql = @"SELECT * FROM dbo.View_EMC_Que_Punishment WHERE Flag='2' AND (Requisitioner=@userId or AuditMan=@userId or Violation_Inspector=@userId or Main_CoordinatorId=@userId) ";
            }
            List<SqlParameter> listStr = new List<SqlParameter>();
            // @userId is added in both branches; the unrestricted query never references it.
            listStr.Add(new SqlParameter("@userId", this.CurrUser.UserId));

            // FO_NO is matched as a substring: for the text "123" the parameter becomes "%123%".
            if (!string.IsNullOrEmpty(this.txtFO_NO.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.txtFO_NO.Text.Trim() + "%"));
            }
            // Both the placeholder value "null" and a missing selection mean no admin filter.
            if (this.drpContractAdmin.SelectedValue != "null" && this.drpContractAdmin.SelectedValue != null)
            {
                strSql += " AND Contract_AdminId = @Contract_AdminId";
                listStr.Add(new SqlParameter("@Contract_AdminId", this.drpContractAdmin.SelectedValue));
            }
            // The date box holds a year and month; "-01" makes it the first day of that month. For
            // a month M the filter is the half-open range from day 1 of M up to, but not
            // including, day 1 of M+1, so every time on the last day of M is still counted.
            if (!string.IsNullOrEmpty(this.txtPunishDate.Text))
            {
                DateTime punishDate = Convert.ToDateTime(this.txtPunishDate.Text+"-01");
                DateTime punishDateEnd = punishDate.AddMonths(1);
                strSql += " AND PunishDate >= @StartDate";
                listStr.Add(new SqlParameter("@StartDate", punishDate));

                strSql += " AND PunishDate < @EndDate";
                listStr.Add(new SqlParameter("@EndDate", punishDateEnd));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // The whole filtered result is read into memory; paging is applied afterwards in code
            // rather than in SQL.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount gets the full row count so the pager can show the total number of pages,
            // while only one page of rows is bound.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();


            // Runs after DataBind because the row controls exist only once the grid has been
            // bound.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl = (System.Web.UI.WebControls.LinkButton)Grid1.Rows[i].FindControl("lbtnUrl");
                // Each row's attachment path comes from the link button's CommandArgument.
                string urlStr = lbtnUrl.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(urlStr))
                {
                    // Backslashes from stored Windows-style paths become forward slashes before
                    // the link text is built with the "../" prefix.
                    urlStr = urlStr.Replace('\\', '/');
                    lbtnUrl.Text = BLL.UploadAttachmentService.ShowAttachment("../", urlStr);
                }
            }
        }

        #endregion



        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // An edit needs a selected row; only SelectedRowID, the first selected row, is used.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.EMC_Punishment punishment = BLL.PunishmentService.GetPunishmentById(id);
            // When no record matches the id, the method does nothing.
            if (punishment != null)
            {
                // After approval, only the recorded approver (AuditMan) may still open the record
                // for editing.
                if (punishment.IsAudit == true) //审核状态
                {
                    if (this.CurrUser.UserId == punishment.AuditMan)
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("CQualityPunishEdit.aspx?punishmentId={0}", id, "编辑 - ")));
                    }
                    else
                    {
                        ShowNotify("已批准！只有批准人有修改权限！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // Before approval, who may edit a framework contract depends on the FO_NO's
                    // related SES data: its main coordinator, the violation inspector or the
                    // system admin.
                    if (punishment.IsFrame==true)
                    {
                         // The coordinator comes from the related data found by FO_NO, not from
                         // the punishment record itself.
                         FC_SESRelatedData relatedData= BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                        if (this.CurrUser.UserId == relatedData.Main_Coordinator || CurrUser.UserId == punishment.Violation_Inspector||this.CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("CQualityPunishEdit.aspx?punishmentId={0}", id, "编辑 - ")));
                        }
                        else
                        {
                            ShowNotify("只有主协调员，发起人（违章检查人）有修改权限！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        // For an ordinary contract the requisitioner takes the coordinator's
                        // place; the violation inspector and system admin may still edit.
                        if (CurrUser.UserId == punishment.Requisitioner || CurrUser.UserId == punishment.Violation_Inspector || CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("CQualityPunishEdit.aspx?punishmentId={0}", id, "编辑 - ")));
                        }
                        else
                        {
                            ShowNotify("只有合同请购人，发起人（违章检查人）有修改权限！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
            }
        }
        #endregion
        #region 审核
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            // Auditing works on the single selected row, like editing.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.EMC_Punishment punishment = BLL.PunishmentService.GetPunishmentById(id);
            // auditMan collects the approver id that is passed to the edit page; it stays empty
            // until a role check succeeds.
            string auditMan = string.Empty;
            if (punishment != null)
            {
                // The "owner" whose department leader may also approve is the main coordinator for
                // framework contracts and the requisitioner otherwise.
                if (punishment.IsFrame == true)
                {
                    FC_SESRelatedData relatedData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                    // leaderId stays empty when the coordinator's user or department cannot be
                    // found, so then only the coordinator or the system admin can pass.
                    string leaderId = string.Empty;
                    string mainId = relatedData.Main_Coordinator;//主协调员
                    Model.Sys_User users = BLL.Sys_UserService.GetUsersByUserId(relatedData.Main_Coordinator);
                    if (users != null)
                    {
                        Model.Base_Depart depart = BLL.DepartService.GetDepartById(users.DepartId);
                        if (depart != null)
                        {
                            leaderId = depart.DepartLeader;
                        }
                    }
                    // Checks run in this order: the owner first, then the owner's department
                    // leader, then the system admin. For example, a user who is not the
                    // coordinator but leads the coordinator's department gets auditMan = leaderId.
                    if(this.CurrUser.UserId != mainId )
                    {
                        if (this.CurrUser.UserId == leaderId)
                        {
                            auditMan = leaderId;

                        }
                        else if (this.CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            auditMan = BLL.Const.sysglyUserId;
                        }
                        else
                        {
                            ShowNotify("您没有审核权限，请与管理员联系！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        auditMan = mainId;
                    }
                }
                else
                {
                    // Same order of checks as the framework branch, with the requisitioner taking
                    // the coordinator's place.
                    string leaderId = string.Empty;
                    string contractId = punishment.Requisitioner;//合同员Id
                    Model.Sys_User users = BLL.Sys_UserService.GetUsersByUserId(punishment.Requisitioner);
                    if (users != null)
                    {
                        Model.Base_Depart depart = BLL.DepartService.GetDepartById(users.DepartId);
                        if (depart != null)
                        {
                            leaderId = depart.DepartLeader;
                        }
                    }
                    // When the current user is the requisitioner, that user's own id becomes the
                    // approver.
                    if(CurrUser.UserId != contractId )
                    {
                        if (this.CurrUser.UserId == leaderId)
                        {
                            auditMan = leaderId;

                        }
                        else if (this.CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            auditMan = BLL.Const.sysglyUserId;
                        }
                        else
                        {
                            ShowNotify("您没有审核权限，请与管理员联系！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        auditMan = contractId;
                    }
               }

               
               

                // This guard catches the case where no approver id was resolved; the "audit=audit"
                // flag and auditMan tell the edit page to open in approval mode.
                if (auditMan != string.Empty)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("CQualityPunishEdit.aspx?punishmentId={0}&auditMan={1}&audit=audit", id, auditMan, "编辑 - ")));
                }
                else
                {
                    ShowNotify("您没有审核权限，请与管理员联系！", MessageBoxIcon.Warning);
                }
            }
        }
        #endregion
        #region 编辑数据
        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
           
            // The context menu reuses the toolbar edit logic; the null sender and args are never
            // read.
            btnEdit_Click(null, null);
        }
        #endregion
       #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
             // A double-click opens the same permission-checked edit as the toolbar;
             // GetButtonPower enables this event only for users with the "Save" right.
             btnEdit_Click(null, null);
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The toolbar button and the context-menu item both go through DeleteData so the
            // permission rules are kept in one place.
            DeleteData();
        }

        

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Does nothing when no row is selected; the client-side alert set in Page_Load
            // normally prevents this.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                string id = Grid1.SelectedRowID;
                Model.EMC_Punishment punishment = BLL.PunishmentService.GetPunishmentById(id);
                if (punishment != null)
                {
                    // Delete permissions mirror the edit rules: after approval only AuditMan may
                    // delete; before approval it depends on IsFrame, the same as in btnEdit_Click.
                    if (punishment.IsFrame==true)
                    {
                        // Loaded up front because the unapproved framework branch compares the
                        // user with its Main_Coordinator.
                        FC_SESRelatedData relatedData = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(punishment.FO_NO);
                        if (punishment.IsAudit == true)
                        {
                            //存储的是批准人id
                            if (this.CurrUser.UserId == punishment.AuditMan)
                            {
                                // judgementDelete gives the final go/no-go; isShow is false, so no
                                // message is shown if it refuses.
                                if (judgementDelete(id, false))
                                {
                                    BLL.PunishmentService.DeletePunishmentById(id);
                                }
                            }
                            else
                            {
                                ShowNotify("已批准！只有批准人有删除权限！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // Before approval on a framework contract: the main coordinator, the
                            // violation inspector or the system admin.
                            if (this.CurrUser.UserId == relatedData.Main_Coordinator || this.CurrUser.UserId == punishment.Violation_Inspector||this.CurrUser.UserId == BLL.Const.sysglyUserId)
                            {
                                if (judgementDelete(id, false))
                                {
                                    BLL.PunishmentService.DeletePunishmentById(id);
                                }
                            }
                            else
                            {
                                ShowNotify("只有主协调员，发起人（违章检查人）有删除权限！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (punishment.IsAudit == true)
                        {
                            //存储的是批准人id
                            if (this.CurrUser.UserId == punishment.AuditMan)
                            {
                                if (judgementDelete(id, false))
                                {
                                    BLL.PunishmentService.DeletePunishmentById(id);
                                }
                            }
                            else
                            {
                                ShowNotify("已批准！只有批准人有删除权限！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // Before approval on an ordinary contract: the requisitioner, the
                            // violation inspector or the system admin.
                            if (this.CurrUser.UserId == punishment.Requisitioner || this.CurrUser.UserId == punishment.Violation_Inspector || this.CurrUser.UserId == BLL.Const.sysglyUserId)
                            {
                                if (judgementDelete(id, false))
                                {
                                    BLL.PunishmentService.DeletePunishmentById(id);
                                }
                            }
                            else
                            {
                                ShowNotify("只有合同请购人，发起人（违章检查人）有删除权限！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }

                // Reached only by paths that did not return with a warning; rebinding removes the
                // deleted row from the grid before the action is logged and confirmed.
                this.BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor Safety Punishment");
                ShowNotify("Deleted successfully!");
            }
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
            // Search just rebinds, and BindGrid reads every filter control directly.
            this.BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            // Viewing needs no role check; the "view=1" flag tells the edit page to open
            // read-only.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("CQualityPunishEdit.aspx?punishmentId={0}&view=1", id, "查看 - ")));
        }
        #endregion
        /// <summary>
        /// 判断是否能删除行为
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // An empty message means the delete may go ahead (returns true); a non-empty message
            // returns false and is shown in the top window only when isShow is true.
            string returnValue = string.Empty;
            if (string.IsNullOrEmpty(returnValue))
            {
                return true;
            }
            if (isShow)
            {
                Alert.ShowInTop(returnValue);
            }

            return false;
        }

       
        #region 保存关闭事件
        /// <summary>
        /// 保存关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // The grid is rebound first so saved changes appear, then the admin filter is rebuilt
            // because an edit may have added or removed a contract admin.
            this.BindGrid();
            //清空原先的信息 重新读取
            this.drpContractAdmin.Items.Clear();
            // Same query as Page_Load: distinct admins of Flag '2' records sorted by name, with
            // the placeholder added last.
            var listPunishment = from x in Funs.DB.View_EMC_Punishment where x.Flag == "2" && x.Contract_AdminId != null orderby x.Contract_Admin select new { x.Contract_AdminId, x.Contract_Admin };
            this.drpContractAdmin.DataValueField = "Contract_AdminId";
            this.drpContractAdmin.DataTextField = "Contract_Admin";
            this.drpContractAdmin.DataSource = listPunishment.Distinct();
            this.drpContractAdmin.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpContractAdmin);
        }
        #endregion      
         #region 分页
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index, then rebinds so the page is cut from a freshly filtered
            // result.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value comes from the page-size dropdown; changing it also changes what BindGrid
            // hands to the paging helper.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the sort direction and field on the grid, then rebinds so the new settings
            // apply.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion



        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
           
            // A Punishment.xlsx template under File\Excel is filled in and written to a new
            // timestamped folder, so the template itself is never changed.
            string strFileName = Server.MapPath("~/") + "File\\Excel\\";//源文件的地址
            string sourceFilePath = strFileName + "Punishment.xlsx";
            // The folder name is the current time to the second; the output file inside it is
            // always named out.xlsx.
            string newFileDir = strFileName + DateTime.Now.ToString("yyyyMMddhhmmss") + "\\";

            if (!System.IO.Directory.Exists(newFileDir))
            {
                System.IO.Directory.CreateDirectory(newFileDir);

            }

            string newFilePath = newFileDir + "out.xlsx";
            #region 文档信息
            // Opens the template read-only and works on "Sheet1"; row 0 of that sheet is left
            // unchanged as the header.
            XSSFWorkbook workbook = new XSSFWorkbook(new System.IO.FileStream(sourceFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read));
            XSSFSheet sheet = (XSSFSheet)workbook.GetSheet("Sheet1");

            //创建单元格样式
            IDataFormat dataformat = workbook.CreateDataFormat();
            // These number, date and date-time styles and the font are created on the workbook,
            // but the code below writes every value as text.
            var cellStyle1 = workbook.CreateCellStyle();
            cellStyle1.DataFormat = dataformat.GetFormat("#,##0.00");
            var cellStyle2 = workbook.CreateCellStyle();
            cellStyle2.DataFormat = dataformat.GetFormat("yyyy/m/d");
            var cellStyle3 = workbook.CreateCellStyle();
            cellStyle3.DataFormat = dataformat.GetFormat("yyyy/m/d HH:mm:ss");

            //创建字体样式
            XSSFFont font0 = (XSSFFont)workbook.CreateFont();
            font0.FontName = "等线";
            font0.FontHeightInPoints = 10;

            #endregion

            #region 赋值
            // Setting a very large page size and resetting to the first page makes BindGrid put
            // every filtered row on one page, so Grid1.Rows holds the full export set.
            Grid1.PageSize = 1000000;
            Grid1.PageIndex = 0;
            BindGrid();
            if (Grid1.Rows.Count() > 0)
            {
                // Sheet row i takes grid row i-1, which keeps row 0 for the header; for example,
                // the first grid row goes to sheet row 1.
                for (int i = 1; i <= Grid1.Rows.Count(); i++)
                {
                    //只复制，不保留原样式
                    if (sheet.GetRow(i) == null)
                    {
                        // Rows and cells are created only if the template lacks them, so existing
                        // template cells keep their formatting.
                        sheet.CreateRow(i);
                    }
                    if (sheet.GetRow(i).GetCell(0) == null)
                    {
                        sheet.GetRow(i).CreateCell(0);
                    }
                    // Grid value columns are offset by one from sheet columns: Values[1] goes to
                    // column 0, Values[2] to column 1, and so on up to Values[24] in column 23.
                    if (Grid1.Rows[i - 1].Values[1] != null && Grid1.Rows[i - 1].Values[1].ToString() != "")
                    {
                        // An empty punishment date leaves column 0 blank; otherwise it is written
                        // as yyyy/MM/dd text.
                        DateTime date = Convert.ToDateTime(Grid1.Rows[i - 1].Values[1]);
                        sheet.GetRow(i).GetCell(0).SetCellValue(date.ToString("yyyy/MM/dd"));//奖罚日期
                    }

                    if (sheet.GetRow(i).GetCell(1) == null)
                    {
                        sheet.GetRow(i).CreateCell(1);
                    }
                    // Columns 1 through 22 are copied with ToString(), so each value shows as its
                    // text form.
                    sheet.GetRow(i).GetCell(1).SetCellValue(Grid1.Rows[i - 1].Values[2].ToString());//FO_No

                    if (sheet.GetRow(i).GetCell(2) == null)
                    {
                        sheet.GetRow(i).CreateCell(2);
                    }
                    sheet.GetRow(i).GetCell(2).SetCellValue(Grid1.Rows[i - 1].Values[3].ToString());//项目名称

                    if (sheet.GetRow(i).GetCell(3) == null)
                    {
                        sheet.GetRow(i).CreateCell(3);
                    }
                    // The framework-contract flag is written as 是 when the grid value reads "True"
                    // and as 否 for anything else.
                    sheet.GetRow(i).GetCell(3).SetCellValue(Grid1.Rows[i - 1].Values[4].ToString()=="True"?"是":"否");//是否框架合同

                    if (sheet.GetRow(i).GetCell(4) == null)
                    {
                        sheet.GetRow(i).CreateCell(4);
                    }
                    sheet.GetRow(i).GetCell(4).SetCellValue(Grid1.Rows[i - 1].Values[5].ToString());//合同名称

                    if (sheet.GetRow(i).GetCell(5) == null)
                    {
                        sheet.GetRow(i).CreateCell(5);
                    }
                    sheet.GetRow(i).GetCell(5).SetCellValue(Grid1.Rows[i - 1].Values[6].ToString());//请购人

                    if (sheet.GetRow(i).GetCell(6) == null)
                    {
                        sheet.GetRow(i).CreateCell(6);
                    }
                    sheet.GetRow(i).GetCell(6).SetCellValue(Grid1.Rows[i - 1].Values[7].ToString());//发起人

                    if (sheet.GetRow(i).GetCell(7) == null)
                    {
                        sheet.GetRow(i).CreateCell(7);
                    }
                    sheet.GetRow(i).GetCell(7).SetCellValue(Grid1.Rows[i - 1].Values[8].ToString());//发起单位

                    if (sheet.GetRow(i).GetCell(8) == null)
                    {
                        sheet.GetRow(i).CreateCell(8);
                    }
                    sheet.GetRow(i).GetCell(8).SetCellValue(Grid1.Rows[i - 1].Values[9].ToString());//分包商

                    if (sheet.GetRow(i).GetCell(9) == null)
                    {
                        sheet.GetRow(i).CreateCell(9);
                    }
                    sheet.GetRow(i).GetCell(9).SetCellValue(Grid1.Rows[i - 1].Values[10].ToString());//处罚原因

                    if (sheet.GetRow(i).GetCell(10) == null)
                    {
                        sheet.GetRow(i).CreateCell(10);
                    }
                    sheet.GetRow(i).GetCell(10).SetCellValue(Grid1.Rows[i - 1].Values[11].ToString());//处罚依据

                    if (sheet.GetRow(i).GetCell(11) == null)
                    {
                        sheet.GetRow(i).CreateCell(11);
                    }
                    sheet.GetRow(i).GetCell(11).SetCellValue(Grid1.Rows[i - 1].Values[12].ToString());//处罚理由

                    if (sheet.GetRow(i).GetCell(12) == null)
                    {
                        sheet.GetRow(i).CreateCell(12);
                    }
                    sheet.GetRow(i).GetCell(12).SetCellValue(Grid1.Rows[i - 1].Values[13].ToString());//处罚金额

                    if (sheet.GetRow(i).GetCell(13) == null)
                    {
                        sheet.GetRow(i).CreateCell(13);
                    }
                    sheet.GetRow(i).GetCell(13).SetCellValue(Grid1.Rows[i - 1].Values[14].ToString());//处罚内容

                    if (sheet.GetRow(i).GetCell(14) == null)
                    {
                        sheet.GetRow(i).CreateCell(14);
                    }
                    sheet.GetRow(i).GetCell(14).SetCellValue(Grid1.Rows[i - 1].Values[15].ToString());//扣款方式

                    if (sheet.GetRow(i).GetCell(15) == null)
                    {
                        sheet.GetRow(i).CreateCell(15);
                    }
                    sheet.GetRow(i).GetCell(15).SetCellValue(Grid1.Rows[i - 1].Values[16].ToString());//扣款时间

                    if (sheet.GetRow(i).GetCell(16) == null)
                    {
                        sheet.GetRow(i).CreateCell(16);
                    }
                    sheet.GetRow(i).GetCell(16).SetCellValue(Grid1.Rows[i - 1].Values[17].ToString());//处罚报应付

                    if (sheet.GetRow(i).GetCell(17) == null)
                    {
                        sheet.GetRow(i).CreateCell(17);
                    }
                    sheet.GetRow(i).GetCell(17).SetCellValue(Grid1.Rows[i - 1].Values[18].ToString());//审批人

                    if (sheet.GetRow(i).GetCell(18) == null)
                    {
                        sheet.GetRow(i).CreateCell(18);
                    }
                    sheet.GetRow(i).GetCell(18).SetCellValue(Grid1.Rows[i - 1].Values[19].ToString());//单位负责人

                    if (sheet.GetRow(i).GetCell(19) == null)
                    {
                        sheet.GetRow(i).CreateCell(19);
                    }
                    sheet.GetRow(i).GetCell(19).SetCellValue(Grid1.Rows[i - 1].Values[20].ToString());//单位负责人审核意见

                    if (sheet.GetRow(i).GetCell(20) == null)
                    {
                        sheet.GetRow(i).CreateCell(20);
                    }
                    sheet.GetRow(i).GetCell(20).SetCellValue(Grid1.Rows[i - 1].Values[21].ToString());//HSE工程师

                    if (sheet.GetRow(i).GetCell(21) == null)
                    {
                        sheet.GetRow(i).CreateCell(21);

                    }
                    sheet.GetRow(i).GetCell(21).SetCellValue(Grid1.Rows[i - 1].Values[22].ToString());//违章检查人

                    if (sheet.GetRow(i).GetCell(22) == null)
                    {
                        sheet.GetRow(i).CreateCell(22);

                    }
                    sheet.GetRow(i).GetCell(22).SetCellValue(Grid1.Rows[i - 1].Values[23].ToString());//管理员

                    if (sheet.GetRow(i).GetCell(23) == null)
                    {
                        sheet.GetRow(i).CreateCell(23);

                    }
                    // The creation date goes to column 23 using the same empty check and
                    // yyyy/MM/dd format as the punishment date.
                    if (Grid1.Rows[i - 1].Values[24] != null && Grid1.Rows[i - 1].Values[24].ToString() != "")
                    {
                        DateTime dateTime = Convert.ToDateTime(Grid1.Rows[i - 1].Values[24]);
                        sheet.GetRow(i).GetCell(23).SetCellValue(dateTime.ToString("yyyy/MM/dd"));//制单日期

                    }
                }
            }
            // Makes Excel recalculate any template formulas when the file is opened, because the
            // written values may feed them.
            sheet.ForceFormulaRecalculation = true;

            // The workbook is written to disk first, so its length can be read for the
            // Content-Length header.
            using (System.IO.FileStream files = System.IO.File.OpenWrite(newFilePath))
            {
                workbook.Write(files);
            }

            #endregion

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(newFilePath);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The download name is built from a fresh timestamp, separate from the one used for
            // the folder name.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "CQuality_Punishment_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/ms-excel";
            // The saved file is streamed as an attachment, and Response.End stops the rest of the
            // page from running.
            Response.WriteFile(fileInfo.FullName);
            Response.End();
        }
        #endregion
        #region 权限按钮方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Returns the button names this user may use on this page's menu; the GUID is the
            // page's menu key.
            var buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "5308E9CC-FD36-42C6-871B-F4B3C11EABC6");
            // When the list is empty none of the buttons below are unhidden, and the double-click
            // setting stays as it was.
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
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }

                // Row double-click opens the edit window, so it follows the "Save" right rather
                // than "Modify".
                if (buttonList.Contains("Save"))
                {
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }

            }


        }
        #endregion
    }
}
