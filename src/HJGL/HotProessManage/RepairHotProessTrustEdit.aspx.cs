/*
 * Lets a user create or edit a repair heat-treatment trust (saved with TrustType "2") and the weld
 * joints listed under it. Page_Load reads the trust and project ids from the query string, fills
 * the unit and trust-person lists, then PageInfoLoad fills the header fields and BindGrid shows
 * one row per joint, each with a checkbox list of heat-treatment types. ckSelect opens a child
 * window that writes the picked joints into hdItemsString, and Window1_Close rebuilds the grid
 * from that string. btnSave checks the form, inserts or updates the header, deletes the stored
 * items and then calls CollectGridJointInfo to recreate them from the grid. HotProessTrustId and
 * ProjectId live in ViewState so every postback handler sees the same trust.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class RepairHotProessTrustEdit : PageBase
    {
        #region 初始化

        /// <summary>
        /// Kept in ViewState so it survives postbacks. Empty or null means the trust has not been
        /// saved yet. btnSave sets it after the first insert, so a later save on the same page
        /// updates that record instead of inserting another.
        /// </summary>
        public string HotProessTrustId
        {
            get
            {
                return (string)ViewState["HotProessTrustId"];
            }

            set
            {
                ViewState["HotProessTrustId"] = value;
            }
        }

        /// <summary>
        /// Starts from the query string but is replaced by the stored trust's project when the
        /// trust exists. Both the unit list and the user list are filtered by it.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }

            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        #endregion

        #region 加载页面

        protected void Page_Load(object sender, EventArgs e)
        {
            // All setup runs only on the first request. On postbacks the dropdowns, header fields
            // and grid keep their values, and the checkbox lists keep their checked state.
            if (!IsPostBack)
            {
                this.HotProessTrustId = Request.Params["HotProessTrustId"];
                ProjectId = Request.Params["ProjectId"];
                // An existing trust's own ProjectId overrides the query value, so the dropdowns
                // list the trust's project even if the query names another one.
                var trust = HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (trust != null)
                {
                  ProjectId=trust.ProjectId;
                }
                // Only units of the project unit type BLL.Const.ProjectUnitType_4 are offered as
                // the trust unit.
                List<Model.Base_Unit> unitLists = BLL.Base_UnitService.GetUnitsByProjectUnitType(ProjectId, BLL.Const.ProjectUnitType_4);
                if (unitLists != null)
                {
                    drpUnit.DataTextField = "UnitName";
                    drpUnit.DataValueField = "UnitId";
                    drpUnit.DataSource = unitLists;
                    drpUnit.DataBind();
                }

                drpTrustMan.DataTextField = "UserName";
                drpTrustMan.DataValueField = "UserId";
                drpTrustMan.DataSource = BLL.Sys_UserService.GetUserListByProjectId(ProjectId);
                drpTrustMan.DataBind();
                // The placeholder item is added after binding, and then the current user is
                // pre-selected. PageInfoLoad runs after this and may replace that choice with the
                // stored trust person.
                BLL.Funs.FineUIPleaseSelect(drpTrustMan);
                drpTrustMan.SelectedValue = this.CurrUser.UserId;
                // PageInfoLoad must run after both dropdowns are bound, or setting their
                // SelectedValue would find no matching item.
                this.PageInfoLoad();
                var hotProessTrustItems = HJGL_CH_HotProessTrustService.GetHotProessTrustItem(ProjectId, this.HotProessTrustId);
                BindGrid(hotProessTrustItems);
            }
        }
        #endregion

        #region 基本信息
        /// <summary>
        ///加载页面信息
        /// </summary>
        private void PageInfoLoad()
        {
            // For an existing trust, the header fields are copied from the stored record. For a
            // new trust, the form is reset and a fresh code is generated.
            Model.HJGL_CH_HotProessTrust HotProessTrust = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
            if (HotProessTrust != null)
            {
                ProjectId = HotProessTrust.ProjectId;
                this.txtProjectName.Text = HotProessTrust.ProjectName;
                this.txtHotProessTrustCode.Text = HotProessTrust.HotProessTrustCode;
                if (!string.IsNullOrEmpty(HotProessTrust.TrustUnitId))
                {
                    this.drpUnit.SelectedValue = HotProessTrust.TrustUnitId;
                }
                this.txtConstructionNo.Text = HotProessTrust.ConstructionNo;
                if (!string.IsNullOrEmpty(HotProessTrust.TrstManId))
                {
                    this.drpTrustMan.SelectedValue = HotProessTrust.TrstManId;
                }
            }
            else
            {
                this.SimpleForm1.Reset();
                // The stored procedure is given the table, the code column, the login project and
                // a prefix. For example, project code "P01" on 15 March gives the prefix
                // "P01-0315-". It uses the login project, not the ProjectId property.
                string newCode = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectId", "dbo.HJGL_CH_HotProessTrust", "HotProessTrustCode", this.CurrUser.LoginProjectId, Base_ProjectService.GetProjectCode(this.CurrUser.LoginProjectId) + "-" + string.Format("{0:MMdd}", DateTime.Now) + "-");
                this.txtHotProessTrustCode.Text = newCode;
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
                if (project != null)
                {
                    this.txtProjectName.Text = project.ProjectName;
                    this.txtConstructionNo.Text = project.ProjectCode;
                }
                // The system administrator account is not pre-selected as trust person. Other
                // users get themselves as the default.
                if (this.CurrUser.UserId != BLL.Const.sysglyUserId)
                {
                    this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                }
            }
        }
        #endregion

        #region  JOT_ID列表绑定
        /// <summary>
        /// JOT_ID列表绑定
        /// </summary>
        /// <param name="lists">数据集</param>
        private void BindGrid(List<HJGL_View_CH_HotProessTrustItem> lists)
        {

            // RecordCount is taken from the full table before filtering. The grid filter and then
            // paging are applied, so only the current page is bound.
            DataTable dt = LINQToDataTable(lists);
            this.Grid1.RecordCount = dt.Rows.Count;
            DataTable tb = GetFilteredTable(Grid1.FilteredData, dt);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
            // This query is deferred. Each Where or FirstOrDefault below runs a separate database
            // query for each grid row.
            var hotProessTrustItems =from x in BLL.Funs.DB.HJGL_CH_HotProessTrustItem select x;
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)this.Grid1.Rows[i].FindControl("cblProessTypes");
                // DataKeys[0] is the joint id and DataKeys[1] is the trust item id. Values[10] is
                // read by column position, so reordering the grid columns in the markup changes
                // which value is read here.
                string jot_id = this.Grid1.Rows[i].DataKeys[0].ToString();
                string hotProessTrustItemId = this.Grid1.Rows[i].DataKeys[1].ToString();
                string trustItemID = this.Grid1.Rows[i].Values[10].ToString();
                List<Model.HJGL_CH_HotProessTrustItem> itemLists = new List<Model.HJGL_CH_HotProessTrustItem>();  
                // Finds this joint's items in other trusts. When the row carries a TrustItemID,
                // the search is limited to items with that same TrustItemID.
                if (string.IsNullOrEmpty(trustItemID))
                {
                    itemLists = hotProessTrustItems.Where(x => x.JOT_ID == jot_id && x.HotProessTrustId != this.HotProessTrustId).ToList();
                }
                else
                {
                    itemLists = hotProessTrustItems.Where(x => x.JOT_ID == jot_id && x.HotProessTrustId != this.HotProessTrustId && x.TrustItemID== trustItemID).ToList();
                }
                List<string> proessTypes = new List<string>();
                foreach (var item in itemLists)
                {
                    if (!string.IsNullOrEmpty(item.ProessTypes))
                    {
                        var proessResult = BLL.Funs.DB.HJGL_CH_HotProessResult.FirstOrDefault(x => x.JOT_ID == item.JOT_ID
                        && x.ProessTypes == item.ProessTypes && x.HotProessTrustId == item.HotProessTrustId);
                        // A type counts as already handled only when its result is passed (IsOK
                        // true) or still pending (null). Types whose result failed are left out,
                        // so they can be entrusted again.
                        if (proessResult != null && (proessResult.IsOK == true || proessResult.IsOK == null))
                        {
                            // ProessTypes holds ids separated by '|'. For example, "4|5" adds "4"
                            // and "5", and empty segments are skipped.
                            string[] ProessTypess = item.ProessTypes.Split('|');
                            foreach (var Proesss in ProessTypess)
                            {
                                if (!string.IsNullOrEmpty(Proesss))
                                {
                                    proessTypes.Add(Proesss);
                                }
                            }

                        }
                    }
                }
                Model.HJGL_PW_JointInfo getJotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jot_id);
                // GetNeedProessTypes receives the joint's required types and the handled list
                // built above, together with the trust, joint and item ids, and its result becomes
                // the checkbox options for this row.
                cblProessTypes.DataSource = BLL.HJGL_CH_HotProessTrustService.GetNeedProessTypes(getJotInfo.ProessTypes, proessTypes, this.HotProessTrustId, jot_id, hotProessTrustItemId);
                cblProessTypes.DataBind();

                // When editing a saved trust, the row's stored types are split the same way, and
                // each checkbox whose value maps through GetProessTypesId to a stored id is
                // checked.
                if (!string.IsNullOrEmpty(this.HotProessTrustId))
                {
                    List<string> selectProessTypes = new List<string>();
                    Model.HJGL_CH_HotProessTrustItem trustItemList = hotProessTrustItems.FirstOrDefault(x => x.JOT_ID == jot_id && x.HotProessTrustItemId == hotProessTrustItemId);
                    if (!string.IsNullOrEmpty(trustItemList.ProessTypes))
                    {
                        string[] ProessTypess = trustItemList.ProessTypes.Split('|');
                        foreach (var Proesss in ProessTypess)
                        {
                            if (!string.IsNullOrEmpty(Proesss))
                            {
                                selectProessTypes.Add(Proesss);
                            }
                        }

                    }
                    for (int j = 0; j < cblProessTypes.Items.Count; j++)
                    {
                        foreach (var item in selectProessTypes)
                        {
                            if (BLL.HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[j].Value) == item)
                            {
                                cblProessTypes.Items[j].Selected = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 保存按钮
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the user's button permission, checked for the login project with a
            // fixed menu id and the submit label.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", "提交"))
            {
                // The code must be unique in the login project. The current trust id is passed so
                // the trust is not counted as a duplicate of itself.
                if (BLL.HJGL_CH_HotProessTrustService.IsExistTrustCode(this.txtHotProessTrustCode.Text, this.HotProessTrustId, this.CurrUser.LoginProjectId))
                {
                    ShowNotify("委托单号已存在，请重新录入！", MessageBoxIcon.Warning);
                    return;
                }
                int n = 0;
                // Counts the rows that have at least one checked type, breaking after the first
                // checked box in each row. For example, with 3 rows where only 2 have a check, n
                // is 2 and the save is refused.
                for (int i = 0; i < this.Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)this.Grid1.Rows[i].FindControl("cblProessTypes");
                    for (int j = 0; j < cblProessTypes.Items.Count; j++)
                    {
                        if (cblProessTypes.Items[j].Selected)
                        {
                            n++;
                            break;
                        }
                    }
                }
                if (n < this.Grid1.Rows.Count)
                {
                    ShowNotify("热处理类型不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                Model.HJGL_CH_HotProessTrust newHotProessTrust = new Model.HJGL_CH_HotProessTrust();
                newHotProessTrust.ProjectId = this.ProjectId;
                newHotProessTrust.HotProessTrustCode = this.txtHotProessTrustCode.Text.Trim();
                // A selected value of the string "null" is treated as no selection, and the field
                // is left unset.
                if (this.drpUnit.SelectedValue != "null")
                {
                    newHotProessTrust.TrustUnitId = this.drpUnit.SelectedValue;
                }
                newHotProessTrust.ProjectName = this.txtProjectName.Text.Trim();
                newHotProessTrust.ConstructionNo = this.txtConstructionNo.Text.Trim();
                if (this.drpTrustMan.SelectedValue != "null")
                {
                    newHotProessTrust.TrstManId = this.drpTrustMan.SelectedValue;
                }
                // A known id means update. Otherwise a new id is generated and stored in
                // HotProessTrustId before the insert, and CollectGridJointInfo then uses that id
                // for the items.
                if (!string.IsNullOrEmpty(HotProessTrustId))
                {
                    newHotProessTrust.HotProessTrustId = HotProessTrustId;
                    BLL.HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(newHotProessTrust);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改返修热处理委托信息");
                }
                else
                {
                    HotProessTrustId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessTrust));
                    newHotProessTrust.HotProessTrustId = HotProessTrustId;
                    newHotProessTrust.TrustType = "2";
                    BLL.HJGL_CH_HotProessTrustService.AddCH_HotProessTrust(newHotProessTrust);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加返修热处理委托信息");
                }
                //删除原来的焊口信息
                HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustItemByCH_HotProessTrustID(HotProessTrustId);               
                // Items are rebuilt only after the old ones were deleted on the line above.
                // Reversing the order would remove the items just created, and skipping the delete
                // would leave duplicates.
                CollectGridJointInfo();

                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Passes the trust id back to the parent page and closes this window.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(newHotProessTrust.HotProessTrustId) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
      
        /// <summary>
        /// 整理GRIDITEM数据
        /// </summary>
        private void CollectGridJointInfo()
        {
            // Each merged row carries its status, the edited field values and its grid index. The
            // checkbox list is not among the values, so it is read from the server-side row at
            // that index.
            JArray mergedData = Grid1.GetMergedData();

            foreach (JObject mergedRow in mergedData)
            {
                string status = mergedRow.Value<string>("status");                  //删除新增等所有状态
                JObject values = mergedRow.Value<JObject>("values");
                int rowIndex = mergedRow.Value<int>("index");
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)this.Grid1.Rows[rowIndex].FindControl("cblProessTypes");
                string projectTypes = string.Empty;
                for (int j = 0; j < cblProessTypes.Items.Count; j++)
                {
                    if (cblProessTypes.Items[j].Selected)
                    {


                        // One trust item is stored for each checked type. For example, a joint
                        // with two checked types produces two items that share the joint, date,
                        // remark and TrustItemID.
                        Model.HJGL_CH_HotProessTrustItem newHotProessTrustItem = new Model.HJGL_CH_HotProessTrustItem();
                        newHotProessTrustItem.HotProessTrustId = HotProessTrustId;
                        newHotProessTrustItem.JOT_ID = values.Value<string>("JOT_ID").ToString();
                        newHotProessTrustItem.ProessTypes = BLL.HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[j].Value);
                        newHotProessTrustItem.TrustDate = BLL.Funs.GetNewDateTime(values.Value<string>("TrustDate").ToString());
                        newHotProessTrustItem.Remark = values.Value<string>("Remark");
                        newHotProessTrustItem.TrustItemID = values.Value<string>("TrustItemID").ToString();

                        BLL.HJGL_CH_HotProessTrustService.AddCH_HotProessTrustItem(newHotProessTrustItem);
                        // Contains is a substring test on the type id. Matching ids also get a
                        // heat-treatment item record, created only if none exists yet for this
                        // joint, type and trust, so saving again does not duplicate it.
                        if (newHotProessTrustItem.ProessTypes.Contains("4") || newHotProessTrustItem.ProessTypes.Contains("5"))
                        {
                            var proessItem = BLL.Funs.DB.HJGL_HotProessItem.FirstOrDefault(x => x.JOT_ID == newHotProessTrustItem.JOT_ID && x.ProessTypes == newHotProessTrustItem.ProessTypes
                             && x.HotProessTrustId == this.HotProessTrustId);
                            if (proessItem == null)
                            {
                                Model.HJGL_HotProessItem newHotProessItem = new Model.HJGL_HotProessItem();
                                newHotProessItem.HotProessItemId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProessItem));
                                newHotProessItem.JOT_ID = newHotProessTrustItem.JOT_ID;
                                newHotProessItem.HotProessTrustId = this.HotProessTrustId;
                                newHotProessItem.ProessTypes = newHotProessTrustItem.ProessTypes;
                                // GetSortIndex receives the trust, the joint and the type.
                                newHotProessItem.SortIndex = HJGL_HotProessManageEditService.GetSortIndex(this.HotProessTrustId, newHotProessTrustItem.JOT_ID, newHotProessTrustItem.ProessTypes);
                                BLL.HJGL_HotProessManageEditService.AddHotProessItem(newHotProessItem, "", null);
                            }                            
                        }
                        //录入结果信息
                        var proessResult = BLL.Funs.DB.HJGL_CH_HotProessResult.FirstOrDefault(x => x.JOT_ID == newHotProessTrustItem.JOT_ID
                        && x.ProessTypes == newHotProessTrustItem.ProessTypes && x.HotProessTrustId == this.HotProessTrustId);
                        // A result row is created once per joint, type and trust, with IsOK left
                        // unset. BindGrid and the delete handler treat that unset value as a
                        // pending result.
                        if (proessResult == null)
                        {
                            Model.HJGL_CH_HotProessResult newHotProessResult = new Model.HJGL_CH_HotProessResult();
                            newHotProessResult.JOT_ID = newHotProessTrustItem.JOT_ID;
                            newHotProessResult.HotProessTrustId = this.HotProessTrustId;
                            newHotProessResult.ProessTypes = newHotProessTrustItem.ProessTypes;
                            BLL.HJGL_CH_HotProessResultService.AddHotProessResult(newHotProessResult);
                        }
                    }
                }
            }
        }
        #endregion

        #region 窗体关闭事件
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            List<string> str= BLL.Funs.GetStrListByStr(this.hdItemsString.Text, '|');
            // hdItemsString holds the state the child window saved on close. The grid is rebuilt
            // from that selection, so rows in the grid before the window opened are not kept.
            List<HJGL_View_CH_HotProessTrustItem> lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustAddItem(this.hdItemsString.Text);
            BindGrid(lists);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 右键删除菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Removal happens only in the in-memory list, which is then rebound. The database
            // changes only on save, when all items are deleted and recreated from the grid.
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<HJGL_View_CH_HotProessTrustItem> lists = new List<HJGL_View_CH_HotProessTrustItem>();
                // If a selection from the child window is present, it is the source. Otherwise the
                // trust's stored items are loaded, which needs a trust id.
                if (!string.IsNullOrEmpty(this.hdItemsString.Text))
                {
                    lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustAddItem(this.hdItemsString.Text);
                }
                else if (string.IsNullOrEmpty(this.hdItemsString.Text) && HotProessTrustId != null)
                {
                    lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustItem(ProjectId, HotProessTrustId);
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowID = this.Grid1.DataKeys[rowIndex][0].ToString(); ;

                    // Rows are matched by joint id alone, and only the first list entry for that
                    // joint is removed.
                    var addHotProessItem = lists.FirstOrDefault(x => x.JOT_ID == rowID);
                    if (addHotProessItem != null)
                    {
                        // For an unsaved trust, no results can exist yet, so the row is simply
                        // dropped.
                        if (string.IsNullOrEmpty(HotProessTrustId))
                        {
                            lists.Remove(addHotProessItem);
                        }
                        else
                        {
                            var result = BLL.Funs.DB.HJGL_CH_HotProessResult.FirstOrDefault(x => x.HotProessTrustId == addHotProessItem.HotProessTrustId && x.JOT_ID == addHotProessItem.JOT_ID && addHotProessItem.ProessTypes== x.ProessTypes);
                            if (result != null)
                            {
                                // A pending result allows removal. Once a result has been fed back
                                // (IsOK true or false), the handler returns without rebinding, so
                                // any removals made earlier in this loop are not shown.
                                if (result.IsOK == null)
                                {
                                    lists.Remove(addHotProessItem);

                                }
                                else
                                {
                                    ShowNotify("热处理结果已反馈，无法删除!", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                lists.Remove(addHotProessItem);
                            }
                        }
                    }
                }
                BindGrid(lists);
                ShowNotify("操作完成!", MessageBoxIcon.Success);
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 选择焊口信息
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            // A unit must be chosen first. The string "null" is rejected like an empty value.
            if (!string.IsNullOrEmpty(drpUnit.SelectedValue) && drpUnit.SelectedValue!="null")
            {
                // The child page receives unit id, trust id and project id joined by '|'. For
                // example, a new trust gives "unitId||projectId".
                string str = drpUnit.SelectedValue+"|"+this.HotProessTrustId+"|"+this.ProjectId;
                string window1 = String.Format("HotProessTrustItemEdit.aspx?strList={0}", str, "编辑 - ");
                // GetSaveStateReference makes the child window's saved state land in
                // hdItemsString, which Window1_Close reads when the window closes.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(window1));
            }
            else
            {
                Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Returns "是" when the TrustItemID value is non-empty. Null or an empty string returns an
        /// empty string.
        /// </summary>
        protected string ConvertIsRepair(object TrustItemID)
        {
            string result = string.Empty;
            if (TrustItemID != null)
            {
                string trustItemID = TrustItemID.ToString();
                if (!string.IsNullOrEmpty(trustItemID))
                {
                    result = "是";
                }
            }

            return result;
        }
    }
}
