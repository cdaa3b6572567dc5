/*
 * Lists repair items for one project with filters, and lets the user set each item's check state
 * and feedback person and date, then save. Page_Load fills the project, NDT type and state
 * drop-downs and the project tree, then calls BindGrid. Every filter change, tree click, page,
 * sort or page-size change reruns BindGrid, which rebuilds a parameterized SQL query from the
 * current controls. Grid1_RowDataBound puts a state radio list in each row, and btnSave_Click
 * reads those lists with the grid's edited values, writes states back up the repair chain and to
 * the joint, then saves each item. Menu buttons open rating and repair-notice dialogs for the
 * selected row after a permission check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairResultManage : PageBase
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
                // Syncs the page-size drop-down with the grid's declared PageSize, so
                // ddlPageSize_SelectedIndexChanged starts from the same value.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                // 绑定工程数据
                drpProjectId.DataTextField = "ProjectCode";
                drpProjectId.DataValueField = "ProjectId";
                // Only projects tied to the current user and in state ProjectState_1 are offered;
                // InitTreeMenu loads the same list for the tree.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, Const.ProjectState_1);
                this.drpProjectId.DataBind();
                // The filters below treat the value Const._Null as no selection, so each drop-down
                // needs this placeholder before BindGrid reads it.
                Funs.FineUIPleaseSelect(drpProjectId);

                // 检测类型下拉框
                this.drpNdtType.DataTextField = "NDT_Code";
                this.drpNdtType.DataValueField = "NDT_ID";
                this.drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
                this.drpNdtType.DataBind();
                Funs.FineUIPleaseSelect(drpNdtType);

                // 状态下拉框
                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                // The same check-state list feeds this filter and each row's radio list in
                // Grid1_RowDataBound, so the values match repairItem.States.
                this.drpState.DataSource = BLL.DropListService.CheckStatesList();
                this.drpState.DataBind();
                Funs.FineUIPleaseSelect(this.drpState);

                // 绑定树
                InitTreeMenu();
                BindGrid();
            }
        }
        #endregion

        #region 绑定树节点
        /// <summary>
        /// Rebuilds the tree from scratch: a root node with id "0" and one clickable node per
        /// visible project, narrowed to the project chosen in drpProjectId unless the placeholder
        /// is chosen. Clicking a project node raises tvControlItem_NodeCommand, and its node id
        /// then scopes BindGrid.
        /// </summary>
        private void InitTreeMenu()
        {
            //个人树
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var ProjectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, Const.ProjectState_1);
            if (this.drpProjectId.SelectedValue != Const._Null)
            {
                ProjectList = ProjectList.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var item in ProjectList)
            {
                TreeNode tn = new TreeNode();
                tn.Text = item.ProjectCode;
                tn.NodeID = item.ProjectId;
                tn.EnableClickEvent = true;
                tn.Expanded = true;
                tn.ToolTip = "项目名称";
                rootNode.Nodes.Add(tn);
            }
        }
        #endregion

        #region 树节点点击事件
        /// <summary>
        /// 树节点点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The tree has already updated SelectedNodeID when this runs, and BindGrid reads it
            // directly.
            BindGrid();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据 
        /// </summary>
        private void BindGrid()
        {
            var stringProjectId = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, Const.ProjectState_1);
            
            // LEFT JOINs keep each repair item even when its batch, joint or lookup rows are
            // missing. PointType becomes 'K' for value '2' and NULL otherwise. WHERE 1=1 lets
            // every filter below be appended as ' AND ...'.
            string strSql = @"SELECT repairItem.CH_RepairItemId,Repair.BatchId,Repair.ISO_ID,repairItem.FilmNum,
                                     repairItem.JOT_ID,ndtType.NDT_Code AS NDT,BatchDetail.PointDate,repairItem.DefectNature,
                                     (case when BatchDetail.PointType='2' then 'K' else null End) PointType, 
                                     repairItem.States,BatchDetail.ConfirmDate,BatchDetail.CheckAddress,
                                     repairItem.ShootMan,equ.EquipmentName,Record.RepairMark,
                                     BatchDetail.IsVI,BatchDetail.Checker,BatchDetail.Remark,repairItem.FeedbackMan,
                                     repairItem.FeedbackDate,Batch.BatchCode,Repair.RepairTrustDate,Unit.UnitName,
                                     IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo,Project.ProjectCode,Project.ProjectName,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5	
                              FROM dbo.HJGL_CH_RepairItem repairItem
                              LEFT JOIN dbo.HJGL_CH_Repair AS Repair ON Repair.CH_RepairID = repairItem.CH_RepairID 
                              LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS Record ON Record.RepairItemRecordId = repairItem.RepairItemRecordId 
                              LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Repair.BatchId = Batch.BatchId
                              LEFT JOIN dbo.HJGL_BO_BatchDetail BatchDetail ON repairItem.JOT_ID = BatchDetail.JOT_ID
                              LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = repairItem.JOT_ID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = Repair.ISO_ID
                              LEFT JOIN dbo.HJGL_BS_NDTType ndtType on ndtType.NDT_ID=Repair.NDT_ID
                              LEFT JOIN dbo.HJGL_BS_Equipment AS equ ON equ.EquipmentId = repairItem.EquipmentId
                              LEFT JOIN dbo.Base_Unit AS Unit ON Unit.UnitId = IsoInfo.BSU_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = Repair.ProjectId
                              WHERE 1=1  ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A project filter is always added. The clicked tree node is used first, then the
            // project id from the cookie, then the user's login project.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND Repair.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (this.GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND Repair.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND Repair.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }

            if (!string.IsNullOrEmpty(this.txtBatchCode.Text.Trim()))
            {
                strSql += " AND Batch.BatchCode LIKE @BatchCode";
                // Substring match: wildcards wrap the trimmed text, which goes in as a parameter
                // rather than into the SQL text.
                listStr.Add(new SqlParameter("@BatchCode", "%" + this.txtBatchCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " AND IsoInfo.ISO_IsoNo LIKE @IsoNo";
                listStr.Add(new SqlParameter("@IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }
            if (drpNdtType.SelectedValue != Const._Null)
            {
                strSql += " AND Repair.NDT_ID = @NdtType";
                listStr.Add(new SqlParameter("@NdtType", this.drpNdtType.SelectedValue));
            }
            // With a state chosen, exactly that state is shown, '2' included; with none chosen,
            // items in state '2' are hidden.
            if (drpState.SelectedValue != Const._Null)
            {
                strSql += " AND repairItem.States = @States";
                listStr.Add(new SqlParameter("@States", drpState.SelectedValue));
            }
            else
            {
                strSql += " AND repairItem.States <> '2' ";
            }
            if (this.ckbIsExp.Checked)
            {
                // Restricts the list to batch details of point type '2', the rows the query shows
                // as 'K'.
                strSql += " AND BatchDetail.PointType = @PointType";
                listStr.Add(new SqlParameter("@PointType", "2"));
            }
            if (this.ckbIsFilm.Checked)
            {
                // Keeps only repair items that have at least one row in
                // HJGL_BO_QualityRatingRepair.
                strSql += " AND (select count(*) from dbo.HJGL_BO_QualityRatingRepair qua where qua.CH_RepairItemId =repairItem.CH_RepairItemId)>0";
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the whole query result before the grid's column filters are
            // applied; GetFilteredTable and GetPagedDataTable then cut the table down to the rows
            // for the current page.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // Fills blank cells in grid value positions 15 and 17 with the current user's name and
            // today's date (yyyy-MM-dd). These are display defaults only, written only when
            // btnSave_Click runs, and it applies the same defaults. Adding or reordering grid
            // columns shifts these positions.
            for (var i = 0; i < Grid1.Rows.Count; i++)
            {
                if (string.IsNullOrEmpty(Grid1.Rows[i].Values[15].ToString()))
                {
                    Grid1.Rows[i].Values[15] = this.CurrUser.UserName;
                }
                if (string.IsNullOrEmpty(Grid1.Rows[i].Values[17].ToString()))
                {
                    Grid1.Rows[i].Values[17] = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        #region 分页
        /// <summary>
        /// Paging reruns the whole query; nothing is cached between requests.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        #endregion

        #region 排序
        /// <summary>
        /// Sorting also reruns the whole query and rebinds.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 改变每页显示行数,重新绑定表格数据
        /// <summary>
        /// 改变每页显示行数,重新绑定表格数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 needs every item value in ddlPageSize to be numeric.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 当项目下拉值更改，重新加载树
        /// <summary>
        /// 当项目下拉值更改，重新加载树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its rows until a tree node is clicked or
            // another filter changes.
            InitTreeMenu();
        }
        #endregion

        #region 数据变化事件
        /// <summary>
        /// 数据变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Each filter control rebinds at once; BindGrid reads every filter control each time,
            // so the order of changes does not matter.
            this.BindGrid();
        }
        #endregion

        #region 改变复选框重新绑定
        /// <summary>
        /// 检测单变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpNdtType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void drpState_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void ckbIsExp_OnCheckedChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void ckbIsFilm_OnCheckedChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 状态
        /// <summary>
        /// Runs for each bound row. It fills the row's state radio list with the check-state
        /// options and preselects the one equal to the item's stored States; none is selected when
        /// States is empty or matches no option. DataKeys[row][0] holds the repair item id.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            var repairItemID = Grid1.DataKeys[e.RowIndex][0].ToString();
            var cblCheckState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[e.RowIndex].FindControl("cblCheckState");
            cblCheckState.Items.AddRange(BLL.DropListService.CheckStatesList());
            var repair = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemID);
            if (repair != null)
            {
                if (!string.IsNullOrEmpty(repair.States))
                {
                    for (int i = 0; i < cblCheckState.Items.Count; i++)
                    {
                        if (cblCheckState.Items[i].Value == repair.States)
                        {
                            cblCheckState.Items[i].Selected = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region 菜单
        #region 无损检测复检记录
        protected void btnMenuQualityRating_Click(object sender, EventArgs e)
        {
            // Opening the rating dialog needs the submit right on the fixed menu id within the
            // user's login project.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "3FB934E7-BEFF-48BA-6666-268780FA1CE2", BLL.Const.BtnSubmit))
            {
                // The selected row id, which is the repair item id, goes to QualityRating.aspx as
                // repairItemId in Window1.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRating.aspx?repairItemId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 无损检测返修委托单
        protected void btnMenuRepairNotice_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "3FB934E7-BEFF-48BA-6666-268780FA1CE2", BLL.Const.BtnSubmit))
            {
                var repair = BLL.HJGL_RepairItemService.GetRepairItemByID(Grid1.SelectedRowID);
                // A repair notice is allowed only for an item in state Const.State_4; any other
                // state, or no matching item, shows the warning instead.
                if (repair != null && repair.States == Const.State_4)
                {
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("RepairNotice.aspx?repairItemId={0}", Grid1.SelectedRowID, "编辑 - ")));
                }
                else
                {
                    Alert.ShowInTop("非待返修状态，不能生成返修委托单！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion

        #region 保存按钮 
        /// <summary>
        /// 保存按钮 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // GetMergedData returns the grid rows with client edits merged in; each row's "index"
            // addresses both DataKeys and the server-side row holding the radio list.
            var mergedData = Grid1.GetMergedData();
            foreach (var mergedRow in mergedData)
            {
                int rowIndex = mergedRow.Value<int>("index");

                Newtonsoft.Json.Linq.JObject values = mergedRow.Value<Newtonsoft.Json.Linq.JObject>("values");
                string FeedbackMan = values.Value<string>("FeedbackMan");
                string FeedbackDate = values.Value<string>("FeedbackDate");
                string repairItemID = Grid1.DataKeys[rowIndex][0].ToString();
                // 取得重复选择框的状态
                var cblCheckState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");
                // Only State_2 is stored on the item by this method; other selected states reach
                // the joint write-back below but do not change States.
                string tempState = cblCheckState.SelectedValue.Trim();
                var newRepairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemID);
                // The repair record behind this item may be null, in which case the parent updates
                // and the joint write-backs are skipped.
                var record = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(newRepairItem.RepairItemRecordId);
                // State_2 is carried up the chain. The record's TrustItemID names the item this
                // repair came from, tried first as an earlier repair item and otherwise as the
                // original trust item. For a repair item, that item's own record is followed one
                // more level in the same way, so at most two levels above this item are updated.
                if (tempState == Const.State_2)
                {
                    newRepairItem.States = tempState;
                    if (record != null)
                    {
                        var repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(record.TrustItemID);
                        var trust = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(record.TrustItemID);
                        if (repairItem != null)
                        {
                            repairItem.States = tempState;
                            BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItem);
                            var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItem.RepairItemRecordId);

                            if (repairItemRecord != null)
                            {
                                var repairItem1 = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemRecord.TrustItemID);
                                var trust1 = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(repairItemRecord.TrustItemID);
                                if (repairItem1 != null)
                                {
                                    repairItem1.States = tempState;
                                    BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItem1);
                                }
                                else
                                {
                                    trust1.States = tempState;
                                    BLL.HJGL_CH_TrustItemService.UpdateTrustItem(trust1);
                                }
                            }
                        }
                        else
                        {
                            trust.States = tempState;
                            BLL.HJGL_CH_TrustItemService.UpdateTrustItem(trust);
                        }
                    }
                }
                // Blank feedback fields default to the current user and to today's date, with the
                // time removed by .Date.
                if (!string.IsNullOrEmpty(FeedbackMan))
                {
                    newRepairItem.FeedbackMan = FeedbackMan;
                }
                else
                {
                    newRepairItem.FeedbackMan = this.CurrUser.UserName;
                }
                if (!string.IsNullOrEmpty(FeedbackDate))
                {
                    // Convert.ToDateTime parses with the server's current culture and throws on
                    // text it cannot read.
                    newRepairItem.FeedbackDate = Convert.ToDateTime(FeedbackDate);
                }
                else
                {
                    newRepairItem.FeedbackDate = DateTime.Now.Date;
                }
                // The joint's check state is written back for every state except State_1, keyed by
                // the joint and the record's NDT type.
                if (tempState != Const.State_1 && record != null)
                {
                    HJGL_PW_JointInfoService.JointCheckStateWriteBack(newRepairItem.JOT_ID, record.NDT_ID, tempState);
                }

                if (record != null)
                {
                    // The feedback date is written back to the joint whenever a record exists,
                    // whatever the state.
                    HJGL_PW_JointInfoService.JointRTFeedbackDateWriteBack(newRepairItem.JOT_ID, record.NDT_ID, newRepairItem.FeedbackDate);
                }
                // The item is saved last, after its parents and the joint, with the state and
                // feedback values set above.
                HJGL_RepairItemService.UpdateCH_TrustItem(newRepairItem);
            }
            // Rebinding makes the grid show the stored values, including the defaults just saved.
            this.BindGrid();
        }
        #endregion

        #region 复检记录查看
        /// <summary>
        /// 复检记录查看按钮 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void btnSee_Click(object sender, EventArgs e)
        {
            // A selected row is required; without one, only the notice appears and the view dialog
            // does not open.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRatingView.aspx?repairItemId={0}", Grid1.SelectedRowID, "编辑 - ")));
        }
        #endregion
    }
}
