/*
 * Lists repair records for welded joints in a grid and lets the user raise or cancel repair
 * inspection trusts for them. On first load the page fills the closed-project filter, the project
 * checklist and a project tree. BindGrid then runs one SQL query scoped by the selected tree node
 * or the user's project list, pages the result in memory, and overwrites status cells on each
 * visible row from further per-row lookups. btnSave finds or creates a HJGL_CH_Repair header keyed
 * by batch, ISO, NDT and trust item, then adds a HJGL_CH_RepairItem for each ticked row. btnSave2
 * deletes the items of unticked rows, and deletes the header when its last item goes; both
 * handlers write TrustRemark for every merged row and rebind the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class RepairItemRecordTrust : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request; on postbacks the event handlers below
            // rebuild the tree or rebind the grid from the controls' current state.
            if (!IsPostBack)
            {
                // Keeps the page-size selector in step with the grid's configured page size, so
                // ddlPageSize_SelectedIndexChanged starts from the same value.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //是否关闭-初始化数据源
                drpIsProjectClosed.DataTextField = "Text";
                drpIsProjectClosed.DataValueField = "Value";
                drpIsProjectClosed.DataSource = BLL.DropListService.IsTrueOrFalseDrpList();
                drpIsProjectClosed.DataBind();
                // The please-select entry is added after binding. The default "False" is then
                // passed as the state argument to GetProjectListByUserIdAndState, so it decides
                // which projects the checklist and tree show on first load.
                BLL.Funs.FineUIPleaseSelect(drpIsProjectClosed);
                drpIsProjectClosed.SelectedValue = "False";

                // The same project query runs again in InitTreeMenu and
                // drpIsProjectClosed_SelectedIndexChanged; the checklist and the tree are each
                // built from their own call.
                var ProjectData = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, drpIsProjectClosed.SelectedValue, "1");
                this.RadioButtonList1.DataTextField = "ProjectCode";
                this.RadioButtonList1.DataValueField = "ProjectId";
                this.RadioButtonList1.DataSource = ProjectData;
                this.RadioButtonList1.DataBind();
                // The tree is built before the grid is bound. With no tree node selected, BindGrid
                // falls back to the gly or user-wide project scope.
                InitTreeMenu();      
                BindGrid();
            }
        }

        /// <summary>
        /// 加载树形控件
        /// </summary>
        private void InitTreeMenu()
        {
            // Existing nodes are cleared first, so repeated calls from the filter handlers do not
            // add the project nodes twice.
            this.tvControlItem.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "项目";
            root.ToolTip = "项目";
            // The root gets id "0" and is not set to raise click events, so only project nodes
            // trigger tvControlItem_NodeCommand.
            root.NodeID = "0";
            root.Expanded = true;
            this.tvControlItem.Nodes.Add(root);

            // DropDownBox1 holds the project ids picked in the checklist. Joined with '|' they
            // form one string that the filter below searches; with nothing picked the string is
            // empty.
            string selectProjectIds = string.Join("|", this.DropDownBox1.Values);
            var ProjectData = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, drpIsProjectClosed.SelectedValue, "1");
            // The filter applies only when the joined text is longer than six characters;
            // otherwise every project from the state query is listed. Each ProjectId is tested as
            // a substring of the joined text, not compared id by id.
            if (selectProjectIds.Length > 6)
            {
                ProjectData = ProjectData.Where(x => selectProjectIds.Contains(x.ProjectId)).ToList();
            }
            foreach (var project in ProjectData)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = project.ProjectCode;
                newNode.NodeID = project.ProjectId;
                // The node id is the ProjectId, which BindGrid reads back through SelectedNodeID
                // to scope the query.
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = project.ProjectName;
                newNode.CommandName = "项目名称";
                root.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // All filters are read from the controls inside BindGrid, so rebinding is enough to
            // show the clicked project's records.
            this.BindGrid();
        }
        #endregion

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Fetched on every call but used only by the last scope branch below, where it is
            // searched with CHARINDEX.
            var strProjectId = BLL.Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId, "1");
            // Returns one row per repair item record, left-joined to its project, drawing, joint,
            // weld method, steel, both welders, batch, and any repair item and repair header.
            // Because every join is a left join, records without a repair item still appear, with
            // null repair columns. IsWeld becomes the text 'True' or 'False', and "where 1=1" lets
            // every filter below start with AND.
            string strSql = @"SELECT Record.RepairItemRecordId,Record.ProjectId,Record.ISO_ID,Record.JOT_ID,
                                     Record.FilmNum,Record.TrustItemID,Record.BatchId,Record.RepairMark,Record.DefectNature,
                                     Record.IsWeld,Record.JOT_CellWelder,Record.JOT_FloorWelder,Record.WeldDate,
                                     Record.ConstructionPerson,Record.ConfirmDate,Record.FeedbackDate,Record.NDT_ID,
                                     Record.IsPrint,Record.PrintMan,Record.PrintDate,Record.TrustRemark,Project.ProjectCode,
                                     IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo,WeldMethod.WME_Name,Steel.STE_Code,
                                     CASE Record.IsWeld WHEN 1 THEN 'True' ELSE 'False' END AS IsWeldStr,
                                     CONVERT(FLOAT,JointInfo.JOT_Dia) AS JOT_Dia,JointInfo.JOT_PrepareTemp,
                                     CellWelder.WED_Code AS CellWelderCode,FloorWelder.WED_Code AS FloorWelderCode,
                                     Batch.BatchCode,RepairItem.ExtendedNum, RepairItem.CheckPlace,RepairItem.Remark,     
                                     RepairItem.CheckPerson,Repair.RepairTrustDate,Repair.CH_RepairNo,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                                FROM dbo.HJGL_CH_RepairItemRecord AS Record
                                LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId=Record.ProjectId
                                LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON Record.ISO_ID = IsoInfo.ISO_ID
                                LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = Record.JOT_ID
                                LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID = JointInfo.WME_ID
                                LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID=JointInfo.STE_ID
                                LEFT JOIN dbo.HJGL_BS_Welder AS CellWelder ON CellWelder.WED_ID=Record.JOT_CellWelder
                                LEFT JOIN dbo.HJGL_BS_Welder AS FloorWelder ON FloorWelder.WED_ID=Record.JOT_FloorWelder
                                LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Batch.BatchId=Record.BatchId
                                LEFT JOIN dbo.HJGL_CH_RepairItem AS RepairItem ON RepairItem.RepairItemRecordId=Record.RepairItemRecordId
                                LEFT JOIN dbo.HJGL_CH_Repair AS Repair ON Repair.CH_RepairID=RepairItem.CH_RepairID
                                where 1=1";
            // The project filter value goes in as the @ProjectId parameter rather than being
            // concatenated into the SQL text.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Scope is chosen in priority order: a selected tree node first, then the account
            // "gly" with its login project, otherwise every project in strProjectId.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND Record.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else if (CurrUser.Account == "gly")
            {
                strSql += " AND Record.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }
            else
            {
                // CHARINDEX is greater than zero when the record's ProjectId occurs anywhere
                // inside the id string, so membership is tested by substring position.
                strSql += " AND CHARINDEX(Record.ProjectId,@ProjectId)>0 ";
                listStr.Add(new SqlParameter("@ProjectId", strProjectId));
            }
            // Value "0" keeps only records with no repair item and "1" only records that have one;
            // any other value adds no trust filter.
            if (this.rblIsTrust.SelectedValue == "0")
            {
                strSql += " AND RepairItem.CH_RepairItemId IS NULL ";
            }
            else if (this.rblIsTrust.SelectedValue == "1")
            {
                strSql += " AND RepairItem.CH_RepairItemId IS NOT NULL ";
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The whole result is loaded and then paged in memory. RecordCount takes the full row
            // count before GetPagedDataTable cuts out the current page, so 45 matching rows give
            // RecordCount 45 whatever the page size.
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = table.Rows.Count;
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();

            // These are deferred LINQ queries on Funs.DB. Each FirstOrDefault in the loop runs its
            // own database query, so every visible row costs several round trips.
            var reapirData = from x in Funs.DB.HJGL_CH_Repair select x;
            var itemData = from x in Funs.DB.HJGL_CH_RepairItem select x;
            var qualityRatingData = from x in Funs.DB.HJGL_View_CH_RepairItemRecord select x;
            // Only rows on the current page are visited. Values are overwritten by position, so
            // these indexes must match the column order in the markup.
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                string repairItemRecordId = Grid1.Rows[i].DataKeys[0].ToString();
                // Rows with no match in HJGL_View_CH_RepairItemRecord keep the values they were
                // bound with.
                var recordItem = qualityRatingData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                if (recordItem != null)
                {
                    var repairItem = itemData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                    if (repairItem != null)
                    {
                        var reapir = reapirData.FirstOrDefault(x => x.TrustItemID == recordItem.TrustItemID);
                        // An existing repair item sets position 11 to "True". The header is then
                        // looked up by the record's TrustItemID, and if found, its trust date
                        // formatted yyyy-MM-dd goes to position 24 and its repair number to
                        // position 26.
                        Grid1.Rows[i].Values[11] = "True";
                        if (reapir != null)
                        {
                            Grid1.Rows[i].Values[24] = string.Format("{0:yyyy-MM-dd}", reapir.RepairTrustDate);
                            Grid1.Rows[i].Values[26] = reapir.CH_RepairNo;
                        }
                    }
                    //  热处理委托
                    var jotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(recordItem.JOT_ID);
                    // Heat-treatment status is worked out only when the joint's ProessTypes is
                    // non-empty; otherwise positions 13, 16 and 17 keep their bound values.
                    if (!string.IsNullOrEmpty(jotInfo.ProessTypes))
                    {
                        bool isTrust = true;
                        // Heat-treatment trust items for this joint are joined to repair records
                        // through TrustItemID = RepairItemRecordId. They are limited to records
                        // that share this record's TrustItemID and ordered newest first.
                        var hotItems = from x in Funs.DB.HJGL_CH_HotProessTrustItem
                                       join y in Funs.DB.HJGL_CH_RepairItemRecord on x.TrustItemID equals y.RepairItemRecordId
                                       where x.JOT_ID == recordItem.JOT_ID && y.TrustItemID == recordItem.TrustItemID
                                       orderby x.TrustDate descending
                                       select x;
                        // Any matching item sets position 13. isTrust stays true only if every
                        // item has a result row with IsOK true; a missing result or one not OK
                        // stops the loop. For example, two items where the first is OK and the
                        // second has no result give false. True sets position 16, false sets 17,
                        // and no items at all also give 17.
                        if (hotItems.Count() > 0)
                        {
                            Grid1.Rows[i].Values[13] = "True";
                            foreach (var hotItem in hotItems)
                            {
                                var hotResult = Funs.DB.HJGL_CH_HotProessResult.Where(x => x.HotProessTrustId == hotItem.HotProessTrustId
                                    && x.JOT_ID == hotItem.JOT_ID && x.ProessTypes == hotItem.ProessTypes).FirstOrDefault();
                                if (hotResult != null)
                                {
                                    if (hotResult.IsOK != true)
                                    {
                                        isTrust = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    isTrust = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            isTrust = false;
                        }
                        if (isTrust)
                        {
                            Grid1.Rows[i].Values[16] = "True";
                        }
                        else
                        {
                            Grid1.Rows[i].Values[17] = "True";
                        }
                    }
                    // 检测委托 MT PT
                    var mtTrustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(recordItem.TrustItemID);
                    var ptTrustItem = BLL.HJGL_RepairItemService.GetRepairItemByID(recordItem.TrustItemID);
                    // The record's TrustItemID is looked up both as a trust item and as a repair
                    // item, and the trust item wins when both exist. State "2" sets position 18
                    // and any other state sets position 20; if neither lookup finds anything, both
                    // positions keep their bound values.
                    if (mtTrustItem != null)
                    {
                        if (mtTrustItem.States != "2")
                        {
                            Grid1.Rows[i].Values[20] = "True";
                        }
                        else
                        {
                            Grid1.Rows[i].Values[18] = "True";
                        }
                    }
                    else if (ptTrustItem != null)
                    {
                        if (ptTrustItem.States != "2")
                        {
                            Grid1.Rows[i].Values[20] = "True";
                        }
                        else
                        {
                            Grid1.Rows[i].Values[18] = "True";
                        }
                    }
                    // The check person from the view replaces position 27 only when it is not
                    // empty.
                    if (!string.IsNullOrEmpty(recordItem.CheckPerson))
                    {
                        Grid1.Rows[i].Values[27] = recordItem.CheckPerson;
                    }
                }
            }
        }
        #endregion

        #region 分页选择下拉改变和 页索引改变事件
        /// <summary>
        /// 文本框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // All filter inputs are read inside BindGrid, so a plain rebind applies the changed
            // text.
            BindGrid();
        }

        ///翻页
        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding reruns the full query and cuts out the page the grid now points at.
            BindGrid();
        }
        ///排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds with the current filters; the handler does not read the sort arguments
            // itself.
            BindGrid();
        }

        #endregion

        #region 行点击事件
        /// <summary>
        /// 分页下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set before BindGrid runs, because paging inside BindGrid reads
            // Grid1.PageSize.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 项目切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its rows until a node click or another
            // handler rebinds it.
            InitTreeMenu();
        }

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The row's first data key is its RepairItemRecordId, and the record is loaded before
            // the command name is checked.
            string rowID = Grid1.DataKeys[e.RowIndex][0].ToString();
            var model = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(rowID);
            // Ticking the checkbox on a record whose IsWeld is not true shows a warning that the
            // film is not yet welded and clears the tick. This keeps unwelded records out of the
            // rows that btnSave turns into repair trusts.
            if (e.CommandName == "CheckBox1")
            {
                var checkBox = (CheckBoxField)Grid1.FindColumn(e.ColumnIndex);
                bool isChecked = checkBox.GetCheckedState(e.RowIndex);
                if (isChecked)
                {
                    if (model.IsWeld != true)
                    {
                        Alert.ShowInTop("该片尚未焊接完毕，无法进行返修委托！", MessageBoxIcon.Warning);
                        checkBox.SetCheckedState(e.RowIndex, false);
                    }
                }
            }
            // Printing opens the repair notice page in Window2 with the record id in the query
            // string, but only when the record exists.
            if (e.CommandName == "print")
            {
                if (model != null)
                {
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../RepairManage/RepairNoticePrint.aspx?repairItemRecordId={0}", rowID, "编辑 - ")));
                }
            }
        }

        /// <summary>
        /// 变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Runs once per bound row and queries the database for each one. The joint-number cell
            // gets the "color" CSS class when any repair record of the same joint is referenced by
            // a batch detail's ToRepairId.
            bool isOwn = false;
            string repairItemRecordId = Grid1.DataKeys[e.RowIndex][0].ToString();
            var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId);
            // Every repair record on the same JOT_ID, this one included, is checked. The loop
            // stops at the first record found in HJGL_BO_BatchDetail.
            var repairItemRecords = Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.JOT_ID == repairItemRecord.JOT_ID);
            foreach (var item in repairItemRecords)
            {
                var rq = from x in Funs.DB.HJGL_BO_BatchDetail
                         where x.ToRepairId == item.RepairItemRecordId
                         select x;
                if (rq.Count() > 0)
                {
                    isOwn = true;
                    break;
                }
            }
            // The column is looked up by its name, so the name JOT_JointNo here must match the
            // column in the markup.
            RenderField field = Grid1.FindColumn("JOT_JointNo") as RenderField;
            if (isOwn)
            {
                e.CellCssClasses[field.ColumnIndex] = "color";
            }
        }
        #endregion

        #region 按钮事件

        /// <summary>
        /// Proceeds only if the user holds the "提交" button permission for this page's menu key;
        /// otherwise an alert is shown. CommitChanges runs before GetMergedData so that edits in
        /// the grid's text boxes appear in each row's values.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "58676138-53A1-4CB7-A0D3-87EE24243E96", "提交"))
            {
                // Deferred queries; each lookup by RepairItemRecordId below is a separate database
                // call.
                var ori_reapirData = from x in Funs.DB.HJGL_View_CH_RepairItemRecord select x;
                var itemData = from x in Funs.DB.HJGL_CH_RepairItem select x;
                Grid1.CommitChanges();
                var gridData = Grid1.GetMergedData();
                foreach (var item in gridData)
                {
                    int rowIndex = item.Value<int>("index");
                    var values = item.Value<JObject>("values");
                    string repairItemRecordId = Grid1.DataKeys[rowIndex][0].ToString();
                    var qualityRatingData = ori_reapirData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                    // The IsRepairTrust checkbox decides the branch. Ticked rows get a repair item
                    // created or updated; unticked rows only have their remark saved here, and
                    // removal is left to btnSave2.
                    CheckBoxField box = (CheckBoxField)Grid1.FindColumn("IsRepairTrust");
                    bool isChecked = box.GetCheckedState(rowIndex);
                    if (isChecked)
                    {
                        var repairItem = itemData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                        // A new item is added only when none exists for this RepairItemRecordId,
                        // so saving an already trusted row again updates it instead of adding a
                        // second item.
                        if (repairItem == null)
                        {
                            // 判断该批次下，该检测方式，委托单位的委托单是否存在
                            var repair = Funs.DB.HJGL_CH_Repair.Where(x => x.BatchId == qualityRatingData.BatchId && x.ISO_ID == qualityRatingData.ISO_ID && x.NDT_ID == qualityRatingData.NDT_ID && x.TrustItemID == qualityRatingData.TrustItemID);
                            // If no header exists for this batch, ISO, NDT type and trust item, a
                            // new header and its first item are created. Otherwise the item is
                            // attached to the first existing header, so rows sharing those four
                            // keys end up on one header.
                            if (repair.Count() == 0)
                            {
                                // These lookups feed the trust unit, installation, weld method,
                                // slope type, grade and number prefix of the new header.
                                var isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(qualityRatingData.ISO_ID);
                                var jotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(qualityRatingData.JOT_ID);
                                var weldControl = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(isoInfo.ISC_ID, isoInfo.ISO_Executive);
                                var ndtType = BLL.HJGL_TestingService.GetTestingByTestingId(qualityRatingData.NDT_ID);
                                #region 生成检测委托单
                                Model.HJGL_CH_Repair repairNew = new Model.HJGL_CH_Repair();
                                // The header id comes from SQLHelper.GetNewID and is reused below
                                // as the item's CH_RepairID, so the header has to be built first.
                                repairNew.CH_RepairID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Repair));
                                repairNew.ProjectId = qualityRatingData.ProjectId;
                                repairNew.TrustItemID = qualityRatingData.TrustItemID;
                                repairNew.ISO_ID = qualityRatingData.ISO_ID;
                                repairNew.JOT_ID = qualityRatingData.JOT_ID;
                                repairNew.NDT_ID = qualityRatingData.NDT_ID;
                                repairNew.CH_TrustUnit = isoInfo.BSU_ID;
                                repairNew.InstallationId = jotInfo.InstallationId;
                                // Trust type is "1" when the view record has no ExtendedNum and
                                // "2" when it has one.
                                if (string.IsNullOrEmpty(qualityRatingData.ExtendedNum))
                                {
                                    repairNew.CH_TrustType = "1";
                                }
                                else
                                {
                                    repairNew.CH_TrustType = "2";
                                }
                                repairNew.CH_ItemName = isoInfo.ISO_IsoNo;
                                repairNew.CH_Tabler = this.CurrUser.UserId;
                                repairNew.RepairTrustDate = System.DateTime.Now;
                                repairNew.BatchId = qualityRatingData.BatchId;
                                // The stored procedure SpGetNewCodeByProjectId produces the next
                                // CH_RepairNo for the project, using the NDT code plus "-R-" as
                                // prefix. For NDT code "RT" the number starts with "RT-R-".
                                repairNew.CH_RepairNo = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_Repair", "CH_RepairNo", qualityRatingData.ProjectId, ndtType.NDT_Code + "-R-");
                                repairNew.CH_WeldMethod = jotInfo.WME_ID;
                                repairNew.CH_SlopeType = jotInfo.JST_ID;
                                repairNew.CH_NDTCriteria = "NB/T47013-2015";
                                // The accept grade is set only when a weld control exists. RT
                                // looks up Joty_Level and every other method looks up
                                // Joty_C_Level. A grade text not present in the list leaves the
                                // grade unset.
                                if (weldControl != null)
                                {
                                    if (ndtType.NDT_Code == "RT")
                                    {
                                        repairNew.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level)?.Value;
                                    }
                                    else
                                    {
                                        repairNew.CH_AcceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level)?.Value;
                                    }
                                }
                                // The header is saved before the item is created, so the item
                                // points at a stored CH_RepairID.
                                BLL.HJGL_RepairService.AddCH_Repair(repairNew);
                                #endregion
                                #region 生成检查项
                                Model.HJGL_CH_RepairItem newRepairItem = new Model.HJGL_CH_RepairItem();
                                newRepairItem.CH_RepairItemId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
                                newRepairItem.CH_RepairID = repairNew.CH_RepairID;
                                newRepairItem.JOT_ID = qualityRatingData.JOT_ID;
                                newRepairItem.DefectNature = qualityRatingData.DefectNature;
                                newRepairItem.FilmNum = qualityRatingData.FilmNum;
                                // New items always start in State_1; btnSave2 decides whether an
                                // item can still be removed by looking for a
                                // HJGL_BO_QualityRatingRepair row, not by reading this state.
                                newRepairItem.States = BLL.Const.State_1;
                                // ExtendedNum is taken from the text of the row's lbExtendedNum
                                // label, not from the view record.
                                System.Web.UI.WebControls.Label lbExtendedNum = (System.Web.UI.WebControls.Label)Grid1.Rows[rowIndex].FindControl("lbExtendedNum");
                                newRepairItem.ExtendedNum = lbExtendedNum.Text;
                                newRepairItem.CheckPlace = values.Value<string>("CheckPlace");
                                // An empty CheckPerson cell falls back to the current user's name.
                                if (!string.IsNullOrEmpty(values.Value<string>("CheckPerson")))
                                {
                                    newRepairItem.CheckPerson = values.Value<string>("CheckPerson");
                                }
                                else
                                {
                                    newRepairItem.CheckPerson = this.CurrUser.UserName;
                                }
                                newRepairItem.RepairItemRecordId = qualityRatingData.RepairItemRecordId;
                                BLL.HJGL_RepairItemService.AddCH_RepairItem(newRepairItem);
                                #endregion
                            }
                            else
                            {
                                // Builds the same item as the branch above, but attaches it to the
                                // first header that already matches the four keys.
                                Model.HJGL_CH_RepairItem newRepairItem = new Model.HJGL_CH_RepairItem();
                                newRepairItem.CH_RepairItemId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
                                newRepairItem.CH_RepairID = repair.First().CH_RepairID;
                                newRepairItem.JOT_ID = qualityRatingData.JOT_ID;
                                newRepairItem.DefectNature = qualityRatingData.DefectNature;
                                newRepairItem.FilmNum = qualityRatingData.FilmNum;
                                newRepairItem.States = BLL.Const.State_1;
                                System.Web.UI.WebControls.Label lbExtendedNum = (System.Web.UI.WebControls.Label)Grid1.Rows[rowIndex].FindControl("lbExtendedNum");
                                newRepairItem.ExtendedNum = lbExtendedNum.Text;
                                newRepairItem.CheckPlace = values.Value<string>("CheckPlace");
                                if (!string.IsNullOrEmpty(values.Value<string>("CheckPerson")))
                                {
                                    newRepairItem.CheckPerson = values.Value<string>("CheckPerson");
                                }
                                else
                                {
                                    newRepairItem.CheckPerson = this.CurrUser.UserName;
                                }
                                newRepairItem.RepairItemRecordId = qualityRatingData.RepairItemRecordId;
                                BLL.HJGL_RepairItemService.AddCH_RepairItem(newRepairItem);
                            }
                        }
                        else
                        {
                            // An existing item only has its check place and check person
                            // refreshed. The item was loaded through Funs.DB, and SubmitChanges on
                            // Funs.DB writes the change.
                            repairItem.CheckPlace = values.Value<string>("CheckPlace");
                            repairItem.CheckPlace = values.Value<string>("CheckPlace");
                            if (!string.IsNullOrEmpty(values.Value<string>("CheckPerson")))
                            {
                                repairItem.CheckPerson = values.Value<string>("CheckPerson");
                            }
                            else
                            {
                                repairItem.CheckPerson = this.CurrUser.UserName;
                            }
                            Funs.DB.SubmitChanges();
                        }
                    }

                    // 修改返修登记表备注
                    var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId);
                    // The remark is saved for every merged row, ticked or not, after any item work
                    // for that row.
                    repairItemRecord.TrustRemark = values.Value<string>("TrustRemark");
                    BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(repairItemRecord);
                }
                // The grid is rebound only after all rows are handled, so new repair numbers and
                // status cells show together.
                ShowNotify("提交成功!", MessageBoxIcon.Success);
                BindGrid();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 批量取消委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        protected void btnSave2_Click(object sender, EventArgs e)
        {
            // Uses the same "提交" permission key as btnSave.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "58676138-53A1-4CB7-A0D3-87EE24243E96", "提交"))
            {
                bool isUpdate = true;
                var ori_reapirData = from x in Funs.DB.HJGL_View_CH_RepairItemRecord select x;
                var itemData = from x in Funs.DB.HJGL_CH_RepairItem select x;
                Grid1.CommitChanges();
                var gridData = Grid1.GetMergedData();
                foreach (var item in gridData)
                {
                    int rowIndex = item.Value<int>("index");
                    var values = item.Value<JObject>("values");
                    string repairItemRecordId = Grid1.DataKeys[rowIndex][0].ToString();
                    var qualityRatingData = ori_reapirData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                    CheckBoxField box = (CheckBoxField)Grid1.FindColumn("IsRepairTrust");
                    bool isChecked = box.GetCheckedState(rowIndex);
                    // Only unticked rows that already have a repair item are cancelled; unticked
                    // rows without one just get their remark saved.
                    if (!isChecked)//选择前为true,选择后为false
                    {
                        var oldRepairItem = itemData.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                        if (oldRepairItem != null)
                        {
                            // An item already referenced by HJGL_BO_QualityRatingRepair is kept
                            // and clears isUpdate; any other item is deleted.
                            var qualityRatingRepair = Funs.DB.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.CH_RepairItemId == oldRepairItem.CH_RepairItemId);
                            if (qualityRatingRepair == null)
                            {
                                var repair = BLL.HJGL_RepairService.GetCH_RepairByID(oldRepairItem.CH_RepairID);
                                var items = Funs.DB.HJGL_CH_RepairItem.Where(x => x.CH_RepairID == oldRepairItem.CH_RepairID);
                                //判断这批返修记录里面是否只有一条记录，如果是，删除对应的返修记录
                                bool isDeleteRepair = false;
                                // The count is taken before the delete, so a count of 1 means this
                                // item is the header's last. For example, with items A and B on
                                // one header, cancelling A keeps the header; cancelling B later
                                // also deletes it.
                                if (items.Count() == 1)
                                {
                                    isDeleteRepair = true;
                                }
                                //删除对应返修记录
                                Funs.DB.HJGL_CH_RepairItem.DeleteOnSubmit(oldRepairItem);
                                // The item delete is submitted before DeleteRepairByCH_RepairID
                                // runs for the header.
                                Funs.DB.SubmitChanges();
                                if (isDeleteRepair)
                                {
                                    BLL.HJGL_RepairService.DeleteRepairByCH_RepairID(repair.CH_RepairID);
                                }
                            }
                            else
                            {
                                isUpdate = false;
                            }
                        }
                    }

                    // 修改返修登记表备注
                    var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId);
                    repairItemRecord.TrustRemark = values.Value<string>("TrustRemark");
                    BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(repairItemRecord);
                }
                // A single kept item switches the final message to the warning, even if other rows
                // were cancelled in the same pass.
                if (isUpdate)
                {
                    ShowNotify("取消成功!", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("已检测的记录不能取消委托!", MessageBoxIcon.Warning);
                }
                BindGrid();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 菜单栏事件
        /// <summary>
        /// 扩拍
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuExtend_Click(object sender, EventArgs e)
        {
            // Needs the "扩拍" permission. Only records whose RepairMark is "R1" open the extend
            // page in Window1; other records get a warning.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "58676138-53A1-4CB7-A0D3-87EE24243E96", "扩拍"))
            {
                // The record is loaded from the selected row's first data key, while the window
                // URL is built from Grid1.SelectedRowID.
                var rowKey = Grid1.DataKeys[Grid1.SelectedRowIndex][0];
                var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(rowKey.ToString());
                if (repairItemRecord != null && repairItemRecord.RepairMark == "R1")
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("RepairItemRecordTrustExtend.aspx?RepairItemRecordId={0}", Grid1.SelectedRowID, "编辑 - ")));
                }
                else
                {
                    Alert.ShowInTop("只有一次返修才扩拍！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 格式化是否扩证 行号
        /// <summary>
        /// 格式化是否扩证
        /// </summary>
        /// <param name="repairItemRecordId"></param>
        /// <returns></returns>
        protected string ConvertExtendedNum(object RepairItemRecordId)
        {
            // Called with a row's RepairItemRecordId. It returns "K" when the batch detail found
            // for the record's joint has a PointType containing "2". A null id, a missing record,
            // a missing batch detail or a null PointType all return an empty string.
            string extendedNum = string.Empty;
            if (RepairItemRecordId != null)
            {
                var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId.ToString());
                if (repairItemRecord != null)
                {
                    var batch = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(repairItemRecord.JOT_ID);
                    if (batch != null)
                    {
                        if (batch.PointType != null)
                        {
                            if (batch.PointType.Contains("2"))
                            {
                                extendedNum = "K";
                            }
                        }
                    }
                }
            }
            return extendedNum;
        }

        /// <summary>
        /// 格式化需要的热处理方式
        /// </summary>
        /// <param name="repairItemRecordId"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object RepairItemRecordId)
        {
            // Returns the converted heat-treatment text only when the joint lists process types
            // and there are as many heat-treatment trust items as '|'-separated types. For
            // example, "A|B" needs exactly two items; any other count returns an empty string.
            string proessTypesText = string.Empty;
            if (RepairItemRecordId != null)
            {
                var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId.ToString());
                if (repairItemRecord != null)
                {
                    var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairItemRecord.JOT_ID);
                    if (!string.IsNullOrEmpty(jointInfo.ProessTypes))
                    {
                        // Unlike the status check in BindGrid, items are matched here on their own
                        // TrustItemID against the record's TrustItemID, with no join through
                        // repair records.
                        var hotItems = (from x in Funs.DB.HJGL_CH_HotProessTrustItem
                                        where x.JOT_ID == repairItemRecord.JOT_ID && x.TrustItemID == repairItemRecord.TrustItemID
                                        orderby x.TrustDate descending
                                        select x).ToList();                 //本次操作进行的热处理委托
                        var proessTypes = jointInfo.ProessTypes.Split('|');  //应有的热处理委托

                        if (proessTypes.Length == hotItems.Count && hotItems.Count() > 0)
                        {
                            proessTypesText = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(jointInfo.ProessTypes);
                        }                        
                    }
                }
            }
            return proessTypesText;
        }
        #endregion

        #region 是否关闭
        /// <summary>
        /// 是否关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIsProjectClosed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The project picks are cleared before rebinding. With an empty joined string
            // InitTreeMenu applies no filter, so the tree lists every project for the new state.
            this.DropDownBox1.Values = new string[] { };
            this.DropDownBox1.Text = string.Empty;
            var ProjectData = BLL.Base_ProjectService.GetProjectListByUserIdAndState(this.CurrUser.UserId, drpIsProjectClosed.SelectedValue, "1");
            this.RadioButtonList1.DataTextField = "ProjectCode";
            this.RadioButtonList1.DataValueField = "ProjectId";
            this.RadioButtonList1.DataSource = ProjectData;
            this.RadioButtonList1.DataBind();
            InitTreeMenu();
        }
        protected void DropDownBox1_TextChanged(object sender, EventArgs e)
        {
            // Changing the picked projects only rebuilds the tree; the grid changes when a node is
            // clicked.
            this.InitTreeMenu();
        }

        #endregion


    }
}
