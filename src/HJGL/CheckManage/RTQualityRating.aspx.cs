/*
 * Lists quality-rating rows for one project from HJGL_View_RTQualityRating and opens an editor for
 * the selected row. On first load the project drop-down and a one-level project tree are filled
 * from the projects returned for the current user, and BindGrid runs. Tree clicks, search, paging,
 * page-size changes, sorting and closing the popup all call BindGrid again. BindGrid builds its
 * SQL from the ShowAll box, the project, the batch code and the ISO number. Editing checks a
 * button permission, then passes the row's first three data keys to QualityRating.aspx in Window1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RTQualityRating : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup runs only on the first request; postbacks keep control state and rebind
            // through the event handlers.
            if (!IsPostBack)
            {
                // Syncs the page-size picker with the grid's configured size, so the first
                // ddlPageSize change starts from the real value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1"); ;
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);

                this.InitTreeMenu();//加载树
                // No tree node is selected yet, so this first bind takes the project from the
                // cookie or the login project inside BindGrid.
                this.BindGrid();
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
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The string "null" counts as no selection; in that case every project of the user
            // gets a node, otherwise only the chosen one.
            if (this.drpProjectId.SelectedValue != "null")
            {
                projects = projects.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (Model.Base_Project pro in projects)
            {
                TreeNode tn = new TreeNode();
                tn.Text = pro.ProjectCode;
                tn.NodeID = pro.ProjectId;
                // Project nodes raise NodeCommand, whose handler rebinds the grid with this node's
                // ProjectId as SelectedNodeID.
                tn.EnableClickEvent = true;
                tn.Expanded = true;
                tn.ToolTip = "项目名称";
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
            // Clearing the text filters makes a tree click show the whole chosen project instead
            // of keeping an earlier batch or ISO search.
            this.txtBatchCode.Text = string.Empty;
            this.txtIsoNo.Text = string.Empty;
            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strSql = "";
            // With ShowAll checked the IsShow=1 condition is dropped and rows are reduced to
            // distinct batch, ISO and project combinations, so rows that differ only in other view
            // columns collapse into one; Number counts rows by batch code descending, then ISO
            // number.
            if (ckbShowAll.Checked)
            {
                strSql = @"SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.BatchCode DESC, v.ISO_IsoNo) AS Number
                             FROM
                                (SELECT DISTINCT BatchId,ISO_ID,BatchCode,CH_NDTMethod,ISO_IsoNo,ProjectCode,UnitName,ProjectId 
                                 FROM HJGL_View_RTQualityRating)v
                             WHERE v.CH_NDTMethod='20d2cbca-8b3d-434b-b1c1-181796986fa5'";
            }
            else
            {
                strSql = @"SELECT *,ROW_NUMBER() OVER(ORDER BY BatchCode DESC, ISO_IsoNo) AS Number
                              FROM dbo.HJGL_View_RTQualityRating 
                              WHERE CH_NDTMethod='20d2cbca-8b3d-434b-b1c1-181796986fa5' AND IsShow=1";
            }
            // Every user-supplied value goes in as a SqlParameter; only fixed SQL fragments are
            // appended to the string.
            List<SqlParameter> listStr = new List<SqlParameter>();

            // A project filter is added in every case, taken in this order: the selected tree
            // node, then the project id from the cookie, then the user's login project.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += @" AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (this.GetCookiesProjectId != string.Empty)
                {
                    strSql += @" AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.GetCookiesProjectId));
                }
                else
                {
                    strSql += @" AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }
            if (!string.IsNullOrEmpty(this.txtBatchCode.Text.Trim()))
            {
                strSql += " AND BatchCode LIKE @BatchCode";
                // Input is trimmed and wrapped for a contains match, e.g. " B01 " becomes "%B01%";
                // an empty or blank box adds no condition.
                listStr.Add(new SqlParameter("@BatchCode", "%" + this.txtBatchCode.Text.Trim() + "%"));
            }
           
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " AND ISO_IsoNo LIKE @IsoNo";
                listStr.Add(new SqlParameter("@IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result so the pager knows the total;
            // GetPagedDataTable then gets the whole table together with the grid to produce the
            // rows for the current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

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
            this.BindGrid();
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
            // Only reruns BindGrid; the sort field and direction carried in e are not read here.
            this.BindGrid();
        }
        #endregion

        #region 改变每页显示数
        /// <summary>
        /// 改变每页显示数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is stored on the grid before rebinding, so the next bind pages with it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 区域下拉
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its rows until a node is clicked or a
            // search runs.
            this.InitTreeMenu();
        }
        #endregion

        #region 查询
        protected void btnSearch_Click(object sender, EventArgs e)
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
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding when the popup closes shows changes made in QualityRating.aspx.
            this.BindGrid();
        }
        #endregion

        #region 操作按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Stops when nothing is selected, since SelectedRow and its DataKeys are read below.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }
            // Permission is checked against the login project, the user, a fixed menu id and the
            // "提交" button.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                // The selected row's first three data keys become BatchId, ISO_ID and NDT in the
                // QualityRating.aspx query string.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRating.aspx?BatchId={0}&ISO_ID={1}&NDT={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit path; btnEdit_Click reads neither sender nor e, so passing null is
            // harmless.
            btnEdit_Click(null, null);
        }
        #endregion
    }
}
