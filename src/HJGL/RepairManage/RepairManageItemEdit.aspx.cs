/*
 * Edits a repair entrustment. On first load it fills four dropdowns from lookup services, shows
 * the stored repair's fixed fields as labels, preselects its saved choices and lists its repair
 * items in a paged grid. The repair id arrives in the RepairID request parameter and is kept in
 * ViewState through CH_RepairID, which PageInfoLoad, BindGrid and btnSave_Click all read. The
 * dropdowns are bound before PageInfoLoad, which sets their SelectedValue from the stored repair.
 * Saving writes back only the accept grade, criteria, check unit, slope type, weld method and
 * remark, logs the change and returns the id to the opening window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairManageItemEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState so the id read from the query string on first load survives postbacks;
        /// it is null when the RepairID parameter was absent.
        /// </summary>
        public string CH_RepairID
        {
            get
            {
                return (string)ViewState["CH_RepairID"];
            }
            set
            {
                ViewState["CH_RepairID"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // All binding happens only on the first request; on postbacks the controls keep their
            // state, and the paging, sort and page-size handlers rebind the grid themselves.
            if (!IsPostBack)
            {
                this.CH_RepairID = Request.Params["RepairID"];
                this.drpCH_CheckUnit.DataTextField = "UnitName";
                this.drpCH_CheckUnit.DataValueField = "UnitId";
                // Check units are the logged-in project's units of type "8".
                this.drpCH_CheckUnit.DataSource = BLL.Base_UnitService.GetUnitsByProjectUnitType(this.CurrUser.LoginProjectId, "8");
                this.drpCH_CheckUnit.DataBind();
                // Adds the placeholder entry to each list; the save and criteria handlers treat a
                // SelectedValue of "null" as no choice made.
                BLL.Funs.FineUIPleaseSelect(this.drpCH_CheckUnit);

                this.drpCH_AcceptGrade.DataTextField = "Text";
                this.drpCH_AcceptGrade.DataValueField = "Value";
                this.drpCH_AcceptGrade.DataSource = BLL.HJGL_TrustManageEditService.GetAcceptGradeList();
                this.drpCH_AcceptGrade.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCH_AcceptGrade);

                this.drpCH_SlopeType.DataTextField = "JST_Name";
                this.drpCH_SlopeType.DataValueField = "JST_ID";
                this.drpCH_SlopeType.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
                this.drpCH_SlopeType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCH_SlopeType);

                this.drpCH_WeldMethod.DataTextField = "WME_Name";
                this.drpCH_WeldMethod.DataValueField = "WME_ID";
                this.drpCH_WeldMethod.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpCH_WeldMethod.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpCH_WeldMethod);

                // Must run after the dropdowns are bound, because it selects the repair's stored
                // values in them.
                this.PageInfoLoad();

                this.BindGrid();
            }

        }

        #region 绑定数据
        /// <summary>
        /// Copies the stored repair into the form; if no repair matches CH_RepairID, nothing is
        /// filled. Referenced ids such as trust unit, installation, tabler, NDT type and batch rate
        /// are resolved to display names. Each lookup is skipped when its id is empty or its record
        /// is not found, and the label keeps its markup default.
        /// </summary>
        private void PageInfoLoad()
        {
            Model.HJGL_CH_Repair repair = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
            if (repair != null)
            {
                this.txtCH_RepairNo.Text = repair.CH_RepairNo;
                if (!string.IsNullOrEmpty(repair.CH_TrustUnit))
                {
                    Model.Base_Unit trustunit = BLL.Base_UnitService.GetUnit(repair.CH_TrustUnit);
                    if (trustunit != null)
                    {
                        this.drpCH_TrustUnit.Text = trustunit.UnitName;
                    }
                }
                if (!string.IsNullOrEmpty(repair.InstallationId))
                {
                    Model.Project_Installation installation = BLL.Project_InstallationService.GetInstallationByInstallationId(repair.InstallationId);
                    if (installation != null)
                    {
                        this.drpInstallationId.Text = installation.InstallationName;
                    }
                }
                // A null RepairTrustDate formats to an empty string, so the label is blank rather
                // than failing.
                this.lblRepairTrustDate.Text = string.Format("{0:yyyy-MM-dd}", repair.RepairTrustDate);
                // Only the value "1" gives the first text; any other value, including null, shows
                // the second.
                this.txtCH_TrustType.Text = repair.CH_TrustType == "1" ? "委托" : "扩透";
                if (!string.IsNullOrEmpty(repair.CH_Tabler))
                {
                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(repair.CH_Tabler);
                    if (user != null)
                    {
                        this.drpCH_Tabler.Text = user.UserName;
                    }
                }
                if (!string.IsNullOrEmpty(repair.CH_CheckUnit))
                {
                    this.drpCH_CheckUnit.SelectedValue = repair.CH_CheckUnit;
                }
                if (!string.IsNullOrEmpty(repair.NDT_ID))
                {
                    Model.HJGL_BS_NDTType testing = BLL.HJGL_TestingService.GetTestingByTestingId(repair.NDT_ID);
                    if (testing != null)
                    {
                        this.lblCH_NDTMethod.Text = testing.NDT_Name;
                    }
                }
                this.lblIsoNo.Text = repair.CH_ItemName;
                if (!string.IsNullOrEmpty(repair.BatchId))
                {
                    // The NDT rate is not stored on the repair; it is reached through the repair's
                    // batch, then the batch's NDTR_ID, so a missing batch or rate leaves the label
                    // unchanged.
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(repair.BatchId);
                    if (batch != null)
                    {
                        if (!string.IsNullOrEmpty(batch.NDTR_ID))
                        {
                            Model.HJGL_BS_NDTRate nDTRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                            if (nDTRate != null)
                            {
                                this.lblCH_NDTRate.Text = nDTRate.NDTR_Name;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(repair.CH_AcceptGrade))
                {
                    this.drpCH_AcceptGrade.SelectedValue = repair.CH_AcceptGrade;
                }
                this.txtCH_NDTCriteria.Text = repair.CH_NDTCriteria;
                if (!string.IsNullOrEmpty(repair.CH_SlopeType))
                {
                    this.drpCH_SlopeType.SelectedValue = repair.CH_SlopeType;
                }
                if (!string.IsNullOrEmpty(repair.CH_WeldMethod))
                {
                    this.drpCH_WeldMethod.SelectedValue = repair.CH_WeldMethod;
                }
                this.txtCH_Remark.Text = repair.CH_Remark;
            }
        }
        #endregion

        #region 明细
        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // LEFT JOINs keep a repair item even when its record, joint, ISO, weld method or batch
            // is missing; those columns then come back null. The joint number has the record's
            // RepairMark appended, for example joint "12" with mark "R1" shows as "12R1"; under
            // SQL Server's default settings, a null mark makes the whole joint number null.
            string strSql = @"SELECT repairItem.CH_RepairItemId
                            ,repairItem.CH_RepairID
                            ,repairItem.JOT_ID
                            ,repair.NDT_ID
                            ,repairItem.DefectNature
                            ,repairItem.FilmNum
                            ,IsoInfo.ISO_IsoNo
                            ,(JointInfo.JOT_JointNo+repairRecord.RepairMark) AS JOT_JointNo
                            ,repairItem.Remark
                            ,CAST(JointInfo.JOT_Dia AS Decimal(18,2)) AS JOT_Dia
                            ,JointInfo.JOT_Sch
                            ,JointInfo.WLO_Code
                            ,WeldMethod.WME_Name
                            ,batch.BatchCode
                            FROM HJGL_CH_RepairItem AS repairItem
                            LEFT JOIN dbo.HJGL_CH_Repair AS repair ON repair.CH_RepairID = repairItem.CH_RepairID
                            LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS repairRecord ON repairRecord.RepairItemRecordId = repairItem.RepairItemRecordId
                            LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = repairItem.JOT_ID
                            LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                            LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=JointInfo.WME_ID
                            LEFT JOIN dbo.HJGL_BO_Batch AS batch ON batch.BatchId = repair.BatchId
                            WHERE repairItem.CH_RepairID=@CH_RepairID";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The repair id is passed as a parameter rather than concatenated into the SQL text.
            listStr.Add(new SqlParameter("@CH_RepairID", this.CH_RepairID));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before filtering and paging, so the pager
            // counts every item of the repair.
            Grid1.RecordCount = tb.Rows.Count;
            // Filtering and then paging run in memory on the table already loaded, not in the SQL
            // query.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        private void ShowGridItem()
        {
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        ///  </summary>
        ///  <param name="sender"></param>
        ///  <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Each page change reruns the whole query and pages it again in memory.
            this.BindGrid();
            this.ShowGridItem();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
            this.ShowGridItem();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page-size dropdown's values must be integer text for this conversion to succeed.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
            this.ShowGridItem();
        }
        #endregion
        #endregion

        #region 保存
        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Checks the user's "提交" button permission on this menu id for the logged-in project;
            // without it, nothing is saved and only a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "352C276B-0E56-4DB5-6666-2385AD1E51B1", "提交"))
            {
                // The repair is reloaded from storage so that fields not on this form keep their
                // stored values when it is updated.
                Model.HJGL_CH_Repair repair = BLL.HJGL_RepairService.GetCH_RepairByID(this.CH_RepairID);
                // Accept grade and check unit are required; both checks return before any field of
                // the repair is changed.
                if (this.drpCH_AcceptGrade.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择合格等级！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.drpCH_CheckUnit.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择检测单位！", MessageBoxIcon.Warning);
                    return;
                }
                repair.CH_AcceptGrade = this.drpCH_AcceptGrade.SelectedValue;
                repair.CH_NDTCriteria = this.txtCH_NDTCriteria.Text.Trim();
                repair.CH_CheckUnit = this.drpCH_CheckUnit.SelectedValue;
                // Slope type and weld method are optional; leaving them on the placeholder keeps
                // the stored value rather than clearing it.
                if (this.drpCH_SlopeType.SelectedValue != "null")
                {
                    repair.CH_SlopeType = this.drpCH_SlopeType.SelectedValue;
                }
                if (this.drpCH_WeldMethod.SelectedValue != "null")
                {
                    repair.CH_WeldMethod = this.drpCH_WeldMethod.SelectedValue;
                }
                // Remark and criteria are trimmed, so whitespace-only input is stored as an empty
                // string.
                repair.CH_Remark = this.txtCH_Remark.Text.Trim();

                BLL.HJGL_RepairService.UpdateCH_Trust(repair);

                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改返修委托单信息");
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Passes the repair id back to the parent window, then hides this window and
                // triggers a postback on the parent.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(this.CH_RepairID) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 根据验收等级显示Ⅲ,Ⅳ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpCH_AcceptGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilt from scratch on every change, so any manual edit to the criteria box is
            // replaced. With a grade whose text is "Ⅱ", the box reads "JB/T4730-2005(Ⅱ)"; choosing
            // the placeholder leaves only the base text.
            this.txtCH_NDTCriteria.Text = "JB/T4730-2005";
            if (this.drpCH_AcceptGrade.SelectedValue != "null")
            {
                this.txtCH_NDTCriteria.Text = "JB/T4730-2005(" + this.drpCH_AcceptGrade.SelectedItem.Text + ")";
            }
        }
    }
}
