/*
 * Shows radiographic (RT) repair work grouped by batch and isometric drawing, for the user's
 * ongoing projects, and lets staff record feedback and open the rating pages. Projects appear both
 * in a dropdown and in a tree; choosing in the dropdown narrows the tree, and clicking a tree node
 * picks the project the grid shows. BindGrid builds a parameterized query from the chosen project,
 * the search boxes and the show-all checkbox, then filters and pages it in the grid. Saving writes
 * feedback and state cells from changed rows back to repair items; view and rating actions open
 * QualityRatingView.aspx or QualityRating.aspx in Window1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BLL;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RTQualityRating : PageBase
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
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // The dropdown shows project codes but carries ProjectId as its value, the same id
                // the tree nodes use.
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Funs.FineUIPleaseSelect is applied to both dropdowns after binding, so they
                // start on its option rather than on a real entry.
                Funs.FineUIPleaseSelect(this.drpProjectId);

                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                drpState.DataSource = BLL.DropListService.CheckStatesList();
                drpState.DataBind();
                Funs.FineUIPleaseSelect(drpState);

                // The tree is built before the first bind; with no node selected yet, BindGrid
                // falls back to the cookie project or the login project.
                this.InitTreeMenu();

                this.BindGrid();
            }
        }

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is rebuilt from scratch each time, with a fixed root node "0" above one
            // node per listed project.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> pros = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId, "1");
            // Any dropdown value other than the string "null" keeps only the project with that id;
            // with "null" every project the user can see is listed.
            if (this.drpProjectId.SelectedValue != "null")
            {
                pros = pros.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var item in pros)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.ProjectCode;
                newNode.NodeID = item.ProjectId;
                // Only project nodes raise the click event, so the root node never rebinds the
                // grid.
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = "项目名称";
                rootNode.Nodes.Add(newNode);
            }
        }

        #region 树点击事件
        /// <summary>
        /// 树点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion


        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string projectId = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId, "1");
            // DISTINCT with the concatenated BatchId and ISO_ID as NEWID gives one row per batch
            // and drawing pair, even when it holds several repair items; only NDT types whose code
            // contains "RT" are kept.
            string strSql = @"SELECT distinct Repair.BatchId+Repair.ISO_ID as NEWID,Repair.BatchId,Repair.ISO_ID,Repair.NDT_ID,
                                     Batch.BatchCode,Unit.UnitName,
                                     IsoInfo.ISO_IsoNo,Project.ProjectCode,Project.ProjectName  
                              FROM dbo.HJGL_CH_RepairItem repairItem
                              LEFT JOIN dbo.HJGL_CH_Repair AS Repair ON Repair.CH_RepairID = repairItem.CH_RepairID 
                              LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Repair.BatchId = Batch.BatchId
                              LEFT JOIN dbo.HJGL_BO_BatchDetail BatchDetail ON repairItem.JOT_ID = BatchDetail.JOT_ID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = Repair.ISO_ID
                              LEFT JOIN dbo.HJGL_BS_NDTType ndtType on ndtType.NDT_ID=Repair.NDT_ID
                              LEFT JOIN dbo.Base_Unit AS Unit ON Unit.UnitId = IsoInfo.BSU_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = Repair.ProjectId
                              WHERE ndtType.NDT_Code LIKE '%RT%'  ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Project choice in order: the clicked tree node, then the project id from the cookie
            // when it is not empty, otherwise the user's login project; exactly one project filter
            // is always added.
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
            // Batch code and drawing number are matched anywhere in the text; for example "12"
            // also matches "B-120".
            if (!string.IsNullOrEmpty(this.txtBatchCode.Text.Trim()))
            {
                strSql += " AND Batch.BatchCode LIKE @BatchCode";
                listStr.Add(new SqlParameter("@BatchCode", "%" + this.txtBatchCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " AND IsoInfo.ISO_IsoNo LIKE @IsoNo";
                listStr.Add(new SqlParameter("@IsoNo", "%" + this.txtIsoNo.Text.Trim() + "%"));
            }
            if (this.ckbShowAll.Checked)
            {

            }
            else
            {
                // With show-all off, a pair stays listed while any of its repair items has no
                // quality rating row, or while this repair item's state is not '2'. Example: a
                // pair whose two items are both in state '2' and both rated disappears; if one of
                // them has no rating it stays.
                strSql += " AND ((select count(*) from HJGL_CH_RepairItem ti left join HJGL_CH_Repair t on ti.CH_RepairID=t.CH_RepairID where t.BatchId=Repair.BatchId and t.ISO_ID=Repair.ISO_ID and (select count(*) from HJGL_BO_QualityRatingRepair q where q.CH_RepairItemId=ti.CH_RepairItemId)=0 )>0 or repairItem.States!='2')";
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the row count before the grid's own column filters are applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            ////////////////////排序////////////////////////
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 更换分页数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);

            BindGrid();
        }
        #endregion

        #region 检索
        /// <summary>
        /// 下拉选择（项目名称）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt here; the grid keeps its rows until a node click or another
            // event rebinds it.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 文本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void ckbShowAll_OnCheckedChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// These filter handlers only rebind, so the grid reflects the current project, search
        /// boxes and show-all state.
        /// </summary>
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

        #region 操作
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only rows the user changed come back from GetMergedData, and "index" is the row's
            // position on the current grid page.
            JArray mergedData = Grid1.GetMergedData();

            // 1.获取已修改的项
            foreach (JObject mergedRow in mergedData)
            {
                // 1.1获取行索引
                int rowIndex = mergedRow.Value<int>("index");

                JObject values = mergedRow.Value<JObject>("values");

                //更新数据
                string feedbackMan = values.Value<string>("FeedbackMan");//信息反馈人
                string feedbackDate = values.Value<string>("FeedbackDate");

                // The row's first data key is used as the repair item id, and the state comes from
                // the radio list in the same grid row.
                string repairItemId = this.Grid1.DataKeys[rowIndex][0].ToString();
                System.Web.UI.WebControls.RadioButtonList cblCheckState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");
                string States = cblCheckState.SelectedValue.Trim();
                Model.HJGL_CH_RepairItem repairItem =BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemId);
                // The state is written only when the choice equals Const.State_2; any other choice
                // leaves the stored state unchanged.
                if (States == BLL.Const.State_2)
                {
                    repairItem.States = States;
                }

                repairItem.FeedbackMan = feedbackMan;
                // An empty date clears the stored feedback date; otherwise Convert.ToDateTime
                // parses the text and throws on a value it cannot read.
                if (!string.IsNullOrEmpty(feedbackDate))
                {
                    repairItem.FeedbackDate = Convert.ToDateTime(feedbackDate);
                }
                else
                {
                    repairItem.FeedbackDate = null;
                }

                BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItem);
            }

            // Rebinding reloads the rows, so pairs that no longer pass the show-all condition drop
            // out after saving.
            this.BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            // Viewing needs only a selection, with no permission check.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }

            // The selected row's id is passed as repairItemId to the view page.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRatingView.aspx?repairItemId={0}", Grid1.SelectedRowID, "编辑 - ")));
        }
        #endregion

        #region 评定操作
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The selection is checked before the permission, so a user with no rows selected sees
            // the selection message first.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }

            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                const string url = "QualityRating.aspx?BatchId={0}&ISO_ID={1}&NDT={2}";
                // The selected row's first three data keys fill BatchId, ISO_ID and NDT in that
                // order, so the grid's data key order must match this URL.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format(url, Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double-click takes the same path as the rating button; the handler ignores its
            // sender and event arguments, so nulls are passed.
            btnEdit_Click(null, null);
        }
        #endregion
    }
}
