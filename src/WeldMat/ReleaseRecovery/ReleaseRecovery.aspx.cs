/*
 * Lists rows of the Weld_View_ReleaseRecovery view for one project in a paged grid, with totals of
 * Amount, RecycleAmount and MatTopAmount, beside a tree of projects that have usage records. The
 * unit, team group and date controls filter both the tree (in InitTreeMenu) and the grid (in
 * BindGrid), while the grid's project always comes from tvControlItem.SelectedNodeID. Clicking a
 * tree node reloads the store-keeper list, resets the grid-side filters and binds the grid. Grid
 * paging, sorting, page-size, filter and search events all end in BindGrid, and btnPrint and
 * btnPrint2 read the same selected node and filters to build report URLs.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class ReleaseRecovery : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound only on the first request, so postbacks keep the user's selections
            // and the store-keeper list refilled by later events.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //工程名称
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The same user project list is loaded again in InitTreeMenu, so the dropdown and
                // the tree offer the same projects.
                this.drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                //绑定焊材类型
                this.drpWeldType.DataTextField = "WeldTypeName";
                this.drpWeldType.DataValueField = "WeldTypeId";
                this.drpWeldType.DataSource = WeldTypeService.GetWeldTypeList();
                this.drpWeldType.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldType);
                //绑定单位
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataSource = Base_UnitService.GetAllUnitList();
                this.drpUnit.DataBind();
                Funs.FineUIPleaseSelect(this.drpUnit);
                //绑定库管员
                Funs.FineUIPleaseSelect(this.drpStoreMan);

                // Runs after every dropdown is bound, because InitTreeMenu reads drpProjectId and
                // drpUnit; on first load they hold the placeholder, so the tree starts unfiltered
                // by project and unit.
                InitTreeMenu();
            }
        }

        /// <summary>
        /// 加载树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Clears and rebuilds the tree on every call, so repeated searches do not leave
            // duplicate nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "施工号";
            root.ToolTip = "项目";
            root.NodeID = "0";
            root.Expanded = true;
            this.tvControlItem.Nodes.Add(root);
            var weldUsingMats = Funs.DB.Weld_UsingMat;
            var weldUsingPlans = from x in Funs.DB.Weld_UsingPlan select x;
            // Joins usage records to their plans and team groups so that unit, team group and date
            // can be filtered together; the query is deferred, so every Where added below is part
            // of the one query run by string.Join.
            var queryData =
                from x in weldUsingMats
                join y in weldUsingPlans on x.UsingPlanId equals y.UsingPlanId
                join z in Funs.DB.Base_TeamGroup on y.TeamGroupId equals z.TeamGroupId
                select new { x.ProjectId, x.UsingDate, y.UsingUnit, z.TeamGroupName };
            var projects = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1"); 
            // The string "null" is the placeholder value and means no project filter.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            if (this.drpUnit.SelectedValue != null && this.drpUnit.SelectedValue != "null")
            {
                queryData = queryData.Where(x => x.UsingUnit == this.drpUnit.SelectedValue);
            }
            if (this.txtTeamGroup.Text != "")
            {
                // Team group matching is a substring match on the trimmed text, so "A" keeps
                // groups "A1" and "BA".
                queryData = queryData.Where(x => x.TeamGroupName.Contains(txtTeamGroup.Text.Trim()));
            }
            if (this.txtStarTime.Text != "")
            {
                // Convert.ToDateTime throws on text that isn't a date, so a bad value aborts the
                // rebuild.
                queryData = queryData.Where(x => x.UsingDate >= Convert.ToDateTime(txtStarTime.Text));
            }
            if (this.txtEndTime.Text != "")
            {
                queryData = queryData.Where(x => x.UsingDate <= Convert.ToDateTime(txtEndTime.Text));
            }
            // Runs the query and collects each distinct project id that still has usage rows,
            // joined with commas, for example "P1,P3".
            string projectIds = string.Join(",", queryData.Select(p => p.ProjectId).Distinct());
            foreach (var item in projects)
            {
                // Only projects found in that id string get a node, so with no matching usage the
                // tree shows the root alone.
                if (projectIds.Contains(item.ProjectId))
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = item.ProjectCode;
                    // NodeID holds the project id, which BindGrid, the store-keeper lookup and
                    // both print buttons read back through SelectedNodeID.
                    tn.NodeID = item.ProjectId;
                    tn.Expanded = false;
                    tn.ToolTip = item.ProjectName;
                    tn.CommandName = "施工号";
                    tn.EnableClickEvent = true;
                    root.Nodes.Add(tn);
                }
            }
        }
        #endregion

        #region 树菜单点击事件
        /// <summary>
        /// 树菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            //绑定库管员
            this.drpStoreMan.Items.Clear();
            this.drpStoreMan.DataTextField = "Text";
            this.drpStoreMan.DataValueField = "Value";
            // Store keepers are looked up for the clicked project and the current unit, including
            // when the unit is still the "null" placeholder.
            this.drpStoreMan.DataSource = StoremanInfoService.GetStoremanList(tvControlItem.SelectedNodeID, drpUnit.SelectedValue);
            this.drpStoreMan.DataBind();
            Funs.FineUIPleaseSelect(this.drpStoreMan);
            // Resets the store keeper, weld name and weld type so the new project's grid does not
            // carry filters picked for the previous one.
            drpStoreMan.SelectedValue = "null";
            this.txtWeldName.Text = string.Empty;
            this.drpWeldType.SelectedValue = "null";
            BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Every condition below is added as a parameter and not spliced into the text, so user
            // input only reaches the query through SqlParameter values.
            string strSql = @"SELECT * FROM Weld_View_ReleaseRecovery WHERE ProjectId=@ProjectId ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project comes only from the selected tree node; the project dropdown is not used
            // here.
            listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            if (this.drpUnit.SelectedValue != "null" && this.drpUnit.SelectedValue != null)
            {
                strSql += " AND UsingUnit =@UsingUnit";
                listStr.Add(new SqlParameter("@UsingUnit", this.drpUnit.SelectedValue));
            }
            if (this.txtTeamGroup.Text != "")
            {
                strSql += " AND TeamGroupName LIKE @TeamGroupName";
                // Wraps the trimmed text in % so LIKE matches it anywhere in TeamGroupName.
                listStr.Add(new SqlParameter("@TeamGroupName", "%" + this.txtTeamGroup.Text.Trim() + "%"));
            }
            if (this.drpStoreMan.SelectedValue != "null" && this.drpStoreMan.SelectedValue != null)
            {
                strSql += " AND StoreMan =@StoreMan";
                listStr.Add(new SqlParameter("@StoreMan", this.drpStoreMan.SelectedValue));
            }
            // This check compares only against "null", so the weld type dropdown must always hold
            // an item, at least the placeholder.
            if (this.drpWeldType.SelectedValue != "null")
            {
                strSql += " AND WeldTypeId =@WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(txtWeldName.Text.Trim()))
            {
                strSql += " AND WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtStarTime.Text))
            {
                strSql += " AND UsingDate >=@StarTime";
                // Both date bounds are inclusive; the same text parsed in InitTreeMenu is parsed
                // again here.
                listStr.Add(new SqlParameter("@StarTime", Convert.ToDateTime(this.txtStarTime.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND UsingDate <=@EndTime";
                listStr.Add(new SqlParameter("@EndTime",  Convert.ToDateTime(this.txtEndTime.Text.Trim())));
            }
            // Newest rows come first by year, month and day, and within a day rows are ordered by
            // UsePosition.
            strSql += " ORDER BY Years DESC,Months DESC,Dayt DESC ,UsePosition";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from every matching row before paging, so the pager knows how
            // many pages exist.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetPagedDataTable(Grid1, tb);
            // Totals are computed from the full result tb, not from the current page, so the
            // summary stays the same on every page.
            OutputSummaryData(tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 生成行合计统计
        /// </summary>
        /// <param name="tb"></param>
        private void OutputSummaryData(DataTable tb)
        {
            decimal totalCost = 0;
            decimal total = 0;
            int TopAmount = 0;
            // Adds every row's Amount, RecycleAmount and MatTopAmount; for example rows with
            // Amount 1.5 and 2.25 give a total of 3.75.
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                totalCost += Funs.GetNewDecimalOrZero(tb.Rows[i]["Amount"].ToString());
                total += Funs.GetNewDecimalOrZero(tb.Rows[i]["RecycleAmount"].ToString());
                TopAmount += Funs.GetNewIntOrZero(tb.Rows[i]["MatTopAmount"].ToString());
            }
            // Each key names a grid column whose summary cell gets the value, and "合计：" puts the
            // label in the UsePosition column.
            JObject summary = new JObject();
            summary.Add("UsePosition", "合计：");
            summary.Add("Amount", totalCost);
            summary.Add("RecycleAmount", total);
            summary.Add("MatTopAmount", TopAmount);
            Grid1.SummaryData = summary;                            
        }

        #endregion

        #region 排序、分页
        #region 筛选
        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index must be stored before BindGrid, which pages the table by Grid1's
            // current settings.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid before rebinding; the SQL itself always uses
            // the fixed ORDER BY in BindGrid.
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
            // The dropdown values must be whole numbers, since Convert.ToInt32 throws on any other
            // text.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion
        #endregion

        #region 施工号检索
        /// <summary>
        /// 施工号检索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnTreeSearch_Click(object sender, EventArgs e)
        {
            // Rebuilds only the tree from the left-side filters; the grid keeps showing its last
            // result until a node is clicked.
            this.InitTreeMenu();
        }
        #endregion

        #region 查询检索
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with the current node and every filter, so a new store keeper, weld type or
            // name takes effect here.
            BindGrid();
        }
        #endregion

        #region 变更工程名称
        /// <summary>
        /// 变更工程名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender,EventArgs e)
        {
            // Choosing the placeholder project leaves the unit list unchanged.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                //绑定单位
                this.drpUnit.Items.Clear();
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                // Limits the unit list to units of the chosen project and resets it to the
                // placeholder, so the tree and grid are no longer filtered by a unit from another
                // project.
                this.drpUnit.DataSource = Base_UnitService.GetUnitCodeByProjectIdList(drpProjectId.SelectedValue);
                this.drpUnit.DataBind();
                Funs.FineUIPleaseSelect(this.drpUnit);
                drpUnit.SelectedValue = "null";
            }
        }
        #endregion

        #region 单位下拉框变化事件
        /// <summary>
        /// 单位下拉框变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUnit_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Store keepers depend on both the selected tree node and the unit, so the list is
            // refilled only when a real unit is chosen.
            if (this.drpUnit.SelectedValue != "null" && this.drpUnit.SelectedValue != null)
            {
                //绑定库管员
                this.drpStoreMan.Items.Clear();
                this.drpStoreMan.DataTextField = "Text";
                this.drpStoreMan.DataValueField = "Value";
                this.drpStoreMan.DataSource = StoremanInfoService.GetStoremanList(tvControlItem.SelectedNodeID, drpUnit.SelectedValue);
                this.drpStoreMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpStoreMan);
                drpStoreMan.SelectedValue = "null";
            }
        }
        #endregion

        #region 打印快报
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Opens the print page for report "900" with empty replace and variable values, so it
            // does not depend on any filter or on the selected node.
            string reportId = "900";
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
            reportId, string.Empty, string.Empty, "打印 - ")));
        }
        #endregion

        #region 从GRID获取HTML
        /// <summary>
        /// 从GRID获取HTML
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The meta tag marks the HTML for opening as an Excel document in UTF-8.
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            //表格标题
            sb.Append("<tr>");            
            // Rebinds Grid1 on one page of up to 10000 rows so the loop below can reach them all;
            // the grid keeps that page size afterwards.
            Grid1.PageSize = 10000;
            Grid1.PageIndex = 0;
            BindGrid();
            foreach (GridColumn column in grid.Columns)
            {
                //表头
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            //表格正文
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // Each cell is the raw value at the column's index, written as text inside the
                    // td.
                    string html = row.Values[column.ColumnIndex].ToString();

                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // The tree node id doubles as the project id for the report.
            string projectId = this.tvControlItem.SelectedNodeID;
            if (!string.IsNullOrEmpty(projectId))
            {
                Model.Base_Project project=BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                // A node id with no matching project, such as the root "0", gets the same warning
                // as having no node.
                if (project == null)
                {
                    //弹出提示浏览器窗口
                    ShowNotify("请选择施工号！", MessageBoxIcon.Warning);
                    return;
                }
                string proName = "工程名称：" + project.ProjectName;
                // The project name caption is URL-encoded because it travels in the query string
                // as varValue.
                proName = System.Web.HttpUtility.UrlEncodeUnicode(proName);

                // Builds five pipe-separated values in a fixed order (project, weld type, store
                // keeper, start date, end date), with "NULL" for an empty one; for example
                // "P1|T2|NULL|NULL|NULL".
                string replaceParameter = projectId;
                if (this.drpWeldType.SelectedValue != "null")
                {
                    replaceParameter = replaceParameter + "|" + this.drpWeldType.SelectedValue;
                }
                else
                {
                    replaceParameter = replaceParameter + "|NULL";
                }
                if (this.drpStoreMan.SelectedValue != "null")
                {
                    replaceParameter = replaceParameter + "|" + this.drpStoreMan.SelectedValue;
                }
                else
                {
                    replaceParameter = replaceParameter + "|NULL";
                }
                if (this.txtStarTime.Text != string.Empty)
                {
                    replaceParameter = replaceParameter + "|" + this.txtStarTime.Text.Trim();
                }
                else
                {
                    replaceParameter = replaceParameter + "|NULL";
                }
                if (this.txtEndTime.Text != string.Empty)
                {
                    replaceParameter = replaceParameter + "|" + this.txtEndTime.Text.Trim();
                }
                else
                {
                    replaceParameter = replaceParameter + "|NULL";
                }
                string reportId = string.Empty;
                if (this.drpWeldType.SelectedValue != "null")
                {
                    
                    // The report is chosen by the weld type's display text: "焊条" uses report "301"
                    // and any other type uses "13".
                    if (this.drpWeldType.SelectedText == "焊条")
                    {
                        reportId = "301";
                    }
                    else
                    {
                        reportId = "13";
                    }
                   
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
                        reportId,replaceParameter,proName, "打印 - ")));
                    
                }
                else
                {
                    //弹出提示浏览器窗口
                    ShowNotify("请选择焊材类型！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                //弹出提示浏览器窗口
                ShowNotify("请选择施工号！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint2_Click(object sender, EventArgs e)
        {
            string projectId = this.tvControlItem.SelectedNodeID;
            if (!string.IsNullOrEmpty(projectId))
            {
                // Passes the project and the raw date text to ReleaseRecoveryPrint.aspx; empty
                // dates go through as empty values.
                string url = string.Format("ReleaseRecoveryPrint.aspx?projectId={0}&&startDate={1}&&endDate={2}", projectId,this.txtStarTime.Text.Trim(),this.txtEndTime.Text.Trim(), "编辑 - ");
                PageContext.RegisterStartupScript(Window1.GetShowReference(url));
            }
            else
            {
                //弹出提示浏览器窗口
                ShowNotify("请选择施工号！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
