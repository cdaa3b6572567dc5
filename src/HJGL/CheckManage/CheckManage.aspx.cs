/*
 * Lists check items (trust items) for one NDT method id fixed in the SQL, lets users record a
 * check state and feedback for each row, and lets the "gly" account reset an item to state "1".
 * Page_Load binds the dropdowns, builds the project tree and calls BindGrid. Every filter, paging,
 * sorting and tree-click handler calls BindGrid again, which rebuilds the whole query from the
 * current control values. Grid1_RowDataBound fills each row's radio list with the check states.
 * btnSave_Click reads the edited rows back by their grid position and writes the item state and
 * feedback through HJGL_PW_JointInfoService. btnModify_Click deletes the item's rating and repair
 * rows before resetting its state.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class CheckManage : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request; on postbacks the controls keep their
            // selections, and each event handler rebinds the grid itself.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid;
                // ddlPageSize_SelectedIndexChanged later parses this value back into
                // Grid1.PageSize.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                // The reset button is shown only to account "gly"; btnModify_Click repeats the
                // same account check on the server.
                if (this.CurrUser.Account == "gly")
                {
                    this.btnModify.Hidden = false;
                }

                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Uses the same call with "1" as InitTreeMenu, so the dropdown and the tree offer
                // the same projects.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Adds the please-select entry; the code in this page treats the value "null" as
                // no selection.
                Funs.FineUIPleaseSelect(this.drpProjectId);

                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                this.drpState.DataSource = BLL.DropListService.CheckStatesList();
                this.drpState.DataBind();
                Funs.FineUIPleaseSelect(this.drpState);

                // The tree is built only after the project dropdown is bound, because InitTreeMenu
                // reads the dropdown's selected value.
                this.InitTreeMenu();
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定树
        /// <summary>
        /// 绑定树
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared first so that rebuilding on each project change does not duplicate nodes.
            this.tvControlItem.Nodes.Clear();


            // 1.获取当前项目列表
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            // The root gets NodeID "0" and no click event; only the project nodes below it raise
            // NodeCommand.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.Base_Project> projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // When the dropdown holds a real project id, the tree is narrowed to that one project;
            // with null or "null" every project of the user is listed. Example: picking one
            // project leaves the root with a single child.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projectList=projectList.Where(e => e.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var item in projectList)
            {
                TreeNode newNode = new TreeNode();
                newNode.Text = item.ProjectCode;
                // The node id is the ProjectId itself, which BindGrid passes directly as
                // @ProjectId.
                newNode.NodeID = item.ProjectId;
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = item.ProjectName;
                rootNode.Nodes.Add(newNode);
            }
        }

        /// <summary>
        /// 树选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Remembers the clicked project for one month in the SelectedProject cookie; BindGrid
            // falls back to GetCookiesProjectId when no tree node is selected.
            HttpCookie cookie = new HttpCookie("SelectedProject");
            cookie.Values["projectId"] = this.tvControlItem.SelectedNodeID;
            cookie.Expires = DateTime.Now.AddMonths(1);
            Response.Cookies.Add(cookie);

            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strProjectIds = BLL.Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId,"1");
            // All joins are LEFT JOINs, but the WHERE on Trust.CH_NDTMethod keeps only items whose
            // trust exists and has the fixed method id. PointType '2' is shown as 'K', anything
            // else as null. FilmNums is filled only for states '3' and '4'. It joins the FilmNum
            // values of ratings marked Remake=1 or '不合格' in film order. Example: films A1 and A2
            // give ",A1,A2", and STUFF removes the first character to leave "A1,A2".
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
                              WHERE Trust.CH_NDTMethod='20d2cbca-8b3d-434b-b1c1-181796986fa5' ";


            // Filters are appended as SqlParameter values, so user text never becomes part of the
            // SQL string itself.
            List<SqlParameter> listStr = new List<SqlParameter>();

            // A project condition is always added: the selected tree node first, else the cookie
            // project, else the user's login project. The grid therefore never mixes rows from
            // several projects.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND Trust.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (this.GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND Trust.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND Trust.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }

            // The text is wrapped in % for a contains match; for example "B01" becomes "%B01%".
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
            // A chosen state is matched exactly; "null" is the no-selection value.
            if (this.drpState.SelectedValue != "null")
            {
                strSql += " AND trustDetail.States = @States";
                listStr.Add(new SqlParameter("@States", this.drpState.SelectedValue));
            }
            else //待检 和 合格
            {
                strSql += " AND trustDetail.States <> '2' ";
            }
            // Limits the list to batch details with PointType '2', the same value the SELECT shows
            // as 'K'.
            if (this.ckbIsExp.Checked)
            {
                strSql += " AND BatchDetail.PointType = @PointType";
                listStr.Add(new SqlParameter("@PointType", "2"));
            }
            if (this.ckbIsFilm.Checked)
            {
                // Keeps only items with at least one quality rating row, whatever its result.
                // FilmNums, by contrast, lists only re-shot or failed films.
                strSql += " AND (select count(*) from dbo.HJGL_BO_QualityRating qua where qua.CH_TrustItemID =trustDetail.CH_TrustItemID)>0";
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the full query result before filtering and paging, so the
            // pager counts every row the SQL returned.
            Grid1.RecordCount = source.Rows.Count;
            source = GetFilteredTable(Grid1.FilteredData, source);
            // Only the current page is bound, so the loop below touches only the visible rows.
            var table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();

            #region 赋值
            //一次RT规则：1、记录检测人为“待检测”状态，检测人默认登录人员；2、以后检测反馈日期修改为记录检测日期；
            for (int rowIndex = 0; rowIndex < Grid1.Rows.Count; rowIndex++)
            {
                // Positions 12 and 14 follow the grid's column order in the markup, so adding or
                // moving a column shifts which cells get filled. The defaults live only in the
                // bound rows; nothing is written to the database here.
                if (string.IsNullOrEmpty(Grid1.Rows[rowIndex].Values[12].ToString()))
                {
                    Grid1.Rows[rowIndex].Values[12] = this.CurrUser.UserName;
                }

                if (string.IsNullOrEmpty(Grid1.Rows[rowIndex].Values[14].ToString()))
                {
                    // The minute-precision text is later read back by btnSave_Click through
                    // Convert.ToDateTime.
                    Grid1.Rows[rowIndex].Values[14] = string.Format("{0:yyyy-MM-dd HH:mm}", System.DateTime.Now);
                }
            }
            #endregion
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging reruns the full query, and the requested page is cut from the fresh rows.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also rebinds from a fresh query rather than reordering the rows already
            // shown.
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set before rebinding, so the current page is recomputed with it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 项目下拉框选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt; the grid keeps its rows until a node is clicked or another
            // filter rebinds.
            this.InitTreeMenu();
        } 
        #endregion

        #region TextBox 、DropDownList改变查询
        /// <summary>
        /// 文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Each filter handler rebuilds the query from all current control values, so the text
            // boxes, state dropdown and checkboxes combine.
            this.BindGrid();
        }

        /// <summary>
        /// 探伤类型下拉框选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpNdtType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds with the current filters, like the other change handlers.
            this.BindGrid();
        }

        /// <summary>
        /// 下拉框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpState_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the state dropdown switches BindGrid between an exact state match and
            // excluding state '2'.
            this.BindGrid();
        }

        /// <summary>
        /// 抽探选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbIsExp_OnCheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox adds or drops the PointType '2' condition on the next query.
            this.BindGrid();
        }

        /// <summary>
        /// 查看底片事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckbIsFilm_OnCheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox adds or drops the at-least-one-rating condition.
            this.BindGrid();
        }
        #endregion

        #region 行绑定
        /// <summary>
        /// 行绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            // The first data key holds the trust item id, which is used to load the stored record
            // for this row.
            string trustItemId = Grid1.DataKeys[e.RowIndex][0].ToString();
            // RadioButtonList控件
            System.Web.UI.WebControls.RadioButtonList cblCheckState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[e.RowIndex].FindControl("cblCheckState");
            // Filled on every bind, so each row's radio list offers the same states as drpState.
            cblCheckState.Items.AddRange(BLL.DropListService.CheckStatesList());

            Model.HJGL_CH_TrustItem trustItem = BLL.HJGL_TrustManageEditService.GetCH_TrustItemById(trustItemId);
            Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
            if (trustItem != null)
            {
                if (!string.IsNullOrEmpty(trustItem.States))
                {
                    // Selects the radio item whose value equals the stored state. If none match,
                    // nothing is selected, and btnSave_Click then reads an empty SelectedValue.
                    for (int i = 0; i < cblCheckState.Items.Count; i++)
                    {
                        if (cblCheckState.Items[i].Value == trustItem.States)
                        {
                            cblCheckState.Items[i].Selected = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region 修改事件
        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the "提交" button permission for the login project, the user and a
            // fixed menu id.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                // Each merged entry carries "index", the row position, and "values", the row's
                // cells keyed by field name.
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject values in mergedData)
                {
                    int rowIndex = values.Value<int>("index");
                    JObject modifiedFields = values.Value<JObject>("values");
                    string FeedbackMan = modifiedFields.Value<string>("FeedbackMan");
                    string FeedbackDate = modifiedFields.Value<string>("FeedbackDate");
                    // Convert.ToBoolean accepts "True" or "False" in any case and returns false
                    // for null.
                    bool Unable = Convert.ToBoolean(modifiedFields.Value<string>("UnableCheck"));
                    string UnableReason = modifiedFields.Value<string>("UnableCheckReason");   
                    // The row index maps back into DataKeys and Rows, so the grid must not be
                    // rebound inside the loop; BindGrid runs only after it.
                    string trustItemId = Grid1.DataKeys[rowIndex][0].ToString();

                    // RadioButtonList控件
                    System.Web.UI.WebControls.RadioButtonList cblCheckState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");
                    // The state comes from the server-side radio list in that row, not from the
                    // merged values.
                    string cbCheckState = cblCheckState.SelectedValue.Trim();

                    Model.HJGL_CH_TrustItem trustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(trustItemId);
                    Model.HJGL_CH_Trust trust= BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);

                    // Traced cases: stored "3" and chosen "4" restamp the current user and time.
                    // Stored "1" and chosen "3" take the row's FeedbackMan and FeedbackDate, which
                    // BindGrid prefilled. Stored "3" and chosen "3" keep the row's values.
                    if (cbCheckState != "1")
                    {
                        if (trustItem.States != "1" && trustItem.States != cbCheckState)
                        {
                            //判断history状态：当次反馈状态和之前状态不一致，则重新记录检测人及检测日期；反之则只修改反馈状态
                            trustItem.States = cbCheckState;
                            trustItem.FeedbackMan = CurrUser.UserName;
                            trustItem.FeedbackDate = DateTime.Now;
                        }
                        else
                        {
                            trustItem.States = cbCheckState;
                            if (!string.IsNullOrEmpty(FeedbackMan))
                            {
                                trustItem.FeedbackMan = FeedbackMan;
                            }
                            else
                            {
                                trustItem.FeedbackMan = CurrUser.UserName;
                            }
                            if (!string.IsNullOrEmpty(FeedbackDate))
                            {
                                // Convert.ToDateTime uses the current culture; the yyyy-MM-dd
                                // HH:mm text written by BindGrid parses back.
                                trustItem.FeedbackDate = Convert.ToDateTime(FeedbackDate);
                            }
                            else
                            {
                                trustItem.FeedbackDate = DateTime.Now;
                            }
                        }
                        // The joint's check state and feedback date are written back under the
                        // trust's NDT method only after the item fields are set, so they carry the
                        // final values.
                        BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(trustItem.JOT_ID, trust.CH_NDTMethod, cbCheckState);
                        BLL.HJGL_PW_JointInfoService.JointRTFeedbackDateWriteBack(trustItem.JOT_ID, trust.CH_NDTMethod, trustItem.FeedbackDate);
                    }
                    else
                    {
                        // With "1" chosen, changes happen only when the stored state is already
                        // "1". For any other stored state, this branch leaves the state and the
                        // feedback fields as they are.
                        if (trustItem.States == "1")
                        {
                            //若修改为待检状态，则相应的反馈检测人和检测日期也要去掉
                            trustItem.FeedbackMan = null;
                            trustItem.FeedbackDate = null;
                            BLL.HJGL_PW_JointInfoService.JointRTFeedbackDateWriteBack(trustItem.JOT_ID, trust.CH_NDTMethod, null);
                        }
                    }
                    // UnableCheck is always overwritten, but the reason only when non-empty, so
                    // clearing the reason cell keeps the stored reason.
                    trustItem.UnableCheck = Unable;
                    if (!string.IsNullOrEmpty(UnableReason))
                    {
                        trustItem.UnableCheckReason = UnableReason;
                    }
                    // Each row is saved on its own inside the loop.
                    BLL.HJGL_CH_TrustItemService.UpdateTrustItem(trustItem);
                }
                // Rebinding once after all rows reloads the saved states and reapplies the
                // defaults.
                BindGrid();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnModify_Click(object sender, EventArgs e)
        {
            // Server-side repeat of the rule that shows the button only to "gly".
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

            // The names here run against their contents: trustItem is the id string, trust holds
            // the trust item record, and item holds its trust.
            string trustItem = Grid1.SelectedRowID;

            Model.HJGL_CH_TrustItem trust = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(Grid1.SelectedRowID);
            Model.HJGL_CH_Trust item = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trust.CH_TrustID);
            // These queries are deferred; each Count(), foreach and DeleteAllOnSubmit runs against
            // the database when reached.
            IQueryable<Model.HJGL_BO_QualityRating> q = BLL.Funs.DB.HJGL_BO_QualityRating.Where(x => x.CH_TrustItemID == trustItem);
            IQueryable<Model.HJGL_CH_RepairItemRecord> r = BLL.Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.TrustItemID == trustItem);
            IQueryable<Model.HJGL_CH_Repair> t = BLL.Funs.DB.HJGL_CH_Repair.Where(x => x.TrustItemID == trustItem);
            // The deletion runs from the most dependent rows outward. Rating-repair rows go first,
            // then the repair items of each repair item record, then repairs, then the records
            // themselves, and the quality ratings last.
            if (r.Count() > 0)
            {
                foreach (var item2 in r)
                {
                    var repairItem = BLL.Funs.DB.HJGL_CH_RepairItem.Where(x => x.RepairItemRecordId == item2.RepairItemRecordId);
                    if (repairItem.Count() > 0)
                    {
                        // Contains over the selected ids becomes an IN condition on this record's
                        // repair item ids.
                        var qRepair = BLL.Funs.DB.HJGL_BO_QualityRatingRepair.Where(x => repairItem.Select(y => y.CH_RepairItemId).Contains(x.CH_RepairItemId));
                        if (qRepair.Count() > 0)
                        {
                            BLL.Funs.DB.HJGL_BO_QualityRatingRepair.DeleteAllOnSubmit(qRepair);
                            BLL.Funs.DB.SubmitChanges();
                        }
                        BLL.Funs.DB.HJGL_CH_RepairItem.DeleteAllOnSubmit(repairItem);
                        BLL.Funs.DB.SubmitChanges();
                    }
                }
            }
            if (t.Count() > 0)
            {
                BLL.Funs.DB.HJGL_CH_Repair.DeleteAllOnSubmit(t);
                BLL.Funs.DB.SubmitChanges();
            }
            if (r.Count() > 0)
            {
                BLL.Funs.DB.HJGL_CH_RepairItemRecord.DeleteAllOnSubmit(r);
                BLL.Funs.DB.SubmitChanges();
            }
            if(q.Count()>0)
            {
                // The ratings are only queued here; the SubmitChanges that stores state "1"
                // deletes them.
                BLL.Funs.DB.HJGL_BO_QualityRating.DeleteAllOnSubmit(q);
            }
            trust.States = "1";
            BLL.Funs.DB.SubmitChanges();
            
            // Only the joint's check state is written back as "1". The joint feedback date is not
            // reset here, unlike the path in btnSave_Click that writes null.
            BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(trust.JOT_ID, item.CH_NDTMethod, "1");
            this.BindGrid();
            Alert.ShowInTop("已修改为待检测状态！", MessageBoxIcon.Success);
        }

        /// <summary>
        /// 查看按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            // Viewing needs one selected row; with none, only a notice is shown.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }

            // SelectedRowID serves as the trust item id, as in btnModify_Click.
            string trustItemId = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(trustItemId))
            {
                var trustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(trustItemId);
                if (trustItem != null)
                {
                    var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
                    if (trust != null)
                    {
                        // The window opens only when the item, its trust and the NDT method all
                        // exist; otherwise the click does nothing and shows no message.
                        if (!string.IsNullOrEmpty(trust.CH_NDTMethod))
                        {
                            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualityRatingView.aspx?trustItemID={0}&ndtType={1}", trustItemId, trust.CH_NDTMethod, "编辑 - ")));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
