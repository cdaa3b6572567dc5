/*
 * Lets a user pick HJGL_HotProessItem rows that have no RecordChartNo yet, across projects and
 * pipelines, and stamp one chart number onto them. A tree of projects and their pipelines drives
 * BindGrid, which queries the unnumbered items of the clicked node and rechecks rows remembered in
 * SelectedList. The checked rows are gathered into SelectedList, held in ViewState as
 * "jotId,trustId" strings, whenever the tree node changes and again on save. This lets picks made
 * under different nodes add up. Saving writes the chart number to the matching items, hands the
 * chosen joint and trust IDs back to the opening window, and hides this one. Remarks edited in the
 * grid are written back to their joints on an "UPDATE_SUMMARY" postback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using Newtonsoft.Json.Linq;
using BLL;
using System.Windows.Forms;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessManageItemFind : PageBase
    {
        /// <summary>
        /// Checked grid rows as "jotId,trustId" strings, kept in ViewState so picks survive
        /// postbacks and node changes. It is null until the first request assigns it.
        /// </summary>
        public List<string> SelectedList
        {
            get
            {
                return (List<string>)ViewState["SelectedList"];
            }
            set
            {
                ViewState["SelectedList"] = value;
            }

        }
        /// <summary>
        /// Pairs found unchecked when the grid's checks are gathered; entries are appended
        /// alongside their removal from SelectedList.
        /// </summary>
        public List<string> NoSelectedList
        {
            get
            {
                return (List<string>)ViewState["NoSelectedList"];
            }
            set
            {
                ViewState["NoSelectedList"] = value;
            }

        }
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // The first request creates both empty lists before anything reads them; later
            // postbacks get them back from ViewState.
            if (!IsPostBack)
            {
                this.SelectedList = new List<string>();
                this.NoSelectedList = new List<string>();
                //加载树
                InitTreeMenu();
            }
            else
            {
                //处理表格里的计算数据
                if (GetRequestEventArgument() == "UPDATE_SUMMARY")
                {
                    // Only a postback carrying the event argument "UPDATE_SUMMARY" saves remark
                    // edits; other postbacks go on to their own handlers.
                    this.OutputSummaryData();
                }
            }
        }
        #endregion

        #region 输出小计或计算过的数据
        /// <summary>
        /// 输出小计或计算过的数据
        /// </summary>
        private void OutputSummaryData()
        {
            // Each entry the grid reports carries its row "index" and the edited "values". The
            // index maps back to the bound row, so its first data key can be looked up as a joint
            // ID.
            JArray mergedData = Grid1.GetMergedData();
            foreach (JObject item in mergedData)
            {
                JObject values = item.Value<JObject>("values");
                string HotProessRemark = values.Value<string>("HotProessRemark");
                int index = item.Value<int>("index");
                object[] keys = Grid1.Rows[index].DataKeys;
                Model.HJGL_PW_JointInfo joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(keys[0].ToString());
                // A key with no joint row is skipped. A found joint gets the cell's remark and is
                // saved through UpdateHotProessRemark.
                if (joint != null)
                {
                    joint.HotProessRemark = HotProessRemark;
                    BLL.HJGL_PW_JointInfoService.UpdateHotProessRemark(joint);
                }
            }
        }
        #endregion



        #region 加载树
        /// <summary>
        /// 加载树
        /// </summary>
        private void BindNodes(TreeNode node, List<Model.HJGL_PW_IsoInfo> isos)
        {
            // Each pipeline becomes a clickable child tagged "管线号", the command BindGrid checks so
            // it can query by ISO_ID rather than by project.
            foreach (var iso in isos)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = iso.ISO_IsoNo;
                newNode.NodeID = iso.ISO_ID;
                newNode.ToolTip = iso.ISO_IsoNo;
                newNode.CommandName = "管线号";
                newNode.EnableClickEvent = true;
                node.Nodes.Add(newNode);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // With no node chosen, the grid is left as it was.
            if (tvControlItem.SelectedNode == null)
            {
                return;
            }
            if (tvControlItem.SelectedNode.CommandName == "管线号")
            {
                // Lists items on the clicked pipeline whose RecordChartNo is null or empty. The
                // joint number gets the repair mark from the linked repair record, then the first
                // HardRepairMark of matching trust items, so joint "J1" with mark "R1" and hard
                // mark "H" shows "J1R1H". The steel code shows "A/B" when both codes exist and
                // differ, one code when only one exists or both match, else empty. TrustDate comes
                // from the trust item with ProessTypes '4'.
                strSql = @"SELECT distinct newid() as New_ID, HotProessItem.JOT_ID,HotProessItem.HotProessTrustId,Joint.HotProessRemark,
                             (CASE WHEN v.RepairMark IS NOT NULL THEN (Joint.JOT_JointNo+v.RepairMark)
	                              ELSE Joint.JOT_JointNo END )+isnull((select Top 1 HardRepairMark from dbo.HJGL_CH_HotProessTrustItem a where a.JOT_ID=HotProessItem.JOT_ID and a.HotProessTrustId=HotProessItem.HotProessTrustId and a.ProessTypes=HotProessItem.ProessTypes),'') AS JOT_JointNo,Joint.JOT_JointDesc,(CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                  THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                  WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                  ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code,IsoInfo.ISO_IsoNo,Joint.JOT_JointAttribute,InstallationName,TrustItem.TrustDate  FROM HJGL_HotProessItem as HotProessItem left join dbo.HJGL_PW_JointInfo AS Joint on joint.jot_id=HotProessItem.jot_id  LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo on IsoInfo.ISO_ID=Joint.ISO_ID LEFT JOIN dbo.HJGL_BS_Steel AS Steel on Steel.STE_ID=Joint.STE_ID LEFT JOIN  dbo.HJGL_BS_Steel AS Steel2 ON Joint.STE_ID2 = Steel2.STE_ID LEFT JOIN dbo.HJGL_CH_HotProessTrustItem AS TrustItem on TrustItem.HotProessTrustId=HotProessItem.HotProessTrustId and TrustItem.JOT_ID=HotProessItem.JOT_ID and TrustItem.ProessTypes='4' LEFT JOIN dbo.Project_Installation AS Installation on Installation.InstallationId=Joint.InstallationId left join (select record.RepairMark,record.JOT_ID,h.HotProessItemId from dbo.HJGL_CH_HotProessTrustItem AS TrustItem
                                                           left join dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
                                                           left join dbo.HJGL_HotProessItem h on h.JOT_ID=TrustItem.JOT_ID
                                                           where h.JOT_ID = TrustItem.JOT_ID and h.HotProessTrustId=TrustItem.HotProessTrustId and h.ProessTypes=TrustItem.ProessTypes) v
                                                           on v.JOT_ID=HotProessItem.JOT_ID and v.HotProessItemId=HotProessItem.HotProessItemId WHERE (HotProessItem.RecordChartNo is null or HotProessItem.RecordChartNo='') and Joint.ISO_ID= @IsoId ";

                listStr.Add(new SqlParameter("@IsoId", tvControlItem.SelectedNodeID));
            }
            else if (tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                // Same columns and joins as the pipeline branch, filtered by Joint.ProjectId so
                // every pipeline of the project is listed together.
                strSql = @"SELECT distinct newid() as New_ID, HotProessItem.JOT_ID,HotProessItem.HotProessTrustId,Joint.HotProessRemark,
                              (CASE WHEN v.RepairMark IS NOT NULL THEN (Joint.JOT_JointNo+v.RepairMark)
	                              ELSE Joint.JOT_JointNo END )+isnull((select Top 1 HardRepairMark from dbo.HJGL_CH_HotProessTrustItem a where a.JOT_ID=HotProessItem.JOT_ID and a.HotProessTrustId=HotProessItem.HotProessTrustId and a.ProessTypes=HotProessItem.ProessTypes),'') AS JOT_JointNo,Joint.JOT_JointDesc,(CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                  THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                  WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                  ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code,IsoInfo.ISO_IsoNo,Joint.JOT_JointAttribute,InstallationName,TrustItem.TrustDate  FROM HJGL_HotProessItem as HotProessItem left join dbo.HJGL_PW_JointInfo AS Joint on joint.jot_id=HotProessItem.jot_id LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo on IsoInfo.ISO_ID=Joint.ISO_ID LEFT JOIN dbo.HJGL_BS_Steel AS Steel on Steel.STE_ID=Joint.STE_ID LEFT JOIN  dbo.HJGL_BS_Steel AS Steel2 ON Joint.STE_ID2 = Steel2.STE_ID LEFT JOIN dbo.HJGL_CH_HotProessTrustItem AS TrustItem on TrustItem.HotProessTrustId=HotProessItem.HotProessTrustId and TrustItem.JOT_ID=HotProessItem.JOT_ID and TrustItem.ProessTypes='4' LEFT JOIN dbo.Project_Installation AS Installation on Installation.InstallationId=Joint.InstallationId left join (select record.RepairMark,record.JOT_ID,h.HotProessItemId from dbo.HJGL_CH_HotProessTrustItem AS TrustItem
                                                           left join dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
                                                           left join dbo.HJGL_HotProessItem h on h.JOT_ID=TrustItem.JOT_ID
                                                           where h.JOT_ID = TrustItem.JOT_ID and h.HotProessTrustId=TrustItem.HotProessTrustId and h.ProessTypes=TrustItem.ProessTypes) v
                                                            on v.JOT_ID=HotProessItem.JOT_ID and v.HotProessItemId=HotProessItem.HotProessItemId WHERE (HotProessItem.RecordChartNo is null or HotProessItem.RecordChartNo='') and Joint.ProjectId= @ProjectId ";

                listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before the grid's filter is
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            // GetFilteredTable and GetPagedDataTable come from the base page; the grid is bound to
            // the table they return.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // The array keeps grid row positions; a row whose "jotId,trustId" pair is not in
            // SelectedList leaves its slot null, so it is not preselected.
            string[] selectedRowIDArray = new string[Grid1.Rows.Count];
            int i = 0;
            for (var x = 0; x < Grid1.Rows.Count; x++)
            {
                string t = Grid1.Rows[x].DataKeys[0].ToString();
                // A row is rechecked when its first data key and eighth cell value, joined as
                // "jotId,trustId", were gathered earlier. The ID stored in the array is the second
                // data key, the same key the gathering loops look for in SelectedRowIDArray.
                if (SelectedList.Contains(t + "," + Grid1.Rows[x].Values[7].ToString()))
                {
                    selectedRowIDArray[i] = Grid1.Rows[x].DataKeys[1].ToString();
                }
                i++;
            }
            Grid1.SelectedRowIDArray = selectedRowIDArray;
        }
        #endregion


        #region 树节点点击事件
        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole tree, then binds the grid for whatever node the tree reports as
            // selected.
            InitTreeMenu();
            BindGrid();
        }

        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {

            // Before the new node's rows replace the grid, the checked state of the rows still
            // shown is folded into SelectedList. Checked rows are added and unchecked ones
            // removed, so a pair unchecked here drops out even if it was picked on an earlier
            // visit.
            string[] ss = Grid1.SelectedRowIDArray;
            for (var x = 0; x < Grid1.Rows.Count; x++)
            {
                string t = Grid1.Rows[x].DataKeys[0].ToString();
                string ids = Grid1.Rows[x].DataKeys[1].ToString();
                string HotProessTrustID = Grid1.Rows[x].Values[7].ToString();
                if (ss.Contains(ids))
                {
                    // The same pair can be added on every node click; the save loop removes
                    // repeats with Distinct.
                    this.SelectedList.Add(t + "," + HotProessTrustID);
                }
                else
                {
                    this.NoSelectedList.Add(t + "," + HotProessTrustID);
                    this.SelectedList.RemoveAll(p => p == t + "," + HotProessTrustID);
                }
            }
            // BindGrid then loads the clicked node and rechecks any of its rows already in
            // SelectedList.
            BindGrid();
        }
        #endregion

        #region 表格排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting rebinds through BindGrid, which restores checks from SelectedList.
            BindGrid();
        }
        #endregion
        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // When the chart number is blank or whitespace, nothing is saved and the window stays
            // open.
            if (string.IsNullOrEmpty(this.txtRecordChartNo.Text.Trim()))
            {
                ShowNotify("记录曲线图编号不能为空！", MessageBoxIcon.Warning);
            }
            else
            {
                string recordChartNo = this.txtRecordChartNo.Text.Trim();
                // Same gathering as in tvControlItem_NodeCommand, so checks on the page now shown
                // count along with those from earlier nodes.
                string[] ss = Grid1.SelectedRowIDArray;
                for (var x = 0; x < Grid1.Rows.Count; x++)
                {
                    string t = Grid1.Rows[x].DataKeys[0].ToString();
                    string idss = Grid1.Rows[x].DataKeys[1].ToString();
                    string HotProessTrustID = Grid1.Rows[x].Values[7].ToString();
                    if (ss.Contains(idss))
                    {
                        this.SelectedList.Add(t + "," + HotProessTrustID);
                    }
                    else
                    {
                        this.NoSelectedList.Add(t + "," + HotProessTrustID);
                        this.SelectedList.RemoveAll(p => p == t + "," + HotProessTrustID);
                    }
                }
                string[] returnValue = new string[] { string.Empty };

                string jotidSV = string.Empty;
                string jotidSF = string.Empty;

                string hotProessTrustIdSF = string.Empty;
                // q is an unexecuted query over all HJGL_HotProessItem rows; each Where below
                // narrows it to one joint and trust pair.
                var q = Funs.DB.HJGL_HotProessItem.Select(x => x);
                var db = Funs.DB;
                // Each pair is split on its comma into joint ID and trust ID. Every matching item
                // gets the chart number only if it has none, so items already numbered keep their
                // value, and each change is submitted on its own.
                foreach (var item in this.SelectedList.Distinct())
                {
                    string jotId = item.Split(',')[0];
                    string hotProessTrustId = item.Split(',')[1];
                    var s = q.Where(x => x.JOT_ID == jotId && x.HotProessTrustId == hotProessTrustId);
                    foreach (var m in s)
                    {
                        if (m != null)
                        {
                            if (string.IsNullOrEmpty(m.RecordChartNo))
                            {
                                m.RecordChartNo = recordChartNo;
                                db.SubmitChanges();
                            }
                        }
                    }
                    // The IDs are appended in the same order to two comma-ended strings, so the
                    // n-th joint ID lines up with the n-th trust ID.
                    jotidSF += jotId + ",";
                    hotProessTrustIdSF += hotProessTrustId + ",";
                }
                // With pairs "J1,T1" and "J2,T2" the value is "J1,J2,|T1,T2,"; an empty selection
                // gives "|".
                jotidSV = jotidSF + "|" + hotProessTrustIdSF;
                returnValue[0] = jotidSV;
                // Writes the value back to the opening window, then hides this one with a postback
                // to the parent.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(returnValue) + ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion
    

        #region 加载树
        /// <summary>
        /// The projects of the user (command "项目名称") with their pipelines (command "管线号") under them.
        /// Written here: the page calls it and the source does not hold it.
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps repeated calls, such as the one from Tree_TextChanged, from
            // stacking duplicate nodes.
            this.tvControlItem.Nodes.Clear();
            FineUIPro.TreeNode rootNode = new FineUIPro.TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            // Adds one expanded, clickable node per project returned for the current user, tagged
            // "项目名称" so BindGrid queries by ProjectId. Its pipelines are loaded ordered by
            // ISO_IsoNo and added under it by BindNodes.
            foreach (var project in BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1"))
            {
                FineUIPro.TreeNode tn = new FineUIPro.TreeNode();
                tn.Text = project.ProjectCode;
                tn.NodeID = project.ProjectId;
                tn.ToolTip = project.ProjectName;
                tn.CommandName = "项目名称";
                tn.EnableClickEvent = true;
                tn.Expanded = true;
                rootNode.Nodes.Add(tn);
                var isos = Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == project.ProjectId).OrderBy(x => x.ISO_IsoNo).ToList();
                this.BindNodes(tn, isos);
            }
        }
        #endregion
}
}
