/*
 * Fills a printable repair notice for the one repair record whose id arrives in the request. On
 * the first request, Page_Load stores the id in the view-state-backed RepairItemRecordId and fills
 * the header labels from the record's project, drawing (ISO) and unit. It also shows the signer
 * and receiver with their dates, binds gvGrid to the record and shows its attached image. The
 * Convert* helpers are protected so the page's markup can call them for each grid row; each does
 * its own service or database lookups and returns the text for one cell.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairNoticePrint : PageBase
    {
        #region 定义项
        /// <summary>
        /// 维修记录Id
        /// </summary>
        public string RepairItemRecordId
        {
            get
            {
                // Kept in ViewState so the id taken from the request stays with the page across
                // postbacks; it is null until Page_Load sets it.
                return (string)ViewState["RepairItemRecordId"];
            }
            set
            {
                ViewState["RepairItemRecordId"] = value;
            }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading happens on the first request only; on postback the labels and grid keep
            // what view state restored.
            if (!IsPostBack)
            {
                // Request.Params looks in the query string, form, cookies and server variables;
                // when the id is missing or empty, nothing on the page is filled.
                RepairItemRecordId = Request.Params["repairItemRecordId"];
                if (!string.IsNullOrEmpty(RepairItemRecordId))
                {
                    var model = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId);
                    // When no record matches, the header labels stay blank, but the grid and the
                    // attachment below are still bound by the same id.
                    if (model != null)
                    {
                        //工程名称
                        var project = BLL.Base_ProjectService.GetProjectByProjectId(model.ProjectId);
                        if (project != null)
                        {
                            this.lblProjectCode.Text = project.ProjectCode;
                        }

                        // Unit name, drawing number and project name are shown only when the
                        // record has an ISO id that resolves; the project name goes into lblName
                        // inside this branch, so it stays blank for a record without a drawing
                        // even when the project itself was found.
                        if (!string.IsNullOrEmpty(model.ISO_ID))
                        {
                            var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(model.ISO_ID);
                            if (iso != null)
                            {
                                //单位工程

                                if (!string.IsNullOrEmpty(iso.BSU_ID))
                                {
                                    var unit = BLL.Base_UnitService.GetUnit(iso.BSU_ID);
                                    if (unit != null)
                                    {
                                        this.lblUnitName.Text = unit.UnitName;
                                    }
                                }
                                this.lblCode.Text = iso.ISO_IsoNo;
                                if (project != null)
                                {
                                    this.lblName.Text = project.ProjectName;
                                }
                            }
                        }

                        //签发人、签发日期
                        this.lblSignMan.Text = model.SignMan;
                        // Formatting with {0:yyyy-MM-dd} gives an empty label, not an error, when
                        // SignDate is null.
                        this.lblSignDate.Text = string.Format("{0:yyyy-MM-dd}", model.SignDate);

                        //接收人、接收日期
                        this.lblReceiveMan.Text = model.ReceiveMan;
                        this.lblReceiveDate.Text = string.Format("{0:yyyy-MM-dd}", model.ReceiveDate);
                    }

                    // The query filters by the same id, so the grid gets only rows with that key.
                    // DataSourceID is cleared before DataBind so the GridView uses only the
                    // DataSource set here.
                    var lists = Funs.DB.HJGL_CH_RepairItemRecord.Where(x => x.RepairItemRecordId == RepairItemRecordId);
                    this.gvGrid.DataSource = lists;
                    gvGrid.DataSourceID = null;
                    this.gvGrid.DataBind();
                    // Only the first attachment stored for this record under the fixed menu id is
                    // used; its relative AttachUrl is prefixed with ~/ so the image resolves from
                    // the application root.
                    var AttachFile = Funs.DB.AttachFile.Where(x => x.ToKeyId == RepairItemRecordId && x.MenuId == "352C276B-0E56-4DB5-6666-2385AD1E51B1").FirstOrDefault();
                    if (AttachFile != null)
                    {
                        //获取附件
                        this.imgUrl.Src = "~/" + AttachFile.AttachUrl;
                    }
                }
            }
        }
        #endregion

        #region 拍片数/复检张数
        /// <summary>
        /// Builds the film-number cell by plain concatenation with no separator: the joint number
        /// when the joint is found, then FilmNum, then RepairMark. For example, J05 + 2 + R1 gives
        /// J052R1. The argument is checked only for null, and the record is fetched through the
        /// page's RepairItemRecordId property. Returns an empty string when no record is found.
        /// </summary>
        protected string ConvertFilmNum(object repairItemRecordId)
        {
            string filmNum = string.Empty;
            if (repairItemRecordId != null)
            {
                var repairRecord = HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(RepairItemRecordId);
                if (repairRecord != null)
                {
                    var jointInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(repairRecord.JOT_ID);
                    if (jointInfo!=null)
                    {
                        filmNum = filmNum + jointInfo.JOT_JointNo;
                    }
                    filmNum = filmNum + repairRecord.FilmNum +  repairRecord.RepairMark;
                }
            }
            return filmNum;
        }
        #endregion

        #region  焊工号
        /// <summary>
        /// Follows the joint to its cell welder id and then to the welder, and returns the welder's
        /// code; returns null when the argument is null or either lookup finds nothing, which a
        /// bound cell shows as empty.
        /// </summary>
        protected string ConvertWelder(object JOT_ID)
        {
            if (JOT_ID != null)
            {
                var jointInfo = HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID.ToString());
                if (jointInfo != null)
                {
                    var welder = HJGL_PersonManageService.GetWelderByWenId(jointInfo.JOT_CellWelder);
                    if (welder != null)
                    {
                        return welder.WED_Code;
                    }
                }
            }
            return null;
        }

        #endregion

        #region 缺陷级别
        /// <summary>
        /// Reads the defect result for the record's film. The record's TrustItemID is tried both as
        /// a trust item and as a repair item, and the rating with the same FilmNum is read from the
        /// first-inspection table or the repair-rating table. When both parents exist, the repair
        /// rating, read second, overwrites the first. Returns null for a null argument and an empty
        /// string when nothing matches.
        /// </summary>
        protected string ConvertDefectResult(object repairItemRecordId)
        {
            if (repairItemRecordId != null)
            {
                string defectResult = string.Empty;
                if (repairItemRecordId != null)
                {
                    var repairRecord = HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId.ToString());
                    if (repairRecord != null)
                    {
                        var trust = HJGL_CH_TrustItemService.GetTrustItemByID(repairRecord.TrustItemID);
                        var repair = HJGL_RepairItemService.GetRepairItemByID(repairRecord.TrustItemID);
                        if (trust != null)
                        {
                            var quality = Funs.DB.HJGL_BO_QualityRating.FirstOrDefault(x => x.CH_TrustItemID == trust.CH_TrustItemID && x.FilmNum == repairRecord.FilmNum);
                            if (quality != null)
                            {
                                defectResult = quality.DefectResult;
                            }
                        }
                        if (repair != null)
                        {
                            var quality = Funs.DB.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.CH_RepairItemId == repairRecord.TrustItemID && x.FilmNum == repairRecord.FilmNum);
                            if (quality != null)
                            {
                                defectResult = quality.DefectResult;
                            }
                        }
                    }
                }
                return defectResult;
            }
            return null;
        }
        #endregion


        #region 备注
        /// <summary>
        /// Uses the same two-parent lookup as ConvertDefectResult but returns the matching rating's
        /// Remark; the result is an empty string, never null, when nothing is found.
        /// </summary>
        protected string ConvertRemark(object repairItemRecordId)
        {
            string remark = string.Empty;
            if (repairItemRecordId != null)
            {
                var repairRecord = HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId.ToString());
                if (repairRecord != null)
                {
                    var trust = HJGL_CH_TrustItemService.GetTrustItemByID(repairRecord.TrustItemID);
                    var repair = HJGL_RepairItemService.GetRepairItemByID(repairRecord.TrustItemID);
                    if (trust != null)
                    {
                        var quality = Funs.DB.HJGL_BO_QualityRating.FirstOrDefault(x => x.CH_TrustItemID == trust.CH_TrustItemID && x.FilmNum == repairRecord.FilmNum);
                        if (quality != null)
                        {
                            remark = quality.Remark;
                        }
                    }
                    if (repair != null)
                    {
                        var quality = Funs.DB.HJGL_BO_QualityRatingRepair.FirstOrDefault(x => x.CH_RepairItemId == repairRecord.TrustItemID && x.FilmNum == repairRecord.FilmNum);
                        if (quality != null)
                        {
                            remark = quality.Remark;
                        }
                    }
                }

            }
            return remark;
        }
        #endregion
    }
}
