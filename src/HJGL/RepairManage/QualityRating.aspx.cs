/*
 * Runs a page where repair items from weld testing are given a quality rating, and failed ratings
 * become repair notices. On first load it takes a batch, pipeline and testing-type key from the
 * query string, or from one repair item, and keeps it in ViewState. BindGrid creates any missing
 * rating row, then fills Grid1 with ratings and Grid2 with repair item records. btnSave_Click
 * checks the remake rows, then SubmitQualityRating writes each edited Grid1 row to its rating,
 * sets the repair item's state and writes repair marks back to the joint. btnSubmit_Click turns
 * each rating marked 不合格 whose repair item has no record yet into a new record with the next
 * repair mark. Grid2's row commands print those records, attach files to them or delete them, and
 * a delete undoes the joint write-back.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class QualityRating : PageBase
    {
        /// <summary>
        /// 批次号ID
        /// </summary>
        private string BatchId
        {
            get
            {
                // Kept in ViewState so the batch key set on first load survives postbacks.
                // Together with ISO_ID and NDT it filters every repair query on the page.
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }

        /// <summary>
        /// 焊缝ID
        /// </summary>
        private string ISO_ID
        {
            get
            {
                // Compared with CH_Repair.ISO_ID in every filter, and copied into the ISO_ID of
                // each rating row that BindGrid creates.
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }

        /// <summary>
        /// 检测类型ID
        /// </summary>
        private string NDT
        {
            get
            {
                // Compared with CH_Repair.NDT_ID, so it holds a testing type id rather than a
                // code. The code such as RT or UT is read later from the testing type record.
                return (string)ViewState["NDT"];
            }
            set
            {
                ViewState["NDT"] = value;
            }
        }

        private static List<string> IDs;
        private string GetDeleteScript()
        {
            // Builds a client-side confirm box that runs Grid1's delete-selected-rows script only
            // when the user accepts it.
            return Confirm.GetShowReference("确定移除选中行吗？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #region Grid2-返修通知
        protected void Grid2_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Data key 0 is the repair item record id. Key 1 is passed to
            // HJGL_RepairItemService.GetRepairItemByID, so it holds a repair item id.
            string ID = Grid2.DataKeys[e.RowIndex][0].ToString();
            string jotID = Grid2.DataKeys[e.RowIndex][1].ToString();
            if (e.CommandName == "attchUrl")
            {
                // Opens the shared upload window for this record with editing on. Files go under
                // the repair notice folder, keyed by the record id and a fixed menu id.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/RepairNotice&menuId={1}&edit=1", ID, "352C276B-0E56-4DB5-6666-2385AD1E51B1")));
            }
            if (e.CommandName == "print")
            {
                // Before printing, the receiver is set to the user who filled in the repair report
                // (CH_Tabler). It falls back to the current user when the item, the report or the
                // user lookup returns null.
                var item = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(ID);
                if (item != null)
                {
                    string sUserName = CurrUser.UserName;
                    var report = BLL.HJGL_RepairItemService.GetRepairItemByID(jotID);
                    if (report != null)
                    {
                        var repairItem = BLL.HJGL_RepairService.GetCH_RepairByID(report.CH_RepairID);
                        if (repairItem != null)
                        {
                            var user = BLL.Sys_UserService.GetUsersByUserId(repairItem.CH_Tabler);
                            if (user != null)
                            {
                                sUserName = user.UserName;
                            }
                        }
                    }
                    item.ReceiveMan = sUserName;
                    // Only the first print stamps the receive date; later prints keep the date
                    // already stored.
                    if (!item.ReceiveDate.HasValue)
                    {
                        item.ReceiveDate = System.DateTime.Now;
                    }
                    // The record is saved before the print window opens, so the print page reads
                    // the receiver and date just written.
                    BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(item);
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("RepairNoticePrint.aspx?repairItemRecordId={0}", ID, "编辑 - ")));
                }
            }
            if (e.CommandName == "Delete")
            {
                //判断是否能删除
                if (this.judgementDelete(ID))
                {
                    var item = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(ID);
                    // The testing type decides which joint fields to reset. When it is not found,
                    // the record is still deleted but no joint field is touched.
                    var testType = BLL.HJGL_TestingService.GetTestingByTestingId(item.NDT_ID);
                    #region write back Joint Info
                    if (testType != null)
                    {
                        // Only R2 and R3 records are undone here, so an R1 record leaves the joint
                        // unchanged on delete. For RT the RT delete write-back is called with the
                        // record's film number. PT, MT, UT and PAUT have their repair flag set
                        // back to null.
                        if (item.RepairMark == "R2") //二次返修
                        {
                            //判断检测类型
                            if (testType.NDT_Code.Contains("RT"))
                            {
                                // The RT test comes first in each chain, so a code containing RT
                                // never reaches the PT, MT or UT branches.
                                BLL.HJGL_PW_JointInfoService.DeleteWriteBackRT2RepairFilmAndNum(item.JOT_ID, item.FilmNum);
                            }
                            else if (testType.NDT_Code.Contains("PT"))
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackPTIsRepair2(item.JOT_ID, null);
                            }
                            else if (testType.NDT_Code.Contains("MT"))
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackMTIsRepair2(item.JOT_ID, null);
                            }
                            else if (testType.NDT_Code.Contains("UT"))
                            {
                                // Any code that contains UT but is not exactly UT takes the PAUT
                                // branch. For example PAUT contains UT, and it does not contain
                                // PT, so it passes the earlier test unchanged.
                                if (testType.NDT_Code == "UT")
                                {
                                    BLL.HJGL_PW_JointInfoService.WriteBackUTIsRepair2(item.JOT_ID, null);
                                }
                                else
                                {
                                    BLL.HJGL_PW_JointInfoService.WriteBackPAUTIsRepair2(item.JOT_ID, null);
                                }
                            }
                        }
                        else if (item.RepairMark == "R3") //三次返修
                        {
                            //判断检测类型
                            if (testType.NDT_Code.Contains("RT"))
                            {
                                // Same dispatch as the R2 branch, calling the round-three
                                // write-backs instead.
                                BLL.HJGL_PW_JointInfoService.DeleteWriteBackRT3RepairFilmAndNum(item.JOT_ID, item.FilmNum);
                            }
                            else if (testType.NDT_Code.Contains("PT"))
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackPTIsRepair3(item.JOT_ID, null);
                            }
                            else if (testType.NDT_Code.Contains("MT"))
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackMTIsRepair3(item.JOT_ID, null);
                            }
                            else if (testType.NDT_Code.Contains("UT"))
                            {
                                if (testType.NDT_Code == "UT")
                                {
                                    BLL.HJGL_PW_JointInfoService.WriteBackUTIsRepair3(item.JOT_ID, null);
                                }
                                else
                                {
                                    BLL.HJGL_PW_JointInfoService.WriteBackPAUTIsRepair3(item.JOT_ID, null);
                                }
                            }
                        }
                    }
                    #endregion
                    // The joint fields are reset first, using values read from the record before
                    // it is removed.
                    BLL.HJGL_CH_RepairItemRecordService.DeleteRepairItemRecordById(ID);

                    // This rebuilds only Grid2, with the same filter BindGrid uses. It takes the
                    // repair items of repairs that match the page's batch, pipeline and testing
                    // type.
                    var rpairItemIDq = (from x in Funs.DB.HJGL_CH_RepairItem
                                        join y in Funs.DB.HJGL_CH_Repair on x.CH_RepairID equals y.CH_RepairID
                                        where y.BatchId == BatchId && y.ISO_ID == ISO_ID && y.NDT_ID == NDT
                                        select x.CH_RepairItemId);

                    // rpairItemIDq is still an unexecuted query, so Contains becomes a subquery in
                    // one database call. The inner join drops records whose joint cannot be found.
                    var q = (from x in Funs.DB.HJGL_CH_RepairItemRecord
                             join y in Funs.DB.HJGL_PW_JointInfo
                             on x.JOT_ID equals y.JOT_ID
                             where rpairItemIDq.Contains(x.TrustItemID)
                             select new
                             {
                                 x.RepairItemRecordId,
                                 y.JOT_JointNo,
                                 x.FilmNum,
                                 x.DefectNature,
                                 x.TrustItemID
                             }).ToList();
                    Grid2.DataSource = q;
                    Grid2.DataBind();
                    // The log entry records the delete under the current project and user.
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除返修通知单信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }

            }
        }
        #endregion

        /// <summary>
        /// Grid1删除判断
        /// </summary>
        /// <param name="cH_RepairItemId"></param>
        /// <param name="filmNum"></param>
        /// <returns></returns>
        private bool judgementDelete2(string cH_RepairItemId, string filmNum)
        {
            string errInfo = "";

            // A record found for the same repair item id and film number blocks the delete of a
            // rating.
            var item = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordByCH_RepairItemIdAndFilmNum(cH_RepairItemId,filmNum);

            if (item != null)
            {
                errInfo = "返修焊接记录已存在，无法删除";
            }

            // An empty message means the check passed. Otherwise the message is shown and false
            // ends the caller's delete.
            if (errInfo == "")
            {
                return true;
            }
            else
            {
                ShowNotify(errInfo);
                return false;
            }
        }

        /// <summary>
        /// Grid2删除判断
        /// </summary>
        /// <param name="repairItemId"></param>
        /// <returns></returns>
        private bool judgementDelete(string repairItemId)
        {
            string errInfo = "";

            // The record is looked up by its own id. Only IsPrint == true blocks the delete, so
            // false and null both allow it.
            var item = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemId);

            if (item.IsPrint == true)
            {
                errInfo = "返修焊接记录已打印，无法删除";
            }

            if (errInfo == "")
            {
                return true;
            }
            else
            {
                ShowNotify(errInfo);
                return false;
            }
        }
        #region Grid1-返修结果质量评估
        /// <summary>
        /// 表头排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting reloads both grids from the database through BindGrid.
            BindGrid();
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Save and submit both check the same 提交 button right of a fixed menu for the current
            // project and user.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3FB934E7-BEFF-48BA-6666-268780FA1CE2", "提交"))
            {
                // The remake check runs before SubmitQualityRating, so a missing remake reason
                // stops the save before any row is written.
                foreach (JObject mergedRow in Grid1.GetMergedData())
                {
                    // GetMergedData returns every row with edits merged in. Remake arrives as
                    // text, and Convert.ToBoolean turns a null string into false, so an unset box
                    // counts as no remake.
                    JObject values = mergedRow.Value<JObject>("values");
                    if (Convert.ToBoolean(values.Value<string>("Remake")))
                    {
                        // A remake row needs a remake reason record keyed by its rating id. That
                        // reason is entered through Grid1's edit command, which opens
                        // RemakeReasonEdit.
                        string qualityRatingId = values.Value<string>("QualityRatingRepairId");//此处的ID改为质量评定的ID
                                                                                               //重拍原因记录表
                        Model.HJGL_BO_RemakeReason remakeReason = (from x in Funs.DB.HJGL_BO_RemakeReason where x.QualityRatingId == qualityRatingId select x).FirstOrDefault();
                        if (remakeReason == null)
                        {
                            ShowNotify("重拍口需先编辑重拍记录才可提交！", MessageBoxIcon.Warning);
                            // Returns at the first remake row without a reason, so no row of the
                            // grid is saved.
                            return;
                        }
                    }
                }
                // The success notice is shown once every row has been written.
                SubmitQualityRating();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 质量评定信息提交写表及写回
        /// </summary>
        private void SubmitQualityRating()
        {
            // Each Grid1 row is written in turn: the repair item's toolbar fields, the rating, the
            // item's state and defect text, then the joint write-backs.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                JObject values = mergedRow.Value<JObject>("values");
                string repairItemId = values.Value<string>("CH_RepairItemId");
                var repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemId);//在线检查提交表
                #region 更新在线检查提交表
                // The toolbar values apply to every row. The value "null" means no equipment was
                // chosen and keeps the stored one; a blank shooter or date likewise keeps the
                // stored value.
                if (this.drpEquipment.SelectedValue != "null")
                {
                    repairItem.EquipmentId = this.drpEquipment.SelectedValue;
                }
                if (!string.IsNullOrEmpty(this.txtShootMan.Text))
                {
                    repairItem.ShootMan = this.txtShootMan.Text.Trim();
                }
                if (!string.IsNullOrEmpty(this.txtShootDate.Text))
                {
                    repairItem.ShootDate = BLL.Funs.GetNewDateTime(this.txtShootDate.Text.Trim());
                }
                #endregion
                var repairReport = BLL.HJGL_RepairService.GetCH_RepairByID(repairItem.CH_RepairID);
                // isPass starts as true, but it is always reassigned below from the IsPass text
                // before it is read.
                bool? isPass = true;//质量评定合格

                bool isRemake = false;//重拍默认false
                string qualityRatingId = values.Value<string>("QualityRatingRepairId");
                // The rating row is expected to exist already, since BindGrid creates one for
                // every repair item. It is loaded here and overwritten field by field from the
                // grid.
                var stateModel = BLL.HJGL_BO_QualityRatingRepairService.GetQualityRatingRepairById(qualityRatingId);
                stateModel.CH_RepairItemId = repairItemId;
                if (!string.IsNullOrEmpty(repairReport.ISO_ID))
                {
                    stateModel.ISO_ID = repairReport.ISO_ID;
                }
                if (!string.IsNullOrEmpty(repairItem.JOT_ID))
                {
                    stateModel.JOT_ID = repairItem.JOT_ID;
                }
                stateModel.Remake = Convert.ToBoolean(values.Value<string>("Remake"));
                // When Grid1's column at index 5 is hidden, the film number is cleared instead of
                // being read from the row.
                if (this.Grid1.Columns[5].Hidden)
                {
                    stateModel.FilmNum = null;
                }
                else
                {
                    stateModel.FilmNum = values.Value<string>("FilmNum");
                }
                stateModel.RepairTag = values.Value<string>("RepairMark");
                stateModel.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));
                stateModel.DefectRation = values.Value<string>("DefectRation");
                stateModel.Cack = Convert.ToBoolean(values.Value<string>("Cack"));
                stateModel.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));
                stateModel.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));
                stateModel.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));
                stateModel.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects"));
                stateModel.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects"));
                stateModel.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));
                stateModel.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));
                stateModel.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));
                stateModel.DefectLength = values.Value<string>("DefectLength");
                // A blank DefectResult keeps the stored value. The other text and number fields
                // are overwritten even when blank.
                if (!string.IsNullOrEmpty(values.Value<string>("DefectResult")))
                {
                    stateModel.DefectResult = values.Value<string>("DefectResult");
                }
                stateModel.SignDate = BLL.Funs.GetNewDateTime(values.Value<string>("SignDate"));
                stateModel.Remark = values.Value<string>("Remark");
                //PAUT
                stateModel.DetectLength = BLL.Funs.GetNewDecimal(values.Value<string>("DetectLength"));
                stateModel.PeakAmplitude = values.Value<string>("PeakAmplitude");
                stateModel.DefectLocation = values.Value<string>("DefectLocation");
                stateModel.DepthDefect = BLL.Funs.GetNewDecimal(values.Value<string>("DepthDefect"));
                stateModel.IndicatingLength = BLL.Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));
                stateModel.DefectHeight = BLL.Funs.GetNewDecimal(values.Value<string>("DefectHeight"));
                stateModel.DefectsHighSide = BLL.Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));
                stateModel.DefectSize = BLL.Funs.GetNewDecimal(values.Value<string>("DefectSize"));
                stateModel.DefectNature = values.Value<string>("DefectNature");
                // There are three outcomes: 不合格 gives false, 合格 gives true, and anything else,
                // such as a blank, gives null. A null outcome takes the final else branch below,
                // the same as a failure.
                if (values.Value<string>("IsPass") == "不合格")
                {
                    isPass = false;
                }
                else if (values.Value<string>("IsPass") == "合格")
                {
                    isPass = true;
                }
                else
                {
                    isPass = null;
                }
                if (Convert.ToBoolean(values.Value<string>("Remake")))
                {
                    isRemake = true;
                }
                // The rating text itself is stored, and btnSubmit_Click later compares it with 不合格
                // to decide which ratings become notices.
                stateModel.IsPass = values.Value<string>("IsPass");
                BLL.HJGL_BO_QualityRatingRepairService.UpadteQualityRatingRepair(stateModel);

                #region 计算提交表的检测结果
                // Remake takes priority over the rating, so a remake row gets State_3 even when
                // marked 合格. Only a passed row runs UpdateAllStates and writes State_2 to the
                // joint's check state. A failed or unrated row gets State_4.
                if (isRemake)
                {
                    repairItem.States = BLL.Const.State_3; //重拍下次检测单需生成
                }
                else if (isPass == true)
                {
                    repairItem.States = BLL.Const.State_2;
                    //处理流转流程
                    BLL.HJGL_RepairItemService.UpdateAllStates(repairItem.RepairItemRecordId);
                    // The testing type for the check-state write-back comes from the item's repair
                    // item record, not from the repair report used further down.
                    Model.HJGL_CH_RepairItemRecord repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItem.RepairItemRecordId);
                    BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(repairItem.JOT_ID, repairItemRecord.NDT_ID, repairItem.States);
                }
                else
                {
                    repairItem.States = BLL.Const.State_4;
                }
                #endregion
                // Every saved row records the current user and time as feedback, whatever its
                // outcome.
                repairItem.FeedbackMan = this.CurrUser.UserName;
                repairItem.FeedbackDate = System.DateTime.Now;
                #region 计算缺陷性质
                Model.HJGL_BS_NDTType t = null;
                // t stays null when the report has no testing type. That skips both the defect
                // text and the joint repair write-backs further down.
                if (repairReport.NDT_ID != null)
                {
                    t = BLL.HJGL_TestingService.GetTestingByTestingId(repairReport.NDT_ID);
                }
                string defectNature = string.Empty;
                if (t != null)
                {
                    //RT检测
                    if (t.NDT_Code.Contains("RT"))
                    {
                        //写通知单缺陷性质
                        #region 字典表
                        if (stateModel.Cack == true)
                        {
                            defectNature += "裂纹,";
                        }
                        if (stateModel.NotFusion == true)
                        {
                            defectNature += "未熔合,";
                        }
                        if (stateModel.NotPenetration == true)
                        {
                            defectNature += "未焊透,";
                        }
                        if (stateModel.StripDefects == true)
                        {
                            defectNature += "条状缺陷,";
                        }
                        if (stateModel.CircularDefects == true)
                        {
                            defectNature += "圆形缺陷,";
                        }
                        if (stateModel.DeepHoleDefects == true)
                        {
                            defectNature += "深孔缺陷,";
                        }
                        if (stateModel.RootsConcave == true)
                        {
                            defectNature += "根部内凹,";
                        }
                        if (stateModel.RootsBiteEdge == true)
                        {
                            defectNature += "根部咬边,";
                        }
                        if (stateModel.PseudoDefects == true)
                        {
                            defectNature += "伪缺陷,";
                        }
                        if (!string.IsNullOrEmpty(defectNature))
                        {
                            // The last comma is always the one added after the final flag, so
                            // cutting there removes only that trailing comma.
                            defectNature = defectNature.Substring(0, defectNature.LastIndexOf(","));
                        }                        
                        // For RT the item's DefectNature is overwritten even with an empty string
                        // when no flag is set. Other testing types keep their stored text.
                        repairItem.DefectNature = defectNature;
                        #endregion
                    }
                }
                #endregion
                // The repair item is saved with its new fields and state before the joint
                // write-backs run.
                BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItem);

                //写回总体焊接返修RT1是否返修，返修片号，是否修补

                #region 判断返修标记，决定回写那一个返修相关信息
                if (t != null && !string.IsNullOrEmpty(stateModel.DefectResult))
                {
                    // Joint repair fields are written only when a testing type and a defect result
                    // both exist. RepairTag R1, R2 or R3 picks the repair round, and any other tag
                    // writes nothing. RT stores the rating's film number, while PT, MT, UT and
                    // PAUT set that round's repair flag to true.
                    if (stateModel.RepairTag == "R1")
                    {
                        //判断检测类型
                        if (t.NDT_Code.Contains("RT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackRT1RepairFilmAndNum(repairItem.JOT_ID, stateModel.FilmNum);
                        }
                        else if (t.NDT_Code.Contains("PT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackPTIsRepair1(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("MT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackMTIsRepair1(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("UT"))
                        {
                            // As in the delete path, exactly UT goes to UT, and any other code
                            // containing UT goes to PAUT.
                            if (t.NDT_Code == "UT")
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackUTIsRepair1(repairItem.JOT_ID, true);
                            }
                            else
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackPAUTIsRepair1(repairItem.JOT_ID, true);
                            }
                        }
                    }
                    else if (stateModel.RepairTag == "R2")
                    {
                        //判断检测类型
                        if (t.NDT_Code.Contains("RT"))
                        {
                            // Same dispatch as R1, for the second repair round.
                            BLL.HJGL_PW_JointInfoService.WriteBackRT2RepairFilmAndNum(repairItem.JOT_ID, stateModel.FilmNum);
                        }
                        else if (t.NDT_Code.Contains("PT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackPTIsRepair2(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("MT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackMTIsRepair2(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("UT"))
                        {
                            if (t.NDT_Code == "UT")
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackUTIsRepair2(repairItem.JOT_ID, true);
                            }
                            else
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackPAUTIsRepair2(repairItem.JOT_ID, true);
                            }
                        }
                    }
                    else if (stateModel.RepairTag == "R3")
                    {
                        //判断检测类型
                        if (t.NDT_Code.Contains("RT"))
                        {
                            // Same dispatch as R1, for the third repair round.
                            BLL.HJGL_PW_JointInfoService.WriteBackRT3RepairFilmAndNum(repairItem.JOT_ID, stateModel.FilmNum);
                        }
                        else if (t.NDT_Code.Contains("PT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackPTIsRepair3(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("MT"))
                        {
                            BLL.HJGL_PW_JointInfoService.WriteBackMTIsRepair3(repairItem.JOT_ID, true);
                        }
                        else if (t.NDT_Code.Contains("UT"))
                        {
                            if (t.NDT_Code == "UT")
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackUTIsRepair3(repairItem.JOT_ID, true);
                            }
                            else
                            {
                                BLL.HJGL_PW_JointInfoService.WriteBackPAUTIsRepair3(repairItem.JOT_ID, true);
                            }
                        }
                    }
                }
                // Whatever the tag and result, a checked RMaterial writes 1 to the joint's
                // base-material flag. Unchecking it does not clear the flag in this method.
                if (stateModel.RMaterial == true)
                {
                    BLL.HJGL_PW_JointInfoService.JointRMaterialWriteBack(repairItem.JOT_ID, 1);
                }
                #endregion
            }
        }
        #endregion

        #region Grid2-返修通知
        /// <summary>
        /// 质量评定返修信息提交点击按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // This uses the same permission check as btnSave_Click. It works from the stored
            // ratings, not from unsaved grid edits, so ratings must be saved before they are
            // submitted.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3FB934E7-BEFF-48BA-6666-268780FA1CE2", "提交"))
            {
                bool isRepair = false;
                // This is the same filter as in BindGrid. The query runs when the loop starts
                // enumerating it.
                var rpairItemIDq = (from x in Funs.DB.HJGL_CH_RepairItem
                                    join y in Funs.DB.HJGL_CH_Repair on x.CH_RepairID equals y.CH_RepairID
                                    where y.BatchId == BatchId && y.ISO_ID == ISO_ID && y.NDT_ID == NDT
                                    select x.CH_RepairItemId);
                // stateModel is reassigned for each repair item, so this new instance only serves
                // as a starting value.
                Model.HJGL_BO_QualityRatingRepair stateModel = new Model.HJGL_BO_QualityRatingRepair();
                foreach (var cH_RepairItemId in rpairItemIDq)
                {
                    if (!string.IsNullOrEmpty(cH_RepairItemId))
                    {

                        var repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(cH_RepairItemId);

                        var repairReport = BLL.HJGL_RepairService.GetCH_RepairByID(repairItem.CH_RepairID);

                        //判断是有存在过焊接记录单   是 跳出    否   继续
                        var QualityRatingR1 = Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.TrustItemID == cH_RepairItemId);


                        // A repair item that already appears as TrustItemID in any record is
                        // skipped. Submitting twice therefore does not add a second notice for the
                        // same item.
                        if (QualityRatingR1.Count() == 0)
                        {
                            Model.HJGL_BS_NDTType t = null;
                            if (repairReport.NDT_ID != null)
                            {
                                t = BLL.HJGL_TestingService.GetTestingByTestingId(repairReport.NDT_ID);
                            }
                            string defectNature = string.Empty;

                            // The rating is looked up by repair item id. A missing rating is
                            // skipped, and only the text 不合格 produces a notice.
                            stateModel = BLL.HJGL_BO_QualityRatingRepairService.GetQualityRatingRepairByRepairItemId(cH_RepairItemId);

                            if (stateModel != null && stateModel.IsPass == "不合格")                            //不合格才生成返修通知单
                            {
                                isRepair = true;
                                //RT检测
                                if (t != null && t.NDT_Code.Contains("RT"))
                                {
                                    // For RT the text lists the checked flags in order, starting
                                    // with R母材 when RMaterial is set. For example, RMaterial and
                                    // Cack give R母材,裂纹.
                                    if (stateModel.RMaterial == true)
                                    {
                                        defectNature += "R母材,";
                                    }
                                    if (stateModel.Cack == true)
                                    {
                                        defectNature += "裂纹,";
                                    }
                                    if (stateModel.NotFusion == true)
                                    {
                                        defectNature += "未熔合,";
                                    }
                                    if (stateModel.NotPenetration == true)
                                    {
                                        defectNature += "未焊透,";
                                    }
                                    if (stateModel.StripDefects == true)
                                    {
                                        defectNature += "条状缺陷,";
                                    }
                                    if (stateModel.CircularDefects == true)
                                    {
                                        defectNature += "圆形缺陷,";
                                    }
                                    if (stateModel.DeepHoleDefects == true)
                                    {
                                        defectNature += "深孔缺陷,";
                                    }
                                    if (stateModel.RootsConcave == true)
                                    {
                                        defectNature += "根部内凹,";
                                    }
                                    if (stateModel.RootsBiteEdge == true)
                                    {
                                        defectNature += "根部咬边,";
                                    }
                                    if (stateModel.PseudoDefects == true)
                                    {
                                        defectNature += "伪缺陷,";
                                    }
                                }
                                else
                                {
                                    // Other testing types get labelled parts taken from the
                                    // rating's nature, location and size. For example, nature N
                                    // and size 2 give 缺陷性质：N,缺陷尺寸：2 after the trailing comma is
                                    // cut. Location is added whenever it is not null, even when it
                                    // is empty.
                                    if (!string.IsNullOrEmpty(stateModel.DefectNature))
                                    {
                                        defectNature = "缺陷性质：" + stateModel.DefectNature + ",";
                                    }
                                    if (stateModel.DefectLocation != null)
                                    {
                                        defectNature += "缺陷位置：" + stateModel.DefectLocation + ",";
                                    }
                                    if (stateModel.DefectSize != null)
                                    {
                                        defectNature += "缺陷尺寸：" + stateModel.DefectSize + ",";
                                    }
                                }
                                if (!string.IsNullOrEmpty(defectNature))
                                {
                                    defectNature = defectNature.Substring(0, defectNature.LastIndexOf(","));
                                }

                                // The repair item's current record, found through its
                                // RepairItemRecordId, supplies the repair mark that the new notice
                                // advances.
                                var item = Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.RepairItemRecordId == repairItem.RepairItemRecordId).FirstOrDefault();
                                Model.HJGL_CH_RepairItemRecord addObj = new Model.HJGL_CH_RepairItemRecord();
                                // The new notice copies project, pipeline and batch from the
                                // repair report, and the joint from the repair item. The film
                                // number comes from the rating.
                                addObj.RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItemRecord));
                                addObj.ProjectId = repairReport.ProjectId;
                                addObj.ISO_ID = repairReport.ISO_ID;
                                addObj.JOT_ID = repairItem.JOT_ID;
                                addObj.FilmNum = stateModel.FilmNum;
                                addObj.DefectNature = defectNature;
                                // TrustItemID links the notice back to this repair item. The skip
                                // check above and every Grid2 query match on it.
                                addObj.TrustItemID = repairItem.CH_RepairItemId;
                                addObj.BatchId = repairReport.BatchId;

                                // R1 becomes R2 and R2 becomes R3. Any other mark leaves the new
                                // record's RepairMark unset.
                                if (item.RepairMark == "R1")
                                {
                                    addObj.RepairMark = "R2";
                                }
                                else if (item.RepairMark == "R2")
                                {
                                    addObj.RepairMark = "R3";
                                }
                                addObj.FeedbackDate = System.DateTime.Now;
                                addObj.NDT_ID = repairReport.NDT_ID;
                                addObj.SignMan = this.CurrUser.UserName;
                                addObj.SignDate = System.DateTime.Now;
                                BLL.HJGL_CH_RepairItemRecordService.AddCH_RepairItemRecord(addObj);
                                defectNature = string.Empty;

                                // Stamps the notice date on the repair item and saves it.
                                repairItem.ReportNoticeDate = System.DateTime.Now;
                                BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItem);
                            }


                        }
                    }
                }
                // When no rating failed, nothing is created and the method returns before Grid2 is
                // refreshed.
                if (isRepair)
                {
                    Alert.ShowInTop("成功生成返修通知单！", MessageBoxIcon.Success);
                }
                else
                {
                    Alert.ShowInTop("无不合格的项，请提交！", MessageBoxIcon.Warning);
                    return;
                }
                // Grid2 is rebuilt with the same joint join as the other refreshes, so the new
                // notices show at once.
                var lastRepairItemIDq = (from x in Funs.DB.HJGL_CH_RepairItem
                                         join y in Funs.DB.HJGL_CH_Repair on x.CH_RepairID equals y.CH_RepairID
                                         where y.BatchId == BatchId && y.ISO_ID == ISO_ID && y.NDT_ID == NDT
                                         select x.CH_RepairItemId).Distinct();
                var last = (from x in Funs.DB.HJGL_CH_RepairItemRecord
                            join y in Funs.DB.HJGL_PW_JointInfo
                            on x.JOT_ID equals y.JOT_ID
                            where lastRepairItemIDq.Contains(x.TrustItemID)
                            select new
                            {
                                x.RepairItemRecordId,
                                y.JOT_JointNo,
                                x.FilmNum,
                                x.DefectNature,
                                x.TrustItemID
                            }).ToList();
                this.Grid2.DataSource = last;
                this.Grid2.DataBind();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        #endregion

        #region Grid1行事件
        /// <summary>
        /// Grid1行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Data key 0 of Grid1 is the rating id, which is used both by the remake editor and by
            // the delete.
            string ID = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "edit")
            {
                // Opens the remake reason editor for this rating. btnSave_Click requires that
                // reason for any row marked as a remake.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?QualityRatingId={0}", ID, "编辑 - ")));
            }
            if (e.CommandName == "Delete")
            {
                // The rating's repair item id and film number decide whether a record already
                // depends on it.
                var qualityRating = BLL.HJGL_BO_QualityRatingRepairService.GetQualityRatingRepairById(ID);
                //判断是否能删除
                if (this.judgementDelete2(qualityRating.CH_RepairItemId, qualityRating.FilmNum))
                {
                    // After the delete, BindGrid runs, and it recreates an empty rating for any
                    // repair item left without one.
                    BLL.HJGL_BO_QualityRatingRepairService.DeleteQualityRatingRepairByQualityRatingRepairId(ID);
                    BindGrid();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除返修质量评定信息");
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }
            }
        }
        #endregion

        #region Window1的事件
        protected void Window1_Close(object sender, EventArgs e)
        {

        }

        #endregion
        #region 转换JOT_JointNo
        /// <summary>
        /// Builds a display label by joining the joint number, film number and repair mark with no
        /// separator, e.g. J01, 3 and R2 give J013R2. It returns null when the id is null or the
        /// record or joint is not found.
        /// </summary>
        protected string ConvertJOT_JointNo(object RepairItemRecordId)
        {
            if (RepairItemRecordId != null)
            {
                Model.HJGL_CH_RepairItemRecord repairItemR = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId.ToString());
                if (repairItemR != null)
                {
                    Model.HJGL_PW_JointInfo strName = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairItemR.JOT_ID);
                    if (strName != null)
                    {
                        return strName.JOT_JointNo + repairItemR.FilmNum + repairItemR.RepairMark;
                    }
                }
            }
            return null;

        }
        #endregion

        #region 搜索
        /// <summary>
        /// 序号查找事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox2_TextChanged(object sender, EventArgs e)
        {
            // Typing in the search box reloads both grids from the database through BindGrid.
            BindGrid();
        }
        #endregion
    

        #region 加载
        /// <summary>
        /// Opens for the repairs of a batch, pipeline and testing type (BatchId, ISO_ID, NDT), or for the repair
        /// of one repair item (repairItemId). Written here: the page's code holds no loading code.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. Postbacks read the three keys back from ViewState.
            if (!IsPostBack)
            {
                this.BatchId = Request.Params["BatchId"];
                this.ISO_ID = Request.Params["ISO_ID"];
                this.NDT = Request.Params["NDT"];
                string repairItemId = Request.Params["repairItemId"];
                // A repairItemId replaces the three query keys with those of its repair. An id
                // that finds no item or repair leaves the keys as given.
                if (!string.IsNullOrEmpty(repairItemId))
                {
                    var repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(repairItemId);
                    if (repairItem != null)
                    {
                        var repair = BLL.HJGL_RepairService.GetCH_RepairByID(repairItem.CH_RepairID);
                        if (repair != null)
                        {
                            this.BatchId = repair.BatchId;
                            this.ISO_ID = repair.ISO_ID;
                            this.NDT = repair.NDT_ID;
                        }
                    }
                }
                // The equipment list shows codes and posts back ids, and SubmitQualityRating reads
                // that id into each repair item.
                this.drpEquipment.DataTextField = "EquipmentCode";
                this.drpEquipment.DataValueField = "EquipmentId";
                this.drpEquipment.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipment.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipment);
                // Grids are bound last, after the keys are settled.
                this.BindGrid();
            }
        }

        /// <summary>
        /// Grid1: a quality rating row for each repair item of the page's repairs (made when missing); Grid2:
        /// the repair notices made of them.
        /// </summary>
        private void BindGrid()
        {
            var db = Funs.DB;
            // The list is materialized with ToList because it is looped over to create ratings and
            // then turned into an id list.
            var repairItems = (from x in db.HJGL_CH_RepairItem
                               join y in db.HJGL_CH_Repair on x.CH_RepairID equals y.CH_RepairID
                               where y.BatchId == BatchId && y.ISO_ID == ISO_ID && y.NDT_ID == NDT
                               select x).ToList();
            foreach (var item in repairItems)
            {
                // Each repair item without a rating gets one, with its id, joint, the page's
                // pipeline and its film number. All other rating fields start empty, so the new
                // row shows as unrated. Every insert is saved at once.
                if (!db.HJGL_BO_QualityRatingRepair.Any(x => x.CH_RepairItemId == item.CH_RepairItemId))
                {
                    db.HJGL_BO_QualityRatingRepair.InsertOnSubmit(new Model.HJGL_BO_QualityRatingRepair
                    {
                        QualityRatingRepairId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_QualityRatingRepair)),
                        CH_RepairItemId = item.CH_RepairItemId,
                        JOT_ID = item.JOT_ID,
                        ISO_ID = ISO_ID,
                        FilmNum = item.FilmNum
                    });
                    db.SubmitChanges();
                }
            }
            // ids is a local list, so in LINQ to SQL each Contains below becomes a SQL IN list of
            // these ids.
            var ids = repairItems.Select(x => x.CH_RepairItemId).ToList();
            // The left join keeps ratings whose joint cannot be found, with a null joint number.
            // Grid2 below uses an inner join and drops such records.
            var ratings = (from x in db.HJGL_BO_QualityRatingRepair
                           join y in db.HJGL_PW_JointInfo on x.JOT_ID equals y.JOT_ID into j
                           from y in j.DefaultIfEmpty()
                           where ids.Contains(x.CH_RepairItemId)
                           select new
                           {
                               x.QualityRatingRepairId, x.CH_RepairItemId, x.JOT_ID, JOT_JointNo = y.JOT_JointNo, x.FilmNum, x.RepairTag,
                               x.DetectLength, x.PeakAmplitude, x.DefectNature, x.DefectRation, x.DefectLocation, x.DefectSize, x.DefectLength,
                               x.DepthDefect, x.DefectHeight, x.DefectsHighSide, x.IndicatingLength, x.DefectResult, x.IsPass, x.SignDate, x.Remark,
                               x.Remake, x.RMaterial, x.Cack, x.NotFusion, x.NotPenetration, x.StripDefects, x.CircularDefects, x.RootsBiteEdge,
                               x.RootsConcave, x.DeepHoleDefects, x.PseudoDefects
                           }).ToList();
            // LINQToDataTable turns the anonymous rows into a DataTable for the grid. RecordCount
            // is the full row count, because the query applies no paging.
            DataTable table = this.LINQToDataTable(ratings);
            Grid1.RecordCount = table.Rows.Count;
            Grid1.DataSource = table;
            Grid1.DataBind();
            // Grid2 lists the repair item records whose TrustItemID is one of this page's repair
            // items, with each joint's number.
            Grid2.DataSource = (from x in db.HJGL_CH_RepairItemRecord
                                join y in db.HJGL_PW_JointInfo on x.JOT_ID equals y.JOT_ID
                                where ids.Contains(x.TrustItemID)
                                select new { x.RepairItemRecordId, y.JOT_JointNo, x.FilmNum, x.DefectNature, x.TrustItemID }).ToList();
            Grid2.DataBind();
        }
        #endregion
}
}
