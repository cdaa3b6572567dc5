/*
 * Edits one inspection trust record identified by the TrustID request parameter, which is held in
 * view state for later postbacks. The first load binds the drop-down lists, using the trust's
 * project for the check units. PageInfoLoad then copies the trust's fields into labels and
 * selections, and BindGrid lists the trust's items through a parameterised SQL query with
 * filtering and paging. That order matters, because selecting a value needs the list items to
 * exist already. Paging, sorting and page-size events only rebind the grid. Saving, after a
 * permission check, writes the chosen values back onto the trust, logs the change, stores edited
 * item remarks from the grid, and hides the window with a refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using System.Web.UI;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.TrustManage
{
    public partial class TrustManageItemEdit : PageBase
    {
        #region 变量
        /// <summary>
        /// Null until Page_Load sets it; BindGrid and btnSave_Click run on postbacks and depend on
        /// the stored value.
        /// </summary>
        public string CH_TrustID
        {
            get
            {
                return (string)ViewState["CH_TrustID"];
            }
            set
            {
                ViewState["CH_TrustID"] = value;
            }
        }
        #endregion


        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound and fields filled only on the first request, so a postback keeps the
            // user's selections.
            if (!IsPostBack)
            {
                // The page-size drop-down starts at the grid's configured page size.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //获取传过来的委托单ID
                this.CH_TrustID = Request.Params["TrustID"];
                if (!string.IsNullOrEmpty(CH_TrustID))
                {
                    var d = HJGL_TrustManageEditService.GetCH_TrustByID(CH_TrustID);
                    // Check units are loaded only when the trust exists, because the list is
                    // scoped to that trust's project; otherwise the list stays unbound.
                    if (d != null)
                    {
                        //加载检测单位
                        drpCH_CheckUnit.DataTextField = "UnitName";
                        drpCH_CheckUnit.DataValueField = "UnitId";
                        drpCH_CheckUnit.DataSource = Base_UnitService.GetUnitsByProjectUnitType(d.ProjectId, "8");
                        drpCH_CheckUnit.DataBind();
                        Funs.FineUIPleaseSelect(drpCH_CheckUnit);
                    }
                }

                //合格级别
                this.drpCH_AcceptGrade.DataTextField = "Text";
                this.drpCH_AcceptGrade.DataValueField = "Value";
                this.drpCH_AcceptGrade.DataSource = HJGL_TrustManageEditService.GetAcceptGradeList();
                this.drpCH_AcceptGrade.DataBind();
                //合格级别下拉选择框
                Funs.FineUIPleaseSelect(this.drpCH_AcceptGrade);
                //坡口形式
                this.drpCH_SlopeType.DataTextField = "JST_Name";
                this.drpCH_SlopeType.DataValueField = "JST_ID";
                this.drpCH_SlopeType.DataSource = HJGL_GrooveService.GetSlopeTypeNameList();
                this.drpCH_SlopeType.DataBind();
                //坡口型式下拉选择框
                Funs.FineUIPleaseSelect(this.drpCH_SlopeType);
                //焊接方法
                this.drpCH_WeldMethod.DataTextField = "WME_Name";
                this.drpCH_WeldMethod.DataValueField = "WME_ID";
                this.drpCH_WeldMethod.DataSource = HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpCH_WeldMethod.DataBind();
                //焊接方法下拉选择框
                Funs.FineUIPleaseSelect(this.drpCH_WeldMethod);
                //检测依据
                this.drpCH_NDTCriteria.DataTextField = "TestStandardCode";
                // Text and value are both the standard code, so the stored CH_NDTCriteria can be
                // selected directly in PageInfoLoad.
                this.drpCH_NDTCriteria.DataValueField = "TestStandardCode";
                this.drpCH_NDTCriteria.DataSource = HJGL_TestStandardService.GetTestStandardNameList();
                this.drpCH_NDTCriteria.DataBind();
                Funs.FineUIPleaseSelect(this.drpCH_NDTCriteria);

                //加载页面信息
                PageInfoLoad();
            }
        }

        #region 加载页面信息
        /// <summary>
        /// Reloads the trust and shows nothing, not even the grid, when it is missing. Each
        /// optional foreign ID is turned into a display name only when it is non-empty and its
        /// lookup returns a record.
        /// </summary>
        private void PageInfoLoad()
        {
            Model.HJGL_CH_Trust HJGL_CH_Trust = HJGL_TrustManageEditService.GetCH_TrustByID(CH_TrustID);
            if (HJGL_CH_Trust != null)
            {
                // Kept for the accept-grade rule further down, which needs the method's NDT_Code.
                Model.HJGL_BS_NDTType testing = HJGL_TestingService.GetTestingByTestingId(HJGL_CH_Trust.CH_NDTMethod);

                this.lblCH_TrustCode.Text = HJGL_CH_Trust.CH_TrustCode;
                //委托单位下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_TrustUnit))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(HJGL_CH_Trust.CH_TrustUnit);
                    if (unit != null)
                    {
                        // The hidden field keeps the unit ID next to the displayed name.
                        this.hdCH_TrustUnitId.Text = unit.UnitId;
                        lblCH_TrustUnit.Text = unit.UnitName;
                    }
                }

                //施工区域下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.InstallationId))
                {
                    Model.Project_Installation installation = BLL.Project_InstallationService.GetInstallationByInstallationId(HJGL_CH_Trust.InstallationId);
                    if (installation != null)
                    {
                        // Filled from the trust first; a batch with its own installation
                        // overwrites these two fields further down.
                        this.hdCH_InstallationId.Text = installation.InstallationId;
                        this.lblInstallationName.Text = installation.InstallationName;
                    }
                }

                // The format gives a date with no time, and an empty label when the date is null.
                this.lblCH_TrustDate.Text = string.Format("{0:yyyy-MM-dd}", HJGL_CH_Trust.CH_TrustDate);

                //委托人下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_TrustMan))
                {
                    Model.Sys_User t_User = BLL.Sys_UserService.GetUsersByUserId(HJGL_CH_Trust.CH_TrustMan);
                    if (t_User != null)
                    {
                        this.lblCH_TrustMan.Text = t_User.UserName;
                    }
                }

                //检测单位下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_CheckUnit))
                {
                    this.drpCH_CheckUnit.SelectedValue = HJGL_CH_Trust.CH_CheckUnit;
                }

                ////检测方法下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_NDTMethod))
                {
                    Model.HJGL_BS_NDTType type = HJGL_TestingService.GetTestingByTestingId(HJGL_CH_Trust.CH_NDTMethod);

                    if (type != null)
                    {
                        this.lblCH_NDTMethod.Text = type.NDT_Name;
                    }
                }

                //根据检测方法和材料组别查询合格级别
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_AcceptGrade))
                {
                    // A grade is shown only when the trust already stores one, but the value
                    // displayed is derived from the joints of the trust's items rather than read
                    // back. The query is deferred, so Count and First each query the database.
                    var joint = from x in Funs.DB.HJGL_PW_JointInfo
                                join y in Funs.DB.HJGL_CH_TrustItem
                                    on x.JOT_ID equals y.JOT_ID
                                where y.CH_TrustID == CH_TrustID
                                select x;
                    if (joint.Count() > 0)
                    {
                        // Only the joint type of the first joint returned decides the rule below.
                        Model.HJGL_BS_JointType jointType = HJGL_WeldService.GetJointTypeByID(joint.First().JOTY_ID);
                        //材料类型为碳钢管且检测方法为MT、PT时，合格等级为 I 级
                        if (testing != null && jointType != null && (testing.NDT_Code == "MT" || testing.NDT_Code == "PT") && jointType.JOTY_Group == "1")
                        {
                            this.drpCH_AcceptGrade.Text = "Ⅰ";
                        }
                        else
                        {
                            // Otherwise the grade is the first returned joint's JOT_QualifiedLevel
                            // from the same join; Text is set instead of SelectedValue.
                            this.drpCH_AcceptGrade.Text = (from x in Funs.DB.HJGL_PW_JointInfo
                                                           join y in Funs.DB.HJGL_CH_TrustItem
                                                               on x.JOT_ID equals y.JOT_ID
                                                           where y.CH_TrustID == CH_TrustID
                                                           select x.JOT_QualifiedLevel).FirstOrDefault();
                        }
                    }
                }

                //检测标准下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_NDTCriteria))
                {
                    this.drpCH_NDTCriteria.SelectedValue = HJGL_CH_Trust.CH_NDTCriteria;
                }
                else
                {
                    // With no stored standard this code is preselected, which works only if it is
                    // among the bound test standards.
                    this.drpCH_NDTCriteria.SelectedValue = "NB/T 47013-2015";
                }

                //坡口形式下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_SlopeType))
                {
                    this.drpCH_SlopeType.SelectedValue = HJGL_CH_Trust.CH_SlopeType;
                }

                //焊接方式下拉选择框数据绑定
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.CH_WeldMethod))
                {
                    this.drpCH_WeldMethod.SelectedValue = HJGL_CH_Trust.CH_WeldMethod;
                }

                this.txtCH_Remark.Text = HJGL_CH_Trust.CH_Remark;

                // The trust's batch provides the NDT rate label and can override the installation
                // shown.
                if (!string.IsNullOrEmpty(HJGL_CH_Trust.BatchId))
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(HJGL_CH_Trust.BatchId);
                    if (batch != null)
                    {
                        //检测比例
                        if (!string.IsNullOrEmpty(batch.NDTR_ID))
                        {
                            Model.HJGL_BS_NDTRate rate = HJGL_DetectionService.GetNDTRateByNDTRID(batch.NDTR_ID);
                            if (rate != null)
                            {
                                this.lblCH_NDTRate.Text = rate.NDTR_Name;
                            }
                        }

                        //施工区域下拉选择框数据绑定
                        if (!string.IsNullOrEmpty(batch.InstallationId))
                        {
                            Model.Project_Installation installation = BLL.Project_InstallationService.GetInstallationByInstallationId(batch.InstallationId);
                            if (installation != null)
                            {
                                // A batch installation replaces any installation taken from the
                                // trust itself.
                                this.hdCH_InstallationId.Text = installation.InstallationId;
                                this.lblInstallationName.Text = installation.InstallationName;
                            }
                        }
                    }
                }
                // The grid is bound only after a trust was found.
                BindGrid();
            }

        }
        #endregion

        #region 绑定数据
        private void BindGrid()
        {
            // Every LEFT JOIN keeps an item even when its joint, batch or repair link is missing.
            // When the item's remark is empty and its batch detail points to a repair record with
            // a joint, the remark column becomes the repaired ISO number, a comma, the joint
            // number and "返修". For example ISO "A1" and joint "5" give "A1,5 返修"; a NULL ISO
            // number makes the whole SQL concatenation NULL. Joints whose batch detail has
            // PointType 2 get a "K" suffix, and the diameter is cast to two decimals.
            string strSql = @"SELECT TrustItem.CH_TrustItemID
                         ,TrustItem.CH_TrustID
                         ,TrustItem.JOT_ID
                         ,TrustItem.CHT_CheckItemId
                         ,TrustItem.CH_CheckMethod
                         ,TrustItem.CH_UnitNo
                         ,TrustItem.CH_CheckResult
                         ,TrustItem.CH_RepairLocation
                         ,(CASE WHEN (TrustItem.CH_Remark IS NULL OR TrustItem.CH_Remark='') AND jotR.JOT_JointNo IS NOT NULL
                          THEN isoR.ISO_IsoNo+','+jotR.JOT_JointNo+' 返修' ELSE TrustItem.CH_Remark END) AS CH_Remark
                         ,IsoInfo.ISO_IsoNo
                         ,(CASE WHEN batchDetail.PointType=2 THEN JointInfo.JOT_JointNo+'K' ELSE JointInfo.JOT_JointNo END) AS JOT_JointNo
                         ,CAST(JointInfo.JOT_Dia AS Decimal(18,2)) AS JOT_Dia
                         ,JointInfo.JOT_Sch
                         ,JointInfo.WLO_Code
                         ,WeldMethod.WME_Name
                         ,batch.BatchCode
                          FROM HJGL_CH_TrustItem AS TrustItem
                         LEFT JOIN HJGL_CH_Trust AS Trust ON Trust.CH_TrustID = TrustItem.CH_TrustID
                         LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = TrustItem.JOT_ID
                         LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON JointInfo.ISO_ID = IsoInfo.ISO_ID
                         LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=JointInfo.WME_ID
                         LEFT JOIN dbo.HJGL_BO_Batch AS batch ON batch.BatchId=Trust.BatchId
                         LEFT JOIN dbo.HJGL_BO_BatchDetail AS batchDetail ON batchDetail.BatchDetailId = TrustItem.BatchDetailId
                         LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS repair ON batchDetail.ToRepairId=repair.RepairItemRecordId
                         LEFT JOIN dbo.HJGL_PW_JointInfo AS jotR ON jotR.JOT_ID = repair.JOT_ID
                         LEFT JOIN dbo.HJGL_PW_IsoInfo AS isoR ON isoR.ISO_ID = repair.ISO_ID
                         WHERE TrustItem.CH_TrustID=@CH_TrustID";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The trust ID goes in as a SQL parameter rather than being spliced into the query
            // text.
            listStr.Add(new SqlParameter("@CH_TrustID", CH_TrustID));
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount counts every row of the query, before grid filtering and paging are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Only the rows of the current page, taken from the filtered table, are bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序、关闭配置窗口
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The whole query is run again for each page change.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting also runs the full query again through BindGrid.
            this.BindGrid();
        }

        /// <summary>
        /// 总数chagne事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected text of the drop-down becomes the new page size before rebinding.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless the current user holds this named button right in the
            // logged-in project.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "10123AB9-2CC1-494A-6666-FEAB50FCACBE", "提交"))
            {
                // The stored trust is loaded and changed in place, so fields the form leaves alone
                // keep their values.
                Model.HJGL_CH_Trust newHJGL_CH_Trust = HJGL_TrustManageEditService.GetCH_TrustByID(CH_TrustID);
                // The value "null" marks an unselected list here. The check unit is required, and
                // the method returns before any change is made.
                if (drpCH_CheckUnit.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择检测单位！", MessageBoxIcon.Warning);
                    return;
                }
                // The optional lists overwrite the stored value only when a real entry is chosen;
                // otherwise the trust keeps what it had.
                if (drpCH_NDTCriteria.SelectedValue != "null")
                {
                    newHJGL_CH_Trust.CH_NDTCriteria = drpCH_NDTCriteria.SelectedValue;
                }
                if (drpCH_SlopeType.SelectedValue != "null")
                {
                    newHJGL_CH_Trust.CH_SlopeType = drpCH_SlopeType.SelectedValue;
                }

                if (drpCH_AcceptGrade.SelectedValue != "null")
                {
                    newHJGL_CH_Trust.CH_AcceptGrade = this.drpCH_AcceptGrade.SelectedValue;
                }
                // The remark is always overwritten with the trimmed text, even when that text is
                // empty.
                newHJGL_CH_Trust.CH_Remark = this.txtCH_Remark.Text.Trim();
                if (drpCH_WeldMethod.SelectedValue != "null")
                {
                    newHJGL_CH_Trust.CH_WeldMethod = this.drpCH_WeldMethod.SelectedValue;
                }
                // Reached only with a real selection, since the unselected case has already
                // returned.
                if (drpCH_CheckUnit.SelectedValue != "null")
                {
                    newHJGL_CH_Trust.CH_CheckUnit = this.drpCH_CheckUnit.SelectedValue;
                }
                newHJGL_CH_Trust.CH_TrustType = "1";//实体试验

                // Without a trust ID no update runs, and control goes straight to the
                // notification.
                if (!string.IsNullOrEmpty(CH_TrustID))
                {
                    newHJGL_CH_Trust.CH_TrustID = CH_TrustID;
                    HJGL_TrustManageEditService.UpdateCH_Trust(newHJGL_CH_Trust);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改委托单信息");

                    // The merged data holds each grid row's values including client edits. Counter
                    // i pairs each merged row with the data key at the same position, so both must
                    // follow the same row order.
                    JArray mergedData = Grid1.GetMergedData();
                    if (mergedData.Count > 0)
                    {
                        int i = 0;
                        // Only rows with a non-empty CH_Remark are written, so clearing a remark
                        // in the grid leaves the stored one unchanged. Changes are submitted once
                        // for each such row.
                        foreach (JObject mergedRow in mergedData)
                        {
                            ////获取当前行的字段值
                            JObject values = mergedRow.Value<JObject>("values");
                            // 获取字段ID
                            if (!string.IsNullOrEmpty(values.Value<string>("CH_Remark")))
                            {
                                string rowID = this.Grid1.DataKeys[i][0].ToString();
                                Model.HJGL_CH_TrustItem trustItem = HJGL_TrustManageEditService.GetCH_TrustItemById(rowID);
                                trustItem.CH_Remark = values.Value<string>("CH_Remark").ToString();
                                Funs.DB.SubmitChanges();
                            }
                            i++;
                        }
                    }
                }

                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Hides the dialog and refreshes the page that opened it.
                PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
