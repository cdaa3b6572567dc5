/*
 * Lists the work areas of one installation in a paged grid, filtered by code, unit and supervisor
 * unit. It opens popups to add, edit or view a record and deletes selected rows. On first load the
 * installation id comes from the query string and its project id is looked up; both are kept in
 * ViewState. Every filter, paging, sort and window-close event rebuilds the data through BindGrid,
 * which builds parameterised SQL from the current control values. Add, edit and delete each check
 * the user's button rights against the same fixed id string before acting.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FineUIPro.Web.Common.ProjectSet;

namespace FineUIPro.Web.Common.ProjectSet
{
    public partial class WorkArea : PageBase
    {
        /// <summary>
        /// Kept in ViewState so the project filter used by BindGrid survives postbacks. It is null
        /// until an installation with a project is found on first load.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        /// <summary>
        /// Set from the query string on first load and reused on every postback to limit the grid
        /// to this installation's work areas and to pass on to the add popup.
        /// </summary>
        public string InstallationId
        {
            get
            {
                return (string)ViewState["InstallationId"];
            }
            set
            {
                ViewState["InstallationId"] = value;
            }
        }

        /// <summary>
        /// 維T
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Matches the page-size dropdown to the grid's initial PageSize so the two agree
                // before the user changes anything.
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                InstallationId = Request.Params["InstallationId"];
                // The project is derived from the installation. If no installation matches,
                // ProjectId stays null, and BindGrid then skips the project filter.
                var ins = BLL.Project_InstallationService.GetProject_InstallationByInstallationId(InstallationId);
                if (ins != null)
                {
                    ProjectId = ins.ProjectId;
                }

                // Fills the two filter dropdowns with the project's units, using different filter
                // arguments, each with a leading prompt item.
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnit, true, this.ProjectId, "5", Resources.Lan.PleaseSelect);
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpSupervisorUnit, true, this.ProjectId, "3", Resources.Lan.PleaseSelect);
                this.BindGrid();
            }
        }

        /// <summary>
        /// 定Y料
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOINs keep work areas whose project, installation or unit rows are missing,
            // leaving those name columns null. "WHERE 1=1" lets each optional filter below be
            // appended as " AND ..." without tracking whether it is the first.
            string strSql = @"SELECT WorkArea.ProjectId,Project.ProjectCode,Project.ProjectName,WorkArea.InstallationId,InstallationCode,InstallationName
                  ,WorkArea.UnitId,Unit.UnitName,WorkArea.SupervisorUnitId,SupervisorUnit.UnitName AS SupervisorUnitName,WorkAreaId,WorkAreaCode,WorkArea.Remark,WorkAreaName FROM Project_WorkArea AS WorkArea
                  LEFT JOIN Base_Project AS Project ON WorkArea.ProjectId=Project.ProjectId
                  LEFT JOIN Project_Installation AS Installation ON Installation.InstallationId=WorkArea.InstallationId
                  LEFT JOIN Base_Unit AS Unit ON Unit.UnitId=WorkArea.UnitId
                  LEFT JOIN Base_Unit AS SupervisorUnit ON SupervisorUnit.UnitId=WorkArea.SupervisorUnitId
                  WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWorkAreaCode.Text.Trim()))
            {
                strSql += " AND WorkAreaCode LIKE @WorkAreaCode";
                // Substring match: typing "A1" binds "%A1%", so codes such as "A10" and "BA1" also
                // match. Values go in as parameters, never spliced into the SQL text.
                listStr.Add(new SqlParameter("@WorkAreaCode", "%" + this.txtWorkAreaCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.ProjectId))
            {
                strSql += " AND WorkArea.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.ProjectId));
            }

            if (!string.IsNullOrEmpty(this.InstallationId))
            {
                strSql += " AND WorkArea.InstallationId = @InstallationId";
                listStr.Add(new SqlParameter("@InstallationId", this.InstallationId));
            }

            // The literal "null" value marks no selection, so the unit filter is only added when a
            // real unit is chosen.
            if (this.drpUnit.SelectedValue != "null")
            {
                strSql += " AND WorkArea.UnitId = @UnitId";
                listStr.Add(new SqlParameter("@UnitId", this.drpUnit.SelectedValue));
            }

            if (this.drpSupervisorUnit.SelectedValue != "null")
            {
                strSql += " AND WorkArea.SupervisorUnitId = @SupervisorUnitId";
                listStr.Add(new SqlParameter("@SupervisorUnitId", this.drpSupervisorUnit.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the full filtered row count, set before paging so the pager can work
            // out the page count. For example, 45 rows at page size 20 gives 3 pages, and
            // GetPagedDataTable then returns only the current page's rows.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 分iQ引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding re-runs the whole query with the current filters.
            this.BindGrid();
        }
        /// <summary>
        /// ㄏ拘擎唉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set before rebinding so the slice taken in BindGrid uses it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 盿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 窗口Pe訓]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the popup closes, so records saved in the edit page appear in the
            // grid.
            this.BindGrid();
        }
        #region 增加
        /// <summary>
        /// 增加按f
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Only users with the add right get the edit popup, opened for the current
            // installation with no work area id.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("WorkAreaEdit.2.aspx?InstallationId={0}", this.InstallationId, "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 雙Chu案件
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        #region edit
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }
        private void EditData()
        {
            // Requires a selection, though the popup only uses the single SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Users with the modify right get the edit page. Users without it are not refused but
            // get the read-only view page for the same record.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaEdit.2.aspx?WorkAreaId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaView.aspx?WorkAreaId={0}", Grid1.SelectedRowID, "查看 - ")));
            }

        }
        #endregion

        #region 刪除按鈕
        /// <summary>
        /// 刪除按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Rights are checked before the selection. With no rows selected and the right
            // granted, nothing happens and no message is shown.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string errInfos = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row is the work area id.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.Project_WorkArea workArea = BLL.Project_WorkAreaService.GetProject_WorkAreaByWorkAreaId(rowID);
                        if (workArea != null)
                        {
                            // Each row is judged on its own, so referenced rows are skipped while
                            // the other selected rows are still deleted and logged.
                            var delResult = judgementDelete(rowID);
                            if (string.IsNullOrEmpty(delResult))
                            {
                                BLL.Project_WorkAreaService.DeleteProject_WorkAreaByWorkAreaId(rowID);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "删除", rowID);
                            }
                            else
                            {
                                // Messages for blocked rows are concatenated without a separator,
                                // one label, code and reason per row.
                                errInfos += Resources.Lan.ConstructionArea+"："+ workArea.WorkAreaCode+ delResult;
                            }
                        }
                    }
                    // Any blocked row produces a warning. The grid is rebound and success is shown
                    // only when every selected row was deleted.
                    if (!string.IsNullOrEmpty(errInfos))
                    {
                        Alert.ShowInTop(errInfos, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        this.BindGrid();
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns an empty string when the work area can be deleted. Otherwise it returns a
        /// reason; currently that is when at least one Pipeline_Pipeline row references this
        /// WorkAreaId.
        /// </summary>
        private string judgementDelete(string id)
        {
            string errInfo = string.Empty;
            //判断是否已被引用使用
            var subProject = Funs.DB.Pipeline_Pipeline.FirstOrDefault(x => x.WorkAreaId == id);
            if (subProject != null)
            {
                errInfo += "已在【管线信息】中使用，不能删除！";
            }
            return errInfo;
        }
        #endregion
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 查看
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the read-only page for the selected row without any rights check.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaView.aspx?WorkAreaId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion
    }


}
