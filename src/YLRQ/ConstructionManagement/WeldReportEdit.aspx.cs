/*
 * Backs the edit window for a welding daily report: it loads the report header and its welds, lets
 * the user add, remove and edit welds in a grid, and saves the header and the per-weld welder and
 * confirmation values. The report id is kept in view state. The working list of welds lives in the
 * hidden field hdItemsString as '#'-separated "WeldingId|BackingWelderId|CoverWelderId" entries.
 * CollectGridJointInfo reads that list when it has text and otherwise reloads the saved welds from
 * the database. Save, sort and delete all start from CollectGridJointInfo, and the child picker
 * window refills the hidden field through Window1_Close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using BLL;
using FineUIPro.Web.YLRQ.Dto;
using Model;
using System.Collections;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReportEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// Id of the report being edited. It is held in ViewState so it survives postbacks, and it
        /// is null or empty when a new report is being created.
        /// </summary>
        public string DReportID
        {
            get
            {
                return (string)ViewState["DReportID"];
            }
            set
            {
                ViewState["DReportID"] = value;
            }
        }
        #endregion

        #region 加载页面

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The id comes from the query string only on the first request. On later postbacks
                // it is read back from ViewState.
                DReportID = Request.Params["DReportID"];
                this.ddlProjectId.DataTextField = "ProjectTextField";
                this.ddlProjectId.DataValueField = "ProjectId";
                this.ddlProjectId.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
                this.ddlProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(ddlProjectId);
                // Preselects the login project. PageInfoLoad later replaces this with the stored
                // report's project when the report exists.
                this.ddlProjectId.SelectedValue = this.CurrUser.LoginProjectId;

                // Fills the grid from the report's saved welds before PageInfoLoad binds the
                // welder dropdown editors. For a new report the id is null and the query returns
                // no rows, so the grid starts empty.
                var GetWeldReportItem = WeldReportItem(DReportID);
                this.LINQToGrid(GetWeldReportItem);
                this.PageInfoLoad();
            }
        }

        /// <summary>
        /// 加载页面信息
        /// </summary>
        public void PageInfoLoad()
        {
            // The project cannot be changed here, because the welder list and unit list below are
            // both loaded for the selected project.
            this.ddlProjectId.Enabled = false;
            Model.PV_BO_WeldReportMain report = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == DReportID);
            if (report != null)
            {
                this.txtWeldDailyReportNo.Text = report.WeldDailyReportNo;
                this.txtReportDate.Text = report.ReportDate.ToString("yyyy-MM-dd");
                this.txtTableDate.Text = report.TableDate.HasValue ? report.TableDate.Value.ToString("yyyy-MM-dd") : string.Empty;
                this.txtRemark.Text = report.Remark;
                this.ddlProjectId.SelectedValue = report.ProjectId;
            }
            else
            {
                // With no matching report the form is cleared and both dates default to today.
                this.SimpleForm1.Reset();
                this.ddlProjectId.SelectedValue = CurrUser.LoginProjectId;
                this.txtReportDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txtTableDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            #region 制单人
            this.ddlTabler.DataTextField = "UserName";
            this.ddlTabler.DataValueField = "UserId";
            this.ddlTabler.DataSource = Funs.DB.Sys_User;
            this.ddlTabler.DataBind();
            BLL.Funs.FineUIPleaseSelect(ddlTabler);
            // Every user is offered as tabler, and the current user is preselected unless that
            // user is the system administrator account.
            if (CurrUser.UserId != Const.sysglyUserId)
            {
                ddlTabler.SelectedValue = CurrUser.UserId;
            }
            #endregion

            //获取项目焊工信息
            string strSql = @"SELECT 
                                ProjectWelder.ProjectWelderId,
                                ProjectWelder.WED_ID,
                                Welder.WED_Code,
                                Welder.WED_Name ,
                                ProjectWelder.IsSelected ,
                                ProjectWelder.SelectedMan ,
                                ProjectWelder.IsApprove ,
                                ProjectWelder.ApproveMan 
                                FROM dbo.Project_Welder AS ProjectWelder 
                                LEFT JOIN  HJGL_BS_Welder AS Welder ON ProjectWelder.WED_ID=Welder.WED_ID 
                                WHERE ProjectWelder.ProjectId=@ProjectId ";
            // The welder query is filtered by the project chosen above, so an existing report
            // shows its own project's welders.
            SqlParameter[] parameterww = new SqlParameter[] {                      
                      new SqlParameter("@ProjectId",ddlProjectId.SelectedValue)
                };
            DataTable tableww = SQLHelper.GetDataTableRunText(strSql, parameterww);

            #region 初始化焊工
            // Both the backing and the cover welder editors in the grid share one welder table,
            // with names shown and WED_ID stored as the value.
            DropDownList ddlBackingWelder = Grid1.FindColumn("BackingWelderId").FindControl("ddlBackingWelder") as DropDownList;
            ddlBackingWelder.DataTextField = "WED_Name";
            ddlBackingWelder.DataValueField = "WED_ID";
            ddlBackingWelder.DataSource = tableww;
            ddlBackingWelder.DataBind();

            DropDownList ddlCoverWelder = Grid1.FindColumn("CoverWelderId").FindControl("ddlCoverWelder") as DropDownList;
            ddlCoverWelder.DataTextField = "WED_Name";
            ddlCoverWelder.DataValueField = "WED_ID";
            ddlCoverWelder.DataSource = tableww;
            ddlCoverWelder.DataBind();
        
            #endregion
            #region 单位
            // Clears the units before rebinding so repeated calls do not append duplicates. The
            // list stays empty when the service returns null.
            this.drpUnit.Items.Clear();
            var units = BLL.Base_UnitService.GetUnitsByProjectUnitType(ddlProjectId.SelectedValue, Const.ProjectUnitType_4);
            if (units != null)
            {
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataSource = units;
                this.drpUnit.DataBind();
            }
            #endregion
            if (report != null)
            {

                // The stored tabler is only reselected when the report has a unit and that user
                // still appears in the tabler list. Otherwise the preselection from above stays.
                if (!string.IsNullOrEmpty(report.UnitId))
                {
                    var getUnitlist = ddlTabler.Items.FirstOrDefault(x => x.Value == report.Tabler);
                    if (getUnitlist != null)
                    {
                        ddlTabler.SelectedValue = report.Tabler;
                    }
                }
                drpUnit.SelectedValue = report.UnitId;
                // The unit is fixed once a report exists. This also keeps the unit passed to the
                // weld picker in ckSelect_Click consistent.
                drpUnit.Enabled = false;
                
            }

        }

        /// <summary>
        /// Converts the items to a DataTable and sets RecordCount from the unfiltered row count. It
        /// then applies the grid's filters and binds only the current page's rows.
        /// </summary>
        private void LINQToGrid(List<PV_SpRpWeldReportItem> GetWeldReportItem)
        {
            DataTable table = this.LINQToDataTable(GetWeldReportItem);
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            var tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sorting rebuilds from the current working list, so unsaved additions in the hidden
            // field are kept.
            var GetWeldInformationItem = this.CollectGridJointInfo();
            this.LINQToGrid(GetWeldInformationItem);
        }

        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存数据 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //验证是否选择制单人
                if (this.ddlTabler.SelectedValue == "null")
                {
                    // A tabler value of the literal string "null" is treated as no selection and
                    // stops the save.
                    ShowNotify("请选择制单人！");
                    return;
                }

                // The daily report number must be unique. A new report is checked against every
                // stored report, while an existing one excludes its own row so it can keep its
                // number.
                if (string.IsNullOrWhiteSpace(this.DReportID))
                {
                    if (Funs.DB.PV_BO_WeldReportMain.Count(p => p.WeldDailyReportNo == this.txtWeldDailyReportNo.Text.Trim()) > 0)
                    {
                        ShowNotify("日报编号已存在，请重新录入！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {

                    if (Funs.DB.PV_BO_WeldReportMain.Count(p => p.WeldDailyReportNo == this.txtWeldDailyReportNo.Text.Trim() && p.DReportID != this.DReportID) > 0)
                    {
                        ShowNotify("日报编号已存在，请重新录入！", MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Taken from the hidden field when it has text, otherwise from the saved welds. An
                // empty result stops the save before anything is written.
                List<PV_SpRpWeldReportItem> GetWeldReportItem = CollectGridJointInfo();
                if (GetWeldReportItem.Count == 0)
                {
                    ShowNotify("请选择焊缝信息！", MessageBoxIcon.Warning);
                    return;
                }

                //获取编辑修改页面数据
                List<string> weldingIds = GetWeldReportItem.ConvertAll(t => t.WeldingId);
                //焊缝信息
                List<Model.PV_WeldInformation> GetWeldinformations = Funs.DB.PV_WeldInformation.Where(p => weldingIds.Contains(p.WeldingId)).ToList();
                // Ids from the hidden field that match no PV_WeldInformation row are ignored. If
                // none match, nothing is saved.
                if (GetWeldinformations.Count == 0)
                {
                    ShowNotify("请选择焊缝信息！", MessageBoxIcon.Warning);
                    return;
                }

                //1、添加日报 
                Model.PV_BO_WeldReportMain main = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(p => p.DReportID == this.DReportID);
                // A new report gets a fresh GUID id. An existing report has its header fields
                // overwritten from the form. Invalid date text makes DateTime.Parse throw, and the
                // catch below shows the message.
                if (main == null)
                {
                    main = new Model.PV_BO_WeldReportMain();
                    main.DReportID = Guid.NewGuid().ToString();
                    main.ProjectId = this.ddlProjectId.SelectedValue;
                    main.ReportDate = DateTime.Parse(txtReportDate.Text);
                    main.TableDate = DateTime.Parse(txtTableDate.Text);
                    main.UnitId = drpUnit.SelectedValue;
                    main.Tabler = ddlTabler.SelectedValue;
                    main.Remark = txtRemark.Text.Trim();
                    main.WeldDailyReportNo = this.txtWeldDailyReportNo.Text.Trim();
                    main.ReportType = 1; //焊接施工日报
                    Funs.DB.PV_BO_WeldReportMain.InsertOnSubmit(main);

                }
                else
                {
                    main.ProjectId = this.ddlProjectId.SelectedValue;
                    main.ReportDate = DateTime.Parse(txtReportDate.Text);
                    main.TableDate = DateTime.Parse(txtTableDate.Text);
                    main.UnitId = drpUnit.SelectedValue;
                    main.Tabler = ddlTabler.SelectedValue;
                    main.Remark = txtRemark.Text.Trim();
                    main.ReportType = 1; //焊接施工日报
                    main.WeldDailyReportNo = this.txtWeldDailyReportNo.Text.Trim();
                }
                // The header is submitted first, so the new report row exists before welds are
                // pointed at its DReportID.
                Funs.DB.SubmitChanges();
                // Welds removed from the report are detached as the report's delete does.
                foreach (var removedWeld in Funs.DB.PV_WeldInformation.Where(p => p.DReportID == main.DReportID && !weldingIds.Contains(p.WeldingId)).ToList())
                {
                    // Each weld still linked to this report but missing from the current list
                    // loses its report link, welder ids and confirmation.
                    removedWeld.DReportID = null;
                    removedWeld.CoverWelderId = string.Empty;
                    removedWeld.BackingWelderId = string.Empty;
                    removedWeld.Confirmation = null;
                }
                Funs.DB.SubmitChanges();
                //2、增加明细焊工信息 
                int rowID = 0;
                Dictionary<int, Dictionary<string, object>> modifiedDict = Grid1.GetModifiedDict();
                foreach (PV_SpRpWeldReportItem item in GetWeldReportItem)
                {
                    CheckBoxField confirmation = (CheckBoxField)Grid1.FindColumn("Confirmation");
                    var getWeldinformation = GetWeldinformations.FirstOrDefault(p => p.WeldingId == item.WeldingId);
                    if (getWeldinformation == null)
                    {
                        continue;
                    }

                    // Welder values edited inline in the grid take priority over the ones carried
                    // in the list. A column that was not edited keeps the list value.
                    if (modifiedDict.ContainsKey(rowID))
                    {
                        getWeldinformation.BackingWelderId = modifiedDict[rowID].ContainsKey("BackingWelderId") ? modifiedDict[rowID]["BackingWelderId"].ToString() : item.BackingWelderId;
                        getWeldinformation.CoverWelderId = modifiedDict[rowID].ContainsKey("CoverWelderId") ? modifiedDict[rowID]["CoverWelderId"].ToString() : item.CoverWelderId;

                    }
                    else
                    {
                        getWeldinformation.BackingWelderId = item.BackingWelderId;
                        getWeldinformation.CoverWelderId = item.CoverWelderId;
                    }
                    getWeldinformation.DReportID = main.DReportID;
                    // A checked box stores 1 and an unchecked box stores 0.
                    getWeldinformation.Confirmation = confirmation.GetCheckedState(rowID) ? 1 : 0;
                    Funs.DB.SubmitChanges();
                    rowID++;
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Sends the report id back to the opening window and closes this one, so the
                // caller can refresh or select the saved report.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(new String[] { main.DReportID }) + ActiveWindow.GetHidePostBackReference());
            }
            catch (Exception ex)
            {
                ShowNotify(ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获取表格中的信息
        /// </summary>
        /// <returns></returns>
        private List<PV_SpRpWeldReportItem> CollectGridJointInfo()
        {
            // Returns an empty list when the hidden field is empty and there is no report id. This
            // happens for a new report before any welds are picked.
            List<PV_SpRpWeldReportItem> GetWeldInformationItem = new List<PV_SpRpWeldReportItem>();
            if (!string.IsNullOrEmpty(this.hdItemsString.Text))
            {
                GetWeldInformationItem = GetWeldReportAddItem(this.hdItemsString.Text);
            }
            else if (string.IsNullOrEmpty(this.hdItemsString.Text) && this.DReportID != null)
            {
                GetWeldInformationItem = WeldReportItem(this.DReportID);
            }
            return GetWeldInformationItem;
        }
        #endregion


        #region 窗口关闭事件
        /// <summary>
        /// 关闭Window事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            //声明字符串数组
            List<string> GetArryList = BLL.Funs.GetStrListByStr(this.hdItemsString.Text, '#');
            // Rebuilds the grid only when the child window left at least one entry in the hidden
            // field. It then generates a report number if the box is still empty.
            if (GetArryList.Count() > 0)
            {
                //编辑修改调用，查询所有数据（包含添加数据）
                var GetWeldInformationItem = GetWeldReportAddItem(this.hdItemsString.Text);
                this.LINQToGrid(GetWeldInformationItem);
                SetDailyReportNo();
            }
        }
        #endregion

        #region 明细界面那种删除按钮

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {

            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<PV_SpRpWeldReportItem> GetWeldReportItem = CollectGridJointInfo();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The grid's first data key is the WeldingId, and each selected row's matching
                    // item is removed from the working list.
                    var rowID = (Grid1.DataKeys[rowIndex][0]).ToString();
                    var weld = GetWeldReportItem.FirstOrDefault(x=>x.WeldingId== rowID);
                    if (weld!=null)
                    {
                        GetWeldReportItem.Remove(weld);
                    }
                }
                // Rewrites the hidden field so later sorts and saves see the reduced list. For
                // example, two remaining welds become "w1|b1|c1#w2|b2|c2".
                this.hdItemsString.Text = string.Join("#", GetWeldReportItem.Select(x => x.WeldingId + "|" + x.BackingWelderId + "|" + x.CoverWelderId));
                this.LINQToGrid(GetWeldReportItem);
                ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }

        protected void ckSelect_Click(object sender, EventArgs e)
        {
            string ids = string.Empty;
            string jointList = string.Empty;
            List<PV_SpRpWeldReportItem> GetWeldReportItem = CollectGridJointInfo();
            if (GetWeldReportItem != null)
            {
                foreach (PV_SpRpWeldReportItem rr in GetWeldReportItem)
                {
                    // Builds two strings for the picker window. With welds w1 and w2 they end as
                    // ids "w1|w2" and jointList "w1|b1|c1^w2|b2|c2", after the trailing separator
                    // is cut.
                    ids += rr.WeldingId + "|" ;
                    jointList += rr.WeldingId +"|"+rr.BackingWelderId +"|"+rr.CoverWelderId +"^";
                }
            }
            if (ids != string.Empty)
            {
                ids = ids.Substring(0, ids.Length - 1);
                jointList = jointList.Substring(0, jointList.Length - 1);
            }
            // The picker needs a unit. It receives "projectId|unitId|DReportID" in strList, and
            // DReportID may be empty for a new report.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != "null")
            {
                string listStr = this.ddlProjectId.SelectedValue + "|" + this.drpUnit.SelectedValue+ "|" + this.DReportID;
                string url = string.Format("WeldReportItemEdit.aspx?strList={0}&jotIds={1}&jointList={2}", listStr, ids, jointList, "编辑 - ");
                // Directs the child window's write-back value into hdItemsString before showing
                // it, and Window1_Close reads that value afterwards.
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID) + Window1.GetShowReference(url));


            }
            else
            {
                Alert.ShowInTop("请选择单位！", FineUIPro.MessageBoxIcon.Warning);
            }
        }


        #endregion

        #region 打开手动添加界面
        /// <summary>
        /// 获取日报关联的焊缝列表
        /// </summary>
        /// <param name="dreportID"></param>
        /// <returns></returns>
        private static List<PV_SpRpWeldReportItem> WeldReportItem(string dreportID)
        {
            // Loads the welds currently linked to a saved report, with the report header fields
            // repeated on each row.
            List<PV_SpRpWeldReportItem> items = new List<PV_SpRpWeldReportItem>();
            //查询条件
            string strSql = @"SELECT 
                                weld.WeldingId,
                                weldReport.DReportID,
                                weldReport.ProjectId,
                                weldReport.Remark,
                                weldReport.ReportDate,
                                weldReport.TableDate,
                                weldReport.Tabler,
                                weldReport.UnitId,
                                weldReport.WeldDailyReportNo,
                                project.ProjectCode,
                                weld.WeldingCode,
                                weld.BackingWelderId,
                               (select a.pkidStr from
(SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(weld.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr
   ) a) as BackingWelderName ,
                                weld.CoverWelderId,

                               (select a.pkidStr from
(SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Name) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(weld.CoverWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr
   ) a) as CoverWelderName ,

                                weld.WmeId,
                                WeldMethod.WME_Name,
                                weld.Confirmation,
                                (case Confirmation when 0 then '未确认' when 1 then '已确认' else '' end) as ConfirmationName
                                from PV_WeldInformation as weld
                                INNER JOIN PV_BO_WeldReportMain as weldReport on weldReport.DReportID=weld.DReportID
                                 LEFT JOIN HJGL_BS_WeldMethod AS weldMethod ON weldMethod.WME_ID = weld.WmeId
                                LEFT JOIN Base_Project as project on project.ProjectId =weld.ProjectId
                                WHERE weld.DReportID =@DReportID order by weldReport.ReportDate desc";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@DReportID", dreportID));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);

            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    PV_SpRpWeldReportItem newItem = new PV_SpRpWeldReportItem();
                    newItem.WeldingId = table.Rows[i]["WeldingId"].ToString();
                    newItem.WeldingCode = table.Rows[i]["WeldingCode"].ToString();
                    newItem.DReportID = table.Rows[i]["DReportID"].ToString();
                    newItem.ProjectId = table.Rows[i]["ProjectId"].ToString();
                    newItem.ProjectCode = table.Rows[i]["ProjectCode"].ToString();
                    newItem.Remark = table.Rows[i]["Remark"].ToString();
                    // ReportDate and TableDate are parsed from text; a null TableDate in the
                    // report row gives an empty string and leaves TableDate at its default.
                    newItem.ReportDate = DateTime.Parse(table.Rows[i]["ReportDate"].ToString());
                    if (!string.IsNullOrEmpty(table.Rows[i]["TableDate"].ToString()))
                    {
                        newItem.TableDate = DateTime.Parse(table.Rows[i]["TableDate"].ToString());
                    }
                    newItem.Tabler = table.Rows[i]["Tabler"].ToString();
                    newItem.UnitId = table.Rows[i]["UnitId"].ToString();
                    newItem.WeldDailyReportNo = table.Rows[i]["WeldDailyReportNo"].ToString();
                    newItem.BackingWelderId = table.Rows[i]["BackingWelderId"].ToString();
                    newItem.BackingWelderName = table.Rows[i]["BackingWelderName"].ToString();
                    newItem.CoverWelderId = table.Rows[i]["CoverWelderId"].ToString();
                    newItem.CoverWelderName = table.Rows[i]["CoverWelderName"].ToString();
                    newItem.WmeId = table.Rows[i]["WmeId"].ToString();
                    newItem.WME_Name = table.Rows[i]["WME_Name"].ToString();
                    // A null Confirmation reads back as 0, so unconfirmed and never-set welds look
                    // the same in the item.
                    newItem.Confirmation = !string.IsNullOrEmpty(table.Rows[i]["Confirmation"].ToString()) ? int.Parse(table.Rows[i]["Confirmation"].ToString()) : 0;
                    newItem.ConfirmationName = table.Rows[i]["ConfirmationName"].ToString();
                    items.Add(newItem);
                }
            }
            return items;
        }

        /// <summary>
        /// 获取焊口信息
        /// </summary>
        /// <param name="hdItemsString"></param>
        /// <returns></returns>
        public static List<PV_SpRpWeldReportItem> GetWeldReportAddItem(string hdItemsString)
        {
            // Parses hidden-field text in the form "WeldingId|BackingWelderId|CoverWelderId#..."
            // into grid items, taking weld details from the database and welder ids from the text.
            List<PV_SpRpWeldReportItem> items = new List<PV_SpRpWeldReportItem>();
            if (!string.IsNullOrEmpty(hdItemsString))
            {
                if (!string.IsNullOrEmpty(hdItemsString))
                {
                    List<string> GetArryList = BLL.Funs.GetStrListByStr(hdItemsString, '#');
                    if (GetArryList.Count() > 0)
                    {
                        //焊缝主键
                        IEnumerable<string> strID = GetArryList.Select(p => p.Split('|')[0]);

                        if (strID.Count() == 0)
                        {
                            return items;
                        }
                        List<SqlParameter> listStr = new List<SqlParameter>();
                        List<string> paramNames = new List<string>();
                        int paramIndex = 0;
                        // Each id gets its own SQL parameter. For example, two entries give the IN
                        // list "@WeldingId0,@WeldingId1" with one value bound to each name.
                        foreach (string id in string.Join(",", strID).Split(','))
                        {
                            string paramName = "@WeldingId" + paramIndex;
                            paramNames.Add(paramName);
                            listStr.Add(new SqlParameter(paramName, id));
                            paramIndex++;
                        }
                        string strWelderRecordIdData = "";
                        strWelderRecordIdData = string.Join(",", paramNames);

                        string strs = "select a.WeldingId,a.ProjectId,c.ProjectCode,a.WeldingCode,b.WME_ID,b.WME_Code,b.WME_Name" +
                                ",a.Confirmation," +
                                 "(case a.Confirmation when 0 then '未确认' when 1 then '已确认' else '' end) as ConfirmationName, d.ReportDate " +
                                 "from PV_WeldInformation as a left join HJGL_BS_WeldMethod as b on a.WmeId=b.WME_ID " +
                                 "left join Base_Project as c on c.ProjectId = a.ProjectId "
                               + "left join PV_BO_WeldReportMain as d on d.DReportID = a.DReportID "
                                     + "WHERE 1 = 1" + string.Format(" and a.WeldingId in ({0}) order by d.ReportDate desc", strWelderRecordIdData);

                        SqlParameter[] parameter = listStr.ToArray();
                        //焊缝
                        DataTable tbln = SQLHelper.GetDataTableRunText(strs, parameter);

                        //初始化赋值
                        if (tbln.Rows.Count > 0)
                        {
                            // Output follows the hidden-field order rather than the query's date
                            // order. Ids are matched case-insensitively, and entries with no
                            // database row are dropped. A repeated entry produces a repeated item.
                            foreach (var item in GetArryList)
                            {
                                string[] items2 = item.Split('|');
                                DataRow row = tbln.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["WeldingId"].ToString(), items2[0], StringComparison.OrdinalIgnoreCase));
                                if (row != null)
                                {
                                    PV_SpRpWeldReportItem addItem = new PV_SpRpWeldReportItem();
                                    addItem.WeldingId = row["WeldingId"].ToString();
                                    addItem.ProjectCode = row["ProjectCode"].ToString();
                                    addItem.WME_Name = row["WME_Name"].ToString();
                                    addItem.WeldingCode = row["WeldingCode"].ToString();
                                    addItem.ProjectId = row["ProjectId"].ToString();
                                    // Each entry needs at least three '|' parts, or indexing the
                                    // welder ids throws.
                                    addItem.BackingWelderId = items2[1];
                                    addItem.CoverWelderId = items2[2];
                                    addItem.WmeId = row["WME_ID"].ToString();
                                    addItem.Confirmation = string.IsNullOrWhiteSpace(row["Confirmation"].ToString()) ? 0 : int.Parse(row["Confirmation"].ToString());
                                    // Every item built here leaves with Confirmation set to 1,
                                    // whatever value was just read from the row.
                                    addItem.Confirmation = 1;

                                    items.Add(addItem);
                                }
                            }
                        }
                    }
                }
            }
            return items;
        }
        #endregion

        #region  根据项目获取日报编号

        private void SetDailyReportNo()
        {
            // The number is only generated when the box is empty, so a typed or stored number is
            // kept.
            string projectCode = BLL.Base_ProjectService.GetProjectCode(ddlProjectId.SelectedValue);
            string sys = string.Empty;
            string yearDate = DateTime.Now.ToString("yyyyMM");
            
            if (string.IsNullOrEmpty(txtWeldDailyReportNo.Text))
            {
                // The prefix is the project code, a dash, the current year and month as six
                // digits, and another dash. For code "P01" that is "P01-" followed by those six
                // digits and "-". The stored procedure is given this prefix with the table, column
                // and project, and its result fills the box.
                sys = projectCode + "-" + yearDate + "-";
                this.txtWeldDailyReportNo.Text = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.PV_BO_WeldReportMain", "WeldDailyReportNo", ddlProjectId.SelectedValue, sys);
            }
        }

        #endregion


    }
}
