/*
 * Edits one header record and its hourly temperature and humidity item rows, which are typed
 * directly into an editable grid. The record ID comes from the query string and is kept in
 * ViewState; an empty ID means a new record is created on save. Page_Load fills the header fields,
 * wires the add and delete buttons to client-side grid scripts and loads existing items.
 * btnSave_Click writes the header and, when the grid reports changes, replaces the items with the
 * grid's merged rows, then closes the window.
 */
using System;
using System.Data;
using BLL;
using System.Data.SqlClient;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EWeldRHRecordEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState so the ID read on the first request is still there on the save
        /// postback; null or empty means the page is creating a new record.
        /// </summary>
        public string EWeldRHRecordId
        {
            get
            {
                return (string)ViewState["EWeldRHRecordId"];
            }
            set
            {
                ViewState["EWeldRHRecordId"] = value;
            }
        }

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.EWeldRHRecordId = Request.Params["EWeldRHRecordId"];
                Base_Project pro = BLL.Base_ProjectService.GetProjectByProjectId(base.CurrUser.LoginProjectId);
                if (pro != null)
                {
                    this.lblProjectName.Text = pro.ProjectName;
                }
                // An existing record fills in the code and compile date, and a new one defaults
                // the compile date to today. If an ID is given but no record is found, both fields
                // stay blank.
                if (!string.IsNullOrEmpty(EWeldRHRecordId))
                {
                    HJGL_EWeldRHRecord eMaterialRegist = BLL.HJGL_EWeldRHRecordService.GetEWeldRHRecordByID(this.EWeldRHRecordId);
                    if (eMaterialRegist != null)
                    {
                        this.txtEletrodeCode.Text = eMaterialRegist.EWeldRHRecordCode;
                        this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", eMaterialRegist.CompileDate);
                    }
                }
                else
                {
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

                // These are the default values for a row added with the New button: the current
                // month, day and hour, the user's name as recorder, blank temperature, humidity
                // and remark, and a delete link that runs the confirm script. A page opened at
                // hour 14 starts the hours cell at 14.
                string deleteScript = GetDeleteScript();
                JObject defObj = new JObject();
                defObj.Add("EWeldRHRecordMonth", System.DateTime.Now.Month);
                defObj.Add("EWeldRHRecordDay", System.DateTime.Now.Day);
                defObj.Add("EWeldRHRecordHours", System.DateTime.Now.Hour);
                defObj.Add("RoomTemperature", "");
                defObj.Add("Humidity", "");
                defObj.Add("RecordMan", this.CurrUser.UserName);
                defObj.Add("Remark", "");
                defObj.Add("Delete", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));
                this.btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defObj, AppendToEnd);
                // The delete button alerts when no row is selected, and otherwise runs the same
                // confirm-and-delete script.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript;
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Loads only the current record's items and binds them all, without paging.
            string strSql = @"SELECT EWeldRHRecordItemId,EWeldRHRecordId,EWeldRHRecordMonth,EWeldRHRecordDay,EWeldRHRecordHours
                        ,RoomTemperature,Humidity,RecordMan,Remark FROM HJGL_EWeldRHRecordItem WHERE EWeldRHRecordId=@EWeldRHRecordId ";
            SqlParameter[] parameter = new SqlParameter[]
                {
                    new SqlParameter("@EWeldRHRecordId", this.EWeldRHRecordId)
                };

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region Grid删除事件
        /// <summary>
        /// Grid预览时删除前确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // Before each bind, the delete column gets the confirm script. Clicking it removes the
            // selected rows in the browser only, and the database is unchanged until Save.
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            deleteField.OnClientClick = GetDeleteScript();
        }

        private string GetDeleteScript()
        {
            // Without the 删除 permission, a notification is shown and null is returned, so no
            // confirm script is produced.
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "5BADA90D-EB19-47DE-6666-CA22517AF415", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return null;
            }
            // The confirm dialog runs the grid's delete-selected-rows script only when the user
            // accepts.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }

        #endregion

        #region  排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the 提交 permission; without it, a notification appears and nothing is
            // written.
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "5BADA90D-EB19-47DE-6666-CA22517AF415", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }

            Model.HJGL_EWeldRHRecord newModel = new Model.HJGL_EWeldRHRecord();
            newModel.EWeldRHRecordCode = this.txtEletrodeCode.Text.Trim();
            // Every save, updates included, sets EWeldRHRecordDate to now and UnitId to null;
            // CompileDate comes from the date picker.
            newModel.EWeldRHRecordDate = DateTime.Now;
            newModel.UnitId = null;
            newModel.CompileMan = this.CurrUser.UserId;
            newModel.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text);
            newModel.ProjectId = this.CurrUser.LoginProjectId;

            if (!string.IsNullOrEmpty(this.EWeldRHRecordId))
            {
                newModel.EWeldRHRecordId = this.EWeldRHRecordId;
                BLL.HJGL_EWeldRHRecordService.UpdateEWeldRHRecord(newModel);
                // When the grid reports any modified data, every stored item of the record is
                // deleted here and then inserted again from the grid below. If nothing changed,
                // the stored items are left as they are.
                if (Grid1.GetModifiedData().Count > 0)
                {
                    BLL.HJGL_EWeldRHRecordService.DeleteEWeldRHRecordItem(this.EWeldRHRecordId);
                }
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊材库温湿度记录！");
            }
            else
            {
                // A new record gets its ID here, before the item loop, so every item written below
                // can reference it.
                newModel.EWeldRHRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_EWeldRHRecord));
                BLL.HJGL_EWeldRHRecordService.AddEWeldRHRecord(newModel);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊材库温湿度记录！");
            }

            #region 明细
            if (Grid1.GetModifiedData().Count > 0)
            {
                // Each row of the grid's merged data is written as a new item with a fresh ID, so
                // item IDs change on every save that touches the grid.
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject mergedRow in mergedData)
                {
                    Model.HJGL_EWeldRHRecordItem newItem = new Model.HJGL_EWeldRHRecordItem();
                    newItem.EWeldRHRecordItemId = SQLHelper.GetNewID(typeof(Model.HJGL_EWeldRHRecordItem));
                    newItem.EWeldRHRecordId = newModel.EWeldRHRecordId;
                    // Each row's cell values sit under its values object; numeric cells arrive as
                    // strings and are converted by the Funs helpers.
                    JObject values = mergedRow.Value<JObject>("values");
                    newItem.EWeldRHRecordMonth = Funs.GetNewInt(values.Value<string>("EWeldRHRecordMonth"));
                    newItem.EWeldRHRecordDay = Funs.GetNewInt(values.Value<string>("EWeldRHRecordDay"));
                    newItem.EWeldRHRecordHours = Funs.GetNewInt(values.Value<string>("EWeldRHRecordHours"));
                    newItem.RoomTemperature = Funs.GetNewDecimal(values.Value<string>("RoomTemperature"));
                    newItem.Humidity = Funs.GetNewDecimal(values.Value<string>("Humidity"));
                    newItem.RecordMan = values.Value<string>("RecordMan");
                    newItem.Remark = values.Value<string>("Remark");

                    BLL.HJGL_EWeldRHRecordService.AddEWeldRHRecordItem(newItem);
                }
            }
            #endregion
            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // GetHideRefreshReference closes this window and refreshes the page that opened it, so
            // the list shows the saved record.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// Passed to the New button's add-row script in Page_Load; false inserts added rows at the
        /// top of the grid.
        /// </summary>
        private bool AppendToEnd = false;
    }
}
