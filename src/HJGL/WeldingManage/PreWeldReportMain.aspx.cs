/*
 * Lists a project's unaudited pre-weld records in a tree grouped by weld date and then by ISO
 * drawing. Clicking a drawing shows its records in a paged grid, and auditing turns the selected
 * records into daily weld reports. The tree nodes hold the state the rest of the page reads:
 * clicking a drawing leaf stores its ID in IsoId, and auditing takes the weld date from the text
 * of that leaf's parent node. On audit, the selected records are grouped by cell welder, and each
 * group's data is copied onto its joints under one daily report per welder and day. Joints with
 * full key data are then put into an open batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Model;
using Converter = BLL.Converter;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PreWeldReportMain : PageBase
    {
        /// <summary>
        /// ISO drawing ID of the last clicked tree leaf. It is kept in ViewState so that paging,
        /// sorting and audit postbacks query the same drawing, and it stays null until a leaf is
        /// clicked.
        /// </summary>
        public string IsoId
        {
            get
            {
                return (string)ViewState["IsoId"];
            }
            set
            {
                ViewState["IsoId"] = value;
            }
        }
        #region 加载
        /// <summary>
        /// Runs on first load only. It syncs the page-size list with the grid, fills the project
        /// list with the current user's projects, preselects the login project and builds the tree
        /// for it; postbacks skip this so the user's choices are kept.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                this.drpProject.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProject.DataBind();

                drpProject.SelectedValue = this.CurrUser.LoginProjectId;

                this.InitTreeMenu();
            }
        }
        #endregion
        #region 树Grid绑定

        #region 绑定树
        /// <summary>
        /// 绑定树
        /// </summary>
        private void InitTreeMenu()
        {
            // Rebuilds the whole tree for the project chosen in the drop-down. The root's ToolTip
            // "月份" is the marker BindNodes uses to choose its first level, so the two must stay
            // equal.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();    //添加父节点    
            rootNode.Text = "施工号-日期-管线号";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "月份";
            rootNode.Expanded = true;

            this.tvControlItem.Nodes.Add(rootNode);
            this.BindNodes(rootNode, this.drpProject.SelectedValue);
        }
        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="node"></param>
        private void BindNodes(TreeNode node, string projectId)
        {
            // Recurses on the ToolTip marker. The root gets one child per distinct weld date of
            // the project's unaudited records, and each date node gets one leaf per ISO drawing
            // with such records on that day. Leaves get no ToolTip, so the recursion stops there.
            if (node.ToolTip == "月份")
            {
                //获取日期
                var tsData = from x in Funs.DB.HJGL_BO_PreWeldReportMain
                             where x.ProjectId == projectId && x.AuditDate == null
                             orderby x.JOT_WeldDate descending
                             select x.JOT_WeldDate;
                var q = tsData.Distinct();
                foreach (var item in q)
                {
                    TreeNode newNode = new TreeNode();
                    // The yyyy-MM-dd text lets the date branch below compare it with CONVERT style
                    // 23, which yields the same form. The audit handler later parses the same text
                    // back into a date.
                    newNode.Text = string.Format("{0:yyyy-MM-dd}", item);
                    newNode.NodeID = item + "|" + node.NodeID;
                    newNode.ToolTip = "日期";

                    node.Nodes.Add(newNode);
                    this.BindNodes(newNode, projectId);
                }
            }
            else if (node.ToolTip == "日期")
            {
                // Matches the node's day while ignoring the time of day, and groups by drawing so
                // that each drawing appears once even when it has many unaudited joints that day.
                string strSql = @"SELECT iso.ISO_ID,iso.ISO_IsoNo FROM dbo.HJGL_BO_PreWeldReportMain weld
                                  LEFT JOIN dbo.HJGL_PW_JointInfo joint ON joint.JOT_ID = weld.JOT_ID
                                  LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = joint.ISO_ID
                                  WHERE weld.ProjectId=@ProjectId AND CONVERT(varchar(100), weld.JOT_WeldDate , 23)=@JOT_WeldDate
                                        AND weld.AuditDate IS null
                                  GROUP BY iso.ISO_ID,iso.ISO_IsoNo";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", projectId));
                listStr.Add(new SqlParameter("@JOT_WeldDate", node.Text));
                SqlParameter[] parameter = listStr.ToArray();
                // The project ID and the date text go in as parameters rather than being joined
                // into the SQL string.
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    TreeNode tpNode = new TreeNode();
                    tpNode.Text = tb.Rows[j]["ISO_IsoNo"].ToString();
                    tpNode.NodeID = tb.Rows[j]["ISO_ID"].ToString();
                    // Only leaves raise NodeCommand, and their NodeID is the ISO_ID that
                    // tvControlItem_NodeCommand copies into IsoId.
                    tpNode.EnableClickEvent = true;

                    node.Nodes.Add(tpNode);
                }
            }
        }
        #endregion

        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Stores the clicked drawing, then binds the grid only if the service finds a pre-weld
            // record for the selected project and this drawing; otherwise the grid keeps its
            // earlier rows.
            this.IsoId = this.tvControlItem.SelectedNodeID;
            if (this.IsoId != null)
            {
                var weldReport = BLL.HJGL_BO_PreWeldReportMainService.GetPreWeldReportMainByIsoId(this.drpProject.SelectedValue, this.IsoId);
                if (weldReport != null)
                {
                    this.BindGrid();
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Loads every pre-weld record whose joint belongs to IsoId, audited or not, and joins
            // in codes and names for display. WLO_CodeID values 'F' and 'S' map to display text,
            // and any other value maps to an empty string.
            string strSql = @"SELECT PreWeld.PreWeldReportId, 
                                     PreWeld.ProjectId, 
                                     PreWeld.JOT_ID, 
                                     PreWeld.JOT_WeldDate, 
                                     PreWeld.JOT_CellWelderID, 
                                     PreWeld.JOT_FloorWelderID, 
                                     (CASE PreWeld.WLO_CodeID WHEN 'F' THEN '现场安装' WHEN 'S' THEN '预制' ELSE '' END) AS WLO_Code, 
                                     PreWeld.JOT_JointAttribute, 
                                     PreWeld.JOT_Location, 
                                     PreWeld.JOT_Size, 
                                     PreWeld.JOT_Dia, 
                                     PreWeld.JOT_Sch, 
                                     PreWeld.WME_ID, 
                                     PreWeld.JOT_WeldMat, 
                                     PreWeld.JOT_WeldSilk, 
                                     PreWeld.JOT_Remark, 
                                     PreWeld.AttachUrl, 
                                     PreWeld.WelderHardMan, 
                                     PreWeld.AuditMan, 
                                     PreWeld.AuditDate,
                                     Project.ProjectCode,
                                     JointInfo.JOT_JointNo,
                                     CellWelder.WED_Code AS CellWelderCode,
                                     FloorWelder.WED_Code AS FloorWelderCode,
                                     WeldMethod.WME_Name AS WeldMethod,
                                     WeldMaterial.WMT_MatName AS WeldMat,
                                     WeldMaterial2.WMT_MatName AS WeldSilk,
                                     User1.UserName AS WelderHardManName,
                                     User2.UserName AS AuditManName 
                                  FROM dbo.HJGL_BO_PreWeldReportMain AS PreWeld
                                  LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId=PreWeld.ProjectId
                                  LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID=PreWeld.JOT_ID
                                  LEFT JOIN dbo.HJGL_PW_IsoInfo AS iso ON iso.ISO_ID=JointInfo.ISO_ID
                                  LEFT JOIN dbo.HJGL_BS_Welder AS CellWelder ON CellWelder.WED_ID=PreWeld.JOT_CellWelderID
                                  LEFT JOIN dbo.HJGL_BS_Welder AS FloorWelder ON FloorWelder.WED_ID=PreWeld.JOT_FloorWelderID
                                  LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID=PreWeld.WME_ID
                                  LEFT JOIN dbo.HJGL_BS_WeldMaterial AS WeldMaterial ON WeldMaterial.WMT_ID=PreWeld.JOT_WeldMat
                                  LEFT JOIN dbo.HJGL_BS_WeldMaterial AS WeldMaterial2 ON WeldMaterial2.WMT_ID=PreWeld.JOT_WeldSilk
                                  LEFT JOIN dbo.Sys_User AS User1 ON User1.UserId=PreWeld.WelderHardMan
                                  LEFT JOIN dbo.Sys_User AS User2 ON User2.UserId = PreWeld.AuditMan
                                  WHERE iso.ISO_ID=@ISO_ID";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ISO_ID", this.IsoId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table1 = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount holds the unfiltered row count, set before GetFilteredTable narrows the
            // table by the grid's filters and GetPagedDataTable cuts out the page to show.
            Grid1.RecordCount = table1.Rows.Count;
            table1 = GetFilteredTable(Grid1.FilteredData, table1);
            DataTable tb = GetPagedDataTable(Grid1, table1);
            
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序、 改变每页记录数
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // Paging, sorting and page-size changes each store the new grid setting and then
            // re-run BindGrid, which queries the database again for IsoId.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the chosen page size is not numeric.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion
        protected void drpProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the new project. IsoId and the grid rows still refer to the
            // previous drawing until another leaf is clicked.
            this.InitTreeMenu();
        }

        /// <summary>
        /// 审核按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e)
        {
            // The audit permission check uses the project picked in the dropdown.
            if (BLL.CommonService.GetAllButtonPowerList(this.drpProject.SelectedValue, this.CurrUser.UserId, "AC69CD82-74FC-4561-8BC4-58A920348765", "审核"))
            {
                // Row IDs are the PreWeldReportId keys of the selected grid rows. With none
                // selected, the audit stops before writing anything.
                string[] ids = this.Grid1.SelectedRowIDArray;
                if (ids.Length == 0)
                {
                    ShowNotify("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // The record whose audit fields are set below comes from the first selected row. Each
                // cell welder of the selected rows gets its rows' joints in a daily report of its own.
                var getPreWeldReport = BLL.HJGL_BO_PreWeldReportMainService.GetPreWeldReportMainById(ids[0]);
                // Loads each selected record to read its cell welder and keeps each welder ID
                // once, so rows of the same welder share one daily report. For example, rows A and
                // B by welder W1 and row C by W2 give two passes, one for W1 and one for W2.
                foreach (var weldId in ids.Select(x => BLL.HJGL_BO_PreWeldReportMainService.GetPreWeldReportMainById(x).JOT_CellWelderID).Distinct().ToList())
                {
                    var selectProject = this.drpProject.SelectedValue;
                    // The date is the text of the selected node's parent, which is the date node
                    // in yyyy-MM-dd form when a drawing leaf is selected.
                    var selectDate = this.tvControlItem.SelectedNode.ParentNode.Text;
                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(this.IsoId);
                    var welder = BLL.HJGL_PersonManageService.GetWelderByWenId(weldId);
                    var projectCode = BLL.Base_ProjectService.GetProjectCode(selectProject);

                    string newReportId = string.Empty;

                    // Looks up the welder's daily report for this project and day. An empty result
                    // means none exists yet, so one is created here and later audits for the same
                    // welder and day reuse it.
                    var getWeldReport = BLL.HJGL_WeldReportService.GetDailyReportByWelder(weldId, Convert.ToDateTime(selectDate), selectProject);
                    if (string.IsNullOrEmpty(getWeldReport))
                    {
                        HJGL_BO_WeldReportMain newReport = new HJGL_BO_WeldReportMain();
                        newReport.ProjectId = selectProject;
                        // Report numbers come from the stored procedure, per project, with the
                        // prefix built from the project code and the welder code. For example,
                        // project code P1 and welder code W01 give the prefix "P1-W01-".
                        string prefix = projectCode + "-" + welder.WED_Code + "-";
                        string code = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_BO_WeldReportMain", "JOT_DailyReportNo",  selectProject, prefix);
                        newReport.JOT_DailyReportNo = code;
                        if (!string.IsNullOrEmpty(iso.BSU_ID))
                        {
                            newReport.BSU_ID = iso.BSU_ID;
                        }
                        // Falls back to the current time only when Funs.GetNewDateTime cannot
                        // parse the date text.
                        DateTime? date = Funs.GetNewDateTime(selectDate);
                        if (date.HasValue)
                        {
                            newReport.JOT_WeldDate = date.Value;
                        }
                        else
                        {
                            newReport.JOT_WeldDate = DateTime.Now;
                        }
                        newReport.CHT_Tabler = this.CurrUser.UserId;
                        newReport.CHT_TableDate = DateTime.Now;
                        // The new report's ID is kept in newReportId so that the joints below
                        // point to it.
                        newReportId = SQLHelper.GetNewID(typeof(HJGL_BO_WeldReportMain));
                        newReport.DReportID = newReportId;
                        BLL.HJGL_WeldReportService.AddWeldReport(newReport);
                    }
                    else
                    {
                        newReportId = getWeldReport;
                    }
                
                    // Walks the grid rows and handles only those whose key is among the selected
                    // IDs; rows of other welders are left for their own pass.
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        //获取焊口信息
                        string id = Grid1.Rows[i].DataKeys[0].ToString();
                        if (ids.Contains(id))
                        {
                            var getPrweldInfo = BLL.HJGL_BO_PreWeldReportMainService.GetPreWeldReportMainById(id);
                            // A row of another welder goes into that welder's report.
                            if (getPrweldInfo.JOT_CellWelderID != weldId)
                            {
                                continue;
                            }
                            var oldJointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(getPrweldInfo.JOT_ID);

                            // Overwrites the joint's report ID, status, welders, location code,
                            // done diameter, attribute, location and method with the record's
                            // values. SCH, weld material and wire are copied only when the record
                            // has a value, so empty fields keep the joint's values.
                            oldJointInfo.DReportID = newReportId;
                            oldJointInfo.JOT_JointStatus = "100";
                            oldJointInfo.JOT_CellWelder = getPrweldInfo.JOT_CellWelderID;
                            oldJointInfo.JOT_FloorWelder = getPrweldInfo.JOT_FloorWelderID;
                            oldJointInfo.WLO_Code = getPrweldInfo.WLO_CodeID;
                            oldJointInfo.JOT_DoneDin = getPrweldInfo.JOT_Dia;
                            oldJointInfo.JOT_JointAttribute = getPrweldInfo.JOT_JointAttribute;
                            oldJointInfo.JOT_Location = getPrweldInfo.JOT_Location;
                            if (getPrweldInfo.JOT_Sch.HasValue)
                            {
                                oldJointInfo.JOT_Sch = getPrweldInfo.JOT_Sch.Value.ToString();
                            }
                            oldJointInfo.WME_ID = getPrweldInfo.WME_ID;
                            if (!string.IsNullOrEmpty(getPrweldInfo.JOT_WeldMat))
                            {
                                oldJointInfo.JOT_WeldMat = getPrweldInfo.JOT_WeldMat;
                            }
                            if (!string.IsNullOrEmpty(getPrweldInfo.JOT_WeldSilk))
                            {
                                oldJointInfo.JOT_WeldSilk = getPrweldInfo.JOT_WeldSilk;
                            }
                            // JOT_Size is derived from the joint's own JOT_Dia through
                            // GetSizeByDia. A non-null size also replaces the JOT_DoneDin just
                            // copied from the record; a null size leaves both unchanged.
                            if (oldJointInfo.JOT_Dia != null)
                            {
                                decimal? size = HJGL_ControlService.GetSizeByDia((decimal)oldJointInfo.JOT_Dia);
                                if (size != null)
                                {
                                    oldJointInfo.JOT_Size = size;
                                    oldJointInfo.JOT_DoneDin = size;
                                }
                            }
                            // The description is built only when both diameter and SCH are
                            // present. For example, diameter 89 and SCH "6" give "Φ89×6".
                            if (oldJointInfo.JOT_Dia != null && !string.IsNullOrEmpty(oldJointInfo.JOT_Sch))
                            {
                                oldJointInfo.JOT_JointDesc = "Φ" + oldJointInfo.JOT_Dia.Value.ToString() + "×" + oldJointInfo.JOT_Sch;
                            }
                            // The joint is saved before the record is marked audited.
                            // UpdateJointNoAddG receives the joint's attribute together with "增加".
                            BLL.HJGL_PW_JointInfoService.UpdateJointInfoByDReport(oldJointInfo);
                            BLL.HJGL_PW_JointInfoService.UpdateJointNoAddG(oldJointInfo.JOT_ID, oldJointInfo.JOT_JointAttribute, "增加");
                            // Marks this record audited, so the date and drawing queries of the
                            // tree no longer return it.
                            getPrweldInfo.AuditDate = DateTime.Now;
                            getPrweldInfo.AuditMan = this.CurrUser.UserId;
                            BLL.HJGL_BO_PreWeldReportMainService.UpdatePreWeldReport(getPrweldInfo);

                            #region 生成批号
                            // A joint goes into a batch only when the installation, both welders,
                            // ISC_ID, NDTR_ID, ISO_Executive, JOTY_ID and STE_ID are all filled;
                            // otherwise no batch is touched.
                            if (oldJointInfo != null
                                    && !string.IsNullOrEmpty(oldJointInfo.InstallationId)
                                    && !string.IsNullOrEmpty(getPrweldInfo.JOT_CellWelderID)
                                    && !string.IsNullOrEmpty(getPrweldInfo.JOT_FloorWelderID)
                                    && !string.IsNullOrEmpty(iso.ISC_ID)
                                    && !string.IsNullOrEmpty(oldJointInfo.NDTR_ID)
                                    && !string.IsNullOrEmpty(iso.ISO_Executive)
                                    && !string.IsNullOrEmpty(oldJointInfo.JOTY_ID)
                                    && !string.IsNullOrEmpty(iso.STE_ID))
                            {
                                // An open batch has BatchIsClosed null or false, and its project,
                                // installation, ISC_ID, STE_ID, standard, JOTY_ID, NDTR_ID and
                                // IsSpecial all equal the joint's. If none exists, a new one is
                                // made from these values with a flow code and today's date;
                                // otherwise the first match is used.
                                var batch = from x in Funs.DB.HJGL_BO_Batch
                                            where x.ProjectId == iso.ProjectId && x.InstallationId == oldJointInfo.InstallationId
                                            && x.ISC_ID == iso.ISC_ID && x.STE_ID == iso.STE_ID && x.ExecStandardId == iso.ISO_Executive
                                            && x.JOTY_ID == oldJointInfo.JOTY_ID && x.NDTR_ID == oldJointInfo.NDTR_ID && x.IsSpecial == oldJointInfo.IsSpecial
                                            && (x.BatchIsClosed == null || x.BatchIsClosed == false)
                                            select x;
                                string newBatchId = string.Empty;
                                if (batch.Count() == 0)
                                {
                                    HJGL_BO_Batch newBatch = new HJGL_BO_Batch();
                                    newBatch.BatchId = SQLHelper.GetNewID(typeof(HJGL_BO_Batch));
                                    newBatchId = newBatch.BatchId;
                                    newBatch.BatchCode = SQLHelper.RunProcFlowCode("SpGetFlowCode", "dbo.HJGL_BO_Batch", "BatchCode", iso.ProjectId);
                                    newBatch.ProjectId = iso.ProjectId;
                                    newBatch.InstallationId = oldJointInfo.InstallationId;
                                    newBatch.ISC_ID = iso.ISC_ID;
                                    newBatch.STE_ID = iso.STE_ID;
                                    newBatch.ExecStandardId = iso.ISO_Executive;
                                    newBatch.JOTY_ID = oldJointInfo.JOTY_ID;
                                    newBatch.NDTR_ID = oldJointInfo.NDTR_ID;
                                    newBatch.IsSpecial = oldJointInfo.IsSpecial;
                                    newBatch.BatchStartDate = DateTime.Now.Date;
                                    BLL.HJGL_BO_BatchService.AddBatch(newBatch);
                                }
                                else
                                {
                                    newBatchId = batch.First().BatchId;
                                }

                                // A joint that already has a batch detail row is not added again,
                                // so auditing it again does not put it in a second batch through
                                // this path.
                                var BatchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(getPrweldInfo.JOT_ID);
                                if (BatchDetail == null)
                                {
                                    HJGL_BO_BatchDetail newBatchDetail = new HJGL_BO_BatchDetail();
                                    newBatchDetail.BatchDetailId = SQLHelper.GetNewID(typeof(HJGL_BO_BatchDetail));
                                    newBatchDetail.BatchId = newBatchId;
                                    newBatchDetail.ISO_ID = oldJointInfo.ISO_ID;
                                    newBatchDetail.JOT_ID = getPrweldInfo.JOT_ID;
                                    Funs.DB.HJGL_BO_BatchDetail.InsertOnSubmit(newBatchDetail);
                                    Funs.DB.SubmitChanges();
                                }
                            }
                            #endregion
                        }
                    }
                }
                // Each processed pre-weld record gets AuditDate and AuditMan. The tree
                // hides a record only once it is audited.
                getPreWeldReport.AuditDate = DateTime.Now;
                getPreWeldReport.AuditMan = this.CurrUser.UserId;
                BLL.HJGL_BO_PreWeldReportMainService.UpdatePreWeldReport(getPreWeldReport);
                ShowNotify("审核成功，已生成日报！", MessageBoxIcon.Warning);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        private string WeldReportSubmit(string strJson)
        {
            string strJsonTest = @" {""strJson"":[{""repairItemRecordId"":""11453947-0da6-4af9-bc55-c68de0fbc4b3"",""currUser"":""650fd834-5035-4a3f-babc-c5ba7c3586ad"",""weldDate"":""2018-07-12"",""optWelder"":""af71028d-aac5-4ecb-8a68-c4d2be0e4564"",""isHotHandle"":""false"",""finishWelding"":""true""}]}";
            string currUser = string.Empty;
            JObject job = JObject.Parse(strJsonTest);
            JArray jarry = JArray.Parse(job["strJson"].ToString());
            foreach (var subJson in jarry)
            {
                string repairId = subJson["repairItemRecordId"].ToString();
                currUser = subJson["currUser"].ToString();
                DateTime weldDate = Convert.ToDateTime(subJson["weldDate"].ToString());
                string optWelder = subJson["optWelder"].ToString();
                bool isHotHandle = Convert.ToBoolean(subJson["isHotHandle"].ToString());
            }
            return null;
        }
    }
}
