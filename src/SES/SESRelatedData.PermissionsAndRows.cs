/*
 * Drives the contract-record page: per-user permissions decide which buttons, tabs and row
 * double-click editing are on, and each row of Grid1 gets a colour from its expiry date, status
 * and remaining budget. Search criteria go to a dialog as one pipe-joined string and come back the
 * same way through hdItemsString. btnUpdateState_Click recomputes FC_Status for every record that
 * is not Closed. Selecting a Grid1 row reapplies permissions, may widen tab access for people tied
 * to that record, and loads the attachment grid of the active tab for that record's ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        /// <summary>
        /// Runs a text SQL query and returns its rows in a new DataTable, named only when tableName
        /// is non-empty. Parameters may be null or empty. The connection is closed in finally, so a
        /// failing query still releases it, but the exception goes on to the caller and no table is
        /// returned.
        /// </summary>
        public static System.Data.DataTable GetDataTableNameRunText(string strSql, string tableName = "", params System.Data.SqlClient.SqlParameter[] parameters)
        {
            System.Data.DataTable result = (string.IsNullOrEmpty(tableName) ? new System.Data.DataTable() : new DataTable(tableName));
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(global::BLL.Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
                    cmd.CommandType = System.Data.CommandType.Text;
                    // A null params array is allowed, so the null check comes before AddRange.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        // Fill adds columns and rows to the table created above; a query with no
                        // matching rows still gives a table with its columns and zero rows.
                        da.Fill(result);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // 加载页面按钮
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "1F13D624-91E5-42FD-95F2-E77F0AF7B744");
            // With an empty permission list nothing below runs. Every control then keeps its
            // markup default or its earlier state, and the else branches that hide tabs are
            // skipped too.
            var count = buttonList.Count();
            if (count > 0)
            {
                // Most checks only un-hide a control and have no else branch. A control is hidden
                // here only where an else branch sets Hidden = true (the download drop-down and
                // the View tabs).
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

                if (buttonList.Contains("Send"))
                {
                    this.btnSendEmail.Hidden = false;
                }

                // BatchDownload shows both the type drop-down and the button; without it only the
                // drop-down is hidden again, and the button keeps whatever visibility it already
                // had.
                if (buttonList.Contains("BatchDownload"))
                {
                    this.drpDownloadType.Hidden = false;
                    this.btnBatchDownload.Hidden = false;
                }
                else
                {
                    this.drpDownloadType.Hidden = true;
                }

                // The Save right alone decides whether a double-click on a Grid1 row is handled,
                // turning it on or off explicitly.
                if (buttonList.Contains("Save"))
                {
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }

                // 合同正签按钮权限
                if (buttonList.Contains("SignedAdd"))
                {
                    this.btnAddFile2.Hidden = false;
                }

                // Each attachment section follows the same pattern: "<prefix>Add" shows its add
                // button, "<prefix>Modify" shows the edit menu item and turns on row double-click
                // for that grid (off otherwise), "<prefix>Delete" shows the delete menu item, and
                // "<prefix>View" shows or hides its tab.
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
                    this.TabSigned.Hidden = true;
                }

                // 合同续签按钮权限
                if (buttonList.Contains("续签Add"))
                {
                    this.btnAddFile3.Hidden = false;
                }

                if (buttonList.Contains("续签Modify"))
                {
                    this.btnMenuEdit3.Hidden = false;
                    this.Grid3.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid3.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("续签Delete"))
                {
                    this.btnMenuDelete3.Hidden = false;
                }

                if (buttonList.Contains("续签View"))
                {
                    this.Tab1.Hidden = false;
                }
                else
                {
                    this.Tab1.Hidden = true;
                }

                // 费用增补按钮
                if (buttonList.Contains("增补Add"))
                {
                    this.btnAddFile4.Hidden = false;
                }

                if (buttonList.Contains("增补Modify"))
                {
                    this.btnMenuEdit4.Hidden = false;
                    this.Grid4.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid4.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("增补Delete"))
                {
                    this.btnMenuDelete4.Hidden = false;
                }

                if (buttonList.Contains("增补View"))
                {
                    this.Tab2.Hidden = false;
                }
                else
                {
                    this.Tab2.Hidden = true;
                }

                // 合同变更按钮
                if (buttonList.Contains("变更Add"))
                {
                    this.btnAddFile5.Hidden = false;
                }
                
                if (buttonList.Contains("变更Modify"))
                {
                    this.btnMenuEdit5.Hidden = false;
                    this.Grid5.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid5.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("变更Delete"))
                {
                    this.btnMenuDelete5.Hidden = false;
                }

                if (buttonList.Contains("变更View"))
                {
                    this.Tab3.Hidden = false;
                }
                else
                {
                    this.Tab3.Hidden = true;
                }

                // 合同延续按钮
                if (buttonList.Contains("延续Add"))
                {
                    this.btnAddFile6.Hidden = false;
                }

                if (buttonList.Contains("延续Modify"))
                {
                    this.btnMenuEdit6.Hidden = false;
                    this.Grid6.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid6.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("延续Delete"))
                {
                    this.btnMenuDelete6.Hidden = false;
                }

                if (buttonList.Contains("延续View"))
                {
                    this.Tab4.Hidden = false;
                }
                else
                {
                    this.Tab4.Hidden = true;
                }

                // 审计报告按钮
                if (buttonList.Contains("审计报告Add"))
                {
                    this.btnAddFile7.Hidden = false;
                }

                if (buttonList.Contains("审计报告Modify"))
                {
                    this.btnMenuEdit7.Hidden = false;
                    this.Grid7.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid7.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("审计报告Delete"))
                {
                    this.btnMenuDelete7.Hidden = false;
                }

                if (buttonList.Contains("审计报告View"))
                {
                    this.Tab5.Hidden = false;
                }
                else
                {
                    this.Tab5.Hidden = true;
                }

                // 发起NCR
                if (buttonList.Contains("NCRAdd"))
                {
                    // The NCR add right maps to btnAddFile, the one add button without a number
                    // suffix, while its grid, menu items and tab follow the numbered pattern.
                    this.btnAddFile.Hidden = false;
                }

                if (buttonList.Contains("NCRModify"))
                {
                    this.btnMenuEdit8.Hidden = false;
                    this.Grid8.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid8.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("NCRDelete"))
                {
                    this.btnMenuDelete8.Hidden = false;
                }

                if (buttonList.Contains("NCRView"))
                {
                    this.Tab6.Hidden = false;
                }
                else
                {
                    this.Tab6.Hidden = true;
                }

                // 约谈
                if (buttonList.Contains("约谈Add"))
                {
                    this.btnAddFile9.Hidden = false;
                }

                if (buttonList.Contains("约谈Modify"))
                {
                    this.btnMenuEdit9.Hidden = false;
                    this.Grid9.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid9.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("约谈Delete"))
                {
                    this.btnMenuDelete9.Hidden = false;
                }

                if (buttonList.Contains("约谈View"))
                {
                    this.Tab7.Hidden = false;
                }
                else
                {
                    this.Tab7.Hidden = true;
                }

                // 开工会
                if (buttonList.Contains("开工会Add"))
                {
                    this.btnAddFile10.Hidden = false;
                }

                if (buttonList.Contains("开工会Modify"))
                {
                    this.btnMenuEdit10.Hidden = false;
                    this.Grid10.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid10.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("开工会Delete"))
                {
                    this.btnMenuDelete10.Hidden = false;
                }

                if (buttonList.Contains("开工会View"))
                {
                    this.Tab8.Hidden = false;
                }
                else
                {
                    this.Tab8.Hidden = true;
                }

                // 会议
                if (buttonList.Contains("会议Add"))
                {
                    this.btnAddFile11.Hidden = false;
                }

                if (buttonList.Contains("会议Modify"))
                {
                    this.btnMenuEdit11.Hidden = false;
                    this.Grid11.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid11.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("会议Delete"))
                {
                    this.btnMenuDelete11.Hidden = false;
                }

                if (buttonList.Contains("会议View"))
                {
                    this.Tab9.Hidden = false;
                }
                else
                {
                    this.Tab9.Hidden = true;
                }

                // 停工
                if (buttonList.Contains("停工Add"))
                {
                    this.btnAddFile12.Hidden = false;
                }

                if (buttonList.Contains("停工Modify"))
                {
                    this.btnMenuEdit12.Hidden = false;
                    this.Grid12.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid12.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("停工Delete"))
                {
                    this.btnMenuDelete12.Hidden = false;
                }

                if (buttonList.Contains("停工View"))
                {
                    this.Tab10.Hidden = false;
                }
                else
                {
                    this.Tab10.Hidden = true;
                }

                // 合同终止
                if (buttonList.Contains("合同终止Add"))
                {
                    this.btnAddFile13.Hidden = false;
                }

                if (buttonList.Contains("合同终止Modify"))
                {
                    this.btnMenuEdit13.Hidden = false;
                    this.Grid13.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid13.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("合同终止Delete"))
                {
                    this.btnMenuDelete13.Hidden = false;
                }

                if (buttonList.Contains("合同终止View"))
                {
                    this.Tab11.Hidden = false;
                }
                else
                {
                    this.Tab11.Hidden = true;
                }

                // 组织架构
                if (buttonList.Contains("组织架构Add"))
                {
                    this.btnAddFile14.Hidden = false;
                }

                if (buttonList.Contains("组织架构Modify"))
                {
                    this.btnMenuEdit14.Hidden = false;
                    this.Grid14.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid14.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("组织架构Delete"))
                {
                    this.btnMenuDelete14.Hidden = false;
                }

                if (buttonList.Contains("组织架构View"))
                {
                    this.Tab12.Hidden = false;
                }
                else
                {
                    this.Tab12.Hidden = true;
                }

                // 承包商
                if (buttonList.Contains("承包商Add"))
                {
                    this.btnAddFile15.Hidden = false;
                }

                if (buttonList.Contains("承包商Modify"))
                {
                    this.btnMenuEdit15.Hidden = false;
                    this.Grid15.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid15.EnableRowDoubleClickEvent = false;
                }

                if (buttonList.Contains("承包商Delete"))
                {
                    this.btnMenuDelete15.Hidden = false;
                }

                if (buttonList.Contains("承包商View"))
                {
                    this.Tab13.Hidden = false;
                }
                else
                {
                    this.Tab13.Hidden = true;
                }

                // 导出按钮
                if (buttonList.Contains("Export"))
                {
                    // The export rights map to buttons whose names differ from the right names.
                    // "Export" shows btnNCRExport and "FCExport" shows btnExport, so keep these
                    // pairs when renaming either side.
                    this.btnNCRExport.Hidden = false;
                }

                if (buttonList.Contains("FCExport"))
                {
                    this.btnExport.Hidden = false;
                }

                if (buttonList.Contains("PersonExport"))
                {
                    this.btnExport1.Hidden = false;
                }

                if (buttonList.Contains("FoExport"))
                {
                    this.btnFoExport.Hidden = false;
                }
            }
        }

        /// <summary>
        /// Colours each Grid1 row as it binds. The whole row gets a class from the expiry date and
        /// FC_Status, and cells 30 and 31 turn red on low remaining budget or low remaining
        /// validity. The record is loaded again by the row's ID so all fields are available, not
        /// only the bound columns.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            int ratio = 100;
            int ratioLimit = 10;
            // Rows whose ID is empty, or whose record no longer exists, are left uncoloured.
            string id = (e.DataItem as System.Data.DataRowView)["ID"].ToString();
            if (!string.IsNullOrEmpty(id))
            {
                var fIXIEMS_ConMgt = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                if (fIXIEMS_ConMgt != null)
                {
                    // 已过期变红,半年内到期标色
                    if (fIXIEMS_ConMgt.Expire_Date.HasValue)
                    {
                        // A past expiry gives color2. An expiry within the next six months gives
                        // color1. For example, expiring four months from now: expiry minus six
                        // months is already past, so color1. Expiring eight months out gives no
                        // class.
                        if (fIXIEMS_ConMgt.Expire_Date < System.DateTime.Now)
                        {
                            e.RowCssClass = "color2";
                        }
                        else if (fIXIEMS_ConMgt.Expire_Date.Value.AddMonths(-6) <= System.DateTime.Now && fIXIEMS_ConMgt.Expire_Date > System.DateTime.Now)
                        {
                            e.RowCssClass = "color1";
                        }
                    }

                    // Runs after the date checks, so a Closed record is always color2 whatever its
                    // expiry.
                    if (fIXIEMS_ConMgt.FC_Status == "Closed")
                    {
                        e.RowCssClass = "color2";
                    }

                    //服务通知单合同内累计发生额（包含此次发生额）
                    decimal? cumulativeAmount = BLL.SESReportService.getSumSSRActualCostByFo(fIXIEMS_ConMgt.FO_NO);

                    // 判断是否超确认函金额,用合同内累计发生额算余额
                    var balane = fIXIEMS_ConMgt.Actual_Budget - cumulativeAmount;
                    // The balance is the budget minus the cumulative actual cost found for FO_NO.
                    // If either value is null the lifted arithmetic gives null and every
                    // comparison is false, so no colour is applied. A budget of zero or less is
                    // skipped, which also avoids dividing by zero.
                    if (fIXIEMS_ConMgt.Actual_Budget > 0)
                    {
                        // The remaining budget as a percentage. For example, a budget of 1000 and
                        // a cumulative cost of 950 give a balance of 50, which is 5% and below the
                        // limit of 10, so cell 30 turns red. An overspent budget gives a negative
                        // percentage and also turns red.
                        var ratioResult = (balane / fIXIEMS_ConMgt.Actual_Budget) * (decimal)ratio;
                        if (ratioResult < (decimal)ratioLimit)
                        {
                            e.CellCssClasses[30] = "colorRed";
                        }
                    }

                    // 确认函剩余时间比例低于10%,变红
                    if (fIXIEMS_ConMgt.Validate_Date.HasValue && fIXIEMS_ConMgt.Expire_Date.HasValue)
                    {
                        // Only whole days count (TimeSpan.Days truncates). daysToEnd is negative
                        // once the expiry has passed, so an expired record always falls under the
                        // 10% threshold.
                        decimal daysToEnd = (decimal)(fIXIEMS_ConMgt.Expire_Date - System.DateTime.Now).Value.Days;
                        decimal daysBetween = (decimal)(fIXIEMS_ConMgt.Expire_Date - fIXIEMS_ConMgt.Validate_Date).Value.Days;
                        // The share of the validity period still left. For example, a 200-day
                        // period with 15 days left gives 7.5%, below 10, so cell 31 turns red. A
                        // period of zero or negative days is skipped to avoid dividing by zero.
                        if (daysBetween > 0 && (daysToEnd / daysBetween) * 100 < 10)
                        {
                            e.CellCssClasses[31] = "colorRed";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, System.EventArgs e)
        {
            // The ten hidden search fields are joined with '|' in a fixed order. Window3_Close
            // reads them back by position, so the order here and there must stay the same.
            string values = this.hdConstRecords.Text.Trim() + "|" + this.hdFoNo.Text.Trim() + "|" + this.hdDiscipline.Text.Trim() + "|" + this.hdContractor.Text.Trim() + "|" + this.hdContractAdmin.Text.Trim() + "|" + this.hdBuyer.Text.Trim() + "|" + this.hdMainCoord.Text.Trim() + "|" + this.hdMCDepartment.Text.Trim() + "|" + this.hdFCStatus.Text.Trim() + "|" + this.hdFoType.Text.Trim() + "|";

            string window = String.Format("SESRelatedDataSearch.aspx?s={0}", values, "查询 - ");
            // The current criteria string goes to the search page as the s query value. Window3's
            // save-state reference ties the dialog's returned value to hdItemsString before the
            // dialog opens.
            PageContext.RegisterStartupScript(Window3.GetSaveStateReference(hdItemsString.ClientID) + Window3.GetShowReference(window));
        }

        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
            // Splits the string the search dialog returned into the same ten positions
            // btnSearch_Click used. If the list has fewer than ten entries, the indexing below
            // throws.
            List<string> strList = BLL.Funs.GetStrListByStr(hdItemsString.Text, '|');
            this.hdConstRecords.Text = strList[0];
            this.hdFoNo.Text = strList[1];
            this.hdDiscipline.Text = strList[2];
            this.hdContractor.Text = strList[3];
            this.hdContractAdmin.Text = strList[4];
            this.hdBuyer.Text = strList[5];
            this.hdMainCoord.Text = strList[6];
            this.hdMCDepartment.Text = strList[7];
            this.hdFCStatus.Text = strList[8];
            this.hdFoType.Text = strList[9];


            // 重新加载表格
            BindGrid();
        }

        protected void btnMenuView_Click(object sender, System.EventArgs e)
        {
            // Needs at least one selected row. Only Grid1.SelectedRowID is opened, so with several
            // rows selected just that one is shown.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string id = Grid1.SelectedRowID;
            // Opens the edit page in Window1 for the chosen ID, with view=1 appended to the query
            // string.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SESRelatedDataEdit.aspx?id={0}&view=1", id, "编辑 - ")));
        }

        protected void btnUpdateState_Click(object sender, System.EventArgs e)
        {
            // Loads every record whose status is not Closed, so records already Closed are never
            // reconsidered here. Each record is then updated with its own SQL statement.
            var custVendInfoList = BLL.Funs.DB.FC_SESRelatedData.Where(x => x.FC_Status != "Closed").ToList();
            foreach (var item in custVendInfoList)
            {
                string lastPayment = string.Empty;
                string FC_status = item.FC_Status;
                if (!string.IsNullOrEmpty(item.FO_NO))
                {
                    // The last-payment flag comes from the first CPTList row whose Contract_No
                    // equals FO_NO. With no FO_NO or no matching row it stays empty or null, and
                    // so it never equals "Y".
                    lastPayment = BLL.Funs.DB.CPTList.FirstOrDefault(x => x.Contract_No == item.FO_NO)?.Last_Payment;
                }

                // Checks run in this order and later ones win. A validity date in the past first
                // sets Ready. Any expiry date then replaces that with Expired Soon, Valid, Expired
                // or Closed. With no dates at all, the record's current status is written back
                // unchanged.
                if (item.Validate_Date.HasValue)
                {
                    if (item.Validate_Date.Value < DateTime.Now)
                    {
                        FC_status = "Ready";
                    }
                }

                // 判断是否超过 效期
                if (item.Expire_Date.HasValue)
                {
                    // An expiry today or later is Expired Soon when it falls within six months,
                    // otherwise Valid. For example, an expiry three months away gives Expired Soon
                    // and one a year away gives Valid.
                    if (item.Expire_Date.Value >= DateTime.Now)
                    {
                        if (item.Expire_Date.Value.AddMonths(-6) <= DateTime.Now)
                        {
                            FC_status = "Expired Soon";
                        }
                        else
                        {
                            FC_status = "Valid";
                        }
                    }
                    else
                    {
                        // A past expiry becomes Expired, or Closed when the matching CPT row's
                        // Last_Payment is "Y". A Closed record is left out of later runs by the
                        // filter above.
                        FC_status = "Expired";
                        if (lastPayment == "Y")
                        {
                            FC_status = "Closed";
                        }
                    }
                }

                string query = @"UPDATE dbo.FC_SESRelatedData SET FC_Status=@status WHERE ID=@id";

                SqlParameter[] parameters = new List<SqlParameter>
                {
                    new SqlParameter("@status", FC_status),
                    new SqlParameter("@id", item.ID)
                }.ToArray();

                // A failed update is logged with the query, the ID and the intended status, and
                // the loop goes on with the next record, so one bad row does not stop the batch.
                try
                {
                    BLL.SQLHelper.ExecutSql(query, parameters);
                }
                catch (System.Exception ex)
                {
                    BLL.ErrLogInfo.WriteLog(String.Format("执行当前sql:{0}错误:{1},当前ID={2},当前status={3}", query, ex.Message, item.ID, FC_status));
                }
            }
        }

        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // The selected ID is kept in hdID, where BindGrid2 and BindGrid3 take their key.
            this.hdID.Text = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                var fIXIEMS_ConMgt = BLL.SESRelatedDataService.GetSESRelatedDataById(this.hdID.Text);

                if (fIXIEMS_ConMgt != null)
                {
                    // Permissions are reapplied on every selection before the record-specific
                    // checks below, so tab visibility starts from the user's rights each time.
                    GetButtonPower();
                    var userId = this.CurrUser.UserId;
                    string[] userArray = null;
                    //应申请人部门id查询出部门
                    if (!string.IsNullOrEmpty(fIXIEMS_ConMgt.Applicant))
                    {
                        string depName = string.Empty;
                        // For an Applicant of the form "X/Y" the department name is the part
                        // before the first '/'. The query below also accepts a department named by
                        // the full Applicant string.
                        if (fIXIEMS_ConMgt.Applicant.Contains("/"))
                        {
                            depName = fIXIEMS_ConMgt.Applicant.Split('/')[0];
                        }
                        else
                        {
                            depName = fIXIEMS_ConMgt.Applicant;
                        }

                        System.Linq.Expressions.Expression<System.Func<Model.Base_Depart, bool>> where = x => (x.DepartName == depName || x.DepartName == fIXIEMS_ConMgt.Applicant) && x.DepartLeader != null;

                        // Only the first matching department is checked for a non-empty leader. If
                        // it has one, the leaders of all matching departments are collected, and
                        // this may include null or empty entries from the others.
                        if (System.Linq.Queryable.Where(Funs.DB.Base_Depart, where).Count() > 0 && !string.IsNullOrEmpty(System.Linq.Queryable.Where(Funs.DB.Base_Depart, where).First().DepartLeader))
                        {
                            userArray = System.Linq.Queryable.Where(Funs.DB.Base_Depart, where).Select(x => x.DepartLeader).ToArray();
                        }
                    }

                    // 当前用户为乙方代表 || 费用确认函主要联络人 || 乙方部门经理 || admin
                    if ((!string.IsNullOrEmpty(fIXIEMS_ConMgt.User_Representative) && fIXIEMS_ConMgt.User_Representative.Contains(userId)) ||
                        (!string.IsNullOrEmpty(fIXIEMS_ConMgt.Main_Coordinator) && fIXIEMS_ConMgt.Main_Coordinator.Contains(userId)) ||
                        (userArray != null && userArray.Contains(userId)) ||
                        userId == Const.sysglyUserId)
                    {
                        // 合同总览
                        this.TabSigned.Hidden = false;
                        // Reached when the user's ID appears as a substring of User_Representative
                        // or Main_Coordinator, exactly matches one of the collected department
                        // leaders, or is the system administrator ID. The overview and management
                        // tabs are then shown whatever GetButtonPower set, and the first tab is
                        // made active.
                        this.TabManagement.Hidden = false;

                        TabStrip1.ActiveTabIndex = 0;
                    }

                    var getFoTypeById = BLL.FOTypeService.GetFoTypeById(fIXIEMS_ConMgt.FOTypeId);
                    // FO types whose name contains "TAR" get two extra rights checks on the same
                    // fixed ID string used in GetButtonPower. These can only show tabs, never hide
                    // them, and the first tab is made active again.
                    if (getFoTypeById != null && getFoTypeById.FOType.Contains("TAR"))
                    {
                        var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "1F13D624-91E5-42FD-95F2-E77F0AF7B744");
                        if (buttonList.Contains("TARSignedView"))
                        {
                            // 合同总览
                            this.TabSigned.Hidden = false;
                        }

                        if (buttonList.Contains("TARManageView"))
                        {
                            // 合同续签管理
                            this.TabManagement.Hidden = false;
                        }

                        TabStrip1.ActiveTabIndex = 0;
                    }

                    // Only the active tab's grid is loaded: index 0 loads the signed-contract
                    // files and index 1 loads the renewal files. Any other active tab is left as
                    // it was.
                    if (TabStrip1.ActiveTabIndex == 0)
                    {
                        BindGrid2(this.hdID.Text);
                    }
                    else if (TabStrip1.ActiveTabIndex == 1)
                    {
                        BindGrid3(this.hdID.Text);
                    }
                }
            }
        }

        /// <summary>
        /// 重新查询合同正签数据
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid2(string id)
        {
            // Lists the signed-contract files for one record, newest first. FileType codes '1' and
            // '2' are turned into display labels, and any other code comes out as NULL. The
            // uploader's name comes from a left join, so files whose uploader no longer exists
            // still appear with a null name.
            string strSql = @"SELECT Signed.FileId, 
                                     Signed.FC_ID, 
                                     Signed.FileName, 
                                     (CASE Signed.FileType WHEN '1' THEN '合同' WHEN '2' THEN '变更的合同' END) AS FileType, 
                                     Signed.FileTypeCode, 
                                     Signed.UploadMan, 
                                     Signed.UploadDate, 
                                     Signed.Remark,
                                     Signed.AttachUrl,
                                     U.UserName AS UploadManName
                             FROM FC_SignedContracts AS Signed
                             LEFT JOIN Sys_User AS U ON U.UserId = Signed.UploadMan
                             WHERE Signed.FC_ID = @id ";
            SqlParameter[] parameters = new System.Collections.Generic.List<SqlParameter>()
            {
                new SqlParameter("@id", id)
            }.ToArray();
            // The string "null" is the drop-down's no-filter value. Any other value adds an
            // equality filter on FileType as a second parameter, added before ORDER BY so the SQL
            // stays valid.
            if (this.drpFileType2.SelectedValue != "null")
            {
                strSql += " AND Signed.FileType=@FileType";
                parameters = parameters.Concat(new System.Collections.Generic.List<SqlParameter>
                {
                    new SqlParameter("@FileType", this.drpFileType2.SelectedValue)
                }).ToArray();
            }

            strSql += " ORDER BY Signed.UploadDate DESC";

            System.Data.DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameters);
            // RecordCount is the total before paging, so the pager can show every page.
            // GetPagedDataTable then keeps only the rows of the grid's current page.
            Grid2.RecordCount = tb.Rows.Count;

            System.Data.DataTable table = this.GetPagedDataTable(Grid2, tb);
            Grid2.DataSource = table;
            Grid2.DataBind();

            // Each row's CommandArgument holds the stored attachment path. Backslashes are turned
            // into forward slashes, and the text is replaced by the markup ShowAttachment builds
            // from the "../" prefix and that path. Rows with an empty path keep their bound text.
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl1 = (System.Web.UI.WebControls.LinkButton)Grid2.Rows[i].FindControl("lbtnUrl1");
                string path = lbtnUrl1.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(path))
                {
                    path = path.Replace('\\', '/');
                    lbtnUrl1.Text = global::BLL.UploadAttachmentService.ShowAttachment("../", path);
                }
            }
        }

        /// <summary>
        /// 重新查询合同续签管理数据
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid3(string id)
        {
            // Lists the renewal files (FileTypeId '1') for one record, newest first, with the
            // record's PreviousFO and FO_NO. The contractor label joins the English and Chinese
            // names with a space when both exist, and otherwise uses the one present. For example,
            // "ABC" and "甲公司" give "ABC 甲公司".
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '合同续签' as FileTypeId, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     (case when contractor.Contractor is not null
					                    then (case when contractor.ContractorCN is not null 
												then contractor.Contractor+' '+contractor.ContractorCN
												else contractor.Contractor end) 
										else contractor.ContractorCN end) as Contractor,
										fc.PreviousFO,
										fc.FO_NO
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID
					          left join Base_Contractor as contractor on contractor.ContractorId = fc.Contractor
                              WHERE con.FileTypeId='1' and con.FC_ID=@id ";

            SqlParameter[] parameters = new System.Collections.Generic.List<SqlParameter> { new SqlParameter("@id", id) }.ToArray();

            strSql += " ORDER BY con.UploadDate DESC";

            // Same loading steps as BindGrid2: total count first, then the current page, then
            // attachment links. The parameter list is fixed because this grid has no filter.
            System.Data.DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameters);
            Grid3.RecordCount = tb.Rows.Count;

            System.Data.DataTable table = this.GetPagedDataTable(Grid3, tb);
            Grid3.DataSource = table;
            Grid3.DataBind();

            for (int i = 0; i < Grid3.Rows.Count; i++)
            {
                // Same path handling as in BindGrid2, reading the lbtnUrl2 control of this grid's
                // rows.
                System.Web.UI.WebControls.LinkButton lbtnUrl2 = (System.Web.UI.WebControls.LinkButton)Grid3.Rows[i].FindControl("lbtnUrl2");
                string path = lbtnUrl2.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(path))
                {
                    path = path.Replace('\\', '/');
                    lbtnUrl2.Text = global::BLL.UploadAttachmentService.ShowAttachment("../", path);
                }
            }
        }

        /// <summary>
        ///  重新查询费用增补数据
        /// </summary>
        /// <param name="id"></param>
        private void BindGrid4(string id)
        {
            // Lists the cost-supplement files (FileTypeId '2') for one record, newest first, with
            // their supplemented and total budgets and the record's InitialBudget and FO_NO. The
            // contractor label is built as in BindGrid3.
            string strSql = @"SELECT con.FileId, 
                                     con.FC_ID, 
                                     con.FileName, 
                                     '费用增补' as FileTypeId, 
                                     con.UploadMan, 
                                     con.UploadDate, 
                                     con.Remark,
                                     con.AttachUrl,
                                     U.UserName AS UploadManName,
                                     SupplementedBudget,
                                     TotalBudget,
                                     (case when contractor.Contractor is not null
						                    then (case when contractor.ContractorCN is not null 
													then contractor.Contractor+' '+contractor.ContractorCN
													else contractor.Contractor end) 
											else contractor.ContractorCN end) as Contractor,
											fc.FO_NO,
                                            fc.InitialBudget
                              FROM FC_ContractManagement AS con 
                              LEFT JOIN Sys_User AS U ON U.UserId = con.UploadMan
                              LEFT JOIN FC_SESRelatedData AS fc on fc.ID = con.FC_ID
					          left join Base_Contractor as contractor on contractor.ContractorId = fc.Contractor
                              WHERE con.FileTypeId='2' and con.FC_ID=@id ";

            SqlParameter[] parameters = new System.Collections.Generic.List<SqlParameter> { new SqlParameter("@id", id) }.ToArray();

            strSql += " ORDER BY con.UploadDate DESC";

            // As in the other attachment grids, RecordCount takes the full count before
            // GetPagedDataTable cuts the table to the current page.
            System.Data.DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameters);
            Grid4.RecordCount = tb.Rows.Count;

            System.Data.DataTable table = this.GetPagedDataTable(Grid4, tb);
            Grid4.DataSource = table;
            Grid4.DataBind();

            // Attachment paths from lbtnUrl3 get forward slashes and are rendered through
            // ShowAttachment with the "../" prefix. Empty paths are left alone.
            for (int i = 0; i < Grid4.Rows.Count; i++)
            {
                System.Web.UI.WebControls.LinkButton lbtnUrl3 = (System.Web.UI.WebControls.LinkButton)Grid4.Rows[i].FindControl("lbtnUrl3");
                string path = lbtnUrl3.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(path))
                {
                    path = path.Replace('\\', '/');
                    lbtnUrl3.Text = global::BLL.UploadAttachmentService.ShowAttachment("../", path);
                }
            }
        }

    }
}
