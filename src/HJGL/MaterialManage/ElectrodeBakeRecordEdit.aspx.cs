/*
 * Edits one electrode bake record: its header fields in text boxes and its detail rows in an
 * editable grid. The record id is kept in ViewState, and an empty id means a new record. The first
 * load fills the header, prepares a blank template row for the add button and the client delete
 * script, and binds the stored detail rows. Saving writes the header, then inserts every row left
 * in the grid as new detail rows, after first deleting the old ones when editing. Finally it
 * closes the window and refreshes the page that opened it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeBakeRecordEdit : PageBase
    {
        #region  定义变量
        /// <summary>
        /// 自动往页面新增行
        /// </summary>
        private bool AppendToEnd = false;
        /// <summary>
        /// 主键
        /// </summary>
        public string ElectrodeID
        {
            get
            {
                // ViewState keeps the id across postbacks, because the query string is only read
                // on the first load.
                return (string)ViewState["ElectrodeID"];
            }
            set
            {
                ViewState["ElectrodeID"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing ElectrodeID parameter leaves the property null, which later steps
                // treat the same as empty, that is, as a new record.
                this.ElectrodeID = Request.Params["ElectrodeID"];
                //查询工程名
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
                if (project != null)
                {
                    lblProjectName.Text = project.ProjectName;
                }
                if (!string.IsNullOrEmpty(this.ElectrodeID))
                {
                    // If no record matches the id the header boxes stay empty, but the id is kept,
                    // so saving takes the update path.
                    Model.HJGL_ElectrodeBake electrodeBake = BLL.ElectrodeBakeService.GetElecrodeBakeByElectrodeId(this.ElectrodeID);
                    if (electrodeBake != null)
                    {
                        this.txtEletrodeCode.Text = electrodeBake.ElectrodeCode;
                        // Dates are shown as yyyy-MM-dd, the same format that Funs.GetNewDateTime
                        // parses back on save.
                        this.txtElectrodeDate.Text = string.Format("{0:yyyy-MM-dd}", electrodeBake.ElectrodeDate);
                        this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", electrodeBake.CompileDate);
                    }
                }
                else
                {
                    // A new record defaults both dates to today.
                    this.txtElectrodeDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
                //删除选中单元格的客户端脚本
                string deleteScript = GetDeleteScript();

                #region 新增数据行
                // Template for rows added on the client; every field starts blank, so a new row
                // holds no numbers until the user types them.
                JObject defaultObj = new JObject();
                defaultObj.Add("ElectrodeModel", "");
                defaultObj.Add("CardCode", "");
                defaultObj.Add("BatchCode", "");
                defaultObj.Add("InLibCode", "");
                defaultObj.Add("Specifications", "");
                defaultObj.Add("ElectrodeCount", "");
                defaultObj.Add("OvenElectricHours", "");
                defaultObj.Add("OvenElectricMinute", "");
                defaultObj.Add("OvenElectricTemperature", "");
                defaultObj.Add("ConstantTemperature", "");
                defaultObj.Add("ConstantStartHours", "");
                defaultObj.Add("ConstantStartMinute", "");
                defaultObj.Add("ConstantEndHours", "");
                defaultObj.Add("ConstantEndMinute", "");
                defaultObj.Add("MoveInBoxHours", "");
                defaultObj.Add("MoveInBoxMinute", "");
                defaultObj.Add("MoveInTemperature", "");
                defaultObj.Add("BakeNumber", "");
                // The person in charge of baking defaults to the current user's name and can be
                // changed in the row.
                defaultObj.Add("BakeHead", this.CurrUser.UserName);
                // Each new row gets its own delete link that runs the same confirm-and-delete
                // script as the delete button.
                defaultObj.Add("Delete", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));
                // AppendToEnd is false, so rows added with the button are not appended at the end
                // of the grid.
                btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defaultObj, AppendToEnd);
                #endregion

                // The no-selection alert comes first, so the delete confirmation only follows when
                // at least one row is selected.
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript;

                this.BindGrid();
            }
        }

        #region 数据绑定
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Only rows whose ElectrodeID matches the current record are loaded; the SELECT list
            // has to cover every column the grid binds.
            string strSql = @"SELECT ElectrodeItemID,ElectrodeID,CardCode,BatchCode,InLibCode,Specifications,ElectrodeCount,OvenElectricHours,OvenElectricMinute ,OvenElectricTemperature, ConstantTemperature,ConstantStartHours,ConstantStartMinute,ConstantEndHours,ConstantEndMinute,MoveInBoxHours,MoveInBoxMinute,MoveInTemperature,BakeNumber,BakeHead,ElectrodeModel FROM HJGL_ElectrodeBakeItem WHERE ElectrodeID=@ElectrodeID";
            SqlParameter[] parameter ={
                                        new SqlParameter("@ElectrodeID",this.ElectrodeID)               
                                    };
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            // Set before every data bind, so rebound rows keep the confirm-and-delete behaviour on
            // their Delete column.
            deleteField.OnClientClick = GetDeleteScript();
        }
        #region 删除选中单元格的客户端脚本
        /// <summary>
        /// 删除选中单元格的客户端脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            // Without the "删除" permission the user is notified and null is returned, so the delete
            // links and the delete button get no delete script; this runs on first load and on
            // every bind, so the notice can appear each time.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B255A0C2-3D63-4A25-6666-FA8F37F22361", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return null;
            }
            // Deleting selected rows only changes the grid on the client; the database changes
            // only when the page is saved.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion

        /// <summary>
        /// 分页排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        #region 保存数据
        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B255A0C2-3D63-4A25-6666-FA8F37F22361", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }

            // A new header object is built each time, with UnitId cleared and the compiler set to
            // the current user on every save, including edits.
            Model.HJGL_ElectrodeBake electrodeBake = new Model.HJGL_ElectrodeBake();
            electrodeBake.ElectrodeCode = this.txtEletrodeCode.Text.Trim(); 
            electrodeBake.ElectrodeDate = Funs.GetNewDateTime(this.txtElectrodeDate.Text);
            electrodeBake.UnitId = null;
            electrodeBake.CompileMan = this.CurrUser.UserId;
            electrodeBake.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text);
            electrodeBake.ProjectId = this.CurrUser.LoginProjectId;
            // A non-empty id means the record already exists, so the header is updated in place
            // under the same id.
            if (!string.IsNullOrEmpty(this.ElectrodeID))
            {
                electrodeBake.ElectrodeID = this.ElectrodeID;
                BLL.ElectrodeBakeService.UpdateElectrodeBake(electrodeBake);
                // Old detail rows are removed so that the grid's rows, inserted below, replace
                // them all instead of adding duplicates.
                BLL.ElectrodeBakeService.DeleteElectrodeBakeItem(electrodeBake.ElectrodeID);
                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊丝烘烤记录！");
            }
            else
            {
                // EType '1' is set only on insert; it is the value the list page filters on.
                electrodeBake.EType = "1";
                electrodeBake.ElectrodeID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeBake));
                BLL.ElectrodeBakeService.AddElectrodeBake(electrodeBake);
                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊丝烘烤记录！");
            }
            // Every row left in the grid is inserted, changed or not; on an update the detail
            // rows have already been deleted above.
            if (Grid1.GetMergedData().Count > 0)
            {
                // GetMergedData gives one object per remaining grid row, and its "values" member
                // holds the cell values under the column names used in the template row.
                JArray mergedData = Grid1.GetMergedData();

                foreach (JObject mergedRow in mergedData)
                {
                    JObject values = mergedRow.Value<JObject>("values");
                    Model.HJGL_ElectrodeBakeItem item = new Model.HJGL_ElectrodeBakeItem();
                    // Every saved row gets a fresh id, so detail ids change on each save, even for
                    // rows that were not edited.
                    item.ElectrodeItemID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeBakeItem));
                    item.ElectrodeID = electrodeBake.ElectrodeID;
                    item.ElectrodeModel = values.Value<string>("ElectrodeModel");
                    item.CardCode = values.Value<string>("CardCode");
                    item.BatchCode = values.Value<string>("BatchCode");
                    item.InLibCode = values.Value<string>("InLibCode");
                    item.Specifications = values.Value<string>("Specifications");
                    // The numeric cells arrive as strings and are converted with Funs.GetNewInt
                    // before they are stored.
                    item.ElectrodeCount = Funs.GetNewInt(values.Value<string>("ElectrodeCount"));
                    item.OvenElectricHours = Funs.GetNewInt(values.Value<string>("OvenElectricHours"));
                    item.OvenElectricMinute = Funs.GetNewInt(values.Value<string>("OvenElectricMinute"));
                    item.OvenElectricTemperature = Funs.GetNewInt(values.Value<string>("OvenElectricTemperature"));
                    item.ConstantTemperature = Funs.GetNewInt(values.Value<string>("ConstantTemperature"));
                    item.ConstantStartHours = Funs.GetNewInt(values.Value<string>("ConstantStartHours"));
                    item.ConstantStartMinute = Funs.GetNewInt(values.Value<string>("ConstantStartMinute"));
                    item.ConstantEndHours = Funs.GetNewInt(values.Value<string>("ConstantEndHours"));
                    item.ConstantEndMinute = Funs.GetNewInt(values.Value<string>("ConstantEndMinute"));
                    item.MoveInBoxHours = Funs.GetNewInt(values.Value<string>("MoveInBoxHours"));
                    item.MoveInBoxMinute = Funs.GetNewInt(values.Value<string>("MoveInBoxMinute"));
                    item.MoveInTemperature = Funs.GetNewInt(values.Value<string>("MoveInTemperature"));
                    item.BakeNumber = Funs.GetNewInt(values.Value<string>("BakeNumber"));
                    // Text columns are stored as typed, without trimming.
                    item.BakeHead = values.Value<string>("BakeHead");
                    BLL.ElectrodeBakeService.AddElectrodeBakeItem(item);
                }
            }
            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // Hides this window and asks its opener to refresh, so the list shows the saved
            // record.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());         
        }
        #endregion
        #endregion
    }
}
