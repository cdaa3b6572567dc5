/*
 * Code-behind for a page where weld inspection results (quality ratings) are entered in an
 * editable grid and saved, grouped by the inspection method record (MethodId) each row belongs to.
 * New rows are built in two ways. GetAddRow fills a grid row from the joint chosen in the
 * drop-down and gives it the next film letter. GetDefaultAddRow builds lettered rows into the
 * session-held qualityRatings list. Saving runs btnSave_Click, which checks that remake reasons
 * exist, then SubmitQualityRating. That method inserts or updates PV_BO_QualityRating rows, writes
 * a detection status back to each method record and its weld information, and removes rows deleted
 * in the grid. Page state lives in ViewState, except qualityRatings, which is kept in Session.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Model;
using Newtonsoft.Json.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRating : PageBase
    {
        /// <summary>
        /// 检测委托单ID
        /// </summary>
        private List<string> loadCH_TrustItemIDs;
        /// <summary>
        /// Session-backed list that GetDefaultAddRow appends to. The "as" cast makes the getter
        /// return null when nothing is stored under the key or the stored object is another type.
        /// </summary>
        private List<PV_QualityRatingItem> qualityRatings
        {
            get
            {
                return Session["YLRQ_QualityRating_qualityRatings"] as List<PV_QualityRatingItem>;
            }
            set
            {
                Session["YLRQ_QualityRating_qualityRatings"] = value;
            }
        }
        #region 定义项
        /// <summary>
        /// 质量评定ID
        /// </summary>
        private string QualityRatingId
        {
            // Written by GetAddRow and both SubmitQualityRating overloads. After a batch save it
            // holds the id of the last grid row handled.
            get
            {
                // ViewState keeps the value across postbacks of this page only. The string cast
                // reads null until the property is assigned.
                return (string)ViewState["QualityRatingId"];
            }
            set
            {
                ViewState["QualityRatingId"] = value;
            }
        }
        /// <summary>
        /// 委托单编号
        /// </summary>
        private string EntrustCode
        {
            // Like the other ViewState properties here, reading it before any assignment gives
            // null rather than throwing.
            get
            {
                return (string)ViewState["EntrustCode"];
            }
            set
            {
                ViewState["EntrustCode"] = value;
            }
        }
        /// <summary>
        /// 焊口ID
        /// </summary>
        private string WeldingId
        {
            get
            {
                return (string)ViewState["WeldingId"];
            }
            set
            {
                ViewState["WeldingId"] = value;
            }
        }
        /// <summary>
        /// 检测类型ID
        /// </summary>
        private string NdtId
        {
            get
            {
                // GetDefaultAddRow looks up its test method with this id and reads that method's
                // code for every row, so the id has to be set before rows are generated.
                return (string)ViewState["NdtId"];
            }
            set
            {
                ViewState["NdtId"] = value;
            }
        }
        #endregion
        #region 获取删除gird中选中行脚本
        /// <summary>
        /// 获取Gird中选中行脚本
        /// </summary>
        /// <returns>Gird中选中行脚本</returns>
        private string GetDeleteScript()
        {
            // Builds client script for a confirmation box whose OK action removes the selected
            // rows in the browser only. SubmitQualityRating later reads those rows through
            // Grid1.GetDeletedList and deletes them from the database.
            return Confirm.GetShowReference("确定移除选中行吗？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion
        #region Grid1_PreDataBound预绑定事件
        /// <summary>
        /// 实现预绑定事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // Runs before each data bind, so every rendered row's Delete link carries the
            // confirmation script.
            LinkButtonField confirmField = Grid1.FindColumn("Delete") as LinkButtonField;
            confirmField.OnClientClick = GetDeleteScript();
            LinkButtonField confirmRemakeResult = Grid1.FindColumn("RemakeResult") as LinkButtonField;
        }
        #endregion
        #region 判断能否删除
        /// <summary>
        /// 判断能否删除
        /// </summary>
        /// <returns></returns>
        private bool judgementDelete(string repairItemId)
        {
            // Returns true unless the repair record with this id is already printed. In that case
            // the user is notified and false comes back. An empty message string is how the method
            // tells "allowed" from "blocked".
            string strMessage = "";
            Model.PV_CH_RepairItemRecord repairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(e => e.RepairItemRecordId == repairItemId);
            if (repairItem.IsPrint == true)
            {
                strMessage = "返修焊接记录已打印，无法删除";
            }
            if (strMessage == "")
            {
                return true;
            }
            else
            {
                ShowNotify(strMessage);
                return false;
            }
        }
        #endregion
        #region Grid1排序
        /// <summary>
        /// Grid1排序号
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源</param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting is handled by binding the grid again.
            BindGrid();
        }
        #endregion

        #region 保存按钮
        /// <summary>
        ///保存按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件源</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Validation pass before any write: every row whose Remake value converts to true must
            // already have a PV_BO_RemakeReason under its QualityRatingId. The first row without
            // one stops the save with a warning. Convert.ToBoolean turns a null value into false
            // and accepts "True" or "true". Any other text throws FormatException.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                JObject values = mergedRow.Value<JObject>("values");
                if (Convert.ToBoolean(values.Value<string>("Remake")))
                {
                    string qualityRatingId = values.Value<string>("QualityRatingId");

                    Model.PV_BO_RemakeReason remakeReason = Funs.DB.PV_BO_RemakeReason.FirstOrDefault(x => x.QualityRatingId == qualityRatingId);
                    if (remakeReason == null)
                    {
                        ShowNotify("重拍口需先编辑重拍记录才可提交！", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // Reached only when every remake row passed the check above.
            SubmitQualityRating();
            ShowNotify("提交成功！", MessageBoxIcon.Success);

        }
        #endregion

        #region 提交质量评定单
        /// <summary>
        /// 提交质量评定单
        /// </summary>
        private void SubmitQualityRating()
        {
            // Per-group accumulators. changeId is the MethodId of the current group. state turns
            // false once any row in the group is 不合格. remake turns true once any row is marked
            // Remake. filmNum counts RT rows that have a DefectResult. rNum counts rows whose
            // base-metal flag is newly set. All five are reset whenever the MethodId changes.
            int filmNum = 0;
            int rNum = 0;
            string changeId = string.Empty;
            Boolean state = true;
            Boolean remake = false;
            List<int> rowList;
            JObject values;
            PV_BO_QualityRating qualityRating;
            // Groups are found only by a change between consecutive rows, so totals cover runs of
            // adjacent rows with the same MethodId. For rows M1, M1, M2, reaching the third row
            // flushes M1's totals. M2 is then flushed after the loop.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                values = mergedRow.Value<JObject>("values");
                string methodId = values.Value<string>("MethodId");

                // Flushes the previous group. The null check on oldTrustItem makes this a no-op
                // when no method record matches changeId.
                if (changeId != methodId)
                {
                    var oldTrustItem = Funs.DB.PV_ManagementMethod.FirstOrDefault(e => e.MethodId == changeId);
                    if (oldTrustItem != null)
                    {
                        var weldInformationItem = Funs.DB.PV_WeldInformation.FirstOrDefault(s => s.WeldingId == oldTrustItem.WeldingId);
                        if (weldInformationItem != null)
                        {
                            var oldMethod = Funs.DB.PV_TestMethod.FirstOrDefault(s => s.Ndt_Id == oldTrustItem.NdtId);
                            // Here the film count is written when the previous method's code
                            // merely contains "RT". The final flush below instead compares the
                            // code for equality.
                            if (oldMethod != null && oldMethod.Ndt_NdtCode.Contains("RT"))
                            {
                                weldInformationItem.RT_FilmNum = filmNum;
                            }
                            // R_Material is cumulative: rNum counts only the rows whose base-metal
                            // flag is newly set, so saving the same rows twice counts them once.
                            weldInformationItem.R_Material = weldInformationItem.R_Material.HasValue ? weldInformationItem.R_Material + rNum : rNum;
                        }
                        var trust1 = Funs.DB.PV_TestMethod.FirstOrDefault(s => s.Ndt_Id == oldTrustItem.NdtId);
                        // Detection status rule: 2 when every row passed and none was a remake, 3
                        // when every row passed but at least one was a remake, 4 when any row
                        // failed. For example, rows 合格 and 合格 with one Remake give 3.
                        if (state)
                        {
                            oldTrustItem.DetectionStatus = remake ? 3 : 2;
                        }
                        else
                        {
                            oldTrustItem.DetectionStatus = 4;
                        }
                        oldTrustItem.FeedbackPeople = CurrUser.UserName;
                        oldTrustItem.FeedbackData = DateTime.Now;
                    }
                    // Starts the new group with fresh totals. This makes the counts for one method
                    // independent of the rows before it.
                    changeId = methodId;
                    state = true;
                    remake = false;
                    filmNum = 0;
                    rNum = 0;
                }

                // Each row's method record receives the toolbar values. The equipment is copied
                // unless the drop-down value is the text "null". The shooter and date are copied
                // only when filled in. Convert.ToDateTime throws on date text it cannot parse.
                PV_ManagementMethod trustItem = Funs.DB.PV_ManagementMethod.FirstOrDefault(s => s.MethodId == methodId);

                if (drpEquipment.SelectedValue != "null")
                {
                    trustItem.EquipmentId = drpEquipment.SelectedValue;
                }
                if (!string.IsNullOrEmpty(txtShootMan.Text))
                {
                    trustItem.ShootMan = txtShootMan.Text.Trim();
                }
                if (!string.IsNullOrEmpty(txtShootDate.Text))
                {
                    trustItem.ShootDate = Convert.ToDateTime(txtShootDate.Text);
                }
                Funs.DB.SubmitChanges();

                var trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(s => s.Id == trustItem.EntrustId);
                var weldingItem = Funs.DB.PV_WeldInformation.FirstOrDefault(s => s.WeldingId == trustItem.WeldingId);

                // A fresh entity is built from the row values whether the row will be inserted or
                // updated. For an update, UpadteQualityRating copies its values onto the stored
                // record.
                qualityRating = new PV_BO_QualityRating();

                qualityRating.MethodId = methodId;
                qualityRating.FirstMethodId = methodId;
                if (!string.IsNullOrEmpty(trustItem.WeldingId))
                {
                    qualityRating.WeldingId = trustItem.WeldingId;
                }

                qualityRating.Remake = Convert.ToBoolean(values.Value<string>("Remake"));
                qualityRating.RemakeResult = values.Value<string>("RemakeResult");
                // The index picks the fifth grid column. When that column is hidden, the film
                // number is saved as null.
                if (!Grid1.Columns[4].Hidden)
                {
                    qualityRating.FilmNum = values.Value<string>("FilmNum");
                }
                else
                {
                    qualityRating.FilmNum = null;
                }
                qualityRating.RepairTag = values.Value<string>("RepairTag");
                qualityRating.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));
                qualityRating.Cack = Convert.ToBoolean(values.Value<string>("Cack"));
                qualityRating.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));
                qualityRating.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));
                qualityRating.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));
                qualityRating.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects"));
                qualityRating.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects"));
                qualityRating.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));
                qualityRating.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));
                qualityRating.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));

                qualityRating.DefectLength = values.Value<string>("DefectLength");
                qualityRating.DefectResult = values.Value<string>("DefectResult");
                qualityRating.DefectRation = values.Value<string>("DefectRation");
                qualityRating.SignDate = BLL.Funs.GetNewDateTime(values.Value<string>("SignDate"));
                qualityRating.Remark = values.Value<string>("Remark");

                qualityRating.DetectLength = BLL.Funs.GetNewDecimal(values.Value<string>("DetectLength"));
                qualityRating.PeakAmplitude = values.Value<string>("PeakAmplitude");
                qualityRating.DefectLocation = values.Value<string>("DefectLocation");
                qualityRating.DepthDefect = BLL.Funs.GetNewDecimal(values.Value<string>("DepthDefect"));
                qualityRating.IndicatingLength = BLL.Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));
                qualityRating.DefectHeight = BLL.Funs.GetNewDecimal(values.Value<string>("DefectHeight"));
                qualityRating.DefectsHighSide = BLL.Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));
                qualityRating.DefectSize = BLL.Funs.GetNewDecimal(values.Value<string>("DefectSize"));
                qualityRating.DefectNature = values.Value<string>("DefectNature");

                // A single failing row marks the whole group as failed, and a single remake row
                // marks it as a remake. Both feed the status rule applied at the flush.
                if (values.Value<string>("IsPass") == "不合格")
                {
                    state = false;
                }
                if (Convert.ToBoolean(values.Value<string>("Remake")))
                {
                    remake = true;
                }
                qualityRating.IsPass = values.Value<string>("IsPass");
                // The row's own id, created when the row was added, becomes the key for insert or
                // update. The ViewState value ends up holding the last row's id.
                QualityRatingId = values.Value<string>("QualityRatingId");
                // The method code is taken from the entrust record's NdtId. The in-loop flush
                // instead looks up the method record's NdtId.
                var method = Funs.DB.PV_TestMethod.FirstOrDefault(s => s.Ndt_Id == trust.NdtId);
                if (method.Ndt_NdtCode.Contains("RT"))
                {
                    // For RT, rows with an empty DefectResult are skipped entirely: they are not
                    // inserted, not updated and not counted. Three RT rows of which two have a
                    // result give filmNum 2.
                    if (!string.IsNullOrEmpty(qualityRating.DefectResult))
                    {
                        filmNum++;
                        var item = Funs.DB.PV_BO_QualityRating.FirstOrDefault(s => s.QualityRatingId == QualityRatingId);
                        // This test runs before the insert or update, so item still reflects the
                        // stored value. A stored false that is now true adds 1. A stored true that
                        // is still true adds 0.
                        if (qualityRating.RMaterial == true && (item == null || item.RMaterial != true))
                        {
                            rNum++;
                        }
                        if (item == null)
                        {
                            qualityRating.QualityRatingId = QualityRatingId;
                            BLL.Funs.DB.PV_BO_QualityRating.InsertOnSubmit(qualityRating);
                        }
                        else
                        {
                            // On update, the stored RemakeResult is kept and the grid's value is
                            // ignored.
                            qualityRating.RemakeResult = item.RemakeResult;
                            qualityRating.QualityRatingId = QualityRatingId;
                            UpadteQualityRating(qualityRating);
                        }
                    }
                }
                else
                {
                    // Non-RT methods save every row, whether or not DefectResult is empty.
                    var item = Funs.DB.PV_BO_QualityRating.FirstOrDefault(s => s.QualityRatingId == QualityRatingId);
                    if (item == null)
                    {
                        qualityRating.QualityRatingId = QualityRatingId;
                        BLL.Funs.DB.PV_BO_QualityRating.InsertOnSubmit(qualityRating);
                    }
                    else
                    {
                        qualityRating.RemakeResult = item.RemakeResult;
                        qualityRating.QualityRatingId = QualityRatingId;
                        UpadteQualityRating(qualityRating);
                    }
                }
                // Clears Printer and PrintTime on the first print record for this weld, test
                // method and entrust.
                var printList = Funs.DB.PV_CH_TestingReportPrint.Where(x => x.WeldingId == weldingItem.WeldingId && x.NdtId == trust.NdtId && x.EntrustId == trust.Id);
                if (printList.Count() > 0)
                {
                    // Fetches that same first record again by its id before clearing it.
                    var item = Funs.DB.PV_CH_TestingReportPrint.FirstOrDefault(x => x.TestingReportPrintId == printList.First().TestingReportPrintId);
                    item.Printer = null;
                    item.PrintTime = null;
                }
                // Commits each row as soon as it is handled, so a failure on a later row leaves
                // the earlier rows saved.
                Funs.DB.SubmitChanges();
            }
            #region 更新质量评定单
            // Final flush for the last group, because the loop flushes only when the MethodId
            // changes. An empty changeId means the grid had no rows. Unlike the in-loop flush,
            // this one also writes trust code, trust date and status text into the weld's
            // per-method columns.
            if (!string.IsNullOrEmpty(changeId))
            {
                var oldTrustItem = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == changeId);
                var trust1 = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == oldTrustItem.EntrustId);
                var method = Funs.DB.PV_TestMethod.FirstOrDefault(s => s.Ndt_Id == trust1.NdtId);
                if (state)
                {
                    oldTrustItem.DetectionStatus = remake ? 3 : 2;
                }
                else
                {
                    oldTrustItem.DetectionStatus = 4;
                }
                oldTrustItem.FeedbackPeople = CurrUser.UserName;
                oldTrustItem.FeedbackData = DateTime.Now;
                var weldInformationItem = Funs.DB.PV_WeldInformation.FirstOrDefault(s => s.WeldingId == oldTrustItem.WeldingId);
                if (weldInformationItem != null)
                {
                    weldInformationItem.R_Material = weldInformationItem.R_Material.HasValue ? weldInformationItem.R_Material + rNum : rNum;
                    // Maps the numeric status to its label. This method itself only produces 2, 3
                    // or 4.
                    string detectionStatus = oldTrustItem.DetectionStatus == 1 ? "待检测" : oldTrustItem.DetectionStatus == 2 ? "检测合格" : oldTrustItem.DetectionStatus == 3 ? "待重检" : oldTrustItem.DetectionStatus == 4 ? "待返修" : "";

                    // Exact code comparison, so at most one of these blocks applies. The RT block
                    // also records the feedback time and film count.
                    if (method.Ndt_NdtCode == "RT")
                    {
                        weldInformationItem.RT_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.RT_States = detectionStatus;
                        weldInformationItem.RT_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.RTFeedbackDate = DateTime.Now;
                        weldInformationItem.RT_FilmNum = filmNum;
                    }
                    if (method.Ndt_NdtCode == "PT")
                    {
                        weldInformationItem.PT_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.PT_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.PT_States = detectionStatus;
                    }
                    if (method.Ndt_NdtCode == "UT")
                    {
                        weldInformationItem.UT_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.UT_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.UT_States = detectionStatus;
                    }
                    if (method.Ndt_NdtCode == "PAUT")
                    {
                        weldInformationItem.PAUT_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.PAUT_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.PAUT_States = detectionStatus;
                    }
                    if (method.Ndt_NdtCode == "TOFD")
                    {
                        weldInformationItem.TOFD_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.TOFD_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.TOFD_States = detectionStatus;
                    }
                    if (method.Ndt_NdtCode == "MT")
                    {
                        weldInformationItem.MT_TrustCode = oldTrustItem.EntrustCode;
                        weldInformationItem.MT_TrustDate = oldTrustItem.EntrustData;
                        weldInformationItem.MT_States = detectionStatus;
                    }
                }
                Funs.DB.SubmitChanges();
            }
            #endregion
            #region 删除质量评定单
            // Indexes of rows the user removed in the browser. DataKeys holds each row's
            // QualityRatingId as its first key, and each deletion is committed on its own.
            rowList = Grid1.GetDeletedList();
            foreach (int rowID in rowList)
            {
                string qualityRatingId = Grid1.DataKeys[rowID][0].ToString();
                Model.PV_BO_QualityRating qualityRatingItem = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == qualityRatingId);
                BLL.Funs.DB.PV_BO_QualityRating.DeleteOnSubmit(qualityRatingItem);
                Funs.DB.SubmitChanges();
            }
            #endregion
        }
        /// <summary>
        /// 提交质量评定单
        /// </summary>
        private void SubmitQualityRating(string qualityRatingId)
        {
            // Single-row variant used by the grid's edit command. It saves only the row whose
            // QualityRatingId matches the argument and stops at the first match. It leaves
            // detection status, weld information and deleted rows untouched.
            string trustItemId = string.Empty;
            JObject values;
            string qualityRatingStr;
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                values = mergedRow.Value<JObject>("values");
                string MethodId = values.Value<string>("MethodId");
                qualityRatingStr = values.Value<string>("QualityRatingId");
                if (qualityRatingStr == qualityRatingId)
                {
                    // Copies the same toolbar values onto the row's method record as the batch
                    // save does, under the same conditions.
                    PV_ManagementMethod trustItem = Funs.DB.PV_ManagementMethod.FirstOrDefault(e => e.MethodId == MethodId);

                    if (drpEquipment.SelectedValue != "null")
                    {
                        trustItem.EquipmentId = drpEquipment.SelectedValue;
                    }
                    if (!string.IsNullOrEmpty(txtShootMan.Text))
                    {
                        trustItem.ShootMan = txtShootMan.Text.Trim();
                    }
                    if (!string.IsNullOrEmpty(txtShootDate.Text))
                    {
                        trustItem.ShootDate = Convert.ToDateTime(txtShootDate.Text);
                    }
                    Funs.DB.SubmitChanges();

                    var trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == trustItem.EntrustId);

                    PV_BO_QualityRating qualityRating = new PV_BO_QualityRating();

                    qualityRating.MethodId = MethodId;

                    if (!string.IsNullOrEmpty(trustItem.WeldingId))
                    {
                        qualityRating.WeldingId = trustItem.WeldingId;
                    }

                    qualityRating.Remake = Convert.ToBoolean(values.Value<string>("Remake"));
                    qualityRating.RemakeResult = values.Value<string>("RemakeResult");
                    if (!Grid1.Columns[4].Hidden)
                    {
                        qualityRating.FilmNum = values.Value<string>("FilmNum");
                    }
                    else
                    {
                        qualityRating.FilmNum = null;
                    }
                    qualityRating.RepairTag = values.Value<string>("RepairTag");
                    qualityRating.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));
                    qualityRating.Cack = Convert.ToBoolean(values.Value<string>("Cack"));
                    qualityRating.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));
                    qualityRating.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));
                    qualityRating.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));
                    qualityRating.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects"));
                    qualityRating.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects"));
                    qualityRating.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));
                    qualityRating.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));
                    qualityRating.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));

                    qualityRating.DefectLength = values.Value<string>("DefectLength");
                    qualityRating.DefectResult = values.Value<string>("DefectResult");
                    qualityRating.DefectRation = values.Value<string>("DefectRation");
                    qualityRating.SignDate = BLL.Funs.GetNewDateTime(values.Value<string>("SignDate"));
                    qualityRating.Remark = values.Value<string>("Remark");

                    qualityRating.DetectLength = BLL.Funs.GetNewDecimal(values.Value<string>("DetectLength"));
                    qualityRating.PeakAmplitude = values.Value<string>("PeakAmplitude");
                    qualityRating.DefectLocation = values.Value<string>("DefectLocation");
                    qualityRating.DepthDefect = BLL.Funs.GetNewDecimal(values.Value<string>("DepthDefect"));
                    qualityRating.IndicatingLength = BLL.Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));
                    qualityRating.DefectHeight = BLL.Funs.GetNewDecimal(values.Value<string>("DefectHeight"));
                    qualityRating.DefectsHighSide = BLL.Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));
                    qualityRating.DefectSize = BLL.Funs.GetNewDecimal(values.Value<string>("DefectSize"));
                    qualityRating.DefectNature = values.Value<string>("DefectNature");

                    qualityRating.IsPass = values.Value<string>("IsPass");
                    QualityRatingId = values.Value<string>("QualityRatingId");

                    // Inserts a new PV_BO_QualityRating when nothing is stored under this id yet.
                    var item = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == qualityRatingId);
                    if (item == null)
                    {
                        qualityRating.QualityRatingId = QualityRatingId;
                        BLL.Funs.DB.PV_BO_QualityRating.InsertOnSubmit(qualityRating);
                    }
                    else
                    {
                        var remakeReasonItem = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == QualityRatingId);
                        if (remakeReasonItem != null)
                        {
                            qualityRating.RemakeResult = remakeReasonItem.RemakeResult;
                        }
                        qualityRating.QualityRatingId = QualityRatingId;
                    }

                    Funs.DB.SubmitChanges();
                    // Ids are unique per row, so no later row can match.
                    break;
                }
            }


        }

        #endregion

        #region 新建
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            GetAddRow();
        }
        /// <summary>
        /// 添加一行
        /// </summary>
        private void GetAddRow()
        {
            // Builds one grid row for the joint chosen in drpJointNo. Project code, weld code,
            // method level and welder codes come from the method record and its entrust and weld
            // records. Keys whose source record is missing are simply left out of the row.
            string deleteScript = GetDeleteScript();
            JObject newRow = new JObject();
            string MethodId = drpJointNo.SelectedValue;
            var trustDetail = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == MethodId);
            if (trustDetail != null)
            {
                newRow.Add("MethodId", MethodId);
                var trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == trustDetail.EntrustId);
                if (trust != null)
                {
                    if (!string.IsNullOrEmpty(trust.ProjectId))
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                        if (project != null)
                        {
                            newRow.Add("ProjectCode", project.ProjectCode);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(trustDetail.WeldingId))
                {
                    var detail = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == trustDetail.WeldingId);
                    if (detail != null)
                    {
                        var method = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == trustDetail.NdtId);
                        newRow.Add("WeldingCode", detail.WeldingCode);
                        newRow.Add("MethodLevel", method.Ndt_Level);

                        if (!string.IsNullOrEmpty(detail.BackingWelderId) || !string.IsNullOrEmpty(detail.CoverWelderId))
                        {
                            // Joins the backing and cover welder ids with a comma and splits
                            // again. With backing "W1" and cover empty, "W1," gives ["W1",""], and
                            // the Remove call drops the first empty entry to leave ["W1"]. With
                            // backing "W1,W2" and cover "W3", the result is ["W1","W2","W3"].
                            List<string> welderIds = string.Format("{0},{1}", detail.BackingWelderId, detail.CoverWelderId).Split(',').ToList();
                            welderIds.Remove("");
                            List<Model.HJGL_BS_Welder> welders = (from x in Funs.DB.HJGL_BS_Welder
                                                                  where welderIds.Contains(x.WED_ID)
                                                                  select x).ToList();
                            if (welders.Count > 0)
                            {
                                // Codes are joined in the order the query returns the welders, not
                                // the order of the ids.
                                newRow.Add("WedCode", string.Join(",", welders.ConvertAll(p => p.WED_Code)));
                            }
                        }
                    }
                }
            }
            // Next film letter: the current film numbers are sorted, the greatest is taken, and
            // the character after its first character is used. With "A" and "B" in the grid, 'B'
            // (66) plus 1 gives 66+1=67, which is "C". Only the first character counts, so "B2"
            // also gives "C". Codes follow the character table, so "Z" is followed by "[".
            if (Grid1.GetMergedData().Count() > 0)
            {
                string filmNum = string.Empty;
                List<string> filmNums = new List<string>();
                foreach (JObject mergedRow in Grid1.GetMergedData())
                {
                    string rowNum = string.Empty;
                    JObject values = mergedRow.Value<JObject>("values");
                    rowNum = values.Value<string>("FilmNum");
                    filmNums.Add(rowNum);
                    filmNums.Sort();
                }
                filmNum = filmNums.LastOrDefault();
                // When the grid has rows but none has a film number, the new row gets no FilmNum
                // key.
                if (!string.IsNullOrEmpty(filmNum))
                {
                    string id = Convert.ToChar(Convert.ToInt16(filmNum.ToCharArray()[0]) + 1).ToString();
                    newRow.Add("FilmNum", id);
                }
            }
            else
            {
                newRow.Add("FilmNum", "A");
            }


            // Reads the defect flags from newRow itself. A key not yet in the row reads as null,
            // which Convert.ToBoolean treats as false. RepairTag "R1" is added only when at least
            // one of the ten flags is true.
            Boolean r = Convert.ToBoolean(newRow.Value<string>("RMaterial"));
            Boolean cracking = Convert.ToBoolean(newRow.Value<string>("Cack"));
            Boolean notFusion = Convert.ToBoolean(newRow.Value<string>("NotFusion"));
            Boolean notPenetration = Convert.ToBoolean(newRow.Value<string>("NotPenetration"));
            Boolean stripDefects = Convert.ToBoolean(newRow.Value<string>("StripDefects"));
            Boolean circularDefects = Convert.ToBoolean(newRow.Value<string>("CircularDefects"));
            Boolean deepHoleDefects = Convert.ToBoolean(newRow.Value<string>("DeepHoleDefects"));
            Boolean rootsConcave = Convert.ToBoolean(newRow.Value<string>("RootsConcave"));
            Boolean rootsBiteEdge = Convert.ToBoolean(newRow.Value<string>("RootsBiteEdge"));
            Boolean pseudoDefects = Convert.ToBoolean(newRow.Value<string>("PseudoDefects"));
            if (r || cracking || notFusion || notPenetration
                || stripDefects || circularDefects || deepHoleDefects
                || rootsConcave || rootsBiteEdge || pseudoDefects)
            {
                newRow.Add("RepairTag", "R1");
            }

            // Defaults for a new row: the current user and time as signer, and 合格 as the result.
            newRow.Add("SignMan", CurrUser.UserName);
            newRow.Add("SignDate", DateTime.Now);

            newRow.Add("IsPass", "合格");
            // A new id is made now so the row, the Delete link and the remake-reason link all
            // share it before anything is saved.
            QualityRatingId = SQLHelper.GetNewID(typeof(Model.PV_BO_QualityRating));
            newRow.Add("QualityRatingId", QualityRatingId);
            newRow.Add("Delete", string.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));
            string remakeReasonScript = GetRemakeReasonScript(QualityRatingId);
            newRow.Add("RemakeResultEdit", string.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", remakeReasonScript, IconHelper.GetResolvedIconUrl(Icon.Pencil)));
            Grid1.AddNewRecord(newRow, true);
        }
        /// <summary>
        /// 添加一行
        /// </summary>
        private void GetDefaultAddRow(int rowNum, string methodId)
        {
            // The film-number choice uses the test method from the ViewState NdtId. The IsPass and
            // DefectResult choices use NdtCode read from the entrust record. Both need to point at
            // the same method for consistent rows.
            var method = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == NdtId);
            string deleteScript = GetDeleteScript();
            var trustDetail = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == methodId);
            string projectCode = string.Empty;
            string weldingCode = string.Empty;
            string wedCode = string.Empty;
            string methodlevel = string.Empty;
            string NdtCode = string.Empty;
            // Unlike GetAddRow, welder codes here come from BackingWelderId only.
            if (trustDetail != null)
            {
                var trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == trustDetail.EntrustId);
                var ndt = new Model.PV_TestMethod();
                if (trust != null)
                {
                    if (!string.IsNullOrEmpty(trust.ProjectId))
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                        if (project != null)
                        {
                            projectCode = project.ProjectCode;
                        }
                    }
                    ndt = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == trust.NdtId);
                    if (ndt != null)
                    {
                        NdtCode = ndt.Ndt_NdtCode;
                    }
                }
                if (!string.IsNullOrEmpty(trustDetail.WeldingId))
                {
                    var detail = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == trustDetail.WeldingId);
                    if (detail != null)
                    {
                        weldingCode = detail.WeldingCode;
                        // When no entrust record was found, ndt stays an empty object and the
                        // level is null.
                        methodlevel = ndt.Ndt_Level;
                        if (!string.IsNullOrEmpty(detail.BackingWelderId))
                        {
                            List<string> wedIds = detail.BackingWelderId.Split(',').ToList();
                            List<Model.HJGL_BS_Welder> welders = (from x in Funs.DB.HJGL_BS_Welder
                                                                  where wedIds.Contains(x.WED_ID)
                                                                  select x).ToList();
                            if (welders.Count > 0)
                            {
                                wedCode = string.Join(",", welders.ConvertAll(p => p.WED_Code));
                            }
                        }
                    }
                }
            }
            // Rows get letters A to F by position. A seventh or later row gets an empty letter.
            for (int i = 0; i < rowNum; i++)
            {
                string id = string.Empty;
                if (i == 0)
                {
                    id = "A";
                }
                if (i == 1)
                {
                    id = "B";
                }
                if (i == 2)
                {
                    id = "C";
                }
                if (i == 3)
                {
                    id = "D";
                }
                if (i == 4)
                {
                    id = "E";
                }
                if (i == 5)
                {
                    id = "F";
                }

                Model.PV_QualityRatingItem newRow = new Model.PV_QualityRatingItem();

                newRow.ProjectCode = projectCode;
                newRow.MethodLevel = methodlevel;
                newRow.WeldingCode = weldingCode;
                newRow.WedCode = wedCode;
                // PAUT and TOFD rows get no film number. Every other method gets the row's letter.
                if (method.Ndt_NdtCode == "PAUT" || method.Ndt_NdtCode == "TOFD")
                {
                    newRow.FilmNum = null;
                }
                else
                {
                    newRow.FilmNum = id;
                }
                newRow.SignMan = CurrUser.UserName;
                newRow.SignDate = DateTime.Now;
                // Several rows start with an empty result. A single row starts as 合格 with
                // DefectResult "I", except for PAUT and TOFD, where both stay null. For example,
                // rowNum 3 gives A, B and C with empty IsPass. rowNum 1 gives A with 合格 and "I".
                if (rowNum > 1)
                {
                    newRow.IsPass = string.Empty;
                }
                else
                {
                    if (NdtCode == "PAUT" || NdtCode == "TOFD")
                    {
                        newRow.IsPass = null;
                    }
                    else
                    {
                        newRow.IsPass = "合格";
                    }
                }
                if (rowNum == 1)
                {
                    if (NdtCode == "PAUT" || NdtCode == "TOFD")
                    {
                        newRow.DefectResult = null;
                    }
                    else
                    {
                        newRow.DefectResult = "I";
                    }
                }
                newRow.MethodId = methodId;
                // Every generated row gets its own new id.
                newRow.QualityRatingId = SQLHelper.GetNewID(typeof(PV_BO_QualityRating));
                // qualityRatings is the user's list, kept in the session for the later postbacks.
                qualityRatings.Add(newRow);
            }
        }

        #endregion
        protected void Window1_Close(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 获取添加重拍原因脚本
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetRemakeReasonScript(string id)
        {
            // Opens the remake reason page for one rating, passing the row id and the current
            // shooter text in the query string.
            return Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?qualityRatingId={0}&shootMan={1}", id, txtShootMan.Text, "编辑 - "));
        }
        /// <summary>
        /// gird事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The first data key of the clicked row is its QualityRatingId.
            string id = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "edit")
            {
                // Saves the clicked row first, so a newly added row has a stored record under its
                // id by the time the remake reason window opens.
                SubmitQualityRating(id);
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?QualityRatingId={0}", id, "编辑 - ")));
            }
        }

        protected void TextBox2_TextChanged(object sender, EventArgs e)
        {
            // Any change to this text box re-binds the grid.
            BindGrid();
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="qualityRating"></param>
        public static void UpadteQualityRating(Model.PV_BO_QualityRating qualityRating)
        {
            // Loads the stored record by QualityRatingId and copies the detached object's values
            // onto it, then commits. When no record exists, nothing is written. The method is
            // static and depends only on Funs.DB, not on page state.
            Model.PV_BO_QualityRating newQualityRating = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == qualityRating.QualityRatingId);
            if (newQualityRating != null)
            {
                newQualityRating.MethodId = qualityRating.MethodId;
                newQualityRating.RMaterial = qualityRating.RMaterial;
                newQualityRating.Remake = qualityRating.Remake;
                newQualityRating.RemakeResult = qualityRating.RemakeResult;
                newQualityRating.WeldingId = qualityRating.WeldingId;
                newQualityRating.FilmNum = qualityRating.FilmNum;
                newQualityRating.RepairTag = qualityRating.RepairTag;
                newQualityRating.Cack = qualityRating.Cack;
                newQualityRating.NotFusion = qualityRating.NotFusion;
                newQualityRating.NotPenetration = qualityRating.NotPenetration;
                newQualityRating.StripDefects = qualityRating.StripDefects;
                newQualityRating.CircularDefects = qualityRating.CircularDefects;
                newQualityRating.DeepHoleDefects = qualityRating.DeepHoleDefects;
                newQualityRating.RootsConcave = qualityRating.RootsConcave;
                newQualityRating.RootsBiteEdge = qualityRating.RootsBiteEdge;
                newQualityRating.PseudoDefects = qualityRating.PseudoDefects;
                newQualityRating.DefectLength = qualityRating.DefectLength;
                newQualityRating.DefectResult = qualityRating.DefectResult;
                newQualityRating.SignMan = qualityRating.SignMan;
                newQualityRating.SignDate = qualityRating.SignDate;
                newQualityRating.Remark = qualityRating.Remark;
                newQualityRating.DetectLength = qualityRating.DetectLength;
                newQualityRating.PeakAmplitude = qualityRating.PeakAmplitude;
                newQualityRating.DefectLocation = qualityRating.DefectLocation;
                newQualityRating.DepthDefect = qualityRating.DepthDefect;
                newQualityRating.IndicatingLength = qualityRating.IndicatingLength;
                newQualityRating.DefectHeight = qualityRating.DefectHeight;
                newQualityRating.DefectsHighSide = qualityRating.DefectsHighSide;
                newQualityRating.DefectSize = qualityRating.DefectSize;
                newQualityRating.DefectNature = qualityRating.DefectNature;
                newQualityRating.DefectRation = qualityRating.DefectRation;
                newQualityRating.IsPass = qualityRating.IsPass;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
