/*
 * Shows the login project's pipelines from HJGL_View_IsoInfo, with a pipeline-number search, a
 * summary row, and add, edit, delete and export actions. BindGrid runs the project-scoped query,
 * counts it, applies the grid's filter and paging, and sets the summary before binding; grid
 * events, the search box and Window1 closing all call it. Each action first checks the user's
 * button permission on the same menu ID, with its own action name ("修改", "增加", "删除" or "导出"). Add
 * and edit open PipelineManageEdit.aspx in Window1 and export opens one of two pages in Window2.
 * Delete refuses any pipeline that has joints on a daily report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PipelineManage : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Matching the page-size drop-down to the grid's PageSize keeps the two in step
                // before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpOut.DataTextField = "Text";
                this.drpOut.DataValueField = "Value";
                this.drpOut.DataSource = BLL.DropListService.HJGL_Pipe_OutListItem();
                this.drpOut.DataBind();
                // FineUIPleaseSelect is applied to the export list. btnOut_Click treats the value
                // "null" as no table chosen.
                BLL.Funs.FineUIPleaseSelect(drpOut);
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT ProjectId,ISO_ID,STE_ID,SER_ID,SERName,ISO_IsoNo,ISO_TotalDin
                              ,ISO_Insulator,STECode,ISO_Executive,ISO_Specification,ISO_JointQty,IDName
                              ,ISO_DesignPress,ISO_DesignTemperature,ISO_TestPress,ISO_TestTemperature
                              ,ISO_Remark,MaterialStandardId,PressureTestPackageNo,OperatingPressure
                              ,OperatingTemperature,PipeLineClass,PipeLineLength,LeakageTest
                              ,TestCategoryNum,MaterialStandardCode
                            FROM HJGL_View_IsoInfo WHERE ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project parameter is always added, so only rows of the login project are listed.
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            if (!string.IsNullOrEmpty(this.txtISO_IsoNo.Text.Trim()))
            {
                // The number search is a contains-match: a search for "L-10" finds both "PL-101"
                // and "L-1002".
                strSql += " AND ISO_IsoNo LIKE @ISO_IsoNo";
                listStr.Add(new SqlParameter("@ISO_IsoNo", "%" + this.txtISO_IsoNo.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb1 = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount counts every row the query returned for the project and search, before
            // the grid filter and paging are applied.
            this.Grid1.RecordCount = tb1.Rows.Count;
            tb1 = GetFilteredTable(Grid1.FilteredData, tb1);
            var table = this.GetPagedDataTable(Grid1, tb1);
            // The summary comes from separate queries on the joint table, not from the table
            // fetched above.
            OutputSummaryData();
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        private void OutputSummaryData()
        {
            // Both totals cover every joint of the login project, so the number search, grid
            // filter and page do not change them.
            string strSql1 = @"SELECT COUNT(JOT_ID)  FROM dbo.HJGL_PW_JointInfo WHERE ProjectId=@ProjectId";
            // ISNULL makes joints with no size add 0. If the project has no joints, SUM returns
            // NULL and the cell becomes an empty string, while COUNT returns 0.
            string strSql2 = @"SELECT SUM(ISNULL(JOT_Size,0))  FROM dbo.HJGL_PW_JointInfo WHERE ProjectId=@ProjectId";
            SqlParameter[] parameter1 = new SqlParameter[] { new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId) };
            SqlParameter[] parameter2 = new SqlParameter[] { new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId) };
            var isocount = BLL.SQLHelper.GetDataTableRunText(strSql1, parameter1);
            var jotsum = BLL.SQLHelper.GetDataTableRunText(strSql2, parameter2);
            JObject summary = new JObject();
            summary.Add("ISO_IsoNo", "合计：");
            // An aggregate without GROUP BY always returns one row, so Rows[0][0] exists. The keys
            // put the label under ISO_IsoNo, the joint count under ISO_JointQty and the size sum
            // under ISO_TotalDin.
            summary.Add("ISO_JointQty", isocount.Rows[0][0].ToString());
            summary.Add("ISO_TotalDin", jotsum.Rows[0][0].ToString());
            Grid1.SummaryData = summary;
        }
        #endregion

        #region 查询
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before rebinding, because BindGrid hands the grid to
            // GetPagedDataTable.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The query has no ORDER BY. Sort field and direction are kept on the grid, which
            // BindGrid passes to its helpers.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 双击窗体切换新增查看
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click opens the selected row for editing only with the "修改" permission;
            // otherwise a notice is shown and nothing opens.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipelineManageEdit.aspx?ISO_ID={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "增加"))
            {
                // The edit page is opened without ISO_ID here, unlike the two edit paths, which
                // pass the selected row's ID.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipelineManageEdit.aspx", "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region 右键菜单事件
        #region 编辑数据
        /// <summary>
        /// 菜单编辑按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "修改"))
            {
                // The menu edit checks for a selected row before opening the window.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipelineManageEdit.aspx?ISO_ID={0}", Grid1.SelectedRowID, "维护 - ")));

            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 菜单删除按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                }
                else
                {
                    // Alerts from judgementDelete are shown only for a single selected row. With
                    // two or more selected, blocked rows are skipped without a message.
                    bool isShow = true;
                    if (this.Grid1.SelectedRowIndexArray.Length > 1)
                    {
                        isShow = false;
                    }

                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each row is the pipeline ID used for both the
                        // check and the delete.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (judgementDelete(rowID, isShow))
                        {
                            // Each allowed row is deleted and logged on its own, and one success
                            // alert is raised for each deleted row.
                            BLL.HJGL_PW_IsoInfoService.DeleteIsoInfo(rowID);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除管线信息");
                            Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                        }

                    }
                    // The grid is rebound once, after the loop, so it reflects all deletions
                    // together.
                    this.BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 编辑后重新绑定Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Window1 hosts both add and edit, so rebinding when it closes lists new or changed
            // pipelines.
            BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region 删除校验
        /// <summary>
        /// 删除校验
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string returnValue = string.Empty;
            string errInfo = string.Empty;
            // Joints of this pipeline that carry a DReportID are on a daily report, and any one of
            // them blocks the delete.
            var jots = from x in BLL.Funs.DB.HJGL_PW_JointInfo
                       where x.ISO_ID == id && x.DReportID != null
                       select x;
            if (jots.Count() > 0)
            {
                foreach (var item in jots)
                {
                    // Each such joint adds its joint number to the message and, when the report
                    // row is found, its daily report number, e.g. "焊口号：J1；焊接日报号：R1焊口号：J2".
                    errInfo += "焊口号：" + item.JOT_JointNo;
                    var report = BLL.Funs.DB.HJGL_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == item.DReportID);
                    if (report != null)
                    {
                        errInfo += "；焊接日报号：" + report.JOT_DailyReportNo;
                    }

                }
                returnValue = "该管线已焊焊口！" + errInfo;
            }
            // With no blocking joints, returnValue stays empty and the delete is allowed.
            // Otherwise the message is shown only if isShow is set, and false is returned.
            if (string.IsNullOrEmpty(returnValue))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(returnValue, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region 管线导出
        /// <summary>
        /// 管线导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-6UIO-6666-5TGED48F0001", "导出"))
            {
                // "null" means no table was chosen. "1" opens PipelineManageOut.aspx and "2" opens
                // PipelineManageOut2.aspx in Window2; any other value does nothing.
                if (drpOut.SelectedValue != "null")
                {
                    if (drpOut.SelectedValue == "1")
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("PipelineManageOut.aspx", drpOut.SelectedValue, "编辑 - ")));
                    }
                    else if (drpOut.SelectedValue == "2")
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("PipelineManageOut2.aspx", drpOut.SelectedValue, "编辑 - ")));
                    }
                }
                else
                {
                    Alert.ShowInTop("请选择要导出的表", MessageBoxIcon.Information);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
