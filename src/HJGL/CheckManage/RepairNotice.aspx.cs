/*
 * Creates and shows repair records for the trust item named by the trustItemID request parameter.
 * On first load, if no repair record exists yet for that item, one is created for each of its
 * quality ratings marked "不合格", holding that rating's defect names. The item's records are then
 * joined to their joints and bound to the grid. Row commands open an attachment uploader, or stamp
 * the receipt fields and open the print page. Save stamps the trust item's notice date and writes
 * strList back to the opener window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RepairNotice : PageBase
    {
        #region 定义项
        /// <summary>
        /// 无损检测项Id
        /// </summary>
        private string CH_TrustItemID
        {
            get
            {
                // Kept in ViewState so btnSave_Click, which runs on a postback, still has the id
                // read from the query string on first load.
                return (string)ViewState["CH_TrustItemID"];
            }
            set
            {
                ViewState["CH_TrustItemID"] = value;
            }
        }

        private string ToRepairId
        {
            get
            {
                // Set only when records already exist, and then equal to CH_TrustItemID, because
                // the lookup filters on that id.
                return (string)ViewState["ToRepairId"];
            }
            set
            {
                ViewState["ToRepairId"] = value;
            }
        }
        #endregion

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or empty parameter skips all loading and leaves the grid empty.
                this.CH_TrustItemID = Request.Params["trustItemID"];
                List<Model.HJGL_BO_QualityRating> qualityRatingList = new List<Model.HJGL_BO_QualityRating>();
                if (!string.IsNullOrEmpty(this.CH_TrustItemID))
                {
                    var repairrecord = BLL.Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.TrustItemID == this.CH_TrustItemID);
                    // Records are generated only when none exist for this item, so reopening the
                    // page does not add duplicates.
                    if (repairrecord.Count()==0)
                    {
                        // The trust item supplies the joint and trust ids; the joint gives ISO_ID,
                        // and the trust gives project, batch and NDT method for each new record.
                        Model.HJGL_CH_TrustItem CH_TrustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(this.CH_TrustItemID);    //委托单与焊口信息
                        Model.HJGL_PW_JointInfo jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(CH_TrustItem.JOT_ID);
                        Model.HJGL_CH_Trust trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(CH_TrustItem.CH_TrustID);
                        string strNature = string.Empty;
                        qualityRatingList = BLL.HJGL_BO_QualityRatingService.GetQualityRatingByTrustDetailId(this.CH_TrustItemID);

                        // strNature is reset for each rating, so a failing rating's record holds
                        // only that rating's defect names.
                        foreach (var q in qualityRatingList)
                        {
                            strNature = string.Empty;
                            // Each flag is compared with true, so a flag that is false or empty
                            // adds no name.
                            if (q.Cack == true)
                            {
                                strNature += "裂纹,";
                            }
                            if (q.NotFusion == true)        //缺陷性质
                            {
                                strNature += "未熔合,";
                            }
                            if (q.NotPenetration == true)
                            {
                                strNature += "未焊透,";
                            }
                            if (q.StripDefects == true)
                            {
                                strNature += "条状缺陷,";
                            }
                            if (q.CircularDefects == true)
                            {
                                strNature += "圆形缺陷,";
                            }
                            if (q.DeepHoleDefects == true)
                            {
                                strNature += "深孔缺陷,";
                            }
                            if (q.RootsConcave == true)
                            {
                                strNature += "根部内凹,";
                            }
                            if (q.RootsBiteEdge == true)
                            {
                                strNature += "根部咬边,";
                            }
                            if (q.PseudoDefects == true)
                            {
                                strNature += "伪缺陷,";
                            }

                            // Only ratings whose IsPass is exactly "不合格" produce a record; for
                            // passing ratings the built name string is discarded.
                            if (q.IsPass == "不合格")
                            {
                                if (!string.IsNullOrEmpty(strNature))
                                {
                                    // Drops the trailing comma, e.g. "裂纹,条状缺陷," becomes "裂纹,条状缺陷";
                                    // with no defect flag set the field stays empty.
                                    strNature = strNature.Substring(0, strNature.LastIndexOf(","));
                                }
                                Model.HJGL_CH_RepairItemRecord record = new Model.HJGL_CH_RepairItemRecord();
                                record.RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItemRecord));
                                record.ProjectId = trust.ProjectId;
                                record.ISO_ID = jointInfo.ISO_ID;
                                record.JOT_ID = CH_TrustItem.JOT_ID;
                                record.FilmNum = q.FilmNum;
                                record.DefectNature = strNature;
                                record.TrustItemID = CH_TrustItem.CH_TrustItemID;
                                record.BatchId = trust.BatchId;
                                // Each new record starts with repair mark R1, the current time as
                                // feedback date and the current user as signer.
                                record.RepairMark = "R1";
                                record.FeedbackDate = System.DateTime.Now;
                                record.NDT_ID = trust.CH_NDTMethod;
                                record.SignMan = this.CurrUser.UserName;
                                BLL.HJGL_CH_RepairItemRecordService.AddCH_RepairItemRecord(record);
                                strNature = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        this.ToRepairId = repairrecord.First().TrustItemID;
                    }

                    // Runs in both branches, so newly added and earlier records are shown alike;
                    // the inner join leaves out any record whose JOT_ID has no matching joint.
                    var q1 = from x in BLL.Funs.DB.HJGL_CH_RepairItemRecord
                             join y in BLL.Funs.DB.HJGL_PW_JointInfo on x.JOT_ID equals y.JOT_ID
                             where x.TrustItemID == this.CH_TrustItemID
                             select new
                             {
                                 x.RepairItemRecordId,
                                 y.JOT_JointNo,
                                 x.FilmNum,
                                 x.DefectNature,
                             };
                    Grid1.DataSource = q1;
                    Grid1.DataBind();

                }

            }
        }
        #endregion

        #region 附件管理
        /// <summary>
        /// 表格行命令操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The clicked row's first data key is the repair record id used by both commands.
            string id = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "attchUrl")
            {
                // The record id is used as the attachment key, so files are stored per repair
                // record.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/RepairNotice&menuId={1}&edit=1", id, "352C276B-0E56-4DB5-6666-2385AD1E51B1")));
            }
            if (e.CommandName == "print")
            {
                Model.HJGL_CH_RepairItemRecord record = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(id);
                if (record != null)
                {
                    // Opening the print also records receipt: sign and receive dates become now
                    // and the current user becomes receiver, saved before the print page opens;
                    // each print overwrites the earlier values.
                    record.SignDate = DateTime.Now;
                    record.ReceiveMan = this.CurrUser.UserName;
                    record.ReceiveDate = System.DateTime.Now;
                    BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(record);
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../RepairManage/RepairNoticePrint.aspx?repairItemRecordId={0}", id, "编辑 - ")));
                   
                }
            }
        }

        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                // Uses the id kept in ViewState since first load.
                Model.HJGL_CH_TrustItem item = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(this.CH_TrustItemID);
                if (item != null)
                {
                    item.ReportNoticeDate = System.DateTime.Now;
                    BLL.HJGL_CH_TrustItemService.UpdateTrustItem(item);
                }
                // The success message and write-back happen even when no trust item is found; only
                // the date update depends on it.
                Alert.ShowInTop("保存成功！", MessageBoxIcon.Warning);
                // The strList request parameter is written back unchanged to the opener, then the
                // window hides with a postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(Request.Params["strList"]) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        }
}
