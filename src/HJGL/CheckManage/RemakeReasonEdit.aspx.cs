/*
 * Loads and saves the remake reasons recorded for one quality rating. The rating is identified by
 * the qualityRatingId request parameter. On first load, Page_Load reads the stored remake-reason
 * record and ticks the checkbox for each flag that is true. btnSave_Click copies all checkbox
 * states into a record, then updates the existing record or inserts a new one. It then composes a
 * text summary of the ticked reasons, writes it to the quality rating's RemakeResult, and closes
 * the dialog. Both handlers read the same parameter, so the page must be opened with
 * qualityRatingId in its request.
 */
using System;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RemakeReasonEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, so that on a postback the checkbox states submitted by
            // the user are not overwritten by the stored values.
            if (!IsPostBack)
            {
                // 通过查询单据主键获取当前用户所被操作的数据
                string qualityRatingId = Request.Params["qualityRatingId"];

                // With no id nothing is loaded, and every box keeps its markup default.
                if (!String.IsNullOrEmpty(qualityRatingId))
                {
                    // btnSave_Click uses the same lookup by quality rating id to choose between
                    // update and insert, so this page works with a single remake record per
                    // rating.
                    var item = BLL.HJGL_RemakeReasonService.GetRemakeReasonByQualityRatingId(qualityRatingId);
                    // If no record exists yet, the boxes are left as they are; the first save will
                    // insert one.
                    if (item != null)
                    {
                        // Boxes are only ever set to checked here, never cleared. If a flag is
                        // nullable, null leaves its box unchecked just like false.
                        if (item.TypeNum_Error==true)
                        {
                            this.cbkTypeNum_Error.Checked = true;
                        }
                        if (item.TypeNum_Defect == true)
                        {
                            this.cbkTypeNum_Defect.Checked = true;
                        }
                        if (item.TypeNum_Position == true)
                        {
                            this.cbkTypeNum_Position.Checked = true;
                        }
                        if (item.TypeNum_Displacement == true)
                        {
                            this.cbkTypeNum_Displacement.Checked = true;
                        }

                        if (item.ImageQualityMeter_Error == true)
                        {
                            this.cbkImageQualityMeter_Error.Checked = true;
                        }
                        if (item.ImageQualityMeter_Defect == true)
                        {
                            this.cbkImageQualityMeter_Defect.Checked = true;
                        }

                        if (item.RayField_Tilt == true)
                        {
                            this.cbkRayField_Tilt.Checked = true;
                        }
                        if (item.RayField_Whitehead == true)
                        {
                            this.cbkRayField_Whitehead.Checked = true;
                        }
                        if (item.RayField_FocalLengthSmall == true)
                        {
                            this.cbkRayField_FocalLengthSmall.Checked = true;
                        }

                        if (item.Blackness_TooHigh == true)
                        {
                            this.cbkBlackness_TooHigh.Checked = true;
                        }
                        if (item.Blackness_TooLow == true)
                        {
                            this.cbkBlackness_TooLow.Checked = true;
                        }

                        if (item.EllipticalOpening_TooMuch == true)
                        {
                            this.cbkEllipticalOpening_TooMuch.Checked = true;
                        }
                        if (item.EllipticalOpening_TooSmall == true)
                        {
                            this.cbkEllipticalOpening_TooSmall.Checked = true;
                        }

                        if (item.NegativeOffset == true)
                        {
                            this.cbkNegativeOffset.Checked = true;
                        }
                        if (item.Ghosting == true)
                        {
                            this.cbkGhosting.Checked = true;
                        }
                        if (item.LocationIsNot == true)
                        {
                            this.cbkLocationIsNot.Checked = true;
                        }

                        if (item.PseudoDefects_Obstacles == true)
                        {
                            this.cbkPseudoDefects_Obstacles.Checked = true;
                        }
                        if (item.PseudoDefects_Mark == true)
                        {
                            this.cbkPseudoDefects_Mark.Checked = true;
                        }

                        if (item.BackScattering == true)
                        {
                            this.cbkBackScattering.Checked = true;
                        }

                        if (item.FilmSensitizingScreen == true)
                        {
                            this.cbkFilmSensitizingScreen.Checked = true;
                        }

                        if (item.WashPiece == true)
                        {
                            this.cbkWashPiece.Checked = true;
                        }

                    }
                }
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Read again on the postback; Request.Params includes the query string, so the values
            // passed when the dialog was opened are still available. shootMan is stored as the
            // record's CheckMan.
            string qualityRatingId = Request.Params["qualityRatingId"];
            string CheckMan = Request.Params["shootMan"];
            // Looked up before saving. If it is null, the remake record is still saved, but no
            // summary is written (see the check before the rating update).
            var qualityRating = BLL.HJGL_BO_QualityRatingService.GetQualityRatingById(qualityRatingId);//获取质量评级信息

            // All 21 flags are assigned from their boxes. An update therefore replaces every
            // stored flag, clearing any reason the user unticked.
            var newItem = new Model.HJGL_BO_RemakeReason();
            newItem.QualityRatingId = qualityRatingId;
            newItem.CheckMan = CheckMan;
            newItem.TypeNum_Error = this.cbkTypeNum_Error.Checked == true ? true : false;
            newItem.TypeNum_Defect = this.cbkTypeNum_Defect.Checked == true ? true : false;
            newItem.TypeNum_Position = this.cbkTypeNum_Position.Checked == true ? true : false;
            newItem.TypeNum_Displacement = this.cbkTypeNum_Displacement.Checked == true ? true : false;
            newItem.ImageQualityMeter_Error = this.cbkImageQualityMeter_Error.Checked == true ? true : false;
            newItem.ImageQualityMeter_Defect = this.cbkImageQualityMeter_Defect.Checked == true ? true : false;
            newItem.RayField_Tilt = this.cbkRayField_Tilt.Checked == true ? true : false;
            newItem.RayField_Whitehead = this.cbkRayField_Whitehead.Checked == true ? true : false;
            newItem.RayField_FocalLengthSmall = this.cbkRayField_FocalLengthSmall.Checked == true ? true : false;
            newItem.Blackness_TooHigh = this.cbkBlackness_TooHigh.Checked == true ? true : false;
            newItem.Blackness_TooLow = this.cbkBlackness_TooLow.Checked == true ? true : false;
            newItem.EllipticalOpening_TooMuch = this.cbkEllipticalOpening_TooMuch.Checked == true ? true : false;
            newItem.EllipticalOpening_TooSmall = this.cbkEllipticalOpening_TooSmall.Checked == true ? true : false;
            newItem.NegativeOffset = this.cbkNegativeOffset.Checked == true ? true : false;
            newItem.Ghosting = this.cbkGhosting.Checked == true ? true : false;
            newItem.LocationIsNot = this.cbkLocationIsNot.Checked == true ? true : false;
            newItem.PseudoDefects_Obstacles = this.cbkPseudoDefects_Obstacles.Checked == true ? true : false;
            newItem.PseudoDefects_Mark = this.cbkPseudoDefects_Mark.Checked == true ? true : false;
            newItem.BackScattering = this.cbkBackScattering.Checked == true ? true : false;
            newItem.FilmSensitizingScreen = this.cbkFilmSensitizingScreen.Checked == true ? true : false;
            newItem.WashPiece = this.cbkWashPiece.Checked == true ? true : false;

            
            var isExist = BLL.HJGL_RemakeReasonService.GetRemakeReasonByQualityRatingId(qualityRatingId);
            // The existing key is copied onto the new object so the update targets the stored row
            // rather than creating a second one.
            if (isExist != null)
            {
                newItem.RemakeId = isExist.RemakeId;
                BLL.HJGL_RemakeReasonService.UpdateRemakeReason(newItem);
            }
            else
            {
                // A new key is generated only on the insert path.
                var newKeyID = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BO_RemakeReason));
                newItem.RemakeId = newKeyID;
                BLL.HJGL_RemakeReasonService.AddRemakeReason(newItem);
            }

            // Builds the summary in a fixed order that is set by these blocks, not by the form
            // layout. Grouped reasons become "heading:item、item;" and standalone reasons become
            // "item;". Example: with TypeNum_Error, TypeNum_Position and Ghosting ticked, result
            // becomes "签字编号:错误、位置;缺片重影;", and the final trim gives "签字编号:错误、位置;缺片重影".
            string result =string.Empty;
            // A heading is added only when at least one item in its group is ticked, so empty
            // groups leave no trace.
            if (newItem.TypeNum_Error == true || newItem.TypeNum_Defect == true || newItem.TypeNum_Position == true || newItem.TypeNum_Displacement == true)
            {
                result += "签字编号:";
                if (newItem.TypeNum_Error == true)
                {
                    result += "错误、";
                }
                if (newItem.TypeNum_Defect == true)
                {
                    result += "缺失、";
                }
                if (newItem.TypeNum_Position == true)
                {
                    result += "位置、";
                }
                if (newItem.TypeNum_Displacement == true)
                {
                    result += "移位、";
                }
                // Drops the trailing 、 after the last item and closes the group with ";". The
                // group condition guarantees this group appended at least one 、, so LastIndexOf
                // finds it within this group and never reaches into an earlier section.
                result = result.Substring(0,result.LastIndexOf("、"))+";";
            }
            // Same pattern for the image quality meter pair; the Substring step below relies on at
            // least one item having been appended.
            if (newItem.ImageQualityMeter_Error == true || newItem.ImageQualityMeter_Defect == true)
            {
                result += "像质计:";
                if (newItem.ImageQualityMeter_Error == true)
                {
                    result += "错误、";
                }
                if (newItem.ImageQualityMeter_Defect == true)
                {
                    result += "缺失、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            // Ray field group has three items. For example, with only Whitehead and
            // FocalLengthSmall ticked, the section is "射线场:白头、焦距小;".
            if (newItem.RayField_Tilt == true || newItem.RayField_Whitehead == true || newItem.RayField_FocalLengthSmall == true)
            {
                result += "射线场:";
                if (newItem.RayField_Tilt == true)
                {
                    result += "倾斜、";
                }
                if (newItem.RayField_Whitehead == true)
                {
                    result += "白头、";
                }
                if (newItem.RayField_FocalLengthSmall == true)
                {
                    result += "焦距小、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (newItem.Blackness_TooHigh == true || newItem.Blackness_TooLow == true)
            {
                result += "黑度:";
                if (newItem.Blackness_TooHigh == true)
                {
                    result += "过高、";
                }
                if (newItem.Blackness_TooLow == true)
                {
                    result += "过低、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            if (newItem.EllipticalOpening_TooMuch == true || newItem.EllipticalOpening_TooSmall == true)
            {
                result += "椭圆开口:";
                if (newItem.EllipticalOpening_TooMuch == true)
                {
                    result += "过大、";
                }
                if (newItem.EllipticalOpening_TooSmall == true)
                {
                    result += "过小、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            // The pseudo-defect group is emitted before the standalone reasons, even though
            // Page_Load and the record list those flags in a different order.
            if (newItem.PseudoDefects_Obstacles == true || newItem.PseudoDefects_Mark == true)
            {
                result += "伪缺陷:";
                if (newItem.PseudoDefects_Obstacles == true)
                {
                    result += "障碍、";
                }
                if (newItem.PseudoDefects_Mark == true)
                {
                    result += "印痕、";
                }
                result = result.Substring(0, result.LastIndexOf("、")) + ";";
            }
            // Standalone reasons carry no heading and end directly with ";", so they need no
            // trimming step.
            if (newItem.NegativeOffset == true)
            {
                result += "底片偏移;";
            }
            if (newItem.Ghosting == true)
            {
                result += "缺片重影;";
            }
            if (newItem.LocationIsNot == true)
            {
                result += "位置不符;";
            }
            if (newItem.BackScattering == true)
            {
                result += "背散射;";
            }
            if (newItem.FilmSensitizingScreen == true)
            {
                result += "胶片增感屏;";
            }
            if (newItem.WashPiece == true)
            {
                result += "洗片;";
            }
            // Every section ends with ";", so the last ";" is always the final character. Removing
            // it leaves separators only between sections. When nothing is ticked, result stays
            // empty, and that empty text is still written, clearing the rating's RemakeResult.
            if (result.LastIndexOf(";") >= 0)
            {
                result = result.Substring(0, result.LastIndexOf(";"));
            }

            // The summary is stored only when the rating was found; the remake record has already
            // been saved either way.
            if (qualityRating != null)
            {
                qualityRating.RemakeResult = result;
                BLL.HJGL_BO_QualityRatingService.UpadteQualityRating(qualityRating);
            }
            // Notification and closing run unconditionally after the save, whether or not the
            // rating existed.
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
        #endregion
    }
}
