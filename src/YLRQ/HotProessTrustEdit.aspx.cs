/*
 * Edits one heat-treatment trust record and its per-weld items on a FineUI page. Page_Load reads
 * the trust and project ids into ViewState, fills the unit and trust-person lists, loads the
 * header through PageInfoLoad and binds the item grid through BindGrid, which builds each row's
 * check list of treatment types. The child window opened by ckSelect returns a '|'-separated list
 * of weld entries into hdItemsString, and GetHotProessTrustAddItem turns that list into grid rows
 * when the window closes. btnSave writes the header and deletes the record's items and pending
 * results, then CollectGridJointInfo recreates one item per ticked type and one pending result
 * where none exists.
 */
using BLL;
using FineUIPro;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace FineUIPro.Web.YLRQ
{
    public partial class HotProessTrustEdit : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 主键
        /// </summary>
        public string HotProessTrustId
        {
            get
            {
                // ViewState carries the id across postbacks; it is null for a new record until
                // btnSave assigns a fresh id.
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
            get
            {
                // Also kept in ViewState; when a stored record exists, its project replaces the
                // value taken from the query string.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        #endregion

        #region 加载页面

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lookups and bindings run on the first request only; postbacks rely on ViewState and
            // the controls' own state.
            if (!IsPostBack)
            {
                HotProessTrustId = Request.Params["HotProessTrustId"];
                ProjectId = this.Request.Params["ProjectId"];
                // When the id matches a stored trust, that record's project wins over the query
                // string, so the unit and user lists below are filtered by the record's own
                // project.
                var getHotProessTrust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == HotProessTrustId);
                if (getHotProessTrust != null)
                {
                    ProjectId = getHotProessTrust.ProjectId;
                }
                // 单位(施工)                  
                var units = BLL.Base_UnitService.GetUnitsByProjectUnitType(this.ProjectId, BLL.Const.ProjectUnitType_4);
                // Units come from the project filtered by BLL.Const.ProjectUnitType_4, and the
                // dropdown is bound only when that call returns a list.
                if (units != null)
                {
                    this.drpUnit.DataTextField = "UnitName";
                    this.drpUnit.DataValueField = "UnitId";
                    this.drpUnit.DataSource = units;
                    this.drpUnit.DataBind();
                }

                // 委托人
                this.drpTrustMan.DataTextField = "UserName";
                this.drpTrustMan.DataValueField = "UserId";
                this.drpTrustMan.DataSource = Funs.DB.View_Common_Project_UserList.Where(p => p.ProjectId == this.ProjectId);
                this.drpTrustMan.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpTrustMan);
                // The current user is preselected here; PageInfoLoad runs next and replaces this
                // choice with the stored trust person when an existing record has one.
                this.drpTrustMan.SelectedValue = this.CurrUser.UserId;

                PageInfoLoad();
                // The rows are the items already saved under this trust and project; BindGrid then
                // builds each row's check list.
                var lists = Funs.DB.PV_View_CH_HotProessTrustItem.Where(x => x.ProjectId == this.ProjectId && x.HotProessTrustId == this.HotProessTrustId).ToList();
                BindGrid(lists);
            }
        }

        /// <summary>
        /// Fills the header from the stored trust when one matches HotProessTrustId, otherwise with
        /// defaults for a new record.
        /// </summary>
        private void PageInfoLoad()
        {
            var getHotProessTrust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(e => e.HotProessTrustId == HotProessTrustId);
            if (getHotProessTrust != null)
            {
                this.ProjectId = getHotProessTrust.ProjectId;
                this.txtProjectName.Text = getHotProessTrust.ProjectName;
                this.txtHotProessTrustCode.Text = getHotProessTrust.HotProessTrustCode;
                // An empty stored unit or person leaves the current dropdown selection in place.
                if (!string.IsNullOrEmpty(getHotProessTrust.TrustUnitId))
                {
                    this.drpUnit.SelectedValue = getHotProessTrust.TrustUnitId;
                }
                this.txtConstructionNo.Text = getHotProessTrust.ConstructionNo;
                if (!string.IsNullOrEmpty(getHotProessTrust.TrstManId))
                {
                    this.drpTrustMan.SelectedValue = getHotProessTrust.TrstManId;
                }
            }
            else
            {
                // New record: the form is cleared before a fresh code is requested.
                this.SimpleForm1.Reset();
                // The stored procedure receives the table, the code column, the project and a
                // prefix made of the project code, a dash, month and day, and another dash. For
                // project code P01 on 7 March the prefix is P01-0307-, and the procedure's result
                // becomes the suggested code.
                this.txtHotProessTrustCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectIdNoR", "dbo.PV_CH_HotProessTrust", "HotProessTrustCode", ProjectId, BLL.Base_ProjectService.GetProjectCode(ProjectId) + "-" + string.Format("{0:MMdd}", DateTime.Now) + "-");
                var project = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (project != null)
                {
                    this.txtProjectName.Text = project.ProjectName;
                    // The construction number defaults to the project code; the user can edit it
                    // before saving.
                    this.txtConstructionNo.Text = project.ProjectCode;
                }
                // The user matching BLL.Const.sysglyUserId is not preselected here, although
                // Page_Load has already tried to select the current user.
                if (this.CurrUser.UserId != BLL.Const.sysglyUserId)
                {
                    this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                }
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="newtable"></param>
        private void BindGrid(List<PV_View_CH_HotProessTrustItem> lists)
        {

            // Items go into a DataTable so the grid's filter and paging helpers can work on it;
            // RecordCount takes the unfiltered row count.
            var newtable = this.LINQToDataTable(lists);
            Grid1.RecordCount = newtable.Rows.Count;
            var table = this.GetFilteredTable(Grid1.FilteredData, newtable);
            var tablenew = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tablenew;
            Grid1.DataBind();

            //绑定复选框列
            var hotItems = Funs.DB.PV_CH_HotProessTrustItem.Where(p => p.ProjectId == this.ProjectId);
            // For each visible grid row, the code gathers the types that other trusts have already
            // taken for the same weld, so those types are not offered again. The hotItems query
            // covers the whole project and is re-filtered for each row.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblProessTypes");
                // Data key 0 is matched as the weld's HotId and key 1 as the row's trust item id;
                // keys 2 and 3 are read further down.
                string hotId = Grid1.Rows[i].DataKeys[0].ToString();
                string hotProessTrustItemId = Grid1.Rows[i].DataKeys[1].ToString();
                // Only items of other trusts are used here; this trust's own items are handled by
                // the reselect step below.
                var hotItem = hotItems.Where(x => x.HotId == hotId && x.HotProessTrustId != this.HotProessTrustId).ToList();
                List<string> used = new List<string>();
                foreach (var item in hotItem)
                {
                    if (!string.IsNullOrEmpty(item.ProessTypes))
                    {
                        var result = Funs.DB.PV_CH_HotProessResult.Where(x => x.HotId == item.HotId && x.ProessTypes == item.ProessTypes && x.HotProessTrustId == item.HotProessTrustId).FirstOrDefault();
                        // A type counts as used only if its result has passed or has not been fed
                        // back yet (IsOK null). A failed result (IsOK false) frees the type for a
                        // new trust, and an item with no result row does not block it either.
                        if (result != null && (result.IsOK == true || result.IsOK == null))
                        {
                            // ProessTypes may hold several ids joined by '|'. For "1|3|" the split
                            // yields 1, 3 and an empty part, and the empty part is skipped.
                            string[] types = item.ProessTypes.Split('|');
                            foreach (string type in types)
                            {
                                if (!string.IsNullOrEmpty(type))
                                {
                                    used.Add(type);
                                }
                            }
                        }
                    }
                }
                var hot = Funs.DB.PV_View_HotWeldInformation.FirstOrDefault(e => e.HotId == hotId);
                // The service receives the weld's required types, the used list and the row's ids,
                // and it returns the items of the check list.
                cblProessTypes.DataSource = BLL.HJGL_CH_HotProessTrustService.GetWeldNeedProessTypes(hot.HeatTreatmentType, used, this.HotProessTrustId, hotId, hotProessTrustItemId);
                cblProessTypes.DataBind();

                // DReportID decides which items are greyed out: with no report, the three names in
                // the first test are disabled; with a report, the two names in the second test are
                // disabled.
                for (int a = 0; a < cblProessTypes.Items.Count; a++)
                {
                    if (string.IsNullOrEmpty(hot.DReportID))
                    {
                        if (cblProessTypes.Items[a].Text == "后热" || cblProessTypes.Items[a].Text == "消应力热处理" || cblProessTypes.Items[a].Text == "稳定化处理")
                        {
                            cblProessTypes.Items[a].Enabled = false;
                        }
                    }
                    else
                    {
                        if (cblProessTypes.Items[a].Text == "预热" || cblProessTypes.Items[a].Text == "消氢")
                        {
                            cblProessTypes.Items[a].Enabled = false;
                        }
                    }
                }
                // Only an existing trust reselects saved types; a new trust keeps the list just
                // bound, with nothing ticked.
                if (!string.IsNullOrEmpty(this.HotProessTrustId))
                {
                    List<string> IsProssTypes = new List<string>();
                    // The saved item is matched on both the weld and the item id, so two rows for
                    // the same weld keep separate selections.
                    var ss = hotItems.Where(x => x.HotId == hotId && x.HotProessTrustItemId == hotProessTrustItemId).FirstOrDefault();
                    if (ss != null)
                    {
                        if (!string.IsNullOrEmpty(ss.ProessTypes))
                        {
                            string[] types = ss.ProessTypes.Split('|');
                            foreach (string type in types)
                            {
                                if (!string.IsNullOrEmpty(type))
                                {
                                    IsProssTypes.Add(type);
                                }
                            }
                        }
                        for (int a = 0; a < cblProessTypes.Items.Count; a++)
                        {
                            foreach (string it in IsProssTypes)
                            {
                                // Each check item's value is mapped to a type id before
                                // comparison, because saved items store type ids.
                                if (HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[a].Value) == it)
                                {
                                    cblProessTypes.Items[a].Selected = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        #region 
                        // Rows with no saved item, such as welds added in this session, get a
                        // check list rebuilt from the weld's HeatTreatmentType instead of the
                        // service result.
                        var weldingId = Grid1.DataKeys[i][2].ToString();
                        // The fourth data key must parse as an integer repair count, or int.Parse
                        // throws.
                        int repairNum = int.Parse(Grid1.DataKeys[i][3].ToString());
                        var pageTrustItemIds = lists.ConvertAll(p => p.HotProessTrustItemId);
                        // Items on this page with the same welding id and repair count replace the
                        // used list, so the types already held by that joint and repair are left
                        // out.
                        var pageSameJointSelectTrustItems = Funs.DB.PV_View_CH_HotProessTrustItem.Where(p => pageTrustItemIds.Contains(p.HotProessTrustItemId) && p.WeldingId == weldingId && p.RepairNum == repairNum).ToList();
                        if (pageSameJointSelectTrustItems.Count > 0)
                        {
                            used = pageSameJointSelectTrustItems.ConvertAll(p => p.ProessTypes);
                        }
                        // Example: HeatTreatmentType "1|2|4" with used ["2"] leaves 1 and 4. Each
                        // is shown with the name GetProessTypesName gives, and its id is the
                        // item's value.
                        List<string> sources = hot.HeatTreatmentType.Split('|').ToList();
                        sources.RemoveAll(p => used.Contains(p));
                        System.Web.UI.WebControls.ListItem[] items = new System.Web.UI.WebControls.ListItem[sources.Count()];
                        for (int itemsIndex = 0; itemsIndex < sources.Count; itemsIndex++)
                        {
                            items[itemsIndex] = new System.Web.UI.WebControls.ListItem(BLL.HJGL_CH_HotProessTrustService.GetProessTypesName(sources[itemsIndex]), sources[itemsIndex].ToString());
                        }
                        cblProessTypes.DataSource = items;
                        cblProessTypes.DataBind();

                        // The same DReportID rule disables items in the rebuilt list.
                        for (int a = 0; a < cblProessTypes.Items.Count; a++)
                        {
                            if (string.IsNullOrEmpty(hot.DReportID))
                            {
                                if (cblProessTypes.Items[a].Text == "后热" || cblProessTypes.Items[a].Text == "消应力热处理" || cblProessTypes.Items[a].Text == "稳定化处理")
                                {
                                    cblProessTypes.Items[a].Enabled = false;
                                }
                            }
                            else
                            {
                                if (cblProessTypes.Items[a].Text == "预热" || cblProessTypes.Items[a].Text == "消氢")
                                {
                                    cblProessTypes.Items[a].Enabled = false;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The code must be unique within the project; the current record is excluded, so
            // saving it with its code unchanged passes.
            if (Funs.DB.PV_CH_HotProessTrust.Count(x => x.HotProessTrustCode == this.txtHotProessTrustCode.Text && x.ProjectId == this.ProjectId && x.HotProessTrustId != this.HotProessTrustId) > 0)
            {
                ShowNotify("委托单号已存在，请重新录入！", MessageBoxIcon.Warning);
            }
            else
            {
                // index counts the rows that have at least one ticked type; the inner break stops
                // at the first tick, so each row counts once.
                int index = 0;
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[i].FindControl("cblProessTypes");
                    for (int j = 0; j < cblProessTypes.Items.Count; j++)
                    {
                        if (cblProessTypes.Items[j].Selected)
                        {
                            index++;
                            break;
                        }
                    }
                }
                // Any row without a tick blocks the save. An empty grid passes with 0 of 0 and
                // saves only the header.
                if (index < Grid1.Rows.Count)
                {
                    ShowNotify("请选择热处理类型！", MessageBoxIcon.Warning);
                }
                else
                {
                    PV_CH_HotProessTrust hotProessTrust = new PV_CH_HotProessTrust();
                    if (!string.IsNullOrEmpty(this.HotProessTrustId))
                    {
                        // The tracked entity is loaded so that SubmitChanges writes the
                        // assignments below; a missing record stops the save.
                        hotProessTrust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == this.HotProessTrustId);
                        if (hotProessTrust == null)
                        {
                            ShowNotify("修改传递数据存在错误！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    hotProessTrust.ProjectId = this.ProjectId;
                    hotProessTrust.HotProessTrustCode = this.txtHotProessTrustCode.Text.Trim();
                    // A placeholder selection leaves the stored unit untouched rather than
                    // clearing it; the trust person below follows the same rule.
                    if (this.drpUnit.SelectedValue != BLL.Const._Null)
                    {
                        hotProessTrust.TrustUnitId = this.drpUnit.SelectedValue;
                    }
                    hotProessTrust.ProjectName = this.txtProjectName.Text.Trim();
                    hotProessTrust.ConstructionNo = this.txtConstructionNo.Text.Trim();
                    if (this.drpTrustMan.SelectedValue != BLL.Const._Null)
                    {
                        hotProessTrust.TrstManId = this.drpTrustMan.SelectedValue;
                    }
                    if (!string.IsNullOrEmpty(this.HotProessTrustId))
                    {
                        hotProessTrust.HotProessTrustId = this.HotProessTrustId;
                        Funs.DB.SubmitChanges();
                        BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.ProjectId, this.CurrUser.UserId, "修改热处理委托信息");
                    }
                    else
                    {
                        // The new id goes into the ViewState property before the insert, so the
                        // item and result code below links to it.
                        HotProessTrustId = SQLHelper.GetNewID(typeof(PV_CH_HotProessTrust));
                        hotProessTrust.HotProessTrustId = this.HotProessTrustId;
                        Funs.DB.PV_CH_HotProessTrust.InsertOnSubmit(hotProessTrust);
                        Funs.DB.SubmitChanges();
                        BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.ProjectId, this.CurrUser.UserId, "添加热处理委托信息");
                    }


                    // Items are replaced as a whole: every item of this trust is deleted, and the
                    // grid's ticks become the new set.
                    var hotProessTrustItem = Funs.DB.PV_CH_HotProessTrustItem.Where(x => x.HotProessTrustId == this.HotProessTrustId);
                    if (hotProessTrustItem != null)
                    {
                        Funs.DB.PV_CH_HotProessTrustItem.DeleteAllOnSubmit(hotProessTrustItem);
                        Funs.DB.SubmitChanges();
                    }
                    // Only results not yet fed back (IsOK null) are deleted; fed-back results
                    // stay, and CollectGridJointInfo relinks or keeps them.
                    var hotProessResult = Funs.DB.PV_CH_HotProessResult.Where(x => x.HotProessTrustId == this.HotProessTrustId && x.IsOK == null);
                    if (hotProessTrustItem != null)
                    {
                        Funs.DB.PV_CH_HotProessResult.DeleteAllOnSubmit(hotProessResult);
                        Funs.DB.SubmitChanges();
                    }
                    // This call must come after the deletes, because it skips any type already
                    // present for the same weld in this trust.
                    CollectGridJointInfo();
                    this.ShowNotify("提交成功！", MessageBoxIcon.Success);
                    // Passes the trust id back to the opener window and closes this one.
                    PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(hotProessTrust.HotProessTrustId) + ActiveWindow.GetHidePostBackReference());
                }
            }
        }

        /// <summary>
        /// Turns each ticked check item in the grid into its own item row, so every item holds one
        /// type id, and keeps the weld flags and results in step.
        /// </summary>
        private void CollectGridJointInfo()
        {
            // The merged data gives one JObject per row with its status, edited values and grid
            // index; the index selects that row's check list.
            var mergedData = Grid1.GetMergedData();
            //新加数据对象
            foreach (JObject mergedRow in mergedData)
            {
                string status = mergedRow.Value<string>("status");
                JObject values = mergedRow.Value<JObject>("values");
                int index = mergedRow.Value<int>("index");
                System.Web.UI.WebControls.CheckBoxList cblProessTypes = (System.Web.UI.WebControls.CheckBoxList)Grid1.Rows[index].FindControl("cblProessTypes");
                string ProessType = string.Empty;
                for (int i = 0; i < cblProessTypes.Items.Count; i++)
                {
                    if (cblProessTypes.Items[i].Selected)
                    {
                        PV_CH_HotProessTrustItem pt = new PV_CH_HotProessTrustItem();
                        pt.HotProessTrustId = HotProessTrustId;
                        pt.ProjectId = this.ProjectId;
                        // Column values come from the row's values object, and HotId is expected
                        // to be present.
                        pt.HotId = values.Value<string>("HotId").ToString();
                        pt.ProessTypes = BLL.HJGL_CH_HotProessTrustService.GetProessTypesId(cblProessTypes.Items[i].Value);
                        pt.TrustDate = Funs.GetNewDateTime(values.Value<string>("TrustDate"));         //委托日期
                        pt.Remark = values.Value<string>("Remark");
                        // TrustType, HardTestResultId, HardRepairMark and TrustItemID are set only
                        // when their text is non-empty, so blank cells leave those fields unset.
                        if (!string.IsNullOrEmpty(values.Value<string>("TrustType").ToString()))
                        {
                            pt.TrustType = values.Value<int>("TrustType");
                        }
                        if (!string.IsNullOrEmpty(values.Value<string>("HardTestResultId").ToString()))
                        {
                            pt.HardTestResultId = values.Value<string>("HardTestResultId").ToString();
                        }
                        if (!string.IsNullOrEmpty(values.Value<string>("HardRepairMark").ToString()))
                        {
                            pt.HardRepairMark = values.Value<string>("HardRepairMark").ToString();
                        }
                        string trustItemId = values.Value<string>("TrustItemID").ToString();
                        if (!string.IsNullOrEmpty(trustItemId))
                        {
                            pt.TrustItemID = trustItemId;
                        }
                        // Each ticked type gets a fresh item id, so a weld with two ticked types
                        // yields two items.
                        pt.HotProessTrustItemId = SQLHelper.GetNewID(typeof(PV_CH_HotProessTrustItem));
                        // A second tick of the same weld and type in this trust, for example from
                        // two rows of one weld, inserts nothing.
                        if (Funs.DB.PV_CH_HotProessTrustItem.Count(x => x.HotId == pt.HotId && x.ProessTypes == pt.ProessTypes && x.HotProessTrustId == pt.HotProessTrustId) == 0)
                        {
                            Funs.DB.PV_CH_HotProessTrustItem.InsertOnSubmit(pt);
                            // A result already fed back was kept at save: it now belongs to the new item.
                            var keptResult = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(x => x.HotId == pt.HotId && x.ProessTypes == pt.ProessTypes && x.HotProessTrustId == this.HotProessTrustId);
                            if (keptResult != null)
                            {
                                keptResult.HotProessTrustItemId = pt.HotProessTrustItemId;
                            }
                            Funs.DB.SubmitChanges();
                        }
                        // Type ids containing the character 4 or 5 also mark the weld record:
                        // IsProess is set, and the trust id and date are copied onto it.
                        if (pt.ProessTypes.Contains("4") || pt.ProessTypes.Contains("5"))
                        {
                            var hot = Funs.DB.PV_View_HotWeldInformation.FirstOrDefault(p => p.HotId == pt.HotId);
                            if (hot != null)
                            {
                                var weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == hot.WeldingId);
                                if (weldInfo != null)
                                {
                                    weldInfo.IsProess = true;
                                    weldInfo.HotReportId = this.HotProessTrustId;
                                    weldInfo.HotProessTrustDate = pt.TrustDate;
                                    Funs.DB.SubmitChanges();
                                }
                            }
                        }
                        // A pending result is created only when none exists for this weld, type
                        // and trust. A fed-back result kept at save counts as existing, so it is
                        // not duplicated.
                        if (Funs.DB.PV_CH_HotProessResult.Count(x => x.HotId == pt.HotId && x.ProessTypes == pt.ProessTypes && x.HotProessTrustId == this.HotProessTrustId) == 0)
                        {
                            var hotProessResult = new PV_CH_HotProessResult();
                            // Result ids are GUID strings, unlike the item ids that come from
                            // SQLHelper.GetNewID.
                            hotProessResult.HotProessResultId = System.Guid.NewGuid().ToString();
                            hotProessResult.ProjectId = this.ProjectId;
                            hotProessResult.HotId = pt.HotId;
                            hotProessResult.HotProessTrustId = this.HotProessTrustId;
                            hotProessResult.HotProessTrustItemId = pt.HotProessTrustItemId;
                            hotProessResult.ProessTypes = pt.ProessTypes;
                            Funs.DB.PV_CH_HotProessResult.InsertOnSubmit(hotProessResult);
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

            }
        }
        #endregion	

        #region 添加检测委托信息
        /// <summary>
        /// 添加检测委托信息明细点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            List<string> strHotIds = BLL.Funs.GetStrListByStr(hdItemsString.Text, '|');
            // hdItemsString holds the state saved by the child window that ckSelect opened; the
            // grid is rebuilt from that text alone and replaces the rows shown before.
            var lists = this.GetHotProessTrustAddItem(hdItemsString.Text);
            BindGrid(lists);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            var hotProessTrust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == this.HotProessTrustId);
            // A printed trust cannot lose items.
            if (hotProessTrust != null && hotProessTrust.IsPrint == true)
            {
                ShowNotify("热处理委托已打印，无法删除！", MessageBoxIcon.Warning);
            }
            else
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    List<PV_View_CH_HotProessTrustItem> lists = new List<PV_View_CH_HotProessTrustItem>();
                    // The working list comes from the pending selection text when there is one,
                    // otherwise from the items stored for this trust.
                    if (!string.IsNullOrEmpty(hdItemsString.Text))
                    {
                        lists = this.GetHotProessTrustAddItem(hdItemsString.Text);
                    }
                    else if (string.IsNullOrEmpty(hdItemsString.Text) && this.HotProessTrustId != null)
                    {
                        lists = Funs.DB.PV_View_CH_HotProessTrustItem.Where(p => p.ProjectId == this.ProjectId && p.HotProessTrustId == this.HotProessTrustId).ToList();
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // Selected rows are matched to list entries by data key 0, the HotId, and
                        // only the first list entry for that weld is affected.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        var item = lists.FirstOrDefault(x => x.HotId == rowID);
                        if (item != null)
                        {
                            // For a new trust, the row is dropped from the list and its id is
                            // erased from the selection text, so a later rebuild from that text
                            // omits it.
                            if (string.IsNullOrEmpty(this.HotProessTrustId))
                            {
                                lists.Remove(item);
                                this.hdItemsString.Text = this.hdItemsString.Text.Replace(rowID, "");
                            }
                            else
                            {
                                // For a stored trust, a row can be removed only while its result
                                // is still pending; that pending result is deleted now, and the
                                // item rows themselves are replaced at the next save. If there is
                                // no result row, nothing happens to that row.
                                var trustItem = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(x => x.HotProessTrustId == item.HotProessTrustId && x.HotId == item.HotId && item.ProessTypes == x.ProessTypes);
                                if (trustItem != null)
                                {
                                    if (trustItem.IsOK == null)
                                    {
                                        lists.Remove(item);
                                        this.hdItemsString.Text = this.hdItemsString.Text.Replace(rowID, "");
                                        Funs.DB.PV_CH_HotProessResult.DeleteOnSubmit(trustItem);
                                        Funs.DB.SubmitChanges();
                                    }
                                    else { ShowNotify("热处理结果已反馈，无法删除!", MessageBoxIcon.Warning); }
                                }
                            }
                        }
                    }
                    // The grid is rebound from the trimmed list even when some rows were refused.
                    BindGrid(lists);
                    ShowNotify("操作完成!", MessageBoxIcon.Success);
                }
            }
        }
        #endregion

        #region 批量选择焊接信息
        /// <summary>
        /// 批量选择焊接信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            // A unit must be chosen because it is passed to the child window.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != BLL.Const._Null)
            {
                string hotIds = string.Empty;
                // Each row contributes "key0,key1" when key 1 is non-empty; rows with an empty key
                // 1 are left out. Rows H1/T1 and H2/T2 give "H1,T1|H2,T2" once the trailing '|' is
                // cut.
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    string rowID = Grid1.DataKeys[i][0].ToString();
                    string hotid = Grid1.DataKeys[i][1].ToString();
                    string hotProessTrustItemId = Grid1.DataKeys[i][2].ToString();
                    string repairNum = Grid1.DataKeys[i][3].ToString();
                    if (!string.IsNullOrEmpty(hotid))
                    {
                        rowID += "," + hotid;
                        hotIds = hotIds + rowID + "|";
                    }
                }
                if (hotIds != string.Empty)
                {
                    hotIds = hotIds.Substring(0, hotIds.Length - 1);
                }
                // strList packs the unit, trust id and project id separated by '|'; an empty trust
                // id leaves an empty middle part.
                string unitId = this.drpUnit.SelectedValue + "|" + this.HotProessTrustId + "|" + this.ProjectId;
                string url = string.Format("HotProessTrustItemEdit.aspx?strList={0}&hotids={1}", unitId, hotIds, "编辑 - ");
                // The window's state is saved into hdItemsString, which Window1_Close reads.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));
            }
            else
            {
                Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Builds unsaved grid rows from a selection text of '|'-separated entries, where each
        /// entry is a HotId optionally followed by a comma and a trust item id.
        /// </summary>
        public List<PV_View_CH_HotProessTrustItem> GetHotProessTrustAddItem(string hdItemsString)
        {
            // Only welds of this page's project can match, and entries whose HotId is not found
            // are skipped.
            var hots = Funs.DB.PV_View_HotWeldInformation.Where(p => p.ProjectId == ProjectId);
            List<PV_View_CH_HotProessTrustItem> lists = new List<PV_View_CH_HotProessTrustItem>();
            if (!string.IsNullOrEmpty(hdItemsString))
            {
                var strList = BLL.Funs.GetStrListByStr(hdItemsString, '|');
                List<string> editReportIds = new List<string>();
                foreach (var item in strList)
                {
                    string[] strs = item.Split(',');
                    var hot = hots.FirstOrDefault(x => x.HotId == strs[0]);
                    if (hot != null)
                    {
                        //已批量新增的数据把主键替换成此批量新增的主键
                        string hotProessTrustItemId = SQLHelper.GetNewID(typeof(PV_CH_HotProessTrustItem));
                        // An entry with an item id keeps that id as the row's id, and the id
                        // generated just above is then left unused.
                        if (strs.Length > 1 && !string.IsNullOrEmpty(strs[1]))
                        {
                            hotProessTrustItemId = strs[1];
                            // editReportIds records each weld as "hot," when the given item id is
                            // not stored yet, or as "hot,item" when it is.
                            if (Funs.DB.PV_CH_HotProessTrustItem.Count(p => p.HotProessTrustItemId == strs[1]) == 0)
                            {
                                editReportIds.Add(strs[0] + ",");
                            }
                            else
                            {
                                editReportIds.Add(strs[0] + "," + strs[1]);
                            }
                        }
                        else
                        {
                            // An entry without an item id is taken once per weld: for H1 followed
                            // by H1 again, the second is skipped. It is also skipped if an earlier
                            // H1 entry had an item id that is not stored yet, because that entry
                            // also recorded "H1,".
                            if (editReportIds.Count(p => p == strs[0] + ",") == 0)
                            {
                                editReportIds.Add(strs[0] + ",");
                            }
                            else
                            {
                                continue;
                            }
                        }

                        PV_View_CH_HotProessTrustItem detail = new PV_View_CH_HotProessTrustItem();
                        detail.HotProessTrustItemId = hotProessTrustItemId;
                        detail.HotId = hot.HotId;
                        detail.WeldingId = hot.WeldingId;
                        detail.WeldingCode = hot.WeldingCode;
                        detail.JOT_JointNo = hot.JOT_JointNo;
                        detail.JointDesc = hot.JointDesc;
                        detail.STE_Code = hot.STE_Code;
                        detail.RepairFalg = hot.RepairFalg;
                        // The trust date is set to now; the saved value comes from the grid's date
                        // column in CollectGridJointInfo.
                        detail.TrustDate = DateTime.Now;
                        detail.TrustType = hot.TrustType;
                        detail.RepairNum = hot.RepairNum;
                        detail.HardRepairMark = hot.HardRepairMark;
                        if (strs.Length != 0)
                        {
                            // HardTestResultId takes the entry's first part, which is the same
                            // value matched against HotId.
                            detail.HardTestResultId = strs[0];
                        }
                        if (!string.IsNullOrEmpty(detail.HardRepairMark))
                        {
                            // With a hardness repair mark, the joint number shown becomes the
                            // welding code plus the mark; for example, W12 with R1 gives W12R1.
                            detail.JOT_JointNo = hot.WeldingCode + detail.HardRepairMark;
                        }
                        lists.Add(detail);
                    }
                }
            }
            return lists;
        }
    }
}
