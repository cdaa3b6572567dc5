/*
 * Edits the reasons an RT film was retaken for one quality-rating record, as a set of checkboxes.
 * On first load the page reads the rating id, looks up any existing reason row, and stores that
 * row's RemakeId in ViewState. Saving builds a new reason object from every checkbox, then updates
 * the row when RemakeId is set or inserts one under a fresh id. It then writes a readable summary
 * of the ticked reasons into the rating's RemakeResult. The save relies on QualityRatingId having
 * been set during the first load.
 */
using System;
using FineUIPro;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RemakeReasonEdit : PageBase
    {
        #region 请求参数
        /// <summary>
        /// 质量评定Id
        /// </summary>
        private string QualityRatingId
        {
            get
            {
                // Persisted in ViewState so btnSave_Click, which runs on a postback, still knows
                // which rating it is saving for.
                return (string)ViewState["QualityRatingId"];
            }
            set
            {
                ViewState["QualityRatingId"] = value;
            }
        }

        /// <summary>
        /// 返工原因Id
        /// </summary>
        private string RemakeId
        {
            get
            {
                // Empty until an existing reason is found on load or the first save inserts one.
                // Its value decides between update and insert.
                return (string)ViewState["RemakeId"];
            }
            set
            {
                ViewState["RemakeId"] = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checkbox state is only loaded on the first request, so a postback keeps the user's
            // edits.
            if (!IsPostBack)
            {
                QualityRatingId = Request.Params["QualityRatingId"];
                if (!string.IsNullOrEmpty(QualityRatingId))
                {
                    // A found row means a later save updates that row instead of adding a second
                    // reason for the same rating.
                    Model.HJGL_BO_RemakeReason remakeReason = BLL.HJGL_RemakeReasonService.GetRemakeReasonByQualityRatingId(QualityRatingId);
                    if (remakeReason != null)
                    {
                        RemakeId = remakeReason.RemakeId;
                        // Comparing with == true leaves the box unchecked when a flag is false or,
                        // if the property is nullable, null.
                        if (remakeReason.TypeNum_Error == true)
                        {
                            cbkTypeNum_Error.Checked = true;
                        }
                        if (remakeReason.TypeNum_Defect == true)
                        {
                            cbkTypeNum_Defect.Checked = true;
                        }
                        if (remakeReason.TypeNum_Position == true)
                        {
                            cbkTypeNum_Position.Checked = true;
                        }
                        if (remakeReason.TypeNum_Displacement == true)
                        {
                            cbkTypeNum_Displacement.Checked = true;
                        }
                        if (remakeReason.ImageQualityMeter_Error == true)
                        {
                            cbkImageQualityMeter_Error.Checked = true;
                        }
                        if (remakeReason.ImageQualityMeter_Defect == true)
                        {
                            cbkImageQualityMeter_Defect.Checked = true;
                        }
                        if (remakeReason.RayField_Tilt == true)
                        {
                            cbkRayField_Tilt.Checked = true;
                        }
                        if (remakeReason.RayField_Whitehead == true)
                        {
                            cbkRayField_Whitehead.Checked = true;
                        }
                        if (remakeReason.RayField_FocalLengthSmall == true)
                        {
                            cbkRayField_FocalLengthSmall.Checked = true;
                        }
                        if (remakeReason.Blackness_TooHigh == true)
                        {
                            cbkBlackness_TooHigh.Checked = true;
                        }
                        if (remakeReason.Blackness_TooLow == true)
                        {
                            cbkBlackness_TooLow.Checked = true;
                        }
                        if (remakeReason.EllipticalOpening_TooMuch == true)
                        {
                            cbkEllipticalOpening_TooMuch.Checked = true;
                        }
                        if (remakeReason.EllipticalOpening_TooSmall == true)
                        {
                            cbkEllipticalOpening_TooSmall.Checked = true;
                        }
                        if (remakeReason.NegativeOffset == true)
                        {
                            cbkNegativeOffset.Checked = true;
                        }
                        if (remakeReason.Ghosting == true)
                        {
                            cbkGhosting.Checked = true;
                        }
                        if (remakeReason.LocationIsNot == true)
                        {
                            cbkLocationIsNot.Checked = true;
                        }
                        if (remakeReason.PseudoDefects_Obstacles == true)
                        {
                            cbkPseudoDefects_Obstacles.Checked = true;
                        }
                        if (remakeReason.PseudoDefects_Mark == true)
                        {
                            cbkPseudoDefects_Mark.Checked = true;
                        }
                        if (remakeReason.BackScattering == true)
                        {
                            cbkBackScattering.Checked = true;
                        }
                        if (remakeReason.FilmSensitizingScreen == true)
                        {
                            cbkFilmSensitizingScreen.Checked = true;
                        }
                        if (remakeReason.WashPiece == true)
                        {
                            cbkWashPiece.Checked = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The repair item is loaded only to copy its ShootMan into CheckMan.
            Model.HJGL_BO_QualityRatingRepair QualityRating = BLL.HJGL_BO_QualityRatingRepairService.GetQualityRatingRepairById(QualityRatingId);
            Model.HJGL_CH_RepairItem repairItems = BLL.HJGL_RepairItemService.GetRepairItemByID(QualityRating.CH_RepairItemId);

            // A new object is built on each save, so every flag is written explicitly as true or
            // false from its checkbox, overwriting the stored values on update.
            Model.HJGL_BO_RemakeReason remake = new Model.HJGL_BO_RemakeReason();
            remake.QualityRatingId = QualityRatingId;
            remake.CheckMan = repairItems.ShootMan;
            remake.TypeNum_Error = cbkTypeNum_Error.Checked ? true : false;
            remake.TypeNum_Defect = cbkTypeNum_Defect.Checked ? true : false;
            remake.TypeNum_Position = cbkTypeNum_Position.Checked ? true : false;
            remake.TypeNum_Displacement = cbkTypeNum_Displacement.Checked ? true : false;
            remake.ImageQualityMeter_Error = cbkImageQualityMeter_Error.Checked ? true : false;
            remake.ImageQualityMeter_Defect = cbkImageQualityMeter_Defect.Checked ? true : false;
            remake.RayField_Tilt = cbkRayField_Tilt.Checked ? true : false;
            remake.RayField_Whitehead = cbkRayField_Whitehead.Checked ? true : false;
            remake.RayField_FocalLengthSmall = cbkRayField_FocalLengthSmall.Checked ? true : false;
            remake.Blackness_TooHigh = cbkBlackness_TooHigh.Checked ? true : false;
            remake.Blackness_TooLow = cbkBlackness_TooLow.Checked ? true : false;
            remake.EllipticalOpening_TooMuch = cbkEllipticalOpening_TooMuch.Checked ? true : false;
            remake.EllipticalOpening_TooSmall = cbkEllipticalOpening_TooSmall.Checked ? true : false;
            remake.NegativeOffset = cbkNegativeOffset.Checked ? true : false;
            remake.Ghosting = cbkGhosting.Checked ? true : false;
            remake.LocationIsNot = cbkLocationIsNot.Checked ? true : false;
            remake.PseudoDefects_Obstacles = cbkPseudoDefects_Obstacles.Checked ? true : false;
            remake.PseudoDefects_Mark = cbkPseudoDefects_Mark.Checked ? true : false;
            remake.BackScattering = cbkBackScattering.Checked ? true : false;
            remake.FilmSensitizingScreen = cbkFilmSensitizingScreen.Checked ? true : false;
            remake.WashPiece = cbkWashPiece.Checked ? true : false;
            // RemakeId set means the row already exists. That is the case if it was found on load
            // or created by an earlier click in this page's lifetime.
            if (!string.IsNullOrEmpty(RemakeId))
            {
                remake.RemakeId = RemakeId;
                BLL.HJGL_RemakeReasonService.UpdateRemakeReason(remake);
            }
            else
            {
                // The new id is written back to ViewState, so clicking save again on the same page
                // updates this row rather than inserting another.
                this.RemakeId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BO_RemakeReason));
                remake.RemakeId = RemakeId;
                BLL.HJGL_RemakeReasonService.AddRemakeReason(remake);
            }
            // Grouped flags produce "label:item、item;". For example, Error and Position ticked
            // gives "签字编号:错误、位置、", and the trim then turns that into "签字编号:错误、位置;".
            string result = string.Empty;
            if (remake.TypeNum_Error == true || remake.TypeNum_Defect == true || remake.TypeNum_Position == true || remake.TypeNum_Displacement == true)
            {
                result += "签字编号:";
                if (remake.TypeNum_Error == true)
                {
                    result += "错误、";
                }
                if (remake.TypeNum_Defect == true)
                {
                    result += "缺失、";
                }
                if (remake.TypeNum_Position == true)
                {
                    result += "位置、";
                }
                if (remake.TypeNum_Displacement == true)
                {
                    result += "移位、";
                }
                // LastIndexOf cannot return -1 here, because the group condition guarantees at
                // least one item ending in 、 was appended. The cut removes only the last
                // separator.
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (remake.ImageQualityMeter_Error == true || remake.ImageQualityMeter_Defect == true)
            {
                result += "像质计:";
                if (remake.ImageQualityMeter_Error == true)
                {
                    result += "错误、";
                }
                if (remake.ImageQualityMeter_Defect == true)
                {
                    result += "缺失、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (remake.RayField_Tilt == true || remake.RayField_Whitehead == true || remake.RayField_FocalLengthSmall == true)
            {
                result += "射线场:";
                if (remake.RayField_Tilt == true)
                {
                    result += "倾斜、";
                }
                if (remake.RayField_Whitehead == true)
                {
                    result += "白头、";
                }
                if (remake.RayField_FocalLengthSmall == true)
                {
                    result += "焦距小、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (remake.Blackness_TooHigh == true || remake.Blackness_TooLow == true)
            {
                result += "黑度:";
                if (remake.Blackness_TooHigh == true)
                {
                    result += "过高、";
                }
                if (remake.Blackness_TooLow == true)
                {
                    result += "过低、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (remake.EllipticalOpening_TooMuch == true || remake.EllipticalOpening_TooSmall == true)
            {
                result += "椭圆开口:";
                if (remake.EllipticalOpening_TooMuch == true)
                {
                    result += "过大、";
                }
                if (remake.EllipticalOpening_TooSmall == true)
                {
                    result += "过小、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (remake.PseudoDefects_Obstacles == true || remake.PseudoDefects_Mark == true)
            {
                result += "伪缺陷:";
                if (remake.PseudoDefects_Obstacles == true)
                {
                    result += "障碍、";
                }
                if (remake.PseudoDefects_Mark == true)
                {
                    result += "印痕、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            // These single flags have no group label. They are appended in this fixed order, not
            // in the order of the checkboxes on the form.
            if (remake.NegativeOffset == true)
            {
                result += "底片偏移;";
            }
            if (remake.Ghosting == true)
            {
                result += "缺片重影;";
            }
            if (remake.LocationIsNot == true)
            {
                result += "位置不符;";
            }
            if (remake.BackScattering == true)
            {
                result += "背散射;";
            }
            if (remake.FilmSensitizingScreen == true)
            {
                result += "胶片增感屏;";
            }
            if (remake.WashPiece == true)
            {
                result += "洗片;";
            }
            // Every piece ends in ";", so this drops the final one. For example, "黑度:过高;洗片;"
            // becomes "黑度:过高;洗片". When nothing is ticked the result stays empty and the trim is
            // skipped.
            if (result.Contains(";"))
            {
                result = result.Substring(0, result.LastIndexOf(";"));
            }
            // The summary is saved on the rating record itself, replacing any earlier RemakeResult
            // text.
            if (QualityRating != null)
            {
                QualityRating.RemakeResult = result;
                BLL.HJGL_BO_QualityRatingRepairService.UpadteQualityRatingRepair(QualityRating);
            }
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            // After the notification, the script hides the window hosting this page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion
    }
}
