/*
 * Loads and saves quality ratings for weld repair (rework) inspections through an editable grid,
 * then pushes the results back onto the rework, repair and weld records. btnSave_Click first
 * checks that every row marked for a remake already has a remake record. It then calls
 * SubmitQualityRating, which handles each grid row in turn: it updates the rework detection row,
 * inserts or updates the PV_BO_QualityRating, and picks a detection status. It also passes
 * "passed" states up the repair chain through UpdateAllStates and writes repair marks, film
 * numbers and base-metal counts onto the weld through the static write-back helpers. Page ids live
 * in ViewState, the rating list cache lives in Session, and all database work goes through the
 * shared Funs.DB context, with SubmitChanges called after each step rather than once at the end.
 */
using BLL;
using FineUIPro;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    /// <summary>
    /// 返修质量评定单----3.16.10
    /// </summary>
    public partial class ReworkQualityRating : PageBase
    {
        /// <summary>
        /// 射线底片编号编辑状态
        /// </summary>
        private List<string> loadCH_TrustItemIDs;

        /// <summary>
        /// 质量评定集合缓存
        /// </summary>
        private List<Model.PV_QualityRatingItem> qualityRatings
        {
            get
            {
                // The list is kept in Session under a fixed key, so it survives postbacks but is
                // shared by every copy of this page opened in the same session. Because of the
                // as-cast, it reads as null until something assigns it.
                return Session["YLRQ_ReworkQualityRating_qualityRatings"] as List<Model.PV_QualityRatingItem>;
            }
            set
            {
                // Assigning null removes nothing from Session; it stores null under the same key,
                // and the getter then returns null.
                Session["YLRQ_ReworkQualityRating_qualityRatings"] = value;
            }
        }
        #region 定义项

        /// <summary>
        /// 质量评定编号
        /// </summary>
        private string QualityRatingId
        {
            get
            {
                // GetAddRow stores each newly generated rating id here before putting it into the
                // new grid row. ViewState keeps it for this page's own postbacks only, and it
                // reads as null before the first assignment.
                return (string)ViewState["QualityRatingId"];
            }
            set
            {
                ViewState["QualityRatingId"] = value;
            }
        }

        /// <summary>
        /// 检测编号
        /// </summary>
        private string EntrustCode
        {
            get
            {
                // Stored in ViewState like the other ids, so the value is scoped to this page
                // instance and is null until set.
                return (string)ViewState["EntrustCode"];
            }
            set
            {
                ViewState["EntrustCode"] = value;
            }
        }
        /// <summary>
        /// 返修id
        /// </summary>
        private string RepairItemRecordId
        {
            get
            {
                // SubmitQualityRating uses this id to load the current repair record, and through
                // it the first repair record in the chain, whose MethodId becomes each rating's
                // FirstMethodId.
                return (string)ViewState["RepairItemRecordId"];
            }
            set
            {
                ViewState["RepairItemRecordId"] = value;
            }
        }

        /// <summary>
        /// 返修检测项目id
        /// </summary>
        private string NdtId
        {
            get
            {
                // GetDefaultAddRow looks up the test method by this id, and that method decides
                // whether new items carry a film number.
                return (string)ViewState["NdtId"];
            }
            set
            {
                ViewState["NdtId"] = value;
            }
        }
        #endregion

        #region 获取Grid删除显示消息
        private string GetDeleteScript()
        {
            // Builds a client-side question box whose OK action runs the grid's
            // delete-selected-rows script. Rows removed this way disappear only from the browser
            // grid until the page posts back and saves.
            return Confirm.GetShowReference("确定移除选中行吗？", string.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), string.Empty);
        }
        #endregion

        #region  表格的预览事件
        /// <summary>
        /// 表格的预览事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            //设置‘删除’列的客户端删除事件
            FineUIPro.LinkButtonField deleteField = Grid1.FindColumn("Delete") as FineUIPro.LinkButtonField;
            // Set on every data bind, so the Delete column always carries the
            // confirm-before-remove script after the grid is rebuilt.
            deleteField.OnClientClick = GetDeleteScript();
            FineUIPro.LinkButtonField remakeResultEditField = Grid1.FindColumn("RemakeResult") as FineUIPro.LinkButtonField;//重拍结论编辑按钮
        }
        #endregion

        #region  删除ITEM数据
        /// <summary>
        /// 判定删除
        /// </summary>
        /// <param name="repairItemId">返修记录id</param>
        /// <returns></returns>
        private bool judgementDelete(string repairItemId)
        {
            string strReturn = "";
            // Finds the repair record by its id. Comparing IsPrint with true means a null flag
            // counts as not printed.
            var repairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(e => e.RepairItemRecordId == repairItemId);
            if (repairItem.IsPrint==true)
            {
                strReturn= "返修焊接记录已打印，无法删除";
            }
            // An empty message means no rule blocked the delete. Otherwise the reason is shown to
            // the user and false is returned, so the caller must not delete.
            if (strReturn == "")
            {
                return true;
            }

            else
            {
                ShowNotify(strReturn);
                return false;
            }
        }
        #endregion

        #region 表格排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting triggers a full rebind through BindGrid; no sort state is handled in this
            // handler itself.
            BindGrid();
        }
        #endregion

        #region 保存

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The remake check runs before any row is saved, so a missing remake record stops the
            // whole submission.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                // GetMergedData returns each row's current client values, including edits not yet
                // saved, under the "values" key. Both this check and SubmitQualityRating read rows
                // in the same way.
                JObject values = mergedRow.Value<JObject>("values");
                // Remake arrives as text. Convert.ToBoolean turns a null string into false, so
                // rows without the field are not checked, while text other than true or false
                // throws.
                if (Convert.ToBoolean(values.Value<string>("Remake")))   //检查所有行重拍是否有编辑重拍记录
                {
                    var qualityRatingId = values.Value<string>("QualityRatingId");
                    // A row counts as having a remake record when any PV_BO_RemakeReason row
                    // carries its rating id. The remake editor opened by GetRemakeReasonScript
                    // receives that same id.
                    var remake = Funs.DB.PV_BO_RemakeReason.FirstOrDefault(x => x.QualityRatingId == qualityRatingId);
                    if (remake == null)
                    {
                        ShowNotify("重拍口需先编辑重拍记录才可提交！", MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // The success message appears only if SubmitQualityRating returns normally. Each row
            // inside it commits as it goes, so rows handled before an exception stay saved.
            SubmitQualityRating();
            ShowNotify("提交成功！", MessageBoxIcon.Success);
        }

        #endregion

        #region 保存质量评定方法
        /// <summary>
        /// 保存质量评定方法
        /// </summary>
        private void SubmitQualityRating()
        {
            
            // Overwritten from each row's IsPass text before it is used; the starting value never
            // reaches the status choice.
            bool? isPass = true;//是否合格
            // Reset again at the top of every row so one row's remake flag never carries into the
            // next row.
            var Remakebool = false;//是否重拍

            // Starts as an empty object, so FirstMethodId can be read when no current repair
            // record is found. If the current record exists but its first-repair lookup finds
            // nothing, this becomes null and the FirstMethodId copy is skipped.
            var firstrepairItemRecord = new Model.PV_CH_RepairItemRecord();//第一次返修记录
            //获取第一次返修记录
            var repair = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == RepairItemRecordId);
            if (repair != null)
            {
                //获取
                firstrepairItemRecord = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repair.FirstRepairItemRecordId);
            }

            //遍历评定记录
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                // A rating id not yet in the table is inserted; otherwise the loaded entity is
                // edited in place and committed.
                bool IsNwq = true;//判断是否新增
                Remakebool = false;

                JObject values = mergedRow.Value<JObject>("values");
                var methodId = values.Value<string>("MethodId");

                //修改返修单
                var repairItem = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(s => s.ReworkId == methodId);
                // The literal text "null" is treated as no selection, so only a real choice
                // overwrites the stored equipment.
                if (this.drpEquipment.SelectedValue!="null")
                {
                    repairItem.EquipmentId = this.drpEquipment.SelectedValue;
                }
              
                // A blank shooter or date box leaves the stored value alone instead of clearing
                // it.
                if (!string.IsNullOrEmpty(this.txtShootMan.Text))
                {
                    repairItem.ShootMan = this.txtShootMan.Text.Trim();
                }
                if (!string.IsNullOrEmpty(this.txtShootDate.Text))
                {
                    repairItem.ShootDate = Convert.ToDateTime(this.txtShootDate.Text);
                }

                // Commits the toolbar values for this rework row before the rating itself is
                // saved.
                Funs.DB.SubmitChanges();


                var qualityRatingId = values.Value<string>("QualityRatingId");
                //创建质量评定对象
                var qualityRating = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == qualityRatingId);
                if (qualityRating == null)
                {
                    qualityRating = new Model.PV_BO_QualityRating();
                    qualityRating.QualityRatingId = qualityRatingId;
                }
                else
                {
                    IsNwq = false;
                }
                // The old conclusion and base-metal flag are captured before being overwritten.
                // The weld write-backs below then run only on the save that first fills a
                // conclusion or first sets the flag, not on every later save.
                string oldDefectResult = qualityRating.DefectResult;
                var oldRMaterial = qualityRating.RMaterial;
                qualityRating.MethodId = methodId;
                // An empty WeldingId on the rework row leaves whatever weld id the rating already
                // held.
                if (!string.IsNullOrEmpty(repairItem.WeldingId))
                {
                    qualityRating.WeldingId = repairItem.WeldingId;                     //焊口id
                }
                qualityRating.Remake = Convert.ToBoolean(values.Value<string>("Remake"));                   //是否重拍
                qualityRating.RemakeResult = values.Value<string>("RemakeResult");                                  //重拍结论
                // Column index 4 is tied to the film number. When that column is hidden the film
                // number is stored as null, so moving the column changes this rule.
                if (Grid1.Columns[4].Hidden)
                {
                    qualityRating.FilmNum = null;                                              //底片编号
                }
                else
                {
                    qualityRating.FilmNum = values.Value<string>("FilmNum");                                              //底片编号
                }
                // Null only when the first repair record lookup found nothing. In that case
                // FirstMethodId keeps its previous value, which is null for a new rating.
                if (firstrepairItemRecord != null)
                {
                    qualityRating.FirstMethodId = firstrepairItemRecord.MethodId;
                }
                qualityRating.RepairTag = values.Value<string>("RepairMark");                               //返修标识
                // Each flag is the boolean value of its cell text. A missing cell reads as false,
                // and text other than true or false throws before this row is saved.
                qualityRating.RMaterial = Convert.ToBoolean(values.Value<string>("RMaterial"));             //母材
                qualityRating.Cack = Convert.ToBoolean(values.Value<string>("Cack"));                       //裂纹
                qualityRating.NotFusion = Convert.ToBoolean(values.Value<string>("NotFusion"));             //未熔合
                qualityRating.NotPenetration = Convert.ToBoolean(values.Value<string>("NotPenetration"));   //未焊透
                qualityRating.StripDefects = Convert.ToBoolean(values.Value<string>("StripDefects"));       //条状缺陷
                qualityRating.CircularDefects = Convert.ToBoolean(values.Value<string>("CircularDefects")); //圆形缺陷
                qualityRating.DeepHoleDefects = Convert.ToBoolean(values.Value<string>("DeepHoleDefects")); //深孔缺陷
                qualityRating.RootsConcave = Convert.ToBoolean(values.Value<string>("RootsConcave"));       //根部内凹
                qualityRating.RootsBiteEdge = Convert.ToBoolean(values.Value<string>("RootsBiteEdge"));     //根部咬边
                qualityRating.PseudoDefects = Convert.ToBoolean(values.Value<string>("PseudoDefects"));     //伪缺陷
                qualityRating.DefectLength = values.Value<string>("DefectLength");                          //缺陷长度
                qualityRating.DefectResult = values.Value<string>("DefectResult");                          //结论
                qualityRating.DefectRation = values.Value<string>("DefectRation");                                  //缺陷比
                // The cell text goes through the BLL.Funs helpers because these columns hold a
                // date or decimals rather than text.
                qualityRating.SignDate = BLL.Funs.GetNewDateTime(values.Value<string>("SignDate"));         //签字日期
                qualityRating.Remark = values.Value<string>("Remark");                                      //备注

                qualityRating.DetectLength = BLL.Funs.GetNewDecimal(values.Value<string>("DetectLength"));      //探伤长度 
                qualityRating.PeakAmplitude = values.Value<string>("PeakAmplitude");                                     //峰值幅度
                qualityRating.DefectLocation = values.Value<string>("DefectLocation");          //缺陷位置
                qualityRating.DepthDefect = BLL.Funs.GetNewDecimal(values.Value<string>("DepthDefect"));        //缺陷深度
                qualityRating.IndicatingLength = BLL.Funs.GetNewDecimal(values.Value<string>("IndicatingLength"));    //指示长度
                qualityRating.DefectHeight = BLL.Funs.GetNewDecimal(values.Value<string>("DefectHeight"));//缺陷高度
                qualityRating.DefectsHighSide = BLL.Funs.GetNewDecimal(values.Value<string>("DefectsHighSide"));    //缺陷至近侧
                qualityRating.DefectSize = BLL.Funs.GetNewDecimal(values.Value<string>("DefectSize"));    //缺陷尺寸
                qualityRating.DefectNature = values.Value<string>("DefectNature");                     //缺陷性质
                // IsPass maps to three values: 不合格 gives false, 合格 gives true, and anything else,
                // blank included, gives null. Null then leads to status 4 unless the row is marked
                // for a remake.
                if (values.Value<string>("IsPass") == "不合格")   //是否合格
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


                //检测改变返修单状态  重拍待检测  结论不合格为待返修，合格为待移交 
                if (Convert.ToBoolean(values.Value<string>("Remake")))
                {
                    Remakebool = true;//是否重拍
                }
                // The raw text is what gets stored; the parsed isPass value only drives the status
                // choice below.
                qualityRating.IsPass = values.Value<string>("IsPass");
                // Only new ids are inserted. An existing entity is already tracked by the context,
                // so SubmitChanges writes its edits.
                if (IsNwq)
                    Funs.DB.PV_BO_QualityRating.InsertOnSubmit(qualityRating);
                Funs.DB.SubmitChanges();

                // Status order: a remake wins with 3, then a pass gives 2, and everything else
                // gives 4. For example, a row with Remake true and IsPass 合格 still gets 3 and
                // skips the pass-only weld write-back.
                if (Remakebool == true)  //检查重拍后返修状态改变
                {
                    repairItem.DetectionStatus = 3;   //待重拍
                }
                else if (isPass == true)  //检查是否合格
                {
                    repairItem.DetectionStatus = 2;  //待移交
                    // UpdateAllStates leaves this row's own ReworkId out of its count, so passing
                    // one rework row propagates upward once every other rework row under the same
                    // repair record is already at 2.
                    UpdateAllStates(repairItem.ReworkId, repairItem.RepairItemRecordId);       //更新关联状态

                    var repairItemRecord = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(e => e.RepairItemRecordId == repairItem.RepairItemRecordId);
                    // Only the pass branch writes the weld's per-method status text.
                    // DetectionStatus is 2 here, which JointCheckStateWriteBack turns into 检测合格
                    // for the method behind the repair record's NdtId.
                    JointCheckStateWriteBack(repairItem.WeldingId, repairItemRecord.NdtId,repairItem.DetectionStatus.Value);  //条件合格时焊口检测状态回写
                }
                else
                {
                    repairItem.DetectionStatus = 4;  //待返修
                }

                // The feedback user and time are stamped on the rework row on every save, whatever
                // the outcome.
                repairItem.FeedbackPeople = this.CurrUser.UserName;
                repairItem.FeedbackData = System.DateTime.Now;

                // The method comes from the current repair record's NdtId, so every row in this
                // loop uses the same method.
                var method = Funs.DB.PV_TestMethod.FirstOrDefault(s => s.Ndt_Id == repair.NdtId);//检测项目

                //缺陷性质射线后台计算
                string defectNature = string.Empty;
                // For methods whose code contains RT, the rework row's defect nature is rebuilt
                // from the checked flags each save. This replaces any earlier text, and with no
                // flags checked it becomes an empty string.
                if (method != null && method.Ndt_NdtCode.Contains("RT")) //射线
                {
                    if (qualityRating.Cack == true)
                    {
                        defectNature += "裂纹,";
                    }
                    if (qualityRating.NotFusion == true)
                    {
                        defectNature += "未熔合,";
                    }
                    if (qualityRating.NotPenetration == true)
                    {
                        defectNature += "未焊透,";
                    }
                    if (qualityRating.StripDefects == true)
                    {
                        defectNature += "条状缺陷,";
                    }
                    if (qualityRating.CircularDefects == true)
                    {
                        defectNature += "圆形缺陷,";
                    }
                    if (qualityRating.DeepHoleDefects == true)
                    {
                        defectNature += "深孔缺陷,";
                    }
                    if (qualityRating.RootsConcave == true)
                    {
                        defectNature += "根部内凹,";
                    }
                    if (qualityRating.RootsBiteEdge == true)
                    {
                        defectNature += "根部咬边,";
                    }
                    if (qualityRating.PseudoDefects == true)
                    {
                        defectNature += "伪缺陷,";
                    }
                    //获取最终的缺陷性质
                    if (!string.IsNullOrEmpty(defectNature))
                    {
                        // Cuts the trailing comma. For example, Cack and RootsConcave checked give
                        // "裂纹,根部内凹," and then "裂纹,根部内凹".
                        defectNature = defectNature.Substring(0, defectNature.LastIndexOf(","));
                    }
                    repairItem.DefectNature = defectNature;//保存
                }

                // Commits the status, feedback and defect nature changes on the rework row.
                Funs.DB.SubmitChanges();

                //记录返修标识 以及记录底片号回写焊口
                if (!string.IsNullOrEmpty(qualityRating.DefectResult) && string.IsNullOrEmpty(oldDefectResult))      //已填写结论
                {
                    // The weld write-back runs only when the conclusion goes from empty to filled,
                    // so each rating marks the weld once. The repair tag R1, R2 or R3 picks which
                    // set of weld columns is written, and any other tag writes nothing.
                    if (qualityRating.RepairTag == "R1")
                    {
                        // The code checks are substring tests in the order RT, PT, MT, UT, and the
                        // first match wins. RT appends the film number and bumps a count, while
                        // the other methods only set a repaired flag.
                        if (method.Ndt_NdtCode.Contains("RT"))
                        {
                            WriteBackRT1RepairFilmAndNum(repairItem.WeldingId, qualityRating.FilmNum);     //RT返修底片
                        }
                        else if (method.Ndt_NdtCode.Contains("PT"))
                        {
                            WriteBackPTIsRepair1(repairItem.WeldingId, true);                 //PT
                        }
                        else if (method.Ndt_NdtCode.Contains("MT"))
                        {
                            WriteBackMTIsRepair1(repairItem.WeldingId, true);                  //MT
                        }
                        else if (method.Ndt_NdtCode.Contains("UT"))
                        {
                            // Within the UT branch, an exact code of UT goes to the UT columns.
                            // Any other code containing UT, such as PAUT, goes to the PAUT
                            // columns.
                            if (method.Ndt_NdtCode == "UT")
                            {
                                WriteBackUTIsRepair1(repairItem.WeldingId, true);                   //UT
                            }
                            else
                            {
                                WriteBackPAUTIsRepair1(repairItem.WeldingId, true);                   //PAUT
                            }
                        }
                    }
                    else if (qualityRating.RepairTag == "R2")
                    {
                        // Same dispatch as R1, but into the weld's second-repair columns and
                        // flags.
                        if (method.Ndt_NdtCode.Contains("RT"))
                        {
                            WriteBackRT2RepairFilmAndNum(repairItem.WeldingId, qualityRating.FilmNum);     //RT返修底片
                        }
                        else if (method.Ndt_NdtCode.Contains("PT"))
                        {
                            WriteBackPTIsRepair2(repairItem.WeldingId, true);                  //PT
                        }
                        else if (method.Ndt_NdtCode.Contains("MT"))
                        {
                            WriteBackMTIsRepair2(repairItem.WeldingId, true);                  //MT
                        }
                        else if (method.Ndt_NdtCode.Contains("UT"))
                        {
                            if (method.Ndt_NdtCode == "UT")
                            {
                                WriteBackUTIsRepair2(repairItem.WeldingId, true);                   //UT
                            }
                            else
                            {
                                WriteBackPAUTIsRepair2(repairItem.WeldingId, true);                   //PAUT
                            }
                        }
                    }
                    else if (qualityRating.RepairTag == "R3")
                    {
                        // Same dispatch again, into the weld's third-repair columns and flags.
                        if (method.Ndt_NdtCode.Contains("RT"))
                        {
                            WriteBackRT3RepairFilmAndNum(repairItem.WeldingId, qualityRating.FilmNum);     //RT返修底片
                        }
                        else if (method.Ndt_NdtCode.Contains("PT"))
                        {
                            WriteBackPTIsRepair3(repairItem.WeldingId, true);                  //PT
                        }
                        else if (method.Ndt_NdtCode.Contains("MT"))
                        {
                            WriteBackMTIsRepair3(repairItem.WeldingId, true);                  //MT
                        }
                        else if (method.Ndt_NdtCode.Contains("UT"))
                        {
                            if (method.Ndt_NdtCode == "UT")
                            {
                                WriteBackUTIsRepair3(repairItem.WeldingId, true);                   //UT
                            }
                            else
                            {
                                WriteBackPAUTIsRepair3(repairItem.WeldingId, true);                   //PAUT
                            }
                        }
                    }
                }

                // Setting the base-metal flag adds one to the weld's base-metal repair count.
                // Saving the same row again does not count it again.
                if (qualityRating.RMaterial == true && oldRMaterial != true)   //母材返修
                {
                    // The count is added to, not set. Clearing the flag on a later save does not
                    // subtract from it in this method.
                    JointRMaterialWriteBack(repairItem.WeldingId, 1);        //母材返修(记录次数)
                }
               
                // Final commit for this row. The write-back helpers have already committed their
                // own weld changes through the same context.
                Funs.DB.SubmitChanges();
      
            }

        }
        #endregion

        #region 记录返修标识，返修底片号回写到焊口表

        /// <summary>
        /// Marks parent repair levels as passed once every other rework detection row under a
        /// repair record is already at 2. When the record has an older repair record, it sets that
        /// record's matching rework row to 2 and recurses one level up. When it has none, it sets
        /// the original PV_ManagementMethod row for the first repair's weld and method to 2. It
        /// stops when a lookup finds nothing or when some other rework row is not yet at 2.
        /// </summary>
        public static void UpdateAllStates(string reworkId, string repairItemRecordId)
        {
            var repairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItemRecordId);
            if (repairItem != null)
            {
                //查找对应的返修单检测状态是否都为合格
                var repairCount = Funs.DB.PV_ReworkManagementMethod.Count(p => p.RepairItemRecordId == repairItemRecordId && p.ReworkId != reworkId && p.DetectionStatus != 2);
                if (repairCount == 0)
                {
                    if (!string.IsNullOrEmpty(repairItem.OldRepairItemRecordId))   //返修大于1次
                    {
                        var nextRepairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItem.OldRepairItemRecordId);
                        if (nextRepairItem != null)
                        {
                            //递归修改父级检测状态
                            var nextRepairItemMethod = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.RepairItemRecordId == nextRepairItem.RepairItemRecordId && p.ReworkId == repairItem.MethodId);
                            if (nextRepairItemMethod != null)
                            {
                                nextRepairItemMethod.DetectionStatus = 2;   //待移交
                                Funs.DB.SubmitChanges();
                                // Each call climbs one level through OldRepairItemRecordId and
                                // repeats the sibling count for that parent record.
                                UpdateAllStates(nextRepairItemMethod.ReworkId, nextRepairItemMethod.RepairItemRecordId);
                            }
                        }
                    }
                    else     //返修一次
                    {
                        var nextRepairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItem.FirstRepairItemRecordId);
                        if (nextRepairItem != null)
                        {
                            // At the first repair level, the original detection row is found by
                            // the first repair record's weld and method.
                            var nextManagementMethod = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.WeldingId == nextRepairItem.WeldingId && p.MethodId == nextRepairItem.MethodId);
                            if (nextManagementMethod != null)
                            {
                                nextManagementMethod.DetectionStatus = 2;   //检测状态改为合格
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 焊口检测状态改变
        /// </summary>
        /// <param name="weldingId"></param>
        /// <param name="ndtid"></param>
        /// <param name="states"></param>
        public static void JointCheckStateWriteBack(string weldingId, string ndtid,int states)
        {
           // Turns a detection status number into the weld's status text for one method: 1 gives
           // 待检测, 2 gives 检测合格, 3 gives 待重检 and 4 gives 待返修. Any other number writes an empty
           // string. A missing weld makes the call do nothing.
           var weld= Funs.DB.PV_WeldInformation.FirstOrDefault(e=>e.WeldingId==weldingId);
            if (weld!=null)
            {
                var method= Funs.DB.PV_TestMethod.FirstOrDefault(p=>p.Ndt_Id== ndtid);
                string val = string.Empty;

                if (states ==1)//待检验
                {
                    val = "待检测";
                }
                if(states == 2)//待移交
                {
                    val = "检测合格";
                }
                if (states==3)//待重检
                {
                    val = "待重检";
                }
                if (states == 4)//待返修
                {
                    val = "待返修";
                }
                // The method is matched by its exact full name, and only these four names have a
                // status column on the weld. Any other method name leaves the weld unchanged,
                // although SubmitChanges still runs.
                if (method.Ndt_NdtName == "射线检测")
                {
                    weld.RT_States = val;
                }
                if (method.Ndt_NdtName == "渗透检测")
                {
                    weld.PT_States = val;
                }
                if (method.Ndt_NdtName == "磁粉检测")
                {
                    weld.MT_States = val;
                }
                if (method.Ndt_NdtName == "超声波检测")
                {
                    weld.UT_States = val;
                }
                Funs.DB.SubmitChanges();
            }
        }
        #endregion
        #endregion

        #region 点击新增按钮方法
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adds one prefilled row to the grid on the client; nothing is written to the database
            // until save.
            GetAddRow();
        }

        /// <summary>
        /// 获取新增时的上一行数据
        /// </summary>
        private void GetAddRow()
        {
            // The delete script is embedded in the new row's Delete cell so the row can be removed
            // in the browser before saving.
            string scripts = GetDeleteScript();
            var values = new JObject();

            // The joint dropdown's value is a ReworkId. The row's project code, weld code, level
            // and welder codes come from that rework row, its entrust record and its weld.
            string reworkId = drpJointNo.SelectedValue;
            Model.PV_ReworkManagementMethod trustDetail = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == reworkId);
            if (trustDetail != null)
            {
                values.Add("MethodId", reworkId);

                Model.PV_EntrustRecord trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == trustDetail.EntrustId);
                if (trust != null)
                {
                    if (!string.IsNullOrEmpty(trust.ProjectId))      //项目号
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                        if (project != null)
                        {
                            values.Add("ProjectCode", project.ProjectCode);
                        }
                    }

                }
                if (!string.IsNullOrEmpty(trustDetail.WeldingId)) //焊口号
                {
                    var Weld = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == trustDetail.WeldingId);
                    if (Weld != null)
                    {
                        var method = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == trustDetail.NdtId);
                        values.Add("WeldingCode", Weld.WeldingCode);
                        values.Add("MethodLevel", method.Ndt_Level);//级别

                        if (!string.IsNullOrEmpty(Weld.BackingWelderId) || !string.IsNullOrEmpty(Weld.CoverWelderId))
                        {
                            // Backing and cover welder ids are joined with a comma and split
                            // again, and Remove drops one empty entry. For example, backing W1
                            // with no cover gives "W1," and then just W1.
                            List<string> welderIds = (string.Format("{0},{1}", Weld.BackingWelderId, Weld.CoverWelderId).Split(',').ToList());
                            welderIds.Remove("");

                            // Welder codes are listed in the order the database returns them,
                            // which need not match the order of the ids.
                            var weldCode = Funs.DB.HJGL_BS_Welder.Where(x => welderIds.Contains(x.WED_ID)).ToList();
                            if (weldCode.Count > 0)
                            {
                                values.Add("WedCode", string.Join(",", weldCode.ConvertAll(p => p.WED_Code)));
                            }
                        }
                    }


                }
            }
            if (Grid1.GetMergedData().Count > 0)
            {
                string film = string.Empty;

                List<string> filmNums = new List<string>();
                // The next film number comes from the greatest existing one: every row's film
                // number is collected and sorted, and the last one is taken.
                foreach (JObject mergedRow in Grid1.GetMergedData())
                {
                    string s = string.Empty;

                    JObject values2 = mergedRow.Value<JObject>("values");
                    s = values2.Value<string>("FilmNum");
                    filmNums.Add(s);
                    filmNums.Sort();
                }

                // The default string sort puts nulls first, so blank film numbers win only when
                // every row is blank, and then no FilmNum is added.
                film = filmNums.LastOrDefault();

                if (!string.IsNullOrEmpty(film))
                {
                    // Only the first character is advanced by one, so "A" gives "B" and "B3" gives
                    // "C". A longer suffix is not carried over.
                    string endStrNum = Convert.ToChar((Convert.ToInt16(film.ToCharArray()[0]) + 1)).ToString();
                    values.Add("FilmNum", endStrNum);
                }
            }
            else
            {
                // An empty grid starts film numbering at "A".
                values.Add("FilmNum", "A");
            }
            // A flag absent from the row values reads as false. R1 is added only when at least one
            // base-metal or defect flag is true.
            bool RM = Convert.ToBoolean(values.Value<string>("RMaterial"));//母材
            bool RC = Convert.ToBoolean(values.Value<string>("Cack"));  //裂纹
            bool RN = Convert.ToBoolean(values.Value<string>("NotFusion")); //未熔合
            bool RP = Convert.ToBoolean(values.Value<string>("NotPenetration")); //未焊透
            bool RS = Convert.ToBoolean(values.Value<string>("StripDefects")); //条状缺陷
            bool RCircular = Convert.ToBoolean(values.Value<string>("CircularDefects")); //圆形缺陷
            bool RDeepHole = Convert.ToBoolean(values.Value<string>("DeepHoleDefects")); //深孔缺陷
            bool RC2 = Convert.ToBoolean(values.Value<string>("RootsConcave")); //根部内凹
            bool RBite = Convert.ToBoolean(values.Value<string>("RootsBiteEdge")); //根部咬边
            bool RD = Convert.ToBoolean(values.Value<string>("PseudoDefects")); //伪缺陷
            if (RM || RC || RN || RP || RS || RCircular || RDeepHole || RC2 || RBite || RD)
            {
                values.Add("RepairTag", "R1");
            }
            // New rows default to the current user as signer, the current time as sign date and 合格
            // as the result.
            values.Add("SignMan", this.CurrUser.UserName);//签字人
            values.Add("SignDate", DateTime.Now);//签字日期
            values.Add("IsPass", "合格");  //是否合格
            // The same new id goes to ViewState, into the row, and into the remake editor link.
            // That lets btnSave_Click match a remake record created from this row.
            QualityRatingId = SQLHelper.GetNewID(typeof(Model.PV_BO_QualityRating));
            values.Add("QualityRatingId", QualityRatingId);
            values.Add("Delete", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", scripts, IconHelper.GetResolvedIconUrl(Icon.Delete)));
            string remake = GetRemakeReasonScript(QualityRatingId);
            values.Add("RemakeResultEdit", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", remake, IconHelper.GetResolvedIconUrl(Icon.ApplicationFormEdit)));
            Grid1.AddNewRecord(values, true);
        }

        /// <summary>
        /// Builds a PV_QualityRatingItem for the session list instead of a grid row, using the
        /// rework row, its entrust record, weld and repair record.
        /// </summary>
        private void GetDefaultAddRow(string methodId, Model.PV_CH_RepairItemRecord record)
        {
            // The film number rule uses the method from the page's NdtId, while the level shown
            // comes from the entrust record's method.
            var method = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == NdtId);
            string scripts = GetDeleteScript();

            Model.PV_ReworkManagementMethod trustDetail = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == methodId);
            string projectCode = string.Empty;//项目号
            string weldingCode = string.Empty; //焊口号
            string filmNum = string.Empty;    //底片编号
            string level = string.Empty;    //级别
            string ndtName = string.Empty;
            string wedCode = string.Empty;
            string repairItemRecordId = string.Empty;
            if (trustDetail != null)
            {
                Model.PV_EntrustRecord trust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == trustDetail.EntrustId);
                Model.PV_TestMethod testMethod = new Model.PV_TestMethod();
                if (trust != null)
                {
                    if (!string.IsNullOrEmpty(trust.ProjectId))      //项目号
                    {
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(trust.ProjectId);
                        if (project != null)
                        {
                            projectCode = project.ProjectCode;
                        }
                    }
                    // testMethod stays as an empty object when no entrust record is found, so its
                    // level is then empty rather than missing.
                    testMethod = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == trust.NdtId);
                    if (testMethod != null)
                    {
                        ndtName = testMethod.Ndt_NdtCode;
                    }
                }
                if (!string.IsNullOrEmpty(trustDetail.WeldingId)) //焊口号
                {
                    var Weld = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == trustDetail.WeldingId);
                    if (Weld != null)
                    {
                        weldingCode = Weld.WeldingCode;
                        level =  testMethod.Ndt_Level;
                    }
                }
                if (!string.IsNullOrEmpty(trustDetail.RepairItemRecordId))  //返修记录单
                {
                    Model.PV_CH_RepairItemRecord repairItem= Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == trustDetail.RepairItemRecordId);
                    if (repairItem!=null)
                    {
                        // The item's RepairMark is filled from the repair record's RepairMark
                        // field, despite the name of the local it passes through.
                        repairItemRecordId = repairItem.RepairMark;
                        if (!string.IsNullOrEmpty(repairItem.BackingWelderId))
                        {
                            // Only the repair record's backing welders are listed here, split from
                            // a comma-separated id list.
                            List<string> wedIds = repairItem.BackingWelderId.Split(',').ToList();
                            var weldCode = Funs.DB.HJGL_BS_Welder.Where(p=> wedIds.Contains(p.WED_ID)).ToList();
                            if (weldCode.Count > 0)
                            {
                               wedCode= string.Join(",", weldCode.ConvertAll(p => p.WED_Code));
                            }
                        }
                    }
                }

            }
            
            Model.PV_QualityRatingItem item = new Model.PV_QualityRatingItem();
            item.ProjectCode = projectCode;
            item.MethodLevel = level;
            item.WeldingCode = weldingCode;
            item.WedCode = wedCode;

            // PAUT and TOFD items carry no film number; every other method copies the film number
            // from the record passed in.
            if (method.Ndt_NdtCode== "PAUT" || method.Ndt_NdtCode == "TOFD")
            {
                item.FilmNum =null;
            }
            else
            {
                item.FilmNum = record.FilmNum;//编号
            }
            
            item.SignMan = this.CurrUser.UserName;//签字人
            item.SignDate = DateTime.Now;//签字日期
            // The later assignment wins, so a new item starts with a null IsPass and no result
            // chosen.
            item.IsPass = string.Empty;  //是否合格
            item.IsPass= null;
            item.MethodId = methodId;
            item.RepairMark = repairItemRecordId;
            // Each item gets a fresh rating id, and SubmitQualityRating later uses that id to
            // decide between insert and update.
            item.QualityRatingId = SQLHelper.GetNewID(typeof(Model.PV_BO_QualityRating));
            // qualityRatings is the user's list, kept in the session for the later postbacks.
            qualityRatings.Add(item);
        }
        #endregion

        #region 窗口关闭事件
        protected void Window1_Close(object sender, EventArgs e)
        {
        }
        #endregion
        #region 重拍复合评定单
        private string GetRemakeReasonScript(string id)
        {
            // Opens the remake editor for one rating, passing the rating id and the current
            // shooter text in the query string.
            return Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?qualityRatingId={0}&shootMan={1}", id,txtShootMan.Text, "编辑 - "));
        }
        #endregion

        #region grid行绑定列的事件
        /// <summary>
        /// grid的行绑定列的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
           
            // The first data key of the clicked row is its rating id; both commands below use it.
            string qualityRatingId = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "edit")
            {
                // Opens the same remake editor for the row, this time without the shooter
                // parameter.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("RemakeReasonEdit.aspx?QualityRatingId={0}", qualityRatingId, "编辑 - ")));
            }
            if (e.CommandName == "Delete")        //删除
            {
                var quality = Funs.DB.PV_BO_QualityRating.FirstOrDefault(s => s.QualityRatingId == qualityRatingId);
                // Deletion is refused when a repair welding record already refers to this rating
                // and film number. This call uses the two-argument overload of judgementDelete.
                if (judgementDelete(quality.QualityRatingId, quality.FilmNum))
                {
                    Funs.DB.PV_BO_QualityRating.DeleteOnSubmit(quality);
                    Funs.DB.SubmitChanges();
                    // Rebinds from the database so the grid drops the deleted row and shows the
                    // stored state.
                    BindGrid();      //刷新表格
                    ShowNotify("删除数据成功!（表格数据已重新绑定）");
                }

            }
        }
        #endregion

        protected void TextBox2_TextChanged(object sender, EventArgs e)
        {
            // Any text change in TextBox2 triggers a full rebind of the grid.
            BindGrid();
        }
    

        /// <summary>
        /// 判定删除
        /// </summary>
        /// <param name="qualityRatingId">质量评定编号</param>
        /// <param name="filmNum">底片编号</param>
        /// <returns></returns>
        private bool judgementDelete(string qualityRatingId, string filmNum)
        {
            // A repair record matching both the rating id and the film number blocks the delete. A
            // record with the same id but a different film number does not.
            var repairItem = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(e => e.QualityRatingId==qualityRatingId && e.FilmNum==filmNum);
            if (repairItem!=null)
            {
                ShowNotify("返修焊接记录已存在，无法删除");
                return false;
            }
            else
            {
                return true;
            }

        }

    
        #region 更新评定单到数据库
        /// <summary>
        /// Copies every editable column from a detached rating onto the stored rating with the same
        /// id and commits. If no stored row has that id, nothing happens. QualityRatingId and
        /// FirstMethodId are not among the copied fields.
        /// </summary>
        public static void UpadteQualityRating(Model.PV_BO_QualityRating qualityRating)
        {
            var qr = Funs.DB.PV_BO_QualityRating.FirstOrDefault(e => e.QualityRatingId == qualityRating.QualityRatingId);
            if (qr != null)
            {
                qr.MethodId = qualityRating.MethodId;
                qr.RMaterial = qualityRating.RMaterial;
                qr.Remake = qualityRating.Remake;
                qr.RemakeResult= qualityRating.RemakeResult;
                qr.WeldingId = qualityRating.WeldingId;
                qr.FilmNum = qualityRating.FilmNum;
                qr.RepairTag = qualityRating.RepairTag;
                qr.Cack = qualityRating.Cack;
                qr.NotFusion = qualityRating.NotFusion;
                qr.NotPenetration = qualityRating.NotPenetration;
                qr.StripDefects = qualityRating.StripDefects;
                qr.CircularDefects = qualityRating.CircularDefects;
                qr.DeepHoleDefects = qualityRating.DeepHoleDefects;
                qr.RootsConcave = qualityRating.RootsConcave;
                qr.RootsBiteEdge = qualityRating.RootsBiteEdge;
                qr.PseudoDefects = qualityRating.PseudoDefects;
                qr.DefectLength = qualityRating.DefectLength;
                qr.DefectResult = qualityRating.DefectResult;
                qr.SignMan = qualityRating.SignMan;
                qr.SignDate = qualityRating.SignDate;
                qr.Remark = qualityRating.Remark;
                qr.DetectLength= qualityRating.DetectLength;
                qr.PeakAmplitude = qualityRating.PeakAmplitude;
                qr.DefectLocation = qualityRating.DefectLocation;
                qr.DepthDefect = qualityRating.DepthDefect ;
                qr.IndicatingLength = qualityRating.IndicatingLength;
                qr.DefectHeight = qualityRating.DefectHeight ;
                qr.DefectsHighSide = qualityRating.DefectsHighSide;
                qr.DefectSize = qualityRating.DefectSize ;
                qr.DefectNature = qualityRating.DefectNature ;
                qr.DefectRation = qualityRating.DefectRation;
                qr.IsPass = qualityRating.IsPass;
                Funs.DB.SubmitChanges();
            }
        }
        #endregion

        #region 返修记录、焊口添加、减少返修记录、焊口底片表的方法

        #region 返修记录底片编号、返修记录累加回写
        /// <summary>
        /// 记录返修记录的RT1底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void WriteBackRT1RepairFilmAndNum(string weldid, string filmNum)
        {
            // Adds one film to the weld's first-repair RT count and appends the film number to its
            // comma-separated list, then stamps HardResultDate. For example, a null count and
            // empty list become 1 and "A"; a second call with "B" gives 2 and "A,B".
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                // A null count starts at 1 instead of adding to null, since null plus one would
                // stay null.
                if (weld.RT1_RepairFilmNum == null)
                {
                    weld.RT1_RepairFilmNum = 1;
                }
                else
                {
                    weld.RT1_RepairFilmNum =   weld.RT1_RepairFilmNum + 1;
                }
                // An empty list takes the film number alone, so no leading comma is ever written.
                if (string.IsNullOrEmpty(weld.RT1_RepairFilm))
                {
                    weld.RT1_RepairFilm = filmNum;
                }
                else
                {
                    weld.RT1_RepairFilm = weld.RT1_RepairFilm + "," + filmNum;
                }
                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 删除返修记录的RT1底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void DeleteWriteBackRT1RepairFilmAndNum(string weldid, string filmNum)
        {
            // Reverses the first-repair RT write-back. The count drops by one and becomes null
            // when it was 1, and every list entry equal to filmNum is removed. For example,
            // "A,B,A" with "A" gives "B", and a one-entry list is cleared to null whatever that
            // entry is.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.RT1_RepairFilmNum == 1)
                {
                    weld.RT1_RepairFilmNum = null;
                }
                else
                {

                    // A null count stays null, because subtracting from a null nullable int gives
                    // null.
                    weld.RT1_RepairFilmNum = weld.RT1_RepairFilmNum - 1;
                }
                var siz = weld.RT1_RepairFilm.Split(',');
                if (siz.Length == 1)
                {
                    weld.RT1_RepairFilm = null;
                }
                else
                {
                    string res = string.Empty;
                    foreach (var item in siz)
                    {
                        if (item != filmNum)
                        {
                            res =  res + item + ",";
                        }
                    }
                    // Cuts the trailing comma. If every entry matched filmNum, the list ends as an
                    // empty string rather than null.
                    if (!string.IsNullOrEmpty(res))
                    {
                        res = res.Substring(0, res.LastIndexOf(","));
                    }
                    weld.RT1_RepairFilm = res;
                }

                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 记录返修记录的RT2底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void WriteBackRT2RepairFilmAndNum(string weldid, string filmNum)
        {
            // Same as the RT1 write-back, but for the weld's second-repair RT count and film list.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.RT2_RepairFilmNum == null)
                {
                    weld.RT2_RepairFilmNum = 1;
                }
                else
                {
                    weld.RT2_RepairFilmNum = weld.RT2_RepairFilmNum + 1;
                }
                if (string.IsNullOrEmpty(weld.RT2_RepairFilm))
                {
                    weld.RT2_RepairFilm = filmNum;
                }
                else
                {
                    weld.RT2_RepairFilm = weld.RT2_RepairFilm + "," + filmNum;
                }
                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 删除返修记录的RT2底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void DeleteWriteBackRT2RepairFilmAndNum(string weldid, string filmNum)
        {
            // Same removal rules as the RT1 version, applied to the second-repair RT count and
            // film list.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.RT2_RepairFilmNum == 1)
                {
                    weld.RT2_RepairFilmNum = null;
                }
                else
                {

                    weld.RT2_RepairFilmNum = weld.RT2_RepairFilmNum - 1;
                }
                var siz = weld.RT2_RepairFilm.Split(',');
                if (siz.Length == 1)
                {
                    weld.RT2_RepairFilm = null;
                }
                else
                {
                    string res = string.Empty;
                    foreach (var item in siz)
                    {
                        if (item != filmNum)
                        {
                            res = res + item + ",";
                        }
                    }
                    if (!string.IsNullOrEmpty(res))
                    {
                        res = res.Substring(0, res.LastIndexOf(","));
                    }
                    weld.RT2_RepairFilm = res;
                }

                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 记录返修记录的RT3底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void WriteBackRT3RepairFilmAndNum(string weldid, string filmNum)
        {
            // Same as the RT1 write-back, but for the weld's third-repair RT count and film list.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.RT3_RepairFilmNum == null)
                {
                    weld.RT3_RepairFilmNum = 1;
                }
                else
                {
                    weld.RT3_RepairFilmNum = weld.RT3_RepairFilmNum + 1;
                }
                if (string.IsNullOrEmpty(weld.RT3_RepairFilm))
                {
                    weld.RT3_RepairFilm = filmNum;
                }
                else
                {
                    weld.RT3_RepairFilm = weld.RT3_RepairFilm + "," + filmNum;
                }
                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 删除返修记录的RT3底片编号和返修记录数量
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="filmNum">底片序列号</param>
        public static void DeleteWriteBackRT3RepairFilmAndNum(string weldid, string filmNum)
        {
            // Same removal rules as the RT1 version, applied to the third-repair RT count and film
            // list.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.RT3_RepairFilmNum == 1)
                {
                    weld.RT3_RepairFilmNum = null;
                }
                else
                {

                    weld.RT3_RepairFilmNum = weld.RT3_RepairFilmNum - 1;
                }
                var siz = weld.RT3_RepairFilm.Split(',');
                if (siz.Length == 1)
                {
                    weld.RT3_RepairFilm = null;
                }
                else
                {
                    string res = string.Empty;
                    foreach (var item in siz)
                    {
                        if (item != filmNum)
                        {
                            res = res + item + ",";
                        }
                    }
                    if (!string.IsNullOrEmpty(res))
                    {
                        res = res.Substring(0, res.LastIndexOf(","));
                    }
                    weld.RT3_RepairFilm = res;
                }

                weld.HardResultDate = System.DateTime.Now;
                Funs.DB.SubmitChanges();
            }
        }

        #region PT存在返修记录
        /// <summary>
        ///记录PT的一次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPTIsRepair1(string weldid, bool? b)
        {
            // The PT, MT, UT and PAUT helpers each set one nullable repaired flag on the weld for
            // one repair level and commit at once. A missing weld is ignored, and passing null
            // clears the flag.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PTIsRepair1 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录PT的二次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPTIsRepair2(string weldid, bool? b)
        {
            // Second-repair PT flag; set to true by SubmitQualityRating when an R2 conclusion is
            // first filled.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PTIsRepair2 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录PT的三次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPTIsRepair3(string weldid, bool? b)
        {
            // Third-repair PT flag; set the same way for R3.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PTIsRepair3 = b;
                Funs.DB.SubmitChanges();
            }
        }
        #endregion

        #region MT存在返修记录
        /// <summary>
        ///记录MT的一次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackMTIsRepair1(string weldid, bool? b)
        {
            // First-repair MT flag; reached when the method code contains MT but neither RT nor
            // PT.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.MTIsRepair1 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录MT的二次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackMTIsRepair2(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.MTIsRepair2 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录MT的三次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackMTIsRepair3(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.MTIsRepair3 = b;
                Funs.DB.SubmitChanges();
            }
        }
        #endregion

        #region UT存在返修记录
        /// <summary>
        ///记录UT的一次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackUTIsRepair1(string weldid, bool? b)
        {
            // First-repair UT flag; used only when the method code is exactly UT.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.UTIsRepair1 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录UT的二次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackUTIsRepair2(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.UTIsRepair2 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录UT的三次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackUTIsRepair3(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.UTIsRepair3 = b;
                Funs.DB.SubmitChanges();
            }
        }
        #endregion

        #region PAUT存在返修记录
        /// <summary>
        ///记录PAUT的一次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPAUTIsRepair1(string weldid, bool? b)
        {
            // First-repair PAUT flag; used for any code that contains UT but is not exactly UT.
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PAUTIsRepair1 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录PAUT的二次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPAUTIsRepair2(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PAUTIsRepair2 = b;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        ///记录PAUT的三次返修记录是否存在
        /// </summary>
        /// <param name="weldid">焊口序列</param>
        /// <param name="b">是否存在</param>
        public static void WriteBackPAUTIsRepair3(string weldid, bool? b)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                weld.PAUTIsRepair3 = b;
                Funs.DB.SubmitChanges();
            }
        }
        #endregion
        #endregion

        #region 母材返修增减回写

        /// <summary>
        /// Adds rnum to the weld's base-metal repair count, starting from rnum when the count is
        /// null, and a negative rnum lowers it. For example, null plus 1 gives 1, and the next call
        /// gives 2. A missing weld is ignored.
        /// </summary>
        public static void JointRMaterialWriteBack(string weldid, int rnum)
        {
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(e => e.WeldingId == weldid);
            if (weld != null)
            {
                if (weld.R_Material == null)
                {
                    weld.R_Material = rnum;
                }
                else
                {

                    weld.R_Material = weld.R_Material + rnum;
                }

                Funs.DB.SubmitChanges();
            }
        }
        #endregion
        #endregion
    }
}
