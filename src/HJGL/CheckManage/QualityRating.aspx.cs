/*
 * Lets users record weld inspection quality ratings in an editable grid, one or more rows per
 * trust item, and submit them. Saving first checks the submit permission and that every reshoot
 * row has a reshoot-reason record. SubmitQualityRating then walks the merged grid rows in order
 * and inserts or updates each rating. It also gathers pass, reshoot and film counts per trust
 * item, writes them to the trust item and joint whenever the trust item changes and once more
 * after the loop, and finally deletes the rows removed in the grid. New rows come from GetAddRow
 * (one row with the next film letter) or GetDefaultAddRow (a batch added to the session-held
 * list), and the row edit command saves a single row before opening the reshoot-reason window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class QualityRating : PageBase
    {
        #region 定义项
        /// <summary>
        /// 委托明细ID集合
        /// </summary>
        private List<string> loadCH_TrustItemIDs;

        /// <summary>
        /// 质量评级数据集合
        /// </summary>
        private List<Model.QualityRatingItem> qualityRatings
        {
            // Reads from Session under a fixed key, so the list belongs to the user's session
            // rather than to one page view, and it returns null until a list has been stored under
            // that key.
            get
            {
                return Session["CheckManage_QualityRating_qualityRatings"] as List<Model.QualityRatingItem>;
            }
            set
            {
                Session["CheckManage_QualityRating_qualityRatings"] = value;
            }
        }

        /// <summary>
        /// 质量评级ID
        /// </summary>
        private string QualityRatingId
        {
            get
            {
                // ViewState travels with the page round trip, and the cast gives null before the
                // first assignment. GetAddRow sets this to each new row's id, and
                // SubmitQualityRating overwrites it with each saved row's id, so it holds
                // whichever id was written last.
                return (string)ViewState["QualityRatingId"];
            }
            set
            {
                ViewState["QualityRatingId"] = value;
            }
        }

        /// <summary>
        /// 批次ID
        /// </summary>
        private string BatchId
        {
            get
            {
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }

        /// <summary>
        /// 单线图ID
        /// </summary>
        private string ISO_ID
        {
            get
            {
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
            }
        }
        /// <summary>
        /// 检测方式
        /// </summary>
        private string NDT
        {
            get
            {
                // Compared with "PAUT" in GetDefaultAddRow to decide whether film numbers stay
                // empty; while unset it is null, which counts as not PAUT.
                return (string)ViewState["NDT"];
            }
            set
            {
                ViewState["NDT"] = value;
            }
        }
        #endregion 

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            // The confirm only removes the selected rows on the client; the database delete
            // happens later, when save processes Grid1.GetDeletedList.
            return Confirm.GetShowReference("确定移除选中行吗？",
                String.Empty,
                MessageBoxIcon.Question,
                Grid1.GetDeleteSelectedRowsReference(),
                String.Empty);
        }

        /// <summary>
        /// Grid1_PreDataBound
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // Attaches the confirm script to the Delete column before each bind; the column is
            // found by its id, and if no column has that id the as-cast gives null and the
            // assignment throws.
            LinkButtonField Delete = Grid1.FindColumn("Delete") as LinkButtonField;
            Delete.OnClientClick = GetDeleteScript();

            LinkButtonField RemakeResult = Grid1.FindColumn("RemakeResult") as LinkButtonField;
        }

        /// <summary>
        /// 是否可以删除判断
        /// </summary>
        /// <param name="repairItemId"></param>
        /// <returns></returns>
        private bool judgementDelete(string repairItemId)
        {
            string message = "";
            Model.HJGL_CH_RepairItemRecord repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemId);

            // Only a printed repair record blocks deletion; the message text doubles as the result
            // flag, where an empty message means deletion is allowed.
            if (repairItemRecord.IsPrint == true)
            {
                message = "返修焊接记录已打印，无法删除";
            }

            if (message == "")
            {
                return true;
            }
            else
            {
                ShowNotify(message);
                return false;
            }
        }
        #endregion

        #region 排序
        // grid排序
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // 绑定表格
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
            // The submit right is checked against the current project, the user, a fixed menu id
            // and the button name "提交"; without it only an alert is shown and nothing is saved.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                // Rows are saved only after the reshoot-reason check below passes, so a missing
                // reason stops the whole submission.

                foreach (JObject mergedRow in Grid1.GetMergedData())
                {
                    // Each merged row is a JObject whose "values" holds the cells by column id.
                    // Boolean cells arrive as strings, and Convert.ToBoolean on a null string
                    // gives false, so a row with no Remake value passes the check.
                    JObject values = mergedRow.Value<JObject>("values");
                    if (Convert.ToBoolean(values.Value<string>("Remake")))
                    {
                        string QualityRatingId = values.Value<string>("QualityRatingId");
                        // A reshoot row needs at least one HJGL_BO_RemakeReason whose
                        // QualityRatingId matches the row's id; the edit row command in
                        // Grid1_RowCommand saves the row and opens the editor that creates such a
                        // reason.
                        var q = Funs.DB.HJGL_BO_RemakeReason.FirstOrDefault(x => x.QualityRatingId == QualityRatingId);

                        if (q == null)
                        {
                            ShowNotify("重拍口需先编辑重拍记录才可提交！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                // Success is reported only after SubmitQualityRating returns; an exception inside
                // it ends the postback before this notify.
                this.SubmitQualityRating();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 批量保存
        /// </summary>
        private void SubmitQualityRating()
        {
            // These accumulators belong to one trust item at a time. Rows are processed in grid
            // order and grouped by consecutive CH_TrustItemID values, so the counters, isOK and
            // isRepaired describe only the group currently open under currCH_TrustItemId.
            int filmNum = 0;    // 底片数量

            int rMaterialNum = 0;// 重照数量

            string currCH_TrustItemId = string.Empty;

            // 超声监测（TOFD\PAAT)有合格
            bool isOK = true;
            // 超声监测（TOFD\PAAT)有返修
            bool isRepaired = false;
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                JObject values = mergedRow.Value<JObject>("values");
                string CH_TrustItemID = values.Value<string>("CH_TrustItemID");
                // Rows with an empty DefectResult are skipped completely: they are not saved, not
                // counted, and do not close the current group.
                if (!string.IsNullOrEmpty(values.Value<string>("DefectResult")))
                {
                    // A change of trust item closes the previous group before this row is handled.
                    // The rows of one trust item must be adjacent; if another id splits them, the
                    // item is closed twice, and its second write-back carries only the counts
                    // gathered after the split.
                    if (currCH_TrustItemId != CH_TrustItemID)
                    {
                        // On the first qualifying row the previous id is still empty, and the null
                        // check below skips the write-back when no trust item is returned.
                        Model.HJGL_CH_TrustItem currTrustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(currCH_TrustItemId);
                        if (currTrustItem != null)
                        {
                            BLL.HJGL_PW_JointInfoService.JointFileNumWriteBack(currTrustItem.JOT_ID, filmNum);//拍片数量
                            BLL.HJGL_PW_JointInfoService.JointRMaterialWriteBack(currTrustItem.JOT_ID, rMaterialNum);//重拍片数量
                            Model.HJGL_CH_Trust currTrust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(currTrustItem.CH_TrustID);
                            // For every NDT method except the one with this fixed id, the state
                            // comes from the group's rows: any "不合格" gives "4"; otherwise any
                            // reshoot row gives "3", else "2". Example: two rows marked 合格, with
                            // Remake set on the second, give "3". For the fixed-id method the
                            // stored state is kept but still written back.
                            if (currTrust.CH_NDTMethod != "20d2cbca-8b3d-434b-b1c1-181796986fa5")
                            {
                                if (isOK)
                                {
                                    if (isRepaired)
                                    {
                                        currTrustItem.States = "3";  //state修改
                                    }
                                    else
                                    {
                                        currTrustItem.States = "2";  //state修改
                                    }
                                }
                                else
                                {
                                    currTrustItem.States = "4";  //state修改
                                }
                            }
                            // The joint receives the state even when it was left unchanged. Film
                            // counts are written just above, and for methods other than the fixed
                            // one they stay 0, because counting happens only in that method's
                            // branch below.
                            BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(currTrustItem.JOT_ID, currTrust.CH_NDTMethod, currTrustItem.States);
                            currTrustItem.FeedbackMan = this.CurrUser.UserName;//反馈人
                            currTrustItem.FeedbackDate = DateTime.Now;//反馈日期  
                            BLL.HJGL_CH_TrustItemService.UpdateTrustItem(currTrustItem);
                        }
                        // Opening the new group resets every accumulator, so no count or flag
                        // carries over from the previous trust item.
                        currCH_TrustItemId = CH_TrustItemID;
                        isOK = true;
                        isRepaired = false;
                        filmNum = 0;
                        rMaterialNum = 0;
                    }

                    // The toolbar's equipment, shooter and date are copied onto each saved row's
                    // trust item, but only when they are filled in, and the trust item is saved at
                    // the end of this iteration. An unparsable date makes Convert.ToDateTime
                    // throw.
                    Model.HJGL_CH_TrustItem trustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(CH_TrustItemID);
                    // The literal string "null" is the drop-down value that is treated as no
                    // selection.
                    if (this.drpEquipment.SelectedValue != "null")
                    {
                        trustItem.EquipmentId = this.drpEquipment.SelectedValue;
                    }
                    if (!string.IsNullOrEmpty(this.txtShootMan.Text))
                    {
                        trustItem.ShootMan = this.txtShootMan.Text.Trim();
                    }
                    if (!string.IsNullOrEmpty(this.txtShootDate.Text))
                    {
                        trustItem.ShootDate = Convert.ToDateTime(this.txtShootDate.Text); ;
                    }

                    Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
                    Model.HJGL_PW_JointInfo jot = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(trustItem.JOT_ID);

                    // A fresh entity is built from the row every time; whether it is inserted or
                    // updated depends on the row's QualityRatingId further down.
                    Model.HJGL_BO_QualityRating qualityRating = new Model.HJGL_BO_QualityRating
                    {
                        CH_TrustItemID = CH_TrustItemID
                    };
                    if (!string.IsNullOrEmpty(jot.ISO_ID))
                    {
                        qualityRating.ISO_ID = jot.ISO_ID;
                    }
                    if (!string.IsNullOrEmpty(trustItem.JOT_ID))
                    {
                        qualityRating.JOT_ID = trustItem.JOT_ID;
                    }
                    // 重拍
                    qualityRating.Remake = Convert.ToBoolean(values.Value<string>("Remake"));
                    qualityRating.RemakeResult = values.Value<string>("RemakeResult");
                    // Column index 5 is checked by position. When that column is hidden the film
                    // number is stored as null instead of the cell text, so reordering the grid
                    // columns changes which column controls this.
                    if (Grid1.Columns[5].Hidden)
                    {
                        qualityRating.FilmNum = null;
                    }
                    else
                    {
                        qualityRating.FilmNum = values.Value<string>("FilmNum");    // 底片编号
                    }
                    qualityRating.RepairTag = values.Value<string>("RepairTag");  // 返修标识
                    qualityRating.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));       // 重照
                    qualityRating.Cack = Convert.ToBoolean(values.Value<string>("Cack"));               // 裂纹
                    qualityRating.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));         // 未熔合
                    qualityRating.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));  // 未焊透
                    qualityRating.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));   // 条形
                    qualityRating.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects"));  // 圆形
                    qualityRating.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects"));  // 深孔
                    qualityRating.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));     // 根部内凹
                    qualityRating.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));    // 根部咬边
                    qualityRating.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));   // 伪缺陷
                    qualityRating.DefectLength = values.Value<string>("DefectLength");  // 缺陷长度
                    qualityRating.DefectResult = values.Value<string>("DefectResult");  // 缺陷性质
                    qualityRating.DefectRation = values.Value<string>("DefectRation");  // 缺陷等级
                    qualityRating.SignDate = Funs.GetNewDateTime(values.Value<string>("SignDate"));    // 复验日期
                    qualityRating.Remark = values.Value<string>("Remark");  // 备注
                    qualityRating.DetectLength = Funs.GetNewDecimal(values.Value<string>("DetectLength"));  // 探测长度 
                    qualityRating.PeakAmplitude = values.Value<string>("PeakAmplitude"); // 峰值波幅
                    qualityRating.DefectLocation = values.Value<string>("DefectLocation");  // 缺陷位置
                    qualityRating.DepthDefect = Funs.GetNewDecimal(values.Value<string>("DepthDefect"));    // 深度缺陷
                    qualityRating.IndicatingLength = Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));// 指示长度
                    qualityRating.DefectHeight = Funs.GetNewDecimal(values.Value<string>("DefectHeight"));  // 缺陷高度
                    qualityRating.DefectsHighSide = Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));   // 缺陷高度侧（上下）
                    qualityRating.DefectSize = Funs.GetNewDecimal(values.Value<string>("DefectSize"));    // 缺陷大小
                    qualityRating.DefectNature = values.Value<string>("DefectNature");  // 缺陷性质


                    // Only the exact text "不合格" fails the group; an empty or any other IsPass
                    // value leaves isOK true.
                    if (values.Value<string>("IsPass") == "不合格")
                    {
                        isOK = false;
                    }
                    // A reshoot row marks the group as repaired, which turns a passing state from
                    // "2" into "3".
                    if (Convert.ToBoolean(values.Value<string>("Remake"))) //判断是否返修
                    {
                        isRepaired = true;
                    }
                    qualityRating.IsPass = values.Value<string>("IsPass");
                    // No local variable of this name exists in this method, so this writes the
                    // page's ViewState-backed QualityRatingId; the id then decides between insert
                    // and update below.
                    QualityRatingId = values.Value<string>("QualityRatingId");
                    // Films and reshoot films are counted only for the fixed-id method, one film
                    // per saved row. Example: three rows with DefectResult set, one of them with
                    // RMaterial checked, give filmNum 3 and rMaterialNum 1 for that joint.
                    if (trust.CH_NDTMethod == "20d2cbca-8b3d-434b-b1c1-181796986fa5")
                    {
                        if (!string.IsNullOrEmpty(qualityRating.DefectResult))
                        {
                            filmNum++;
                            if (qualityRating.RMaterial == true)
                            {
                                rMaterialNum++;
                            }
                            // Inserts when no record has this id yet; otherwise updates, copying
                            // RemakeResult from the stored record so the grid value never replaces
                            // it on an update.
                            Model.HJGL_BO_QualityRating q = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                            if (q == null)
                            {
                                qualityRating.QualityRatingId = QualityRatingId;
                                BLL.HJGL_BO_QualityRatingService.AddQualityRating(qualityRating);
                            }
                            else
                            {
                                Model.HJGL_BO_QualityRating qs = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                                if (qs != null)
                                {
                                    qualityRating.RemakeResult = qs.RemakeResult;
                                }
                                qualityRating.QualityRatingId = QualityRatingId;
                                BLL.HJGL_BO_QualityRatingService.UpadteQualityRating(qualityRating);
                            }
                        }
                    }
                    else
                    {
                        // Other methods take the same insert-or-update path but do not count
                        // films.
                        Model.HJGL_BO_QualityRating q = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                        if (q == null)
                        {
                            qualityRating.QualityRatingId = QualityRatingId;
                            BLL.HJGL_BO_QualityRatingService.AddQualityRating(qualityRating);
                        }
                        else
                        {
                            Model.HJGL_BO_QualityRating qs = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                            if (qs != null)
                            {
                                qualityRating.RemakeResult = qs.RemakeResult;
                            }
                            qualityRating.QualityRatingId = QualityRatingId;
                            BLL.HJGL_BO_QualityRatingService.UpadteQualityRating(qualityRating);
                        }
                    }
                    // Persists the equipment, shooter and date set on the trust item above, even
                    // when the group-closing step saved the same item earlier.
                    BLL.HJGL_CH_TrustItemService.UpdateTrustItem(trustItem); //state修改
                    // 更改委托批次打印时间为空，以达到每次修改质量评级都可以打印最新报告
                    var reportList = from x in Funs.DB.HJGL_CH_TestingReportPrint where x.ISO_ID == jot.ISO_ID && x.Specifications == jot.JOT_JointDesc && x.NDT_ID == trust.CH_NDTMethod && x.BatchId == trust.BatchId select x;
                    // Print records are matched by the joint's ISO, its JOT_JointDesc stored as
                    // Specifications, the trust's NDT method and its batch. Only the first match
                    // has Printer and PrintTime cleared, and the change is submitted at once
                    // through the shared Funs.DB context.
                    if (reportList.Count() > 0)
                    {
                        Model.HJGL_CH_TestingReportPrint report = Funs.DB.HJGL_CH_TestingReportPrint.FirstOrDefault(x => x.TestingReportPrintId == reportList.First().TestingReportPrintId);

                        report.Printer = null;
                        report.PrintTime = null;
                        Funs.DB.SubmitChanges();
                    }
                }
            }

            // Closes the last open group, which the loop never reaches because no later row
            // changes the id; this is skipped when no row had a DefectResult.
            if (!string.IsNullOrEmpty(currCH_TrustItemId))
            {
                Model.HJGL_CH_TrustItem currTrustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(currCH_TrustItemId);
                Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(currTrustItem.CH_TrustID);
                if (trust.CH_NDTMethod != "20d2cbca-8b3d-434b-b1c1-181796986fa5")
                {
                    if (isOK)
                    {
                        if (isRepaired)
                        {
                            currTrustItem.States = "3";
                        }
                        else
                        {
                            currTrustItem.States = "2";
                        }
                    }
                    else
                    {
                        currTrustItem.States = "4";
                    }
                }
                currTrustItem.FeedbackMan = this.CurrUser.UserName;
                currTrustItem.FeedbackDate = DateTime.Now;
                BLL.HJGL_PW_JointInfoService.JointFileNumWriteBack(currTrustItem.JOT_ID, filmNum);
                BLL.HJGL_PW_JointInfoService.JointRMaterialWriteBack(currTrustItem.JOT_ID, rMaterialNum);
                // This final group also writes the check state back to the joint, as the groups
                // closed inside the loop do.
                BLL.HJGL_PW_JointInfoService.JointCheckStateWriteBack(currTrustItem.JOT_ID, trust.CH_NDTMethod, currTrustItem.States);
                BLL.HJGL_CH_TrustItemService.UpdateTrustItem(currTrustItem);
            }


            //删除数据
            var deleteList = Grid1.GetDeletedList();
            // Grid deletions run after all saves. GetDeletedList yields row indexes, and the first
            // data key of each such row is passed as the rating id to delete.
            foreach (int rowIndex in deleteList)
            {
                string id = Grid1.DataKeys[rowIndex][0].ToString();
                BLL.HJGL_BO_QualityRatingService.DeleteQualityRating(id);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="qualityRatingId"></param>
        private void SubmitQualityRating(string qualityRatingId)
        {
            // Saves only the row whose QualityRatingId equals the given id, using the same field
            // mapping as the batch save. It leaves trust item states, film counts and print
            // records untouched. Grid1_RowCommand uses it so the rating exists before its reshoot
            // reason is edited.
            string tempTrustCHId = string.Empty;
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                JObject values = mergedRow.Value<JObject>("values");
                string CH_TrustItemID = values.Value<string>("CH_TrustItemID");
                string qR_Id = values.Value<string>("QualityRatingId");
                // Rows with other ids are ignored; if no row matches, nothing is saved.
                if (qR_Id == qualityRatingId)
                {
                    Model.HJGL_CH_TrustItem trustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(CH_TrustItemID);
                    if (this.drpEquipment.SelectedValue != "null")
                    {
                        trustItem.EquipmentId = this.drpEquipment.SelectedValue;
                    }
                    if (!string.IsNullOrEmpty(this.txtShootMan.Text))
                    {
                        trustItem.ShootMan = this.txtShootMan.Text.Trim();
                    }
                    if (!string.IsNullOrEmpty(this.txtShootDate.Text))
                    {
                        trustItem.ShootDate = Convert.ToDateTime(this.txtShootDate.Text); ;
                    }
                    Model.HJGL_CH_Trust currtrust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
                    Model.HJGL_PW_JointInfo jot = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(trustItem.JOT_ID);

                    Model.HJGL_BO_QualityRating qualityRating = new Model.HJGL_BO_QualityRating
                    {
                        CH_TrustItemID = CH_TrustItemID
                    };
                    if (!string.IsNullOrEmpty(jot.ISO_ID))
                    {
                        qualityRating.ISO_ID = jot.ISO_ID;
                    }
                    if (!string.IsNullOrEmpty(trustItem.JOT_ID))
                    {
                        qualityRating.JOT_ID = trustItem.JOT_ID;
                    }
                    // 重拍
                    qualityRating.Remake = Convert.ToBoolean(values.Value<string>("Remake"));
                    qualityRating.RemakeResult = values.Value<string>("RemakeResult");
                    if (Grid1.Columns[5].Hidden)
                    {
                        qualityRating.FilmNum = null;
                    }
                    else
                    {
                        qualityRating.FilmNum = values.Value<string>("FilmNum");    // 底片编号
                    }
                    qualityRating.RepairTag = values.Value<string>("RepairTag");  // 返修标识
                    qualityRating.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));       // 重照
                    qualityRating.Cack = Convert.ToBoolean(values.Value<string>("Cack"));               // 裂纹
                    qualityRating.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));         // 未熔合
                    qualityRating.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));  // 未焊透
                    qualityRating.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));   // 条形
                    qualityRating.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects"));  // 圆形
                    qualityRating.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects"));  // 深孔
                    qualityRating.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));     // 根部内凹
                    qualityRating.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));    // 根部咬边
                    qualityRating.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));   // 伪缺陷
                    qualityRating.DefectLength = values.Value<string>("DefectLength");  // 缺陷长度
                    qualityRating.DefectResult = values.Value<string>("DefectResult");  // 缺陷性质
                    qualityRating.DefectRation = values.Value<string>("DefectRation");  // 缺陷等级
                    qualityRating.SignDate = Funs.GetNewDateTime(values.Value<string>("SignDate"));    // 复验日期
                    qualityRating.Remark = values.Value<string>("Remark");  // 备注
                    qualityRating.DetectLength = Funs.GetNewDecimal(values.Value<string>("DetectLength"));  // 探测长度 
                    qualityRating.PeakAmplitude = values.Value<string>("PeakAmplitude"); // 峰值波幅
                    qualityRating.DefectLocation = values.Value<string>("DefectLocation");  // 缺陷位置
                    qualityRating.DepthDefect = Funs.GetNewDecimal(values.Value<string>("DepthDefect"));    // 深度缺陷
                    qualityRating.IndicatingLength = Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));// 指示长度
                    qualityRating.DefectHeight = Funs.GetNewDecimal(values.Value<string>("DefectHeight"));  // 缺陷高度
                    qualityRating.DefectsHighSide = Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));   // 缺陷高度侧（上下）
                    qualityRating.DefectSize = Funs.GetNewDecimal(values.Value<string>("DefectSize"));    // 缺陷大小
                    qualityRating.DefectNature = values.Value<string>("DefectNature");  // 缺陷性质
                    qualityRating.IsPass = values.Value<string>("IsPass");
                    QualityRatingId = values.Value<string>("QualityRatingId");

                    // Follows the same insert-or-update rule as the batch save: on an update, the
                    // stored RemakeResult wins over the grid value.
                    Model.HJGL_BO_QualityRating q = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                    if (q == null)
                    {
                        qualityRating.QualityRatingId = QualityRatingId;
                        BLL.HJGL_BO_QualityRatingService.AddQualityRating(qualityRating);
                    }
                    else
                    {
                        Model.HJGL_BO_QualityRating qs = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(QualityRatingId);
                        if (qs != null)
                        {
                            qualityRating.RemakeResult = qs.RemakeResult;
                        }
                        qualityRating.QualityRatingId = QualityRatingId;
                        BLL.HJGL_BO_QualityRatingService.UpadteQualityRating(qualityRating);
                    }
                    // Stops the scan at the first matching row, so a duplicated id in the grid is
                    // saved only once.
                    break;
                }
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.GetAddRow();
        }
        /// <summary>
        /// 增加行。
        /// </summary>
        private void GetAddRow()
        {
            // Builds a default row for the joint chosen in drpJointNo, filling the project code,
            // ISO number, joint number, qualified level and welder code when each lookup succeeds;
            // any missing piece is left out of the row.
            string deleteScript = GetDeleteScript();
            JObject defaultObj = new JObject();
            string CH_TrustItemID = this.drpJointNo.SelectedValue;
            Model.HJGL_CH_TrustItem ch_TrustItem = BLL.HJGL_TrustManageEditService.GetCH_TrustItemById(CH_TrustItemID);
            if (ch_TrustItem != null)
            {
                defaultObj.Add("CH_TrustItemID", CH_TrustItemID);
                Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(ch_TrustItem.CH_TrustID);
                if (trust != null)
                {
                    if (!string.IsNullOrEmpty(trust.ProjectId))
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                        if (project != null)
                        {
                            defaultObj.Add("ProjectCode", project.ProjectCode);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(ch_TrustItem.JOT_ID))
                {
                    Model.HJGL_PW_JointInfo joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(ch_TrustItem.JOT_ID);
                    if (joint != null)
                    {
                        if (!string.IsNullOrEmpty(joint.ISO_ID))
                        {
                            Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(joint.ISO_ID);
                            if (iso != null)
                            {
                                defaultObj.Add("ISO_IsoNo", iso.ISO_IsoNo);
                            }
                        }
                        defaultObj.Add("JOT_JointNo", joint.JOT_JointNo);
                        defaultObj.Add("JOT_QualifiedLevel", joint.JOT_QualifiedLevel);
                        if (!string.IsNullOrEmpty(joint.JOT_CellWelder))
                        {
                            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(joint.JOT_CellWelder);
                            if (welder != null)
                            {
                                defaultObj.Add("WED_Code", welder.WED_Code);
                            }
                        }
                    }
                }
            }

            // The new film letter follows the highest film number already in the grid. Non-empty
            // values are collected and sorted, the loop leaves the last one in filmNum, and its
            // first character is advanced by one. Example: A, C, B sort to A, B, C, so the new row
            // gets D; with no values it gets A.
            if (Grid1.GetMergedData().Count() > 0)
            {
                string filmNum = string.Empty;
                List<string> strList = new List<string>();
                foreach (JObject mergedRow1 in Grid1.GetMergedData())
                {
                    string value = string.Empty;
                    JObject values1 = mergedRow1.Value<JObject>("values");

                    value = values1.Value<string>("FilmNum");

                    if (!string.IsNullOrEmpty(value))
                    {
                        strList.Add(value);
                    }
                    // Rows with a null or empty FilmNum are left out; if none remain, "A" is used.
                    strList.Sort();
                }
                foreach (string item in strList)
                {
                    filmNum = item;
                }
                // Only the first character counts, so "B2" also yields "C"; the step is one
                // character code up.
                string CUnit = string.IsNullOrEmpty(filmNum) ? "A" : Convert.ToChar((Convert.ToInt16(filmNum.ToCharArray()[0])) + 1).ToString();
                defaultObj.Add("FilmNum", CUnit);
            }
            else
            {
                defaultObj.Add("FilmNum", "A");
            }

            //重拍
            bool rMaterial = Convert.ToBoolean(defaultObj.Value<string>("RMaterial"));
            //裂纹
            bool cack = Convert.ToBoolean(defaultObj.Value<string>("Cack"));
            //未熔合
            bool notFusion = Convert.ToBoolean(defaultObj.Value<string>("NotFusion"));
            //未焊透
            bool notPenetration = Convert.ToBoolean(defaultObj.Value<string>("NotPenetration"));
            //条形
            bool stripDefects = Convert.ToBoolean(defaultObj.Value<string>("StripDefects"));
            //圆形
            bool circularDefects = Convert.ToBoolean(defaultObj.Value<string>("CircularDefects"));
            //深孔
            bool deepHoleDefects = Convert.ToBoolean(defaultObj.Value<string>("DeepHoleDefects"));
            //根部内凹
            bool rootsConcave = Convert.ToBoolean(defaultObj.Value<string>("RootsConcave"));
            //根部咬边
            bool rootsBiteEdge = Convert.ToBoolean(defaultObj.Value<string>("RootsBiteEdge"));
            //伪缺陷
            bool pseudoDefects = Convert.ToBoolean(defaultObj.Value<string>("PseudoDefects"));

            if (rMaterial || cack || notFusion || notPenetration || stripDefects || circularDefects || deepHoleDefects || rootsConcave || rootsBiteEdge || pseudoDefects)
            {
                defaultObj.Add("RepairTag", "R1");
            }
            defaultObj.Add("SignMan", this.CurrUser.UserName);
            // SignDate is added as a DateTime and IsPass defaults to "合格"; the user can change
            // both in the grid.
            defaultObj.Add("SignDate", DateTime.Now);
            defaultObj.Add("IsPass", "合格");

            // The new id is placed on the client row and in ViewState before any database record
            // exists. The reshoot-reason link is built with it, and the record itself is stored
            // only on save or through the row edit command.
            this.QualityRatingId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_QualityRating));

            defaultObj.Add("QualityRatingId", this.QualityRatingId);
            // The Delete cell is raw HTML carrying the same confirm script as the Delete column;
            // RemakeResultEdit opens Window2 for this row's id.
            defaultObj.Add("Delete", String.Format(@"<a href=""javascript:;"" onclick=""{0}""><img src=""{1}""/></a>", deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));
            string remakeReasonScript = GetRemakeReasonScript(this.QualityRatingId);
            defaultObj.Add("RemakeResultEdit", String.Format(@"<a href=""javascript:;"" onclick=""{0}""><img src=""{1}""/></a>", remakeReasonScript, IconHelper.GetResolvedIconUrl(Icon.TableEdit)));
            // The row exists only on the client until the next postback, when it comes back as a
            // new merged row.
            Grid1.AddNewRecord(defaultObj, true);
        }

        /// <summary>
        /// 增加行。
        /// </summary>
        private void GetDefaultAddRow(int rowNum, string cH_TrustItemID)
        {
            // Builds rowNum rating items for one trust item and adds them to the user's
            // qualityRatings list (kept in the session for the later postbacks), so it must be
            // set up before this is called.
            string deleteScript = GetDeleteScript();
            // Looks up the shared header values once. Each one stays empty when the trust item or
            // its own lookup returns null, and TestingCode comes from the record of the trust's
            // NDT method.
            Model.HJGL_CH_TrustItem ch_TrustItem = BLL.HJGL_TrustManageEditService.GetCH_TrustItemById(cH_TrustItemID);
            string projectCode = string.Empty;
            string ISO_IsoNo = string.Empty;
            string JOT_JointNo = string.Empty;
            string JOT_QualifiedLevel = string.Empty;
            string WED_Code = string.Empty;
            string TestingCode = string.Empty;
            if (ch_TrustItem != null)
            {
                Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(ch_TrustItem.CH_TrustID);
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
                    Model.HJGL_BS_NDTType testing = BLL.HJGL_TestingService.GetTestingByTestingId(trust.CH_NDTMethod);
                    if (testing != null)
                    {
                        TestingCode = testing.NDT_Code;
                    }
                }
                if (!string.IsNullOrEmpty(ch_TrustItem.JOT_ID))
                {
                    Model.HJGL_PW_JointInfo joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(ch_TrustItem.JOT_ID);
                    if (joint != null)
                    {
                        if (!string.IsNullOrEmpty(joint.ISO_ID))
                        {
                            Model.HJGL_PW_IsoInfo iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(joint.ISO_ID);
                            if (iso != null)
                            {
                                ISO_IsoNo = iso.ISO_IsoNo;
                            }
                        }
                        JOT_JointNo = joint.JOT_JointNo;
                        JOT_QualifiedLevel = joint.JOT_QualifiedLevel;
                        if (!string.IsNullOrEmpty(joint.JOT_CellWelder))
                        {
                            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(joint.JOT_CellWelder);
                            if (welder != null)
                            {
                                WED_Code = welder.WED_Code;
                            }
                        }
                    }
                }
            }

            // Rows get film letters A to F by index; from the seventh row onward the letter stays
            // empty.
            for (int i = 0; i < rowNum; i++)
            {
                string filmNum = string.Empty;
                if (i == 0)
                {
                    filmNum = "A";
                }
                if (i == 1)
                {
                    filmNum = "B";
                }
                if (i == 2)
                {
                    filmNum = "C";
                }
                if (i == 3)
                {
                    filmNum = "D";
                }
                if (i == 4)
                {
                    filmNum = "E";
                }
                if (i == 5)
                {
                    filmNum = "F";
                }
                Model.QualityRatingItem qRItem = new Model.QualityRatingItem
                {
                    ProjectCode = projectCode,
                    ISO_IsoNo = ISO_IsoNo,
                    JOT_QualifiedLevel = JOT_QualifiedLevel,
                    JOT_JointNo = JOT_JointNo,
                    WED_Code = WED_Code
                };

                // The ViewState NDT value decides the film number, while the IsPass and
                // DefectResult defaults below use TestingCode from the trust's method record.
                if (NDT == "PAUT")  //相控阵没有底片
                {
                    qRItem.FilmNum = null;
                }
                else
                {
                    qRItem.FilmNum = filmNum;
                }

                qRItem.SignMan = this.CurrUser.UserName;
                qRItem.SignDate = DateTime.Now;
                // Defaults depend on the batch size. Several rows get an empty IsPass and no
                // DefectResult, and the batch save skips rows without a DefectResult, so those
                // rows are saved only after it is filled in. A single non-PAUT row is pre-rated 合格
                // with DefectResult "I", while a single PAUT row gets null for both.
                if (rowNum > 1)
                {
                    qRItem.IsPass = string.Empty;
                }
                else
                {
                    if (TestingCode == "PAUT")
                    {
                        qRItem.IsPass = null;
                    }
                    else
                    {
                        qRItem.IsPass = "合格";
                    }
                }
                if (rowNum == 1)
                {
                    if (TestingCode == "PAUT")
                    {
                        qRItem.DefectResult = null;
                    }
                    else
                    {
                        qRItem.DefectResult = "I";
                    }
                }

                qRItem.CH_TrustItemID = cH_TrustItemID;
                // Each item gets its own new id, which later decides between insert and update in
                // SubmitQualityRating.
                qRItem.QualityRatingId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_QualityRating));
                qualityRatings.Add(qRItem);
            }
        }
        #endregion

        #region 弹出窗口关闭事件
        /// <summary>
        /// 关闭Window1事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
        }
        #endregion

        #region 重拍原因弹出
        /// <summary>
        /// 重拍原因
        /// </summary>
        /// <param name="id">质量评级ID</param>
        private string GetRemakeReasonScript(string id)
        {
            // The shooter name is read from txtShootMan when the script is built, so it is fixed
            // into the link when the row is created; later edits to the text box do not change it.
            return Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?qualityRatingId={0}&shootMan={1}", id, txtShootMan.Text, "编辑 - "));
        }
        #endregion

        #region grid编辑事件
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // 编辑选中行
            string qualityRatingId = Grid1.DataKeys[e.RowIndex][0].ToString();
            // The data key is read before the command name is checked, so every row command
            // resolves a rating id, but only "edit" acts on it. The row is saved first so that the
            // reshoot-reason window opens for a stored rating.
            if (e.CommandName == "edit")
            {
                this.SubmitQualityRating(qualityRatingId);
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?QualityRatingId={0}", qualityRatingId, "编辑 - ")));
            }
        }

        /// <summary>
        /// 管线号选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox2_TextChanged(object sender, EventArgs e)
        {
            // Changing the text hides the add button and rebinds the grid.
            this.btnNew.Hidden = true;
            BindGrid();
        }

        /// <summary>
        /// 将数据库中的RepairMark转换成显示的总的JOT_JointNo
        /// </summary>
        /// <param name="RepairItemRecordId"></param>
        /// <returns></returns>
        protected string ConvertJOT_JointNo(object RepairItemRecordId)
        {
            // Builds the display joint number from the repair record by joining the joint number,
            // the film number and the repair mark; for example W12 + A + R1 gives W12AR1. If any
            // lookup along the way returns null, the method returns null.
            if (RepairItemRecordId != null)
            {
                Model.HJGL_CH_RepairItemRecord repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId.ToString());
                if (repairItemRecord != null)
                {
                    Model.HJGL_PW_JointInfo jot = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairItemRecord.JOT_ID);
                    if (jot != null)
                    {
                        return jot.JOT_JointNo + repairItemRecord.FilmNum + repairItemRecord.RepairMark;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
