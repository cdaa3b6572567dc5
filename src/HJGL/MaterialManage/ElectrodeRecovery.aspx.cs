/*
 * Lists the login project's HJGL_ElectrodeRecovery records in a paged grid, filtered by code, date
 * range and audit state. It adds, deletes and opens records, and prints a single record. BindGrid
 * builds the query from the filter controls and the cbIsAudit choices, then pages the result in
 * memory. The same events that change the list call it again. EditData reloads the selected record
 * to decide between two pages: audited records, and users without the "提交" right, get
 * ElectrodeRecoveryView. Everyone else gets ElectrodeRecoveryEdit. The print row command opens a
 * report window for the selected row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeRecovery : PageBase
    {
        #region 定义项
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first load, the page-size dropdown is synced to the grid before binding. A
            // later postback rebinds only when its event argument is "reloadGrid".
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                if (GetRequestEventArgument() == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Sys_User is joined twice under two aliases, so the compiler's name and the auditor's
            // name come from separate lookups. LEFT JOINs keep the rows where either user is
            // missing.
            string strSql = @"SELECT ElectrodeRecovery.ElectrodeRecoveryId,ElectrodeRecovery.ElectrodeRecoveryCode,ElectrodeRecovery.ElectrodeRecoveryDate,ElectrodeRecovery.CompileDate,
                              CompileManUser.UserName AS CompileManName,Project.ProjectId,Project.ProjectName ,ElectrodeRecovery.AuditDate,AuditManUser.UserName AS AuditManName
                              FROM HJGL_ElectrodeRecovery AS ElectrodeRecovery 
                              LEFT JOIN Sys_User AS CompileManUser ON ElectrodeRecovery.CompileMan=CompileManUser.UserId
                              LEFT JOIN Sys_User AS AuditManUser ON ElectrodeRecovery.AuditMan=AuditManUser.UserId
                              LEFT JOIN Base_Project AS Project ON ElectrodeRecovery.ProjectId=Project.ProjectId WHERE ElectrodeRecovery.ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            // The code filter is a trimmed substring match: "R05" becomes "%R05%". Both date
            // bounds are inclusive.
            if (!string.IsNullOrEmpty(this.txtElectrodeRecoveryCode.Text.Trim()))
            {
                strSql += " AND ElectrodeRecovery.ElectrodeRecoveryCode LIKE @ElectrodeRecoveryCode";
                listStr.Add(new SqlParameter("@ElectrodeRecoveryCode", "%" + this.txtElectrodeRecoveryCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtStartTime.Text))
            {
                strSql += " AND ElectrodeRecovery.ElectrodeRecoveryDate >= @StartDate";
                listStr.Add(new SqlParameter("@StartDate", BLL.Funs.GetNewDateTime(this.txtStartTime.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND ElectrodeRecovery.ElectrodeRecoveryDate <= @EndDate";
                listStr.Add(new SqlParameter("@EndDate", BLL.Funs.GetNewDateTime(this.txtEndTime.Text.Trim())));
            }
            // Only the first audit checkbox checked means unaudited: a record counts as unaudited
            // if either AuditDate or AuditMan is null. Checking both boxes, or neither, adds no
            // audit condition. cbIsAudit must have at least two items.
            if (this.cbIsAudit.Items[0].Selected && !this.cbIsAudit.Items[1].Selected)
            {
                strSql += " AND (ElectrodeRecovery.AuditDate IS NULL OR ElectrodeRecovery.AuditMan IS NULL)";
            }
            // Only the second checkbox checked means audited, which needs both AuditDate and
            // AuditMan set. This matches the condition EditData uses to choose the view page.
            if (this.cbIsAudit.Items[1].Selected && !this.cbIsAudit.Items[0].Selected)
            {
                strSql += " AND (ElectrodeRecovery.AuditDate IS NOT NULL AND ElectrodeRecovery.AuditMan IS NOT NULL)";
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count is taken from the unpaged result, so the pager covers every
            // matching row. GetPagedDataTable then takes the current page in memory.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 新增按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Requires the "增加" right. An empty ElectrodeRecoveryId makes ElectrodeRecoveryEdit
            // start a new record: it fills default dates and the compiler, and inserts on save.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "增加"))
            {
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeRecoveryEdit.aspx?ElectrodeRecoveryId={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！",MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // Requires the "删除" right. With no selection, nothing happens.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each row is the recovery id. Its items are deleted
                        // before the header, and one log entry is written per record.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        BLL.HJGL_ElectrodeRecoveryService.DeleteElectrodeRecoveryItem(this.CurrUser.LoginProjectId, id);
                        BLL.HJGL_ElectrodeRecoveryService.DeleteElectrodeRecovery(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊丝烘烤记录！");
                    }
                    BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Grid行双击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        private void EditData()
        {
            // Users with the "提交" right are sent to the edit or view page depending on the audit
            // state. Users without it fall to the else branch and get the view page.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "提交"))
            {
                // With no selection, a warning is shown and no window opens.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // The record is reloaded from the database so the audit decision uses the stored
                // state. If the record is no longer found, no window opens.
                Model.HJGL_ElectrodeRecovery ee = BLL.HJGL_ElectrodeRecoveryService.GetElectrodeRecoveryByID(Grid1.SelectedRowID);
                if (ee != null)
                {
                    // A record with both an audit date and a non-empty auditor opens read-only.
                    // Otherwise it opens in ElectrodeRecoveryEdit.
                    if (ee.AuditDate != null && !string.IsNullOrEmpty(ee.AuditMan))
                    {
                        PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeRecoveryView.aspx?ElectrodeRecoveryId={0}", Grid1.SelectedRowID, "查看 - ")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeRecoveryEdit.aspx?ElectrodeRecoveryId={0}", Grid1.SelectedRowID, "编辑 - ")));
                    }
                }
            }
            else
            {
                // Without the "提交" right, the selected record opens in the read-only view page
                // instead of showing a warning.
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeRecoveryView.aspx?ElectrodeRecoveryId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
        }
        #endregion

        #region 分页，排序
        /// <summary>
        /// Grid行索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页下拉索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must be integer strings. Paging, sorting and filter changes all
            // requery the database.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        /// <summary>
        /// Handles grid row commands. Only the command name "print" does anything.
        /// </summary>
        protected void Grid1_RowCommand(object sender, FineUIPro.GridCommandEventArgs e)
        {
            // The report id here is the same fixed value ElectrodeRecoveryView uses for printing.
            string type = "13";
            if (e.CommandName == "print")
            {
                // The selected row's id is sent as replaceParameter, with an empty varValue and
                // projectId 0, to the shared ExReportPrint page in a popup window.
                PageContext.RegisterStartupScript(WindowPrint.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", type, Grid1.SelectedRowID, string.Empty, "打印 - ")));
            }
        }
    }
}
