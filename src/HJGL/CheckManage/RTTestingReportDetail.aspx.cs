/*
 * Lists radiographic (NDT code "RT") test report detail rows for one project, with a project tree
 * on the left and a paged grid on the right. Page_Load fills the project dropdown and builds the
 * tree. Clicking a project node runs BindGrid, which queries original and repair film ratings for
 * that project, then column-filters and pages the result into Grid1. Sorting, page-size, paging
 * and filter-text events all re-run BindGrid with the same tree selection. Export rebinds with a
 * very large page size and writes the grid as an HTML table sent as an .xls attachment.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using BLL;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RTTestingReportDetail : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {          
            // Runs only on the first request; on postbacks the dropdown and tree keep the state
            // the client posts back.
            if (!IsPostBack)
            {
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The dropdown is filled from GetProjectListByUserId, while the tree uses
                // GetOnProjectListByUserId. A dropdown choice therefore narrows the tree only to
                // projects that are also in the tree's own list.
                this.drpProjectId.DataSource = Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                // The tree is built after the dropdown is bound so that InitTreeMenu can read the
                // current dropdown selection.
                this.InitTreeMenu(); 
            }
        }

        /// <summary>
        /// Only the tree is rebuilt here; Grid1 keeps its last rows until a node is clicked again.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps repeated rebuilds from stacking duplicate nodes under the tree.
            this.tvControlItem.Nodes.Clear();
            // The root has NodeID "0" and no EnableClickEvent, so clicking it does not post back
            // to tvControlItem_NodeCommand.
            TreeNode rootNode = new TreeNode
            {
                Text = "施工号",
                ToolTip = "项目",
                NodeID = "0",
                Expanded = true,

            };
            this.tvControlItem.Nodes.Add(rootNode);

            var getProjectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // Filters only when several values are selected, or exactly one that is not "null".
            // For example, choosing projects A and B keeps just those two, while an empty
            // selection or the "null" entry leaves every project in place.
            if (drpProjectId.SelectedValueArray.Length > 1 || (drpProjectId.SelectedValueArray.Length == 1 && drpProjectId.SelectedValue != "null"))
            {
                getProjectList = getProjectList.Where(x => drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            foreach (var project in getProjectList)
            {
                // NodeID holds the ProjectId, which BindGrid later reads through SelectedNodeID as
                // @ProjectId. EnableClickEvent makes a click post back to
                // tvControlItem_NodeCommand.
                TreeNode projectNode = new TreeNode
                {
                    Text = project.ProjectCode,
                    NodeID = project.ProjectId,
                    Expanded = false,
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
            // Every clickable node rebinds the same way; CommandName is not checked.
            BindGrid();
        }
        #endregion
        #region 数据绑定
        private void BindGrid()
        {
            // UNION ALL joins two branches, so their column lists must match in count and order.
            // The first branch reads original ratings with an empty RepairMark. The second reads
            // repair ratings, appends the RepairMark to FilmNum and takes the welder from the
            // repair record instead of the joint. PointType becomes 'K' when BatchDetail.PointType
            // is '2'. The WHERE tests on JointInfo and ndtType drop rows whose left joins found no
            // match. Number is assigned by JOT_JointNo then FilmNum, and "where 1=1" lets optional
            // conditions be appended with AND.
            string strSql = @"SELECT v.* FROM
                              (SELECT ROW_NUMBER() OVER(ORDER BY report.JOT_JointNo,report.FilmNum) AS Number,report.* 
                               FROM
                                (SELECT v1.* FROM
                                   (SELECT QualityRating.QualityRatingId,
                                    JointInfo.JOT_JointDesc,JointInfo.JOT_JointNo,'' as RepairMark,case BatchDetail.PointType when '2' then 'K' else '' end as PointType,
                                    QualityRating.FilmNum,Welder.WED_Code,
                                    QualityRating.DefectNature,QualityRating.DefectRation as DefectSize,
                                    QualityRating.DefectResult,QualityRating.Remark,
                                    IsoInfo.ISO_IsoNo,Steel.STE_Code
                                FROM dbo.HJGL_BO_QualityRating AS QualityRating
                                LEFT JOIN DBO.HJGL_CH_TrustItem AS TrustItem ON TrustItem.CH_TrustItemID = QualityRating.CH_TrustItemID
                                LEFT JOIN dbo.HJGL_CH_Trust trust ON trust.CH_TrustID = TrustItem.CH_TrustID
                                LEFT JOIN DBO.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=QualityRating.JOT_ID
                                LEFT JOIN DBO.HJGL_BO_BatchDetail AS BatchDetail ON BatchDetail.JOT_ID=QualityRating.JOT_ID AND BatchDetail.BatchId=trust.BatchId
                                LEFT JOIN DBO.HJGL_BS_Welder AS Welder ON Welder.WED_ID =JointInfo.JOT_CellWelder
                                LEFT JOIN DBO.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = QualityRating.ISO_ID
                                LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID = IsoInfo.STE_ID
                                LEFT JOIN dbo.HJGL_BS_NDTType ndtType ON ndtType.NDT_ID=trust.CH_NDTMethod
                            WHERE JointInfo.ProjectId=@ProjectId AND ndtType.NDT_Code=@NDTCode
                             ) v1
                             UNION all 
                             SELECT v2.* from
                               (SELECT  qualityRatingRepair.QualityRatingRepairId AS QualityRatingId,
                                JointInfo.JOT_JointDesc,JointInfo.JOT_JointNo,record.RepairMark,case BatchDetail.PointType when '2' then 'K' else '' end as PointType,
                                (qualityRatingRepair.FilmNum+record.RepairMark) AS FilmNum,
                                Welder.WED_Code,qualityRatingRepair.DefectNature,
                                qualityRatingRepair.DefectRation as DefectSize,qualityRatingRepair.DefectResult,
                                qualityRatingRepair.Remark,
                                IsoInfo.ISO_IsoNo,Steel.STE_Code
                            FROM dbo.HJGL_BO_QualityRatingRepair AS qualityRatingRepair
                            LEFT JOIN dbo.HJGL_CH_RepairItem AS repairItem ON repairItem.CH_RepairItemId = qualityRatingRepair.CH_RepairItemId
                            LEFT JOIN dbo.HJGL_CH_Repair repair ON repair.CH_RepairID = repairItem.CH_RepairID
                            LEFT JOIN DBO.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=qualityRatingRepair.JOT_ID
                            LEFT JOIN DBO.HJGL_BO_BatchDetail AS BatchDetail ON BatchDetail.JOT_ID=qualityRatingRepair.JOT_ID AND BatchDetail.BatchId=repair.BatchId
                            LEFT JOIN dbo.HJGL_CH_RepairItemRecord record ON record.RepairItemRecordId = repairItem.RepairItemRecordId
                            LEFT JOIN DBO.HJGL_BS_Welder AS Welder ON Welder.WED_ID =record.JOT_CellWelder
                            LEFT JOIN DBO.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = qualityRatingRepair.ISO_ID
                            LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID = IsoInfo.STE_ID
                            LEFT JOIN dbo.HJGL_CH_TrustItem AS TrustItem ON TrustItem.CH_TrustItemID = repair.TrustItemID
                            LEFT JOIN dbo.HJGL_CH_Trust AS Trust ON Trust.CH_TrustID = TrustItem.CH_TrustID                                                        LEFT JOIN dbo.HJGL_BS_NDTType ndtType ON ndtType.NDT_ID=Trust.CH_NDTMethod
                            WHERE JointInfo.ProjectId=@ProjectId AND ndtType.NDT_Code=@NDTCode 
                            ) v2) 
                            report) v where 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // This is the project id of the last clicked project node.
            listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            listStr.Add(new SqlParameter("@NDTCode", "RT"));
            // The ISO filter applies only when the trimmed text is non-empty. Wrapping it in %
            // makes it a substring match, so "12" matches "ISO-0123". It is appended after the
            // outer alias v, where ISO_IsoNo is a column of the union result.
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " AND ISO_IsoNo LIKE @ISO_IsoNo";
                listStr.Add(new SqlParameter("@ISO_IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken before the grid's column filters are applied, so it counts
            // every row returned by the query.
            Grid1.RecordCount = tb.Rows.Count;
            // The grid's column filters are applied first, and only then is the current page cut
            // from the filtered table.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 分页选择下拉改变事件
        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's selected value is parsed as the page size, and the grid is rebound
            // with it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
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
            // Rebinds using the paging state the grid already holds.
            this.BindGrid();
        }
        #endregion

        #region 查询条件
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Re-queries so the current text in txtIsoNo takes effect.
            this.BindGrid();
        }
        #endregion

        #region 导出

        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered output so the response body holds only the exported table.
            Response.ClearContent();
            string filename = BLL.Funs.GetNewFileName();
            // The file name is a Chinese prefix plus a generated name, URL-encoded as UTF-8 and
            // ending in ".xls". The body itself is HTML that spreadsheet programs open.
            Response.AddHeader("content-disposition", "attachment; filename="
            + System.Web.HttpUtility.UrlEncode("射线检测报告明细" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // A page size of 100000 makes the single bound page hold all rows, up to 100000.
            Grid1.PageSize = 100000;
            BindGrid();
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so no page markup follows the table.
            Response.End();
        }

        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            // Declares UTF-8 so the Chinese headers and cell text decode correctly when the file
            // is opened.
            sb.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            sb.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");

            // 输出表头
            sb.Append(@"<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                // Headers skip the column titled "序号", and cells skip ColumnID "tfNumber". Both
                // checks must name the same column, or headers and cells will not line up.
                if (column.HeaderText != "序号")
                {
                    sb.AppendFormat(@"<td>{0}</td>", column.HeaderText);
                }
            }
            sb.Append(@"</tr>");
            // 输出表数据
            foreach (GridRow row in grid.Rows)
            {
                sb.Append(@"<tr>");
                foreach (GridColumn column in grid.Columns)
                {

                    // Row values are indexed by ColumnIndex, so the array's order follows the
                    // grid's column order.
                    string html = ((object[])row.Values)[column.ColumnIndex].ToString();
                    if (column.ColumnID != "tfNumber")
                    {
                        sb.AppendFormat(@"<td>{0}</td>", html);
                    }
                }
                sb.Append(@"</tr>");
            }

            sb.Append(@"</table>");

            return sb.ToString();
        }

        #endregion
    }
}
