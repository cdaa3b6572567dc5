/*
 * Lists test entrustments whose method code is not RT for one project and opens a rating window
 * for a chosen row. On first load, Page_Load fills the project grid, the test-method dropdown, the
 * project tree and the main grid, in that order. BindGrid builds one SQL text from the show-all
 * checkbox, the selected tree node and the search fields, then runs it and pages the result in
 * memory. Nearly every event (tree click, paging, search, page size, window close) ends by calling
 * BindGrid again. The edit button and a row double-click check the selection and the user's
 * permission, then open QualityRating.aspx in Window1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class NonRTQualityRating : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before the IsPostBack check, so the custom filter delegate is in place on every
            // request, not only on the first load.
            this.FilterDataRowItem = new FilterDataRowItemDelegate(this.FilterDataRowItemImplement);
            if (!IsPostBack)
            {
                // Makes the page-size dropdown show the grid's configured page size before the
                // first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BridProjectGrid();
                this.drpNdtType.DataTextField = "Ndt_NdtCode";
                this.drpNdtType.DataValueField = "Ndt_Id";
                // Only methods whose code is not exactly "RT" are offered here, while the grid
                // query drops any code that contains RT anywhere.
                List<Model.PV_TestMethod> maList = BLL.Funs.DB.PV_TestMethod.Where(p => p.Ndt_NdtCode != "RT").ToList();
                this.drpNdtType.DataSource = maList;
                this.drpNdtType.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpNdtType);
                // The tree is built before the first BindGrid; no node is selected yet, so that
                // bind takes its project from the cookie or the login project.
                this.InitTreeMenu();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 工程项目绑定数据
        /// </summary>
        public void BridProjectGrid()
        {
            // Gets the user's projects with type argument "2" and turns them into a DataTable so
            // GetFilteredTable can apply the grid's current column filters.
            var getBaseProject = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            System.Data.DataTable tb = this.LINQToDataTable(getBaseProject);
            tb = this.GetFilteredTable(GridProject.FilteredData, tb);
            GridProject.DataSource = tb;
            GridProject.DataBind();
        }

        /// <summary>
        /// 项目数据绑定筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridProject_FilterChange(object sender, EventArgs e)
        {
            // Reloads the project list on each filter change, so the filter always runs against
            // fresh data rather than the previously filtered table.
            this.BridProjectGrid();
        }


        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Only the EquipmentName and ProjectCode columns and the "equal" and "contain"
            // operators can match; anything else returns false. Both use case-sensitive
            // comparison, e.g. source "P-001" with filter "001" matches "contain" but not "equal".
            bool isMatched = false;
            if (column == "EquipmentName")
            {
                var srcObj = sourceObj.ToString();
                var filltObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && srcObj == filltObj)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && srcObj.Contains(filltObj))
                {
                    isMatched = true;
                }
            }

            if (column == "ProjectCode")
            {
                var srcObj = sourceObj.ToString();
                var filltObj = fillteredObj.ToString();
                if (fillteredOperator == "equal" && srcObj == filltObj)
                {
                    isMatched = true;
                }
                else if (fillteredOperator == "contain" && srcObj.Contains(filltObj))
                {
                    isMatched = true;
                }
            }

            return isMatched;
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps a rebuild from drpProject_TextChanged from adding the project
            // nodes a second time.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> getBaseProjects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // Once a project is picked in drpProject, the tree shows only that project.
            if (!string.IsNullOrEmpty(drpProject.Value))
            {
                getBaseProjects = getBaseProjects.Where(e => e.ProjectId == this.drpProject.Value).ToList();
            }
            foreach (var trainType in getBaseProjects)
            {
                TreeNode newNode = new TreeNode();
                // Text joins code, equipment name and product number with commas; NodeID holds the
                // project id that BindGrid reads as SelectedNodeID for its ProjectId filter.
                newNode.Text = trainType.ProjectCode + "," + trainType.EquipmentName + "," + trainType.ProductNum;
                newNode.NodeID = trainType.ProjectId;
                // Lets a click on a project node raise NodeCommand, which rebinds the grid for
                // that project.
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = "项目名称";
                rootNode.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 树选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            string strSql;
            if (this.ckbShowAll.Checked)
            {
                // Takes method rows that have a non-empty EntrustCode, left-joins weld, entrust,
                // project, unit, groove, standard and weld-method data, and groups on every
                // selected column so join duplicates collapse into one row. IsShow is 1 when no
                // PV_BO_QualityRating row shares the row's MethodId, otherwise 0. Rows are
                // numbered by EntrustCode descending, and the trailing WHERE lets later filters be
                // appended with AND.
                strSql = "SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number FROM"
                    + @"(SELECT x.* FROM"
                    + @"(select b.WeldingId,b.WeldingCode,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.ndt_TestStandardCode,a.EntrustId,e.UnitName,"
                    + @"(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.MethodId)>0 THEN 0 ELSE 1 END) IsShow "
                    + @"from PV_ManagementMethod as a "
                    + @"left join PV_WeldInformation as b on a.WeldingId=b.WeldingId "
                    + @"left join PV_EntrustRecord as c on c.Id=a.EntrustId "
                    + @"left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId "
                    + @"left join View_Common_Project_UnitList as e on e.UnitId=b.UnitId and e.ProjectId=b.ProjectId "
                    + @"left join HJGL_BS_SlopeType as f on f.JST_ID=b.GrooveType "
                    + @"left join PV_TestMethod as g on g.ndt_Id=a.NdtId and g.ndt_TestStandardId=c.TestStandardId "
                    + @"left join HJGL_BS_WeldMethod as h on h.WME_ID=b.WmeId "
                    + @"where ISNULL(a.EntrustCode,'')!='') AS x "
                    + @"GROUP BY x.WeldingId,x.WeldingCode,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,"
                    + @"x.WME_Code,x.JST_Name,x.ndt_TestStandardCode,x.EntrustId,x.EntrustCode,x.UnitName,x.IsShow) as v where 1=1 and v.NdtCode not like '%RT%' ";
            }
            else
            {
                // Same query as the show-all branch except for the IsShow=1 filter, so only rows
                // with no matching rating record are listed.
                strSql = "SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number FROM"
                    + @"(SELECT x.* FROM"
                       + @"(select b.WeldingId,b.WeldingCode,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.ndt_TestStandardCode,a.EntrustId,e.UnitName,"
                    + @"(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.MethodId)>0 THEN 0 ELSE 1 END) IsShow "
                       + @"from PV_ManagementMethod as a "
                       + @"left join PV_WeldInformation as b on a.WeldingId=b.WeldingId "
                       + @"left join PV_EntrustRecord as c on c.Id=a.EntrustId "
                       + @"left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId "
                       + @"left join View_Common_Project_UnitList as e on e.UnitId=b.UnitId and e.ProjectId=b.ProjectId "
                       + @"left join HJGL_BS_SlopeType as f on f.JST_ID=b.GrooveType "
                       + @"left join PV_TestMethod as g on g.ndt_TestStandardId=c.TestStandardId and g.ndt_Id=a.NdtId "
                       + @"left join HJGL_BS_WeldMethod as h on h.WME_ID=b.WmeId "
                       + @"where ISNULL(a.EntrustCode,'')!='') AS x "
                       + @"GROUP BY x.WeldingId,x.WeldingCode,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,"
                       + @"x.WME_Code,x.JST_Name,x.ndt_TestStandardCode,x.EntrustId,x.EntrustCode,x.UnitName,x.IsShow) as v where 1=1 and v.IsShow=1  and v.NdtCode not like '%RT%' ";
            }
            // A ProjectId filter is always added, chosen in order: the selected tree node, then
            // the cookie project, then the user's login project. For example, with no node
            // selected and an empty cookie value, the grid shows only LoginProjectId's rows.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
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
            // The trimmed text is wrapped in % and passed as a parameter, so "123" matches any
            // EntrustCode containing 123.
            if (!string.IsNullOrEmpty(this.txtEntrustCode.Text.Trim()))
            {
                strSql += " AND EntrustCode LIKE @EntrustCode";
                listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text.Trim() + "%"));
            }
            // The NdtId filter is skipped when the dropdown value is the string "null".
            if (this.drpNdtType.SelectedValue != "null")
            {
                strSql += " AND NdtId = @NdtType";
                listStr.Add(new SqlParameter("@NdtType", this.drpNdtType.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // RecordCount is set from the full result before GetPagedDataTable cuts out the
            // current page, so the pager counts all matching rows.
            System.Data.DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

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
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size applies to the following BindGrid, which reloads and pages the full
            // result again.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt for the chosen project first, then SelectedNodeID is set so
            // BindGrid filters by that project id.
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            this.BindGrid();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the window closes recomputes IsShow from the database, so the list
            // reflects ratings saved in the window.
            this.BindGrid();
        }

        /// <summary>
        /// 评定操作
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                ShowNotify("请选择一条信息", MessageBoxIcon.Information);
                return;
            }
            // The check uses the login project, the user, a fixed menu id and the button name
            // "编辑登记评定"; a missing right stops before any window opens.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7D3D2282-F4CC-408A-A296-EB9418C3E464", "编辑登记评定"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // The first three DataKeys of the selected row go out as EntrustCode, WeldingId and
            // NdtId, so Grid1's key order must stay in that sequence.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRating.aspx?EntrustCode={0}&WeldingId={1}&NdtId={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Calls the edit handler with null arguments; it never reads them, so the same
            // selection and permission checks apply.
            this.btnEdit_Click(null, null);
        }
    }
}
