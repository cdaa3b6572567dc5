/*
 * Moves selected detail rows, each tied to a joint, out of a left-hand batch into either a chosen
 * right-hand batch or a newly created one. The project dropdown fills the left batch list. The
 * left batch choice fills the right list with batches sharing its classifying attributes and
 * rebinds Grid1 with the left batch's rows that have no NDT value. A postback whose argument
 * starts with CheckSelectedClick$ carries a JSON array of selected detail ids. Each move deletes
 * the original row and inserts a copy with a new id, and the selected values of the three
 * dropdowns are the state every step reads.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using Model;
using System.Data.SqlClient;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PointManageMove : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns are filled before BindGrid because the grid query reads the left batch
            // dropdown's selected value.
            if (!IsPostBack)
            {
                this.LoadDropDownList();
                BindGrid();
            }
            else
            {
                string eventArgument = this.GetRequestEventArgument();
                // Only an argument with this prefix triggers a move; the text after the prefix is
                // parsed as a JSON array of objects whose id field is a batch detail id.
                if (eventArgument.StartsWith("CheckSelectedClick$"))
                {
                    //选中记录
                    JArray jsonArray = JArray.Parse(eventArgument.Substring("CheckSelectedClick$".Length));
                    // The left batch is the only accepted source; if it cannot be loaded, nothing
                    // moves and no message is shown.
                    var batch = BLL.HJGL_BO_BatchService.GetBatchById(this.drpLeftBatchId.SelectedValue);
                    if (batch != null)
                    {
                        // The string "null" is the value a batch dropdown holds when nothing is
                        // picked (the project handler resets to it), so either it or a real null
                        // sends the selection into a new batch instead.
                        if (this.drpRightBatchId.SelectedValue != "null" && this.drpRightBatchId.SelectedValue!=null)
                        {
                            var resutlBatch = BLL.HJGL_BO_BatchService.GetBatchById(this.drpRightBatchId.SelectedValue);
                            // VICheckDate comes from whichever detail row of the target batch this
                            // query returns first, or stays null when the target is empty or that
                            // row has none; every moved row gets this same date.
                            var checkDateInfo = Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchId == this.drpRightBatchId.SelectedValue);
                            DateTime? vICheckDate = null;
                            if (checkDateInfo != null)
                            {
                                if (checkDateInfo.VICheckDate != null)
                                {
                                    vICheckDate = checkDateInfo.VICheckDate;
                                }
                            }
                            // If the target batch id no longer resolves, the selection stays where
                            // it is and no notification appears.
                            if (resutlBatch != null)
                            {
                                //获取批次
                                var jotList = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByBatchId(this.drpRightBatchId.SelectedValue);
                                foreach (JObject item in jsonArray)
                                {
                                    var bu = HJGL_BO_BatchDetailService.GetBatchDetailById(item.Value<string>("id"));
                                    // Where is deferred, so the lambda reading bu.JOT_ID runs only
                                    // at Count() below, after the bu != null test has passed;
                                    // jotList was read once, before the loop.
                                    var sameJotList = jotList.Where(x => x.JOT_ID == bu.JOT_ID);
                                    // A row moves only if it exists, still belongs to the left
                                    // batch and its joint is not already in the target batch; any
                                    // row failing a test is skipped silently.
                                    if (bu != null && bu.BatchId == batch.BatchId && sameJotList.Count() == 0)
                                    {
                                        //原批删除
                                        BLL.HJGL_BO_BatchDetailService.DeleteBatchDetailById(bu.BatchDetailId);
                                        // The copy keeps the source row's data but gets a new id
                                        // and the target batch; IsVI becomes true when the target
                                        // batch is closed and null otherwise, and VICheckDate
                                        // comes from the target batch rather than the source row.
                                        Model.HJGL_BO_BatchDetail newBatchDetail = new Model.HJGL_BO_BatchDetail()
                                        {
                                            BatchDetailId = SQLHelper.GetNewID(typeof(HJGL_BO_BatchDetail)),
                                            BatchId = this.drpRightBatchId.SelectedValue,
                                            ISO_ID = bu.ISO_ID,
                                            JOT_ID = bu.JOT_ID,
                                            NDT = bu.NDT,
                                            PointType = bu.PointType,
                                            PointDate = bu.PointDate,
                                            ConfirmDate = bu.ConfirmDate,
                                            CheckAddress = bu.CheckAddress,
                                            IsVI = resutlBatch.BatchIsClosed == true ? true : (bool?)null,
                                            Checker = bu.Checker,
                                            Remark = bu.Remark,
                                            ToRepairId = bu.ToRepairId,
                                            VICheckDate = vICheckDate,
                                            ReportFeedback = bu.ReportFeedback,
                                        };
                                        BLL.HJGL_BO_BatchDetailService.AddBatchDetail(newBatchDetail);
                                    }
                                }
                                // The success notice is shown even when every selected row was
                                // skipped.
                                ShowNotify("移动成功！", MessageBoxIcon.Success);
                            }
                        }
                        else
                        {
                            // With no target chosen, the new batch copies the left batch's project
                            // and the same seven attributes the right dropdown matches on; its
                            // code comes from SpGetFlowCode scoped to the project, and its start
                            // is the current time.
                            HJGL_BO_Batch newBatch = new Model.HJGL_BO_Batch()
                            {
                                BatchId = SQLHelper.GetNewID(typeof(HJGL_BO_Batch)),
                                BatchCode = SQLHelper.RunProcFlowCode("SpGetFlowCode", "dbo.HJGL_BO_Batch", "BatchCode", batch.ProjectId),
                                ProjectId = batch.ProjectId,
                                InstallationId = batch.InstallationId,
                                ISC_ID = batch.ISC_ID,
                                ExecStandardId = batch.ExecStandardId,
                                STE_ID = batch.STE_ID,
                                JOTY_ID = batch.JOTY_ID,
                                NDTR_ID = batch.NDTR_ID,
                                IsSpecial = batch.IsSpecial,
                                BatchStartDate = DateTime.Now
                            };
                            // The batch is added before any row is checked, so it exists even if
                            // every selected row is skipped.
                            BLL.HJGL_BO_BatchService.AddBatch(newBatch);
                            foreach (JObject item in jsonArray)
                            {
                                var bu = HJGL_BO_BatchDetailService.GetBatchDetailById(item.Value<string>("id"));
                                // Only existence and membership in the left batch are tested here;
                                // there is no duplicate-joint check because the new batch starts
                                // empty.
                                if (bu != null && bu.BatchId == batch.BatchId)
                                {
                                    //原批删除
                                    BLL.HJGL_BO_BatchDetailService.DeleteBatchDetailById(bu.BatchDetailId);
                                    // Unlike a move into an existing batch, IsVI and VICheckDate
                                    // are carried over unchanged from the source row.
                                    Model.HJGL_BO_BatchDetail newBatchDetail = new Model.HJGL_BO_BatchDetail()
                                    {
                                        BatchDetailId = SQLHelper.GetNewID(typeof(HJGL_BO_BatchDetail)),
                                        BatchId = newBatch.BatchId,
                                        ISO_ID = bu.ISO_ID,
                                        JOT_ID = bu.JOT_ID,
                                        NDT = bu.NDT,
                                        PointType = bu.PointType,
                                        PointDate = bu.PointDate,
                                        ConfirmDate = bu.ConfirmDate,
                                        CheckAddress = bu.CheckAddress,
                                        IsVI = bu.IsVI,
                                        Checker = bu.Checker,
                                        Remark = bu.Remark,
                                        ToRepairId = bu.ToRepairId,
                                        VICheckDate = bu.VICheckDate,
                                        ReportFeedback = bu.ReportFeedback,
                                    };
                                    BLL.HJGL_BO_BatchDetailService.AddBatchDetail(newBatchDetail);
                                }
                            }
                            ShowNotify("移动成功！", MessageBoxIcon.Success);
                        }

                    }
                }
                // Runs after every postback, whatever its event argument, so Grid1 shows the left
                // batch's current rows after a move.
                this.BindGrid();
            }
        }
        #endregion

        #region 加载批次
        /// <summary>
        /// 加载下拉框
        /// </summary>
        private void LoadDropDownList()
        {
            this.drpLeftProject.DataTextField = "ProjectCode";
            this.drpLeftProject.DataValueField = "ProjectId";
            // Only projects returned for the current user with the "1" flag are listed, and the
            // login project is preselected.
            this.drpLeftProject.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            this.drpLeftProject.DataBind();
            this.drpLeftProject.SelectedValue = this.CurrUser.LoginProjectId;
            // The batch list is filled only when the preselection yields a real project value.
            if (this.drpLeftProject.SelectedValue != "null")
            {
                this.drpLeftBatchId.DataTextField = "Text";
                this.drpLeftBatchId.DataValueField = "Value";
                // Batches are sorted by code and shown as the code plus the close date from
                // GetDate, with the batch id as the value.
                var bacList = Funs.DB.HJGL_BO_Batch.Where(x => x.ProjectId == this.drpLeftProject.SelectedValue).OrderBy(x => x.BatchCode).ToList();
                ListItem[] listItem = new ListItem[bacList.Count()];
                for (int i = 0; i < bacList.Count(); i++)
                {
                    listItem[i] = new ListItem(bacList[i].BatchCode + GetDate(bacList[i].BatchCloseDate), bacList[i].BatchId.ToString());
                }
                this.drpLeftBatchId.DataSource = listItem;
                this.drpLeftBatchId.DataBind();
            }
            BLL.Funs.FineUIPleaseSelect(this.drpLeftBatchId);
        }
        #endregion

        #region  绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Lists only detail rows of the selected left batch whose NDT is null. The weld date
            // is the joint's own welding date when set and otherwise the date of its weld report.
            // The left joins keep a row even when its joint, drawing or welder is missing.
            string strSql = @"SELECT BatchDetail.BatchDetailId, BatchDetail.BatchId, BatchDetail.JOT_ID,
                                     iso.ISO_IsoNo,JointInfo.JOT_JointNo,Welder.WED_Code,
									 (CASE WHEN  JointInfo.Jot_WeldingDate IS NOT NULL THEN JointInfo.Jot_WeldingDate
	                                   ELSE WeldReportMain.JOT_WeldDate END) AS JOT_WeldDate,
                                     JointInfo.Sort1,JointInfo.Sort2,JointInfo.Sort3,JointInfo.Sort4,JointInfo.Sort5
                                FROM HJGL_BO_BatchDetail AS BatchDetail
                                LEFT JOIN HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = BatchDetail.JOT_ID
                                LEFT JOIN HJGL_PW_IsoInfo AS iso ON BatchDetail.ISO_ID = iso.ISO_ID
                                LEFT JOIN HJGL_BS_Welder AS Welder ON Welder.WED_ID = JointInfo.JOT_CellWelder
                                left join HJGL_BO_WeldReportMain AS WeldReportMain on WeldReportMain.DReportID=JointInfo.DReportID
                                WHERE BatchDetail.NDT IS null
                                AND BatchDetail.BatchId=@BatchId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@BatchId", this.drpLeftBatchId.SelectedValue));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The raw result is narrowed by the grid's current column filters and then ordered by
            // its current sort settings before binding.
            table = this.GetFilteredTable(Grid1.FilteredData, table);
            DataTable newtable = GetSortTable(Grid1, table);
            Grid1.DataSource = newtable;
            Grid1.DataBind();
        }
        #endregion

        #region 下拉框选择事件
        /// <summary>
        /// 加载项目下的批次
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpLeftProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first drops the previous project's batches when the new project has none or
            // none is selected.
            this.drpLeftBatchId.Items.Clear();
            if (this.drpLeftProject.SelectedValue != "null")
            {
                this.drpLeftBatchId.DataTextField = "Text";
                this.drpLeftBatchId.DataValueField = "Value";
                var bacList = Funs.DB.HJGL_BO_Batch.Where(x => x.ProjectId == this.drpLeftProject.SelectedValue).OrderBy(x => x.BatchCode).ToList();
                ListItem[] listItem = new ListItem[bacList.Count()];
                for (int i = 0; i < bacList.Count(); i++)
                {
                    listItem[i] = new ListItem(bacList[i].BatchCode + GetDate(bacList[i].BatchCloseDate), bacList[i].BatchId.ToString());
                }
                this.drpLeftBatchId.DataSource = listItem;
                this.drpLeftBatchId.DataBind();
            }
            BLL.Funs.FineUIPleaseSelect(this.drpLeftBatchId);
            // After a project change no left batch is selected; the right dropdown is not touched
            // here.
            this.drpLeftBatchId.SelectedValue = "null";
        }

        /// <summary>
        /// 获取批次关闭日期
        /// </summary>
        /// <param name="batchCloseDate"></param>
        /// <returns></returns>
        private string GetDate(DateTime? batchCloseDate)
        {
            string result = string.Empty;
            if (batchCloseDate.HasValue)
            {
                // Gives "(yyyy-MM-dd)" for a batch with a close date and an empty string
                // otherwise, so open batches show their bare code.
                result = "(" + string.Format("{0:yyyy-MM-dd}", batchCloseDate) + ")";
            }
            return result;
        }

        /// <summary>
        /// 加载批次相同的批次下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpLeftBatchId_SelectedIndexChanged(object sender, EventArgs e)
        {
            var leftBatchId = this.drpLeftBatchId.SelectedValue;
            var leftBatch = BLL.HJGL_BO_BatchService.GetBatchById(leftBatchId);
            // Candidate targets must equal the left batch on InstallationId, ISC_ID,
            // ExecStandardId, STE_ID, JOTY_ID, NDTR_ID and IsSpecial, excluding the left batch
            // itself; the project is not compared. An unknown left batch gives an empty list.
            var bacList = leftBatch == null ? new List<HJGL_BO_Batch>() : Funs.DB.HJGL_BO_Batch.Where(x => x.InstallationId == leftBatch.InstallationId && x.ISC_ID == leftBatch.ISC_ID && x.ExecStandardId == leftBatch.ExecStandardId && x.STE_ID == leftBatch.STE_ID && x.JOTY_ID == leftBatch.JOTY_ID && x.NDTR_ID == leftBatch.NDTR_ID && x.IsSpecial == leftBatch.IsSpecial && x.BatchId != leftBatchId).OrderBy(x => x.BatchCode).ToList();
            this.drpRightBatchId.Items.Clear();
            this.drpRightBatchId.DataTextField = "Text";
            this.drpRightBatchId.DataValueField = "Value";
            ListItem[] listItem = new ListItem[bacList.Count()];
            for (int i = 0; i < bacList.Count(); i++)
            {
                listItem[i] = new ListItem(bacList[i].BatchCode + GetDate(bacList[i].BatchCloseDate), bacList[i].BatchId.ToString());
            }
            this.drpRightBatchId.DataSource = listItem;
            this.drpRightBatchId.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpRightBatchId);
            // Grid1 switches to the new left batch, and Grid2 is emptied whenever the left batch
            // changes.
            BindGrid();
            Grid2.DataSource = null;
            Grid2.DataBind();
        }
        #endregion
    }
}
