/*
 * Lets a user pick a project, list that project's confirmed repair film records, and set the
 * rework detection methods of one chosen record to entrusted for inspection, or cancel that.
 * Page_Load fills the project picker and the record grid. Clicking a row in Grid1 loads that
 * record's methods into Grid2 through BindGrid1, and both the submit and the cancel handlers save
 * their changes and then call BindGrid1 again. Submitting reads the edited rows of Grid2, skips
 * methods already past detection, and links each entrusted one to an entrust record, reusing a
 * matching one or creating it. State shared between handlers is Grid1's selected row, drpProject's
 * value and the hidNowUser field.
 */
using FineUIPro.Web.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using System.Data;
using System.Data.SqlClient;
using BLL;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.YLRQ.EntrustedManagement
{
    public partial class ReworkConfirmation : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request; on postbacks the event handlers below rebind
            // what they change.
            if (!IsPostBack)
            {
                // Default new responsible user; BindGrid1 may overwrite this later with a user
                // from the row's project.
                hidNowUser.Text = this.CurrUser.UserId;
                this.BridProjectGrid();
                this.BindGrid();
            }
        }
        /// <summary>
        /// 绑定项目列表
        /// </summary>
        public void BridProjectGrid()
        {
            // The project list fills the grid inside the drop-down box; drpProject must be set
            // before BindGrid runs, because BindGrid filters on its value.
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }
        /// <summary>
        /// 绑定数据表
        /// </summary>
        public void BindGrid()
        {
            // WelderNo joins welder names from the BackingWelderId and CoverWelderId lists: each
            // group is prefixed with a comma and the outer STUFF drops the first one, so backing
            // "A,B" and cover "C" give ",A,B,C" and then "A,B,C"; ISNULL turns an empty group into
            // '' so no double comma appears.
            string strSql = @"select a.RepairItemRecordId,a.ProjectId,a.WeldingId,b.WeldingCode,a.FilmNum,a.RepairMark,a.DefectNature,
                              STUFF(ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder  where Welder.WED_ID in (select Id from StrToTable(a.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),'')+
                              ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder  where Welder.WED_ID in (select Id from StrToTable(a.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),''), 1, 1, '') as WelderNo,a.ProjectId,a.SerialNumber
                              from PV_CH_RepairItemRecord as a left join PV_WeldInformation as b on a.WeldingId=b.WeldingId where a.ProjectId=@ProjectId and a.Confirmation=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project id is passed as a SQL parameter rather than concatenated into the query
            // text.
            listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The whole result is read and RecordCount gets the full count; only the slice
            // returned by GetPagedDataTable for the grid's current page is bound.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 绑定返修细项方式列表
        /// </summary>
        public void BindGrid1(string repairItemRecordId)
        {
            // One detection-time query serves as the data source of every row's drop-down.
            var detectionTimes = BLL.Funs.DB.PV_DetectionTime;
            // The user found by Const.sysglyUserId, if any, is appended to each row's list of
            // people who can be chosen.
            var admin = BLL.Funs.DB.Sys_User.FirstOrDefault(p => p.UserId == BLL.Const.sysglyUserId);
            // Rows are the methods of one repair record; ProjectId comes from the weld and picks
            // each row's user list.
            string strSql = @"select a.ReworkId,a.NdtCode,a.RepairItemRecordId,a.WeldingId,a.EntrustStatus,a.FilmingLocation,a.Remarks,a.EntrustData,a.DetectionStatus,a.DetectionTimeId,b.DetectionTime,
                            c.UserId as EntrustPeople,c.UserName as EntrustPeopleName,d.ProjectId from PV_ReworkManagementMethod as a  left JOIN PV_DetectionTime as b ON a.DetectionTimeId =b. Id 
							left join Sys_User as c on c.UserId=a.EntrustPeople left join PV_WeldInformation as d on d.WeldingId=a.WeldingId where 1=1 and a.RepairItemRecordId=@RepairItemRecordId ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@RepairItemRecordId", repairItemRecordId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.DataSource = tb;
            Grid2.DataBind();
            //保留检测状态选中
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                // The four checkbox columns stand for DetectionStatus 1 to 4; only the column
                // matching the stored value is checked. A database null becomes an empty string
                // and matches none.
                var state1 = (CheckBoxField)Grid2.FindColumn("State1");
                var state2 = (CheckBoxField)Grid2.FindColumn("State2");
                var state3 = (CheckBoxField)Grid2.FindColumn("State3");
                var state4 = (CheckBoxField)Grid2.FindColumn("State4");
                if (tb.Rows[i]["DetectionStatus"] != null)
                {
                    string state = tb.Rows[i]["DetectionStatus"].ToString();
                    if (state == "1")
                    {
                        state1.SetCheckedState(i, true);
                    }
                    else if (state == "2")
                    {
                        state2.SetCheckedState(i, true);
                    }
                    else if (state == "3")
                    {
                        state3.SetCheckedState(i, true);
                    }
                    else if (state == "4")
                    {
                        state4.SetCheckedState(i, true);
                    }
                }
                // The detection-time editor shows DetectionTime text and stores the Id.
                var ddlDetectionTime = (DropDownList)Grid2.FindColumn("DetectionTimeId").FindControl("ddlDetectionTime");
                ddlDetectionTime.DataTextField = "DetectionTime";
                ddlDetectionTime.DataValueField = "Id";
                ddlDetectionTime.DataSource = detectionTimes;
                ddlDetectionTime.DataBind();

                // Users are taken from the project that owns the row's weld, not from drpProject.
                var projectId = tb.Rows[i]["ProjectId"].ToString();  //部位所属项目
                var pUList = BLL.Funs.DB.View_Common_Project_UserList.Where(p => p.ProjectId == projectId).ToList();
                if (admin != null)
                {
                    // The added administrator entry carries drpProject's value as its ProjectId.
                    pUList.Add(new Model.View_Common_Project_UserList() { ProjectUserId= admin.UserId, UserId= admin.UserId, ProjectId= this.drpProject.Value,RoleId=admin.RoleId, Account= admin.Account, UserName= admin.UserName, UserCode= admin.UserCode });  //如果超级管理员存在就加入
                }

                var ddlEntrustPeople = (DropDownList)Grid2.FindColumn("EntrustPeople").FindControl("ddlEntrustPeople");
                ddlEntrustPeople.DataTextField = "UserName";
                ddlEntrustPeople.DataValueField = "UserId";
                ddlEntrustPeople.DataSource = pUList;
                ddlEntrustPeople.DataBind();
                if (pUList != null)
                {
                    // The current user is kept if they belong to the list, otherwise the first
                    // listed user is used; since this runs for every row, the last row's list
                    // decides the final value.
                    hidNowUser.Text = pUList.Where(p => p.UserId == this.CurrUser.UserId).Count() > 0 ? this.CurrUser.UserId : pUList.FirstOrDefault().UserId;//初始化当前项目为新建责任人
                }

            }
        }

        #endregion
        #region 项目下拉框事件
        /// <summary>
        /// 项目下拉框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Changing the project rebinds only Grid1.
            this.BindGrid();
        }
        #endregion
        #region 分页和排序
        /// <summary>
        /// Paging and sorting both rebind; GetPagedDataTable picks up the grid's new page or sort.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen value becomes the page size; a non-numeric value would make
            // Convert.ToInt32 throw.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion
        /// <summary>
        /// 点击行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // Grid1's selected row id is used as the RepairItemRecordId for loading Grid2.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                this.BindGrid1(Grid1.SelectedRowID);
            }
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The button permission is checked for the login project and user against a fixed
                // menu id and the "提交" button name; without it only a warning is shown.
                if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "AAA7F8B3-B20E-43D2-94A9-4BFDABD93279", "提交")) 
                {
                    // Everything below works on Grid1's selected row; with no match the warning
                    // below stops the submit.
                    string repairItemRecordId = Grid1.SelectedRowID;
                    var repairRecord = BLL.Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItemRecordId);
                    if (repairRecord == null)
                    {
                        Alert.ShowInTop("传递返修底片主键存在错误！", MessageBoxIcon.Warning);
                        return;
                    }
                    var weldInfo = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == repairRecord.WeldingId);
                    // Test methods with Ndt_ProjectSoft "4" supply the TestStandardId used to
                    // match and create entrust records.
                    var testMethods = BLL.Funs.DB.PV_TestMethod.Where(p => p.Ndt_ProjectSoft == "4");
                    var rems = BLL.Funs.DB.PV_ReworkManagementMethod.Where(p => p.RepairItemRecordId == repairItemRecordId).ToList();  //获取返修细项
                    BLL.Funs.DB.SubmitChanges();

                    #region 行编辑器
                    // Each merged row carries its status, edited values and row index; the index
                    // maps to Grid2.DataKeys to find the ReworkId.
                    JArray mergedData = Grid2.GetMergedData();
                    foreach (JObject mergedRow in mergedData)
                    {
                        string state = mergedRow.Value<string>("status");
                        JObject values = mergedRow.Value<JObject>("values");
                        int index = mergedRow.Value<int>("index");

                        // Rows whose key is not one of this record's methods are skipped.
                        var rem = rems.FirstOrDefault(p => p.ReworkId == Grid2.DataKeys[index][0].ToString());
                        if (rem == null)
                        {
                            continue;
                        }
                        // Methods with status 2, 3 or 4 are left untouched; only null or 1 reach
                        // the code below.
                        if (rem.DetectionStatus == 2 || rem.DetectionStatus == 3 || rem.DetectionStatus == 4)  //检测完成的不需要再改其他的内容
                        {
                            continue;
                        }
                        //检测状态为待检测再去确认
                        var testMethod = testMethods.FirstOrDefault(p => p.Ndt_Id == rem.NdtId);
                        // A blank EntrustStatus is stored as 0, which sends the row into the
                        // clearing branch.
                        if (!string.IsNullOrEmpty(values.Value<string>("EntrustStatus")))
                        {
                            rem.EntrustStatus = values.Value<int>("EntrustStatus");
                        }
                        else
                        {
                            rem.EntrustStatus = 0;
                        }

                        if (rem.EntrustStatus == 1)
                        {
                            // Blank edits keep the stored value; the person falls back to the
                            // stored one, then to the current user.
                            rem.DetectionTimeId = !string.IsNullOrWhiteSpace(values.Value<string>("DetectionTimeId")) ? values.Value<string>("DetectionTimeId") : rem.DetectionTimeId;
                            rem.EntrustPeople = !string.IsNullOrWhiteSpace(values.Value<string>("EntrustPeople")) ? values.Value<string>("EntrustPeople") : string.IsNullOrWhiteSpace(rem.EntrustPeople)? CurrUser.UserId : rem.EntrustPeople;
                            // The default date is today with the time dropped by formatting and
                            // parsing, so it can equal date-only entrust dates in the lookup
                            // below.
                            rem.EntrustData = !string.IsNullOrWhiteSpace(values.Value<string>("EntrustData")) ? values.Value<DateTime>("EntrustData") : DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));


                            // A record is reused only if project, date, method, WmeId, groove type
                            // and test standard all match; any difference leads to a new record.
                            var entrustRecord = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.ProjectId == repairRecord.ProjectId && p.EntrustData == rem.EntrustData && p.NdtId == rem.NdtId && p.WmeId == repairRecord.WmeId && p.GrooveType == weldInfo.GrooveType && p.TestStandardId == testMethod.Ndt_TestStandardId);
                            if (entrustRecord != null)  //若委托单已存在
                            {
                                // The code is date, NdtCode and a three-digit number, so EntrustNo
                                // 7 gives a suffix of 007.
                                rem.EntrustCode = string.Format("{0}_{1}_{2}", rem.EntrustData.Value.ToString("yyyy-MM-dd"), rem.NdtCode, string.Format("{0:D3}", entrustRecord.EntrustNo));
                                rem.EntrustId = entrustRecord.Id;
                            }
                            else
                            {
                                // The number counts every entrust record with the same date and
                                // method, across all projects, plus one: two existing give 3,
                                // shown as 003.
                                int entrustNo = BLL.Funs.DB.PV_EntrustRecord.Count(p => p.EntrustData == rem.EntrustData && p.NdtId == rem.NdtId) + 1;

                                rem.EntrustCode = string.Format("{0}_{1}_{2}", rem.EntrustData.Value.ToString("yyyy-MM-dd"), rem.NdtCode, string.Format("{0:D3}", entrustNo));

                                Model.PV_EntrustRecord newEntrustRecord = new PV_EntrustRecord();
                                newEntrustRecord.Id = Guid.NewGuid().ToString();
                                newEntrustRecord.ProjectId = repairRecord.ProjectId;
                                newEntrustRecord.EntrustData = rem.EntrustData;
                                newEntrustRecord.NdtId = rem.NdtId;
                                newEntrustRecord.WmeId = repairRecord.WmeId;
                                newEntrustRecord.GrooveType = weldInfo.GrooveType;
                                newEntrustRecord.TestStandardId = testMethod.Ndt_TestStandardId;
                                newEntrustRecord.EntrustType = 2; //返修委托
                                newEntrustRecord.EntrustNo = entrustNo;
                                newEntrustRecord.EntrustCode = rem.EntrustCode;
                                newEntrustRecord.CreateId = CurrUser.Account;
                                newEntrustRecord.CreateTime = DateTime.Now;
                                // The insert is saved together with this row's changes by the
                                // SubmitChanges below, so later rows in the same loop can find and
                                // reuse it.
                                BLL.Funs.DB.PV_EntrustRecord.InsertOnSubmit(newEntrustRecord);
                                rem.EntrustId = newEntrustRecord.Id;
                            }
                            // Status 1 is the state that the cancel handler requires and that this
                            // loop still edits.
                            rem.DetectionStatus = 1;
                        }
                        else //取消委托
                        {
                            // Clearing resets every entrust field of the method; the entrust
                            // record itself is left as it is.
                            rem.DetectionStatus = null;
                            rem.EntrustData = null;
                            rem.EntrustStatus = null;
                            rem.EntrustId = string.Empty;
                            rem.EntrustCode = string.Empty;
                            rem.EntrustPeople = string.Empty;
                        }
                        // The creator and time are overwritten on every save.
                        rem.CreateId = CurrUser.Account;
                        rem.CreateTime = DateTime.Now;

                        // Saving per row means earlier rows stay saved if a later one throws; the
                        // exception becomes the error notice below.
                        BLL.Funs.DB.SubmitChanges();

                    }
                    #endregion
                    // Grid2 is rebuilt from the database so row colours and checkboxes show the
                    // saved states.
                    this.BindGrid1(repairRecord.RepairItemRecordId);
                    this.ShowNotify("操作成功！", MessageBoxIcon.Success);
                }
                else
                {
                    this.ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
            // Runs after success, failure and denied permission alike.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        /// <summary>
        /// 取消委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancelEntrust_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected row is used.
                if (Grid2.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                int row = Grid2.SelectedRowIndexArray[0];
                // The method is read again from the database by the row's key, not taken from the
                // grid values.
                var rem = BLL.Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == Grid2.DataKeys[row][0].ToString());
                if (rem != null)
                {
                    // Only status 1 can be cancelled, so methods already past detection stay
                    // entrusted.
                    if (rem.DetectionStatus != 1)
                    {
                        Alert.ShowInTop("非待检测状态不能取消委托！", MessageBoxIcon.Warning);
                        return;
                    }
                    rem.DetectionStatus = null;
                    rem.EntrustData = null;
                    rem.EntrustStatus = null;
                    rem.EntrustId = string.Empty;
                    rem.EntrustCode = string.Empty;
                    rem.EntrustPeople = string.Empty;
                    // The cleared fields match those of the clearing branch in btnSubmit_Click.
                    BLL.Funs.DB.SubmitChanges();
                }
                this.BindGrid1(rem.RepairItemRecordId);
                this.ShowNotify("操作成功！", MessageBoxIcon.Success);
            }
            catch (Exception ex)
            {
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #region 行呈现事件
        /// <summary>
        /// 行呈现事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_RowDataBound(object sender, GridRowEventArgs e)
        {
            System.Data.DataRowView item = e.DataItem as System.Data.DataRowView;
            // The row's second data key decides the colour of entrusted rows.
            string isEntrust = Grid2.DataKeys[e.RowIndex][1].ToString();
            var ddl = (RenderCheckField)Grid2.FindColumn("EntrustStatus");
            // An entrusted row gets an uneditable entrust cell and color2 or color3; any other row
            // gets color1.
            if (item["EntrustStatus"].ToString() == "1")
            {
                e.CellCssClasses[ddl.ColumnIndex] = "f-grid-cell-uneditable";
                if (isEntrust == "2")
                {
                    e.RowCssClass = "color2";
                }
                else
                {
                    e.RowCssClass = "color3";
                }
            }
            else
            {
                e.RowCssClass = "color1";
            }

        }
        #endregion

    }

}
