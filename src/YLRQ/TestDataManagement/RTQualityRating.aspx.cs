/*
 * Lists weld inspection entrust records whose NdtCode contains "RT" so that a quality rating can
 * be entered for them. A project dropdown backed by a filterable grid narrows a project tree, and
 * the selected tree node decides which project's records BindGrid queries. The records grid is
 * read in full by SQL, counted, then paged in memory. Paging, sorting, search, tree clicks,
 * page-size changes and closing the rating window all rebind the grid. Edit and double-click open
 * QualityRating.aspx for the selected row after a selection check and a permission check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using AspNet = System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class RTQualityRating : PageBase
    {
        #region 加载
        /// <summary>
        /// 主加载函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included, so the filter-change postback that
            // rebinds GridProject already has the custom matcher in place.
            this.FilterDataRowItem = FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Syncs the page-size dropdown with the grid's preset size before the first
                // binding.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Order matters: on first load the tree has no selected node, so BindGrid falls
                // back to the cookie or login project.
                this.BridProjectGrid();   // 绑定项目

                this.InitTreeMenu(); // 加载树
                this.BindGrid();   // 绑定表格
            }
        }
        /// <summary>
        /// 项目绑定
        /// </summary>
        public void BridProjectGrid()
        {
            var GetProject = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            DataTable projectList = LINQToDataTable(GetProject);
            // Applies the project grid's current column filters to the freshly loaded table, so
            // every filter change reloads and refilters the full list.
            projectList = this.GetFilteredTable(this.GridProject.FilteredData, projectList);
            this.GridProject.DataSource = projectList;
            this.GridProject.DataBind();
        }
        //过滤
        protected void GridProject_FilterChange(object sender, EventArgs e)
        {
            BridProjectGrid();
        }
        /// <summary>
        /// Only the EquipmentName and ProjectCode columns can match, and any other column or
        /// operator gives false. Both values go through ToString, so neither may be null. "equal"
        /// is an exact compare and "contain" is a case-sensitive substring test: source "PV-2024",
        /// filter "202" matches with "contain" but not with "equal".
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool isMatched = false;
            if (column == "EquipmentName")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == fillted)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    isMatched = true;
                }
            }
            if (column == "ProjectCode")
            {
                string source = sourceObj.ToString();
                string fillted = fillteredObj.ToString();
                if (fillteredOperator == "equal" && source == fillted)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && source.Contains(fillted))
                {
                    isMatched = true;
                }
            }
            return isMatched;
        }
        #endregion

        #region 树
        /// <summary>
        /// 加载左侧项目树数据 
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps repeated calls from the dropdown change from stacking duplicate
            // nodes.
            this.tvControlItem.Nodes.Clear();
            
            // 一级节点
            FineUIPro.TreeNode rootNode = new FineUIPro.TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode); // 添加主节点 

            // The tree is built from GetOnProjectListByUserId, which is a different list from the
            // one the dropdown grid uses.
            var projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // With a project picked, only that project's node is kept; if none matches, the tree
            // shows only the root.
            if (!String.IsNullOrEmpty(this.drpProject.Value))
            {
                projectList = projectList.Where(e => e.ProjectId == this.drpProject.Value).ToList();
            }

            foreach (var itemProject in projectList)
            {
                FineUIPro.TreeNode projectNode = new FineUIPro.TreeNode();
                // Shows code, equipment name and product number joined by commas, while NodeID
                // carries the ProjectId that BindGrid filters on.
                projectNode.Text = itemProject.ProjectCode + "," + itemProject.EquipmentName + "," + itemProject.ProductNum;
                projectNode.NodeID = itemProject.ProjectId;
                // Needed so a click raises tvControlItem_NodeCommand and refreshes the grid.
                projectNode.EnableClickEvent = true;
                
                projectNode.Expanded = true;
                projectNode.ToolTip = "项目名称";
                rootNode.Nodes.Add(projectNode);
            }
        }

        /// <summary>
        /// 点击树节点时刷新表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 表格绑定函数
        /// </summary>
        private void BindGrid()
        {
            string strSql = "";
            // Both queries are the same except that the unchecked one adds v.IsShow=1. IsShow is 0
            // when any PV_BO_QualityRating row has the record's MethodId and 1 otherwise, so
            // unchecked means not yet rated. Records with an empty or null EntrustCode are
            // dropped, GROUP BY collapses duplicate rows produced by the joins, and Number ranks
            // by EntrustCode descending. The trailing "where 1=1" lets every later clause begin
            // with AND.
            if (ckbShowAll.Checked)
            {
                // 显示全部：不区分是否已评定
                strSql = @"SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number FROM(SELECT x.* FROM(select b.WeldingId,b.WeldingCode,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.Ndt_TestStandardCode,a.EntrustId,e.UnitName,(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.MethodId)>0 THEN 0 ELSE 1 END) IsShow from PV_ManagementMethod as a left join PV_WeldInformation as b on a.WeldingId=b.WeldingId left join PV_EntrustRecord as c on c.Id=a.EntrustId left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId left join View_Common_Project_UnitList as e on e.UnitId=b.UnitId and e.ProjectId=b.ProjectId left join HJGL_BS_SlopeType as f on f.JST_ID=b.GrooveType left join PV_TestMethod as g on g.Ndt_TestStandardId=c.TestStandardId and g.Ndt_Id=a.NdtId left join HJGL_BS_WeldMethod as h on h.WME_ID=b.WmeId where ISNULL(a.EntrustCode,'')!='') as x GROUP BY x.WeldingId,x.WeldingCode,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,x.WME_Code,x.JST_Name,x.Ndt_TestStandardCode,x.EntrustId,x.EntrustCode,x.UnitName,x.IsShow) as v where 1=1 and v.NdtCode like '%RT%' ";
            }
            else
            {
                // 未评定的
                strSql = @"SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number FROM(SELECT x.* FROM(select b.WeldingId,b.WeldingCode,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.ndt_TestStandardCode,a.EntrustId,e.UnitName,(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.MethodId)>0 THEN 0 ELSE 1 END) IsShow from PV_ManagementMethod as a left join PV_WeldInformation as b on a.WeldingId=b.WeldingId left join PV_EntrustRecord as c on c.Id=a.EntrustId left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId left join View_Common_Project_UnitList as e on e.UnitId=b.UnitId and e.ProjectId=b.ProjectId left join HJGL_BS_SlopeType as f on f.JST_ID=b.GrooveType left join PV_TestMethod as g on g.ndt_TestStandardId=c.TestStandardId and g.ndt_Id=a.NdtId left join HJGL_BS_WeldMethod as h on h.WME_ID=b.WmeId where ISNULL(a.EntrustCode,'')!='') as x GROUP BY x.WeldingId,x.WeldingCode,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,x.WME_Code,x.JST_Name,x.ndt_TestStandardCode,x.EntrustId,x.EntrustCode,x.UnitName,x.IsShow) as v where 1=1 and v.IsShow=1 and v.NdtCode like '%RT%' ";
            }
            
            // A project filter is always added: the selected tree node first, then the cookie
            // project, then the login project.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!String.IsNullOrEmpty(tvControlItem.SelectedNodeID))
            {
                strSql += " AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
            }
            else
            {
                if (this.GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }
            // Trimmed input is wrapped for a substring LIKE, so "123" becomes "%123%", and it is
            // passed as a parameter instead of being spliced into the SQL.
            if (!string.IsNullOrEmpty(this.txtEntrustCode.Text.Trim()))
            {
                strSql += " AND EntrustCode LIKE @EntrustCode";
                listStr.Add(new SqlParameter("@EntrustCode", "%" + txtEntrustCode.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // Loads every matching row. Paging happens afterwards in memory.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount takes the full row count so the pager knows the total, and
            // GetPagedDataTable then takes only the current page.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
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
            // Each page change reruns the whole query.
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also reruns the whole query.
            this.BindGrid();
        }
        #endregion

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set before rebinding so the slice uses it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        /// <summary>
        /// 下拉列表change事件 绑定树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the chosen project and selects that project's node, so the
            // grid filters by it. An empty dropdown clears the selection and falls back to the
            // cookie or login project.
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            this.BindGrid();

        }
        #region 查询
        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the rating window closes lets saved ratings change IsShow and drop
            // rows from the unrated view.
            this.BindGrid();
        }
        #endregion

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The selection check runs before the permission check, so an empty selection warns
            // without querying permissions.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                ShowNotify("请选择一条信息", MessageBoxIcon.Warning);
                return;
            }
            // Permission is checked for the login project against a fixed menu ID and the button
            // name "编辑登记评定".
            if (!CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "844DFD49-7D7B-4775-97A5-A567621AB973", "编辑登记评定"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // The selected row's first three data keys become EntrustCode, WeldingId and NdtId in
            // the query string, in that order.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRating.aspx?EntrustCode={0}&WeldingId={1}&NdtId={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click reuses the edit handler, so it goes through the same selection and
            // permission checks. The null arguments are not read there.
            btnEdit_Click(null, null);
        }
    }
}
