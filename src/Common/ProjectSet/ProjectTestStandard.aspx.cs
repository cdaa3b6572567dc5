/*
 * Lets a user pick one of their projects in a left-hand tree and manage that project's test
 * standard rows in the grid beside it. The project dropdown filters which projects the tree lists.
 * Clicking a project node binds the grid to Project_TestStandard rows whose ProjectId equals the
 * node id, joined to the detection type code. Add and edit open ProjectTestStandardEdit.aspx with
 * the selected node's id as projectId, and closing that window rebinds. Permission checks go
 * through GetButtonPower with this page's menu id, and delete refuses standards that
 * judgementDelete finds in a Batch_BatchTrust record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;
using System.Linq;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectTestStandard : PageBase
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
                //项目
                this.drpProjectId.DataTextField = "ProjectCode";
                // Each option shows the project code and carries the project id as its value.
                this.drpProjectId.DataValueField = "ProjectId";
                // Projects come from the same user-and-state lookup that InitTreeMenu uses, so the
                // dropdown and the tree offer the same set.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserIdAndState(CurrUser.UserId, "False");
                this.drpProjectId.DataBind();
                // A please-select entry is added after binding; InitTreeMenu treats the value
                // "null" as no filter.
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId,Resources.Lan.PleaseSelect);

                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The grid is not bound here; it stays empty until a project node is clicked.
                this.InitTreeMenu();
            }
        }
        #endregion

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first makes each call rebuild the tree rather than append duplicate nodes.
            this.tvProject.Nodes.Clear();//加载树清空
            //绑定项目数据
            var getProjectList = BLL.Base_ProjectService.GetProjectListByUserIdAndState(CurrUser.UserId, "False");
            // With a project chosen, the list is narrowed to that single project; with "null"
            // every project of the user stays.
            if (this.drpProjectId.SelectedValue != "null")
            {
                getProjectList = getProjectList.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            if (getProjectList.Count() > 0)
            {
                TreeNode newNode = null;
                foreach (var item in getProjectList)
                {
                    newNode = new TreeNode();
                    // Example: code P01 and name Plant give the node text "[P01]Plant"; NodeID
                    // holds the project id that BindGrid later sends as @ProjectId.
                    newNode.Text = "[" + item.ProjectCode + "]" + item.ProjectName;
                    newNode.NodeID = item.ProjectId;
                    newNode.ToolTip = item.ProjectName;
                    // Enabling the click event is what makes tvProject_NodeCommand fire and load
                    // the grid.
                    newNode.EnableClickEvent = true;
                    this.tvProject.Nodes.Add(newNode);
                }
            }
        }

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the project filter rebuilds the tree only; the grid is not rebound here.
            InitTreeMenu();
        }
        #region 树击事件
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvProject_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The grid is bound only when a node is selected and its id is not "0".
            if (tvProject.SelectedNodeID != "0" && tvProject.SelectedNode != null)
            {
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
            // The LEFT JOIN keeps standards whose detection type is missing, with a null type
            // code.
            string strSql = @"SELECT s.ProjectTestStandardId,nde.DetectionTypeCode,s.TestStandardNames 
                                FROM dbo.Project_TestStandard s
                              LEFT JOIN dbo.Base_DetectionType nde ON nde.DetectionTypeId = s.DetectionTypeId
                              WHERE s.ProjectId=@ProjectId ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The selected tree node id is passed as a SQL parameter rather than joined into the
            // query text.
            listStr.Add(new SqlParameter("@ProjectId", tvProject.SelectedNodeID));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager counts all of the project's rows, while only the current page from
            // GetPagedDataTable is bound.
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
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
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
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
            this.BindGrid();
        }
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding is gated by the 保存 right and also needs a selected project, whose id is
            // passed to the edit page as projectId.
            if (GetButtonPower("保存"))
            {
                if (tvProject.SelectedNodeID != "0" && tvProject.SelectedNode != null)
                {
                    PageContext.RegisterStartupScript(
                               Window1.GetShowReference(String.Format("ProjectTestStandardEdit.aspx?projectId={0}", tvProject.SelectedNodeID, "新增 - ")));
                }
                else 
                {
                    // Without a selected project the warning is shown and no window opens.
                    Alert.ShowInParent(Resources.Lan.PleaseSelectProject, MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 编辑下拉按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // 修改 opens the edit page with both the standard id and the project id; failing that,
            // 保存 opens the read-only view; with neither the user is warned.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectTestStandardEdit.aspx?projectTestStandardId={0}&projectId={1}", Grid1.SelectedRowID, tvProject.SelectedNodeID)));
            }
            else if (GetButtonPower("保存"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectTestStandardView.aspx?projectTestStandardId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With the right but no selected rows, nothing happens and no message is shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string roleNames = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is used as the standard id.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        var Project_TestStandard = BLL.Project_TestStandardService.GetProjectTestStandardById(rowID);
                        if (Project_TestStandard != null)
                        {
                            string isOut = judgementDelete(rowID);
                            if (string.IsNullOrEmpty(isOut))
                            {
                                // Unused standards are deleted and logged one by one inside the
                                // loop.
                                BLL.Project_TestStandardService.DeleteProjectTestStandard(rowID);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "2C7D5D5F-477D-46CF-A500-514708AD9F81", "删除", rowID);
                            }
                            else
                            {
                                // Each blocked standard adds its TestStandardNames and the reason
                                // to one combined warning text.
                                roleNames = roleNames + "项目检测标准：" + Project_TestStandard.TestStandardNames + isOut;
                            }
                        }
                    }
                    // If any row was blocked only the warning is shown and the grid is not
                    // rebound; the rebind and success notice happen only when none were blocked.
                    if (!string.IsNullOrEmpty(roleNames))
                    {
                        Alert.ShowInTop(roleNames, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        BindGrid();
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
        /// 判断该项是否使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {

            string strIsOut = string.Empty;
            // This is a substring match on Batch_BatchTrust.TestStandard, so any trust whose
            // TestStandard text contains this id blocks deletion.
            if (BLL.Funs.DB.Batch_BatchTrust.FirstOrDefault(x => x.TestStandard.Contains(id)) != null)
            {
                strIsOut += "已在【无损委托单】中使用，不能删除！";
            }

            return strIsOut;
        }
        #endregion


        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // Rebinds using the tree node that is selected at the moment.
            BindGrid();
        }
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        /// <param name="buttonId"></param>
        /// <returns></returns>
        private bool GetButtonPower(string buttonId)
        {
            // All checks on this page share this menu id; only the button name differs.
            return CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "2C7D5D5F-477D-46CF-A500-514708AD9F81", buttonId);
        }
    }
}
