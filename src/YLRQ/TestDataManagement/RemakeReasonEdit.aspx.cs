/*
 * Edits the reasons a film or inspection has to be redone, stored as one row of checkbox flags for
 * the quality rating id passed in the request. On first load the checkboxes are ticked from any
 * existing reason record. Saving either updates that record or inserts a new one. It then builds a
 * summary text from the flags, writes it into the quality rating's RemakeResult, and closes the
 * dialog window. Request parameters are read again on save, so the page has to be posted with the
 * same query string it was opened with.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class RemakeReasonEdit : PageBase
    {
        /// <summary>
        /// Only true flags tick a box; false or null flags leave the checkbox at its default state
        /// from the markup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without a qualityRatingId nothing is loaded, and the form opens with default
                // checkbox states.
                string qualityRatingId = Request.Params["qualityRatingId"];
                if (!String.IsNullOrEmpty(qualityRatingId))
                {
                    // Only the first reason record for the rating is used; the save handler looks
                    // it up the same way, so at most one record per rating is edited.
                    var model = Funs.DB.PV_BO_RemakeReason.FirstOrDefault(p => p.QualityRatingId == qualityRatingId);
                    if (model != null) 
                    {
                        if (model.TypeNum_Error == true) 
                        {
                            this.cbkTypeNum_Error.Checked = true;
                        }
                        if (model.TypeNum_Defect == true)
                        {
                            this.cbkTypeNum_Defect.Checked = true;
                        }
                        if (model.TypeNum_Position == true)
                        {
                            this.cbkTypeNum_Position.Checked = true;
                        }
                        if (model.TypeNum_Displacement == true)
                        {
                            this.cbkTypeNum_Displacement.Checked = true;
                        }
                        if (model.ImageQualityMeter_Error == true)
                        {
                            this.cbkImageQualityMeter_Error.Checked = true;
                        }
                        if (model.ImageQualityMeter_Defect == true)
                        {
                            this.cbkImageQualityMeter_Defect.Checked = true;
                        }
                        if (model.RayField_Tilt == true)
                        {
                            this.cbkRayField_Tilt.Checked = true;
                        }
                        if (model.RayField_Whitehead == true)
                        {
                            this.cbkRayField_Whitehead.Checked = true;
                        }
                        if (model.RayField_FocalLengthSmall == true)
                        {
                            this.cbkRayField_FocalLengthSmall.Checked = true;
                        }
                        if (model.Blackness_TooHigh == true)
                        {
                            this.cbkBlackness_TooHigh.Checked = true;
                        }
                        if (model.Blackness_TooLow == true)
                        {
                            this.cbkBlackness_TooLow.Checked = true;
                        }
                        if (model.EllipticalOpening_TooMuch == true)
                        {
                            this.cbkEllipticalOpening_TooMuch.Checked = true;
                        }
                        if (model.EllipticalOpening_TooSmall == true)
                        {
                            this.cbkEllipticalOpening_TooSmall.Checked = true;
                        }
                        if (model.NegativeOffset == true)
                        {
                            this.cbkNegativeOffset.Checked = true;
                        }
                        if (model.Ghosting == true)
                        {
                            this.cbkGhosting.Checked = true;
                        }
                        if (model.LocationIsNot == true)
                        {
                            this.cbkLocationIsNot.Checked = true;
                        }
                        if (model.PseudoDefects_Obstacles == true)
                        {
                            this.cbkPseudoDefects_Obstacles.Checked = true;
                        }
                        if (model.PseudoDefects_Mark == true)
                        {
                            this.cbkPseudoDefects_Mark.Checked = true;
                        }
                        if (model.BackScattering == true)
                        {
                            this.cbkBackScattering.Checked = true;
                        }
                        if (model.FilmSensitizingScreen == true)
                        {
                            this.cbkFilmSensitizingScreen.Checked = true;
                        }
                        if (model.WashPiece == true)
                        {
                            this.cbkWashPiece.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The rating id and the shootMan value (stored as CheckMan) come from the request, not
        /// from page state.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string qualityRatingId = Request.Params["qualityRatingId"];
            string CheckMan = Request.Params["shootMan"];
            // The quality rating is fetched before the reason record is saved and is updated
            // further down with the generated summary.
            var herf = Funs.DB.PV_BO_QualityRating.FirstOrDefault(p => p.QualityRatingId == qualityRatingId);
            // newModel always holds the posted checkbox values and is later used to build the
            // summary, whether it gets inserted or only serves as a source for updating the
            // existing record.
            Model.PV_BO_RemakeReason newModel = new Model.PV_BO_RemakeReason();
            newModel.QualityRatingId = qualityRatingId;
            newModel.CheckMan = CheckMan;
            newModel.TypeNum_Error = this.cbkTypeNum_Error.Checked ? true : false;
            newModel.TypeNum_Defect = this.cbkTypeNum_Defect.Checked ? true : false;
            newModel.TypeNum_Position = this.cbkTypeNum_Position.Checked ? true : false;
            newModel.TypeNum_Displacement = this.cbkTypeNum_Displacement.Checked ? true : false;
            newModel.ImageQualityMeter_Error = this.cbkImageQualityMeter_Error.Checked ? true : false;
            newModel.ImageQualityMeter_Defect = this.cbkImageQualityMeter_Defect.Checked ? true : false;
            newModel.RayField_Tilt = this.cbkRayField_Tilt.Checked ? true : false;
            newModel.RayField_Whitehead = this.cbkRayField_Whitehead.Checked ? true : false;
            newModel.RayField_FocalLengthSmall = this.cbkRayField_FocalLengthSmall.Checked ? true : false;
            newModel.Blackness_TooHigh = this.cbkBlackness_TooHigh.Checked ? true : false;
            newModel.Blackness_TooLow = this.cbkBlackness_TooLow.Checked ? true : false;
            newModel.EllipticalOpening_TooMuch = this.cbkEllipticalOpening_TooMuch.Checked ? true : false;
            newModel.EllipticalOpening_TooSmall = this.cbkEllipticalOpening_TooSmall.Checked ? true : false;
            newModel.NegativeOffset = this.cbkNegativeOffset.Checked ? true : false;
            newModel.Ghosting = this.cbkGhosting.Checked ? true : false;
            newModel.LocationIsNot = this.cbkLocationIsNot.Checked ? true : false;
            newModel.PseudoDefects_Obstacles = this.cbkPseudoDefects_Obstacles.Checked ? true : false;
            newModel.PseudoDefects_Mark = this.cbkPseudoDefects_Mark.Checked ? true : false;
            newModel.BackScattering = this.cbkBackScattering.Checked ? true : false;
            newModel.FilmSensitizingScreen = this.cbkFilmSensitizingScreen.Checked ? true : false;
            newModel.WashPiece = this.cbkWashPiece.Checked ? true : false;
            // When a record exists, the checkbox values are copied onto the tracked record so this
            // SubmitChanges updates it; a first save inserts newModel.
            var model = Funs.DB.PV_BO_RemakeReason.FirstOrDefault(p => p.QualityRatingId == qualityRatingId);
            if (model != null)
            {
                // On update, only the flag fields are copied to the tracked record; CheckMan and
                // QualityRatingId are written only when a new record is inserted.
                newModel.RemakeId = model.RemakeId;
                model.TypeNum_Error = newModel.TypeNum_Error;
                model.TypeNum_Defect = newModel.TypeNum_Defect;
                model.TypeNum_Position = newModel.TypeNum_Position;
                model.TypeNum_Displacement = newModel.TypeNum_Displacement;
                model.ImageQualityMeter_Error = newModel.ImageQualityMeter_Error;
                model.ImageQualityMeter_Defect = newModel.ImageQualityMeter_Defect;
                model.RayField_Tilt = newModel.RayField_Tilt;
                model.RayField_Whitehead = newModel.RayField_Whitehead;
                model.RayField_FocalLengthSmall = newModel.RayField_FocalLengthSmall;
                model.Blackness_TooHigh = newModel.Blackness_TooHigh;
                model.Blackness_TooLow = newModel.Blackness_TooLow;
                model.EllipticalOpening_TooMuch = newModel.EllipticalOpening_TooMuch;
                model.EllipticalOpening_TooSmall = newModel.EllipticalOpening_TooSmall;
                model.NegativeOffset = newModel.NegativeOffset;
                model.Ghosting = newModel.Ghosting;
                model.LocationIsNot = newModel.LocationIsNot;
                model.PseudoDefects_Obstacles = newModel.PseudoDefects_Obstacles;
                model.PseudoDefects_Mark = newModel.PseudoDefects_Mark;
                model.BackScattering = newModel.BackScattering;
                model.FilmSensitizingScreen = newModel.FilmSensitizingScreen;
                model.WashPiece = newModel.WashPiece;
            }
            else
            {
                // A new record gets its key from SQLHelper.GetNewID before it is queued for
                // insert.
                newModel.RemakeId = SQLHelper.GetNewID(typeof(Model.PV_BO_RemakeReason));
                Funs.DB.PV_BO_RemakeReason.InsertOnSubmit(newModel);
            }
            // This commit stores the reason record before the summary is computed; the summary
            // goes into the rating by a second SubmitChanges.
            Funs.DB.SubmitChanges();

            // 保存返修原因到检测质量等级评定中
            string remakeReasonStr = string.Empty;
            // The group's outer condition lists exactly the flags tested inside it, so at least
            // one "、" is present and LastIndexOf never returns -1 in the Substring below.
            if (newModel.TypeNum_Error == true || newModel.TypeNum_Defect == true || newModel.TypeNum_Position == true || newModel.TypeNum_Displacement == true)
            {
                remakeReasonStr += "签字编号:";
                if (newModel.TypeNum_Error == true)
                {
                    remakeReasonStr += "错误、";
                }
                if (newModel.TypeNum_Defect == true)
                {
                    remakeReasonStr += "缺失、";
                }
                if (newModel.TypeNum_Position == true)
                {
                    remakeReasonStr += "位置、";
                }
                if (newModel.TypeNum_Displacement == true)
                {
                    remakeReasonStr += "移位、";
                }
                // LastIndexOf finds the "、" added by this group, because any earlier group already
                // ended with ";".
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            // Same pattern as the group above; adding a flag to this group means adding it to this
            // condition too, or the Substring gets -1 and throws.
            if (newModel.ImageQualityMeter_Error == true || newModel.ImageQualityMeter_Defect == true)
            {
                remakeReasonStr += "像质计:";
                if (newModel.ImageQualityMeter_Error == true)
                {
                    remakeReasonStr += "错误、";
                }
                if (newModel.ImageQualityMeter_Defect == true)
                {
                    remakeReasonStr += "缺失、";
                }
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            if (newModel.RayField_Tilt == true || newModel.RayField_Whitehead == true || newModel.RayField_FocalLengthSmall == true)
            {
                remakeReasonStr += "射线场:";
                if (newModel.RayField_Tilt == true)
                {
                    remakeReasonStr += "倾斜、";
                }
                if (newModel.RayField_Whitehead == true)
                {
                    remakeReasonStr += "白头、";
                }
                if (newModel.RayField_FocalLengthSmall == true)
                {
                    remakeReasonStr += "焦距小、";
                }
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            if (newModel.Blackness_TooHigh == true || newModel.Blackness_TooLow == true)
            {
                remakeReasonStr += "黑度:";
                if (newModel.Blackness_TooHigh == true)
                {
                    remakeReasonStr += "过高、";
                }
                if (newModel.Blackness_TooLow == true)
                {
                    remakeReasonStr += "过低、";
                }
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            if (newModel.EllipticalOpening_TooMuch == true || newModel.EllipticalOpening_TooSmall == true)
            {
                remakeReasonStr += "椭圆开口:";
                if (newModel.EllipticalOpening_TooMuch == true)
                {
                    remakeReasonStr += "过大、";
                }
                if (newModel.EllipticalOpening_TooSmall == true)
                {
                    remakeReasonStr += "过小、";
                }
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            if (newModel.PseudoDefects_Obstacles == true || newModel.PseudoDefects_Mark == true)
            {
                remakeReasonStr += "伪缺陷:";
                if (newModel.PseudoDefects_Obstacles == true)
                {
                    remakeReasonStr += "障碍、";
                }
                if (newModel.PseudoDefects_Mark == true)
                {
                    remakeReasonStr += "印痕、";
                }
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf("、")) + ";";
            }
            // Single-item reasons have no label and are added directly with their own ";".
            if (newModel.NegativeOffset == true)
            {
                remakeReasonStr += "底片偏移;";
            }
            if (newModel.Ghosting == true)
            {
                remakeReasonStr += "缺片重影;";
            }
            if (newModel.LocationIsNot == true)
            {
                remakeReasonStr += "位置不符;";
            }
            if (newModel.BackScattering == true)
            {
                remakeReasonStr += "背散射;";
            }
            if (newModel.FilmSensitizingScreen == true)
            {
                remakeReasonStr += "胶片增感屏;";
            }
            if (newModel.WashPiece == true)
            {
                remakeReasonStr += "洗片;";
            }
            // The last ";" and anything after it are cut off. For example, "签字编号:错误;黑度:过低;"
            // becomes "签字编号:错误;黑度:过低". With no box ticked the string stays empty and contains no
            // ";".
            if (remakeReasonStr.Contains(";"))
            {
                remakeReasonStr = remakeReasonStr.Substring(0, remakeReasonStr.LastIndexOf(";"));
            }
            // When no rating matches the id, the reason record is still saved, but no summary is
            // written.
            if (herf != null) 
            {
                // The summary overwrites RemakeResult completely; an empty string clears it when
                // every box is unticked.
                herf.RemakeResult = remakeReasonStr;
                Funs.DB.SubmitChanges();
            }

            // Runs after both commits and hides the window hosting this page, so an exception in
            // either commit stops the dialog from closing.
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideReference());
        }
    }
}
