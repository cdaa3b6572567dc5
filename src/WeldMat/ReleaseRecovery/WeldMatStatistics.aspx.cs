/*
 * Shows welding-material issue and recovery totals per project, with a team-group breakdown for a
 * chosen material. A project tree on the left, built by InitTreeMenu and narrowed by the
 * drpProjectId drop-down, selects the project. Clicking a node, editing a filter box, paging or
 * sorting calls BindGrid, which runs sp_Weld_ReleaseRecovery with IsTeamGroup "0", sets a totals
 * row and pages the result into Grid1. Selecting a Grid1 row runs the same procedure with
 * IsTeamGroup "1" and that row's name and spec to fill Grid2. Export rebinds Grid1 with a large
 * page size and writes it out as an HTML table.
 */
using AspNet = System.Web.UI.WebControls;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Text;
using BLL;
using FineUIPro;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class WeldMatStatistics : PageBase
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
                // Keeps the page-size drop-down in step with the grid's starting size.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Adds a please-select entry. InitTreeMenu treats the value "null" as all
                // projects.
                Funs.FineUIPleaseSelect(this.drpProjectId);

                // The tree is built only here and when the drop-down changes. Grid1 stays empty
                // until a tree node is clicked or a filter box changes.
                InitTreeMenu();
            }
        }
        #endregion

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets the tree be rebuilt from scratch on each drop-down change
            // without duplicate nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号";
            rootNode.ToolTip = "项目";
            // Root NodeID "0" stands for all projects. BindGrid and Grid1_RowSelect send a null
            // ProjectId when the root is selected or no node is selected.
            rootNode.NodeID = "0";
            rootNode.EnableClickEvent = true;
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            // Uses the same project list as the drop-down, so the tree only holds projects the
            // drop-down offers.
            var projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projects = projects.Where(x => x.ProjectId == drpProjectId.SelectedValue).ToList();
            }
            foreach (var item in projects)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.ProjectCode;
                // The node ID is the ProjectId, which BindGrid reads back from SelectedNodeID as
                // the project filter.
                newNode.NodeID = item.ProjectId;
                newNode.Expanded = false;
                newNode.ToolTip = item.ProjectName;
                newNode.CommandName = "施工号";
                newNode.EnableClickEvent = true;
                rootNode.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// TreeView CommandEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            BindGrid();
            // Grid2 holds a breakdown for a row of the previous Grid1 result, so it is emptied
            // once Grid1 is rebound.
            Grid2.Rows.Clear();
        }

        /// <summary>
        /// Grid1绑定数据
        /// </summary>
        private void BindGrid()
        {
            // All six parameter names are sent on every call, with null for any filter that is not
            // set, so the procedure always gets the same parameter list.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID != "0")
            {
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                listStr.Add(new SqlParameter("@ProjectId", null)); 
            }
           
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim()+ "%"));
            }
            else
            {
                listStr.Add(new SqlParameter("@WeldName", null));
            }

            // WeldSpec is always null here. Only the row breakdown in Grid1_RowSelect passes a
            // spec.
            listStr.Add(new SqlParameter("@WeldSpec", null));
            if (!string.IsNullOrEmpty(this.txtStarTime.Text))
            {
                // Convert.ToDateTime throws a FormatException on text it cannot parse as a date.
                listStr.Add(new SqlParameter("@StartDate", Convert.ToDateTime(this.txtStarTime.Text.Trim())));
            }
            else
            {
                listStr.Add(new SqlParameter("@StartDate", null));
            }

            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                listStr.Add(new SqlParameter("@EndDate", Convert.ToDateTime(this.txtEndTime.Text.Trim())));
            }
            else
            {
                listStr.Add(new SqlParameter("@EndDate", null));
            }           
            // IsTeamGroup "0" is the setting used for Grid1. Grid1_RowSelect sends "1" when
            // filling Grid2.
            listStr.Add(new SqlParameter("@IsTeamGroup", "0"));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_Weld_ReleaseRecovery", parameter);           
            Grid1.RecordCount = tb.Rows.Count;
            // Totals are taken from the whole result before paging, so the summary row covers
            // every page, not just the visible one.
            OutputSummaryData(tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                // e.RowIndex indexes the rows of the current page. The first data key is taken as
                // the material name and the second as its spec.
                string weldName = Grid1.DataKeys[e.RowIndex][0].ToString();
                string weldSpec = Grid1.DataKeys[e.RowIndex][1].ToString();

                List<SqlParameter> listStr = new List<SqlParameter>();
                if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID != "0")
                {
                    listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
                }
                else
                {
                    listStr.Add(new SqlParameter("@ProjectId", null));
                }

                if (!string.IsNullOrEmpty(weldName))
                {
                    // The name from the row is wrapped in % wildcards, the same way as the typed
                    // filter in BindGrid, while the spec goes in unwrapped.
                    listStr.Add(new SqlParameter("@WeldName", "%" + weldName + "%"));
                }
                else
                {
                    listStr.Add(new SqlParameter("@WeldName", null));
                }

                // The project and date filters match BindGrid, so the breakdown stays within the
                // same project and period as Grid1. The text-box filter is replaced by the
                // selected row's name.
                if (!string.IsNullOrEmpty(this.txtStarTime.Text))
                {
                    listStr.Add(new SqlParameter("@StartDate", Convert.ToDateTime(this.txtStarTime.Text.Trim())));
                }
                else
                {
                    listStr.Add(new SqlParameter("@StartDate", null));
                }

                if (!string.IsNullOrEmpty(this.txtEndTime.Text))
                {
                    listStr.Add(new SqlParameter("@EndDate", Convert.ToDateTime(this.txtEndTime.Text.Trim())));
                }
                else
                {
                    listStr.Add(new SqlParameter("@EndDate", null));
                }
                if (!string.IsNullOrEmpty(weldSpec))
                {
                    listStr.Add(new SqlParameter("@WeldSpec", weldSpec));
                }
                else
                {
                    listStr.Add(new SqlParameter("@WeldSpec", null));
                }
                listStr.Add(new SqlParameter("@IsTeamGroup", "1"));

                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunProc("sp_Weld_ReleaseRecovery", parameter);
                // Grid2 is bound without paging or a record count, so all returned rows show at
                // once.
                Grid2.DataSource = tb;
                Grid2.DataBind();              
            }
        }
        #region 输出统计数据
        /// <summary>
        /// 总计
        /// </summary>
        /// <param name="tb"></param>
        private void OutputSummaryData(DataTable tb)
        {
            // Amount and RecycleAmount are summed as decimals and MatTopAmount as an integer. For
            // example, Amount values 2.5 and 3 give 5.5.
            decimal sumAmount = 0;
            decimal sumRecycleAmount = 0;
            int sumMatTopAmount = 0;
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                sumAmount = sumAmount + Funs.GetNewDecimalOrZero(tb.Rows[i]["Amount"].ToString());
                sumRecycleAmount = sumRecycleAmount + Funs.GetNewDecimalOrZero(tb.Rows[i]["RecycleAmount"].ToString());
                sumMatTopAmount = sumMatTopAmount + Funs.GetNewIntOrZero(tb.Rows[i]["MatTopAmount"].ToString());
            }

            JObject summary = new JObject();
            // The summary object's keys name the grid columns the totals appear under, with the
            // label placed in the WeldNameAndSpec column.
            summary.Add("WeldNameAndSpec", "合计：");
            summary.Add("Amount", sumAmount);
            summary.Add("RecycleAmount", sumRecycleAmount);
            summary.Add("MatTopAmount", sumMatTopAmount);
            Grid1.SummaryData = summary;
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// Grid1页索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging, sorting and page-size changes rerun the stored procedure with the current
            // tree node and filters, and recompute the totals.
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
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        #endregion

        #region 查询
        /// <summary>
        /// 文本框动态查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the project drop-down only rebuilds the tree. The grids keep their current
            // data until a node is clicked.
            InitTreeMenu();
        }
        #endregion

        #region 导出按钮
        /// <summary>
        /// 焊接材料发放回收统计导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            this.Response.ClearContent();
            string fileName = Funs.GetNewFileName();
            // The download name is the report title plus Funs.GetNewFileName, URL-encoded as
            // UTF-8. The body is an HTML table sent with a spreadsheet content type.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("焊接材料发放回收统计" + fileName, Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            this.Response.Write(this.GetGridTableHtml(Grid1));
            this.Response.End();
        }

        /// <summary>
        /// 获取表格内容方法
        /// </summary>
        /// <param name="grid">Grid控件</param>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            //导出Excel文件获取全部数据
            this.Grid1.PageSize = 10000;
            // PageSize 10000 and PageIndex 0 bring up to 10000 rows into Grid1.Rows, and larger
            // results are cut at that count. Grid2 is not part of the export.
            this.Grid1.PageIndex = 0;
            this.BindGrid();
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Cells are written in grid column order from each row's values, using
                    // ToString output as is.
                    string html = row.Values[column.ColumnIndex].ToString();
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
