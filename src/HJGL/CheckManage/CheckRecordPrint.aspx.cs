/*
 * Lists check-trust records of one NDT method, fixed by ID in the SQL and grouped per trust, ISO,
 * steel pair, weld method, print state and joint description. Rows are filtered by the project
 * chosen in the tree, or the user's login project, and by whether the record has been printed. The
 * tree has a root plus one clickable node per project, with projects whose isExists is 0 shown in
 * red. Every grid event, node click and window close reruns the whole query, and the grid shows
 * the table that GetPagedDataTable returns from the full result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class CheckRecordPrint : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">渲染者</param>
        /// <param name="e">事件对象</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // First load only; later postbacks keep the dropdown and tree state.
            if (!IsPostBack)
            {                

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);

                this.drpIsPrint.DataTextField = "Text";
                this.drpIsPrint.DataValueField = "Value";
                this.drpIsPrint.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                this.drpIsPrint.DataBind();

                // Defaults to unprinted records; BindGrid treats any value other than "True" the
                // same way.
                this.drpIsPrint.SelectedValue = "False";
                // The tree is built before BindGrid, and since no node is selected yet, the first
                // bind uses the user's login project.
                this.InitTreeMenu();
                BindGrid();
            }
        }
        #endregion

        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<BLL.BaseProjectOutput> projects = BLL.Base_ProjectService.GetOnProjectListByRT(this.CurrUser.UserId, "1");
            // The string "null" is treated as no project chosen; any other value narrows the tree
            // to that single project.
            if (this.drpProjectId.SelectedValue !="null")
            {
                projects = projects.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in projects)
            {
                TreeNode node = new TreeNode();
                if (project.isExists == 0)
                {
                    // Projects with isExists equal to 0 are coloured through inline HTML in the
                    // node text.
                    node.Text = "<font color='#FF7575'>" + project.ProjectCode + "</font>";
                }
                else
                {
                    node.Text = project.ProjectCode;
                }
                node.NodeID = project.ProjectId;
                node.Expanded = true;
                node.ToolTip = project.ProjectName;
                node.CommandName = "施工号";
                // Project nodes, like the root, raise NodeCommand, which rebinds the grid for the
                // clicked node's ProjectId.
                node.EnableClickEvent = true;
                rootNode.Nodes.Add(node);
            }
        }
        #endregion

        #region 节点点击事件
        /// <summary>
        /// 节点点击事件
        /// </summary>
        /// <param name="sender">触发节点事件的对象</param>
        /// <param name="e">树节点事件源对象</param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;           
            // STE_Code joins two different steel codes with "/" (for example "20" and "Q235" give
            // "20/Q235"), uses one code when they match or only one exists, and otherwise gives
            // ''. In NewIds, JOT_JointDesc and STE_ID2 are wrapped in isnull, so a missing value
            // leaves an empty comma-separated field instead of making the whole string NULL.
            strSql = @"SELECT v.*,iso.ISO_IsoNo,ndt.NDT_Code,project.ProjectCode,batch.BatchCode,v.STE_Code,v.WME_Name,
                                     v.CH_TrustID+','+isnull(v.JOT_JointDesc,'')+','+v.ISO_ID+','+v.STE_Code+','+v.STE_ID+','+isnull(v.STE_ID2,'')+','+v.WME_Name as NewIds
                               FROM
                               (SELECT Trust.CH_TrustID, Trust.CH_TrustCode,
                                     Trust.BatchId,
                                     JointInfo.ISO_ID,
                                     (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code, 
                                     JointInfo.STE_ID,
                                     JointInfo.STE_ID2,
                                     JointInfo.WME_ID,
                                     WeldMethod.WME_Name,
                                     Trust.CH_NDTMethod,
                                     Trust.CH_TrustDate,
                                     Trust.ProjectId,
                                     TrustItem.Record_Printer,
									 CONVERT(varchar(12) , TrustItem.Record_PrintDate, 111 ) AS Record_PrintDate,
                                     JointInfo.JOT_JointDesc,
                                     dbo.HJGL_Fun_GetTrustRecordJoint(Trust.CH_TrustID,JointInfo.ISO_ID,JointInfo.JOT_JointDesc,JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID) AS JOT_JointNo
                                FROM dbo.HJGL_CH_TrustItem AS TrustItem
                                LEFT JOIN dbo.HJGL_CH_Trust AS Trust ON TrustItem.CH_TrustID=Trust.CH_TrustID
                                LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = TrustItem.JOT_ID 
                                LEFT JOIN HJGL_BS_Steel AS Steel ON Steel.STE_ID=JointInfo.STE_ID
								LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID=JointInfo.STE_ID2
                                left join HJGL_BS_WeldMethod AS WeldMethod on WeldMethod.WME_ID=JointInfo.WME_ID
                             WHERE Trust.CH_NDTMethod='20d2cbca-8b3d-434b-b1c1-181796986fa5'";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // No selection, or the root node "0", falls back to the user's login project, so a
            // ProjectId filter is always applied.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID != "0")
            {
                strSql += " AND Trust.ProjectId=@ProjectId ";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                strSql += " AND Trust.ProjectId=@ProjectId ";
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }
            // A null Record_Printer marks an item as not yet printed.
            if (this.drpIsPrint.SelectedValue == "True")
            {
                strSql += " AND TrustItem.Record_Printer is not null ";
            }
            else
            {
                strSql += " AND TrustItem.Record_Printer is null ";
            }
            // GROUP BY has to follow every WHERE condition, so all filters are appended before
            // this part. It repeats the CASE expression because the inner select's alias cannot be
            // used in GROUP BY.
            strSql += @"GROUP by Trust.CH_TrustID,Trust.CH_TrustCode,Trust.BatchId,JointInfo.ISO_ID,Trust.CH_NDTMethod,
                         (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END),WeldMethod.WME_Name,JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID,
                         TrustItem.Record_Printer, CONVERT(varchar(12) , TrustItem.Record_PrintDate, 111 ),      
                         Trust.CH_TrustDate,Trust.ProjectId, JointInfo.JOT_JointDesc) v
                              LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = v.ISO_ID
                              LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId = v.BatchId
                              LEFT JOIN HJGL_BS_NDTType AS ndt ON ndt.NDT_ID = v.CH_NDTMethod 
                              LEFT JOIN Base_Project AS project ON project.ProjectId = v.ProjectId";


            //将赋值完后的集合转化为数组
            SqlParameter[] parameter = listStr.ToArray();

            //使用公共方法GetDataTableRunText(strSql,parameter,2)查询数据库中否存在符合的值
            DataTable rptPackage = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the full row count before paging, which lets the pager work out the
            // number of pages.
            this.Grid1.RecordCount = rptPackage.Rows.Count;

            #region DataTable加载分页的数据集合
            // The whole result is fetched every time; GetPagedDataTable receives the grid and the
            // full table, and the table it returns is what the grid shows.
            DataTable newtable = GetPagedDataTable(Grid1, rptPackage);
            #endregion

            Grid1.DataSource = newtable;
            Grid1.DataBind();
        }
        #endregion


        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender">渲染者</param>
        /// <param name="e">事件对象</param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // Reruns the full query for the newly requested page.
            BindGrid();
        }

        /// <summary>
        /// 分页下拉框SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender">触发器对象</param>
        /// <param name="e">事件对象</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the dropdown holds a value that is not an integer.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender">渲染者</param>
        /// <param name="e">事件对象</param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Stores the requested sort field and direction on the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 明细关闭方法
        /// <summary>
        /// 明细窗口关闭事件
        /// </summary>
        /// <param name="sender">触发器对象</param>
        /// <param name="e">事件对象</param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds so the grid reflects any change made while the window was open.
            BindGrid();
        }

        /// <summary>
        /// 明细窗口关闭事件
        /// </summary>
        /// <param name="sender">触发器对象</param>
        /// <param name="e">事件对象</param>
        protected void Window2_Close(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        /// <summary>
        /// Rebuilds only the tree; the grid keeps its current rows until a node is clicked.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        /// <summary>
        /// Any text change wired to this handler reruns the query.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
