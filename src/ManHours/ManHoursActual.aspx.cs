/*
 * Lets a user view and edit their monthly man-hour (time sheet) records in a grid, and save them.
 * The selected month in txtMonth, as yyyyMM text, drives the other steps. txtMonth_TextChanged
 * rebinds the grid from ManHours_Actual through BindGrid, which also refreshes the summary row,
 * and then enables or disables the edit buttons by date rules. btnSave_Click turns the grid's
 * merged rows into ManHours_Actual models, validates them and hands the whole list to
 * PlanService.AddTran. btnSelect_Click and Window1_Close let plan rows picked in SelectPlan.aspx
 * be appended to the unsaved grid, passing their ids through hdItemsString.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursActual : PageBase
    {
        /// <summary>
        /// Passed to GetAddNewRecordReference as the flag that chooses where new rows are placed;
        /// this file gives it no value, so it holds the default false.
        /// </summary>
        private bool AppendToEnd;

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
            // As ManHours' Edit/New: the administrator, the man-hours role and department open any user's time sheet, others only their own.
            if (Request.Params["UserId"] != CurrUser.UserId && !(CurrUser.Account == "gly" || CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || CurrUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E"))
            {
                // Unauthorised requests end here with status 400, so none of the binding below
                // runs for them.
                Response.StatusCode = 400;
                Response.End();
            }
            if(!IsPostBack) {
                GetButtonPower();
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                txtMonth.Text = string.Format("{0:yyyyMM}", DateTime.Now);
                // From day 22 onward the picker allows next month; on day 21 or earlier the else
                // branch always applies, because such a day is always under 25, and it caps the
                // picker at the current month.
                if(DateTime.Now.Day > 21) {
                    this.txtMonth.MaxDate = DateTime.Now.AddMonths(1);
                } else if(DateTime.Now.Day < 25) {
                    this.txtMonth.MaxDate = DateTime.Now;
                }
                // Called directly so the first load binds the grid and sets button availability
                // for the default month, just as a user's month change would.
                txtMonth_TextChanged(null, null);
                // The type dropdown and the new-row template are set up only when a UserId is
                // given, since every new row is stamped with that id.
                if(!string.IsNullOrEmpty(Request.Params["UserId"])) {
                    this.ddType.DataTextField = "ConstText";
                    this.ddType.DataValueField = "ConstValue";
                    this.ddType.DataSource = BLL.ConstService.GetConstListByGroupId("MyTimeSheet-Type");
                    this.ddType.DataBind();
                    // Template for a row added on the client: blank fields apart from today's date
                    // as Month, Itype "1" and the target UserId, so that btnSave_Click can read
                    // every key from the row's values.
                    var _jo = new Newtonsoft.Json.Linq.JObject();
                    _jo.Add("Type","");
                    _jo.Add("Account","");
                    _jo.Add("Description","");
                    _jo.Add("Hours","");
                    _jo.Add("Month",DateTime.Now.ToString("yyyy-MM-dd"));
                    _jo.Add("Itype","1");
                    _jo.Add("DisciplineId","");
                    _jo.Add("Discipline","");
                    _jo.Add("EProjectId","");
                    _jo.Add("UserId",Request.Params["UserId"].ToString());
                    _jo.Add("UserName","");
                    _jo.Add("Roles","");
                    _jo.Add("ResourcePlanId","");
                    _jo.Add("ManHoursPlanId","");
                    this.btnNew.OnClientClick = this.Grid1.GetAddNewRecordReference(_jo, AppendToEnd);
                    this.BindGrid(Request.Params["UserId"].ToString());
                }
            }
        }
        #endregion
        #region 绑定
        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="UserId"></param>
        private void BindGrid(string UserId) {
            // ManHoursDate holds the same yyyyMM text as txtMonth, for example "202405", so this
            // returns one user's rows for the selected month.
            string strSql = @"SELECT  [ManHoursActualId],[ManHoursPlanId],[ResourcePlanId],[EProjectId],[Type],[Description],[DisciplineId],
                                      [Discipline],[UserId],[UserName],[Roles],[Account],[Month],[Hours],[Itype] 
                              FROM ManHours_Actual 
                              where UserId=@UserId and ManHoursDate = @manHoursDate";
            SqlParameter[] parameter = new SqlParameter[]
            {
                new SqlParameter("@UserId",UserId),
                new SqlParameter("@manHoursDate",txtMonth.Text.Trim()),
            };
            DataTable tb = SQLHelper.GetDataTableRunText(strSql,parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
            // Runs after DataBind because it sums the newly bound Grid1 rows.
            OutputSummaryData();
        }
        #endregion
        /// <summary>
        /// 绑定数据前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e) {
        }
        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e) {
            var mans = new System.Collections.Generic.List<Model.ManHours_Actual>();
            DateTime today = DateTime.Now;
            int todayDay = today.Day;
            int todayHour = today.Hour;
            int currMonth = today.Month;
            int inputMonth = Convert.ToInt32(txtMonth.Text.Substring(4,2));
            // Only account "gly" skips the date window and goes to the else branch. For every
            // other account the rules match txtMonth_TextChanged: the current month locks at 12:00
            // on the 25th, and next month opens on the 21st.
            if(CurrUser.Account != "gly") {
                if (currMonth == inputMonth) {
                    // Example: on the 25th at 11:59 the save goes ahead; at 12:00 that day or on
                    // the 26th it is refused.
                    if (todayDay > 25 || (todayDay == 25 && todayHour >= 12)) {
                        Alert.ShowInTop("本月填写日期已截止！",MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (inputMonth == currMonth + 1) {
                    if (todayDay < 21) {
                        Alert.ShowInTop("下月人工时填写还未开放！",MessageBoxIcon.Warning);
                        return;
                    }
                }
                // GetMergedData returns every grid row, including unchanged ones, so AddTran
                // receives the whole month for this user rather than just the edits.
                var _jsonArray = Grid1.GetMergedData();
                // An empty grid skips the loop and AddTran is still called with an empty list.
                if(_jsonArray.Count > 0) {
                    Model.ManHours_Actual _man = null;
                    for(int j = 0; j < _jsonArray.Count; j++) {
                        _man = new Model.ManHours_Actual();
                        var _jo = (Newtonsoft.Json.Linq.JObject)_jsonArray[j];
                        if(_jo["values"]["ManHoursActualId"] != null && !string.IsNullOrEmpty(_jo["values"]["ManHoursActualId"].ToString())) {
                            _man.ManHoursActualId = System.Convert.ToString(_jo["values"]["ManHoursActualId"]);
                        } else {
                            // A row that has no id yet, added on the client or from a plan, gets a
                            // fresh id here.
                            _man.ManHoursActualId = SQLHelper.GetNewID(typeof(Model.ManHours_Actual));
                        }
                        _man.ResourcePlanId = System.Convert.ToString(_jo["values"]["ResourcePlanId"]);
                        _man.Roles = System.Convert.ToString(_jo["values"]["Roles"]);            
                        _man.EProjectId = System.Convert.ToString(_jo["values"]["EProjectId"]);
                        _man.ManHoursPlanId = System.Convert.ToString(_jo["values"]["ManHoursPlanId"]);
                        _man.UserId = System.Convert.ToString(_jo["values"]["UserId"]);
                        _man.UserName = System.Convert.ToString(_jo["values"]["UserName"]);
                        _man.DisciplineId = System.Convert.ToString(_jo["values"]["DisciplineId"]);
                        _man.Discipline = System.Convert.ToString(_jo["values"]["Discipline"]);
                        if(_jo["values"]["Type"] != null && !string.IsNullOrEmpty(_jo["values"]["Type"].ToString())) {
                            _man.Type = System.Convert.ToString(_jo["values"]["Type"]);
                        } else {
                            Alert.ShowInTop("Please select Type!",MessageBoxIcon.Warning);
                            // Any invalid row returns from the whole method before AddTran runs,
                            // so nothing at all is saved for that attempt.
                            return;
                        }
                        _man.Account = System.Convert.ToString(_jo["values"]["Account"]);
                        // Convert.ToDateTime throws if a row's Month is blank or not a date.
                        _man.Month = System.Convert.ToDateTime(_jo["values"]["Month"].ToString());
                        if(string.IsNullOrEmpty(_jo["values"]["Hours"].ToString())) {
                            Alert.ShowInTop("Please fill in the Hours!");
                            return;
                        }
                        // double.Parse throws on text that is not a number.
                        _man.Hours = double.Parse(_jo["values"]["Hours"].ToString());
                        _man.Description = _jo["values"]["Description"].ToString();
                        // Every row is stamped with the selected month, not with the row's own
                        // Month date, so BindGrid finds it again by that month.
                        _man.ManHoursDate = txtMonth.Text.Trim();
                        // Normal-work and overtime rows must be linked to a man-hours plan; other
                        // types may leave ManHoursPlanId empty.
                        if(_man.Type == "T00_Normal Work" || _man.Type.Contains("OverTime")) {
                            if(_man.ManHoursPlanId == "") {
                                Alert.ShowInTop("项目无计划人工时，请联系项目经理确认！");
                                return;
                            }
                        }
                       mans.Add(_man);
                    }
                }
                // The target user comes from the request and not from the rows, and AddTran
                // receives the month as well, so the service works per user and month.
                if(PlanService.AddTran(Request.Params["UserId"].ToString(), mans, txtMonth.Text.Trim())) {
                    ShowNotify("Save successfully!",MessageBoxIcon.Success);
                    // Closes this dialog and posts back the parent page so it can refresh.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                } else {
                    Alert.ShowInParent("Save failed!");
                }  
            }else{//管理员
            // The same row conversion and validation as above, but without the date window.
            var _jsonArray = Grid1.GetMergedData();
                if(_jsonArray.Count > 0) {
                    Model.ManHours_Actual _man = null;
                    for(int j = 0; j < _jsonArray.Count; j++) {
                        _man = new Model.ManHours_Actual();
                        var _jo = (Newtonsoft.Json.Linq.JObject)_jsonArray[j];
                        if(_jo["values"]["ManHoursActualId"] != null && !string.IsNullOrEmpty(_jo["values"]["ManHoursActualId"].ToString())) {
                            _man.ManHoursActualId = System.Convert.ToString(_jo["values"]["ManHoursActualId"]);
                        } else {
                            _man.ManHoursActualId = SQLHelper.GetNewID(typeof(Model.ManHours_Actual));
                        }
                        _man.ResourcePlanId = System.Convert.ToString(_jo["values"]["ResourcePlanId"]);
                        _man.Roles = System.Convert.ToString(_jo["values"]["Roles"]);            
                        _man.EProjectId = System.Convert.ToString(_jo["values"]["EProjectId"]);
                        _man.ManHoursPlanId = System.Convert.ToString(_jo["values"]["ManHoursPlanId"]);
                        _man.UserId = System.Convert.ToString(_jo["values"]["UserId"]);
                        _man.UserName = System.Convert.ToString(_jo["values"]["UserName"]);
                        _man.DisciplineId = System.Convert.ToString(_jo["values"]["DisciplineId"]);
                        _man.Discipline = System.Convert.ToString(_jo["values"]["Discipline"]);
                        if(_jo["values"]["Type"] != null && !string.IsNullOrEmpty(_jo["values"]["Type"].ToString())) {
                            _man.Type = System.Convert.ToString(_jo["values"]["Type"]);
                        } else {
                            Alert.ShowInTop("Please select Type!",MessageBoxIcon.Warning);
                            return;
                        }
                        _man.Account = System.Convert.ToString(_jo["values"]["Account"]);
                        _man.Month = System.Convert.ToDateTime(_jo["values"]["Month"].ToString());
                        if(string.IsNullOrEmpty(_jo["values"]["Hours"].ToString())) {
                            Alert.ShowInTop("Please fill in the Hours!");
                            return;
                        }
                        _man.Hours = double.Parse(_jo["values"]["Hours"].ToString());
                        _man.Description = _jo["values"]["Description"].ToString();
                        _man.ManHoursDate = txtMonth.Text.Trim();
                        if(_man.Type == "T00_Normal Work" || _man.Type.Contains("OverTime")) {
                            if(_man.ManHoursPlanId == "") {
                                Alert.ShowInTop("项目无计划人工时，请联系项目经理确认！");
                                return;
                            }
                        }
                       mans.Add(_man);
                    }
                }
                if(PlanService.AddTran(Request.Params["UserId"].ToString(), mans, txtMonth.Text.Trim())) {
                    ShowNotify("Save successfully!",MessageBoxIcon.Success);
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                } else {
                    Alert.ShowInParent("Save failed!");
                } 
            }
        }
        #endregion
        #region 查找

        /// <summary>
        /// 查找按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e) {
            // The third format argument has no placeholder, so only UserId reaches the URL.
            string url = String.Format("SelectPlan.aspx?UserId={0}", Request.Params["UserId"].ToString(), "查找 - ");
            // Saves hdItemsString's client id as the window state, then opens the picker;
            // Window1_Close reads the chosen plan ids from hdItemsString.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e) {
            // Rebuilds the grid from its current unsaved rows plus the picked plans and does not
            // write to the database; btnSave_Click still has to run.
            var mans = new System.Collections.Generic.List<Model.ManHours_Actual>();
            var _jsonArray = Grid1.GetMergedData(); 
            if(_jsonArray.Count > 0) {
                Model.ManHours_Actual _man = null;
                for(int i = 0; i < _jsonArray.Count; i++) {
                    _man = new Model.ManHours_Actual();
                    var _jo = (Newtonsoft.Json.Linq.JObject)_jsonArray[i];
                    // Only a missing key gets a new Guid here; an empty id is kept and
                    // btnSave_Click replaces it later.
                    if(_jo["values"]["ManHoursActualId"] != null) {
                        _man.ManHoursActualId = System.Convert.ToString(_jo["values"]["ManHoursActualId"]);
                    } else {
                        _man.ManHoursActualId = System.Guid.NewGuid().ToString();
                    }
                    _man.ResourcePlanId = System.Convert.ToString(_jo["values"]["ResourcePlanId"]);
                    _man.Roles = System.Convert.ToString(_jo["values"]["Roles"]);
                    _man.EProjectId = System.Convert.ToString(_jo["values"]["EProjectId"]);
                    _man.ManHoursPlanId = System.Convert.ToString(_jo["values"]["ManHoursPlanId"]);
                    _man.UserId = System.Convert.ToString(_jo["values"]["UserId"]);
                    _man.UserName = System.Convert.ToString(_jo["values"]["UserName"]);
                    _man.DisciplineId = System.Convert.ToString(_jo["values"]["DisciplineId"]);
                    _man.Discipline = System.Convert.ToString(_jo["values"]["Discipline"]);
                    // Type is not checked here, so plan rows without a type can sit in the grid
                    // until a save rejects them.
                    _man.Type = System.Convert.ToString(_jo["values"]["Type"]);
                    _man.Account = System.Convert.ToString(_jo["values"]["Account"]);
                    _man.Month = System.Convert.ToDateTime(_jo["values"]["Month"].ToString());
                    if(string.IsNullOrEmpty(_jo["values"]["Hours"].ToString())) {
                        Alert.ShowInParent("Please fill in the Hours!");
                        return;
                    }
                    // Unlike btnSave_Click, this uses Funs.GetNewDouble instead of double.Parse.
                    _man.Hours = Funs.GetNewDouble(_jo["values"]["Hours"].ToString());
                    _man.Description = (_jo["values"]["Description"]).ToString();
                    mans.Add(_man);
                };
            }
            // hdItemsString holds comma-separated plan ids; empty entries, such as one after a
            // trailing comma, are skipped, and an id with no plan adds no row.
            var strs = Funs.GetStrListByStr(hdItemsString.Text, ',');
            foreach(string list in strs) {
                if(!string.IsNullOrEmpty(list)) {
                    Model.View_NewManHours_Plan newPlan = PlanService.GetPlanById(list);
                    Model.ManHours_Actual hour = new Model.ManHours_Actual();
                    if(newPlan != null) {
                        // Today's date with the time removed; Hours and Type stay unset, so the
                        // user must fill them in before saving.
                        hour.Month = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        hour.Account = newPlan.Account;
                        // The description is the job number and the job title joined by "-".
                        hour.Description = newPlan.ProjectControl_JobNo + "-" + newPlan.ProjectControl_JobTitle;
                        hour.ResourcePlanId = newPlan.ResourcePlanId;
                        hour.ManHoursPlanId = newPlan.ManHoursPlanId;
                        hour.Roles = newPlan.Roles;
                        hour.EProjectId = newPlan.EProjectId;
                        hour.UserId = newPlan.EngineerId;
                        hour.UserName = newPlan.EngineerName;
                        hour.DisciplineId = newPlan.DisciplineId;
                        hour.Discipline = newPlan.Discipline;
                        mans.Add(hour);
                    }
                }
            }
            // Binding a list replaces the rows in the grid, which is why the existing rows were
            // copied into mans first.
            Grid1.DataSource = mans;
            Grid1.DataBind();
        }
        #endregion
        /// <summary>
        /// 输出统计数据
        /// </summary>
        private void OutputSummaryData()
        {
            decimal hoursSum = 0;
            decimal targetHours = 0;
            //填写页面获值
            if (!string.IsNullOrEmpty(Request.Params["UserId"]))
            {
                // The target comes from the current date, not from the selected month, and stays 0
                // when the page has no UserId.
                targetHours = BLL.Sys_ActualManHourMonthSetService.GetHoursByMonth(DateTime.Now);
            }
            int rowsCount = Grid1.Rows.Count;
            for (int i = 0; i < rowsCount; i++)
            {
                // Values[5] is taken as the Hours column; the sum is only for display and is not
                // saved.
                hoursSum += Convert.ToDecimal(Grid1.Rows[i].Values[5]);
            }
            var jo = new Newtonsoft.Json.Linq.JObject();
            // The summary row reuses the Type and Hours columns to show the target and the entered
            // total side by side.
            jo.Add("Type", "∑Target：" + targetHours.ToString());
            jo.Add("Hours", "∑Sum：" + hoursSum.ToString());
            Grid1.SummaryData = jo;

        }

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower() {
            // The four edit buttons are shown only when the user's button list for this menu
            // contains "TimeSheet"; otherwise they keep the visibility set in the page markup.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A6779FAA-36CE-4134-B7A1-8FA00D1493BF");
            if(buttonList.Count() > 0) {
                if(buttonList.Contains("TimeSheet")) {
                    btnNew.Hidden = false;
                    btnDelete.Hidden = false;
                    btnSelect.Hidden = false;
                    btnSave.Hidden = false;
                }
            }
        }
        #endregion
        #region 月份选择事件
        /// <summary>
        /// 月份选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtMonth_TextChanged(object sender, EventArgs e) {
            // A blank month leaves the grid and the buttons as they are.
            if(!string.IsNullOrEmpty(txtMonth.Text.Trim())) {
                if(!string.IsNullOrEmpty(Request.Params["UserId"])) {
                    BindGrid(Request.Params["UserId"].ToString());
                }
                if(txtMonth.Text.Trim() == string.Format("{0:yyyyMM}", DateTime.Now)) {
                    // Example, in the current month: on the 25th at 11:00 the buttons are enabled;
                    // at 12:00 they are disabled unless the account is "gly".
                    if((DateTime.Now.Day < 25) || (DateTime.Now.Day == 25 && DateTime.Now.Hour < 12) || CurrUser.Account == "gly") {
                        IsEnabelButton(true);
                    } else {
                        IsEnabelButton(false);
                    }
                } else if(txtMonth.Text.Trim() == string.Format("{0:yyyyMM}", DateTime.Now.AddMonths(1))) {
                    // Next month opens for editing on the 21st.
                    if(DateTime.Now.Day >= 21 || CurrUser.Account == "gly") {
                        IsEnabelButton(true);
                    } else {
                        IsEnabelButton(false);
                    }
                } else {
                    // Any other month, past or later, is editable only by account "gly".
                    IsEnabelButton(CurrUser.Account == "gly");
                }
            }
        }
        #endregion
        #region 控制保存按钮,添加按钮可用性
        /// <summary>
        /// 控制保存按钮,添加按钮可用性
        /// </summary>
        private void IsEnabelButton(Boolean b) {
            // Sets the same state on all four buttons; visibility is handled separately by
            // GetButtonPower.
            if(b) {
                btnNew.Enabled = true;
                btnSave.Enabled = true;
                btnDelete.Enabled = true;      
                btnSelect.Enabled = true;
            } else {
                btnNew.Enabled = false;
                btnSave.Enabled = false;
                btnDelete.Enabled = false;
                btnSelect.Enabled = false;
            }
        }
        #endregion
    }
}
