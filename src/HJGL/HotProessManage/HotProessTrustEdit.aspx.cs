/*
 * Edits a heat-treatment trust record and its per-joint items on a FineUI page. On first load it
 * reads the trust and project IDs from the query string, fills the unit and trust-person
 * drop-downs, fills the header from the stored trust or a generated code, and binds the grid of
 * joints. BindGrid gives each row a checkbox list of treatment types, using other trusts' items
 * and results for the same joint, and re-checks the types already stored for this trust. Joints
 * are added through a child window that writes a '|'-joined list into hdItemsString, which is read
 * back when the window closes. Saving writes the header, deletes all of the trust's items, and
 * re-creates one item per checked type, plus result and process rows where none exist.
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
    /// <summary>
    /// 页面对象
    /// </summary>
    public partial class HotProessTrustEdit : PageBase
    {
        #region 定义属性

        /// <summary>
        /// Key of the trust being edited, kept in ViewState so it survives postbacks. Null or empty
        /// means a new trust; btnSave_Click fills it with a fresh ID on the first save, so later
        /// saves update instead of insert.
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
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            // Project scope for lookups and code generation, also kept in ViewState. Page_Load and
            // PageInfoLoad replace the query-string value with the stored trust's own project when
            // a stored trust exists.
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

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only once. On postbacks the drop-downs, header and grid keep their state,
            // and only the handlers below rebuild the grid.
            if (!IsPostBack)
            {
                this.HotProessTrustId = Request.Params["HotProessTrustId"];
                this.ProjectId = Request.Params["ProjectId"];
                // When editing, the stored trust's project overrides the query-string ProjectId,
                // so the unit and user lists below are built for that project.
                var ch = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
                if (ch!=null)
                {
                    this.ProjectId = ch.ProjectId;
                }
                // Only units returned for Const.ProjectUnitType_4 are offered. If the service
                // returns null the list stays empty, and ckSelect_Click will then refuse to open
                // the joint picker.
                List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(ProjectId,Const.ProjectUnitType_4);
                if (units != null)
                {
                    this.drpUnit.DataTextField = "UnitName";
                    this.drpUnit.DataValueField = "UnitId";
                    this.drpUnit.DataSource = units;
                    this.drpUnit.DataBind();
                }
                this.drpTrustMan.DataTextField = "UserName";
                this.drpTrustMan.DataValueField = "UserId";
                this.drpTrustMan.DataSource = BLL.Sys_UserService.GetUserListByProjectId(ProjectId);
                this.drpTrustMan.DataBind();
                // The please-select entry is added after binding. The current user is then
                // preselected, and PageInfoLoad may overwrite that choice with the stored
                // TrstManId.
                BLL.Funs.FineUIPleaseSelect(this.drpTrustMan);
                this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                PageInfoLoad();
                // Initial grid rows are the saved items of this trust. They are bound after
                // PageInfoLoad so that BindGrid sees the final ProjectId and HotProessTrustId.
                List<Model.HJGL_View_CH_HotProessTrustItem> lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustItem(this.ProjectId, this.HotProessTrustId);
                BindGrid(lists);

            }
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        private void PageInfoLoad()
        {
            // Fills the header from the stored trust when editing, or from project defaults when
            // creating. An empty TrustUnitId or TrstManId leaves that drop-down on whatever
            // Page_Load selected.
            var model = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(HotProessTrustId);
            if (model != null)
            {
                this.ProjectId = model.ProjectId;
                this.txtProjectName.Text = model.ProjectName;
                this.txtHotProessTrustCode.Text = model.HotProessTrustCode;
                if (!string.IsNullOrEmpty(model.TrustUnitId))
                {
                    this.drpUnit.SelectedValue = model.TrustUnitId;
                }
                this.txtConstructionNo.Text = model.ConstructionNo;
                if (!string.IsNullOrEmpty(model.TrstManId))
                {
                    this.drpTrustMan.SelectedValue = model.TrstManId;
                }
            }
            else
            {
                this.SimpleForm1.Reset();
                // A new trust code comes from a stored procedure scoped by project, using the
                // prefix projectCode-MMdd-. For example, project code P01 on 3 March gives the
                // prefix P01-0303-, and the procedure supplies the rest.
                this.txtHotProessTrustCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectIdNoR", "dbo.HJGL_CH_HotProessTrust", "HotProessTrustCode", this.ProjectId, BLL.Base_ProjectService.GetProjectCode(this.ProjectId) + "-" +string.Format("{0:MMdd}", DateTime.Now) + "-");
                Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (project != null)
                {
                    this.txtProjectName.Text = project.ProjectName;
                    this.txtConstructionNo.Text = project.ProjectCode;
                }
                // The user whose ID equals Const.sysglyUserId is not preselected here, although
                // Page_Load has already preselected the current user before this runs.
                if (this.CurrUser.UserId != Const.sysglyUserId)
                {
                    this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                }
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid(List<Model.HJGL_View_CH_HotProessTrustItem> lists)
        {
            // RecordCount is taken from the unfiltered table before the grid's filters and paging
            // are applied, so the bound page can hold fewer rows than RecordCount.
            DataTable table = this.LINQToDataTable(lists);
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            DataTable source = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = source;
            Grid1.DataBind();

            // Deferred query over all trust items; each Where below runs as a separate database
            // query for every grid row.
            var getCheckBoxList = from x in Funs.DB.HJGL_CH_HotProessTrustItem select x;
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblProessTypes");
                var jot_id = Grid1.Rows[i].DataKeys[0].ToString();
                var hotProessTrustItemId = Grid1.Rows[i].DataKeys[1].ToString();
                // Values[9] and Values[10] are read as the row's trust-item ID and
                // hardness-test-result ID. Which one is set decides how other trusts' items for
                // this joint are matched.
                string trustItemID = Grid1.Rows[i].Values[9].ToString();
                string hardTestResultId = Grid1.Rows[i].Values[10].ToString();
                List<HJGL_CH_HotProessTrustItem> items = new List<HJGL_CH_HotProessTrustItem>();
                if (!string.IsNullOrEmpty(trustItemID))
                {
                    // Takes items of the same joint from other trusts with the same trust item ID.
                    // The next branch narrows by hardness result instead, and the last branch
                    // takes every other trust's item for the joint.
                    items = getCheckBoxList.Where(x => x.JOT_ID == jot_id && x.HotProessTrustId != HotProessTrustId && x.TrustItemID==trustItemID).ToList();
                }
                else if (!string.IsNullOrEmpty(hardTestResultId))
                {
                    items = getCheckBoxList.Where(x => x.JOT_ID == jot_id && x.HotProessTrustId != HotProessTrustId && x.HardTestResultId == hardTestResultId).ToList();
                }
                else
                {
                    items = getCheckBoxList.Where(x => x.JOT_ID == jot_id && x.HotProessTrustId != HotProessTrustId).ToList();
                }
                
                List<string> hotProessResult = new List<string>();
                foreach (var item in items)
                {
                    if (!string.IsNullOrEmpty(item.ProessTypes))
                    {
                        var checkHotProessResult = Funs.DB.HJGL_CH_HotProessResult.Where(x => x.JOT_ID == item.JOT_ID && x.ProessTypes == item.ProessTypes && x.HotProessTrustId == item.HotProessTrustId).FirstOrDefault();
                        // A type counts as already handled only if its result row exists and IsOK
                        // is true or not yet set. A result with IsOK false leaves the type free to
                        // be trusted again.
                        if (checkHotProessResult!=null && (checkHotProessResult.IsOK == true || checkHotProessResult.IsOK == null))
                        {
                            // ProessTypes is '|'-separated and empty parts are dropped, so "1|3|"
                            // adds "1" and "3".
                            string[] types = item.ProessTypes.Split('|');
                            foreach (var type in types)
                            {
                                if (!string.IsNullOrEmpty(type))
                                {
                                    hotProessResult.Add(type);
                                }
                            }
                        }
                    }
                }
                var jointinfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jot_id);
                // GetNeedProessTypes receives the joint's required types, the types handled by
                // other trusts, and this trust's and item's IDs, and returns the options shown in
                // this row.
                cblProessTypes.DataSource = BLL.HJGL_CH_HotProessTrustService.GetNeedProessTypes(jointinfo.ProessTypes, hotProessResult, HotProessTrustId,jot_id, hotProessTrustItemId);
                cblProessTypes.DataBind();
                for (int k = 0; k < cblProessTypes.Items.Count; k++)
                {
                    // Without a DReportID, "后热", "消应力热处理" and "稳定化处理" are disabled; with a
                    // DReportID, "预热" and "消氢" are disabled instead. The selectable set therefore
                    // depends on that field.
                    if (string.IsNullOrEmpty(jointinfo.DReportID))
                    {
                        if (cblProessTypes.Items[k].Text == "后热" || cblProessTypes.Items[k].Text == "消应力热处理" || cblProessTypes.Items[k].Text == "稳定化处理")
                        {
                            cblProessTypes.Items[k].Enabled = false;
                        }
                    }
                    else
                    {
                        if (cblProessTypes.Items[k].Text == "预热" || cblProessTypes.Items[k].Text == "消氢")
                        {
                            cblProessTypes.Items[k].Enabled = false;
                        }
                    }
                }
                // When editing, the types already stored for this row's trust item are re-checked.
                // For a new trust nothing is pre-checked.
                if (!string.IsNullOrEmpty(HotProessTrustId))
                {
                    List<string> tempProessTypesId = new List<string>();
                    var item = getCheckBoxList.Where(x => x.JOT_ID == jot_id && x.HotProessTrustItemId== hotProessTrustItemId).FirstOrDefault();
                    if (item != null && !string.IsNullOrEmpty(item.ProessTypes))
                    {
                        string[] types = item.ProessTypes.Split('|');
                        foreach (var type in types)
                        {
                            if (!string.IsNullOrEmpty(type))
                            {
                                tempProessTypesId.Add(type);
                            }
                        }

                    }
                    for (int j = 0; j < cblProessTypes.Items.Count; j++)
                    {
                        foreach (var item1 in tempProessTypesId)
                        {
                            // Stored item types hold IDs, so each option's Value is mapped through
                            // GetProessTypesId before comparing, the same mapping
                            // CollectGridJointInfo uses when saving.
                            if (BLL.HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[j].Value)== item1)
                            {
                                cblProessTypes.Items[j].Selected = true;
                            }
                        }
                    }

                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving proceeds only if the current user holds the submit button right for the given
            // menu ID in the login project. Otherwise the warning at the end is shown and nothing
            // is written.
            bool isAuditFlow = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C13DBFD6-FC8C-4E20-83D6-B9882AD76BB2", Const.BtnSubmit);
            if (isAuditFlow)
            {
                // The trust code must be unique within the project. The current trust is excluded
                // from the check, so an unchanged code passes on edit.
                if (BLL.HJGL_CH_HotProessTrustService.IsExistTrustCode(this.txtHotProessTrustCode.Text, this.HotProessTrustId,this.ProjectId))
                {
                    ShowNotify("委托单号已存在，请重新录入！", MessageBoxIcon.Warning);
                    return;
                }
                int count = 0;
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblProessTypes");
                    for (int j = 0; j < cblProessTypes.Items.Count; j++)
                    {
                        if (cblProessTypes.Items[j].Selected)
                        {
                            count++;
                            break;
                        }
                    }
                }
                // count rises at most once per row, so every row needs at least one checked type.
                // For example, 3 rows with checks in only 2 gives count 2 and stops the save.
                if (count< Grid1.Rows.Count)
                {
                    ShowNotify("请选择热处理类型！", MessageBoxIcon.Warning);
                    return;
                }
                HJGL_CH_HotProessTrust model = new HJGL_CH_HotProessTrust();
                model.ProjectId = this.ProjectId;
                model.HotProessTrustCode = this.txtHotProessTrustCode.Text.Trim();
                // A selection equal to Const._Null leaves that field unset on the model.
                if (this.drpUnit.SelectedValue != Const._Null)
                {
                    model.TrustUnitId = this.drpUnit.SelectedValue;
                }
                model.ProjectName = this.txtProjectName.Text.Trim();
                model.ConstructionNo = this.txtConstructionNo.Text.Trim();
                if (this.drpTrustMan.SelectedValue != Const._Null)
                {
                    model.TrstManId = this.drpTrustMan.SelectedValue;
                }

                if (!string.IsNullOrEmpty(this.HotProessTrustId))
                {
                    model.HotProessTrustId = this.HotProessTrustId;
                    BLL.HJGL_CH_HotProessTrustService.UpdateCH_HotProessTrust(model);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.ProjectId, this.CurrUser.UserId, "修改热处理委托信息");
                }
                else
                {
                    // The new ID is stored in ViewState before the items are written, because
                    // CollectGridJointInfo and any later save read this.HotProessTrustId.
                    // TrustType "1" is set only when inserting.
                    this.HotProessTrustId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessTrust));
                    model.HotProessTrustId = this.HotProessTrustId;
                    model.TrustType = "1";
                    BLL.HJGL_CH_HotProessTrustService.AddCH_HotProessTrust(model);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.ProjectId, this.CurrUser.UserId, "添加热处理委托信息");
                }

                // All items of the trust are deleted first and then rebuilt from the grid. Rows
                // removed from the grid are therefore dropped, and re-saving does not duplicate
                // items; CollectGridJointInfo must run after this call.
                BLL.HJGL_CH_HotProessTrustService.DeleteCH_HotProessTrustItemByCH_HotProessTrustID(this.HotProessTrustId);
                CollectGridJointInfo();
                ShowNotify("提交成功！", MessageBoxIcon.Success);

                // Writes the trust ID back to the opening window and hides this one.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(model.HotProessTrustId) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 获取批量编辑的数据
        /// </summary>
        private void CollectGridJointInfo()
        {
            // Each merged row carries its status, its edited values and its grid index, and the
            // index locates that row's checkbox list. One item is written per checked type, so a
            // joint with two checked types yields two items.
            var getData = this.Grid1.GetMergedData();
            foreach (JObject mergedRow in getData)
            {
                string status = mergedRow.Value<string>("status");
                JObject values = mergedRow.Value<JObject>("values");
                int rowIndex = mergedRow.Value<int>("index");
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[rowIndex].FindControl("cblProessTypes");
                string proessTypesId = string.Empty;
                for (int j = 0; j < cblProessTypes.Items.Count; j++)
                {
                    if (cblProessTypes.Items[j].Selected)
                    {
                        HJGL_CH_HotProessTrustItem newItem = new HJGL_CH_HotProessTrustItem();
                        newItem.HotProessTrustId = this.HotProessTrustId;
                        newItem.JOT_ID = values.Value<string>("JOT_ID").ToString();
                        newItem.ProessTypes = HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[j].Value);
                        newItem.TrustDate = Funs.GetNewDateTime(values.Value<string>("TrustDate").ToString());
                        newItem.Remark = values.Value<string>("Remark");
                        // TrustDate and Remark are copied as given. Empty HardTestResultId,
                        // HardRepairMark and TrustItemID values are left unset instead of being
                        // stored as empty strings.
                        if (!string.IsNullOrEmpty(values.Value<string>("HardTestResultId").ToString()))
                        {
                            newItem.HardTestResultId = values.Value<string>("HardTestResultId").ToString();
                        }                        
                        if (!string.IsNullOrEmpty(values.Value<string>("HardRepairMark").ToString()))
                        {
                            newItem.HardRepairMark = values.Value<string>("HardRepairMark").ToString();
                        }
                        var TrustItemID = values.Value<string>("TrustItemID").ToString();
                        if (!string.IsNullOrEmpty(TrustItemID))
                        {
                            newItem.TrustItemID = TrustItemID;
                        }
                        BLL.HJGL_CH_HotProessTrustService.AddCH_HotProessTrustItem(newItem);
                        // Types whose ID contains "4" or "5" also get a HJGL_HotProessItem row,
                        // created only if none matches the joint, type and trust. They also have
                        // the trust date written back to the joint.
                        if (newItem.ProessTypes.Contains("4") || newItem.ProessTypes.Contains("5"))
                        {
                            var getHotProessItem = Funs.DB.HJGL_HotProessItem.Where(x => x.JOT_ID == newItem.JOT_ID && x.ProessTypes == newItem.ProessTypes && x.HotProessTrustId == this.HotProessTrustId).FirstOrDefault();
                            if (getHotProessItem == null)
                            {
                                HJGL_HotProessItem newHotProessItem = new HJGL_HotProessItem();
                                newHotProessItem.HotProessItemId = SQLHelper.GetNewID(typeof(HJGL_HotProessItem));
                                newHotProessItem.JOT_ID = newItem.JOT_ID;
                                newHotProessItem.HotProessTrustId = this.HotProessTrustId;
                                newHotProessItem.ProessTypes = newItem.ProessTypes;
                                newHotProessItem.SortIndex = BLL.HJGL_HotProessManageEditService.GetSortIndex(this.HotProessTrustId, newItem.JOT_ID, newItem.ProessTypes);
                                // The process row is added only when a trust item is found for
                                // this trust and joint.
                                var checkEquIDAndJotID = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustItemByHotProessTrustIdAndJotId(this.HotProessTrustId, newItem.JOT_ID);
                                if (checkEquIDAndJotID != null)
                                {
                                    BLL.HJGL_HotProessManageEditService.AddHotProessItem(newHotProessItem, "", null);
                                }
                            }
                            BLL.HJGL_PW_JointInfoService.WriteBackHotProessTrustDate(newItem.JOT_ID, newItem.TrustDate);
                        }



                        // A result row is created for every checked type, not only types 4 and 5,
                        // unless one already exists for the same joint, type and trust.
                        var getHotProessResult = Funs.DB.HJGL_CH_HotProessResult.Where(x => x.JOT_ID == newItem.JOT_ID && x.ProessTypes == newItem.ProessTypes && x.HotProessTrustId == this.HotProessTrustId).FirstOrDefault();
                        if (getHotProessResult == null)
                        {
                            HJGL_CH_HotProessResult newHotProessResult = new HJGL_CH_HotProessResult();
                            newHotProessResult.JOT_ID = newItem.JOT_ID;
                            newHotProessResult.HotProessTrustId = this.HotProessTrustId;
                            newHotProessResult.ProessTypes = newItem.ProessTypes;
                            var checkEquIDAndJotID = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustItemByHotProessTrustIdAndJotId(this.HotProessTrustId, newItem.JOT_ID);
                            if (checkEquIDAndJotID != null)
                            {
                                BLL.HJGL_CH_HotProessResultService.AddHotProessResult(newHotProessResult);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Grid的操作
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The grid is rebuilt only from hdItemsString as filled by the child window opened in
            // ckSelect_Click, replacing the previous rows.
            List<string> hotProessTrustStrList = BLL.Funs.GetStrListByStr(this.hdItemsString.Text, '|');
            List<Model.HJGL_View_CH_HotProessTrustItem> addLists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustAddItem(this.hdItemsString.Text);
            BindGrid(addLists);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // A printed trust cannot lose rows. For a new trust getModel is null and the check
            // passes.
            var getModel = BLL.HJGL_CH_HotProessTrustService.GetCH_HotProessTrustByID(this.HotProessTrustId);
            if (getModel != null && getModel.IsPrint == true)
            {
                ShowNotify("热处理委托已打印，无法删除！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<Model.HJGL_View_CH_HotProessTrustItem> lists = new List<Model.HJGL_View_CH_HotProessTrustItem>();
                // The working list comes from hdItemsString when the picker has been used, and
                // otherwise from the saved items. It has to match the grid rows so the JOT_ID
                // lookups below find them.
                if (!string.IsNullOrEmpty(this.hdItemsString.Text))
                {
                    lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustAddItem(this.hdItemsString.Text);
                }
                else if (string.IsNullOrEmpty(this.hdItemsString.Text) && this.HotProessTrustId != null)
                {
                    lists = BLL.HJGL_CH_HotProessTrustService.GetHotProessTrustItem(this.ProjectId, this.HotProessTrustId);
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string ftRowId = Grid1.DataKeys[rowIndex][0].ToString();
                    // Rows are matched by JOT_ID only, taking the first list entry with that
                    // joint.
                    Model.HJGL_View_CH_HotProessTrustItem ftItem = lists.FirstOrDefault(x => x.JOT_ID == ftRowId);
                    if (ftItem != null)
                    {
                        // For a new trust nothing is in the database yet, so the row is only
                        // dropped from the list and its ID stripped from hdItemsString.
                        if (string.IsNullOrEmpty(this.HotProessTrustId))
                        {
                        //委托查询grid移除明细
                            lists.Remove(ftItem);
                            this.hdItemsString.Text = this.hdItemsString.Text.Replace(ftRowId, "");
                        }
                        else
                        {
                            //编辑 返回数据库查询
                            var checkResult = Funs.DB.HJGL_CH_HotProessResult.Where(x => x.HotProessTrustId == ftItem.HotProessTrustId && x.JOT_ID == ftItem.JOT_ID && ftItem.ProessTypes == x.ProessTypes).FirstOrDefault();
                            if (checkResult != null)
                            {
                                // Only a result whose IsOK is still null can be removed. Its
                                // HJGL_HotProessItem and the result itself are deleted
                                // immediately, while the trust item rows are rebuilt on the next
                                // save.
                                if (checkResult.IsOK == null)
                                {
                                    lists.Remove(ftItem);
                                    this.hdItemsString.Text = this.hdItemsString.Text.Replace(ftRowId, "");
                                }
                                else
                                {
                                    // Any feedback, pass or fail, blocks removal of that row, and
                                    // the loop moves on to the next selected row.
                                    ShowNotify("热处理结果已反馈，无法删除!", MessageBoxIcon.Warning);
                                    continue;
                                }
                                var getResult = Funs.DB.HJGL_HotProessItem.Where(x => x.HotProessTrustId == ftItem.HotProessTrustId && x.JOT_ID == ftItem.JOT_ID && ftItem.ProessTypes == x.ProessTypes).FirstOrDefault();
                                if (getResult != null)
                                {
                                    Funs.DB.HJGL_HotProessItem.DeleteOnSubmit(getResult);
                                    Funs.DB.SubmitChanges();
                                }
                                Funs.DB.HJGL_CH_HotProessResult.DeleteOnSubmit(checkResult);
                                Funs.DB.SubmitChanges();
                            }
                            else
                            {
                                lists.Remove(ftItem);
                                this.hdItemsString.Text = this.hdItemsString.Text.Replace(ftRowId, "");
                            }


                        }
                    }
                }
                // Rebinding rebuilds every row's checkbox list. Unsaved check changes on the
                // remaining rows are therefore replaced by what BindGrid derives.
                BindGrid(lists);
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 选择焊口
        /// <summary>
        /// 选择焊口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            // The picker needs a chosen unit, whose value is passed first in strList.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != Const._Null)
            {
                string jotIds = string.Empty;
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    string jot_id = Grid1.DataKeys[i][0].ToString();
                    string ttestId= Grid1.Rows[i].Values[10].ToString();
                    string trustItemId= Grid1.Rows[i].Values[11].ToString();
                    // Each row is encoded as jot_id, followed by ",test ID" and ",trust item ID"
                    // when present, and rows are joined by '|' with the trailing '|' trimmed. For
                    // example, J1 with test T1 and a plain J2 give "J1,T1|J2".
                    string rowId = jot_id;
                    if (!string.IsNullOrEmpty(ttestId))
                    {
                        rowId = rowId + "," + ttestId ;
                    }
                    if (!string.IsNullOrEmpty(trustItemId))
                    {
                        rowId = rowId + "," + trustItemId;
                    }
                    jotIds = jotIds + rowId + "|";
                }
                if (jotIds != string.Empty)
                {
                    jotIds = jotIds.Substring(0, jotIds.Length - 1);
                }
                // strList is unit|trust ID|project ID; for a new trust the middle part is empty.
                string strList = drpUnit.SelectedValue + "|" + this.HotProessTrustId + "|" + this.ProjectId;
                string window = String.Format("HotProessTrustItemEdit.aspx?strList={0}&jotIds={1}", strList, jotIds, "编辑 - ");
                // GetSaveStateReference links the child window's returned state to hdItemsString
                // before the window opens, and Window1_Close then reads that field.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdItemsString.ClientID) + Window1.GetShowReference(window));
            }
            else
            {
                Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 根据委托明细Id返回是否返修
        /// <summary>
        /// 根据委托明细Id返回是否返修
        /// </summary>
        /// <param name="TrustItemID"></param>
        /// <returns></returns>
        protected string ConvertIsRepair(Object TrustItemID)
        {
            // Returns "是" when a trust item ID is present, and an empty string for null or empty
            // input, so only rows tied to a trust item show the mark.
            string isRepair = string.Empty;
            if (TrustItemID!=null)
            {
                string value = TrustItemID.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    isRepair = "是";
                }
            }
           
            return isRepair;
        }
        #endregion


    }
}
