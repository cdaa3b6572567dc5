/*
 * Shows the repair notice records for one repair item and lets the user attach files to, or print,
 * each record. CH_RepairItemId comes from the repairItemId request parameter and is kept in
 * ViewState for the save and row-command handlers. On the first open for an item with no records
 * yet, it builds one record per quality-rating repair row that has at least one defect flag set,
 * listing the flagged defects and deriving the next repair mark. Later opens only list the
 * existing records. Saving stamps the repair item's notice date, and printing stamps receive
 * details on the record before opening the print page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairNotice : PageBase
    {
        #region 定义属性
        /// <summary>
        /// 标识
        /// </summary>
        private string CH_RepairItemId
        {
            get
            {
                // Holds the repair item id across postbacks; btnSave_Click and the grid rows rely
                // on it.
                return (string)ViewState["CH_RepairItemId"];
            }
            set
            {
                ViewState["CH_RepairItemId"] = value;
            }
        }
         /// <summary>
        /// 返修标识
        /// </summary>
        private string ToRepairId
        {
            get
            {
                return (string)ViewState["ToRepairId"];
            }
            set
            {
                ViewState["ToRepairId"] = value;
            }
        }
        #endregion
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {   
                // An absent or empty parameter skips record creation and grid binding entirely,
                // leaving the grid empty.
                this.CH_RepairItemId = Request.Params["repairItemId"];
                List<HJGL_BO_QualityRatingRepair> repairList = new List<HJGL_BO_QualityRatingRepair>();
                if (!string.IsNullOrEmpty(this.CH_RepairItemId))
                {
                    var records = from x in Funs.DB.HJGL_CH_RepairItemRecord
                                  where x.TrustItemID == CH_RepairItemId
                                  select x;
                    // Records are created only when none exist for this item yet, so reopening the
                    // page does not duplicate them.
                    if (records.Count() == 0)
                    {
                        var repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(CH_RepairItemId);
                        var repair = BLL.HJGL_RepairService.GetCH_RepairByID(repairItem.CH_RepairID);
                        // Collects the comma-joined defect labels for one quality-rating row at a
                        // time; it is reset after each record is created.
                        var approveType = string.Empty;

                        //返修通知时创建的返修记录状态
                        repairList = BLL.HJGL_BO_QualityRatingRepairService.GetQualityRatingRepairByTrustDetailId(CH_RepairItemId);
                        foreach (var item in repairList)
                        {
                            if (item.Cack == true)
                            {
                                approveType += "裂纹,";
                            }
                            if (item.NotFusion == true)
                            {
                                approveType += "未熔合,";
                            }
                            if (item.NotPenetration == true)
                            {
                                approveType += "未焊透,";
                            }
                            if (item.StripDefects == true)
                            {
                                approveType += "条状缺陷,";
                            }
                            if (item.CircularDefects == true)
                            {
                                approveType += "圆形缺陷,";
                            }
                            if (item.DeepHoleDefects == true)
                            {
                                approveType += "深孔缺陷,";
                            }
                            if (item.RootsConcave == true)
                            {
                                approveType += "根部内凹,";
                            }
                            if (item.RootsBiteEdge == true)
                            {
                                approveType += "根部咬边,";
                            }
                            if (item.PseudoDefects == true)
                            {
                                approveType += "伪缺陷,";
                            }
                            if (!string.IsNullOrEmpty(approveType))
                            {
                                // Drops the trailing comma: with Cack and NotFusion set, the text
                                // "裂纹,未熔合," becomes "裂纹,未熔合". Rows with no flags set stay empty
                                // and produce no record.
                                approveType = approveType.Substring(0, approveType.LastIndexOf(","));
                                Model.HJGL_CH_RepairItemRecord trustItemRecordItem = new HJGL_CH_RepairItemRecord
                                {
                                    RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItemRecord)),
                                    ProjectId = repair.ProjectId,
                                    ISO_ID = repair.ISO_ID,
                                    JOT_ID = repairItem.JOT_ID,
                                    FilmNum = item.FilmNum,
                                    DefectNature = approveType,
                                    TrustItemID = repairItem.CH_RepairItemId,
                                    BatchId = repair.BatchId
                                };
                                // Looks up the record the repair item itself points to, so the new
                                // record's mark can continue its sequence.
                                var rec = Funs.DB.HJGL_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == repairItem.RepairItemRecordId);
                                if (rec != null)
                                {
                                    if (!string.IsNullOrEmpty(rec.RepairMark))
                                    {
                                        // Reads the single digit after the leading letter: a
                                        // previous mark "R1" gives 1, so the new record gets "R2".
                                        // If that record is missing or has no mark, RepairMark is
                                        // left unset.
                                        var num = Funs.GetNewIntOrZero(rec.RepairMark.Substring(1, 1));
                                        trustItemRecordItem.RepairMark = "R" + (num + 1);
                                    }
                                }
                                
                                // Feedback date and signer are the current time and user; NDT_ID
                                // is copied from the parent repair.
                                trustItemRecordItem.FeedbackDate = DateTime.Now;
                                trustItemRecordItem.NDT_ID = repair.NDT_ID;
                                trustItemRecordItem.SignMan = this.CurrUser.UserName;
                                BLL.HJGL_CH_RepairItemRecordService.AddCH_RepairItemRecord(trustItemRecordItem);
                                approveType = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // The filter guarantees this equals CH_RepairItemId, since every matched
                        // record has that TrustItemID.
                        this.ToRepairId = records.First().TrustItemID;
                    }
                    // Inner join on JOT_ID, so records whose joint is not found in
                    // HJGL_PW_JointInfo are left out of the grid. The query runs when the grid
                    // binds, after any records above were added.
                    var query = Funs.DB.HJGL_CH_RepairItemRecord.Join(Funs.DB.HJGL_PW_JointInfo, x => x.JOT_ID, y => y.JOT_ID, (x, y) => new { x, y })
                        .Where(h => h.x.TrustItemID == this.CH_RepairItemId)
                        .Select(x => new
                        {
                            x.x.RepairItemRecordId,
                            x.y.JOT_JointNo,
                            x.x.FilmNum,
                            x.x.DefectNature
                        });

                    this.Grid1.DataSource = query;
                    this.Grid1.DataBind();
                }
            }
        }
        #endregion
    
    
        #region 保存事件
        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Checks the user's "提交" button permission on this menu id for the logged-in project
            // before changing anything.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-6666-0824E540F565", "提交"))
            {
                var repairItemInfo= BLL.HJGL_RepairItemService.GetRepairItemByID(this.CH_RepairItemId);
                // A missing repair item skips the update, but the message and window close below
                // still run.
                if (repairItemInfo != null)
                {
                    repairItemInfo.ReportNoticeDate = DateTime.Now;
                    BLL.HJGL_RepairItemService.UpdateCH_TrustItem(repairItemInfo);
                }

                Alert.ShowInTop("保存成功！", MessageBoxIcon.Warning);
                // Hides this window and refreshes the parent.
                PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, FineUIPro.GridCommandEventArgs e)
        {
            // The clicked row's first data key is used as the record id for both the upload and
            // the print commands.
            string recordId = Grid1.DataKeys[e.RowIndex][0].ToString();
            if (e.CommandName == "attchUrl")//附件上传
            {
                // Opens the uploader with the record id as the attachment key, under the repair
                // notice folder.
                PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/RepairNotice&menuId={1}&edit=1", recordId, "352C276B-0E56-4DB5-6666-2385AD1E51B1")));
            }

            if (e.CommandName == "print")
            {
                // Every print overwrites SignDate, ReceiveMan and ReceiveDate with the current
                // user and time, and saves them before the print window opens. If the record is
                // not found, nothing is saved or opened.
                var CH_Record = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(recordId);
                if (CH_Record != null)
                {
                    CH_Record.SignDate = DateTime.Now;
                    CH_Record.ReceiveMan = this.CurrUser.UserName;
                    CH_Record.ReceiveDate = DateTime.Now;
                    BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(CH_Record);

                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("RepairNoticePrint.aspx?repairItemRecordId={0}", recordId, "编辑 - ")));
                }
            }
        }
        #endregion
    }
}
