/*
 * Shows repair records for one project whose NDT method is not RT in a paged grid, saves feedback
 * edits and opens view or edit windows. Page_Load fills the project and state lists, builds the
 * project tree and binds the grid. Most later events only call BindGrid. BindGrid rebuilds one
 * parameterized SQL query from the selected tree node (or the cookie or login project), the batch
 * and ISO text boxes and the show-all box, then filters and pages the result. The project list
 * only reshapes the tree; the grid changes when a project node is clicked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;
using System.Data;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class NonRTQualityRating : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request; postbacks keep the bound lists and the tree selection in
            // view state.
            if (!IsPostBack)
            {
                // Makes the page-size list show the grid's starting size, so the first page and
                // the list agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // The same user-and-"1" project query feeds both this list and the tree in
                // InitTreeMenu.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                this.drpState.DataSource = BLL.DropListService.CheckStatesList();
                this.drpState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpState);
                // The tree is built before BindGrid. On first load no node is selected yet, so
                // BindGrid falls back to the cookie or login project.
                this.InitTreeMenu();
                this.BindGrid();
            }
        }

        /// <summary>
        /// Builds a root node "0" with one clickable child per project. A child's NodeID is its
        /// ProjectId, which BindGrid uses as the project filter.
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

            var tree = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // The value "null" means no project is picked, so every project of the user is listed.
            // Otherwise the tree holds only the chosen project.
            if (drpProjectId.SelectedValue != "null")
            {
                tree = tree.Where(e => e.ProjectId == drpProjectId.SelectedValue).ToList();
            }
            foreach (var item in tree)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.ProjectCode;
                newNode.NodeID = item.ProjectId;
                // Only project nodes raise NodeCommand; the root has no click event, so its ID
                // never reaches BindGrid this way.
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = "项目名称";
                rootNode.Nodes.Add(newNode);
            }
        }
        #endregion

        #region TreeView 事件
        /// <summary>
        /// TreeView 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The clicked node is now SelectedNodeID, so the rebind filters on that project.
            BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        ///  数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strIds = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId, "1");

            // Joins each repair item up to its repair, batch, ISO, NDT type, unit and project.
            // DISTINCT collapses the items that share a batch, ISO and NDT into one row, keyed by
            // NEWID, which joins the three IDs together. NOT LIKE '%RT%' also drops rows with no
            // matching NDT type, because NOT LIKE on NULL is not true in SQL.
            string strSql = @"SELECT distinct Repair.BatchId+Repair.ISO_ID+Repair.NDT_ID as NEWID,Repair.BatchId,Repair.ISO_ID,Repair.NDT_ID,
                                     ndtType.NDT_Code AS NDT,Batch.BatchCode,Unit.UnitName,
                                     IsoInfo.ISO_IsoNo,Project.ProjectCode,Project.ProjectName  
                              FROM dbo.HJGL_CH_RepairItem repairItem
                              LEFT JOIN dbo.HJGL_CH_Repair AS Repair ON Repair.CH_RepairID = repairItem.CH_RepairID 
                              LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Repair.BatchId = Batch.BatchId
                              LEFT JOIN dbo.HJGL_BO_BatchDetail BatchDetail ON repairItem.JOT_ID = BatchDetail.JOT_ID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = Repair.ISO_ID
                              LEFT JOIN dbo.HJGL_BS_NDTType ndtType on ndtType.NDT_ID=Repair.NDT_ID
                              LEFT JOIN dbo.Base_Unit AS Unit ON Unit.UnitId = IsoInfo.BSU_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = Repair.ProjectId
                              WHERE ndtType.NDT_Code NOT LIKE '%RT%'  ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // A project filter is always added. The source is the selected tree node first, then
            // the cookie project, then the user's login project. For example, with no node clicked
            // and an empty cookie, LoginProjectId is used.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND Repair.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (GetCookiesProjectId != string.Empty)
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

            // Substring match on the trimmed text through a parameter. A % or _ typed by the user
            // still acts as a LIKE wildcard.
            if (!string.IsNullOrEmpty(txtBatchCode.Text.Trim()))
            {
                strSql += " AND Batch.BatchCode LIKE @BatchCode";
                listStr.Add(new SqlParameter("@BatchCode", "%" + txtBatchCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                strSql += " AND IsoInfo.ISO_IsoNo LIKE @IsoNo";
                listStr.Add(new SqlParameter("@IsoNo", "%" + txtIsoNo.Text.Trim() + "%"));
            }
            // When show-all is off, a row stays only if some repair item with the same batch and
            // ISO (NDT is not compared) has no HJGL_BO_QualityRatingRepair record. For example, 2
            // of 3 items rated keeps the row; all 3 rated hides it.
            if (this.ckbShowAll.Checked)
            {

            }
            else
            {
                //未回填或未审核
                strSql += " AND (select count(*) from HJGL_CH_RepairItem ti left join HJGL_CH_Repair t on ti.CH_RepairID=t.CH_RepairID where t.BatchId=Repair.BatchId and t.ISO_ID=Repair.ISO_ID and (select count(*) from HJGL_BO_QualityRatingRepair q where q.CH_RepairItemId=ti.CH_RepairItemId)=0 )>0 ";
            }

            SqlParameter[] parameter = listStr.ToArray();
            var tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount takes the total query row count. GetPagedDataTable then keeps only the
            // rows for Grid1's current page index and page size.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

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
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页显示数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list's values are parsed as integers, so each option value must be numeric.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 下拉框
        /// <summary>
        /// 项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds only the tree. The grid keeps its old rows until a node is clicked or
            // another filter event rebinds it.
            this.InitTreeMenu();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 显示全部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbShowAll_OnCheckedChanged(object sender, EventArgs e)
        {
            // Toggling show-all adds or drops the unrated-item subquery in BindGrid.
            this.BindGrid();
        }

        /// <summary>
        /// drpNdtType下拉数据改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpNdtType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // BindGrid reads no value from this control, so this reruns the query with the current
            // tree, text and show-all filters.
            this.BindGrid();
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpState_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // BindGrid does not read drpState either; the rebind uses the same filters as before.
            this.BindGrid();
        }
        /// <summary>
        /// 复验changed事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbIsExp_OnCheckedChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 底片changed事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbIsFilm_OnCheckedChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {

        }

        #region 修改保存数据
        /// <summary>
        /// 保存按钮click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // GetMergedData returns one entry per grid row, each with its row index and current
            // cell values. The index is used to look up the row's first data key (the repair item
            // ID) and its radio list.
            var gridChangeRecords = Grid1.GetMergedData(); // 获取修改后的每行数据
            foreach (JObject item in gridChangeRecords)
            {
                int rowIndex = item.Value<int>("index"); //数据行索引
                var values = item.Value<JObject>("values"); //数据行

                string feedbackMan = values.Value<string>("FeedbackMan");
                string feedbackDate = values.Value<string>("FeedbackDate");
                string repairItemId = Grid1.DataKeys[rowIndex][0].ToString();
                var cblCheckState = (RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");
                string trustItem = cblCheckState.SelectedValue.Trim();

                var rrs = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemId);
                // The stored state is overwritten only when "2" is chosen; any other choice leaves
                // it as it was.
                if (trustItem == "2")
                {
                    rrs.States = trustItem;
                }
                rrs.FeedbackMan = feedbackMan;
                // An empty date clears FeedbackDate. Other text must parse with Convert.ToDateTime
                // or the save throws.
                if (!string.IsNullOrEmpty(feedbackDate))
                {
                    rrs.FeedbackDate = Convert.ToDateTime(feedbackDate);
                }
                else
                {
                    rrs.FeedbackDate = null;
                }
                // Each changed row is written separately inside the loop.
                BLL.HJGL_RepairItemService.UpdateCH_TrustItem(rrs);
            }
            // The rebind applies the show-all rule again, so rows whose items are all rated drop
            // out unless show-all is checked.
            this.BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Warning);
                return;
            }
            // The format string has one placeholder, so only the selected row ID is sent as
            // repairItemId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRatingView.aspx?repairItemId={0}", Grid1.SelectedRowID, "编辑 - ")));
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Warning);
                return;
            }
            // The user needs the "提交" button right on this menu ID within their login project to
            // open the edit window.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                // The selected row's first three data keys are sent as BatchId, ISO_ID and NDT,
                // matching the grouping columns of the query.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRating.aspx?BatchId={0}&ISO_ID={1}&NDT={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Question);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        ///  双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click goes through the same selection and permission checks as the edit
            // button. The null arguments are never read there.
            btnEdit_Click(null, null);
        }
        #endregion
    }
}
