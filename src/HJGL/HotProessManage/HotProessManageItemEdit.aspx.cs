/*
 * Edit page for one heat-treatment record and its item grid. Page_Load fills the unit,
 * installation, check-unit and tabler drop-downs, loads the header through PageInfoLoad and binds
 * the grid from the stored items. Unsaved grid edits survive each postback because
 * CollectGridPageInfo rebuilds the rows from the grid's merged data, and every handler that
 * changes the grid rebinds that rebuilt list. New rows come from the Window1 picker as an encoded
 * string in hdItemsString, parsed when the window closes. Saving writes the header, deletes the
 * stored items when editing, then adds one item per current grid row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessManageItemEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// Record key kept in ViewState so it survives postbacks; it is null for a new record until
        /// btnSave_Click assigns a generated id.
        /// </summary>
        public string HotProessId
        {
            get
            {
                return (string)ViewState["HotProessId"];
            }
            set
            {
                ViewState["HotProessId"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {             
                // The key comes from the request; when it is absent, PageInfoLoad takes its
                // new-record branch.
                this.HotProessId = Request.Params["HotProessId"];
                List<Model.Base_Unit> unitList = new List<Model.Base_Unit>();
                var getUnit = BLL.Project_UnitService.GetProject_UnitByProjectIdUnitId(this.CurrUser.LoginProjectId, this.CurrUser.UnitId);
                // A missing project-unit link, or one whose UnitType is "5", lists every sub-unit
                // of the project; any other unit sees only the list returned for its own unit id.
                if (getUnit == null || getUnit.UnitType == "5")
                {
                    unitList = BLL.Base_UnitService.GetSubUnits(this.CurrUser.LoginProjectId);                  
                }
                else
                {
                    unitList = BLL.Base_UnitService.GetUnitListByUnitId(CurrUser.LoginProjectId, CurrUser.UnitId);
                }
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataSource = unitList;
                this.drpUnit.DataBind();
                Funs.FineUIPleaseSelect(drpUnit);

                // The installation list starts with only the placeholder item, because its
                // contents depend on the chosen unit and are filled by PageInfoLoad or
                // drpUnit_OnSelectedIndexChanged.
                Funs.FineUIPleaseSelect(drpInstall);

                this.drpCheckUnit.DataValueField = "UnitId";
                this.drpCheckUnit.DataTextField = "UnitName";
                this.drpCheckUnit.DataSource = BLL.Base_UnitService.GetSubUnits(this.CurrUser.LoginProjectId);
                this.drpCheckUnit.DataBind();
                Funs.FineUIPleaseSelect(drpCheckUnit);

                this.drpTabler.DataValueField = "UserId";
                this.drpTabler.DataTextField = "UserName";
                this.drpTabler.DataSource = BLL.Sys_UserService.GetUserListByProjectId(this.CurrUser.LoginProjectId);
                this.drpTabler.DataBind();

                // Must run after the drop-downs are bound, because it sets their SelectedValue
                // from the stored record.
                this.PageInfoLoad();

                List<Model.View_HotProessItem> List = BLL.HJGL_HotProessManageEditService.GetViewHotProessItemListByID(this.HotProessId);
                this.BindGrid(List);
                // Any non-empty "type" parameter opens the page read-only by hiding the save,
                // delete and find buttons.
                if (!string.IsNullOrEmpty(Request.Params["type"]))
                {
                    this.btnSave.Hidden = true;
                    btnDelete.Hidden = true;
                    this.btnFind.Hidden = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// 页面数据
        /// </summary>
        private void PageInfoLoad()
        {
            // Fills the header controls from the stored record, or resets the form to defaults
            // when no record exists for HotProessId.
            Model.HJGL_HotProess HotProess = BLL.HJGL_HotProessManageEditService.GetHotProessByID(this.HotProessId);
            if (HotProess != null)
            {
                this.txtHotProessNo.Text = HotProess.HotProessNo;
                if (!string.IsNullOrEmpty(HotProess.UnitId))
                {
                    var unit = BLL.Base_UnitService.GetUnit(HotProess.UnitId);
                    if (unit != null)
                    {
                        // The installation list is rebuilt for this unit before its stored value
                        // is selected, since on first load drpInstall holds only the placeholder.
                        this.drpUnit.SelectedValue = unit.UnitId;
                        if (!string.IsNullOrEmpty(HotProess.InstallationId))
                        {
                            this.drpInstall.DataValueField = "Value";
                            this.drpInstall.DataTextField = "Text";
                            this.drpInstall.DataSource = BLL.Project_InstallationService.GetInstallationList(this.CurrUser.LoginProjectId, this.drpUnit.SelectedValue);
                            this.drpInstall.DataBind();
                            Funs.FineUIPleaseSelect(drpInstall);

                            // The stored installation is selected only if it is among the items
                            // returned for the unit; otherwise the placeholder stays selected.
                            var checkValue = drpInstall.Items.FirstOrDefault(x => x.Value == HotProess.InstallationId);
                            if (checkValue != null)
                            {
                                this.drpInstall.SelectedValue = HotProess.InstallationId;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(HotProess.CheckUnitId))
                {
                    this.drpCheckUnit.SelectedValue = HotProess.CheckUnitId;
                }
                if (!string.IsNullOrEmpty(HotProess.Tabler))
                {
                    var user = BLL.Sys_UserService.GetUsersByUserId(HotProess.Tabler);
                    if (user != null)
                    {
                        this.drpTabler.SelectedValue = user.UserId;
                    }
                }
              
                this.txtProessDate.Text = string.Format("{0:yyyy-MM-dd}", HotProess.ProessDate);
                this.txtProessMethod.Text = HotProess.ProessMethod;
                this.txtProessEquipment.Text = HotProess.ProessEquipment;
                this.txtRemark.Text = HotProess.Remark;
                this.txtNDTMethod.Text = HotProess.NDTMethod;
                this.txtNDTRate.Text = HotProess.NDTRate;               
                this.txtStandards.Text = HotProess.Standards;
                this.txtInspectionNum.Text = HotProess.InspectionNum;
               
                this.txtCheckNum.Text = HotProess.CheckNum;
                this.txtTestWeldNum.Text = HotProess.TestWeldNum;
                this.txtSendee.Text = HotProess.Sendee;
                // The trust id is kept in a hidden field so btnSave_Click writes it back unchanged
                // unless Window1_Close replaces it.
                this.hdHotProessTrustId.Text = HotProess.HotProessTrustId;
            }
            else
            {
                // New record: the form is cleared, the tabler defaults to the current user and the
                // date to today.
                SimpleForm1.Reset();
                drpTabler.SelectedValue = this.CurrUser.UserId;
                this.txtProessDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
            }
        }
        #region 绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="gvHotProessItemList"></param>
        private void BindGrid(List<Model.View_HotProessItem> gvHotProessItemList)
        {
            // The list is passed to PageBase's GetPagedDataTable together with Grid1 before
            // binding, so the grid shows the data as that helper returns it.
            this.Grid1.DataSource = this.GetPagedDataTable(Grid1, gvHotProessItemList);
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 收集表格数据
        /// </summary>
        /// <returns></returns>
        private List<Model.View_HotProessItem> CollectGridPageInfo()
        {
            // Rebuilds the grid rows from Grid1's merged data, keeping in-grid edits that are not
            // yet saved.
            List<Model.View_HotProessItem> viewHotProessItemLists = new List<Model.View_HotProessItem>();
            JArray mergedData = Grid1.GetMergedData();
            foreach (JObject mergedRow in mergedData)
            {
                string status = mergedRow.Value<string>("status");
                JObject values = mergedRow.Value<JObject>("values");
                string jotID = values.Value<string>("JOT_ID").ToString();
                // Each row is refetched by its joint id and the editable columns are then
                // overwritten from the grid; a row whose joint id finds no view row is dropped
                // from the result.
                Model.View_HotProessItem viewHotProessItemList = BLL.HJGL_HotProessManageEditService.GetViewHotProessItemByJOT_ID(jotID);
                if (viewHotProessItemList != null)
                {
                    // Several rows can share one joint, so the row's own HotProessItemId is what
                    // tells them apart after the refetch.
                    viewHotProessItemList.HotProessItemId = values.Value<string>("HotProessItemId").ToString();
                    // PointCount is the only value converted to a number; the other edited columns
                    // are copied as strings.
                    viewHotProessItemList.PointCount = Funs.GetNewInt(values.Value<string>("PointCount").ToString());
                    viewHotProessItemList.RequiredT = values.Value<string>("RequiredT").ToString();
                    viewHotProessItemList.ActualT = values.Value<string>("ActualT").ToString();
                    viewHotProessItemList.RequestTime = values.Value<string>("RequestTime").ToString();
                    viewHotProessItemList.ActualTime = values.Value<string>("ActualTime").ToString();
                    viewHotProessItemList.RecordChartNo = values.Value<string>("RecordChartNo").ToString();
                    viewHotProessItemList.HardnessReportNo = values.Value<string>("HardnessReportNo").ToString();
                    viewHotProessItemLists.Add(viewHotProessItemList);
                }
            }
            return viewHotProessItemLists;
        }


        #region 下拉框
        /// <summary>
        /// 单位改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUnit_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The installation list is rebuilt for the newly selected unit and reset to the
            // placeholder, so a selection from the previous unit cannot carry over.
            this.drpInstall.Items.Clear();
            this.drpInstall.DataValueField = "Value";
            this.drpInstall.DataTextField = "Text";
            this.drpInstall.DataSource = BLL.Project_InstallationService.GetInstallationList(this.CurrUser.LoginProjectId, this.drpUnit.SelectedValue);
            this.drpInstall.DataBind();
            Funs.FineUIPleaseSelect(drpInstall);

            this.drpInstall.SelectedValue = Const._Null;
            // Rebinding the collected rows keeps unsaved grid edits across this postback.
            BindGrid(CollectGridPageInfo());
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)   //排序
        {
            // Sorting rebinds from the collected rows rather than the database, so unsaved edits
            // and added rows remain.
            BindGrid(CollectGridPageInfo());
        }
        #endregion

        #region 获取选择
        /// <summary>
        /// Opens the picker only when a real installation is chosen; the selection is passed as
        /// "recordId|unitId|installationId", for example "|U1|I1" for a record not yet saved.
        /// </summary>
        protected void btnFind_Click(object sender, EventArgs e)
        {
            if (drpInstall.SelectedValue != Const._Null && !string.IsNullOrEmpty(drpInstall.SelectedValue))
            {               
                string returnValue = HotProessId + "|" + this.drpUnit.SelectedValue + "|" + this.drpInstall.SelectedValue;
                string url = String.Format("HotProessManageItemFind.aspx?jotIDString={0}", returnValue, "编辑 - ");
                // The registered script first sets Window1 to save its result into hdItemsString,
                // then shows the window; Window1_Close reads that field.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));
            }
            else
            {
                Alert.ShowInTop("请先选择单位、装置！", MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region 保存数据方法
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is validated or written unless this power check for the current user and
            // project returns true; otherwise only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "提交"))
            {
                // The duplicate check passes the current HotProessId along with the number, so an
                // existing record can be saved under its own number.
                if (BLL.HJGL_HotProessManageEditService.IsExistHotProessNO(this.txtHotProessNo.Text, this.HotProessId, this.CurrUser.LoginProjectId))
                {
                    Alert.ShowInTop("热处理编号已存在，请重新录入！", MessageBoxIcon.Warning);
                    return;
                }
                if (string.IsNullOrEmpty(this.txtProessDate.Text) ||  string.IsNullOrEmpty(this.txtHotProessNo.Text.Trim()) )
                {
                    Alert.ShowInTop("热处理告号、焊接日期不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                // Unit and installation are both required, so the placeholder guards on them below
                // always pass; check unit and tabler may still be left unset.
                if (String.IsNullOrEmpty(this.drpUnit.SelectedValue) || this.drpUnit.SelectedValue == Const._Null)
                {
                    Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
                    return;
                }
                if (String.IsNullOrEmpty(this.drpInstall.SelectedValue) || this.drpInstall.SelectedValue == Const._Null)
                {
                    Alert.ShowInTop("请选择装置！", MessageBoxIcon.Warning);
                    return;
                }
                Model.HJGL_HotProess newHotProess = new Model.HJGL_HotProess();
                newHotProess.ProjectId = this.CurrUser.LoginProjectId;
                newHotProess.HotProessNo = this.txtHotProessNo.Text.Trim();
                newHotProess.ProessDate = Funs.GetNewDateTime(this.txtProessDate.Text.Trim());
                if (this.drpInstall.SelectedValue != Const._Null)
                {
                    newHotProess.InstallationId = this.drpInstall.SelectedValue;
                }
                if (this.drpUnit.SelectedValue != Const._Null)
                {
                    newHotProess.UnitId = this.drpUnit.SelectedValue;
                }
                if (this.drpCheckUnit.SelectedValue != Const._Null)
                {
                    newHotProess.CheckUnitId = this.drpCheckUnit.SelectedValue;
                }
                if (this.drpTabler.SelectedValue != Const._Null)
                {
                    newHotProess.Tabler = this.drpTabler.SelectedValue;
                }
                newHotProess.Remark = this.txtRemark.Text.Trim();
                newHotProess.ProessMethod = this.txtProessMethod.Text.Trim();
                newHotProess.ProessEquipment = this.txtProessEquipment.Text.Trim();
                newHotProess.NDTMethod = this.txtNDTMethod.Text.Trim();
                newHotProess.NDTRate = this.txtNDTRate.Text.Trim();
                newHotProess.Standards = this.txtStandards.Text.Trim();
                newHotProess.InspectionNum = this.txtInspectionNum.Text.Trim();
                newHotProess.TestWeldNum = this.txtTestWeldNum.Text.Trim();
                newHotProess.CheckNum = this.txtCheckNum.Text.Trim();
                newHotProess.Sendee = this.txtSendee.Text.Trim();
                newHotProess.HotProessTrustId = this.hdHotProessTrustId.Text;
                // Editing updates the header, then deletes every stored item, because the loop
                // below re-adds all rows currently in the grid.
                if (!string.IsNullOrEmpty(this.HotProessId))
                {
                    newHotProess.HotProessId = this.HotProessId;
                    BLL.HJGL_HotProessManageEditService.UpdateHotProess(newHotProess);
                    BLL.HJGL_HotProessManageEditService.DeleteHotProessItemByHotProessId(this.HotProessId);

                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改热处理单信息");
                }
                else
                {
                    newHotProess.HotProessId = SQLHelper.GetNewID(typeof(Model.HJGL_TP_TestPackage));
                    // The new id is stored in the ViewState property before the loop, which reads
                    // this.HotProessId to link each item to the header.
                    this.HotProessId = newHotProess.HotProessId;
                    BLL.HJGL_HotProessManageEditService.AddHotProess(newHotProess);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加热处理单信息");
                }
                // Rows removed from the grid are not re-added here, which is how deletions made
                // with btnDelete_Click reach the database.
                var hotProessItemLists = CollectGridPageInfo();
                foreach (var item in hotProessItemLists)
                {
                    Model.HJGL_HotProessItem newHotProessItem = new Model.HJGL_HotProessItem();
                    newHotProessItem.HotProessId = this.HotProessId;
                    newHotProessItem.HotProessItemId = item.HotProessItemId;
                    newHotProessItem.JOT_ID = item.JOT_ID;
                    newHotProessItem.PointCount = item.PointCount;
                    newHotProessItem.RequiredT = item.RequiredT;
                    newHotProessItem.ActualT = item.ActualT;
                    newHotProessItem.RequestTime = item.RequestTime;
                    newHotProessItem.ActualTime = item.ActualTime;
                    newHotProessItem.RecordChartNo = item.RecordChartNo;
                    newHotProessItem.HardnessReportNo = item.HardnessReportNo;                    
                    // The record number and date text from the form are passed with each item.
                    BLL.HJGL_HotProessManageEditService.AddHotProessItem(newHotProessItem, this.txtHotProessNo.Text, this.txtProessDate.Text);
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // The record id is written back to the parent window, which is then hidden with a
                // postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(newHotProess.HotProessId) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            var records = CollectGridPageInfo();
            JArray mergedData = Grid1.GetMergedData();
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                // The value at column index 13 of the selected row is taken as the joint id to
                // match.
                string jotID = Grid1.Rows[rowIndex].Values[13].ToString();                
                // A joint can appear in several rows, so each selected row removes the record
                // whose HotProessItemId matches that row.
                string itemId = mergedData[rowIndex].Value<JObject>("values").Value<string>("HotProessItemId");
                Model.View_HotProessItem delRecord = records.FirstOrDefault(x => x.JOT_ID == jotID && x.HotProessItemId == itemId);
                if (delRecord != null)
                {
                    records.Remove(delRecord);
                }                
            }
            BindGrid(records);
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Starts from the current grid rows so picked items are appended to them and unsaved
            // edits stay.
            List<Model.View_HotProessItem> viewHotProessItemLists = CollectGridPageInfo();
            if (!string.IsNullOrEmpty(this.hdItemsString.Text))
            {
                // The picker result is read as "trustId#joint,count|joint,count|...": for
                // "T1#J1,2|J2,0" the trust id becomes T1, J1 adds two rows and J2 adds none.
                List<string> requestTabItemLists = Funs.GetStrListByStr(hdItemsString.Text, '#');
                this.hdHotProessTrustId.Text = requestTabItemLists[0];
                List<string> strAllItems = Funs.GetStrListByStr(requestTabItemLists[1], '|');
                foreach (string strItem in strAllItems)
                {
                    List<string> strAllItem = Funs.GetStrListByStr(strItem, ',');
                    string jotIditem = strAllItem[0];
                    int count = Funs.GetNewIntOrZero(strAllItem[1]);
                    Model.HJGL_PW_JointInfo jointInfoList = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(jotIditem);
                    // Joints not found by this id are skipped, as are counts of zero or below.
                    if (jointInfoList != null)
                    {
                        if (count > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                // Each copy gets its own generated HotProessItemId, so rows for
                                // the same joint can be told apart on edit, delete and save.
                                Model.View_HotProessItem newHotProessItem = BLL.Funs.DB.View_HotProessItem.FirstOrDefault(x => x.JOT_ID == jotIditem);
                                newHotProessItem.HotProessItemId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProessItem));
                                viewHotProessItemLists.Add(newHotProessItem);
                            }
                        }                       
                    }
                }
            }
            BindGrid(viewHotProessItemLists);
            // The hidden field is cleared after use so a later close of Window1 does not append
            // the same items again.
            this.hdItemsString.Text = string.Empty;
        }
        #endregion
    }
}
