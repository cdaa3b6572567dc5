/*
 * Records welding progress for a web or mobile client through SOAP methods that take JSON strings
 * and return Chinese message strings. The main path is a joint's daily weld report
 * (WeldReportSubmit), which also places the joint in an open inspection batch. Batch rows then get
 * NDT trust orders (GeneratingOrderSubmit), later rounds (AgainGeneratingSubmit) or cancellations
 * (CancelGeneratingSubmit). Repair welds run through RepairRecordSubmit, with optional
 * heat-treatment trusts, and RepairRecordTrustSubmit. The database methods go through Funs.DB and
 * static BLL services and keep no instance state. AgainGeneratingSubmit refuses to run until
 * GeneratingOrderSubmit has made a trust for the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using BLL;
using Model;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization.Json;

namespace FineUIPro.Web
{
    /// <summary>
    /// WebService1 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WebService1 : System.Web.Services.WebService
    {

        /// <summary>
        /// Fixed-text method that reads no data, so callers can use it to check that the service
        /// answers at all.
        /// </summary>
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        #region 测试方法
        /// <summary>
        /// Plain int addition; outside a checked context an overflow wraps, so int.MaxValue + 1
        /// returns int.MinValue rather than throwing.
        /// </summary>
        [WebMethod(Description = "求和方法")]
        public int sum(int a, int b)
        {
            return a + b;
        }

        [WebMethod(Description = "项目焊工")]
        public string welderListToJson(string projectId)
        {
            List<Project_Welder> welderList = new List<Project_Welder>();
            welderList = Project_WelderService.GetProjectWelder(projectId);
            DataContractJsonSerializer json = new DataContractJsonSerializer(welderList.GetType());
            string szJson = "";
            // The project's welder rows from Project_WelderService go straight to
            // JsonHelper.ListToJson, and that JSON text is the whole response.
            return JsonHelper.ListToJson(welderList);
        }

        [WebMethod(Description = "获取项目焊工")]
        public string[] welderList(string projectId)
        {
            // Each project welder row only supplies WED_ID; code and name come from the welder
            // record looked up below.
            List<Project_Welder> welderList = Project_WelderService.GetProjectWelder(projectId);
            string[] welders = new string[welderList.Count()];
            List<string> welderTempList = new List<string>();
            foreach (var item in welderList)
            {
                var welderInfo = HJGL_PersonManageService.GetWelderByWenId(item.WED_ID);
                // Code and name are joined with no separator, so code "H012" and name "ABC" become
                // the single entry "H012ABC"; the order follows the service's list.
                welderTempList.Add(welderInfo.WED_Code + welderInfo.WED_Name);
            }
            // The array returned is built from the list, one entry per project welder row, and may
            // be empty if the project has none.
            welders = welderTempList.ToArray();
            return welders;
        }

        [WebMethod(Description = "hello")]
        public string pHelloWorld(string projectId)
        {
            // Echo of the argument followed by two spaces, e.g. "P1" gives "P1  Hello World"; a
            // null argument concatenates as empty, giving "  Hello World".
            return projectId + "  Hello World";
        }
        #endregion

        #region 预提交日报

        /// <summary>
        /// 预提交日报
        /// </summary>
        /// <param name="jotId"></param>
        /// <returns></returns>
        [WebMethod(Description = "日报预提交")]
        public string InsertPreWeldReportMain(string jotId)
        {
            try
            {
                // The joint is loaded only to copy its ProjectId onto the new pre-report row.
                var newJointInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(jotId);
                Model.HJGL_BO_PreWeldReportMain newMainReport = new Model.HJGL_BO_PreWeldReportMain();
                // The row gets a fresh key from SQLHelper.GetNewID for the pre-report table, so
                // repeated calls for the same joint add separate rows.
                newMainReport.PreWeldReportId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_PreWeldReportMain)); ;
                newMainReport.ProjectId = newJointInfo.ProjectId;
                newMainReport.JOT_ID = jotId;
                // The weld date is the server's current date and time at the call, not a date
                // chosen by the client.
                newMainReport.JOT_WeldDate = DateTime.Now;
                // InsertOnSubmit only queues the row in the data context; SubmitChanges on the
                // next line is what writes it, so both calls are needed.
                Funs.DB.HJGL_BO_PreWeldReportMain.InsertOnSubmit(newMainReport);
                Funs.DB.SubmitChanges();
                return "日报预提交成功！";
            }
            catch (Exception e)
            {
                // Any exception from the lookup or the insert ends up here; its details are
                // discarded and the caller only sees the fixed failure text.
                return "日报预提交失败！";
            }
        }
        #endregion

        #region 焊接日报提交
        /// <summary>
        /// 焊接日报提交
        /// </summary>
        /// <param name="strJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "焊接日报提交")]
        public string WeldReportSubmit(string strJson)
        {
            //用于返回提交信息
            string returnStr = string.Empty;
            // Parsing runs outside any try block, so malformed JSON or a missing key escapes as a
            // SOAP fault. Each key below must be present: the JObject indexer returns null for an
            // absent key and ToString then throws. An explicit JSON null reads as an empty string.
            JObject json = JObject.Parse(strJson);
            string jotId = json["jotId"].ToString();//焊口Id
            string jot_FloorWelderID = json["jot_FloorWelderID"].ToString();//地面焊工
            string jot_CellWelderID = json["jot_CellWelderID"].ToString();//组对焊工
            string jot_WeldDate = json["jot_WeldDate"].ToString();//焊接日期
            string wlo_CodeID = json["wlo_CodeID"].ToString();//焊材
            string jot_DoneDin = json["jot_DoneDin"].ToString();//胴径
            string jot_JointAttribute = json["jot_JointAttribute"].ToString();//焊缝材质
            string jot_Location = json["jot_Location"].ToString();//焊缝位置
            string jot_Sch = json["jot_Sch"].ToString();//壁厚
            string wme_ID = json["wme_ID"].ToString();//焊接类型
            string jot_WeldMat = json["jot_WeldMat"].ToString();//焊丝牌号
            string jot_WeldSilk = json["jot_WeldSilk"].ToString();//焊剂牌号
            // currUser is stored as the report's tabler only when a new daily report is created
            // below.
            string currUser = json["currUser"].ToString();//当前用户
            #region 更新JointInfo表信息
            // The joint is loaded first because its ProjectId and ISO_ID drive every lookup that
            // follows.
            Model.HJGL_PW_JointInfo newJointInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(jotId);
            // Looks for a daily report by cell welder, weld date and project. The date is
            // converted before the welder check at 127, so an empty or unparseable jot_WeldDate
            // throws a FormatException even when no welder was chosen.
            string reportId = HJGL_WeldReportService.GetDailyReportByWelder(jot_CellWelderID, Convert.ToDateTime(jot_WeldDate), newJointInfo.ProjectId);
            // The drawing (iso) record supplies the batching keys (ISC_ID, STE_ID, ISO_Executive)
            // and the report's BSU_ID.
            Model.HJGL_PW_IsoInfo isoInfo = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(newJointInfo.ISO_ID);
            // The project is read from the iso record's ProjectId; it is only used for the daily
            // report number prefix at 175.
            Model.Base_Project project = Base_ProjectService.GetProjectByProjectId(isoInfo.ProjectId);
            // Both welders are required. If either is empty nothing is changed and the reply is
            // the select-welder message at 251.
            if (!string.IsNullOrEmpty(jot_CellWelderID) && !string.IsNullOrEmpty(jot_FloorWelderID))
            {
                // The cell welder's record is loaded for its WED_Code, which becomes part of a new
                // daily report's number.
                Model.HJGL_BS_Welder weldCode = HJGL_PersonManageService.GetWelderByWenId(jot_CellWelderID);
                newJointInfo.JOT_JointStatus = "100";//更新状态为完成
                newJointInfo.JOT_CellWelder = jot_CellWelderID;//组对
                newJointInfo.JOT_FloorWelder = jot_FloorWelderID;// 焊工
                newJointInfo.WLO_Code = wlo_CodeID;//焊材
                // DoneDin is parsed only when sent; Convert.ToDecimal uses the current culture and
                // throws on text that is not a number.
                if (!string.IsNullOrEmpty(jot_DoneDin))
                {
                    newJointInfo.JOT_DoneDin = Convert.ToDecimal(jot_DoneDin);//胴径
                }
                newJointInfo.JOT_JointAttribute = jot_JointAttribute;//焊缝属性
                newJointInfo.JOT_Location = jot_Location;//焊缝位置
                newJointInfo.JOT_Sch = jot_Sch;//壁厚
                newJointInfo.WME_ID = wme_ID;//焊接类型
                // Blank weld wire and flux values leave the joint's stored values unchanged
                // instead of clearing them.
                if (!string.IsNullOrEmpty(jot_WeldMat))
                {
                    newJointInfo.JOT_WeldMat = jot_WeldMat;//焊丝
                }
                if (!string.IsNullOrEmpty(jot_WeldSilk))
                {
                    newJointInfo.JOT_WeldSilk = jot_WeldSilk;//焊剂
                }
                // When the joint has a stored diameter, the size looked up from it replaces both
                // JOT_Size and JOT_DoneDin. Any DoneDin sent in the request at 136 is then
                // overwritten whenever GetSizeByDia returns a value.
                if (newJointInfo.JOT_Dia != null)//根据口径获取寸径
                {
                    decimal? dt = HJGL_ControlService.GetSizeByDia((decimal)newJointInfo.JOT_Dia);
                    if (dt != null)
                    {
                        newJointInfo.JOT_Size = dt;
                        newJointInfo.JOT_DoneDin = dt;
                    }


                }
                // JOT_Sch was just set from jot_Sch at 140, so this check tests the request value.
                // With stored diameter 89 and jot_Sch "5" the text is "Φ89×5"; a decimal stored
                // with scale, such as 89.00, prints as "Φ89.00×5".
                if (newJointInfo.JOT_Dia != null && !string.IsNullOrEmpty(newJointInfo.JOT_Sch))
                {
                    newJointInfo.JOT_JointDesc = "Φ" + newJointInfo.JOT_Dia.Value.ToString() + "×" + jot_Sch;
                }

                // A daily report for the same cell welder, date and project is reused, so several
                // joints welded that day share one report.
                if (!string.IsNullOrEmpty(reportId))
                {
                    newJointInfo.DReportID = reportId;
                }
                else
                {
                    #region 产生日报
                    // No report exists yet for this welder and date, so one is created and its ID
                    // is linked to the joint at 189.
                    Model.HJGL_BO_WeldReportMain newReport = new Model.HJGL_BO_WeldReportMain();
                    newReport.ProjectId = newJointInfo.ProjectId;
                    // Number prefix is project code, welder code and dashes, e.g. project "P01"
                    // and welder "W05" give "P01-W05-". The stored procedure receives it with the
                    // table, column and project and returns the report number.
                    string codeStr = project.ProjectCode + "-" + weldCode.WED_Code + "-";
                    var DailyReportNO = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_BO_WeldReportMain", "JOT_DailyReportNo", newJointInfo.ProjectId, codeStr);
                    newReport.JOT_DailyReportNo = DailyReportNO;
                    // BSU_ID is copied only when the iso record has one; otherwise the field is
                    // left unset.
                    if (!string.IsNullOrEmpty(isoInfo.BSU_ID))
                    {
                        newReport.BSU_ID = isoInfo.BSU_ID;
                    }
                    // The report carries the client's weld date, while the table date is the
                    // server's current date with the time cut off.
                    newReport.JOT_WeldDate = Convert.ToDateTime(jot_WeldDate);
                    newReport.CHT_Tabler = currUser;
                    newReport.CHT_TableDate = DateTime.Now.Date;
                    // The ID is created here rather than inside AddWeldReport because the joint
                    // needs the same value at 189.
                    string DReportId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_WeldReportMain));
                    newReport.DReportID = DReportId;
                    // The new report is saved through the service before the joint update below,
                    // as a separate call.
                    HJGL_WeldReportService.AddWeldReport(newReport);
                    #endregion
                    newJointInfo.DReportID = DReportId;
                }

                //更新日报信息
                HJGL_PW_JointInfoService.UpdateJointInfoByDReport(newJointInfo);
                //当焊口类型为固定口(G)时增加口数信息
                HJGL_PW_JointInfoService.UpdateJointNoAddG(newJointInfo.JOT_ID, newJointInfo.JOT_JointAttribute, "增加");
                #endregion
                #region 组批条件不为空时，组批 ，ISC_ID,STE_ID,ExecStandardId,JOTY_ID,NDTR_ID
                // Every batching key must be non-empty. If installation, ISC, NDT rate, executive
                // standard, joint type or STE is missing, the joint stays reported but is not
                // batched, and the reply at 244 says the batching conditions are empty.
                if (newJointInfo != null && !string.IsNullOrEmpty(newJointInfo.InstallationId) && !string.IsNullOrEmpty(jot_CellWelderID) && !string.IsNullOrEmpty(jot_FloorWelderID) && !string.IsNullOrEmpty(isoInfo.ISC_ID) && !string.IsNullOrEmpty(newJointInfo.NDTR_ID) && !string.IsNullOrEmpty(isoInfo.ISO_Executive) && !string.IsNullOrEmpty(newJointInfo.JOTY_ID) && !string.IsNullOrEmpty(isoInfo.STE_ID))
                {
                    // Matches an open batch (BatchIsClosed null or false) with the same project,
                    // installation, ISC, STE, standard, joint type, NDT rate and special flag. The
                    // query is deferred, so it runs at both 207 and 227.
                    var batch = (from x in Funs.DB.HJGL_BO_Batch
                                 where x.ProjectId == isoInfo.ProjectId && x.InstallationId == newJointInfo.InstallationId && x.ISC_ID == isoInfo.ISC_ID && x.STE_ID == isoInfo.STE_ID && x.ExecStandardId == isoInfo.ISO_Executive
                                 && x.JOTY_ID == newJointInfo.JOTY_ID
                                 && x.NDTR_ID == newJointInfo.NDTR_ID && x.IsSpecial == newJointInfo.IsSpecial
                                 && (x.BatchIsClosed == null || x.BatchIsClosed == false)
                                 select x);
                    string batchId = string.Empty;
                    // With no matching open batch a new one is made from this joint's keys;
                    // otherwise the first row returned at 227 is used, in no specified order if
                    // several match.
                    if (batch.Count() == 0)
                    {
                        Model.HJGL_BO_Batch newBatch = new Model.HJGL_BO_Batch();
                        newBatch.BatchId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_Batch));
                        batchId = newBatch.BatchId;
                        //批次号
                        newBatch.BatchCode = SQLHelper.RunProcFlowCode("SpGetFlowCode", "dbo.HJGL_BO_Batch", "BatchCode", isoInfo.ProjectId);
                        newBatch.ProjectId = isoInfo.ProjectId;
                        newBatch.InstallationId = newJointInfo.InstallationId;
                        newBatch.ISC_ID = isoInfo.ISC_ID;
                        newBatch.STE_ID = isoInfo.STE_ID;
                        newBatch.ExecStandardId = isoInfo.ISO_Executive;//执行标准
                        newBatch.JOTY_ID = newJointInfo.JOTY_ID;
                        newBatch.NDTR_ID = newJointInfo.NDTR_ID;
                        newBatch.IsSpecial = newJointInfo.IsSpecial;
                        // A new batch's start date is the server's date with the time cut off.
                        newBatch.BatchStartDate = DateTime.Now.Date;
                        HJGL_BO_BatchService.AddBatch(newBatch);
                    }
                    else
                    {
                        batchId = batch.First().BatchId;
                    }
                    // A joint that already has a batch detail is not added again, so resubmitting
                    // the report creates no duplicate row. The existing detail stays in its old
                    // batch even if batchId now points elsewhere.
                    var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailByJotId(jotId);
                    if (batchDetail == null)
                    {
                        Model.HJGL_BO_BatchDetail newBatchDetail = new Model.HJGL_BO_BatchDetail();
                        newBatchDetail.BatchDetailId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_BatchDetail));
                        newBatchDetail.BatchId = batchId;
                        newBatchDetail.ISO_ID = newJointInfo.ISO_ID;
                        newBatchDetail.JOT_ID = jotId;
                        // The detail row is inserted through Funs.DB directly and written at once
                        // by SubmitChanges.
                        Funs.DB.HJGL_BO_BatchDetail.InsertOnSubmit(newBatchDetail);
                        Funs.DB.SubmitChanges();
                    }
                    // The success text names the joint by JOT_JointNo and is sent whether the
                    // detail was new or already existed.
                    returnStr = "焊口【" + newJointInfo.JOT_JointNo + "】焊接日报提交成功！";
                }
                else
                {
                    returnStr = "焊口【" + newJointInfo.JOT_JointNo + "】组批条件不能为空！";
                }

                #endregion
            }
            else
            {
                returnStr = "请选择焊工！";
            }
            // Exactly one of three messages is returned: success, batching keys empty, or no
            // welder chosen.
            return returnStr;
        }
        #endregion

        #region 返修记录提交
        /// <summary>
        /// 返修记录提交
        /// </summary>
        /// <param name="strJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "返修记录提交")]
        public string RepairRecordSubmit(string strJson)
        {
            // The outer object carries the rows under the key "strJson". ToString on that token
            // gives JSON text that JArray.Parse reads back as the row array.
            string returnStr = string.Empty;
            JObject json = JObject.Parse(strJson);
            // Parsing runs before the try block, so malformed JSON escapes as a SOAP fault instead
            // of becoming the reply text.
            JArray array = JArray.Parse(json["strJson"].ToString());
            try
            {
                // Rows are handled one by one with no transaction in this method. An exception on
                // a later row stops the loop and returns ex.Message, but service calls already
                // made for earlier rows are not undone here.
                foreach (JToken token in array)
                {
                    // 返修记录Id                        
                    string repairItemRecordId = token["repairItemRecordId"].ToString();
                    // 是否热处理
                    string isHotHandle = token["isHotHandle"].ToString();
                    // 焊工                        
                    string optWelder = token["optWelder"].ToString();
                    // 焊接日期                        
                    string weldDate = token["weldDate"].ToString();
                    // 当前用户                       
                    string currUser = token["currUser"].ToString();
                    // The user is looked up per row; a null result only skips setting
                    // ConstructionPerson at 365.
                    Model.Sys_User currUserInfo = Sys_UserService.GetUsersByUserId(currUser);

                    // Record ID, welder and date are all required. A row missing one is skipped,
                    // but its error text is kept and becomes the final reply at 375.
                    if (!string.IsNullOrEmpty(repairItemRecordId) && !string.IsNullOrEmpty(optWelder) && !string.IsNullOrEmpty(weldDate))
                    {
                        // Deferred query over all heat-treatment trust items; it only serves as
                        // the source of the join below and is not run by itself.
                        var heatInfo = from x in Funs.DB.HJGL_CH_HotProessTrustItem select x;
                        // The repair record supplies the joint, ISO, project and RepairMark used
                        // by the heat-treatment branch.
                        var rInfo = HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId);
                        var jotInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(rInfo.JOT_ID);
                        //已提交
                        rInfo.IsWeld = true;
                        // 收当前选中的修复记录中的JotId下是否已存在生成过热处理委托信息
                        if (Convert.ToBoolean(isHotHandle))
                        {
                            // Runs only when isHotHandle converts to true. Convert.ToBoolean
                            // accepts "true" or "false" in any case, and text such as "1" throws.
                            // The query finds the latest trust item for this joint linked to a
                            // repair record with the same RepairMark; if one exists, no new trust
                            // is made.
                            var info = (from x in heatInfo
                                        join y in Funs.DB.HJGL_CH_RepairItemRecord on x.TrustItemID equals y.RepairItemRecordId
                                        where x.JOT_ID == rInfo.JOT_ID && y.RepairMark == rInfo.RepairMark
                                        orderby x.TrustDate descending
                                        select x).FirstOrDefault();
                            // 如果不存在
                            if (info == null)
                            {
                                #region 生成委托单
                                // The joint's ProessTypes list decides whether a trust is created
                                // at all; an empty value creates nothing.
                                var jotInfo1 = HJGL_PW_JointInfoService.GetJointInfoByJotID(rInfo.JOT_ID);
                                var isoInfo = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(rInfo.ISO_ID);
                                var project = Base_ProjectService.GetProjectByProjectId(rInfo.ProjectId);
                                if (!string.IsNullOrEmpty(jotInfo1.ProessTypes))
                                {
                                    // Process types are separated by '|', so "1|4" yields two
                                    // entries and two trust items below.
                                    string[] proessTypesArray = jotInfo1.ProessTypes.Split('|');
                                    Model.HJGL_CH_HotProessTrust newTrustInfo = new Model.HJGL_CH_HotProessTrust();
                                    newTrustInfo.HotProessTrustId = SQLHelper.GetNewID(typeof(Model.Base_Project));
                                    newTrustInfo.ProjectId = rInfo.ProjectId;
                                    // The code prefix is the project code, the current month and
                                    // day as four digits (MMdd), and "-R-". The
                                    // SpGetNewCode2ByProjectId procedure receives it with the
                                    // table and column and returns the trust code.
                                    newTrustInfo.HotProessTrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectId", "dbo.HJGL_CH_HotProessTrust", "HotProessTrustCode", rInfo.ProjectId, Base_ProjectService.GetProjectCode(rInfo.ProjectId) + "-" + string.Format("{0:MMdd}", DateTime.Now) + "-R-");
                                    newTrustInfo.ProjectName = project.ProjectName;
                                    newTrustInfo.ConstructionNo = project.ProjectCode;
                                    newTrustInfo.TrustUnitId = isoInfo.BSU_ID;
                                    newTrustInfo.TrstManId = currUser;
                                    // This branch always sets TrustType to "2" for trusts created
                                    // from repair records.
                                    newTrustInfo.TrustType = "2";
                                    // The header is added before its items so each item can carry
                                    // its HotProessTrustId.
                                    HJGL_CH_HotProessTrustService.AddCH_HotProessTrust(newTrustInfo);
                                    // One trust item per process type. Each points back to the
                                    // repair record through TrustItemID, which is the link the
                                    // join at 295 uses to detect an existing trust.
                                    foreach (var item in proessTypesArray)
                                    {
                                        Model.HJGL_CH_HotProessTrustItem newTrustItem = new Model.HJGL_CH_HotProessTrustItem();
                                        newTrustItem.HotProessTrustId = newTrustInfo.HotProessTrustId;
                                        newTrustItem.JOT_ID = rInfo.JOT_ID;
                                        newTrustItem.ProessTypes = item;
                                        newTrustItem.TrustDate = DateTime.Now;
                                        // TrustItemID holds the repair record ID here, not a trust
                                        // item ID, which is why the join at 295 compares it with
                                        // RepairItemRecordId.
                                        newTrustItem.TrustItemID = rInfo.RepairItemRecordId;
                                        HJGL_CH_HotProessTrustService.AddCH_HotProessTrustItem(newTrustItem);

                                        // A substring test, so any type text containing "4" or
                                        // "5", such as "14", also takes this branch.
                                        if (newTrustItem.ProessTypes.Contains("4") || newTrustItem.ProessTypes.Contains("5"))
                                        {
                                            // Existence check on joint, type and this trust, so a
                                            // second entry with the same type in the split list
                                            // adds no second HotProessItem.
                                            var hotItem = (from x in Funs.DB.HJGL_HotProessItem where x.JOT_ID == newTrustItem.JOT_ID && x.ProessTypes == newTrustItem.ProessTypes && x.HotProessTrustId == newTrustInfo.HotProessTrustId select x).FirstOrDefault();
                                            if (hotItem == null)
                                            {
                                                Model.HJGL_HotProessItem newResult = new Model.HJGL_HotProessItem();
                                                newResult.HotProessItemId = SQLHelper.GetNewID(typeof(Model.HJGL_HotProessItem));
                                                newResult.JOT_ID = newTrustItem.JOT_ID;
                                                newResult.HotProessTrustId = newTrustInfo.HotProessTrustId;
                                                newResult.ProessTypes = newTrustItem.ProessTypes;
                                                // The sort index is computed by the service from the
                                                // trust, joint and process type.
                                                newResult.SortIndex = HJGL_HotProessManageEditService.GetSortIndex(newTrustInfo.HotProessTrustId, newTrustItem.JOT_ID, newTrustItem.ProessTypes);
                                                HJGL_HotProessManageEditService.AddHotProessItem(newResult, string.Empty, null);
                                            }

                                        }
                                        // A result row is prepared for every process type, not
                                        // only the "4"/"5" ones, unless one already exists for the
                                        // same joint, type and trust.
                                        var hotResultInfo = (from x in Funs.DB.HJGL_CH_HotProessResult where x.JOT_ID == newTrustItem.JOT_ID && x.ProessTypes == newTrustItem.ProessTypes && x.HotProessTrustId == newTrustInfo.HotProessTrustId select x).FirstOrDefault();
                                        if (hotResultInfo == null)
                                        {
                                            Model.HJGL_CH_HotProessResult result = new Model.HJGL_CH_HotProessResult();
                                            result.JOT_ID = newTrustItem.JOT_ID;
                                            result.HotProessTrustId = newTrustInfo.HotProessTrustId;
                                            result.ProessTypes = newTrustItem.ProessTypes;
                                            HJGL_CH_HotProessResultService.AddHotProessResult(result);
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        //修改返修记录记录
                        rInfo.JOT_CellWelder = optWelder;
                        // Cell welder and floor welder both get the same optWelder value for a
                        // repair weld.
                        rInfo.JOT_FloorWelder = optWelder;
                        // An unparseable weldDate throws here, before the update, so this row is
                        // not saved and the loop stops with the exception's message.
                        rInfo.WeldDate = Convert.ToDateTime(weldDate);
                        if (currUserInfo!=null)
                        {
                            rInfo.ConstructionPerson = currUserInfo.UserName;
                        }
                        // ConfirmDate is the server's current time, not the submitted weld date.
                        rInfo.ConfirmDate = DateTime.Now;
                        // This update also carries the IsWeld flag set earlier on rInfo, which
                        // until now was only changed in memory.
                        HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(rInfo);                       
                    }
                    else
                    {
                        returnStr = "焊工或焊接日期不能为空！";
                    }
                }
                // Any validation message overrides success. With three rows where the second lacks
                // a welder, rows one and three are updated and the reply is the empty-welder text.
                returnStr = string.IsNullOrEmpty(returnStr) ? "返修记录提交成功！" : returnStr;
            }
            catch (Exception ex)
            {
                // The exception's own message is the reply, so the caller can see database or
                // parsing errors directly.
                returnStr = ex.Message;
            }
            return returnStr;
        }
        #endregion

        #region 委托单管理
        /// <summary>
        /// 检测批委托单生成提交
        /// </summary>
        /// <param name="strJson"></param>
        [WebMethod(Description = "检测批委托提交")]
        public string GeneratingOrderSubmit(string strJson)
        {
            // Unlike the two submit methods above, parsing happens inside the try, so malformed
            // JSON returns the exception text instead of a fault.
            string returnStr = string.Empty;
            try
            {
                JObject json = JObject.Parse(strJson);
                // Only the first row's batchDetailId picks the batch. Every trust created below is
                // filed under that batch, whatever batch the other rows belong to.
                JArray array = JArray.Parse(json["strJson"].ToString());
                //活动行被触发的Id
                string batchDetailId = array[0]["batchDetailId"].ToString();
                //根据ID查找检测批Id
                var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailById(batchDetailId);
                // If the detail is not found, reading BatchId throws and the reply is the
                // exception message.
                string batchId = batchDetail.BatchId;
                // The batch supplies ProjectId, InstallationId and NDTR_ID for every new trust.
                var batch = HJGL_BO_BatchService.GetBatchById(batchId);
                //检查委托 批Id
                var checkTrust = from x in Funs.DB.HJGL_CH_Trust
                                 where x.BatchId == batchId
                                 select x;
                //无数据，生成委托单
                if (checkTrust.Count() == 0)
                {
                    //数据转换，循环
                    int flag = 1;
                    // Reached only when the batch has no trust yet; otherwise the reply is the
                    // already-generated text at 524 and nothing changes. All trusts made here get
                    // Flag 1, the first round; later rounds go through AgainGeneratingSubmit.
                    foreach (var item in array)
                    {
                        #region  检测批
                        //遍历数据，得到批Id，检测方法，执行人
                        //Hidden id
                        string batchDetailIdw = item["batchDetailId"].ToString();
                        // ndtItem is a comma-separated list of testing IDs; each ID is looked up
                        // at 461 and becomes the trust's CH_NDTMethod.
                        string ndtItem = item["ndtItem"].ToString();
                        string currUser = item["currUser"].ToString();
                        // When ndtItem is non-empty and this lookup returns null, reading UserName
                        // at 433 throws and the whole request ends with that message.
                        Model.Sys_User currUserInfo = Sys_UserService.GetUsersByUserId(currUser);
                        //焊口Id
                        var batchDetailValue = HJGL_BO_BatchDetailService.GetBatchDetailById(batchDetailIdw);

                        // A missing detail skips the update; the detail's fields are changed only
                        // for rows that resolve.
                        if (batchDetailValue != null)
                        {
                            //检测批  NDT已选中的内容
                            if (!string.IsNullOrEmpty(ndtItem))
                            {
                                // A non-empty selection records the methods, the time and the
                                // checker's user name on the batch detail.
                                batchDetailValue.NDT = ndtItem;
                                batchDetailValue.PointDate = DateTime.Now;
                                batchDetailValue.PointType = "1";//委托
                                batchDetailValue.Checker = currUserInfo.UserName;//检查人
                            }
                            else
                            {
                                // An empty selection clears all four fields, so a row sent with no
                                // methods drops any earlier choice.
                                batchDetailValue.NDT = null;
                                batchDetailValue.PointDate = null;
                                batchDetailValue.PointType = null;//委托
                                batchDetailValue.Checker = null;//检查人
                            }

                            batchDetailValue.BatchDetailId = batchDetailIdw;
                            HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetailValue);
                        }
                        // RemoveEmptyEntries drops blanks, so "m1,,m2," gives two methods and an
                        // empty ndtItem gives none.
                        string[] ndtItemArray = ndtItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item2 in ndtItemArray)
                        {
                            #endregion
                            #region   委托管理
                            // One trust per batch, method and round is shared across joints. Rows
                            // "m1,m2" then "m1" give two trusts and three items: the second row's
                            // m1 item joins the trust made by the first row. The query is deferred
                            // and runs again at 508.
                            var checkTrustModel = from x in Funs.DB.HJGL_CH_Trust
                                                  where x.BatchId == batchId && x.CH_NDTMethod == item2
                                                  && x.Flag == flag
                                                  select x;
                            if (checkTrustModel.Count() == 0)
                            {
                                //得到检测方法，代号
                                var jot = HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetailValue.JOT_ID);
                                var iso = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jot.ISO_ID);
                                //无委托单,新增一条委托单信息
                                var testInfo = HJGL_TestingService.GetTestingByTestingId(item2);
                                // Weld control is found by the iso's ISC and executive standard;
                                // it only decides the acceptance grade below.
                                var weldControl = HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(iso.ISC_ID, iso.ISO_Executive);
                                Model.HJGL_CH_Trust newTrust = new Model.HJGL_CH_Trust();
                                newTrust.BatchId = batchId;
                                newTrust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
                                // Code prefix is the testing record's NDT_Code plus "-", e.g. "RT"
                                // gives "RT-", passed to SpGetTrustCodeByProjectId with the
                                // project.
                                newTrust.CH_TrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetTrustCodeByProjectId", "dbo.HJGL_CH_Trust", "CH_TrustCode", batch.ProjectId, testInfo.NDT_Code + "-");

                                newTrust.CH_NDTMethod = item2;
                                newTrust.Flag = flag;
                                newTrust.CH_TrustType = "1";
                                newTrust.CH_TrustUnit = iso.BSU_ID;
                                newTrust.CH_TrustDate = DateTime.Now;
                                newTrust.ProjectId = batch.ProjectId;
                                newTrust.InstallationId = batch.InstallationId;
                                newTrust.CH_WeldMethod = jot.WME_ID;
                                newTrust.CH_SlopeType = jot.JST_ID;
                                newTrust.CH_NDTRate = batch.NDTR_ID;
                                // Every trust created here gets this fixed criteria text; the
                                // request cannot change it.
                                newTrust.CH_NDTCriteria = "NB/T47013-2015";
                                newTrust.CH_TrustMan = currUser;

                                if (weldControl != null)
                                {
                                    // RT trusts take the grade whose list Text equals Joty_Level,
                                    // and other methods use Joty_C_Level; the matching entry's
                                    // Value is stored. With no weld control the grade is left
                                    // unset.
                                    if (testInfo.NDT_Code == "RT")
                                    {
                                        newTrust.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level).Value;
                                    }
                                    else
                                    {
                                        newTrust.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level).Value;
                                    }
                                }

                                // The trust is saved before its item so the item can reference
                                // CH_TrustID.
                                HJGL_TrustManageEditService.AddCH_Trust(newTrust);

                                //委托单 的明细信息
                                Model.HJGL_CH_TrustItem trustItemValue = new Model.HJGL_CH_TrustItem();
                                trustItemValue.CH_TrustID = newTrust.CH_TrustID;
                                trustItemValue.JOT_ID = batchDetailValue.JOT_ID;
                                trustItemValue.BatchDetailId = batchDetailValue.BatchDetailId;
                                // Items start with States "1"; CancelGeneratingSubmit only deletes
                                // items still in that state.
                                trustItemValue.States = "1";
                                HJGL_TrustManageEditService.AddCH_TrustItem(trustItemValue);
                            }
                            else
                            {
                                //已有委托单，增加明细
                                //新增一条Item
                                Model.HJGL_CH_TrustItem trustItemValue = new Model.HJGL_CH_TrustItem();
                                // First() runs the query again and takes the trust found by the
                                // Count check at 455.
                                trustItemValue.CH_TrustID = checkTrustModel.First().CH_TrustID;//委托单 的ID
                                trustItemValue.JOT_ID = batchDetailValue.JOT_ID;
                                trustItemValue.BatchDetailId = batchDetailValue.BatchDetailId;
                                trustItemValue.States = "1";
                                HJGL_TrustManageEditService.AddCH_TrustItem(trustItemValue);
                            }

                            #endregion
                        }

                    }

                    // Success is reported even if no row had any method and no trust was created.
                    returnStr = "成功生成委托单！";
                }
                else
                {
                    // A batch with any trust at all, in any round, ends here.
                    returnStr = "已生成委托单！";
                }
            }
            catch (Exception ex)
            {
                returnStr = ex.Message;
            }

            return returnStr;
        }

        /// <summary>
        /// 检测委托单再次委托提交
        /// </summary>
        /// <param name="strJson"></param>
        [WebMethod(Description = "检测批再委托")]
        public string AgainGeneratingSubmit(string strJson)
        {
            // Mirrors GeneratingOrderSubmit, but only for a batch that already has trusts, and it
            // files new trusts under a higher Flag.
            string returnStr = string.Empty;
            try
            {
                JObject json = JObject.Parse(strJson);
                // As in GeneratingOrderSubmit, the first row's detail picks the batch for the
                // whole request.
                JArray array = JArray.Parse(json["strJson"].ToString());
                //活动行被触发的Id
                string batchDetailId = array[0]["batchDetailId"].ToString();
                //根据ID查找检测批Id
                var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailById(batchDetailId);
                string batchId = batchDetail.BatchId;
                var batch = HJGL_BO_BatchService.GetBatchById(batchId);
                //检查委托 批Id
                var checkTrust = from x in Funs.DB.HJGL_CH_Trust
                                 where x.BatchId == batchId
                                 select x;
                //有数据，生成委托单
                if (checkTrust.Count() > 0)
                {
                    //数据转换，循环
                    int? flag = checkTrust.Max(x => x.Flag);
                    // The new round is the highest existing Flag plus one; a null maximum counts
                    // as 1. Existing flags 1 and 2 give 3, and all-null flags give 2.
                    flag = (flag == null ? 1 : flag) + 1;
                    foreach (var item in array)
                    {
                        #region  检测批
                        //遍历数据，得到批Id，检测方法，执行人
                        //Hidden id
                        string batchDetailIdw = item["batchDetailId"].ToString();
                        string ndtItem = item["ndtItem"].ToString();
                        string currUser = item["currUser"].ToString();
                        // The user record is looked up per row; the checker written at 648 is the
                        // raw currUser value, not the user name used at 433.
                        Model.Sys_User currUserInfo = Sys_UserService.GetUsersByUserId(currUser);
                        //焊口Id
                        var batchDetailValue = HJGL_BO_BatchDetailService.GetBatchDetailById(batchDetailIdw);
                        // Blank entries are dropped as at 446, so an empty ndtItem creates no
                        // trust items for that row.
                        string[] ndtItemArray = ndtItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item2 in ndtItemArray)
                        {
                            #endregion
                            #region   委托管理
                            // Including the new flag means each method gets a fresh trust for this
                            // round, shared by the rows of this request, while earlier rounds'
                            // trusts stay as they were.
                            var checkTrustModel = from x in Funs.DB.HJGL_CH_Trust
                                                  where x.BatchId == batchId && x.CH_NDTMethod == item2
                                                  && x.Flag == flag
                                                  select x;
                            if (checkTrustModel.Count() == 0)
                            {
                                // Joint and iso come from this row's detail; a detail that is not
                                // found throws here and ends the request with that message.
                                var jot = HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetailValue.JOT_ID);
                                var iso = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jot.ISO_ID);
                                var typeInfo = HJGL_TestingService.GetTestingByTestingId(item2);
                                var weldControl = HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(iso.ISC_ID, iso.ISO_Executive);
                                //无委托单,新增一条委托单信息
                                Model.HJGL_CH_Trust newTrust = new Model.HJGL_CH_Trust();
                                newTrust.BatchId = batchId;
                                newTrust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
                                // Same numbering as the first round: the testing record's NDT_Code
                                // plus "-" is the prefix given to SpGetTrustCodeByProjectId.
                                newTrust.CH_TrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetTrustCodeByProjectId", "dbo.HJGL_CH_Trust", "CH_TrustCode", batch.ProjectId, typeInfo.NDT_Code + "-");
                                newTrust.CH_NDTMethod = item2;
                                newTrust.Flag = flag;
                                newTrust.CH_TrustUnit = iso.BSU_ID;
                                newTrust.CH_TrustType = "1";
                                newTrust.CH_TrustDate = DateTime.Now;
                                newTrust.ProjectId = batch.ProjectId;
                                newTrust.InstallationId = batch.InstallationId;
                                newTrust.CH_WeldMethod = jot.WME_ID;
                                newTrust.CH_SlopeType = jot.JST_ID;
                                newTrust.CH_NDTRate = batch.NDTR_ID;
                                newTrust.CH_NDTCriteria = "NB/T47013-2015";
                                newTrust.CH_TrustMan = currUser;
                                // Same grade rule as the first round: RT uses Joty_Level, other
                                // methods Joty_C_Level, and it is skipped without weld control.
                                if (weldControl != null)
                                {
                                    if (typeInfo.NDT_Code == "RT")
                                    {
                                        newTrust.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level).Value;
                                    }
                                    else
                                    {
                                        newTrust.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level).Value;
                                    }
                                }

                                // The header is saved before its item so the item can reference
                                // CH_TrustID.
                                HJGL_TrustManageEditService.AddCH_Trust(newTrust);

                                //一条Item
                                Model.HJGL_CH_TrustItem trustItemValue = new Model.HJGL_CH_TrustItem();
                                trustItemValue.CH_TrustID = newTrust.CH_TrustID;
                                trustItemValue.JOT_ID = batchDetailValue.JOT_ID;
                                trustItemValue.BatchDetailId = batchDetailValue.BatchDetailId;
                                trustItemValue.States = "1";
                                HJGL_TrustManageEditService.AddCH_TrustItem(trustItemValue);
                            }
                            else
                            {
                                //已有委托单，增加明细

                                //新增一条Item
                                Model.HJGL_CH_TrustItem trustItemValue = new Model.HJGL_CH_TrustItem();
                                // First() runs the query again and takes the trust already made in
                                // this round for the method.
                                trustItemValue.CH_TrustID = checkTrustModel.First().CH_TrustID;//委托单 的ID
                                trustItemValue.JOT_ID = batchDetailValue.JOT_ID;
                                trustItemValue.BatchDetailId = batchDetailValue.BatchDetailId;
                                trustItemValue.States = "1";
                                HJGL_TrustManageEditService.AddCH_TrustItem(trustItemValue);
                            }

                            #endregion
                        }
                        // Unlike the first round, an empty selection leaves the detail as it was
                        // instead of clearing it, and the update runs after the trusts are
                        // created.
                        if (!string.IsNullOrEmpty(ndtItem))
                        {
                            // NDT is replaced by this round's selection, not merged with the
                            // methods chosen in earlier rounds.
                            batchDetailValue.NDT = ndtItem;
                            batchDetailValue.PointDate = DateTime.Now;
                            batchDetailValue.PointType = "1";//委托
                            batchDetailValue.Checker = currUser;//检查人
                            HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetailValue);

                        }
                    }
                    // Success is reported whenever the batch already had trusts, even if no row
                    // carried a method.
                    returnStr = "成功再委托！";
                }
                else
                {
                    // No trust exists yet for the batch, so the caller is sent back to the
                    // first-round submission.
                    returnStr = "还未生成委托单，请点击检验批委托菜单！";
                }
            }
            catch (Exception ex)
            {
                returnStr = ex.Message;
            }

            return returnStr;
        }

        /// <summary>
        /// 检测委托单 取消生成提交
        /// </summary>
        /// <param name="strJson"></param>
        [WebMethod(Description = "取消检测批委托")]
        public string CancelGeneratingSubmit(string strJson)
        {
            string returnStr = string.Empty;
            try
            {
                #region 数据转换

                JObject json = JObject.Parse(strJson);
                JArray array = JArray.Parse(json["strJson"].ToString());
                // Collects the joint numbers of rows that asked to cancel something, for the reply
                // text.
                string cancelJotInfo = string.Empty;
                //循环得到活动行数据
                foreach (var item in array)
                {
                    //活动行被触发的Id
                    string batchDetailId = item["batchDetailId"].ToString();

                    // ndtItem lists the methods to cancel for this row, in the same comma format
                    // the other methods store.
                    string ndtItem = item["ndtItem"].ToString();
                    string[] ndtItemArray = ndtItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    string newNdt = string.Empty;
                    // The joint is loaded only for its JOT_JointNo in the reply.
                    var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailById(batchDetailId);
                    var joInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetail.JOT_ID);
                    // Rows with no methods are skipped entirely and leave the detail unchanged.
                    if (ndtItemArray.Count() > 0)
                    {
                        // The joint is listed as soon as methods were asked for, even if no item
                        // turns out to be deletable.
                        cancelJotInfo += joInfo.JOT_JointNo + ",";
                        // The stored selection is split into a list so cancelled methods can be
                        // removed and the rest written back.
                        var oldNddtItem = batchDetail.NDT.Split(',').ToList();
                        foreach (var ndt in ndtItemArray)
                        {
                            // Matches trust items by joint and method alone, across every batch
                            // and round. Only the first match is considered, in no specified
                            // order.
                            var item2 = (from x in Funs.DB.HJGL_CH_TrustItem
                                         join y in Funs.DB.HJGL_CH_Trust on x.CH_TrustID equals y.CH_TrustID
                                         where x.JOT_ID == batchDetail.JOT_ID && y.CH_NDTMethod == ndt
                                         select x);
                            // Only an item still in States "1" is deleted and its method removed.
                            // Other states leave both the item and the method in place.
                            if (item2.Count() > 0 && item2.FirstOrDefault().States == "1")
                            {
                                HJGL_CH_TrustItemService.DeleteTrustItemById(item2.FirstOrDefault().CH_TrustItemID);
                                // List.Remove drops just the first equal entry, so a method stored
                                // twice keeps one copy.
                                oldNddtItem.Remove(ndt);
                            }
                        }
                        // The detail is read again from Funs.DB so that the SubmitChanges at 729
                        // writes the changes made to this object.
                        var batchDetailInfo = Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetailId);
                        if (batchDetailInfo != null)
                        {
                            //修改检测批
                            if (oldNddtItem.Count() > 0)
                            {
                                // Remaining methods are rebuilt with a trailing comma, then the
                                // last character is cut: ["m2","m3"] gives "m2,m3," and then
                                // "m2,m3".
                                foreach (var ndtt in oldNddtItem)
                                {
                                    newNdt = newNdt + ndtt + ",";
                                }
                                batchDetailInfo.NDT = newNdt.Substring(0, (newNdt.Length - 1));
                            }
                            else
                            {
                                // When every method was cancelled, the detail's NDT, PointDate and
                                // PointType are cleared so it no longer shows as trusted.
                                batchDetailInfo.NDT = null;
                                batchDetailInfo.PointDate = null;
                                batchDetailInfo.PointType = null;//委托
                                batchDetail.Checker = null;//检查人
                            }
                            Funs.DB.SubmitChanges();
                        }
                    }
                }
                if (cancelJotInfo.Length > 0)
                {
                    // Only the final comma is trimmed, e.g. "J1,J2," becomes "J1,J2". With no
                    // cancellations the list is empty but the message is still sent.
                    cancelJotInfo = cancelJotInfo.Substring(0, cancelJotInfo.Length - 1);
                }
                returnStr = "已取消焊口：" + cancelJotInfo + "的委托！";
                #endregion
            }
            catch (Exception ex)
            {
                returnStr = ex.Message;
            }
            return returnStr;
        }

        /// <summary>
        /// 返修记录委托提交
        /// </summary>
        /// <param name="strJson"></param>
        /// <returns></returns>
        [WebMethod(Description = "返修记录委托提交")]
        public string RepairRecordTrustSubmit(string strJson)
        {
            string returnStr = string.Empty;
            try
            {
                // Same envelope as the other batch methods: the rows sit as JSON text under
                // "strJson", and parsing runs inside the try.
                JObject json = JObject.Parse(strJson);
                JArray array = JArray.Parse(json["strJson"].ToString());
                //获取 返修记录 数据
                var updateViews = from x in Funs.DB.HJGL_View_CH_RepairItemRecord select x;
                //获取 返修检测明细 数据
                var repairItems = from x in Funs.DB.HJGL_CH_RepairItem select x;
                foreach (var item in array)
                {
                    #region 获得变量 
                    // 返修记录Id     
                    string repairItemRecordId = item["repairItemRecordId"].ToString();
                    // isRepairTrust must be "true" or "false" in any case; other text makes
                    // Convert.ToBoolean throw and ends the request.
                    string isRepairTrust = item["isRepairTrust"].ToString();
                    //当前用户 
                    string currUser = item["currUser"].ToString();
                    Boolean isTrust = Convert.ToBoolean(isRepairTrust);
                    #endregion

                    #region 返修检测明细生成
                    // The view row supplies every field of the repair order and item; it is only
                    // used when the row asks for a trust.
                    var updateView = updateViews.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                    // Rows with the flag false are passed over without any change.
                    if (isTrust)
                    {
                        // A record that already has a repair item is not trusted again, so
                        // resubmitting the same row adds nothing.
                        var isRepairItem = repairItems.FirstOrDefault(x => x.RepairItemRecordId == repairItemRecordId);
                        if (isRepairItem == null)
                        {
                            // 第一判断，  查询 返修单是否已经存在
                            var repair = from x in Funs.DB.HJGL_CH_Repair
                                         where x.BatchId == updateView.BatchId && x.ISO_ID == updateView.ISO_ID && x.NDT_ID == updateView.NDT_ID
                      && x.TrustItemID == updateView.TrustItemID
                                         select x;
                            // One repair order per batch, ISO, NDT method and trust item; with
                            // none, an order and its first item are created, otherwise an item is
                            // added to the first order found.
                            if (repair.Count() == 0)  //不存在，插入 返修单和返修单明细
                            {
                                // 得到 焊口所在的iso信息
                                var iso = HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(updateView.ISO_ID);
                                // 得到 焊口信息
                                var jot = HJGL_PW_JointInfoService.GetJointInfoByJotID(updateView.JOT_ID);
                                // Weld control is found by the iso's ISC and executive standard
                                // and decides the acceptance grade below.
                                var weldControl = HJGL_WeldControlService.GEtWeldControlByISCIDAndExecStandardId(iso.ISC_ID, iso.ISO_Executive);
                                //得到 检测项信息
                                var testInfo = HJGL_TestingService.GetTestingByTestingId(updateView.NDT_ID);
                                // 返修单 信息
                                Model.HJGL_CH_Repair newRepair = new Model.HJGL_CH_Repair();
                                newRepair.CH_RepairID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Repair));
                                newRepair.ProjectId = updateView.ProjectId;
                                newRepair.TrustItemID = updateView.TrustItemID;
                                newRepair.ISO_ID = updateView.ISO_ID;
                                newRepair.JOT_ID = updateView.JOT_ID;
                                newRepair.NDT_ID = updateView.NDT_ID;
                                newRepair.CH_TrustUnit = iso.BSU_ID;
                                newRepair.InstallationId = jot.InstallationId;
                                // 如果委托记录扩大标识无数据，则为一级委托
                                if (string.IsNullOrEmpty(updateView.ExtendedNum))
                                {
                                    newRepair.CH_TrustType = "1";
                                }
                                else
                                {
                                    // 委托记录扩大标识不为空，则为二级委托
                                    newRepair.CH_TrustType = "2";
                                }
                                // 单元名称
                                newRepair.CH_ItemName = iso.ISO_IsoNo;
                                //  返修单  委托单制表人
                                newRepair.CH_Tabler = currUser;
                                // 制表日期 
                                newRepair.RepairTrustDate = DateTime.Now;

                                // 批Id
                                newRepair.BatchId = updateView.BatchId;
                                // 返修委托单编号
                                newRepair.CH_RepairNo = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_CH_Repair", "CH_RepairNo", updateView.ProjectId, testInfo.NDT_Code + "-R-");
                                newRepair.CH_WeldMethod = jot.WME_ID;
                                newRepair.CH_SlopeType = jot.JST_ID;
                                // The same fixed criteria text as the trust orders is written on
                                // every repair order.
                                newRepair.CH_NDTCriteria = "NB/T47013-2015";
                                // The grade rule matches the trust methods: RT takes Joty_Level,
                                // other methods Joty_C_Level, and it is skipped with no weld
                                // control.
                                if (weldControl != null)
                                {
                                    if (testInfo.NDT_Code == "RT")
                                    {
                                        newRepair.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_Level).Value;
                                    }
                                    else
                                    {
                                        newRepair.CH_AcceptGrade = HJGL_TrustManageEditService.GetAcceptGradeList().FirstOrDefault(x => x.Text == weldControl.Joty_C_Level).Value;
                                    }
                                }
                                // 插入当前返修记录到返修单中  
                                HJGL_RepairService.AddCH_Repair(newRepair);

                                // 插入返修明细单             
                                Model.HJGL_CH_RepairItem newRepair1 = new Model.HJGL_CH_RepairItem();
                                // 数据Id
                                newRepair1.CH_RepairItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
                                // 返修主单Id
                                newRepair1.CH_RepairID = newRepair.CH_RepairID;
                                // 焊口Id
                                newRepair1.JOT_ID = updateView.JOT_ID;
                                // Defect nature and film number are copied from the repair record
                                // view unchanged.
                                newRepair1.DefectNature = updateView.DefectNature;
                                // 片号
                                newRepair1.FilmNum = updateView.FilmNum;
                                // The first item of a new order gets Const.State_1, while items
                                // added to an existing order at 888 get Const.State_3.
                                newRepair1.States = Const.State_1;
                                //成批数据扩大标识 
                                //得到检测批信息
                                var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailByJotId(updateView.JOT_ID);
                                //得到jot_Id
                                if (batchDetail != null)
                                {
                                    // A substring test on PointType; any value containing "2"
                                    // marks the item with ExtendedNum "K". A null PointType or a
                                    // missing detail leaves it unset.
                                    if (batchDetail.PointType != null && batchDetail.PointType.Contains("2"))
                                    {
                                        newRepair1.ExtendedNum = "K";
                                    }
                                }
                                // 制表人
                                newRepair1.CheckPerson = currUser;
                                // 记录Id
                                newRepair1.RepairItemRecordId = updateView.RepairItemRecordId;
                                // 保存返修委托单，更新返修记录的【是否委托】
                                HJGL_RepairItemService.AddCH_RepairItem(newRepair1);
                            }
                            else
                            {
                                // 存在则只插入 返修单明细 信息 
                                Model.HJGL_CH_RepairItem newRepair1 = new Model.HJGL_CH_RepairItem();
                                // 数据Id
                                newRepair1.CH_RepairItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
                                // 返修主单Id
                                newRepair1.CH_RepairID = repair.First().CH_RepairID;
                                // 焊口Id
                                newRepair1.JOT_ID = updateView.JOT_ID;
                                // Defect nature and film number are copied the same way as for a
                                // new order's first item.
                                newRepair1.DefectNature = updateView.DefectNature;
                                // 片号
                                newRepair1.FilmNum = updateView.FilmNum;

                                // Items appended to an existing order get Const.State_3 instead of
                                // the State_1 used at 855.
                                newRepair1.States = Const.State_3;
                                //成批数据扩大标识 
                                //得到检测批信息
                                var batchDetail = HJGL_BO_BatchDetailService.GetBatchDetailByJotId(updateView.JOT_ID);
                                //得到jot_Id
                                if (batchDetail != null)
                                {
                                    // Same rule as at 862: a PointType containing "2" sets
                                    // ExtendedNum to "K".
                                    if (batchDetail.PointType != null && batchDetail.PointType.Contains("2"))
                                    {
                                        newRepair1.ExtendedNum = "K";
                                    }
                                }
                                // 制表人
                                newRepair1.CheckPerson = currUser;
                                // 记录Id
                                newRepair1.RepairItemRecordId = updateView.RepairItemRecordId;
                                // 保存返修委托单，更新返修记录的【是否委托】
                                HJGL_RepairItemService.AddCH_RepairItem(newRepair1);
                            }
                        }
                    }

                    #endregion
                }
                // Success is reported for the whole request, even when every row was skipped
                // because its flag was false or it was already trusted.
                returnStr = "成功生成返修委托单！";
            }
            catch (Exception ex)
            {
                // An exception on any row ends the loop, and its message replaces the success
                // text; rows before it are not undone here.
                returnStr = ex.Message;
            }
            return returnStr;
        }

        #endregion
    }
}
