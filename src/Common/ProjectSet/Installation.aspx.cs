/*
 * Lists the installations of one project and opens InstallationSave.aspx in Window3 to add or edit
 * them. Page_Load fills a project drop-down and a project tree from the projects
 * GetOnProjectListByUserId returns for the current user. Choosing a drop-down entry rebuilds the
 * tree filtered to that project, and clicking a project node binds the grid from
 * Project_Installation by the selected node id. Add, edit and delete each check a button
 * permission, and delete also refuses while weld daily reports still point at the installation.
 * The three window close handlers rebind the grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class Installation : PageBase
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
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // InitTreeMenu applies no filter when the selected value is null or the string
                // "null".
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                this.InitTreeMenu();
            }
        }
        #endregion

        #region 加载项目树
        /// <summary>
        /// 加载项目树
        /// </summary>
        private void InitTreeMenu()
        {
            this.trProjects.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            // NodeID "0" marks the root. The click and add handlers test for it so that no
            // project-less query or add is made.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.trProjects.Nodes.Add(rootNode);
            var projectList = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                // With a project chosen, the tree keeps only that project's node.
                projectList = projectList.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList(); 
            }
            foreach (Model.Base_Project project in projectList)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = project.ProjectCode;
                newNode.NodeID = project.ProjectId;
                // Only project nodes raise the click event, which trWBS_NodeCommand handles.
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = project.ProjectName;
                rootNode.Nodes.Add(newNode);
            }
        }
        #endregion

        #region 节点点击事件
        protected void trWBS_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // A click on the root leaves the grid unchanged.
            if (this.trProjects.SelectedNodeID != "0")
            {
                BindGrid();
            }
        }
        #endregion

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
        }


        #region 修改
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "修改"))
            {
                // With no selected row the edit stops here. Otherwise the selected row id goes to
                // the form as installationId and the selected tree node as projectId.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                    return;
                }
                else
                {
                    string installationId = Grid1.SelectedRowID;
                    PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("InstallationSave.aspx?installationId={0}&projectId={1}", installationId, this.trProjects.SelectedNodeID, "编辑 - ")));

                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region RowDoubleClick 双击事件
        /// <summary>
        /// RowDoubleClick 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double-click reuses the edit path, including its permission and selection checks;
            // the null arguments are never read.
            btnEdit_Click(null, null);
        }
        #endregion


        #region 关闭弹出窗口
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();
        }

        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            // Shows a deletion message before reloading the grid.
            Alert.ShowInParent("删除成功！");
            BindGrid();
        }

        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The grid shows every installation whose ProjectId equals the selected tree node id.
            string strSql = @"select * from Project_Installation where ProjectId=@ProjectId";
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter("@ProjectId", this.trProjects.SelectedNodeID)};

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid1.DataSource = tb;
            Grid1.DataBind();

        }
        #endregion


        #region 增加
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "增加"))
            {
                // Adding needs a project node, not the root and not an empty selection.
                if (this.trProjects.SelectedNode != null && this.trProjects.SelectedNodeID != "0")
                {
                    PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("InstallationSave.aspx?projectId={0}", this.trProjects.SelectedNodeID)));
                }
                else
                {
                    ShowNotify("请先选择项目！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Here the selection is checked before the permission, so a missing selection is
            // reported first.
            if (Grid1.SelectedRowIDArray.Count() > 0)
            {
                if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A4308F9A-0280-49C5-BEE4-FA858FE1CE24", "删除"))
                {

                    int rowIndex = Grid1.SelectedRowIndex;
                    Model.Project_Installation  installation = BLL.Project_InstallationService.GetInstallationByInstallationId(Grid1.SelectedRowID);
                    if (installation != null)
                    {
                        // The grid row is removed and the record deleted only if judgementDelete
                        // finds no weld reports. The log entry is written under the selected tree
                        // node's project.
                        if (judgementDelete(Grid1.SelectedRowID))
                        {
                            Grid1.Rows.RemoveAt(rowIndex);
                            BLL.Project_InstallationService.DeleteInstallation(Grid1.SelectedRowID);
                            BLL.Sys_LogService.AddLog(Const.System_1, this.trProjects.SelectedNodeID, this.CurrUser.UserId, "删除装置");
                        }
                    }
                    else
                    {
                        Alert.ShowInParent("此装置数据已删除！");
                    }
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }

            }
            else
            {
                Alert.ShowInParent("请至少选择一条记录！");
            }
        }

        /// <summary>
        /// 判断装置是否能删除
        /// </summary>
        /// <param name="installationId">装置编号</param>
        /// <returns></returns>
        private bool judgementDelete(string installationId)
        {
            string message = "";
            // Collects the distinct year-and-month labels, in the form "Y年M月", of the weld report
            // mains that belong to this installation.
            var bowDayList = (from x in Funs.DB.HJGL_BO_WeldReportMain where x.InstallationId == installationId orderby x.JOT_WeldDate select x.JOT_WeldDate.Year + "年" + x.JOT_WeldDate.Month + "月").Distinct();
            if (bowDayList.Count() > 0)
            {
                // Each month is wrapped in 【】 and appended, so two months give two bracketed
                // labels in one message.
                string str = "该装置下存在月份：";
                foreach (string item in bowDayList)
                {
                    str += "【"+item+"】";
                }
                message += str + "的焊接日报！";
            }
            // An empty message means no reports were found and deletion may go ahead. Otherwise
            // the message is shown at the top level, and false makes the caller skip the delete.
            if (message == "")
            {
                return true;
            }
            else
            {
                Alert.ShowInTop(message, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion
    }
}
