/*
 * Lists heat-treatment items for the projects the user can see, lets them be edited inline, added,
 * copied down and deleted, and prints pipeline reports from them. BindGrid is the centre: it
 * builds a SQL query from the selected tree node, pipeline drop-down, record-chart search box and
 * printed/unprinted radio list, then pages the result into Grid1 and works out the report number
 * shown in txtHotProessNo. Edits made in the grid reach the database only through SaveData, which
 * reads Grid1.GetMergedData, so the add and copy handlers call it first. All updates go through
 * the shared Funs.DB context and its SubmitChanges. The two print handlers save a report header,
 * stamp PrintDate on the pipeline's items and open report popups.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using BLL;
using System.Collections.Generic;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessManageEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request. The three default texts are set after
            // BindGrid, so they are set after the form reset that BindGrid runs through
            // PageInfoLoad.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpIsoNo.SelectedValue = Const._Null;
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                // This must come before InitTreeMenu, which reads this selection to decide which
                // projects appear in the tree.
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;
                this.InitTreeMenu();
                // Selecting the login project's node makes BindGrid take its single-project
                // branch, because project nodes carry the CommandName "项目名称".
                this.tvControlItem.SelectedNodeID = CurrUser.LoginProjectId;
                this.drpIsoNo.DataTextField = "ISO_IsoNo";
                this.drpIsoNo.DataValueField = "ISO_ID";
                // The pipeline list is loaded for the login project, not for the tree selection.
                // The node click handler reloads it later.
                this.drpIsoNo.DataSource = from x in Funs.DB.HJGL_PW_IsoInfo
                                           where x.ProjectId == this.CurrUser.LoginProjectId
                                           select x;
                this.drpIsoNo.DataBind();
                Funs.FineUIPleaseSelect(this.drpIsoNo);
                BindGrid();
                this.txtUnit.Text = "管道";
                this.txtProessMethod.Text = "电加热";
                this.txtProessEquipment.Text = "智能温控仪";
            }
        }
        #endregion

        #region 加载项目树菜单
        /// <summary>
        /// 加载项目树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is rebuilt from scratch. The root node "0" has no CommandName, so when it
            // is selected BindGrid falls back to all of the user's projects.
            tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The project filter applies only to a real selection: more than one value, or a
            // single value other than the please-select placeholder. Otherwise every project
            // returned for the user is listed.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != Const._Null))
            {
                projects = projects.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }
            foreach (var project in projects)
            {
                TreeNode projectNode = new TreeNode();
                projectNode.Text = project.ProjectCode;
                projectNode.NodeID = project.ProjectId;
                projectNode.Expanded = true;
                projectNode.ToolTip = project.ProjectName;
                // BindGrid checks this CommandName to tell project nodes from the root node.
                projectNode.CommandName = "项目名称";
                projectNode.EnableClickEvent = true;
                rootNode.Nodes.Add(projectNode);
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
            // The selected node id is used as the project id for the pipeline list.
            var projectId = this.tvControlItem.SelectedNodeID;
            this.drpIsoNo.Items.Clear();
            this.drpIsoNo.DataSource = from x in Funs.DB.HJGL_PW_IsoInfo
                                       where x.ProjectId == projectId
                                       select x;
            this.drpIsoNo.DataBind();
            Funs.FineUIPleaseSelect(this.drpIsoNo);
            // The pipeline filter goes back to the placeholder so the grid is not filtered by a
            // pipeline left over from the previous project.
            this.drpIsoNo.SelectedValue = Const._Null;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// A new project filter only rebuilds the tree, which clears the node selection. The grid
        /// is not rebound here.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // PageInfoLoad shows the buttons and resets SimpleForm1. The report number is cleared
            // and is filled again further down only when a pipeline is selected.
            this.PageInfoLoad();
            this.txtHotProessNo.Text = string.Empty;
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // This id string is used only by the multi-project branch, where CHARINDEX tests each
            // joint's project id against it.
            var ProjectId = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "1");
            // The two branches build the same columns. They differ in the project condition, and
            // only this branch also syncs the IsPrint flags.
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                // The joint number gets the repair mark and the first HardRepairMark of the
                // matching trust item appended. Two different steel codes are joined with a slash:
                // "A" and "B" give "A/B", while "A" and "A" give "A". The hardness report number
                // prefers HotHardCode and falls back to HardTestReportCode. Only reports of
                // FileType 'R' or null are joined.
                strSql = @"SELECT JointInfo.ProjectId,JointInfo.JOT_ID,Project.ProjectCode,HotProessItem.PrintDate,
                                  (CASE WHEN v.RepairMark IS NOT NULL THEN (JointInfo.JOT_JointNo+v.RepairMark)
                                  ELSE JointInfo.JOT_JointNo END )+isnull((select Top 1 HardRepairMark from dbo.HJGL_CH_HotProessTrustItem a where a.JOT_ID=HotProessItem.JOT_ID and a.HotProessTrustId=HotProessItem.HotProessTrustId and a.ProessTypes=HotProessItem.ProessTypes),'') AS JOT_JointNo,IsoInfo.ISO_IsoNo,IsoInfo.ISO_ID,
                                  (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                  THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                  WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                  ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code,
                                  HotProessItem.PointCount,HotProessItem.RequiredT,HotProessItem.ActualT,
                                  HotProessItem.RequestTime,HotProessItem.ActualTime,HotProessItem.RecordChartNo,
                                  HotProessItem.HotProessDate,HotProessItem.HotProessTrustId,
(SELECT (case when HotHardCode is null then HardTestReportCode else HotHardCode end) as HardTestReportCode  FROM dbo.HJGL_CH_HardTestReport 
 WHERE HardTestReportId =t.HardTestReportId)  
 AS HardnessReportNo,
                                  HotProessItem.HotProessItemId,HotProessItem.SortIndex,HotProessItem.ProessTypes,JointInfo.JOT_JointDesc,isnull(HotProessItem.Remark,'') as Remark
                            FROM dbo.HJGL_HotProessItem AS HotProessItem
                            LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = HotProessItem.JOT_ID
                            LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                            left join Base_Project as Project on Project.ProjectId = IsoInfo.ProjectId
                            LEFT JOIN dbo.Project_WorkArea AS WorkArea ON IsoInfo.BAW_ID = WorkArea.WorkAreaId
                            LEFT JOIN  dbo.HJGL_BS_Steel AS Steel ON JointInfo.STE_ID = Steel.STE_ID
                            LEFT JOIN  dbo.HJGL_BS_Steel AS Steel2 ON JointInfo.STE_ID2 = Steel2.STE_ID
                            left join (select record.RepairMark,record.JOT_ID,h.HotProessItemId from dbo.HJGL_CH_HotProessTrustItem AS TrustItem
                                                           left join dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
                                                           left join dbo.HJGL_HotProessItem h on h.JOT_ID=TrustItem.JOT_ID
                                                           where h.JOT_ID = TrustItem.JOT_ID and h.HotProessTrustId=TrustItem.HotProessTrustId and h.ProessTypes=TrustItem.ProessTypes) v
                                                           on v.JOT_ID=HotProessItem.JOT_ID and v.HotProessItemId=HotProessItem.HotProessItemId
                            left join (SELECT distinct re.HardTestReportId,item.JOT_ID,item.HotProessTrustId FROM dbo.HJGL_CH_HardTestReportItem item 
 left join dbo.HJGL_CH_HardTestReport re on item.HardTestReportId=re.HardTestReportId
   WHERE (re.FileType='R' or re.FileType is null)) t on t.JOT_ID=HotProessItem.JOT_ID and t.HotProessTrustId=HotProessItem.HotProessTrustId
                            WHERE JointInfo.ProjectId= @ProjectId ";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
                if (this.drpIsoNo.SelectedValue != Const._Null)
                {
                    strSql += " AND IsoInfo.ISO_ID = @ISO_ID";
                    listStr.Add(new SqlParameter("@ISO_ID", this.drpIsoNo.SelectedValue));
                }
                // The search text is wrapped in % on both sides, so any record chart number
                // containing it matches.
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    strSql += " AND HotProessItem.RecordChartNo like @RecordChartNo";
                    listStr.Add(new SqlParameter("@RecordChartNo", "%" + this.txtSearchNo.Text.Trim() + "%"));
                }
                // The value "0" shows only items with no PrintDate. Any other value shows only
                // items that have a PrintDate.
                if (this.rblIsPrint.SelectedValue == "0")
                {
                    strSql += " AND HotProessItem.PrintDate is null";
                }
                else
                {
                    strSql += " AND HotProessItem.PrintDate is not null";
                }
                //已生成报告的记录标记为已打印
                var printedItems = from x in Funs.DB.View_HotProessItem
                                   where x.ProjectId == this.tvControlItem.SelectedNodeID && x.PrintDate != null && x.IsPrint == null
                                   select x;
                // Each item in the selected project that has a PrintDate but a null IsPrint is set
                // to IsPrint = true and saved on its own. The print handlers then find it through
                // their IsPrint == true filter.
                foreach (var item in printedItems)
                {
                    var printedItem = BLL.HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(item.HotProessItemId);
                    if (printedItem != null)
                    {
                        printedItem.IsPrint = true;
                        Funs.DB.SubmitChanges();
                    }
                }
            }
            else
            {
                // This runs for the root node or when nothing is selected. It uses the same query,
                // but the project condition is a substring test against the user's project id
                // string, and it does not update IsPrint.
                strSql = @"SELECT JointInfo.ProjectId,JointInfo.JOT_ID,Project.ProjectCode,HotProessItem.PrintDate,
                                  (CASE WHEN v.RepairMark IS NOT NULL THEN (JointInfo.JOT_JointNo+v.RepairMark)
                                  ELSE JointInfo.JOT_JointNo END )+isnull((select Top 1 HardRepairMark from dbo.HJGL_CH_HotProessTrustItem a where a.JOT_ID=HotProessItem.JOT_ID and a.HotProessTrustId=HotProessItem.HotProessTrustId and a.ProessTypes=HotProessItem.ProessTypes),'') AS JOT_JointNo,IsoInfo.ISO_IsoNo,IsoInfo.ISO_ID,
                                  (CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                  THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                  WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                  ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code,
                                 HotProessItem.PointCount,HotProessItem.RequiredT,HotProessItem.ActualT,HotProessItem.RequestTime,
                                 HotProessItem.ActualTime,HotProessItem.RecordChartNo,
                                 HotProessItem.HotProessDate,HotProessItem.HotProessTrustId,HotProessItem.HotProessItemId,HotProessItem.SortIndex,
                                 (SELECT (case when HotHardCode is null then HardTestReportCode else HotHardCode end) as HardTestReportCode  FROM dbo.HJGL_CH_HardTestReport 
 WHERE HardTestReportId =t.HardTestReportId)  
 AS HardnessReportNo,
                                 HotProessItem.ProessTypes,JointInfo.JOT_JointDesc,isnull(HotProessItem.Remark,'') as Remark
                           FROM dbo.HJGL_HotProessItem AS HotProessItem
                                LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = HotProessItem.JOT_ID
                                LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                                left join Base_Project as Project on Project.ProjectId = IsoInfo.ProjectId
                                LEFT JOIN dbo.Project_WorkArea AS WorkArea ON IsoInfo.BAW_ID = WorkArea.WorkAreaId
                                LEFT JOIN  dbo.HJGL_BS_Steel AS Steel ON JointInfo.STE_ID = Steel.STE_ID
                                LEFT JOIN  dbo.HJGL_BS_Steel AS Steel2 ON JointInfo.STE_ID2 = Steel2.STE_ID
                                left join (select record.RepairMark,record.JOT_ID,h.HotProessItemId from dbo.HJGL_CH_HotProessTrustItem AS TrustItem
                                                           left join dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
                                                           left join dbo.HJGL_HotProessItem h on h.JOT_ID=TrustItem.JOT_ID
                                                           where h.JOT_ID = TrustItem.JOT_ID and h.HotProessTrustId=TrustItem.HotProessTrustId and h.ProessTypes=TrustItem.ProessTypes) v
                                                           on v.JOT_ID=HotProessItem.JOT_ID and v.HotProessItemId=HotProessItem.HotProessItemId 
                                left join (SELECT distinct re.HardTestReportId,item.JOT_ID,item.HotProessTrustId FROM dbo.HJGL_CH_HardTestReportItem item 
 left join dbo.HJGL_CH_HardTestReport re on item.HardTestReportId=re.HardTestReportId
   WHERE (re.FileType='R' or re.FileType is null)) t on t.JOT_ID=HotProessItem.JOT_ID and t.HotProessTrustId=HotProessItem.HotProessTrustId
                           WHERE CHARINDEX(JointInfo.ProjectId,@ProjectId)>0 ";
                listStr.Add(new SqlParameter("@ProjectId", ProjectId));
                if (this.drpIsoNo.SelectedValue != Const._Null)
                {
                    strSql += " AND IsoInfo.ISO_ID = @ISO_ID";
                    listStr.Add(new SqlParameter("@ISO_ID", this.drpIsoNo.SelectedValue));
                }
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    strSql += " AND HotProessItem.RecordChartNo like @RecordChartNo";
                    listStr.Add(new SqlParameter("@RecordChartNo", "%" + this.txtSearchNo.Text.Trim() + "%"));
                }
                if (this.rblIsPrint.SelectedValue == "0")
                {
                    strSql += " AND HotProessItem.PrintDate is null";
                }
                else
                {
                    strSql += " AND HotProessItem.PrintDate is not null";
                }
            }
            SqlParameter[] parameter = listStr.ToArray();
            // RecordCount is taken from the unfiltered result. Grid column filters and then the
            // current page slice are applied before binding.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            //过滤数据
            tb = this.GetFilteredTable(Grid1.FilteredData, tb);
            //获取当前分页数据
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            //获取当前管线报告编号
            if (this.drpIsoNo.SelectedValue != Const._Null)
            {
                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.drpIsoNo.SelectedValue);
                if (isoInfo != null)
                {
                    string projectPrefix = BLL.Base_ProjectService.GetProjectByProjectId(isoInfo.ProjectId).ProjectCode + "-";
                    string isoPrefix = BLL.Base_ProjectService.GetProjectByProjectId(isoInfo.ProjectId).ProjectCode + "-" + isoInfo.ISO_IsoNo + "-";
                    // Contains is a substring test, so the prefix can match anywhere inside a
                    // stored number.
                    var hardTestReport = (from x in Funs.DB.HJGL_HotProess where x.HotProessNo.Contains(projectPrefix) select x).FirstOrDefault();
                    if (hardTestReport == null)
                    {
                        this.txtHotProessNo.Text = isoPrefix + "0001";
                    }
                    else
                    {
                        var report = (from x in Funs.DB.HJGL_HotProess where x.HotProessNo.Contains(isoPrefix) select x).FirstOrDefault();
                        if (report != null)
                        {
                            this.txtHotProessNo.Text = report.HotProessNo;
                        }
                        else
                        {
                            List<string> strNo = (from x in Funs.DB.HJGL_HotProess
                                                  where x.HotProessNo.Contains(projectPrefix)
                                                  orderby x.HotProessNo.Substring(x.HotProessNo.Length - 4) descending
                                                  select x.HotProessNo.Substring(x.HotProessNo.Length - 4)).ToList();
                            this.txtHotProessNo.Text = isoPrefix + GetNo(Convert.ToInt32(strNo[0]) + 1);
                        }
                    }
                }
            }
            // These are deferred queries. They are joined and run once per grid row inside the
            // loop below.
            var q1 = Funs.DB.HJGL_CH_HardTestReportItem.Select(x => x);
            var q2 = Funs.DB.HJGL_CH_HardTestReport.Select(x => x);
            //修改红色
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                // The first data key is the HotProessItemId, which is the key the service lookup
                // expects.
                string id = this.Grid1.Rows[i].DataKeys[0].ToString();
                var hotProessItem = BLL.HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(id);
                if (hotProessItem != null)
                {
                    var getHard = (from x in q2
                                   join y in q1 on x.HardTestReportId equals y.HardTestReportId
                                   where y.JOT_ID == hotProessItem.JOT_ID && y.HotProessTrustId == hotProessItem.HotProessTrustId
                                   select x).FirstOrDefault();
                    // Cell 2 gets the "color" class when the first hardness report linked to the
                    // same joint and trust has IsPrintTrust set.
                    if (getHard != null && getHard.IsPrintTrust == true)
                    {
                        this.Grid1.Rows[i].CellCssClasses[2] = "color";
                    }
                }
                // Value 8 arrives with the HTML entity for the plus-minus sign. The entity is
                // replaced by the character itself.
                this.Grid1.Rows[i].Values[8] = this.Grid1.Rows[i].Values[8].ToString().Replace("&#177;", "±");
            }
        }

        #endregion

        #region
        /// <summary>
        /// Left-pads to four digits: 7 gives "0007", 42 gives "0042", 1234 gives "1234". Values of
        /// 10000 or more come back unpadded with five or more digits.
        /// </summary>
        private string GetNo(int i)
        {
            if (i < 10)
            {
                return "000" + i.ToString();
            }
            else if (i < 100)
            {
                return "00" + i.ToString();
            }
            else if (i < 1000)
            {
                return "0" + i.ToString();
            }
            else
            {
                return i.ToString();
            }
        }
        #endregion

        #region 初始化页面信息
        /// <summary>
        /// 初始化页面信息
        /// </summary>
        private void PageInfoLoad()
        {
            // Makes the three buttons visible and clears SimpleForm1 before each rebind.
            this.btnPrint.Hidden = false;
            this.btnPrintNew.Hidden = false;
            this.btnSave.Hidden = false;
            SimpleForm1.Reset();
        }
        #endregion

        #region 判断是否可以编辑
        /// <summary>
        /// 判断是否可以编辑
        /// </summary>
        /// <returns></returns>
        private bool IsEdit()
        {
            // Returns true without any check.
            bool isEdit = true;
            return isEdit;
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
            // Rebinding is enough because BindGrid hands Grid1 to GetPagedDataTable, which cuts
            // out the current page.
            this.BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 每页展示条数
        /// <summary>
        /// 每页展示条数
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 expects the drop-down values to be numeric.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// hdItemsString is filled through the save-state reference set up in ckSelect_Click, as
        /// "jointIds|trustIds". Only the first two parts are read, and both must be non-empty. The
        /// grid then shows only the matching rows, ignoring the tree, pipeline and print filters.
        /// </summary>
        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
            string planId = string.Empty;
            string trustITemId = string.Empty;
            if (!string.IsNullOrEmpty(this.hdItemsString.Text.Trim()) && this.hdItemsString.Text.Trim().Contains("|"))
            {
                planId = this.hdItemsString.Text.Trim().Split('|')[0];
                trustITemId = this.hdItemsString.Text.Trim().Split('|')[1];
            }
            if (!string.IsNullOrEmpty(planId) && !string.IsNullOrEmpty(trustITemId))
            {
                string strSql = string.Empty;
                List<SqlParameter> listStr = new List<SqlParameter>();
                // Membership is tested by substring: a row matches when its JOT_ID and trust id
                // each occur inside the passed strings. Here steel comes from the pipeline, not
                // the joint, and the hardness number is the item's own column. Rows are sorted by
                // pipeline number, then joint number.
                strSql = @"SELECT JointInfo.ProjectId,WorkArea.WorkAreaCode,WorkArea.WorkAreaId,JointInfo.JOT_ID,(CASE WHEN v.RepairMark IS NOT NULL THEN (JointInfo.JOT_JointNo+v.RepairMark)
                                  ELSE JointInfo.JOT_JointNo END )+isnull((select Top 1 HardRepairMark from dbo.HJGL_CH_HotProessTrustItem a where a.JOT_ID=HotProessItem.JOT_ID and a.HotProessTrustId=HotProessItem.HotProessTrustId and a.ProessTypes=HotProessItem.ProessTypes),'') AS JOT_JointNo,IsoInfo.ISO_IsoNo,IsoInfo.ISO_ID,Steel.STE_Code,HotProessItem.PointCount,HotProessItem.RequiredT,HotProessItem.ActualT,HotProessItem.RequestTime,HotProessItem.ActualTime,HotProessItem.RecordChartNo,HotProessItem.HardnessReportNo,HotProessItem.HotProessDate,HotProessItem.HotProessTrustId,HotProessItem.HotProessItemId,HotProessItem.SortIndex,HotProessItem.ProessTypes,JointInfo.JOT_JointDesc,HotProessItem.Remark FROM dbo.HJGL_HotProessItem AS HotProessItem   LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = HotProessItem.JOT_ID LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID LEFT JOIN dbo.Project_WorkArea AS WorkArea ON IsoInfo.BAW_ID = WorkArea.WorkAreaId LEFT JOIN  dbo.HJGL_BS_Steel AS Steel ON IsoInfo.STE_ID = Steel.STE_ID 
                          left join (select record.RepairMark,record.JOT_ID,h.HotProessItemId from dbo.HJGL_CH_HotProessTrustItem AS TrustItem
                                                           left join dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
                                                           left join dbo.HJGL_HotProessItem h on h.JOT_ID=TrustItem.JOT_ID
                                                           where h.JOT_ID = TrustItem.JOT_ID and h.HotProessTrustId=TrustItem.HotProessTrustId and h.ProessTypes=TrustItem.ProessTypes) v
                                                           on v.JOT_ID=HotProessItem.JOT_ID and v.HotProessItemId=HotProessItem.HotProessItemId WHERE @Ids1 like '%'+JointInfo.JOT_ID+'%' and @Ids2 like '%'+HotProessItem.HotProessTrustId+'%' order by IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo";
                listStr.Add(new SqlParameter("@Ids1", planId));
                listStr.Add(new SqlParameter("@Ids2", trustITemId));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                Grid1.RecordCount = tb.Rows.Count;
                //过滤数据
                tb = this.GetFilteredTable(Grid1.FilteredData, tb);
                //获取当前分页数据
                DataTable table = GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }
        #endregion

        #region 树操作
        /// <summary>
        /// 树筛选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree, then rebinds the grid.
            this.InitTreeMenu();
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 打印
        /// </summary>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs a pipeline. Without one, only a warning is shown.
            if (drpIsoNo.SelectedValue != Const._Null)
            {
                string strParam = string.Empty;
                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.drpIsoNo.SelectedValue);
                if (isoInfo != null)
                {
                    // Each click inserts a new report header under the shown number. BindGrid then
                    // finds that number by its pipeline prefix and keeps showing it.
                    Model.HJGL_HotProess newHotProess = new Model.HJGL_HotProess
                    {
                        HotProessId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProess)),
                        ProjectId = isoInfo.ProjectId,
                        HotProessNo = this.txtHotProessNo.Text.Trim(),
                        ProessDate = DateTime.Now
                    };

                    BLL.HJGL_HotProessManageEditService.AddHotProess(newHotProess);
                }
                //竖线在后台会报错，改斜线
                string No = this.txtHotProessNo.Text.Trim().Replace("/", ",");
                string TestUnit = string.Empty;
                TestUnit = this.txtUnit.Text.Trim().Replace("/", ",");
                string TestMethod = this.txtProessMethod.Text.Trim().Replace("/", ",");
                string Equipment = this.txtProessEquipment.Text.Trim().Replace("/", ",");
                string appUnit = string.Empty; string reportId = string.Empty;
                // The applicant name comes from the selected tree node's project. It stays empty
                // when the lookup returns null.
                if (this.tvControlItem.SelectedNode != null)
                {
                    var project = BLL.Base_ProjectService.GetProjectByProjectId(this.tvControlItem.SelectedNodeID);
                    if (project != null)
                    {
                        appUnit = project.ProjectName.Replace("/", ",");
                    }
                }
                // Only items with a non-empty record chart number count. q1 narrows to the
                // selected pipeline, then to unprinted rows (IsPrint null) for "0" or printed rows
                // (IsPrint true) otherwise.
                var q = Funs.DB.View_HotProessItem.Where(x => x.RecordChartNo != null && x.RecordChartNo != "");
                var q1 = q.Where(x => x.ISO_ID == this.drpIsoNo.SelectedValue && x.HotProessItemId != null);
                if (this.rblIsPrint.SelectedValue == "0")
                {
                    q1 = q1.Where(x => x.IsPrint == null);
                }
                else
                {
                    q1 = q1.Where(x => x.IsPrint == true);
                }
                // The count is taken before PrintDate is stamped. It drives the page count, the
                // report choice and the one-or-two-window switch.
                int count = q1.Count();

                if (this.rblIsPrint.SelectedValue == "0")
                {
                    // Stamps the current time as PrintDate on each unprinted row, saving one row
                    // at a time. IsPrint itself is set later by BindGrid's project branch.
                    foreach (var item in q1)
                    {
                        var q2 = BLL.HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(item.HotProessItemId);
                        if (q2 != null)
                        {
                            q2.PrintDate = System.DateTime.Now;
                            Funs.DB.SubmitChanges();
                        }
                    }
                }
                // The 12 passed here matches the 12-row threshold that decides below whether a
                // second window opens.
                string pageCount = Funs.GetPagesCountByPageSize(12, 20, count).ToString();
                // Seven pipe-separated fields, in this order: project name, unit, pipeline text,
                // report number, method, equipment, page count. The whole string is URL-encoded.
                strParam = appUnit + "|" + TestUnit + "|" + this.drpIsoNo.SelectedText.Replace("/", ",") + "|" + No + "|" + TestMethod + "|" + Equipment + "|" + pageCount;
                strParam = System.Web.HttpUtility.UrlEncodeUnicode(strParam);

                //同一焊口是否存在多条热处理记录
                bool isMulti = false;
                List<string> jotIds = q.Where(x => x.ISO_ID == this.drpIsoNo.SelectedValue && x.HotProessItemId != null).Select(x => x.JOT_ID).Distinct().ToList();
                foreach (var jotId in jotIds)
                {
                    int jotItemCount = q.Where(x => x.JOT_ID == jotId).Count();
                    if (jotItemCount > 2)
                    {
                        isMulti = true;
                    }
                }
                // The page size is raised to 1000 and the grid rebound so the loop below can read
                // all rows of the current filter, not just one page.
                this.Grid1.PageSize = 1000;
                this.BindGrid();
                List<string> jointNos = new List<string>();
                for (int i = 0; i < this.Grid1.Rows.Count; i++)
                {
                    // A joint number is collected only when value 13 of its row is non-empty.
                    // Duplicates are removed before counting.
                    System.Web.UI.WebControls.Label lbJointNo = (System.Web.UI.WebControls.Label)this.Grid1.Rows[i].FindControl("lbJOT_JointNo");
                    if (!string.IsNullOrEmpty(this.Grid1.Rows[i].Values[13].ToString()))
                    {
                        jointNos.Add(lbJointNo.Text);
                    }
                }
                int jointCount = jointNos.Distinct().Count();
                // Picks the report template from row count and joint count. Example: 3 rows for 3
                // joints gives "151". 6 rows for 3 joints without isMulti gives "152". 5 rows for
                // 3 joints without isMulti gives "153". Anything else, including any isMulti case
                // that is not one row per joint, gives "154".
                if (count == jointCount)
                {
                    reportId = "151";
                }
                else if (count == jointCount * 2 && !isMulti)
                {
                    reportId = "152";
                }
                else if (count > jointCount && count < jointCount * 2 && !isMulti)
                {
                    reportId = "153";
                }
                else
                {
                    reportId = "154";
                }

                // Up to 12 rows open one window. More rows also open Window4 with template "155".
                // Both windows get the pipeline id as replaceParameter.
                if (count <= 12)
                {
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportId, drpIsoNo.SelectedValue, strParam, "打印 - ")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "155", drpIsoNo.SelectedValue, strParam, "打印 - ")));
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportId, drpIsoNo.SelectedValue, strParam, "打印 - ")));
                }
            }
            else
            {
                ShowNotify("请选择管线！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        protected void btnPrintNew_Click(object sender, EventArgs e)
        {
            // Same header insert and parameter building as btnPrint_Click. The row data here comes
            // from a stored procedure.
            if (drpIsoNo.SelectedValue != Const._Null)
            {
                string strParam = string.Empty;
                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.drpIsoNo.SelectedValue);
                if (isoInfo != null)
                {
                    Model.HJGL_HotProess newHotProess = new Model.HJGL_HotProess
                    {
                        HotProessId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProess)),
                        ProjectId = isoInfo.ProjectId,
                        HotProessNo = this.txtHotProessNo.Text.Trim(),
                        ProessDate = DateTime.Now
                    };

                    BLL.HJGL_HotProessManageEditService.AddHotProess(newHotProess);
                }
                string No = this.txtHotProessNo.Text.Trim().Replace("/", ",");
                string TestUnit = string.Empty;
                TestUnit = this.txtUnit.Text.Trim().Replace("/", ",");
                string TestMethod = this.txtProessMethod.Text.Trim().Replace("/", ",");
                string Equipment = this.txtProessEquipment.Text.Trim().Replace("/", ",");
                string appUnit = string.Empty; string reportId = string.Empty;
                var q = Funs.DB.View_HotProessItem.Where(x => x.RecordChartNo != null && x.RecordChartNo != "");
                var q1 = q.Where(x => x.ISO_ID == this.drpIsoNo.SelectedValue && x.HotProessItemId != null);
                // For "0", every qualifying row of the pipeline is stamped with PrintDate, because
                // this q1 has no IsPrint condition.
                if (this.rblIsPrint.SelectedValue == "0")
                {
                    foreach (var item in q1)
                    {
                        var summary = BLL.HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(item.HotProessItemId);
                        if (summary != null)
                        {
                            summary.PrintDate = System.DateTime.Now;
                            Funs.DB.SubmitChanges();
                        }
                    }
                }
                if (this.tvControlItem.SelectedNode != null)
                {
                    var project = BLL.Base_ProjectService.GetProjectByProjectId(this.tvControlItem.SelectedNodeID);
                    if (project != null)
                    {
                        appUnit = project.ProjectName.Replace("/", ",");
                    }
                }
                //参数
                List<SqlParameter> listStr = new List<SqlParameter>
                    {
                        new SqlParameter("@IsoId", this.drpIsoNo.SelectedValue),
                        new SqlParameter("@Flag", "0"),
                        new SqlParameter("@IsPrint", this.rblIsPrint.SelectedValue)
                    };
                SqlParameter[] parameter = listStr.ToArray();
                // The stored procedure is called with the pipeline id, a fixed flag "0" and the
                // radio value. Its row count sets the page count and the 7-row threshold below.
                DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_spHotProessItem", parameter);
                string pageCount = Funs.GetPagesCountByPageSize(7, 13, dt.Rows.Count).ToString();
                strParam = appUnit + "|" + TestUnit + "|" + this.drpIsoNo.SelectedText.Replace("/", ",") + "|" + No + "|" + TestMethod + "|" + Equipment + "|" + pageCount;
                if (!string.IsNullOrEmpty(strParam))
                {
                    strParam = System.Web.HttpUtility.UrlEncodeUnicode(strParam);
                }
                // Template "52" is used. More than 7 rows also open Window4 with "53".
                // replaceParameter carries the pipeline id and the radio value joined by "|".
                reportId = "52";
                if (dt.Rows.Count <= 7)
                {
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportId, drpIsoNo.SelectedValue + "|" + rblIsPrint.SelectedValue, strParam, "打印 - ")));
                }
                else
                {
                    PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "53", drpIsoNo.SelectedValue + "|" + rblIsPrint.SelectedValue, strParam, "打印 - ")));
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", reportId, drpIsoNo.SelectedValue + "|" + rblIsPrint.SelectedValue, strParam, "打印 - ")));
                }
            }
            else
            {
                ShowNotify("请选择管线！", MessageBoxIcon.Warning);
            }
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void TextBox2_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #region 返回热处理工艺
        /// <summary>
        /// 返回热处理工艺
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string text = string.Empty;
            if (ProessTypes != null)
            {
                text = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return text;
        }
        #endregion

        #region 返回报告状态
        /// <summary>
        /// 返回报告状态
        /// </summary>
        /// <param name="PrintDate"></param>
        /// <returns></returns>
        protected string ConvertReport(object PrintDate)
        {
            if (PrintDate != null)
            {
                if (!string.IsNullOrEmpty(PrintDate.ToString()))
                {
                    return "已生成";
                }
            }
            return "";
        }
        #endregion

        #region 批量添加
        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            //保存整页修改
            this.SaveData();
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            //获取添加页面列表最新数据
            JArray mergedData = Grid1.GetMergedData();
            // Only the row at SelectedRowIndex is duplicated, even when several rows are selected.
            // The copy gets a new id and a sort index from the service, and PointCount is not
            // copied.
            foreach (JObject mergedRow in mergedData)
            {
                JObject values = mergedRow.Value<JObject>("values");
                int index = mergedRow.Value<int>("index");

                string JOT_ID = values.Value<string>("JOT_ID").ToString();
                if (index == Grid1.SelectedRowIndex)
                {
                    Model.HJGL_HotProessItem newHotProessItem = new Model.HJGL_HotProessItem();
                    newHotProessItem.HotProessItemId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProessItem));
                    newHotProessItem.JOT_ID = JOT_ID;
                    newHotProessItem.RequiredT = values.Value<string>("RequiredT").ToString();
                    newHotProessItem.ActualT = values.Value<string>("ActualT").ToString();
                    newHotProessItem.RequestTime = values.Value<string>("RequestTime").ToString();
                    newHotProessItem.ActualTime = values.Value<string>("ActualTime").ToString();
                    newHotProessItem.HotProessDate = Funs.GetNewDateTime(values.Value<string>("HotProessDate").ToString());
                    newHotProessItem.RecordChartNo = values.Value<string>("RecordChartNo").ToString();
                    newHotProessItem.HotProessTrustId = values.Value<string>("HotProessTrustId").ToString();
                    newHotProessItem.ProessTypes = values.Value<string>("ProessTypes").ToString();
                    newHotProessItem.SortIndex = HJGL_HotProessManageEditService.GetSortIndex(newHotProessItem.HotProessTrustId, JOT_ID, newHotProessItem.ProessTypes);
                    newHotProessItem.Remark = values.Value<string>("Remark").ToString();
                    // The empty string and null are passed as they stand.
                    HJGL_HotProessManageEditService.AddHotProessItem(newHotProessItem, "", null);
                }
            }
            this.BindGrid();
        }
        #endregion

        #region 复制上一个
        /// <summary>
        /// 复制上一个
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCopy_Click(object sender, EventArgs e)
        {
            //保存整页修改
            this.SaveData();
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            int index = this.Grid1.SelectedRowIndex;
            string RequiredT = string.Empty;
            string ActualT = string.Empty;
            string RequestTime = string.Empty;
            string ActualTime = string.Empty;
            string HotProessDate = string.Empty;
            string RecordChartNo = string.Empty;
            string Remark = string.Empty;
            //获取添加页面列表最新数据
            JArray mergedData = Grid1.GetMergedData();
            if (this.Grid1.SelectedRowIndex > 0)
            {
                // Relies on merged rows coming in index order, so the previous row's values are
                // read before the selected row is reached.
                foreach (JObject mergedRow in mergedData)
                {
                    JObject values = mergedRow.Value<JObject>("values");
                    int index1 = mergedRow.Value<int>("index");
                    if (index1 == (this.Grid1.SelectedRowIndex - 1))
                    {
                        RequiredT = values.Value<string>("RequiredT").ToString();
                        ActualT = values.Value<string>("ActualT").ToString();
                        RequestTime = values.Value<string>("RequestTime").ToString();
                        ActualTime = values.Value<string>("ActualTime").ToString();
                        HotProessDate = values.Value<string>("HotProessDate").ToString();
                        RecordChartNo = values.Value<string>("RecordChartNo").ToString();
                        Remark = values.Value<string>("Remark").ToString();
                    }
                    if (index1 == this.Grid1.SelectedRowIndex)
                    {
                        // Writes the copied values straight onto the stored item. PointCount,
                        // trust and process type stay as they were.
                        Model.HJGL_HotProessItem hotProessItem = HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(this.Grid1.Rows[index1].DataKeys[0].ToString());

                        hotProessItem.RequiredT = RequiredT;
                        hotProessItem.ActualT = ActualT;
                        hotProessItem.RequestTime = RequestTime;
                        hotProessItem.ActualTime = ActualTime;
                        hotProessItem.HotProessDate = Funs.GetNewDateTime(HotProessDate);
                        hotProessItem.RecordChartNo = RecordChartNo;
                        hotProessItem.Remark = Remark;

                        Funs.DB.SubmitChanges();
                    }
                }
                // After the rebind the selection moves one row down, so repeated clicks fill
                // values down the page. Example: selecting row 3 copies row 2 into it, then
                // selects row 4.
                this.BindGrid();
                this.Grid1.SelectedRowIndex = index + 1;
            }
        }
        #endregion

        #region 删除操作
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // A delete permission check against a fixed menu id guards the whole action.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "90579BE7-E38C-4CD2-6666-755169FF3BB2", "删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                foreach (var rowID in Grid1.SelectedRowIDArray)
                {
                    Model.HJGL_HotProessItem hotProessItem = HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(rowID);
                    if (hotProessItem != null)
                    {
                        // Items are grouped by joint, trust and process type. An item is deleted
                        // only when its group has more than one item.
                        var item = from x in Funs.DB.HJGL_HotProessItem where x.JOT_ID == hotProessItem.JOT_ID && x.HotProessTrustId == hotProessItem.HotProessTrustId && x.ProessTypes == hotProessItem.ProessTypes select x;
                        if (item.Count() == 1)
                        {
                            var trust = Funs.DB.HJGL_CH_HotProessTrustItem.FirstOrDefault(x => x.JOT_ID == hotProessItem.JOT_ID && x.HotProessTrustId == hotProessItem.HotProessTrustId && x.ProessTypes == hotProessItem.ProessTypes);
                            if (trust != null)
                            {
                                // A single item whose trust entry still exists stops the loop with
                                // a warning. Rows deleted earlier in the same loop stay deleted,
                                // and the grid is not rebound.
                                Alert.ShowInTop("热处理委托明细只存在一条热处理录入数据，不能删除！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            HJGL_HotProessManageEditService.DeleteHotProessItemByHotProessItemId(rowID);
                        }
                    }
                }
                this.BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Same permission check as delete, but for the "提交" action.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "90579BE7-E38C-4CD2-6666-755169FF3BB2", "提交"))
            {
                this.SaveData();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        private void SaveData()
        {
            // A deferred query that is searched once per row for the process-type-4 result update.
            var q1 = Funs.DB.HJGL_CH_HotProessResult.Select(x => x);
            JArray mergedData = Grid1.GetMergedData();
            foreach (JObject mergedRow in mergedData)
            {
                JObject values = mergedRow.Value<JObject>("values");
                int index = mergedRow.Value<int>("index");

                string jot_id = values.Value<string>("JOT_ID").ToString();

                // 获取当前行主键值
                string id = this.Grid1.Rows[index].DataKeys[0].ToString();
                Model.HJGL_HotProessItem newHotProessItem = HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(id);
                Model.HJGL_HotProessItem hotProessItem = HJGL_HotProessManageEditService.GetHotProessItemByHotProessItemId(id);
                if (hotProessItem != null)
                {
                    // Each edited row copies its editable columns onto the stored item and is
                    // saved on its own. Trust, joint and process type are not taken from the grid.
                    newHotProessItem.PointCount = Funs.GetNewInt(values.Value<string>("PointCount").ToString());
                    newHotProessItem.RequiredT = values.Value<string>("RequiredT").ToString();
                    newHotProessItem.ActualT = values.Value<string>("ActualT").ToString();
                    newHotProessItem.RequestTime = values.Value<string>("RequestTime").ToString();
                    newHotProessItem.ActualTime = values.Value<string>("ActualTime").ToString();
                    newHotProessItem.HotProessDate = Funs.GetNewDateTime(values.Value<string>("HotProessDate").ToString());
                    newHotProessItem.RecordChartNo = values.Value<string>("RecordChartNo").ToString();
                    newHotProessItem.Remark = values.Value<string>("Remark").ToString();
                    Funs.DB.SubmitChanges();
                }
                // Contains tests for the character '4' anywhere in ProessTypes. When a matching
                // result exists and the row now has a record chart number, that result is flagged
                // IsNeedHardTest.
                if (hotProessItem.ProessTypes.Contains("4"))
                {
                    string hotProessTrustId = values.Value<string>("HotProessTrustId").ToString();
                    var result = q1.FirstOrDefault(x => x.JOT_ID == jot_id && x.ProessTypes == newHotProessItem.ProessTypes && x.HotProessTrustId == hotProessTrustId);
                    if (result != null && !string.IsNullOrEmpty(newHotProessItem.RecordChartNo))
                    {
                        result.IsNeedHardTest = true;
                        BLL.HJGL_CH_HotProessResultService.UpdateHotProessResult(result);
                    }
                }
            }
        }
        #endregion

        protected void ckSelect_Click(object sender, EventArgs e)
        {
            string url = String.Format("HotProessManageItemFind.aspx", "编辑 - ");
            // The save-state reference writes the popup's returned value into hdItemsString, which
            // Window3_Close parses when the popup closes.
            PageContext.RegisterStartupScript(Window3.GetSaveStateReference(hdItemsString.ClientID) + Window3.GetShowReference(url));
        }

        /// <summary>
        /// Switching between printed and unprinted rebinds the grid. It also decides which IsPrint
        /// filter the print buttons apply.
        /// </summary>
        protected void rblIsPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
