/*
 * Lists the other joints in the repaired joint's inspection batch that share its root and cover
 * welders, so a user can extend non-destructive testing to them. On the first request, Page_Load
 * loads the repair record named in the query string. It stores the batch, welder, NDT type and
 * joint ids in ViewState, and every later postback and every BindGrid call filters on them.
 * Grid1_RowDataBound fills each row's dates and check boxes from trust, heat-treatment and
 * hardness records. SaveData marks checked rows as points of this repair and creates or reuses one
 * trust record per batch, NDT type and repair. btnCancel_Click reverses that for unchecked rows,
 * and btnOut_Click rebinds one large page and sends the grid as an HTML table in an .xls
 * attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class RepairItemRecordTrustExtend : PageBase
    {
        /// <summary>
        /// 批次Id
        /// </summary>
        public string BatchId
        {
            get
            {
                // Kept in ViewState so the value survives postbacks; it is set only in Page_Load
                // on the first request and reads as null before that.
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }

        /// <summary>
        /// 返修记录Id
        /// </summary>
        public string RepairItemRecordId
        {
            get
            {
                // The repair record id drives the whole page: trust lookup in SaveData, the row
                // filter in btnCancel_Click and the ToRepairId link written to each pointed row.
                return (string)ViewState["RepairItemRecordId"];
            }
            set
            {
                ViewState["RepairItemRecordId"] = value;
            }
        }

        /// <summary>
        /// 委托NDT类型
        /// </summary>
        public string NDT_ID
        {
            get
            {
                // Used as both the NDT type written to pointed rows and the trust method, so every
                // joint extended on this page gets the repair record's own NDT type.
                return (string)ViewState["NDT_ID"];
            }
            set
            {
                ViewState["NDT_ID"] = value;
            }
        }

        /// <summary>
        /// 焊口ID
        /// </summary>
        public string JOT_ID
        {
            get
            {
                return (string)ViewState["JOT_ID"];
            }
            set
            {
                ViewState["JOT_ID"] = value;
            }
        }

        /// <summary>
        /// 根焊焊工ID
        /// </summary>
        public string WelderId
        {
            get
            {
                return (string)ViewState["WelderId"];
            }
            set
            {
                ViewState["WelderId"] = value;
            }
        }

        /// <summary>
        /// 盖面焊工ID
        /// </summary>
        public string WelderId2
        {
            get
            {
                return (string)ViewState["WelderId2"];
            }
            set
            {
                ViewState["WelderId2"] = value;
            }
        }

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query string is read only on the first request; postbacks such as save, cancel,
            // paging and export use the ViewState copies instead.
            if (!IsPostBack)
            {
                RepairItemRecordId = Request.Params["RepairItemRecordId"];
                var repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId);
                // The joint record is loaded because the welders live on the joint, not on the
                // repair record.
                var jontInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairItemRecord.JOT_ID);
                BatchId = repairItemRecord.BatchId;//批次ID
                WelderId = jontInfo.JOT_CellWelder;//根焊焊工ID
                WelderId2 = jontInfo.JOT_FloorWelder;//盖面焊工ID
                NDT_ID = repairItemRecord.NDT_ID;//委托NDT类型
                JOT_ID = repairItemRecord.JOT_ID;//焊口ID
                // BindGrid needs every ViewState value above to be set first, since each one
                // becomes a SQL parameter.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // NDTName joins the NDT_Code of every NDT type whose id appears in the comma-separated
            // BatchDetail.NDT; both sides are wrapped in commas so only whole items match, and
            // STUFF drops the leading comma, e.g. ",A,B" becomes "A,B". The welder columns show
            // "code1/code2" when root and cover welders differ, else one code. The WHERE keeps
            // rows of the same batch with the same two welders, excludes the repaired joint
            // itself, and keeps only unpointed rows or rows pointed with type '2'; because it
            // filters on JointInfo columns, rows without a joint record drop out.
            string strSql = @"SELECT BatchDetail.BatchDetailId
                                    ,BatchDetail.BatchId,BatchDetail.JOT_ID,iso.ISO_IsoNo
                                    ,BatchDetail.NDT
                                    ,BatchDetail.PointType,BatchDetail.PointDate
                                    ,JointInfo.JOT_JointNo
                                    ,NDTName = STUFF(( SELECT ',' + NDT_Code FROM HJGL_BS_NDTType AS B WHERE PATINDEX('%,' + RTRIM(B.NDT_ID) + ',%',',' + BatchDetail.NDT + ',')>0 ORDER BY PATINDEX('%,' + RTRIM(BatchDetail.NDT) + ',%',',' + BatchDetail.NDT + ',') FOR XML PATH('')), 1, 1,''),
                                    (CASE WHEN JointInfo.JOT_CellWelder!=JointInfo.JOT_FloorWelder THEN Welder1.WED_Code+'/'+Welder2.WED_Code ELSE Welder1.WED_Code END) AS WED_Code,
                                    (CASE WHEN JointInfo.JOT_CellWelder!=JointInfo.JOT_FloorWelder THEN Welder1.WED_Name+'/'+Welder2.WED_Name ELSE Welder1.WED_Name END) AS WED_Name,
                                     WeldReportMain.JOT_WeldDate ,
                                     JointInfo.JOT_JointAttribute,JointInfo.ProessTypes,JointInfo.JOT_QualifiedLevel
                                     ,BatchDetail.ConfirmDate,BatchDetail.CheckAddress
                                     ,BatchDetail.IsVI,BatchDetail.Checker,BatchDetail.Remark
                                    FROM HJGL_BO_BatchDetail AS BatchDetail 
                                    LEFT JOIN HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = BatchDetail.JOT_ID
                                              
                                    LEFT JOIN HJGL_PW_IsoInfo AS iso ON BatchDetail.ISO_ID = iso.ISO_ID
                                    LEFT JOIN HJGL_BS_Welder AS Welder1 ON Welder1.WED_ID = JointInfo.JOT_CellWelder                         
                                    LEFT JOIN HJGL_BS_Welder AS Welder2 ON Welder2.WED_ID = JointInfo.JOT_FloorWelder
                                    LEFT JOIN HJGL_BO_WeldReportMain AS WeldReportMain on WeldReportMain.DReportID=JointInfo.DReportID

                                    WHERE BatchDetail.BatchId=@BatchId and JointInfo.JOT_CellWelder=@WelderId and JointInfo.JOT_FloorWelder=@WelderId2 and BatchDetail.JOT_ID<>@JOT_ID and (BatchDetail.PointType is null or BatchDetail.PointType= '2')";
            
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@BatchId", BatchId));
            // A missing welder id becomes an empty string, which matches only joints whose welder
            // column holds an empty string, not NULL ones, because NULL never compares equal in
            // SQL.
            listStr.Add(new SqlParameter("@WelderId", (WelderId ?? "")));
            listStr.Add(new SqlParameter("@WelderId2", (WelderId2 ?? "")));
            listStr.Add(new SqlParameter("@JOT_ID", JOT_ID));
           
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before filtering and paging, so the pager
            // counts every matching row.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Only the table returned by GetPagedDataTable is bound, so Grid1.Rows holds the
            // displayed rows, which the loop below and the export walk.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            #region  关联委托数据
            // Marks column 6 (the IsTrust value) as "True" for each shown row whose detail is
            // already tied to any repair record, which also drives the check mark in the export.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                if (batchDetail != null)
                {
                    if (!string.IsNullOrEmpty(batchDetail.ToRepairId))
                    {
                        Grid1.Rows[i].Values[6] = "True";
                    }
                }
            }
            #endregion       

        }
        #endregion

        #region 行绑定事件
        /// <summary>
        /// 行绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Template controls are fetched from the row by id; each row costs several database
            // lookups, one per check below.
            System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[e.RowIndex].FindControl("hdBatchDetailId");
            System.Web.UI.WebControls.Label lblTrustDate = (System.Web.UI.WebControls.Label)Grid1.Rows[e.RowIndex].FindControl("lblTrustDate");
            System.Web.UI.WebControls.Label lblCheckDate = (System.Web.UI.WebControls.Label)Grid1.Rows[e.RowIndex].FindControl("lblCheckDate");
            System.Web.UI.WebControls.CheckBox cbHotPass = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotPass");
            System.Web.UI.WebControls.CheckBox cbHardPass = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHardPass");//硬度
            System.Web.UI.WebControls.CheckBox cbHotTrust = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotTrust");
            System.Web.UI.WebControls.CheckBox cbHotHard = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[e.RowIndex].FindControl("cbHotHard");
            var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
            if (batchDetail != null)
            {
                var batch = BLL.HJGL_BO_BatchService.GetBatchById(batchDetail.BatchId);
                // Every row shows the page's own NDT type code in column 8, whatever NDT the row
                // itself already carries.
                var ndt = BLL.HJGL_TestingService.GetTestingByTestingId(this.NDT_ID);
                if (ndt != null)
                {
                    Grid1.Rows[e.RowIndex].Values[8] = ndt.NDT_Code;//委托类型
                }
                if (!string.IsNullOrEmpty(batchDetail.JOT_ID))
                {
                    #region 日期关联
                    // The trust date comes from the trust header reached through the trust item
                    // view for this joint and project; the label stays blank when any link in that
                    // chain is missing.
                    var item = BLL.HJGL_TrustManageEditService.GetView_CH_TrustItemByJotID(batchDetail.JOT_ID, batch.ProjectId);
                    if (item != null)
                    {
                        var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(item.CH_TrustID);
                        if (trust != null)
                        {
                            if (trust.CH_TrustDate != null)
                            {
                                lblTrustDate.Text = string.Format("{0:yyyy-MM-dd}", trust.CH_TrustDate);
                            }
                        }
                    }
                    // The check date is the feedback date of the first trust item found for the
                    // joint, looked up without a project filter.
                    var trustItem = Funs.DB.HJGL_CH_TrustItem.FirstOrDefault(x => x.JOT_ID == batchDetail.JOT_ID);
                    if (trustItem != null && trustItem.FeedbackDate != null)
                    {
                        lblCheckDate.Text = string.Format("{0:yyyy-MM-dd}", trustItem.FeedbackDate);
                    }
                    #endregion

                    #region 热处理结果关联
                    // The box is checked only when IsOK is true; false or null leave it unchecked.
                    var hotProess = Funs.DB.HJGL_View_CH_HotProessResult.FirstOrDefault(x => x.JOT_ID == batchDetail.JOT_ID && x.ProjectId == batch.ProjectId);
                    if (hotProess != null)
                    {
                        if (hotProess.IsOK == true)
                        {
                            cbHotPass.Checked = true;
                        }
                    }
                    #endregion

                    #region 硬度关联
                    var hardTest = Funs.DB.HJGL_View_CH_HardTestResult.FirstOrDefault(x => x.JOT_ID == batchDetail.JOT_ID && x.ProjectId == batch.ProjectId);
                    if (hardTest != null)
                    {
                        if (hardTest.IsOK == true)
                        {
                            cbHardPass.Checked = true;
                        }
                    }
                    #endregion

                    #region 热处理委托关联
                    // A heat-treatment trust counts only when it carries a trust date.
                    var otherTrust = Funs.DB.HJGL_View_CH_HotProessTrustItem.FirstOrDefault(x => x.JOT_ID == batchDetail.JOT_ID && x.ProjectId == batch.ProjectId && x.TrustDate != null);
                    if (otherTrust != null)
                    {
                        cbHotTrust.Checked = true;
                    }
                    #endregion

                    #region 硬度报告关联
                    // Any hardness report item for the joint, in any project, checks the box.
                    var hardtest = from x in Funs.DB.HJGL_CH_HardTestReportItem where x.JOT_ID == batchDetail.JOT_ID select x;
                    if (hardtest.Count() > 0)
                    {
                        cbHotHard.Checked = true;
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the "提交" button right under the fixed menu id for the user's project;
            // without it the method returns before touching data.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "58676138-53A1-4CB7-A0D3-87EE24243E96", "提交"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            this.SaveData();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // With no batch loaded nothing is saved and no notice is shown.
            if (!string.IsNullOrEmpty(BatchId))
            {
                // CommitChanges must run before GetMergedData so client edits to date, address,
                // checker and remark appear in "values"; "index" points back into Grid1.Rows for
                // the hidden id.
                Grid1.CommitChanges();
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject mergedRow in mergedData)
                {
                    int rowIndex = mergedRow.Value<int>("index");
                    // 所有行数据值
                    JObject values = mergedRow.Value<JObject>("values");

                    System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[rowIndex].FindControl("hdBatchDetailId");

                    var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                    if (batchDetail != null )
                    {
                        // Rows already tied to a repair record are skipped entirely, so submitting
                        // again neither adds trust items twice nor changes their remark.
                        if (string.IsNullOrEmpty(batchDetail.ToRepairId))
                        {
                            var batch = BLL.HJGL_BO_BatchService.GetBatchById(batchDetail.BatchId);

                            CheckBoxField cb = (CheckBoxField)Grid1.FindColumn("IsTrust");
                            // The check state is read from the IsTrust column by row index, the
                            // same index used for the hidden field.
                            bool isTrust = cb.GetCheckedState(rowIndex);
                            if (isTrust == true)
                            {
                                // A row that already has a point date is left alone even when
                                // checked; only its record is saved again below.
                                if (!batchDetail.PointDate.HasValue)
                                {
                                    batchDetail.NDT = this.NDT_ID;
                                    batchDetail.PointDate = DateTime.Now;
                                    // The confirm date text from the grid is converted by
                                    // Funs.GetNewDateTime.
                                    batchDetail.ConfirmDate = BLL.Funs.GetNewDateTime(values.Value<String>("ConfirmDate").ToString());
                                    batchDetail.CheckAddress = values.Value<String>("CheckAddress").ToString();
                                    if (!string.IsNullOrEmpty(values.Value<String>("Checker")))
                                    {
                                        batchDetail.Checker = values.Value<String>("Checker").ToString();
                                    }
                                    else
                                    {
                                        // A blank checker falls back to the current user's name.
                                        batchDetail.Checker = this.CurrUser.UserName;
                                    }
                                    batchDetail.Remark = values.Value<String>("Remark").ToString();
                                    // PointType "2" keeps the row visible in BindGrid's filter,
                                    // and ToRepairId marks it as belonging to this repair so a
                                    // later submit skips it and btnCancel_Click can revert it.
                                    batchDetail.PointType = "2";
                                    batchDetail.ToRepairId = RepairItemRecordId;
                                    // An existing trust with the same batch, NDT method and repair
                                    // record is reused, so the joints extended under one repair
                                    // and NDT type share one trust once the first is stored.
                                    var trustItems = from x in Funs.DB.HJGL_CH_Trust where x.BatchId == this.BatchId && x.CH_NDTMethod == this.NDT_ID && x.RepairItemRecordId == RepairItemRecordId select x;
                                    Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetail.JOT_ID);
                                    Model.HJGL_PW_IsoInfo isoInfo = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jointInfo.ISO_ID);
                                    // The weld control record, found from the isometric's ISC_ID
                                    // and executive standard, is used only to pick the accept
                                    // grade below.
                                    Model.HJGL_BS_WeldControl weldControl = BLL.HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(isoInfo.ISC_ID, isoInfo.ISO_Executive);
                                    string trustCode = string.Empty;
                                    if (trustItems.Count() == 0)  //新建委托单
                                    {
                                        var testing = BLL.HJGL_TestingService.GetTestingByTestingId(this.NDT_ID);
                                        //委托信息
                                        Model.HJGL_CH_Trust newTrust = new Model.HJGL_CH_Trust();
                                        newTrust.BatchId = this.BatchId;
                                        newTrust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
                                        // The trust code comes from a stored procedure that
                                        // numbers per project with the prefix NDT_Code + "-K-",
                                        // e.g. code "RT" gives prefix "RT-K-".
                                        trustCode = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_Trust", "CH_TrustCode", batch.ProjectId, testing.NDT_Code + "-K-");
                                        newTrust.CH_TrustCode = trustCode;
                                        newTrust.CH_NDTMethod = this.NDT_ID;
                                        newTrust.CH_TrustType = "2";
                                        newTrust.CH_TrustUnit = isoInfo.BSU_ID;
                                        // Only the date part is kept for the trust date.
                                        newTrust.CH_TrustDate = DateTime.Now.Date;
                                        newTrust.ProjectId = batch.ProjectId;
                                        newTrust.InstallationId = batch.InstallationId;
                                        newTrust.CH_WeldMethod = jointInfo.WME_ID; //焊接方法
                                        newTrust.CH_SlopeType = jointInfo.JST_ID;  //坡口类型
                                        newTrust.CH_NDTRate = batch.NDTR_ID; //检测比例
                                        //验收标准
                                        newTrust.CH_NDTCriteria = "NB/T47013-2015";
                                        // The trust man is the current user's id, while the batch
                                        // detail's checker above stores a user name.
                                        newTrust.CH_TrustMan = this.CurrUser.UserId;
                                        //验收等级
                                        if (weldControl != null)
                                        {
                                            // Radiography looks up the accept grade by Joty_Level;
                                            // every other inspection type uses Joty_C_Level.
                                            // Without a weld control record or a matching grade
                                            // the grade is left unset.
                                            if (testing.NDT_Code == "RT")
                                            {
                                                // The accept grade is matched by display text
                                                // against the weld control's level and stores the
                                                // list item's value.
                                                var acceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level);
                                                if (acceptGrade != null)
                                                {
                                                    newTrust.CH_AcceptGrade = acceptGrade.Value;
                                                }
                                            }
                                            else   //其他检测类型
                                            {
                                                var acceptGrade = BLL.HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level);
                                                if (acceptGrade != null)
                                                {
                                                    newTrust.CH_AcceptGrade = acceptGrade.Value;
                                                }
                                            }
                                        }
                                        // Linking the trust to the repair record is what lets the
                                        // lookup above find and reuse it for later rows.
                                        newTrust.RepairItemRecordId = RepairItemRecordId;
                                        BLL.HJGL_TrustManageEditService.AddCH_Trust(newTrust);

                                        Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                        trustItem.CH_TrustID = newTrust.CH_TrustID;
                                        trustItem.JOT_ID = batchDetail.JOT_ID;
                                        trustItem.BatchDetailId = batchDetail.BatchDetailId;
                                        // State "1" is the only state btnCancel_Click will delete,
                                        // so cancellation can remove this item.
                                        trustItem.States = "1";
                                        BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                    }
                                    else  //不需要新建委托单直接添加检测项
                                    {
                                        Model.HJGL_CH_TrustItem trustItem = new Model.HJGL_CH_TrustItem();
                                        // When several trusts match, the first returned is used
                                        // for both its id and its code.
                                        trustItem.CH_TrustID = trustItems.First().CH_TrustID;
                                        trustCode = trustItems.First().CH_TrustCode;
                                        trustItem.JOT_ID = batchDetail.JOT_ID;
                                        trustItem.BatchDetailId = batchDetail.BatchDetailId;
                                        trustItem.States = "1";
                                        BLL.HJGL_TrustManageEditService.AddCH_TrustItem(trustItem);
                                    }
                                    // Writes the NDT type, the fixed "扩透" label, trust code,
                                    // today's date and the "待检测" status back onto the joint;
                                    // btnCancel_Click clears the same fields with nulls.
                                    BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(batchDetail.JOT_ID, this.NDT_ID, "扩透", trustCode, DateTime.Now.Date, "待检测");
                                }
                            }
                            else
                            {
                                // Unchecked rows only take the edited remark; their point fields
                                // stay empty.
                                batchDetail.Remark = values.Value<String>("Remark").ToString();
                            }
                            // Every row not yet tied to a repair record is saved, checked or not.
                            BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);
                        }
                    }
                }
                // The notice appears even when no row changed, and the grid is not rebound here.
                ShowNotify("提交成功!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 取消委托
        /// <summary>
        /// 取消委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling needs its own button right, "取消委托确认", under the same menu id.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "58676138-53A1-4CB7-A0D3-87EE24243E96", "取消委托确认"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            CheckBoxField cb = (CheckBoxField)Grid1.FindColumn("IsTrust");
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                System.Web.UI.WebControls.HiddenField hdBatchDetailId = (System.Web.UI.WebControls.HiddenField)Grid1.Rows[i].FindControl("hdBatchDetailId");
                var batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(hdBatchDetailId.Value);
                // Only rows tied to this page's repair record and now unchecked are reverted; rows
                // of other repairs stay untouched.
                if (!string.IsNullOrEmpty(batchDetail.ToRepairId))
                {
                    if (batchDetail.ToRepairId == RepairItemRecordId)
                    {
                        bool isTrust = cb.GetCheckedState(i);
                        if (isTrust == false)
                        {
                            var trustItems = from x in Funs.DB.HJGL_CH_TrustItem where x.BatchDetailId == hdBatchDetailId.Value select x;
                            // Only the first trust item of the detail is removed, and only while
                            // its state is still "1"; the trust header is kept.
                            if (trustItems.Count() > 0 && trustItems.FirstOrDefault().States == "1")
                            {
                                BLL.HJGL_CH_TrustItemService.DeleteTrustItemById(trustItems.FirstOrDefault().CH_TrustItemID);
                            }

                            // Null arguments clear the trust fields that SaveData wrote onto the
                            // joint.
                            BLL.HJGL_PW_JointInfoService.JointTrustWriteBack(batchDetail.JOT_ID, this.NDT_ID, null, null, null, null);
                            // The detail is re-read through Funs.DB so SubmitChanges saves it;
                            // confirm date, address and remark are kept, and clearing ToRepairId
                            // lets the row be pointed again.
                            var detail = Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetail.BatchDetailId);
                            if (detail != null)
                            {
                                detail.NDT = null;
                                detail.PointDate = null;
                                detail.PointType = null;
                                detail.Checker = null;
                                detail.ToRepairId = null;
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }
                }
            }
            // Rebinding refreshes the IsTrust marks from the stored ToRepairId values.
            this.BindGrid();
            
            // The log entry and notice are written after the loop whether or not any row was
            // reverted.
            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "取消委托成功");
            ShowNotify("取消委托成功！", MessageBoxIcon.Success);
        }
        #endregion

        #region 返修焊口转换
        /// <summary>
        /// 返修焊口转换
        /// </summary>
        /// <param name="BatchDetailId"></param>
        /// <returns></returns>
        protected string ConvertJointNoRepair(object BatchDetailId)
        {
            // For a detail tied to a repair record, returns the repaired joint's number and that
            // record's film number, e.g. joint "J5" and film "3" give "J5(3)"; any other case
            // returns an empty string.
            string jointNoRepair = string.Empty;
            if (BatchDetailId != null)
            {
                Model.HJGL_BO_BatchDetail batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(BatchDetailId.ToString());
                if (!string.IsNullOrEmpty(batchDetail.ToRepairId))
                {
                    var repairItem = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(batchDetail.ToRepairId);
                    if (repairItem != null)
                    {
                        var jotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairItem.JOT_ID);
                        if (jotInfo != null)
                        {
                            jointNoRepair = jotInfo.JOT_JointNo + "(" + repairItem.FilmNum + ")";
                        }
                    }
                }
            }
            return jointNoRepair;
        }
        #endregion

        #region 处理类型转换
        /// <summary>
        /// 处理类型转换
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object pt)
        {
            // Turns a '|'-separated list of codes 1 to 5 into their names joined by commas, e.g.
            // "1|4" gives "预热,消应力热处理"; other codes are skipped, and null or all-unknown input
            // returns an empty string.
            string procState = string.Empty;
            if (pt != null)
            {
                List<string> listStr = pt.ToString().Split('|').ToList();
                foreach (var item in listStr)
                {
                    if (item == "1")
                    {
                        procState += "预热,";
                    }
                    else if (item == "2")
                    {
                        procState += "消氢,";
                    }
                    else if (item == "3")
                    {
                        procState += "后热,";
                    }
                    else if (item == "4")
                    {
                        procState += "消应力热处理,";
                    }
                    else if (item == "5")
                    {
                        procState += "稳定化处理,";
                    }
                }

                if (!string.IsNullOrEmpty(procState))
                {
                    // Cuts the trailing comma left by the loop.
                    procState = procState.Substring(0, procState.LastIndexOf(","));
                }
            }
            return procState;
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding is needed because the grid holds only the current page's rows.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before rebinding, so BindGrid runs
            // with them in place.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            // The file name gets a fixed prefix, is URL-encoded as UTF-8 so the Chinese text
            // survives the header, and ends in ".xls" so a spreadsheet program opens the HTML.
            string filename = BLL.Funs.GetNewFileName();
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("检验批导出" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops the page so nothing but the table reaches the download.
            Response.End();
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            // A page size of 5000 and a rebind put up to 5000 rows on one page; RowDataBound runs
            // again, so the labels and check boxes read below are filled.
            Grid1.PageSize = 5000;
            this.BindGrid();
            // 输出表头
            foreach (GridColumn column in grid.Columns)
            {
                // One header cell is written per grid column, in column order, so each row below
                // must also write exactly one cell per column.
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            // 输出每行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // A cell defaults to the bound row value; template columns are replaced with
                    // their control's text or a check mark below.
                    string html = row.Values[column.ColumnIndex].ToString();                    
                    if (column.ColumnID == "tfNumber")
                    {
                        html = (row.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    else if (column.ColumnID == "JOT_JointNoRepair")
                    {
                        html = (row.FindControl("lbJOT_JointNoRepair") as System.Web.UI.WebControls.Label).Text;
                    }                    
                    else if (column.ColumnID == "IsTrust")
                    {
                        // IsTrust reads value slot 6, the slot BindGrid sets to "True" for rows
                        // tied to a repair record.
                        if (row.Values[6].ToString() == "True")
                        {
                            html = "√";
                        }
                        else
                        {
                            html = "";
                        }
                    }
                    else if (column.ColumnID == "TrustDate")
                    {
                        html = (row.FindControl("lblTrustDate") as System.Web.UI.WebControls.Label).Text;
                    }
                    else if (column.ColumnID == "CheckDate")
                    {
                        html = (row.FindControl("lblCheckDate") as System.Web.UI.WebControls.Label).Text;
                    }
                    else if (column.ColumnID == "ProessTypes")
                    {
                        html = (row.FindControl("lblProessTypes") as System.Web.UI.WebControls.Label).Text;
                    }
                    else if (column.ColumnID == "HotPass")
                    {
                        // Check boxes set in RowDataBound are written as a check mark or an empty
                        // cell.
                        bool checkedState = (row.FindControl("cbHotPass") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (checkedState)
                        {
                            html = "√";
                        }
                        else
                        {
                            html = "";
                        }
                    }
                    
                    else if (column.ColumnID == "HardPass")
                    {
                        bool checkedState = (row.FindControl("cbHardPass") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (checkedState)
                        {
                            html = "√";
                        }
                        else
                        {
                            html = "";
                        }
                    }
                    else if (column.ColumnID == "HotTrust")
                    {
                        bool checkedState = (row.FindControl("cbHotTrust") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (checkedState)
                        {
                            html = "√";
                        }
                        else
                        {
                            html = "";
                        }
                    }
                    else if (column.ColumnID == "HotHard")
                    {
                        bool checkedState = (row.FindControl("cbHotHard") as System.Web.UI.WebControls.CheckBox).Checked;
                        if (checkedState)
                        {
                            html = "√";
                        }
                        else
                        {
                            html = "";
                        }
                    }

                    // The cell text is inserted as is into the HTML table.
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
