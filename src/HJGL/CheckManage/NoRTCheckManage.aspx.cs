/*
 * Lists non-radiographic inspection trust items, meaning entrusted joints with their inspection
 * state and feedback, for one project, and lets users record each item's check state and feedback.
 * The project comes from the tree selection, a cookie or the login project, and the textbox,
 * dropdown and checkbox filters add conditions to one SQL query run by BindGrid. Nearly every
 * filter, paging and sort event just calls BindGrid again, so the grid always reflects the current
 * controls. Saving writes each edited row back through the trust item service and pushes state and
 * feedback date to the joint records. A privileged reset deletes an item's film and repair records
 * and returns it to state "1".
 */
using BLL;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class NoRTCheckManage : PageBase
    {
        #region 加载
        /// <summary>
        /// Control setup runs only on the first request; postbacks keep control state and rely on
        /// the event handlers to rebind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The reset button is shown only for this one account; btnModify_Click repeats the
                // same account check on the server.
                if (this.CurrUser.Account == "gly")
                {
                    this.btnModify.Hidden = false;
                }
                drpProjectId.DataTextField = "ProjectCode";
                drpProjectId.DataValueField = "ProjectId";
                drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                drpProjectId.DataBind();

                // Adds a please-select entry to the project dropdown; InitTreeMenu and BindGrid
                // treat a value of "null" as "no filter".
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                drpNdtType.DataTextField = "NDT_Code";
                drpNdtType.DataValueField = "NDT_ID";
                drpNdtType.DataSource = BLL.HJGL_TestingService.GetNoRtNDTTypeNameList();
                drpNdtType.DataBind();
                Funs.FineUIPleaseSelect(drpNdtType);

                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                this.drpState.DataSource = DropListService.CheckStatesList();
                this.drpState.DataBind();
                Funs.FineUIPleaseSelect(drpState);

                // The tree must be built before BindGrid because BindGrid reads the tree's
                // selected node ID.
                InitTreeMenu();   //加载树
                BindGrid();
            }
        }

        #region 加载树菜单
        /// <summary>
        /// 加载树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Rebuilds the tree from scratch each time, so any previous selection in the tree is
            // lost.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            // The root node has ID "0" and no click event; only the project nodes below it raise
            // NodeCommand.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.Base_Project> per = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // When a project is chosen in the dropdown, the tree is narrowed to that single
            // project; otherwise every project the user can see is listed.
            if (drpProjectId.SelectedValue != null && drpProjectId.SelectedValue != "null")
            {
                per = per.Where(e => e.ProjectId == drpProjectId.SelectedValue).ToList();
            }

            foreach (var item in per)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.ProjectCode;
                newNode.NodeID = item.ProjectId;
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = item.ProjectName;
                rootNode.Nodes.Add(newNode);
            }
        }
        #endregion

        /// <summary>
        /// 树节点加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            //创建保存树选值的cookie
            HttpCookie cookie = new HttpCookie("SelectedProject");
            //存树节点
            cookie["projectId"] = this.tvControlItem.SelectedNodeID;
            // Remembering the choice for a month lets BindGrid fall back to this project when no
            // tree node is selected on a later visit.
            cookie.Expires = DateTime.Now.AddMonths(1);
            Response.Cookies.Add(cookie);
            BindGrid();
        }

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The query below excludes one fixed NDT method ID. FilmNums joins, for items in state
            // 3 or 4, the film numbers of ratings marked for remake or failed. STUFF removes the
            // leading comma, so films A1 and A3 give ",A1,A3" and then "A1,A3".
            string proId = BLL.Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId, "1");
            //查询
            string strSql = @"SELECT trustDetail.CH_TrustItemID,Trust.BatchId,JointInfo.ISO_ID,
                                     trustDetail.JOT_ID,ndtType.NDT_Code AS NDT,BatchDetail.PointDate,
                                     (case when BatchDetail.PointType='2' then 'K' else null End) PointType, 
                                     trustDetail.States,BatchDetail.ConfirmDate,BatchDetail.CheckAddress,
                                     trustDetail.ShootMan,equ.EquipmentName,trustDetail.UnableCheck,trustDetail.UnableCheckReason,
                                     BatchDetail.IsVI,BatchDetail.Checker,BatchDetail.Remark,trustDetail.FeedbackMan,
                                     trustDetail.FeedbackDate,Batch.BatchCode,Trust.CH_TrustDate,Unit.UnitName,
                                     IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo,Project.ProjectCode,Project.ProjectName,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5,
                                    (CASE WHEN trustDetail.States='3' OR trustDetail.States='4' then
                                     (SELECT STUFF(( SELECT  ',' + qua.FilmNum FROM  dbo.HJGL_BO_QualityRating qua
                                      WHERE (qua.Remake=1 OR qua.IsPass='不合格') AND qua.CH_TrustItemID=trustDetail.CH_TrustItemID
                                      ORDER BY qua.FilmNum FOR XML PATH('')), 1, 1, '')) ELSE '' END) AS FilmNums
                              FROM dbo.HJGL_CH_TrustItem trustDetail
                              LEFT JOIN dbo.HJGL_CH_Trust AS Trust ON Trust.CH_TrustID = trustDetail.CH_TrustID 
                              LEFT JOIN dbo.HJGL_BO_Batch AS Batch ON Trust.BatchId = Batch.BatchId
                              LEFT JOIN dbo.HJGL_BO_BatchDetail BatchDetail ON trustDetail.BatchDetailId = BatchDetail.BatchDetailId
                              LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = trustDetail.JOT_ID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = JointInfo.ISO_ID
                              LEFT JOIN dbo.HJGL_BS_NDTType ndtType on ndtType.NDT_ID=Trust.CH_NDTMethod
                              LEFT JOIN dbo.HJGL_BS_Equipment AS equ ON equ.EquipmentId = trustDetail.EquipmentId
                              LEFT JOIN dbo.Base_Unit AS Unit ON Unit.UnitId = IsoInfo.BSU_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = Trust.ProjectId
                              WHERE Trust.CH_NDTMethod <> '20d2cbca-8b3d-434b-b1c1-181796986fa5' ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A project filter is always added, picked in order: selected tree node, then the
            // cookie project, then the user's login project.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND Trust.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND Trust.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", GetCookiesProjectId));
                }
                else
                {
                    // 限制查询内容为当前登录项目
                    strSql += " AND Trust.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }
            // Batch code and ISO number use a contains match, with the trimmed input wrapped in %
            // wildcards and passed as a parameter.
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
            // A dropdown value of "null" is the please-select entry and means no NDT type filter.
            if (this.drpNdtType.SelectedValue != "null")
            {
                strSql += " AND Trust.CH_NDTMethod = @NdtType";
                listStr.Add(new SqlParameter("@NdtType", this.drpNdtType.SelectedValue));
            }
            // With no state chosen, items in state "2" are left out by default; picking a state
            // shows only that state, including "2".
            if (this.drpState.SelectedValue != "null")
            {
                strSql += " AND trustDetail.States = @States";
                listStr.Add(new SqlParameter("@States", this.drpState.SelectedValue));
            }
            else
            {
                strSql += " AND trustDetail.States <> '2' ";//排除已合格的
            }
            // The expansion checkbox limits rows to batch details whose PointType is "2", the same
            // code shown as "K" in the PointType column.
            if (this.ckbIsExp.Checked)
            {
                strSql += " AND BatchDetail.PointType = @PointType";
                listStr.Add(new SqlParameter("@PointType", "2"));
            }
            if (this.ckbIsFilm.Checked)
            {
                // Keeps only items that have at least one quality rating row, meaning film has
                // been recorded.
                strSql += " AND (select count(*) from dbo.HJGL_BO_QualityRating qua where qua.CH_TrustItemID =trustDetail.CH_TrustItemID)>0";
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before the grid's own column
            // filters are applied on the next line.
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            // GetPagedDataTable slices the filtered table to the grid's current page and page
            // size.
            var table1 = this.GetPagedDataTable(Grid1, table);
            Grid1.DataSource = table1;
            Grid1.DataBind();
            // Fills blank cells at positions 12 and 14 of each bound row with the current user
            // name and the current time in yyyy-MM-dd HH:mm format. These values are shown in the
            // grid only and are not written to the database here.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                if (string.IsNullOrEmpty(Grid1.Rows[i].Values[12].ToString()))
                {
                    Grid1.Rows[i].Values[12] = this.CurrUser.UserName;
                }
                if (string.IsNullOrEmpty(Grid1.Rows[i].Values[14].ToString()))
                {
                    Grid1.Rows[i].Values[14] = String.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                }
            }
        }
        #endregion

        /// <summary>
        /// 分页改变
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
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer page size; paging restarts from the
            // rebind that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// Changing the project dropdown only rebuilds the tree; the grid keeps its rows until
        /// another event calls BindGrid.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitTreeMenu();
        }
        #endregion

        /// <summary>
        /// Each filter control below rebinds immediately, so the grid reflects the new condition
        /// without a search button.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        protected void drpNdtType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        protected void drpState_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        protected void ckbIsExp_OnCheckedChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        protected void ckbIsFilm_OnCheckedChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region  下拉框加载数据
        /// <summary>
        /// Runs once for each bound row. It fills the row's radio list with the check states and
        /// selects the one matching the stored trust item state.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            string Id = this.Grid1.DataKeys[e.RowIndex][0].ToString();
            System.Web.UI.WebControls.RadioButtonList btn = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[e.RowIndex].FindControl("cblCheckState");
            // The items come from the same state list used by the state filter dropdown, so radio
            // values line up with the States column values.
            btn.Items.AddRange(DropListService.CheckStatesList());
            Model.HJGL_CH_TrustItem getTrust = BLL.HJGL_TrustManageEditService.GetCH_TrustItemById(Id);
            Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(getTrust.CH_TrustID);
            if (getTrust != null)
            {
                // An item with no stored state leaves every radio unselected, and btnSave_Click
                // then reads an empty selected value for that row.
                if (!string.IsNullOrEmpty(getTrust.States))
                {
                    for (int i = 0; i < btn.Items.Count; i++)
                    {
                        if (btn.Items[i].Value == getTrust.States)
                        {
                            btn.Items[i].Selected = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the submit button right for this menu ID in the login project;
            // without it only a warning is shown.
            bool flag = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId,
                    "CDECC461-1897-4D88-6666-0824E540F565", "提交");
            if (flag)
            {
                // GetMergedData returns one object per grid row with its row index and cell
                // values; the index also picks the data key and radio list for that row.
                var mergedData = Grid1.GetMergedData();
                foreach (JObject mergedRow in mergedData)
                {
                    int rowIndex = mergedRow.Value<int>("index");
                    JObject values = mergedRow.Value<JObject>("values");
                    #region 保存数据库
                    var project = values.Value<string>("FeedbackMan");
                    var date = values.Value<string>("FeedbackDate");
                    // UnableCheck arrives as text; a null value converts to false, and text that
                    // is not a boolean throws and stops the loop.
                    var unable = Convert.ToBoolean(values.Value<string>("UnableCheck"));
                    var reason = values.Value<string>("UnableCheckReason");

                    string Id = this.Grid1.DataKeys[rowIndex][0].ToString();
                    System.Web.UI.WebControls.RadioButtonList btn = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");
                    // The new state comes from the row's radio list, not from the merged values.
                    string stause = btn.SelectedValue.Trim();//状态

                    Model.HJGL_CH_TrustItem getItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(Id);
                    Model.HJGL_CH_Trust getTrust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(getItem.CH_TrustID);
                    // Rules for a new state other than "1": if the old state is not "1" and
                    // differs from the new one, feedback is stamped with the current user and now,
                    // ignoring the grid cells. For example, old "3" and new "4" is stamped this
                    // way.
                    if (stause != "1")
                    {
                        if (getItem.States != "1" && getItem.States != stause)
                        {
                            getItem.States = stause;
                            getItem.FeedbackMan = this.CurrUser.UserName;
                            getItem.FeedbackDate = System.DateTime.Now;
                        }
                        else
                        {
                            // Covers old state "1", or no change: the grid's feedback man and date
                            // are used when present, else the current user and now. With
                            // BindGrid's prefill the grid cells are usually filled already.
                            getItem.States = stause;
                            if (!string.IsNullOrEmpty(project))
                            {
                                getItem.FeedbackMan = project;
                            }
                            else
                            {
                                getItem.FeedbackMan = this.CurrUser.UserName;
                            }
                            if (!string.IsNullOrEmpty(date))
                            {
                                getItem.FeedbackDate = Convert.ToDateTime(date);
                            }
                            else
                            {
                                getItem.FeedbackDate = System.DateTime.Now;
                            }
                        }
                        // Both the joint's check state and its feedback date for this NDT method
                        // are written back whenever a non-"1" state is saved.
                        BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(getItem.JOT_ID, getTrust.CH_NDTMethod, stause);
                        BLL.HJGL_PW_JointInfoService.JointRTFeedbackDateWriteBack(getItem.JOT_ID, getTrust.CH_NDTMethod, getItem.FeedbackDate);
                    }
                    else
                    {
                        // Choosing "1" only matters when the item is already in "1": its feedback
                        // is cleared and the joint's feedback date is reset to null. An item in
                        // another state keeps its state and feedback.
                        if (getItem.States == "1")
                        {
                            getItem.FeedbackMan = null;
                            getItem.FeedbackDate = null;
                            BLL.HJGL_PW_JointInfoService.JointRTFeedbackDateWriteBack(getItem.JOT_ID, getTrust.CH_NDTMethod, null);
                        }
                    }
                    // UnableCheck is always overwritten, but a blank reason leaves any earlier
                    // reason in place.
                    getItem.UnableCheck = unable;
                    if (!string.IsNullOrEmpty(reason))
                    {
                        getItem.UnableCheckReason = reason;
                    }
                    BLL.HJGL_CH_TrustItemService.UpdateTrustItem(getItem);
                    #endregion
                }
                // Rebinding once after all rows reloads states and the FilmNums column from the
                // database.
                BindGrid();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Resets the selected trust item to state "1" and removes its film and repair data. Only
        /// the single privileged account may do this, checked again here because the hidden button
        /// alone does not stop a request.
        /// </summary>
        protected void btnModify_Click(object sender, EventArgs e)
        {
            if (this.CurrUser.Account != "gly")
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择要修改状态的记录", MessageBoxIcon.Information);
                return;
            }
            else
            {
                // SelectedRowID is the trust item ID; the lookups and deletions below all key on
                // it.
                string trustItem = Grid1.SelectedRowID;
                Model.HJGL_CH_TrustItem trustCheckItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(Grid1.SelectedRowID);
                Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustCheckItem.CH_TrustID);

                // These queries are deferred, so each Count and each loop below runs a fresh query
                // against the database.
                var getFilmInfo = from x in Funs.DB.HJGL_BO_QualityRating
                                  where x.CH_TrustItemID == trustItem
                                  select x;
                var getRepairItemRecord = from x in Funs.DB.HJGL_CH_RepairItemRecord
                                          where x.TrustItemID == trustItem
                                          select x;
                var getRepairInfo = from x in Funs.DB.HJGL_CH_Repair
                                    where x.TrustItemID == trustItem
                                    select x;
                // For each repair item record, first deletes the repair film ratings linked to its
                // repair items, then the repair items themselves. Each step is submitted right
                // away, so deleted rows are gone before the next query runs.
                if (getRepairItemRecord.Count() > 0)
                {
                    foreach (var Rc in getRepairItemRecord)
                    {
                        var repairItem = from x in Funs.DB.HJGL_CH_RepairItem
                                         where x.RepairItemRecordId == Rc.RepairItemRecordId
                                         select x;
                        if (repairItem.Count() > 0)
                        {
                            var getFilmRepairInfo = from x in Funs.DB.HJGL_BO_QualityRatingRepair where repairItem.Select(y => y.CH_RepairItemId).Contains(x.CH_RepairItemId) select x;
                            if (getFilmRepairInfo.Count() > 0)
                            {
                                Funs.DB.HJGL_BO_QualityRatingRepair.DeleteAllOnSubmit(getFilmRepairInfo);
                                Funs.DB.SubmitChanges();
                            }
                            Funs.DB.HJGL_CH_RepairItem.DeleteAllOnSubmit(repairItem);
                            Funs.DB.SubmitChanges();
                        }
                    }
                }
                // After the items, the repair rows and then the repair item records for this trust
                // item are deleted.
                if (getRepairInfo.Count() > 0)
                {
                    Funs.DB.HJGL_CH_Repair.DeleteAllOnSubmit(getRepairInfo);
                    Funs.DB.SubmitChanges();
                }
                if (getRepairItemRecord.Count() > 0)
                {
                    Funs.DB.HJGL_CH_RepairItemRecord.DeleteAllOnSubmit(getRepairItemRecord);
                    Funs.DB.SubmitChanges();
                }
                // Film ratings are only marked for deletion here; they are removed by the same
                // SubmitChanges that saves the state change below.
                if (getFilmInfo.Count() > 0)
                {
                    Funs.DB.HJGL_BO_QualityRating.DeleteAllOnSubmit(getFilmInfo);
                }
                // Changing trustCheckItem and submitting through Funs.DB only saves the state if
                // that entity came from the same context; the state is then written back to the
                // joint.
                trustCheckItem.States = "1";
                Funs.DB.SubmitChanges();
                BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(trustCheckItem.JOT_ID, trust.CH_NDTMethod, "1");
                BindGrid();
                Alert.ShowInTop("已修改为待检测状态！", MessageBoxIcon.Success);
            }
        }

        /// <summary>
        /// Opens the film rating view for the selected trust item in Window1, passing the item ID
        /// and its trust's NDT method. Nothing opens if the item, its trust or the method is
        /// missing.
        /// </summary>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }
            else
            {
                string ID = Grid1.SelectedRowID;//主键ID
                if (!string.IsNullOrEmpty(ID))
                {
                    Model.HJGL_CH_TrustItem getItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(ID);
                    if (getItem != null)
                    {
                        Model.HJGL_CH_Trust getTrust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(getItem.CH_TrustID);
                        if (getTrust != null)
                        {
                            if (!string.IsNullOrEmpty(getTrust.CH_NDTMethod))
                            {
                                // The query string carries trustItemID and ndtType; the third
                                // format argument is not used by the format string.
                                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRatingView.aspx?trustItemID={0}&ndtType={1}", ID, getTrust.CH_NDTMethod, "编辑 - ")));
                            }
                        }
                    }
                }
            }
        }
    }
}
