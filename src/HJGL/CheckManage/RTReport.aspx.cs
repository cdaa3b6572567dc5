/*
 * Shows a per-project report grid filled by the stored procedure HJGL_sp_RTColligateReport and
 * offers it for printing. The first load builds only the project drop-down and tree, so the grid
 * stays empty until a project node is clicked. A click first fills the header labels from that
 * project and then binds the grid. Printing passes the selected node id and the label texts to a
 * shared report-print page in Window1.
 */
using System;
using System.Collections.Generic;
using BLL;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RTReport : PageBase
    {
        #region 加载
        /// <summary>
        ///  加载页面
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
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.InitTreeMenu();//加载树             
               
            }
        }
        #endregion

        #region 树初始化
        /// <summary>
        /// 初始化树
        /// </summary> 
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号-批编号";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // A null SelectedValue counts as no selection, just like the string "null", and leaves
            // all of the user's projects in the tree.
            if (drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (Model.Base_Project pro in projects)
            {
                TreeNode tn = new TreeNode();
                tn.Text = pro.ProjectCode;
                tn.NodeID = pro.ProjectId;
                tn.Expanded = true;
                tn.ToolTip = pro.ProjectName;
                tn.CommandName = "施工号";
                tn.EnableClickEvent = true;
                rootNode.Nodes.Add(tn);
            }
        }
        #endregion

        #region 树节点的点击事件
        /// <summary>
        /// 树节点的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Labels are filled before binding, so the header and the grid describe the same
            // project.
            this.PageLoadInfo();
            this.BindGrid();
        }
        #endregion

        #region 页面加载信息
        /// <summary>
        /// 页面加载信息
        /// </summary>
        private void PageLoadInfo()
        {
            string controlItem = this.tvControlItem.SelectedNodeID;
            Model.Base_Project pro = BLL.Base_ProjectService.GetProjectByProjectId(controlItem);
            // When no project is returned for the node id, the labels keep their previous text.
            if (pro != null)
            {
                this.lblProjectCode.Text = pro.ProjectCode;
                this.lblProjectCodes.Text = pro.ProjectCode;
                this.lblProjectName.Text = pro.ProjectName;
            }
        }
        #endregion

        #region 数据绑定
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // With no node selected, the login project becomes the procedure's @ProjectId.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }

            SqlParameter[] parameter = listStr.ToArray();
            System.Data.DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_RTColligateReport", parameter);
            // RecordCount comes from the procedure's full result, taken before GetFilteredTable
            // applies the grid's filter data.
            Grid1.RecordCount = tb.Rows.Count;
            tb = this.GetFilteredTable(Grid1.FilteredData, tb);
            System.Data.DataTable Table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = Table;
            Grid1.DataBind();
        }

        #endregion

        #region 区域下拉
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid first, so the following bind can use
            // them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 报告打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Pipe-joined label texts, e.g. code P01 and name Unit A give "P01|Unit A|P01"; with
            // empty labels the value is "||".
            string varValue = this.lblProjectCode.Text.Trim() + "|" + this.lblProjectName.Text.Trim() + "|" + this.lblProjectCodes.Text.Trim();
            // Report id 32 is fixed; the selected node id goes in replaceParameter, and projectId
            // is passed as 0.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "32", this.tvControlItem.SelectedNodeID, varValue, "打印 - ")));
        }
        #endregion
    }
}
