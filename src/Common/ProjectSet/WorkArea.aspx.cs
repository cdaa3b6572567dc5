/*
 * Lets a user pick a project from a tree and maintain that project's construction work areas in a
 * paged grid. Every project is a clickable child of a single root node with ID "0". The selected
 * node ID is passed as @ProjectId each time BindGrid runs, so the grid follows the tree selection.
 * Adding and editing open WorkAreaEdit in Window1, and closing that window rebinds the grid.
 * Deleting first checks that no pipeline or team group uses the area, and each action checks the
 * user's button permission before doing anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class WorkArea : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {          
            if (!IsPostBack)
            {
                // The page-size dropdown is set to the grid's configured size so the two agree
                // before any paging happens.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                InitTreeMenu();//加载树               
            }
        }
        #endregion


        #region 绑定GridView
        /// <summary>
        /// 绑定GridView
        /// </summary>
        private void BindGrid()
        {
            // The three LEFT JOINs add the installation, unit and supervisor unit names without
            // dropping areas whose references are empty or unmatched. The supervisor unit is a
            // second alias over Base_Unit.
            string strSql = @"SELECT WorkArea.ProjectId, WorkArea.WorkAreaId,WorkArea.WorkAreaCode,WorkArea.WorkAreaName,WorkArea.UnitId,Unit.UnitName,WorkArea.SupervisorUnitId,SupervisorUnit.UnitName AS SupervisorUnitName,WorkArea.InstallationId,Installation.InstallationName,WorkArea.Def FROM Project_WorkArea AS WorkArea "
                          + " LEFT JOIN Project_Installation AS Installation ON WorkArea.InstallationId=Installation.InstallationId "
                          + " LEFT JOIN Base_Unit AS Unit ON WorkArea.UnitId=Unit.UnitId"
                          + " LEFT JOIN Base_Unit AS SupervisorUnit ON WorkArea.SupervisorUnitId=SupervisorUnit.UnitId"
                          + " WHERE WorkArea.ProjectId= @ProjectId"; ;
            List<System.Data.SqlClient.SqlParameter> listStr = new List<System.Data.SqlClient.SqlParameter>();
            // The project comes from the tree's current selection, so with the root node selected
            // the value is "0".
            listStr.Add(new System.Data.SqlClient.SqlParameter("@ProjectId", this.tvProject.SelectedNodeID));
            // The code and name filters are trimmed before the empty test and before being wrapped
            // in %, so blank or space-only boxes add no clause.
            if (!string.IsNullOrEmpty(this.txtWorkAreaCode.Text.Trim()))
            {
                strSql += " AND WorkArea.WorkAreaCode LIKE @WorkAreaCode";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@WorkAreaCode", "%" + this.txtWorkAreaCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWorkAreaName.Text.Trim()))
            {
                strSql += " AND WorkArea.WorkAreaName LIKE @WorkAreaName";
                listStr.Add(new System.Data.SqlClient.SqlParameter("@WorkAreaName", "%" + this.txtWorkAreaName.Text.Trim() + "%"));
            }
           
            System.Data.SqlClient.SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result before the in-memory filtering and
            // paging below, so the pager counts every row the SQL returned.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // GetPagedDataTable receives the grid itself. The paging and page-size handlers below
            // set its PageIndex and PageSize before each rebind.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 加载树
        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps repeated calls from stacking duplicate roots. The root is
            // expanded so the projects show at once.
            this.tvProject.Nodes.Clear();
            FineUIPro.TreeNode rootNode = new FineUIPro.TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvProject.Nodes.Add(rootNode);
            BoundTree(rootNode.Nodes);
        }
        #endregion

        #region 绑定树
        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="nodes"></param>
        private void BoundTree(FineUIPro.TreeNodeCollection nodes)
        {
            // Projects are listed by ProjectCode, and each node is labelled "[code]name". For
            // example, code P01 and name Plant gives "[P01]Plant". EnableClickEvent makes a click
            // post back to tvProject_NodeCommand.
            List<Model.Base_Project> list = BLL.Funs.DB.Base_Project.OrderBy(x => x.ProjectCode).ToList();
            if (list.Count() > 0)
            {
                FineUIPro.TreeNode newNode = null;
                foreach (var item in list)
                {
                    newNode = new FineUIPro.TreeNode();
                    newNode.Text = "[" + item.ProjectCode + "]" + item.ProjectName;
                    newNode.NodeID = item.ProjectId;
                    newNode.ToolTip = "[" + item.ProjectCode + "]" + item.ProjectName;
                    newNode.EnableClickEvent = true;
                    nodes.Add(newNode);
                }
            }
        }
        #endregion

        #region 树节点命令
        /// <summary>
        /// 树节点单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvProject_NodeCommand(object sender, FineUIPro.TreeCommandEventArgs e)
        {
            // A node click only rebinds, because BindGrid reads the newly selected node ID itself.
            BindGrid();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding so the paging step uses
            // it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The chosen sort field and direction are stored on the grid before the rebind.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is parsed as an integer, so each option value must be numeric.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region Grid行双击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            // Editing passes both the tree's project and the selected row's work area ID to
            // WorkAreaEdit.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8BB978BC-8461-4820-A0B0-E6C59A1CC855", "修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaEdit.aspx?projectId={0}&workAreaId={1}", tvProject.SelectedNodeID, Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region 增加按钮点击事件
        /// <summary>
        /// 增加按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8BB978BC-8461-4820-A0B0-E6C59A1CC855", "增加"))
            {
                // Adding needs a real project. If no Base_Project matches the selected node ID,
                // the user is asked to pick a project and no window opens.
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(tvProject.SelectedNodeID);
                if (project != null)
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaEdit.aspx?projectId={0}", tvProject.SelectedNodeID, "新增 - ")));
                }
                else
                {
                    ShowNotify("请先选择项目！", MessageBoxIcon.Warning);
                    return;
                }

            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 菜单处理
        #region 事件
        /// <summary>
        /// 右键菜单编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8BB978BC-8461-4820-A0B0-E6C59A1CC855", "修改"))
            {
                // The menu edit passes only workAreaId, and WorkAreaEdit recovers the project from
                // the stored work area.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WorkAreaEdit.aspx?workAreaId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 右键菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8BB978BC-8461-4820-A0B0-E6C59A1CC855", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // With several rows selected, isShow is false. judgementDelete then stays silent
                // about rows it refuses, and only the final success alert appears.
                bool isShow = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {

                    // Each selected index is mapped back to the row's first data key, the work
                    // area ID. The row is deleted and logged only if judgementDelete allows it.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(id, isShow))
                    {
                        BLL.Project_WorkAreaService.DeleteWorkArea(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除施工区域信息");
                    }
                }
                Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 弹出窗口关闭事件
        /// <summary>
        /// 弹出窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding here refreshes the grid after WorkAreaEdit saves and hides itself.
            this.BindGrid();
        }
        #endregion
        #endregion

        #region 加载下级数据
        /// <summary>
        /// 加载下级數據
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region private method

        #region judgement delete button is used
        /// <summary>
        /// judgement delete button is used
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Both usage counts are checked, and the later message overwrites the earlier one. An
            // area used by both pipelines and team groups therefore reports the team-group
            // message. The result is true only when neither count is above zero, and the error
            // alert is shown only when isShow is true.
            string errorInfos = string.Empty;
            if (BLL.HJGL_PW_IsoInfoService.GetIsoInfoByBawId(id) > 0)
            {
                errorInfos = "管线中已经使用了该区域，不能删除!";
            }
            if (BLL.Base_TeamGroupService.GetTeamGroupCountByworkAreaId(id) > 0)
            {
                errorInfos = "班组中已经使用了该区域，不能删除!";
            }
            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
            }
            return false;
        }
        #endregion

        #endregion
    }
}
