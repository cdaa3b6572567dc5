/*
 * Edits one electrode bake record and its item rows. On first load, the header fields come from
 * the record named by the ElectrodeID request value, or both dates default to today for a new
 * record, and the item list is put in session and bound to Grid1. Items picked in the ShowStock
 * popup are appended to that session list when Window1 closes, and the grid is rebound. Saving
 * writes the header; for an existing record it then deletes all stored items and re-adds every row
 * the grid returns, each under a fresh ID. Delete and submit actions need the current user's
 * button rights for one menu ID in the current project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace FineUIPro.Web.WeldMat.MatBake
{
    public partial class ElectrodeBakeRecordEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// Item rows are kept in session between postbacks. The getter stores an empty list the
        /// first time, so callers can Add to it without a null check. The assignment in Page_Load
        /// replaces whatever an earlier visit to this page left under the same key.
        /// </summary>
        public List<Model.HJGL_ElectrodeBakeItem> electrodeBakeItems
        {
            get
            {
                var list = Session["ElectrodeBakeRecordEdit_electrodeBakeItems"] as List<Model.HJGL_ElectrodeBakeItem>;
                if (list == null)
                {
                    list = new List<Model.HJGL_ElectrodeBakeItem>();
                    Session["ElectrodeBakeRecordEdit_electrodeBakeItems"] = list;
                }
                return list;
            }
            set
            {
                Session["ElectrodeBakeRecordEdit_electrodeBakeItems"] = value;
            }
        }

        /// <summary>
        /// 记录ID
        /// </summary>
        public string ElectrodeID
        {
            // Kept in ViewState so the ID read from the request on first load survives postbacks.
            // A null or empty value means the page is creating a new record, which decides both
            // the date defaults and the insert-or-update branch in btnSave_Click.
            get
            {
                return (string)ViewState["ElectrodeID"];
            }
            set
            {
                ViewState["ElectrodeID"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ElectrodeID = Request.Params["ElectrodeID"];
                if (!String.IsNullOrEmpty(this.ElectrodeID))
                {
                     Model.HJGL_ElectrodeBake eBake = BLL.ElectrodeBakeService.GetElecrodeBakeByElectrodeId(this.ElectrodeID);
                    if (eBake != null)
                    {
                        this.txtEletrodeCode.Text = eBake.ElectrodeCode;
                        this.txtElectrodeDate.Text = string.Format("{0:yyyy-MM-dd}", eBake.ElectrodeDate);
                        this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", eBake.CompileDate);
                    }
                }
                else
                {
                    this.txtElectrodeDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }              
                // This runs for new records too, so with no ElectrodeID the service is called with
                // a null or empty ID.
                electrodeBakeItems = ElectrodeBakeService.GetElecrodeBakeItemByElecrodeId(this.ElectrodeID);
                BindGrid(electrodeBakeItems);
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid(List<Model.HJGL_ElectrodeBakeItem> lists)
        {
            // RecordCount is taken from the whole list before the grid's filter is applied, and
            // the pager then cuts the filtered table down to the current page.
            DataTable table = this.LINQToDataTable(lists);
            this.Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            var newtable = GetPagedDataTable(Grid1, table);          
            this.Grid1.DataSource = newtable;
            this.Grid1.DataBind();
        }
        #endregion

        #region Grid Databind 事件
        /// <summary>
        /// Grid Databind 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // The Delete column's client click is set before each bind. When GetDeleteScript
            // returns null, the column gets no confirm script.
            LinkButtonField linkDeleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            linkDeleteField.OnClientClick = GetDeleteScript();
        }
        #endregion

        #region Grid上下文菜单
        /// <summary>
        /// 获取Grid上下文菜单删除事件脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            // Checks the delete right for this menu ID in the current project. Without it, a
            // notice is shown and null is returned, which leaves the Delete column without a
            // script.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30F7FC9A-0D56-4A06-A029-DFD4DD53213C", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return null;
            }
            // The confirm box runs the grid's delete-selected-rows script only when the user
            // accepts.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting rebinds from the session list. The list is reloaded from the service only
            // for an existing record whose session list is empty.
            if (!string.IsNullOrEmpty(this.ElectrodeID) && electrodeBakeItems.Count == 0)
            {
                electrodeBakeItems = ElectrodeBakeService.GetElecrodeBakeItemByElecrodeId(this.ElectrodeID);
            }
            BindGrid(electrodeBakeItems);
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Submitting needs the submit right for the same menu ID. Without it, nothing is
            // written.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30F7FC9A-0D56-4A06-A029-DFD4DD53213C", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }

            // A new header object is built from the form for both insert and update, so the header
            // fields are taken from the text boxes and the current user becomes CompileMan on
            // every save.
            Model.HJGL_ElectrodeBake newData = new Model.HJGL_ElectrodeBake();       
            newData.ElectrodeCode = this.txtEletrodeCode.Text.Trim();
            newData.ElectrodeDate = Funs.GetNewDateTime(this.txtElectrodeDate.Text);
            newData.UnitId = null;
            newData.CompileMan = this.CurrUser.UserId;
            newData.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text);           
            if (!String.IsNullOrEmpty(this.ElectrodeID))
            {
                newData.ElectrodeID = this.ElectrodeID;
                BLL.ElectrodeBakeService.UpdateElectrodeBake(newData);
                // Existing items are removed here and rebuilt from the grid below. After an edit,
                // the stored items match the rows the grid returns, each under a new ID.
                BLL.ElectrodeBakeService.DeleteElectrodeBakeItem(ElectrodeID);    
                BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊丝烘烤记录！");
            }
            else
            {
                // EType is set only on insert; on the update path it stays unset on newData.
                newData.EType = "2";
                newData.ElectrodeID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeBake));
                BLL.ElectrodeBakeService.AddElectrodeBake(newData);
                BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊丝烘烤记录！");
            }
            // When the grid returns no rows, no items are added, so an edited record is left with
            // no items after the delete above.
            if (this.Grid1.GetMergedData().Count > 0)
            {
                var gridDataArry = this.Grid1.GetMergedData();
                foreach (var gridData in gridDataArry)
                {
                    // Each merged row carries its cell values in a "values" object keyed by column
                    // name. Numeric cells arrive as text and are converted with Funs.GetNewInt.
                    var v = gridData.Value<Newtonsoft.Json.Linq.JObject>("values");
                    Model.HJGL_ElectrodeBakeItem newItem = new Model.HJGL_ElectrodeBakeItem();
                    newItem.ElectrodeItemID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeBakeItem));
                    // On insert, this is the ID generated just above, so the items link to the new
                    // header.
                    newItem.ElectrodeID = newData.ElectrodeID;
                    newItem.ElectrodeModel = v.Value<string>("ElectrodeModel");
                    newItem.CardCode = v.Value<string>("CardCode");
                    newItem.BatchCode = v.Value<string>("BatchCode");
                    newItem.InLibCode = v.Value<string>("InLibCode");
                    newItem.Specifications = v.Value<string>("Specifications");
                    newItem.ElectrodeCount = Funs.GetNewInt(v.Value<string>("ElectrodeCount"));
                    newItem.OvenElectricHours = Funs.GetNewInt(v.Value<string>("OvenElectricHours"));
                    newItem.OvenElectricMinute = Funs.GetNewInt(v.Value<string>("OvenElectricMinute"));
                    newItem.OvenElectricTemperature = Funs.GetNewInt(v.Value<string>("OvenElectricTemperature"));
                    newItem.ConstantTemperature = Funs.GetNewInt(v.Value<string>("ConstantTemperature"));
                    newItem.ConstantStartHours = Funs.GetNewInt(v.Value<string>("ConstantStartHours"));
                    newItem.ConstantStartMinute = Funs.GetNewInt(v.Value<string>("ConstantStartMinute"));
                    newItem.ConstantEndHours = Funs.GetNewInt(v.Value<string>("ConstantEndHours"));
                    newItem.ConstantEndMinute = Funs.GetNewInt(v.Value<string>("ConstantEndMinute"));
                    newItem.MoveInBoxHours = Funs.GetNewInt(v.Value<string>("MoveInBoxHours"));
                    newItem.MoveInBoxMinute = Funs.GetNewInt(v.Value<string>("MoveInBoxMinute"));
                    newItem.MoveInTemperature = Funs.GetNewInt(v.Value<string>("MoveInTemperature"));
                    newItem.BakeNumber = Funs.GetNewInt(v.Value<string>("BakeNumber"));
                    newItem.BakeHead = v.Value<string>("BakeHead");
                    BLL.ElectrodeBakeService.AddElectrodeBakeItem(newItem);
                }                               
            }
            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // Hides this popup and refreshes the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #endregion

        #region 选择焊材
        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {           
            // hdItemsString holds the '|'-joined IDs written back by ShowStock; for example,
            // "A|B|" splits into "A", "B" and an empty string. Any ID with no stock-in record is
            // skipped.
            if (!string.IsNullOrEmpty(this.hdItemsString.Text))
            {
                string[] stockItem = this.hdItemsString.Text.Split('|');
                foreach (var item in stockItem)
                {
                    var stockIn = BLL.StockInService.GetStockInById(item);
                    if (stockIn != null)
                    {
                        Model.HJGL_ElectrodeBakeItem newData = new Model.HJGL_ElectrodeBakeItem();

                        // Only the ID, card code, specification and batch code are filled here;
                        // the other columns stay empty until they are edited in the grid.
                        newData.ElectrodeItemID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeBakeItem));
                        var weldInfo = BLL.WeldInfoService.GetWeldInfoById(stockIn.WeldId);
                        if (weldInfo != null)
                        {
                            newData.CardCode = weldInfo.WeldName;
                            newData.Specifications = weldInfo.WeldSpec;
                        }
                        newData.BatchCode = stockIn.Warrantybook;
                                            
                        // The item is added only to the session list; nothing is stored until
                        // Save.
                        electrodeBakeItems.Add(newData);
                    }
                }
                BindGrid(electrodeBakeItems);
            }
        }
        /// <summary>
        /// 选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // The format string has no placeholder, so url is just "ShowStock.aspx".
            string url = String.Format("ShowStock.aspx", "编辑 - ");
            // Saving Window1's state to hdItemsString first makes the popup's written-back value
            // land in that hidden field, which Window1_Close then reads.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));
        }
        #endregion

    }
}
