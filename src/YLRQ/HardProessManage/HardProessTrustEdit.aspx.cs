/*
 * Drives an edit page for a hardness-test trust: a header record (code, unit, trust person) and a
 * grid of weld joints picked in a child window. Page_Load fills the drop-downs, then the header
 * fields, then the grid of saved joints. The child window writes its picks into hdItemsString as
 * "|"-separated entries; Window1_Close and the delete handler turn that string into grid rows
 * through GetHardProessTrustAddItem. Saving writes the header, deletes all the trust's
 * PV_HardProessItem rows, then rebuilds them from the grid, adding a PV_CH_HardProessResult row
 * for each joint that lacks one. HardProessTrustId and ProjectId live in ViewState, so every
 * postback handler reads the same values.
 */
using BLL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.HardProessManage
{
    public partial class HardProessTrustEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 硬度委托ID
        /// </summary>
        public string HardProessTrustId
        {
            get
            {
                // Kept in ViewState so it survives postbacks; null until the page is opened with
                // an id or a new trust is first saved.
                return (string)ViewState["HardProessTrustId"];
            }
            set
            {
                ViewState["HardProessTrustId"] = value;
            }
        }

        /// <summary>
        /// 项目ID
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Also in ViewState; the query-string value is replaced by the stored record's
                // project when an existing trust is opened.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        #endregion

        #region 加载方法
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On an empty or missing query parameter this stays null or empty, and the page
                // works as "new trust" throughout.
                this.HardProessTrustId = Request.Params["HardProessTrustId"];
                this.ProjectId = Request.Params["ProjectId"];

                var hardProessTrust = BLL.Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
                if (hardProessTrust != null)
                {
                    // The saved record's project wins over the query string, so the unit and user
                    // lists below match the trust being edited.
                    this.ProjectId = hardProessTrust.ProjectId;
                }
                //获取施工单位
                var projectUnit = BLL.Base_UnitService.GetUnitsByProjectUnitType(this.ProjectId, Const.ProjectUnitType_4);
                // Only units holding the ProjectUnitType_4 role in this project are offered; the
                // list must be bound before PageInfoLoad so its SelectedValue can match.
                if (projectUnit != null)
                {
                    this.drpUnit.DataTextField = "UnitName";
                    this.drpUnit.DataValueField = "UnitId";
                    this.drpUnit.DataSource = projectUnit;
                    this.drpUnit.DataBind();
                }

                this.drpTrustMan.DataTextField = "UserName";
                this.drpTrustMan.DataValueField = "UserId";
                drpTrustMan.DataSource = from x in Funs.DB.View_Common_Project_UserList
                                         where x.ProjectId == this.ProjectId
                                         select x;
                this.drpTrustMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpTrustMan);
                // The current user is the default; PageInfoLoad may later replace it with the
                // stored trust person.
                this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                this.PageInfoLoad();

                // For a new trust HardProessTrustId is null, so this normally finds no rows and
                // the grid starts empty.
                var getHardProessTrustItemAdd = (from x in Funs.DB.PV_View_CH_HardProessTrustItem
                                                 where x.ProjectId == this.ProjectId && x.HardProessTrustId == this.HardProessTrustId
                                                 select x).ToList();
                BindGrid(getHardProessTrustItemAdd);
            }
        }

        #region 页面赋值
        private void PageInfoLoad()
        {
            // Runs the same lookup as Page_Load again and picks the branch from whether the record
            // exists.
            var hardProessTrust = BLL.Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(e => e.HardProessTrustId == this.HardProessTrustId);

            if (hardProessTrust != null)
            {
                this.ProjectId = hardProessTrust.ProjectId;
                this.txtProjectName.Text = hardProessTrust.ProjectName;
                this.txtHardProessTrustCode.Text = hardProessTrust.HardProessTrustCode;
                if (!string.IsNullOrEmpty(hardProessTrust.TrustUnitId))
                {
                    // Blank stored ids are skipped so the drop-down keeps its default instead of
                    // being set to an empty value.
                    this.drpUnit.SelectedValue = hardProessTrust.TrustUnitId;
                }
                this.txtConstructionNo.Text = hardProessTrust.ConstructionNo;

                if (!string.IsNullOrEmpty(hardProessTrust.TrstManId))
                {
                    this.drpTrustMan.SelectedValue = hardProessTrust.TrstManId;
                }
            }
            else
            {
                // Reset clears the form, so the trust person chosen in Page_Load has to be set
                // again below.
                this.SimpleForm1.Reset();
                // The proposed code is project code + "-" + month/day + "-" followed by what the
                // stored procedure adds; e.g. project "P01" on 5 March gives the prefix
                // "P01-0305-". The user can still edit it, and btnSave_Click checks it for
                // duplicates.
                this.txtHardProessTrustCode.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectIdNoR", "dbo.PV_CH_HardProessTrust", "HardProessTrustCode", this.ProjectId, BLL.Base_ProjectService.GetProjectCode(this.ProjectId) + "-" + string.Format("{0:MMdd}", System.DateTime.Now) + "-");
                var project = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (project != null)
                {
                    this.txtProjectName.Text = project.ProjectName;
                    this.txtConstructionNo.Text = project.ProjectCode;
                }
                // The user matching Const.sysglyUserId is not preselected as trust person; after
                // the Reset it is left to choose by hand.
                if (this.CurrUser.UserId != Const.sysglyUserId)
                {
                    this.drpTrustMan.SelectedValue = this.CurrUser.UserId;
                }
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid(List<Model.PV_View_CH_HardProessTrustItem> lists)
        {
            DataTable tb = LINQToDataTable(lists);
            // RecordCount is the unfiltered total, while the rows shown are first filtered by the
            // grid's filter state and then cut to the current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable filteredtb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable pagedtb = GetPagedDataTable(Grid1, filteredtb);
            Grid1.DataSource = pagedtb;
            Grid1.DataBind();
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
            // Counts other trusts in the same project with this code; the current record is
            // excluded so re-saving an unchanged code is allowed.
            var reCont = Funs.DB.PV_CH_HardProessTrust.Count(x => x.HardProessTrustCode == this.txtHardProessTrustCode.Text && x.ProjectId == this.ProjectId && x.HardProessTrustId != this.HardProessTrustId);
            if (reCont > 0)
            {
                ShowNotify("委托单号已存在，请重新录入！", MessageBoxIcon.Warning);
            }
            else
            {

                Model.PV_CH_HardProessTrust newHardProessTrust = new Model.PV_CH_HardProessTrust();
                if (!string.IsNullOrEmpty(this.HardProessTrustId))
                {
                    // An existing trust is loaded from the data context, so the property changes
                    // below are written by the later SubmitChanges without an insert.
                    newHardProessTrust = Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
                    if (newHardProessTrust==null)
                    {
                        ShowNotify("修改传递数据存在错误！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                newHardProessTrust.ProjectId = this.ProjectId;
                newHardProessTrust.HardProessTrustCode = this.txtHardProessTrustCode.Text.Trim();
                // A selected value equal to the literal "null" leaves the stored unit unchanged
                // rather than overwriting it.
                if (this.drpUnit.SelectedValue != "null")
                {
                    newHardProessTrust.TrustUnitId = this.drpUnit.SelectedValue;
                }
                newHardProessTrust.ProjectName = this.txtProjectName.Text.Trim();
                newHardProessTrust.ConstructionNo = this.txtConstructionNo.Text.Trim();
                if (this.drpTrustMan.SelectedValue != "null")
                {
                    newHardProessTrust.TrstManId = this.drpTrustMan.SelectedValue;
                }
                // The branch relies on HardProessTrustId, which is still empty here only for a
                // trust that was never saved.
                if (!string.IsNullOrEmpty(this.HardProessTrustId))
                {
                    newHardProessTrust.HardProessTrustId = this.HardProessTrustId;
                    Funs.DB.SubmitChanges();
                    Sys_LogService.AddLog(Const.System_4, this.ProjectId, this.CurrUser.UserId, "修改硬度委托信息");
                }
                else
                {

                    // The id is stored in ViewState right away, so the child-row code below and
                    // later postbacks treat the trust as existing.
                    this.HardProessTrustId = SQLHelper.GetNewID(typeof(Model.PV_CH_HardProessTrust));
                    newHardProessTrust.HardProessTrustId = this.HardProessTrustId;
                    newHardProessTrust.TrustType = "1";
                    // CreateDate and CreateTime get the same timestamp, and only on insert; edits
                    // keep the original values.
                    newHardProessTrust.CreateDate = newHardProessTrust.CreateTime = DateTime.Now;
                    Funs.DB.PV_CH_HardProessTrust.InsertOnSubmit(newHardProessTrust);
                    Funs.DB.SubmitChanges();
                    Sys_LogService.AddLog(Const.System_4, this.ProjectId, this.CurrUser.UserId, "添加硬度委托信息");
                }
                //删除子表数据
                var hardProessItems = (from x in Funs.DB.PV_HardProessItem where x.HardProessTrustId == this.HardProessTrustId select x);
                if (hardProessItems!=null)
                {
                    // All joint rows are removed before CollectGridJointInfo runs, because that
                    // method skips inserting a HotId that already exists in the trust; without
                    // this delete, resaving would never update items.
                    Funs.DB.PV_HardProessItem.DeleteAllOnSubmit(hardProessItems);
                    Funs.DB.SubmitChanges();
                }

                this.CollectGridJointInfo();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Sends the trust id back to the opening window and closes this one with a
                // postback, so the caller can refresh.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(newHardProessTrust.HardProessTrustId) + ActiveWindow.GetHidePostBackReference());
            }
        }
        /// <summary>
        /// 对表格中数据进行保存、新增、更新
        /// </summary>
        private void CollectGridJointInfo()
        {
            //保存当前数据
            JArray mergedData = Grid1.GetMergedData();           
            foreach (JObject mergedRow in mergedData)
            {
                // GetMergedData returns every grid row with its current cell values, edited or
                // not, keyed by its position in the grid.
                JObject values = mergedRow.Value<JObject>("values");
                //获取界面上绑定的RowID
                int rowIndex = mergedRow.Value<int>("index");
                // DataKeys slot 1 holds the hot-process trust item id, slot 2 the hot-process
                // trust id and slot 4 the welding code; slot 0 (HotId) is read from the row values
                // instead.
                string rowID = Grid1.DataKeys[rowIndex][1].ToString();
                string hftId = Grid1.DataKeys[rowIndex][2].ToString();
                string weldingCode = Grid1.DataKeys[rowIndex][4].ToString();

                Model.PV_HardProessItem newItem = new Model.PV_HardProessItem
                {
                    HardProessTrustId = this.HardProessTrustId,
                    ProjectId = this.ProjectId,
                    HotId = values.Value<string>("HotId").ToString(),                    
                    TrustDate = BLL.Funs.GetNewDateTime(values.Value<string>("TrustDate")),
                    Remark = values.Value<string>("Remark").ToString(),
                    HotProessTrustId = hftId,
                    HotProessTrustItemId=rowID,
                    WeldingCode=weldingCode
                };
                // A result id is copied only when the row carries one, so a new joint's item
                // starts with no result link.
                if (!string.IsNullOrEmpty(values.Value<string>("HardProessResultId").ToString()))
                {
                    newItem.HardProessResultId = values.Value<string>("HardProessResultId").ToString();
                }
              
                newItem.HardProessItemId = SQLHelper.GetNewID(typeof(Model.PV_HardProessItem));               
                // Each insert is submitted at once, so if the grid holds the same HotId twice the
                // second row finds the first and is not inserted.
                if (Funs.DB.PV_HardProessItem.Count(x => x.HotId == newItem.HotId && x.HardProessTrustId == newItem.HardProessTrustId) == 0)
                {
                    Funs.DB.PV_HardProessItem.InsertOnSubmit(newItem);
                    Funs.DB.SubmitChanges();
                }

                // The weld is matched by welding code within this project, and gets the trust
                // date from the grid row.
                var weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingCode== weldingCode && e.ProjectId == this.ProjectId);
                if (weldInfo != null)
                {
                    // This runs for every row, including ones skipped by the duplicate check, so
                    // the weld always takes the date last entered for its code.
                    weldInfo.HardProessTrustDate = newItem.TrustDate;
                    Funs.DB.SubmitChanges();
                }          
                // An existing result for this joint and trust is kept as is, so feedback already
                // recorded survives a re-save; only joints without a result get a new, empty one.
                if (Funs.DB.PV_CH_HardProessResult.Count(x => x.HotId == newItem.HotId && x.HardProessTrustId == this.HardProessTrustId) == 0)
                {
                    Model.PV_CH_HardProessResult hardProessResult = new Model.PV_CH_HardProessResult
                    {
                        HardProessResultId = System.Guid.NewGuid().ToString(),
                        ProjectId = this.ProjectId,
                        HotId = newItem.HotId,
                        HardProessTrustId = this.HardProessTrustId,
                        HardProessItemId = newItem.HardProessItemId,
                        HotProessTrustId=hftId,
                        HotProessTrustItemId=rowID
                    };
                    Funs.DB.PV_CH_HardProessResult.InsertOnSubmit(hardProessResult);
                    Funs.DB.SubmitChanges();
                }
            }
        }
        /// <summary>
        /// 页面关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {

            // hdItemsString was filled by the child window through the save-state reference
            // registered in ckSelect_Click; the grid is rebuilt from that string alone.
            var itemLists = BLL.Funs.GetStrListByStr(this.hdItemsString.Text, '|');
            var getHardProessTrustAddItem = this.GetHardProessTrustAddItem(this.hdItemsString.Text);
            this.BindGrid(getHardProessTrustAddItem);

        }

        #endregion

        #region 删除

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            var hardProessTrust = BLL.Funs.DB.PV_CH_HardProessTrust.FirstOrDefault(p => p.HardProessTrustId == this.HardProessTrustId);
            // A printed trust cannot lose joints; an unsaved or unprinted one passes.
            if (hardProessTrust!=null && hardProessTrust.IsPrint==true)
            {
                ShowNotify("硬度委托已打印，无法删除！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<Model.PV_View_CH_HardProessTrustItem> getHardProessTrustItemAdd =new List<Model.PV_View_CH_HardProessTrustItem>();
                // The rows to edit come from the child window's string when it is set; otherwise
                // from the joints already saved for this trust.
                if (!string.IsNullOrEmpty(this.hdItemsString.Text))
                {
                    getHardProessTrustItemAdd = this.GetHardProessTrustAddItem(this.hdItemsString.Text);
                }
                else if (string.IsNullOrEmpty(this.hdItemsString.Text) && this.HardProessTrustId != null)
                {
                    getHardProessTrustItemAdd = (from x in Funs.DB.PV_View_CH_HardProessTrustItem
                                                 where x.ProjectId == this.ProjectId && x.HardProessTrustId == this.HardProessTrustId
                                                 select x).ToList();
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Slot 0 of the data keys is the HotId, which is also how entries in
                    // hdItemsString start.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var getItem = getHardProessTrustItemAdd.FirstOrDefault(x => x.HotId == rowID);
                    if (getItem != null)
                    {
                        if (string.IsNullOrEmpty(this.HardProessTrustId))
                        {
                            // For an unsaved trust nothing exists in the database yet, so only the
                            // grid list and the hidden string change.
                            getHardProessTrustItemAdd.Remove(getItem);
                            // Removing the HotId text turns an entry like "H1,T1,I1" into
                            // ",T1,I1"; GetHardProessTrustAddItem then finds no HotId "" and drops
                            // it.
                            this.hdItemsString.Text = this.hdItemsString.Text.Replace(rowID,"");
                        }
                        else
                        {
                            var hardProessResult = BLL.Funs.DB.PV_CH_HardProessResult.FirstOrDefault(x => x.HardProessTrustId == this.HardProessTrustId && x.HotId == getItem.HotId);
                            // A joint picked but not yet saved has no result and is simply removed.
                            if (hardProessResult == null)
                            {
                                getHardProessTrustItemAdd.Remove(getItem);
                                this.hdItemsString.Text = this.hdItemsString.Text.Replace(rowID, "");
                            }
                            else
                            {
                                // A result with IsOK still null has had no feedback, so it is
                                // deleted together with the grid row; a set IsOK blocks removal of
                                // that row only, and the loop goes on with the others.
                                if (hardProessResult.IsOK==null)
                                {
                                    getHardProessTrustItemAdd.Remove(getItem);
                                    this.hdItemsString.Text = this.hdItemsString.Text.Replace(rowID, "");
                                    Funs.DB.PV_CH_HardProessResult.DeleteOnSubmit(hardProessResult);
                                    Funs.DB.SubmitChanges();
                                }
                                else
                                {
                                    ShowNotify("硬度结果已反馈，无法删除!", MessageBoxIcon.Warning);
                                }
                            }
                            
                        }
                        
                    }
                }
                // The grid is rebound from the trimmed list; saved PV_HardProessItem rows for
                // removed joints disappear only when the next save rebuilds them from the grid.
                BindGrid(getHardProessTrustItemAdd);
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 数据筛选
        /// <summary>
        /// 选择焊口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            // A unit must be chosen because its id is the first part of strList passed to the
            // selection window.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != "null")
            {
                string strId = string.Empty;
                for (int i = 0; i < this.Grid1.Rows.Count; i++)
                {
                    // This builds "HotId,HotProessTrustId,HotProessTrustItemId" entries joined by "|",
                    // as GetHardProessTrustAddItem reads them, which are passed to the selection
                    // window as already chosen items.
                    string id = Grid1.DataKeys[i][1].ToString();
                    if (!string.IsNullOrEmpty(id))
                    {
                        // A row whose slot 1 is empty adds an empty entry, so the string can
                        // contain "||" sequences.
                        id = Grid1.DataKeys[i][0] + "," + Grid1.DataKeys[i][2] + "," + id;
                    }
                    //加上前面的id
                    strId = strId + id + "|";
                }
                //去除末尾的"|"
                if (!string.IsNullOrEmpty(strId))
                {
                    strId = strId.Substring(0, strId.Length - 1);
                }
                // The child page receives unit id, trust id and project id joined by "|"; the
                // trust id part is empty for a new trust.
                string strList = this.drpUnit.SelectedValue + "|"+this.HardProessTrustId + "|"+this.ProjectId;
                string url = string.Format("HardProessTrustItemEdit.aspx?strList={0}&hotProessTrustItemIds={1}", strList, strId, "编辑 - ");
                // The save-state reference makes the child window's returned value land in
                // hdItemsString before Window1 closes.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));
            }
            else
            {
                Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 获取硬度委托焊口
        /// </summary>
        public List<Model.PV_View_CH_HardProessTrustItem> GetHardProessTrustAddItem(string hdItemsString)
        {
            // The query is built once and run per entry below; only welds of the current project
            // can match.
            var view = from x in Funs.DB.PV_View_HotWeldInformation
                       where x.ProjectId == this.ProjectId
                       select x;
            List<Model.PV_View_CH_HardProessTrustItem> lists = new List<Model.PV_View_CH_HardProessTrustItem> { };
            if (!string.IsNullOrEmpty(hdItemsString))
            {
                // Each entry is "HotId" optionally followed by
                // ",HotProessTrustId,HotProessTrustItemId"; entries whose HotId is not found,
                // including empty ones, are skipped.
                var itemLists = BLL.Funs.GetStrListByStr(hdItemsString, '|');
                foreach (var item in itemLists)
                {
                    var strs = item.Split(',');
                    var getWelding = view.FirstOrDefault(x => x.HotId == strs[0]);
                    if (getWelding != null)
                    {
                        // Each row gets a freshly generated HardProessTrustId rather than the
                        // page's trust id, and today's date as its default trust date.
                        var newItem = new Model.PV_View_CH_HardProessTrustItem
                        {
                            HardProessTrustId = BLL.SQLHelper.GetNewID(typeof(Model.PV_View_CH_HardProessTrustItem)),
                            HotId = getWelding.HotId,
                            WeldingCode = getWelding.WeldingCode,
                            JointDesc = getWelding.JointDesc,
                            STE_Code = getWelding.STE_Code,
                            TrustDate = DateTime.Now,
                            ProjectId=this.ProjectId,
                            RepairFalg=getWelding.RepairFalg,
                            HotProessTrustId=strs.Length>1? strs[1]:null,
                            HotProessTrustItemId=strs.Length>2? strs[2]:null
                        };
                        // Only entries with an item id can pick up the hot-process completion date
                        // and the hot trust date; either stays unset when its record is missing.
                        if (strs.Length > 2)
                        {
                            var hotProessResult = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(x => x.HotProessTrustItemId == newItem.HotProessTrustItemId);
                            if (hotProessResult != null)
                            {
                                newItem.CompleteDate = hotProessResult.CompleteDate;
                            }
                            var hotProessTrustItem = Funs.DB.PV_CH_HotProessTrustItem.FirstOrDefault(x => x.HotProessTrustItemId == newItem.HotProessTrustItemId);
                            if (hotProessTrustItem != null)
                            {
                                newItem.HotTrustDate = hotProessTrustItem.TrustDate;
                            }
                        }
                        lists.Add(newItem);
                    }
                }
            }
            return lists;
        }
        #endregion
        #endregion
    }
}
