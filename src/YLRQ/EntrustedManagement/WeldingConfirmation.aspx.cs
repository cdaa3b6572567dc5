/*
 * Shows the welds of a chosen project whose Confirmation flag is 1 and lets the user record the
 * appearance-inspection result and manage per-method NDT entrusting for each weld. On first load
 * the project list and the weld grid Grid1 are bound. Clicking a weld row loads its
 * management-method rows into Grid2 through BindGrid1. Submit turns the edited Grid2 rows into
 * entrust records and codes, and copies each code onto the weld's per-method fields. Cancel clears
 * one pending row. A Grid1 row command asks for confirmation, and PageManager1_CustomEvent then
 * writes the qualified flag. All reads and writes share the Funs.DB context, and the selected weld
 * is always taken from Grid1.SelectedRowID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using FineUIPro;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.YLRQ.EntrustedManagement
{
    /// <summary>
    /// Server-side page class; each field below is a control on the markup page that the handlers
    /// read or rebind.
    /// </summary>
    public class WeldingConfirmation : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar2;
        protected DropDownBox drpProject;
        protected Grid GridProject;
        protected ToolbarFill ToolbarFill1;
        protected Grid Grid1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Panel panelBottomRegion;
        protected Grid Grid2;
        protected Toolbar Toolbar1;
        protected Button btnSubmit;
        protected Button btnCancelEntrust;
        protected HiddenField hidNowUser;
        protected DropDownList ddlDetectionTime;
        protected DropDownList ddlEntrustPeople;
        protected DatePicker txtEntrustData;
        protected Window Window1;

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request; on postbacks the event handlers rebind
            // what they change.
            if (!IsPostBack)
            {
                // Seeds the hidden field with the current user; BindGrid1 overwrites it once a
                // weld is selected.
                this.hidNowUser.Text = this.CurrUser.UserId;
                BridProjectGrid();
                this.BindGrid();
            }
        }

        #region 绑定工号列表
        /// <summary>
        /// 绑定工号列表
        /// </summary>
        public void BridProjectGrid()
        {
            // Fills the project picker with the projects listed for the current user; the "2"
            // argument is passed as it stands.
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            // Preselects the user's login project so that BindGrid has a project to query on first
            // load.
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }
        #endregion

        /// <summary>
        /// 数据绑定
        /// </summary>
        public void BindGrid()
        {
            // With no project chosen the weld grid is emptied instead of queried.
            if (string.IsNullOrEmpty(this.drpProject.Value))
            {
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
            else
            {
                // 1.设置查询条件
                string strSql = @"select a.WeldingId,a.ProjectId,a.WeldingCode,a.TextureMaterial1,c.STE_Code as TextureMaterial1Name,a.WeldLength,a.Thickness,STUFF(ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(a.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),'')+ISNULL(','+(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(a.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a),''), 1, 1, '') as WelderNo,a.QualifiedStatus,a.QualifiedDate,a.QualifiedClerkId,a.SortField from PV_WeldInformation as a left join HJGL_BS_Steel as c on a.TextureMaterial1=c.STE_ID where a.ProjectId=@ProjectId and a.Confirmation=1";
                // The query builds WelderNo from the backing and cover welder id lists: each list
                // goes through StrToTable and is name-joined with FOR XML PATH. ISNULL(','+x,'')
                // drops a side that has no names, and the outer STUFF removes the leading comma.
                // Backing A,B plus cover C gives ",A,B,C", which becomes "A,B,C". Cover C alone
                // gives "C".
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
                SqlParameter[] parameter = listStr.ToArray();
                // Every matching weld is fetched on each bind; RecordCount takes the full count
                // before GetPagedDataTable cuts out the current page, using Grid1's page and sort
                // state.
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                Grid1.RecordCount = tb.Rows.Count;
                DataTable table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }
        #endregion

        #region 刷新事件
        /// <summary>
        /// 刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, FineUIPro.WindowCloseEventArgs e)
        {
            // Rebinds the weld list after the popup window closes so that its edits show.
            this.BindGrid();
        }
        #endregion

        #region 绑定委托明细grid2
        /// <summary>
        /// 绑定委托明细grid2
        /// </summary>
        /// <param name="weldingId"></param>
        public void BindGrid1(string weldingId)
        {
            // The fixed system-admin user is looked up once and appended to every entrust-people
            // list below; if it is missing, nothing is appended.
            var u = Funs.DB.Sys_User.FirstOrDefault(p => p.UserId == Const.sysglyUserId);

            #region table
            // Only the table reference is kept here; each DataBind in the loop enumerates it, so
            // the detection-time list is queried again for every row.
            var dr = Funs.DB.PV_DetectionTime;
            #endregion

            // Loads every management-method row of the weld, with the detection-time text, the
            // entrusting user's name and the weld's project id joined in.
            string strSql = @"select a.MethodId,a.NdtCode,a.WeldingId,a.EntrustStatus,a.FilmingLocation,a.Remarks,a.EntrustData,a.DetectionStatus,a.DetectionTimeId,b.DetectionTime,c.UserId as EntrustPeople,c.UserName as EntrustPeopleName,d.ProjectId from PV_ManagementMethod as a left join PV_DetectionTime as b on a.DetectionTimeId=b.Id left join Sys_User as c on c.UserId=a.EntrustPeople left join PV_WeldInformation as d on d.WeldingId=a.WeldingId where 1=1 and a.WeldingId=@WeldingId";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WeldingId", weldingId));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Grid2 rows follow the DataTable order, so index i below addresses the same record in
            // both.
            Grid2.DataSource = tb;
            Grid2.DataBind();
            for (int i = 0; i < Grid2.Rows.Count; i++)
            {
                // The four checkbox columns State1 to State4 stand for DetectionStatus 1 to 4, and
                // only the matching one is ticked. A database null reads as an empty string and
                // ticks none.
                CheckBoxField cbfcom1 = (CheckBoxField)this.Grid2.FindColumn("State1");
                CheckBoxField cbfcom2 = (CheckBoxField)this.Grid2.FindColumn("State2");
                CheckBoxField cbfcom3 = (CheckBoxField)this.Grid2.FindColumn("State3");
                CheckBoxField cbfcom4 = (CheckBoxField)this.Grid2.FindColumn("State4");
                if (tb.Rows[i]["DetectionStatus"] != null)
                {
                    string state = tb.Rows[i]["DetectionStatus"].ToString();
                    if (state == "1")
                    {
                        cbfcom1.SetCheckedState(i, true);
                    }
                    else if (state == "2")
                    {
                        cbfcom2.SetCheckedState(i, true);
                    }
                    else if (state == "3")
                    {
                        cbfcom3.SetCheckedState(i, true);
                    }
                    else if (state == "4")
                    {
                        cbfcom4.SetCheckedState(i, true);
                    }
                }

                #region 检测时机下拉框
                // The editor control belongs to the column rather than the row, so every iteration
                // rebinds the same list.
                var ddlDetectionTime = Grid2.FindColumn("DetectionTimeId").FindControl("ddlDetectionTime") as FineUIPro.DropDownList;
                ddlDetectionTime.DataTextField = "DetectionTime";
                ddlDetectionTime.DataValueField = "Id";
                ddlDetectionTime.DataSource = dr;
                ddlDetectionTime.DataBind();
                #endregion

                #region 委托人下拉框
                // Every row of this query carries the same weld's project, so the user list is the
                // same on each pass.
                string projectId = tb.Rows[i]["ProjectId"].ToString();
                var drPeople = (from x in Funs.DB.View_Common_Project_UserList where x.ProjectId == projectId select x).ToList();
                if (u != null)
                {
                    // The admin entry is tagged with the project chosen in the picker, not the
                    // row's project.
                    drPeople.Add(new Model.View_Common_Project_UserList
                    {
                        ProjectUserId = u.UserId,
                        UserId = u.UserId,
                        ProjectId = this.drpProject.Value,
                        RoleId = u.RoleId,
                        Account = u.Account,
                        UserName = u.UserName,
                        UserCode = u.UserCode,
                    });
                }
                var ddlEntrustPeople = Grid2.FindColumn("EntrustPeople").FindControl("ddlEntrustPeople") as FineUIPro.DropDownList;
                ddlEntrustPeople.DataTextField = "UserName";
                ddlEntrustPeople.DataValueField = "UserId";
                ddlEntrustPeople.DataSource = drPeople;
                ddlEntrustPeople.DataBind();
                if (drPeople != null)
                {
                    // The hidden field gets the current user if they are in the list, otherwise
                    // the first listed user. When the admin was found the list has at least that
                    // entry.
                    this.hidNowUser.Text = drPeople.Count(p => p.UserId == this.CurrUser.UserId) > 0 ? this.CurrUser.UserId : drPeople.FirstOrDefault().UserId;
                }
                #endregion
            }
        }
        #endregion

        #region 查询事件
        /// <summary>
        /// 项目名称变化触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // A new project reloads Grid1; Grid2 keeps whatever weld it showed last.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 页码更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // GetPagedDataTable reads the new page index from Grid1, so a plain rebind is enough.
            this.BindGrid();
        }

        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The sort field and direction are also read from Grid1 during the rebind.
            this.BindGrid();
        }

        /// <summary>
        /// 改每页显示的行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size is taken from the dropdown's value before rebinding, so the value must
            // be numeric.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // SelectedRowID is Grid1's data key, the WeldingId, which BindGrid1 filters on.
            if (!string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                this.BindGrid1(this.Grid1.SelectedRowID); 
            }
        }

        #region 提交
        /// <summary>
        /// 提交委托明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The permission check uses the login project, the user, a fixed identifier and
                // the button name; without the right, only a warning is shown.
                if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "9D6429BF-F032-4CD1-9163-4FC7AD5486DB", "提交"))
                {
                    // The weld is taken from Grid1's selection, so Grid2 must have been loaded for
                    // that same row.
                    string weldingId = this.Grid1.SelectedRowID;
                    var weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == weldingId);
                    if (weldInfo == null)
                    {
                        Alert.ShowInTop("传递焊缝主键存在错误！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Entrusting is allowed only after the weld's appearance inspection is marked
                    // qualified (1); PageManager1_CustomEvent sets that flag.
                    if (weldInfo.QualifiedStatus != 1)
                    {
                        Alert.ShowInTop("检验合格未勾选，请勾选检合格！", MessageBoxIcon.Warning);
                        return;
                    }
                    // Test methods are limited to Ndt_ProjectSoft "4"; this query stays deferred,
                    // so the lookup inside the loop hits the database for each row.
                    var testMethods = Funs.DB.PV_TestMethod.Where(p => p.Ndt_ProjectSoft == "4");
                    // The weld's method rows are loaded once; the context tracks edits to them,
                    // and SubmitChanges in the loop saves them.
                    var manageMethods = Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == weldingId).ToList();
                    // Each merged entry carries the row's index and its values, with edited cells
                    // merged over the original ones.
                    JArray mergedData = Grid2.GetMergedData();
                    foreach (JObject mergedRow in mergedData)
                    {
                        string status = mergedRow.Value<string>("status");
                        JObject values = mergedRow.Value<JObject>("values");
                        int index = mergedRow.Value<int>("index");
                        // DataKeys[index][0] is the MethodId; grid rows with no matching stored
                        // record are skipped.
                        var manageMethod = manageMethods.FirstOrDefault(p => p.MethodId == Grid2.DataKeys[index][0].ToString());
                        if (manageMethod == null)
                        {
                            continue;
                        }

                        #region 验证通过  已完成跳过
                        // Rows already past pending (status 2, 3 or 4) keep their entrust data
                        // untouched.
                        if (manageMethod.DetectionStatus == 2 || manageMethod.DetectionStatus == 3 || manageMethod.DetectionStatus == 4)
                        {
                            continue;
                        }
                        #endregion

                        var testMethod = testMethods.FirstOrDefault(p => p.Ndt_Id == manageMethod.NdtId);
                        // A blank EntrustStatus cell counts as 0, which sends the row to the
                        // clearing branch.
                        if (!string.IsNullOrEmpty(values.Value<string>("EntrustStatus")))
                        {                            
                            manageMethod.EntrustStatus = values.Value<int>("EntrustStatus");
                        }
                        else
                        {
                            manageMethod.EntrustStatus = 0;
                        }
                        if (manageMethod.EntrustStatus == 1)
                        {
                            // Blank cells keep the stored detection time. Entrust people fall back
                            // to the stored value, then to the current user. The date falls back
                            // to today, cut to midnight by formatting it as yyyy-MM-dd and parsing
                            // it back.
                            manageMethod.DetectionTimeId = !string.IsNullOrWhiteSpace(values.Value<string>("DetectionTimeId")) ? values.Value<string>("DetectionTimeId") : manageMethod.DetectionTimeId;
                            manageMethod.EntrustPeople = !string.IsNullOrWhiteSpace(values.Value<string>("EntrustPeople")) ? values.Value<string>("EntrustPeople") : string.IsNullOrWhiteSpace(manageMethod.EntrustPeople) ? this.CurrUser.UserId : manageMethod.EntrustPeople;
                            manageMethod.EntrustData =!string.IsNullOrWhiteSpace(values.Value<string>("EntrustData")) ? values.Value<DateTime>("EntrustData"): DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                            #region 写入委托单
                            // Welds with the same project, date, NDT method, WmeId, groove type
                            // and test standard share one entrust record and its number.
                            var er = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.ProjectId == weldInfo.ProjectId
                            && p.EntrustData == manageMethod.EntrustData
                            && p.NdtId == manageMethod.NdtId
                            && p.WmeId == weldInfo.WmeId
                            && p.GrooveType == weldInfo.GrooveType
                            && p.TestStandardId == testMethod.Ndt_TestStandardId);
                            if (er != null)
                            {
                                // The code is date, NDT code and a three-digit number joined by
                                // underscores; EntrustNo 7 with NdtCode RT ends in "_RT_007".
                                manageMethod.EntrustCode = string.Format("{0}_{1}_{2}", manageMethod.EntrustData.Value.ToString("yyyy-MM-dd"), manageMethod.NdtCode, string.Format("{0:D3}", er.EntrustNo));
                                manageMethod.EntrustId = er.Id;
                            }
                            else
                            {
                                // A new number is the count of records with the same date and NDT
                                // method, across all projects, plus one. With two already present
                                // it becomes 3, shown as "003".
                                var ent = Funs.DB.PV_EntrustRecord.Count(p => p.EntrustData == manageMethod.EntrustData
                                && p.NdtId == manageMethod.NdtId) + 1;
                                manageMethod.EntrustCode = string.Format("{0}_{1}_{2}", manageMethod.EntrustData.Value.ToString("yyyy-MM-dd"), manageMethod.NdtCode, string.Format("{0:D3}", ent));
                                Model.PV_EntrustRecord newES = new Model.PV_EntrustRecord();
                                newES.Id = Guid.NewGuid().ToString();
                                newES.ProjectId = weldInfo.ProjectId;
                                newES.EntrustData = manageMethod.EntrustData;
                                newES.NdtId = manageMethod.NdtId;
                                newES.WmeId = weldInfo.WmeId;
                                newES.GrooveType = weldInfo.GrooveType;
                                newES.TestStandardId = testMethod.Ndt_TestStandardId;
                                newES.EntrustType = 1;
                                newES.EntrustNo = ent;
                                newES.EntrustCode = manageMethod.EntrustCode;
                                newES.CreateId = this.CurrUser.Account;
                                newES.CreateTime = DateTime.Now;
                                Funs.DB.PV_EntrustRecord.InsertOnSubmit(newES);
                                manageMethod.EntrustId = newES.Id;
                                // The new record is saved at once, so a later row in this loop
                                // finds it as an existing record instead of numbering again.
                                Funs.DB.SubmitChanges();
                            }
                            // The code, date and the state "待检测" (awaiting detection) are copied
                            // onto the weld's column set for that method. An NDT code outside
                            // these six updates only the method row.
                            if (manageMethod.NdtCode == "RT")
                            {
                                weldInfo.RT_TrustDate = manageMethod.EntrustData;
                                weldInfo.RT_States = "待检测";
                                weldInfo.RT_TrustCode = manageMethod.EntrustCode;
                            }
                            if (manageMethod.NdtCode == "PT")
                            {
                                weldInfo.PT_TrustDate = manageMethod.EntrustData;
                                weldInfo.PT_States = "待检测";
                                weldInfo.PT_TrustCode = manageMethod.EntrustCode;
                            }
                            if (manageMethod.NdtCode == "UT")
                            {
                                weldInfo.UT_TrustDate = manageMethod.EntrustData;
                                weldInfo.UT_States = "待检测";
                                weldInfo.UT_TrustCode = manageMethod.EntrustCode;
                            }
                            if (manageMethod.NdtCode == "PAUT")
                            {
                                weldInfo.PAUT_TrustDate = manageMethod.EntrustData;
                                weldInfo.PAUT_States = "待检测";
                                weldInfo.PAUT_TrustCode = manageMethod.EntrustCode;
                            }
                            if (manageMethod.NdtCode == "TOFD")
                            {
                                weldInfo.TOFD_TrustDate = manageMethod.EntrustData;
                                weldInfo.TOFD_States = "待检测";
                                weldInfo.TOFD_TrustCode = manageMethod.EntrustCode;
                            }
                            if (manageMethod.NdtCode == "MT")
                            {
                                weldInfo.MT_TrustDate = manageMethod.EntrustData;
                                weldInfo.MT_States = "待检测";
                                weldInfo.MT_TrustCode = manageMethod.EntrustCode;
                            }
                            #endregion
                            // Status 1 marks the row as pending detection, the only state that
                            // cancelling accepts.
                            manageMethod.DetectionStatus = 1;
                        }
                        else
                        {
                            // An unticked row is reset to not entrusted, but any entrust record
                            // already created stays in place.
                            manageMethod.DetectionStatus = null;
                            manageMethod.EntrustData = null;
                            manageMethod.EntrustStatus = null;
                            manageMethod.EntrustId = string.Empty;
                            manageMethod.EntrustCode = string.Empty;
                            manageMethod.EntrustPeople = string.Empty;
                        }
                        // The creator and time are overwritten with the current user and moment on
                        // every save.
                        manageMethod.CreateId = this.CurrUser.Account;
                        manageMethod.CreateTime = DateTime.Now;
                        // Saving per row means rows handled before a failing row stay saved.
                        Funs.DB.SubmitChanges();
                    }
                    // Grid2 is reloaded from the database to show the saved states and codes.
                    BindGrid1(weldInfo.WeldingId);
                    ShowNotify("操作成功！", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop, and its message is shown as an error notice.
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
            // Registers the script that hides the active window and refreshes its parent; the
            // early returns inside the try skip it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #endregion

        #region 取消委托
        /// <summary>
        /// 取消委托明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancelEntrust_Click(object sender, EventArgs e)
        {
            try
            {
                if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "9D6429BF-F032-4CD1-9163-4FC7AD5486DB", "取消委托"))
                {
                    #region 判断没有选择时给出提示
                    // Only the first selected row is used, even if more are selected.
                    if (Grid2.SelectedRowIndexArray.Length == 0)
                    {
                        Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                        return;
                    }
                    #endregion
                    int row = Grid2.SelectedRowIndexArray[0];
                    // DataKeys[row][0] is the MethodId of the chosen Grid2 row.
                    var manageMethod = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == Grid2.DataKeys[row][0].ToString());
                    if (manageMethod != null)
                    {
                        // Only a pending (1) row can be cancelled; the weld's per-method fields
                        // and the entrust record are left as they are.
                        if (manageMethod.DetectionStatus != 1)
                        {
                            Alert.ShowInTop("非待检测状态不能取消委托！", MessageBoxIcon.Warning);
                            return;
                        }
                        manageMethod.DetectionStatus = null;
                        manageMethod.EntrustData = null;
                        manageMethod.EntrustStatus = null;
                        manageMethod.EntrustId = string.Empty;
                        manageMethod.EntrustCode = string.Empty;
                        manageMethod.EntrustPeople = string.Empty;

                        Funs.DB.SubmitChanges();
                    }
                    // Reloads Grid2 for the weld that the cancelled row belongs to.
                    BindGrid1(manageMethod.WeldingId);
                    ShowNotify("操作成功！", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }

            }
            catch (Exception ex)
            {
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #endregion

        #region 外观检查完成
        /// <summary>
        /// 外观检查完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The number of appearance records for the clicked weld only changes the wording of
            // the confirmation.
            int rows = Funs.DB.PV_WeldAppearanceRecord.Count(p => p.WeldingId == Grid1.DataKeys[e.RowIndex][0].ToString());
            if (rows == 0)
            {
                
                CheckBoxField cbfcom = (CheckBoxField)this.Grid1.FindColumn("QualifiedStatus");
                // The checkbox state is read after the click, so a tick yields "1" and an untick
                // "0". When records are missing, ticking warns that none were entered.
                string messages = cbfcom.GetCheckedState(e.RowIndex) ? "焊缝外观检查记录未录入，是否确认操作？" : "是否确认取消外观检查？";
                string status = cbfcom.GetCheckedState(e.RowIndex) ? "1" : "0";
                // Both confirm buttons raise "type|WeldingId|status"; the handler below acts only
                // on Confirm_OK, so cancelling writes nothing.
                PageContext.RegisterStartupScript(Confirm.GetShowReference(messages, String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK|" + Grid1.DataKeys[e.RowIndex][0].ToString() + "|"+ status), PageManager1.GetCustomEventReference("Confirm_Cancel|" + Grid1.DataKeys[e.RowIndex][0].ToString() + "|" +status)));
            }
            else
            {
                CheckBoxField cbfcom = (CheckBoxField)this.Grid1.FindColumn("QualifiedStatus");
                string messages = cbfcom.GetCheckedState(e.RowIndex) ? "是否确认操作？" : "是否确认取消外观检查？";
                string status = cbfcom.GetCheckedState(e.RowIndex) ? "1" : "0";
                // The same event strings as above, with a plain confirmation message because
                // appearance records exist.
                PageContext.RegisterStartupScript(Confirm.GetShowReference(messages, String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK|" + Grid1.DataKeys[e.RowIndex][0].ToString() + "|"+ status), PageManager1.GetCustomEventReference("Confirm_Cancel|" + Grid1.DataKeys[e.RowIndex][0].ToString() + "|" + status)));
            }
        }

        /// <summary>
        /// 委托提示框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // The argument is split on '|': part 0 is the type, part 1 the WeldingId, part 2 the
            // status "1" or "0".
            String type = e.EventArgument.Split('|').First();
            if (type == "Confirm_OK")
            {
                string keyId = e.EventArgument.Split('|')[1].ToString();

                var weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == keyId);
                if (weldInfo == null)
                {
                    ShowNotify("数据错误！", MessageBoxIcon.Warning);
                }
                else
                {
                    // Status "1" only sets the qualified flag; entrust data is not touched.
                    if (e.EventArgument.Split('|')[2].ToString() == "1")
                    {
                        weldInfo.QualifiedStatus = 1;
                        Funs.DB.SubmitChanges();
                    }
                    else
                    {
                        // Clearing the flag also resets every pending (1) method row of the weld;
                        // rows in states 2 to 4 keep their data.
                        weldInfo.QualifiedStatus = 0;
                        var mms = Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == keyId).ToList();

                        if (mms.Count > 0)
                        {
                            foreach (var mm in mms)
                            {
                                if (mm.DetectionStatus == 1)
                                {
                                    mm.DetectionStatus = null;
                                    mm.EntrustData = null;
                                    mm.EntrustStatus = null;
                                    mm.EntrustId = string.Empty;
                                    mm.EntrustCode = string.Empty;
                                    mm.EntrustPeople = string.Empty;
                                }
                            }
                        }
                        Funs.DB.SubmitChanges();
                    }
                }
            }
        }
        #endregion

        #region grid2加载
        /// <summary>
        /// grid2加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Styles each Grid2 row. An entrusted row (EntrustStatus "1") gets an uneditable
            // EntrustStatus cell and class color2 when its second data key is "2", otherwise
            // color3. Any other row gets color1.
            System.Data.DataRowView row = e.DataItem as System.Data.DataRowView;
            RenderCheckField checkField = (RenderCheckField)this.Grid2.FindColumn("EntrustStatus");
            string ndtStatus = Grid2.DataKeys[e.RowIndex][1].ToString();
            if (row["EntrustStatus"].ToString() == "1")
            {
                e.CellCssClasses[checkField.ColumnIndex] = "f-grid-cell-uneditable";
                if (ndtStatus == "2")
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
