/*
 * Lists weld joints of one project that have a heat-treatment item of type "4" with a record chart
 * number but no hardness test report item yet, and creates hardness test report headers and items
 * for the joints the user ticks. Page_Load fills the project dropdown and builds the project tree.
 * Clicking a tree node fills the ISO dropdown and binds the grid. SelectList keeps the ticked
 * "JOT_ID,HotProessTrustId" keys in ViewState across paging, sorting and rebinding; BindGrid and
 * btnGenerating_Click both fold the current page's ticks into it. Generation then re-runs
 * BindGrid, and the query drops joints that now have report items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HotHardSet : PageBase
    {
        /// <summary>
        /// Holds the keys of ticked grid rows across all pages. Each key is a joint ID and a
        /// heat-treatment trust ID joined by a comma, and btnGenerating_Click splits on that comma.
        /// The list is kept in ViewState so it survives postbacks.
        /// </summary>
        public List<string> SelectList
        {
            get
            {
                return (List<string>)this.ViewState["SelectList"];
            }
            set
            {
                this.ViewState["SelectList"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Start with an empty list on first load. Later postbacks never replace it, because
                // the getter casts ViewState directly and has no fallback when the entry is
                // missing.
                this.SelectList = new List<string>();
                // Binds the same per-user project list that InitTreeMenu loads, so the dropdown
                // can narrow which projects the tree shows.
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // InitTreeMenu and BindGrid treat a selected value of "null" as no choice, so the
                // placeholder added here must remain the default selection.
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);
                // Only the field mapping is set here; the ISO items are loaded in
                // tvControlItem_NodeCommand once a project node is clicked.
                this.drpIsoNo.DataTextField = "ISO_IsoNo";
                this.drpIsoNo.DataValueField = "ISO_ID";
                BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);
                // Runs after drpProjectId is bound, because the tree filter reads that dropdown's
                // selection.
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 加载树型菜单图
        /// <summary>
        /// 加载树型菜单图
        /// </summary>
        private void InitTreeMenu()
        {
            // Rebuilds the whole tree on every call. Project nodes hang under a single root with
            // NodeID "0", and each project node's NodeID is the ProjectId that
            // tvControlItem_NodeCommand and BindGrid read back as SelectedNodeID.
            this.tvControlItem.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "项目";
            root.ToolTip = "项目";
            root.NodeID = "0";
            root.Expanded = true;
            this.tvControlItem.Nodes.Add(root);
            var getUnits = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
            // Filters only on a real choice: either several projects are selected, or one is
            // selected and it is not the "null" placeholder. For example, selecting projects A and
            // B leaves two nodes, while leaving the placeholder shows every project the user has.
            if (this.drpProjectId.SelectedValueArray.Length > 1 || (this.drpProjectId.SelectedValueArray.Length == 1 && this.drpProjectId.SelectedValue != "null"))
            {
                getUnits = getUnits.Where(x => this.drpProjectId.SelectedValueArray.Contains(x.ProjectId)).ToList();
            }

            #region 待生成颜色改变
            var db = Funs.DB;
            // Collects the projects that still have joints waiting for a report. A project
            // qualifies if it has a heat-treatment item of type "4" with a non-empty RecordChartNo
            // and no hardness report item for the same joint and trust. This matches the WHERE
            // clause in BindGrid, so a red node means its grid has rows. ToList runs the query
            // once, so the Contains check in the loop below works in memory.
            var notReportedPreJoint = db.HJGL_HotProessItem.Join(db.HJGL_PW_JointInfo, x => x.JOT_ID, y => y.JOT_ID, (x, y) => new { x, y }).Where(x => x.x.RecordChartNo != null && x.x.RecordChartNo != "" && x.x.ProessTypes == "4" && db.HJGL_CH_HardTestReportItem.Count(z => z.JOT_ID == x.x.JOT_ID && z.HotProessTrustId == x.x.HotProessTrustId) == 0).Select(x => x.y.ProjectId).Distinct().ToList();
            #endregion

            foreach (var u in getUnits)
            {
                TreeNode tn = new TreeNode();
                // Colours the project code red when that project has pending joints; other
                // projects show plain text.
                if (notReportedPreJoint.Contains(u.ProjectId))
                {
                    tn.Text = "<font color='#FF7575'>" + u.ProjectCode + "</font>";
                }
                else
                {
                    tn.Text = u.ProjectCode;
                }
                tn.NodeID = u.ProjectId;
                tn.ToolTip = u.ProjectName;
                tn.CommandName = "项目名称";
                // Project nodes raise the click event that drives tvControlItem_NodeCommand. The
                // root node does not set this flag.
                tn.EnableClickEvent = true;
                root.Nodes.Add(tn);
            }
        }
        #endregion

        /// <summary>
        /// Changing the project filter only rebuilds the tree. The grid, drpIsoNo and SelectList
        /// keep their current state.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }

        #region 生成
        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnGenerating_Click(object sender, EventArgs e)
        {
            // Checks the current user's "生成" button permission for this menu. Without the
            // permission, only a warning is shown and nothing is written.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId,this.CurrUser.UserId, "6AF0AB05-B85F-483B-B9A9-F8E7B6065021", "生成"))
            {
                // Uses the same merge as BindGrid: first every key on the current page is removed,
                // then the keys ticked now are added back. For example, the page holds K1, K2 and
                // K3, SelectList holds K1 and K9, and the user ticks K2. After removal the list is
                // {K9}, and after adding it is {K9, K2}.
                int[] rowindex = Grid1.SelectedRowIndexArray;
                for (int r = 0; r < Grid1.DataKeys.Count; r++)
                {
                    string pageKey = Grid1.DataKeys[r][0]?.ToString() + "," + Grid1.DataKeys[r][1]?.ToString();
                    SelectList.RemoveAll(x => x == pageKey);
                }
                foreach (int i in rowindex)
                {
                    // Adds the rows ticked on the current page to those remembered from other
                    // pages; rows of this page no longer ticked were dropped above. The key layout
                    // must match what BindGrid stores and the Split below.
                    SelectList.Add(Grid1.DataKeys[i][0]?.ToString() + ',' + Grid1.DataKeys[i][1]?.ToString());
                }
                // Distinct keeps each key's first position. Order matters below, because report
                // headers are split wherever the ISO changes between neighbouring keys.
                SelectList = SelectList.Distinct().ToList();
                // State carried across the loop: IsoId and HardTestReportId identify the header
                // currently open, and TestCount counts the joints added to it. All three start
                // empty, so the first joint that needs items opens a header.
                Model.HJGL_CH_HardTestReport ht = null;
                int TestCount = 0;
                string JOT_ID = string.Empty;
                string HotProessTrustId = string.Empty;
                string IsoId = string.Empty;
                string HardTestReportId = string.Empty;
                foreach (string str in SelectList)
                {
                    string[] strs = str.Split(',');
                    JOT_ID = strs[0];
                    HotProessTrustId = strs[1];
                    // A key that already has a report item is skipped entirely. It adds no rows,
                    // does not count toward TestCount and does not close the open header.
                    var item = BLL.HJGL_CH_HardTestReportService.GetHardTestReportItemByJotIDAndHotProessTrustId(JOT_ID, HotProessTrustId);
                    if (item == null)
                    {
                        // The joint gives its ISO, and the ISO gives its execution standard
                        // through ISO_Executive; both decide which items are written below.
                        var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID);
                        var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);
                        var execStandard = BLL.HJGL_ExecStandardService.GetExecStandardById(isoInfo.ISO_Executive);

                        #region 是否根据执行标准对管道施工等级判断以及根据材质判断是否异种钢焊缝
                        // DL is true when the execution standard's name contains "DL". It adds the
                        // "母材" items with SortIndex 6, plus SortIndex 7 when is1338 is also true.
                        bool DL = false;
                        if (execStandard != null && execStandard.ExecStandardName.Contains("DL"))
                        {
                            DL = true;
                        }
                        bool is1338 = false;
                        // is1338 is true only when the joint has a second steel that differs from
                        // the first. It adds second-steel "热影响区" and "母材" rows and puts steel
                        // codes into Remark.
                        if (!string.IsNullOrEmpty(jointInfo.STE_ID2) && jointInfo.STE_ID != jointInfo.STE_ID2)
                        {
                            is1338 = true;
                        }
                        #endregion

                        #region 生成主表记录
                        // A new header opens whenever this joint's ISO differs from the previous
                        // processed joint's ISO. For keys k1(A), k2(A), k3(B): k1 opens H1 with
                        // count 1, and k2 raises it to 2. k3 closes H1 with TestCount 2 and opens
                        // H2 with count 1. Keys in the order A, B, A therefore give three headers.
                        if (IsoId != jointInfo.ISO_ID)
                        {
                            // Closes the previous header by writing its state and joint count. For
                            // the first joint there is no open header, and the update runs only if
                            // the lookup finds a record.
                            var ht2 = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(HardTestReportId);
                            if (ht2 != null)
                            {
                                ht2.HotProessState = "消应力热处理";
                                ht2.TestCount = TestCount;
                                BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(ht2);
                            }
                            // Resets the count and then counts the current joint as the header's
                            // first.
                            TestCount = 0;
                            TestCount = TestCount + 1;
                            IsoId = jointInfo.ISO_ID;
                            // HotHardCode comes from a stored procedure keyed by project, using
                            // the prefix "project code-ISO number-". TestDate is the latest
                            // TrustDate among this joint's heat-treatment trust items.
                            HardTestReportId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReport));
                            Model.HJGL_CH_HardTestReport newCH_HardTestReport = new Model.HJGL_CH_HardTestReport
                            {
                                HardTestReportId = HardTestReportId,
                                HotHardCode = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_HardTestReport", "HotHardCode", jointInfo.ProjectId, BLL.Base_ProjectService.GetProjectCode(jointInfo.ProjectId) + "-" + isoInfo.ISO_IsoNo + "-"),
                                ProjectId = jointInfo.ProjectId,
                                ISO_ID = isoInfo.ISO_ID,
                                TestDate = Funs.DB.HJGL_CH_HotProessTrustItem.Where(x => x.JOT_ID == jointInfo.JOT_ID).OrderByDescending(x => x.TrustDate).Select(x => x.TrustDate).FirstOrDefault(),
                                TrustUnitId = isoInfo.BSU_ID,
                                TestStandard = "GB/T17394.1-2014",
                                STE_ID = isoInfo.STE_ID
                            };
                            // Project setting "6" supplies the equipment ID. InstrumentType is
                            // filled only when that equipment record exists.
                            var set6 = BLL.Project_SysSetService.GetSysSetBySetId("6", jointInfo.ProjectId);
                            if (set6 != null)
                            {
                                newCH_HardTestReport.EquipmentId = set6.SetValue;
                                var equipment = BLL.HJGL_EquipmentService.GetEquipmentById(set6.SetValue);
                                if (equipment != null)
                                {
                                    newCH_HardTestReport.InstrumentType = equipment.EquipmentName;
                                }
                            }
                            newCH_HardTestReport.ContractUnit = "示范营造集团";
                            newCH_HardTestReport.TestMethod = "里氏硬度";
                            newCH_HardTestReport.FileType = "T";
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReport(newCH_HardTestReport);
                            // The joint that opens a header gets the header's TestDate written
                            // back. Later joints under the same header get the current time
                            // instead (see the else branch).
                            BLL.HJGL_PW_JointInfoService.WriteBackHardTrustDate(JOT_ID, newCH_HardTestReport.TestDate);
                        }
                        else
                        {
                            TestCount = TestCount + 1;
                            BLL.HJGL_PW_JointInfoService.WriteBackHardTrustDate(JOT_ID, DateTime.Now);
                        }
                        #endregion

                        #region 生成明细记录
                        // These rows link to the open header through HardTestReportId. A plain
                        // joint gets two: "焊缝" with SortIndex 1 and "热影响区" with SortIndex 2.
                        // is1338 adds "热影响区" with SortIndex 5, DL adds "母材" with SortIndex 6, and
                        // both together add "母材" with SortIndex 7. A DL joint with two different
                        // steels therefore gets five linked rows.
                        HJGL_CH_HardTestReportItem itemTest1 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            HardTestReportId = HardTestReportId,
                            JOT_ID = JOT_ID,
                            TestPart = "焊缝",//默认是焊缝
                            SortIndex = 1,
                            IsShow = true,
                            HotProessTrustId = HotProessTrustId
                        };
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest1);

                        HJGL_CH_HardTestReportItem itemTest2 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            HardTestReportId = HardTestReportId,
                            JOT_ID = JOT_ID,
                            TestPart = "热影响区",//默认是热影响区
                            SortIndex = 2,
                            IsShow = true,
                            HotProessTrustId = HotProessTrustId,
                        };
                        // For mixed steels, the first steel's code goes into Remark; rows with
                        // SortIndex 5 and 7 carry the second steel's code.
                        if (is1338)
                        {
                            itemTest2.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                        }
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest2);
                        if (is1338)
                        {
                            Model.HJGL_CH_HardTestReportItem itemTest4 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                HardTestReportId = HardTestReportId,
                                JOT_ID = JOT_ID,
                                TestPart = "热影响区",//默认是热影响区
                                SortIndex = 5,
                                IsShow = true,
                                HotProessTrustId = HotProessTrustId,
                                Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                            };
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest4);
                        }
                        if (DL)
                        {
                            Model.HJGL_CH_HardTestReportItem itemTest3 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                HardTestReportId = HardTestReportId,
                                JOT_ID = JOT_ID,
                                TestPart = "母材",//默认是母材
                                SortIndex = 6,
                                IsShow = true,
                                HotProessTrustId = HotProessTrustId
                            };
                            if (is1338)
                            {
                                itemTest3.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                            }
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest3);
                            if (is1338)
                            {
                                Model.HJGL_CH_HardTestReportItem itemTest5 = new Model.HJGL_CH_HardTestReportItem()
                                {
                                    HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                    HardTestReportId = HardTestReportId,
                                    JOT_ID = JOT_ID,
                                    TestPart = "母材",//默认是母材
                                    SortIndex = 7,
                                    IsShow = true,
                                    HotProessTrustId = HotProessTrustId,
                                    Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                                };
                                BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest5);
                            }
                        }

                        // The rows from here on set no HardTestReportId. Each test part is written
                        // three times: with IsShow true, with IsShow false, and with IsShow left
                        // unset. A plain joint gets six such rows, and DL plus is1338 raise this
                        // to fifteen. Together with the linked rows, that makes 8 to 20 rows per
                        // joint.
                        HJGL_CH_HardTestReportItem itemTest6 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "焊缝",
                            SortIndex = 1,
                            IsShow = true,
                            HotProessTrustId = HotProessTrustId
                        };
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest6);

                        HJGL_CH_HardTestReportItem itemTest7 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "焊缝",
                            SortIndex = 1,
                            IsShow = false,
                            HotProessTrustId = HotProessTrustId
                        };
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest7);

                        HJGL_CH_HardTestReportItem itemTest8 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "焊缝",
                            SortIndex = 1,
                            HotProessTrustId = HotProessTrustId
                        };
                        if (is1338)
                        {
                            itemTest8.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                        }
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest8);

                        HJGL_CH_HardTestReportItem itemTest9 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "热影响区",
                            SortIndex = 2,
                            IsShow = true,
                            HotProessTrustId = HotProessTrustId
                        };
                        if (is1338)
                        {
                            itemTest9.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                        }
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest9);

                        HJGL_CH_HardTestReportItem itemTest10 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "热影响区",
                            SortIndex = 2,
                            IsShow = false,
                            HotProessTrustId = HotProessTrustId
                        };
                        if (is1338)
                        {
                            itemTest10.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                        }
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest10);

                        HJGL_CH_HardTestReportItem itemTest11 = new Model.HJGL_CH_HardTestReportItem()
                        {
                            HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                            JOT_ID = JOT_ID,
                            TestPart = "热影响区",
                            SortIndex = 2,
                            HotProessTrustId = HotProessTrustId
                        };
                        if (is1338)
                        {
                            itemTest11.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                        }
                        BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest11);

                        // The second steel's "热影响区" triple with SortIndex 5 is written only for
                        // mixed steels, and its Remark is always the second steel's code.
                        if (is1338)
                        {
                            Model.HJGL_CH_HardTestReportItem itemTest12 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "热影响区",
                                SortIndex = 5,
                                IsShow = true,
                                HotProessTrustId = HotProessTrustId,
                                Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                            };
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest12);
                            Model.HJGL_CH_HardTestReportItem itemTest13 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "热影响区",
                                SortIndex = 5,
                                IsShow = false,
                                HotProessTrustId = HotProessTrustId,
                                Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                            };
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest13);
                            Model.HJGL_CH_HardTestReportItem itemTest14 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "热影响区",
                                SortIndex = 5,
                                HotProessTrustId = HotProessTrustId,
                                Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                            };
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest14);
                        }
                        // The "母材" triple with SortIndex 6 needs DL. The second steel's triple
                        // with SortIndex 7 needs both DL and is1338.
                        if (DL)
                        {
                            Model.HJGL_CH_HardTestReportItem itemTest15 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "母材",
                                SortIndex = 6,
                                IsShow = true,
                                HotProessTrustId = HotProessTrustId
                            };
                            if (is1338)
                            {
                                itemTest15.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                            }
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest15);
                            Model.HJGL_CH_HardTestReportItem itemTest16 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "母材",
                                SortIndex = 6,
                                IsShow = false,
                                HotProessTrustId = HotProessTrustId
                            };
                            if (is1338)
                            {
                                itemTest16.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                            }
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest16);
                            Model.HJGL_CH_HardTestReportItem itemTest17 = new Model.HJGL_CH_HardTestReportItem()
                            {
                                HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                JOT_ID = JOT_ID,
                                TestPart = "母材",
                                SortIndex = 6,
                                HotProessTrustId = HotProessTrustId
                            };
                            if (is1338)
                            {
                                itemTest17.Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID).STE_Code;
                            }
                            BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest17);
                            if (is1338)
                            {
                                Model.HJGL_CH_HardTestReportItem itemTest18 = new Model.HJGL_CH_HardTestReportItem()
                                {
                                    HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                    JOT_ID = JOT_ID,
                                    TestPart = "母材",
                                    SortIndex = 7,
                                    IsShow = true,
                                    HotProessTrustId = HotProessTrustId,
                                    Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                                };
                                BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest18);
                                Model.HJGL_CH_HardTestReportItem itemTest19 = new Model.HJGL_CH_HardTestReportItem()
                                {
                                    HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                    JOT_ID = JOT_ID,
                                    TestPart = "母材",
                                    SortIndex = 7,
                                    IsShow = false,
                                    HotProessTrustId = HotProessTrustId,
                                    Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                                };
                                BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest19);
                                Model.HJGL_CH_HardTestReportItem itemTest20 = new Model.HJGL_CH_HardTestReportItem()
                                {
                                    HardTestReportItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestReportItem)),
                                    JOT_ID = JOT_ID,
                                    TestPart = "母材",
                                    SortIndex = 7,
                                    HotProessTrustId = HotProessTrustId,
                                    Remark = BLL.HJGL_MaterialService.GetSteelBySteID(jointInfo.STE_ID2).STE_Code
                                };
                                BLL.HJGL_CH_HardTestReportService.AddCH_HardTestReportItem(itemTest20);
                            }
                        }
                        #endregion
                    }
                }
                // The loop only closes a header when the ISO changes, so the last open header is
                // closed here. If every key was skipped, no header was opened and the lookup finds
                // nothing to update.
                ht = BLL.HJGL_CH_HardTestReportService.GetCH_HardTestReportByID(HardTestReportId);
                if (ht != null)
                {
                    ht.HotProessState = "消应力热处理";
                    ht.TestCount = TestCount;
                    BLL.HJGL_CH_HardTestReportService.UpdateCH_HardTestReport(ht);
                }
                // The log entry and the success notice appear even when no rows were written, for
                // example when SelectList is empty.
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId,this.CurrUser.UserId, "生成硬度检测记录！");
                ShowNotify("成功生成硬度检测记录！", MessageBoxIcon.Success);
                // Rebinding drops the joints that just received report items, because the grid
                // query excludes any joint and trust pair that already has one.
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Tree点击事件
        /// <summary>
        /// Tree点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Loads the ISO numbers of the clicked project. Re-adding the placeholder and
            // selecting "null" makes BindGrid skip the ISO filter.
            var iso = BLL.Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == this.tvControlItem.SelectedNodeID).Select(x => new { x.ISO_ID, x.ISO_IsoNo }).Distinct();
            this.drpIsoNo.Items.Clear();
            this.drpIsoNo.DataSource = iso;
            this.drpIsoNo.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);
            this.drpIsoNo.SelectedValue = "null";

            // Clears both the remembered keys and the on-page ticks before binding. BindGrid
            // begins by merging the ticked rows, so without this the previous project's selection
            // would be carried into the new list.
            this.SelectList.Clear();
            Grid1.SelectedRowIndexArray = new int[0];
            this.BindGrid();
        }
        #endregion

        #region 事件
        /// <summary>
        /// Discards the remembered and on-page selection before rebinding, as a node click does, so
        /// ticks made under the earlier filter are not merged in.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.SelectList.Clear();
            Grid1.SelectedRowIndexArray = new int[0];
            BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Remembers what was ticked on the page being left before the grid is rebound and its
            // selection is lost, and forgets rows of that page that are no longer ticked.
            // Duplicates are tolerated here and removed at generation time.
            int[] rowindex = Grid1.SelectedRowIndexArray;
            for (int r = 0; r < Grid1.DataKeys.Count; r++)
            {
                string pageKey = Grid1.DataKeys[r][0]?.ToString() + "," + Grid1.DataKeys[r][1]?.ToString();
                SelectList.RemoveAll(x => x == pageKey);
            }
            foreach (int i in rowindex)
            {
                SelectList.Add(Grid1.DataKeys[i][0]?.ToString() + "," + Grid1.DataKeys[i][1]?.ToString());
            }
            // Returns one row per heat-treatment item of type "4" with a non-empty RecordChartNo
            // and no hardness report item for the same joint and trust. The displayed joint number
            // appends the repair mark of the first matching trust item's repair record and the
            // hardness repair mark. WED_Code joins both welders with "/" when they differ.
            // STE_Code gives "X/Y" for two different steels, "X" for the same steel twice, and
            // whichever code exists otherwise.
            string strSql = @"select distinct ISO_IsoNo,JointInfo.JOT_JointNo+
	  ISNULL((SELECT TOP 1 RepairMark FROM dbo.HJGL_CH_HotProessTrustItem TrustItem
	   LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS record ON record.RepairItemRecordId=TrustItem.TrustItemID
	   WHERE TrustItem.JOT_ID=Item.JOT_ID AND TrustItem.HotProessTrustId=Item.HotProessTrustId),'')+
	  ISNULL(hti.HardRepairMark,'') AS JOT_JointNo,Item.JOT_ID,Item.HotProessTrustId,JOT_Dia,JOT_Sch,JOT_WeldDate,JOT_JointAttribute,WME_Name,JOT_Location,
(CASE WHEN JointInfo.JOT_CellWelder!=JointInfo.JOT_FloorWelder THEN Welder1.WED_Code+'/'+Welder2.WED_Code ELSE Welder1.WED_Code END) AS WED_Code,
(CASE WHEN Steel.STE_Code IS NOT NULL AND Steel2.STE_Code IS NOT NULL and Steel.STE_Code!=Steel2.STE_Code
                                      THEN Steel.STE_Code + '/' + Steel2.STE_Code
                                      WHEN Steel.STE_Code IS NOT NULL THEN Steel.STE_Code
                                      ELSE ISNULL(Steel2.STE_Code,'') END) AS STE_Code --材质
 from dbo.HJGL_HotProessItem Item
LEFT JOIN HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = Item.JOT_ID
LEFT JOIN HJGL_CH_HotProessTrustItem AS hti ON hti.JOT_ID = Item.JOT_ID
LEFT JOIN HJGL_BS_Steel AS Steel ON Steel.STE_ID=JointInfo.STE_ID
LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID=JointInfo.STE_ID2
left join HJGL_BS_WeldMethod AS WeldMethod on WeldMethod.WME_ID=JointInfo.WME_ID
LEFT JOIN HJGL_PW_IsoInfo AS iso ON JointInfo.ISO_ID = iso.ISO_ID
LEFT JOIN HJGL_BS_IsoClass AS IsoClass ON IsoClass.ISC_ID =iso.ISC_ID
LEFT JOIN HJGL_BS_Service AS Ser ON Ser.SER_ID = iso.SER_ID
LEFT JOIN HJGL_BS_Welder AS Welder1 ON Welder1.WED_ID = JointInfo.JOT_CellWelder
LEFT JOIN HJGL_BS_Welder AS Welder2 ON Welder2.WED_ID = JointInfo.JOT_FloorWelder
LEFT JOIN HJGL_BO_WeldReportMain AS WeldReportMain on WeldReportMain.DReportID=JointInfo.DReportID
where JointInfo.ProjectId=@ProjectId and RecordChartNo is not null and RecordChartNo!='' and Item.ProessTypes='4'
and (select count(*) from HJGL_CH_HardTestReportItem rItem where rItem.JOT_ID=Item.JOT_ID and rItem.HotProessTrustId=Item.HotProessTrustId)=0";

            // Both values are passed as parameters. ProjectId comes from the selected tree node,
            // and the ISO condition is appended only when drpIsoNo holds a real choice.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            if (this.drpIsoNo.SelectedValue != "null")
            {
                strSql += " AND JointInfo.ISO_ID = @IsoId";
                listStr.Add(new SqlParameter("@IsoId", this.drpIsoNo.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before the grid's filters and paging are
            // applied. GetPagedDataTable then cuts out the rows for the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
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
            // Rebinding first folds the ticks of the page being left into SelectList, which is
            // what keeps selections across pages.
            BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is taken directly from the dropdown value, and the grid is rebound at
            // that size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also goes through BindGrid, so the current ticks are saved before the rows
            // are reordered.
            BindGrid();
        }
        #endregion
    }
}
