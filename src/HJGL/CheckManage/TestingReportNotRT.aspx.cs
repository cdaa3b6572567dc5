/*
 * Shows a summary of non-RT testing results for one project, chosen from a dropdown-filtered
 * project tree. Clicking a project node fills the header labels through PageLoadInfo and binds
 * Grid1 from the stored procedure HJGL_sp_UnRTColligateReport. Printing reuses those label values
 * and the selected node id to open a report page in Window1.
 */
using AspNet = System.Web.UI.WebControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class TestingReportNotRT : PageBase
    {

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request.
            if (!IsPostBack)
            {
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Here the dropdown and the tree both use GetOnProjectListByUserId, so every
                // dropdown entry matches a tree node.
                this.drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.InitTreeMenu();
            }
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode
            {
                Text = "施工号-批编号",
                ToolTip = "项目",
                NodeID = "0",
                Expanded = true,

            };
            this.tvControlItem.Nodes.Add(rootNode);

            var getProjectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Single selection only: filtering is skipped when the value is null or "null", and
            // otherwise the tree keeps at most the one project with that id.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                getProjectList = getProjectList.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in getProjectList)
            {
                TreeNode projectNode = new TreeNode
                {
                    Text = project.ProjectCode,
                    NodeID = project.ProjectId,
                    Expanded =true,
                    ToolTip = project.ProjectName,
                    CommandName = "施工号",
                    EnableClickEvent = true
                };

                rootNode.Nodes.Add(projectNode);
            }
        }
        #endregion

        #region 节点点击事件
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Labels are filled before binding, because btnPrint_Click builds its parameters from
            // them.
            PageLoadInfo();
            this.BindGrid();
        }

        /// <summary>
        /// 单位工程信息
        /// </summary>
        private void PageLoadInfo()
        {
            string projectId = this.tvControlItem.SelectedNodeID;
            // An empty selection or an unknown project id leaves the labels as they were.
            if (!string.IsNullOrEmpty(projectId))
            {
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);                        if (project != null)
                {
                    this.lblProjectCode.Text = project.ProjectCode;
                    this.lblProjectName.Text = project.ProjectName;
                    // The project code is written to a second label, which printing sends as the
                    // third parameter.
                    this.lblProjectCodes.Text = project.ProjectCode;

                }
            }
        }
        #endregion
        #region 数据绑定
        private void BindGrid()
        {
            List<SqlParameter> parameter = new List<SqlParameter>();
            // With no node selected, for example when sorting before any click, the user's
            // LoginProjectId is used instead.
            if(!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                parameter.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                parameter.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }            
            SqlParameter[] Parameters = parameter.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_UnRTColligateReport", Parameters);


            // RecordCount counts all rows from the procedure, before the grid's column filters are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }    
        #endregion

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion


        #region 打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // The labels are joined with "|" and URL-encoded, so code P01 and name X give
            // "P01|X|P01" before encoding.
            string parms = lblProjectCode.Text.Trim() + "|" + lblProjectName.Text.Trim() + "|" + lblProjectCodes.Text.Trim();
            var varValue = HttpUtility.UrlEncode(parms);

            // Opens report "33" in Window1, passing the selected node id as replaceParameter and
            // always sending projectId=0.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "33", tvControlItem.SelectedNodeID, varValue)));
        }
        #endregion
    }
}
