/*
 * Lists radiographic re-check records grouped per trust, drawing, joint description, steel and
 * weld method, and opens a print report for a chosen row. The left tree lists the user's projects,
 * and the dropdown can narrow it to one. Clicking a tree node rebinds the grid for that project;
 * otherwise the grid uses the user's login project. A row command stamps the trust with the
 * current user and time, then opens report 118 in Window1. Paging, sorting, page size, window
 * closes and text changes all call BindGrid again, so it is the single place the grid is loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using FineUIPro.Web.HJGL.WeldManage;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class ReCheckRecordPrint : PageBase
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
                // The dropdown and the tree are filled from the same call, with the same user and
                // argument, so both offer the same set of projects.
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.InitTreeMenu();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定树形菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared first because the dropdown handler calls this again, and nodes would
            // otherwise pile up.
            tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode
            {
                Text = "施工号",
                ToolTip = "项目",
                NodeID = "0",
                Expanded = true,
                EnableClickEvent = true,
            };
            tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> projectList = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId,"1");
            // "null" is the value this code treats as no selection. Any other value cuts the list
            // to that one project.
            if (drpProjectId.SelectedValue != "null")
            {
                projectList = projectList.Where(e => e.ProjectId == drpProjectId.SelectedValue).ToList();
            }
            // Holds one ProjectId for every view row with no re-check print date, so a project may
            // appear many times. Only membership is tested below.
            var printProjectIds = Funs.DB.HJGL_View_ReCheckRecordPrint.Where(x => x.ReRecord_PrintDate == null).Select(x =>x.ProjectId ).ToList();//未打印项目Id
            foreach (var item in projectList)
            {
                TreeNode tn1 = new TreeNode();
                                
                // Projects whose ID is absent from that list are drawn in red; projects that have
                // at least one row without a print date show as plain text.
                if (!printProjectIds.Contains(item.ProjectId))
                {
                    tn1.Text = "<font color='#FF7575'>" + item.ProjectCode + "</font>";
                }
                else
                {
                    tn1.Text = item.ProjectCode;
                }

                // The node ID is the ProjectId itself, which BindGrid reads back through
                // SelectedNodeID.
                tn1.NodeID = item.ProjectId;
                tn1.Expanded = true;
                tn1.ToolTip = item.ProjectName;
                tn1.CommandName = "施工号";
                tn1.EnableClickEvent = true;
                rootNode.Nodes.Add(tn1);
            }
        }

        /// <summary>
        /// 控制项Tree绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Any node click rebinds the grid. Clicking the root (ID "0") falls back to the login
            // project.
            this.BindGrid();
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // The inner query starts from remake reasons, keeps only trusts whose method code is
            // RT, and groups the rows so each joint-description/steel/weld-method combination
            // appears once per trust and drawing. The steel CASE joins two different codes with a
            // slash. For example, A and B gives "A/B", while A and A gives "A", and a missing
            // first steel gives the second or an empty string. NewIds wraps JOT_JointDesc and
            // STE_ID2 in ISNULL so empty values in those fields do not blank the whole key.
            string strSql = @" SELECT (v.CH_TrustID + ',' + iso.ISO_ID+','+isnull(v.JOT_JointDesc,'')+','+v.STE_Code+','+v.STE_ID+','+isnull(v.STE_ID2,'')+','+v.WME_ID) AS NewIds,v.CH_TrustID,batch.BatchCode,v.JOT_JointDesc,trust.CH_TrustCode,trust.CH_TrustDate,Project.ProjectCode,iso.ISO_ID,
                                      iso.ISO_IsoNo,v.JOT_JointNo,'RT' AS NDT_Code,trust.ReRecord_Printer,trust.ReRecord_PrintDate,v.STE_Code,v.WME_Name
                                      
                               FROM       
                                  (SELECT Trust.CH_TrustID ,QualityRating.ISO_ID,JointInfo.JOT_JointDesc,
                                          (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code, 
                                      JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID,WeldMethod.WME_Name,
								      dbo.HJGL_Fun_GetReTrustRecordJoint(Trust.CH_TrustID,QualityRating.ISO_ID,JointInfo.JOT_JointDesc) AS JOT_JointNo
                                     FROM dbo.HJGL_BO_RemakeReason AS RemakeReason
                                          LEFT JOIN dbo.HJGL_BO_QualityRating AS QualityRating ON QualityRating.QualityRatingId=RemakeReason.QualityRatingId
                                          LEFT JOIN DBO.HJGL_CH_TrustItem AS TrustItem ON TrustItem.CH_TrustItemID =QualityRating.CH_TrustItemID
                                          LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = TrustItem.JOT_ID 
                                          LEFT JOIN DBO.HJGL_CH_Trust AS Trust ON Trust.CH_TrustID = TrustItem.CH_TrustID
                                          LEFT JOIN DBO.HJGL_BS_NDTType AS NDTType ON NDTType.NDT_ID = Trust.CH_NDTMethod
                                          LEFT JOIN HJGL_BS_Steel AS Steel ON Steel.STE_ID=JointInfo.STE_ID
						           		  LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID=JointInfo.STE_ID2
                                          left join HJGL_BS_WeldMethod AS WeldMethod on WeldMethod.WME_ID=JointInfo.WME_ID
                                     WHERE NDTType.NDT_Code='RT' 
                                     GROUP BY Trust.CH_TrustID,QualityRating.ISO_ID,
                                    (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END),WeldMethod.WME_Name,JointInfo.STE_ID,JointInfo.STE_ID2,JointInfo.WME_ID,
                                  JointInfo.JOT_JointDesc) v
                                  LEFT JOIN DBO.HJGL_CH_Trust AS trust ON trust.CH_TrustID = v.CH_TrustID
                                    LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId = trust.BatchId
                                  LEFT JOIN DBO.Base_Project AS Project ON Project.ProjectId = Trust.ProjectId
                                  LEFT JOIN DBO.HJGL_PW_IsoInfo AS iso ON iso.ISO_ID = v.ISO_ID
                               WHERE 1=1";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // Both branches add the same project clause; only the value differs. A real project
            // node supplies its own ID, while no selection or the root uses the user's login
            // project.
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
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // This count covers every matching row, taken before the grid's filters and paging are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);

            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 操作

        #region Grid行点击事件
        /// <summary>
        /// Grid行命令事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The selected row ID is read as seven comma-separated parts, the same shape NewIds is
            // built with: trust, ISO, joint description, combined steel code, first steel ID,
            // second steel ID and weld method ID.
            string trustId = this.Grid1.SelectedRowID.Split(',')[0];
            string isoId = this.Grid1.SelectedRowID.Split(',')[1];
            string jointNo = this.Grid1.SelectedRowID.Split(',')[2].ToString();
            string ste1 = this.Grid1.SelectedRowID.Split(',')[3].ToString();
            string ste2 = this.Grid1.SelectedRowID.Split(',')[4].ToString();
            string weldSeam = this.Grid1.SelectedRowID.Split(',')[5].ToString();
            string weldWay = this.Grid1.SelectedRowID.Split(',')[6].ToString();
 
            var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustId);
            if (trust != null)
            {
                // The trust is stamped with the printer and time before the report opens, so the
                // rebind below shows the new print columns.
                trust.ReRecord_Printer = this.CurrUser.UserName; 
                trust.ReRecord_PrintDate = DateTime.Now; 
                BLL.HJGL_TrustManageEditService.UpdateCH_Trust(trust);
                string reportId = "118";
                // The parts are joined with pipes, with constant 0 and 1 inserted after the ISO
                // and joint fields. For example, "T,I,D,A/B,S1,,W" becomes "T|I|0|D|1|A/B|S1||W"
                // before URL encoding.
                string parameter = System.Web.HttpUtility.UrlEncodeUnicode(trustId + "|" + isoId + "|0|" + jointNo + "|1|" + ste1 + "|" + ste2 + "|" + weldSeam + "|" + weldWay);
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&projectId=0", reportId, parameter)));
            }
            // This rebinds even when no trust was found; in that case no report window opens.
            BindGrid();
        }

        #endregion

        #region 分页，排序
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
        /// 改变每页显示的记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is converted to an integer, so the dropdown's values must be
            // numeric.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid before the rebind, so the paging helper orders
            // by them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 显示探伤计划
        /// <summary>
        /// 关闭窗口刷新Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds when the report window closes.
            this.BindGrid();
        }

        #endregion

        #region 显示探伤统计
        /// <summary>
        /// 关闭窗口刷新Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window2_Close(object sender, EventArgs e)
        {
            // Rebinds when Window2 closes.
            this.BindGrid();
        }
        #endregion

        #endregion


        #region 搜索查询
        /// <summary>
        /// 施工号下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the project only rebuilds the tree; the grid keeps its current rows until a
            // node is clicked.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Reloads the grid with the current tree selection.
            this.BindGrid();
        }
        #endregion
    }
}
