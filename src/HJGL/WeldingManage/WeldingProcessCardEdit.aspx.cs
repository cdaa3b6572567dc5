/*
 * Runs the edit window for one welding process card linked to a matched procedure-material record.
 * On first load it reads the matched record id from the request. It then either fills the form
 * from the card already linked to that record or, if none is linked, creates a new card code and
 * prefills fields from the matched record, its procedure, steel and joint data. Both ids are kept
 * in ViewState so the save and submit postbacks can find them. SaveData turns the form into a card
 * row, inserts or updates it, and writes the card id back onto the matched record. Submit calls
 * SaveData first, then closes the current approval and queues the next audit step.
 */
using System;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcessCardEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 焊接工艺卡主键
        /// </summary>
        public string WeldingProcessCardId
        {
            get
            {
                // ViewState returns null for a missing key, so this is null until Page_Load finds
                // a linked card or SaveData inserts a new one. Null or empty sends SaveData down
                // the insert path.
                return (string)ViewState["WeldingProcessCardId"];
            }
            set
            {
                ViewState["WeldingProcessCardId"] = value;
            }
        }

        /// <summary>
        /// 匹配工艺材料主键
        /// </summary>
        private string MatchedProcedureMaterialId
        {
            get
            {
                // Set only on the first request, from the query or form parameters. Postbacks read
                // it back from ViewState, so SaveData can reload the matched record after
                // Page_Load has stopped running.
                return (string)ViewState["MatchedProcedureMaterialId"];
            }
            set
            {
                ViewState["MatchedProcedureMaterialId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request. On postbacks the controls keep what
            // the user typed, and running this again would overwrite those edits with database
            // values.
            if (!IsPostBack)
            {
                this.drpJointImageId.DataValueField = "JointImageId";
                this.drpJointImageId.DataTextField = "JointImageName";
                // The value field is the joint image id that is stored on the card and later used
                // as the attachment key for the picture.
                this.drpJointImageId.DataSource = BLL.HJGL_JointImageService.GetJointImageList();
                this.drpJointImageId.DataBind();
                // SaveData leaves JointImageId unset when the selected value is "0". Whatever
                // value this placeholder gets decides whether "no choice" is saved as empty.
                Funs.PleaseSelect(this.drpJointImageId);

                //焊接方法
                this.drpWeldMethod.DataValueField = "WME_ID";
                // The weld method id chosen here is saved as the card's WME_ID, unless the
                // selected value is "0".
                this.drpWeldMethod.DataTextField = "WME_Name";
                this.drpWeldMethod.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWeldMethod.DataBind();
                Funs.PleaseSelect(this.drpWeldMethod);

                // Without this parameter nothing else is loaded, and the form stays empty apart
                // from the two bound lists.
                MatchedProcedureMaterialId = Request.Params["MatchedProcedureMaterialId"];
                if (!string.IsNullOrEmpty(MatchedProcedureMaterialId))
                {
                    // The matched record decides which of the two branches below runs. If it is
                    // not found, the form is left unfilled.
                    var detail = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(MatchedProcedureMaterialId);
                    if (detail != null)
                    {
                        // The card id comes from the link stored on the matched record. SaveData
                        // writes that link back, which is how a second visit finds the same card.
                        WeldingProcessCardId = detail.WeldingProcessCardId;
                        // A null result means no card exists yet, so the else branch builds a
                        // fresh one from the matched record's data.
                        var newWeldingProcessCard = BLL.HJGL_WeldingProcessCardService.GetWeldingProcessCardById(WeldingProcessCardId);
                        if(newWeldingProcessCard!=null)
                        {
                            var pro = BLL.Base_ProjectService.GetProjectByProjectId(newWeldingProcessCard.ProjectId);
                            if(pro!=null)
                            {
                                this.lblProjectName.Text = pro.ProjectName;
                            }

                            // Each card column maps one-to-one onto a text box, and SaveData reads
                            // the same boxes back into the same columns. A new field has to be
                            // added in both places, or its value is lost on save.
                            this.txtWeldingProcedureCode.Text = newWeldingProcessCard.WeldingProcedureCode;
                            this.txtWeldingProcessCardCode.Text = newWeldingProcessCard.WeldingProcessCardCode;
                            this.txtMajor.Text = newWeldingProcessCard.Major;
                            // An empty WME_ID leaves the weld method list on its placeholder
                            // instead of selecting nothing.
                            if (!string.IsNullOrEmpty(newWeldingProcessCard.WME_ID))
                            {
                                this.drpWeldMethod.SelectedValue = newWeldingProcessCard.WME_ID;
                            }
                            this.txtWeldingPosition.Text = newWeldingProcessCard.WeldingPosition;
                            this.txtBaseGrade.Text = newWeldingProcessCard.BaseGrade;
                            this.txtBaseSpecifications.Text = newWeldingProcessCard.BaseSpecifications;
                            this.txtBaseWeldThickness.Text = newWeldingProcessCard.BaseWeldThickness;
                            this.txtMaterialGrade1.Text = newWeldingProcessCard.MaterialGrade1;
                            this.txtMaterialSpecifications1.Text = newWeldingProcessCard.MaterialSpecifications1;
                            this.txtMaterialBakingSpecifications1.Text = newWeldingProcessCard.MaterialBakingSpecifications1;
                            this.txtMaterialGrade2.Text = newWeldingProcessCard.MaterialGrade2;
                            this.txtMaterialSpecifications2.Text = newWeldingProcessCard.MaterialSpecifications2;
                            this.txtMaterialBakingSpecifications2.Text = newWeldingProcessCard.MaterialBakingSpecifications2;
                            this.txtJointForm.Text = newWeldingProcessCard.JointForm;
                            this.txtGrooveAngle.Text = newWeldingProcessCard.GrooveAngle;
                            this.txtGrooveProcessing.Text = newWeldingProcessCard.GrooveProcessing;
                            this.txtBluntEdge.Text = newWeldingProcessCard.BluntEdge;
                            this.txtGroupPairGap.Text = newWeldingProcessCard.GroupPairGap;
                            this.txtSurfaceCleaning.Text = newWeldingProcessCard.SurfaceCleaning;
                            this.txtHeatingTemperature.Text = newWeldingProcessCard.HeatingTemperature;
                            this.txtHeatingRate.Text = newWeldingProcessCard.HeatingRate;
                            this.txtHoldTime.Text = newWeldingProcessCard.HoldTime;
                            this.txtCoolRate.Text = newWeldingProcessCard.CoolRate;
                            this.txtPreheatTemperature.Text = newWeldingProcessCard.PreheatTemperature;
                            this.txtInterlayerTemperature.Text = newWeldingProcessCard.InterlayerTemperature;
                            this.txtCurrentType.Text = newWeldingProcessCard.CurrentType;
                            this.txtPolarity1.Text = newWeldingProcessCard.Polarity1;
                            this.txtPolarity2.Text = newWeldingProcessCard.Polarity2;
                            this.txtTungstenType.Text = newWeldingProcessCard.TungstenType;
                            this.txtTungstenSpecifications.Text = newWeldingProcessCard.TungstenSpecifications;
                            this.txtGasPositiveType.Text = newWeldingProcessCard.GasPositiveType;
                            this.txtGasPositiveFlow.Text = newWeldingProcessCard.GasPositiveFlow;
                            this.txtGasBackType.Text = newWeldingProcessCard.GasBackType;
                            this.txtGasBackFlow.Text = newWeldingProcessCard.GasBackFlow;
                            // The six numbered layer rows each hold layer, method, grade,
                            // specifications, current, voltage, speed and remark. Row N of the
                            // card goes to the text boxes ending in N.
                            this.txtLayer1.Text = newWeldingProcessCard.Layer1;
                            this.txtWeldMethod1.Text = newWeldingProcessCard.WeldMethod1;
                            this.txtWeldGrade1.Text = newWeldingProcessCard.WeldGrade1;
                            this.txtWeldSpecifications1.Text = newWeldingProcessCard.WeldSpecifications1;
                            this.txtWeldCurrent1.Text = newWeldingProcessCard.WeldCurrent1;
                            this.txtWeldVoltage1.Text = newWeldingProcessCard.WeldVoltage1;
                            this.txtWeldSpeed1.Text = newWeldingProcessCard.WeldSpeed1;
                            this.txtRemark1.Text = newWeldingProcessCard.Remark1;
                            this.txtLayer2.Text = newWeldingProcessCard.Layer2;
                            this.txtWeldMethod2.Text = newWeldingProcessCard.WeldMethod2;
                            this.txtWeldGrade2.Text = newWeldingProcessCard.WeldGrade2;
                            this.txtWeldSpecifications2.Text = newWeldingProcessCard.WeldSpecifications2;
                            this.txtWeldCurrent2.Text = newWeldingProcessCard.WeldCurrent2;
                            this.txtWeldVoltage2.Text = newWeldingProcessCard.WeldVoltage2;
                            this.txtWeldSpeed2.Text = newWeldingProcessCard.WeldSpeed2;
                            this.txtRemark2.Text = newWeldingProcessCard.Remark2;
                            this.txtLayer3.Text = newWeldingProcessCard.Layer3;
                            this.txtWeldMethod3.Text = newWeldingProcessCard.WeldMethod3;
                            this.txtWeldGrade3.Text = newWeldingProcessCard.WeldGrade3;
                            this.txtWeldSpecifications3.Text = newWeldingProcessCard.WeldSpecifications3;
                            this.txtWeldCurrent3.Text = newWeldingProcessCard.WeldCurrent3;
                            this.txtWeldVoltage3.Text = newWeldingProcessCard.WeldVoltage3;
                            this.txtWeldSpeed3.Text = newWeldingProcessCard.WeldSpeed3;
                            this.txtRemark3.Text = newWeldingProcessCard.Remark3;
                            this.txtLayer4.Text = newWeldingProcessCard.Layer4;
                            this.txtWeldMethod4.Text = newWeldingProcessCard.WeldMethod4;
                            this.txtWeldGrade4.Text = newWeldingProcessCard.WeldGrade4;
                            this.txtWeldSpecifications4.Text = newWeldingProcessCard.WeldSpecifications4;
                            this.txtWeldCurrent4.Text = newWeldingProcessCard.WeldCurrent4;
                            this.txtWeldVoltage4.Text = newWeldingProcessCard.WeldVoltage4;
                            this.txtWeldSpeed4.Text = newWeldingProcessCard.WeldSpeed4;
                            this.txtRemark4.Text = newWeldingProcessCard.Remark4;
                            this.txtLayer5.Text = newWeldingProcessCard.Layer5;
                            this.txtWeldMethod5.Text = newWeldingProcessCard.WeldMethod5;
                            this.txtWeldGrade5.Text = newWeldingProcessCard.WeldGrade5;
                            this.txtWeldSpecifications5.Text = newWeldingProcessCard.WeldSpecifications5;
                            this.txtWeldCurrent5.Text = newWeldingProcessCard.WeldCurrent5;
                            this.txtWeldVoltage5.Text = newWeldingProcessCard.WeldVoltage5;
                            this.txtWeldSpeed5.Text = newWeldingProcessCard.WeldSpeed5;
                            this.txtRemark5.Text = newWeldingProcessCard.Remark5;
                            this.txtLayer6.Text = newWeldingProcessCard.Layer6;
                            this.txtWeldMethod6.Text = newWeldingProcessCard.WeldMethod6;
                            this.txtWeldGrade6.Text = newWeldingProcessCard.WeldGrade6;
                            this.txtWeldSpecifications6.Text = newWeldingProcessCard.WeldSpecifications6;
                            this.txtWeldCurrent6.Text = newWeldingProcessCard.WeldCurrent6;
                            this.txtWeldVoltage6.Text = newWeldingProcessCard.WeldVoltage6;
                            this.txtWeldSpeed6.Text = newWeldingProcessCard.WeldSpeed6;
                            this.txtRemark6.Text = newWeldingProcessCard.Remark6;
                            this.txtCompileMan.Text = newWeldingProcessCard.CompileMan;
                            // Dates are written only when present, as year-month-day text.
                            // SaveData parses that text back with Funs.GetNewDateTime, so the
                            // round trip keeps the date.
                            if (newWeldingProcessCard.CompileDate != null)
                            {
                                this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", newWeldingProcessCard.CompileDate);
                            }                            
                            this.txtExamineMan.Text = newWeldingProcessCard.ExamineMan;
                            if (newWeldingProcessCard.ExamineDate != null)
                            {
                                this.txtExamineDate.Text = string.Format("{0:yyyy-MM-dd}", newWeldingProcessCard.ExamineDate);
                            }
                            this.txtApprovalMan.Text = newWeldingProcessCard.ApprovalMan;
                            if (newWeldingProcessCard.ApprovalDate != null)
                            {
                                this.txtApprovalDate.Text = string.Format("{0:yyyy-MM-dd}", newWeldingProcessCard.ApprovalDate);
                            }
                            // The same JointImageId both selects the list entry here and, below,
                            // picks the picture to show.
                            if (!string.IsNullOrEmpty(newWeldingProcessCard.JointImageId))
                            {
                                this.drpJointImageId.SelectedValue = newWeldingProcessCard.JointImageId;
                            }
                            #region 附件
                            if (!string.IsNullOrEmpty(newWeldingProcessCard.JointImageId))
                            {
                                // The attachment is found by the joint image id plus a fixed key.
                                // The selection-change handler uses the same key, so both paths
                                // show the same picture.
                                Model.AttachFile attachFile = BLL.AttachFileService.GetAttachFile(newWeldingProcessCard.JointImageId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13");
                                if (attachFile != null)
                                {
                                    // An attachment without a URL leaves the image control
                                    // unchanged.
                                    if (!string.IsNullOrEmpty(attachFile.AttachUrl))
                                    {
                                        this.imgPhoto.ImageUrl = attachFile.AttachUrl;
                                    }
                                }
                            }
                            #endregion

                            // This menu id also appears in the end-step lookup, the new-card
                            // branch and the approval row that submit adds. All four must stay
                            // identical for the control, the end step and the approval rows to
                            // match.
                            this.ctlAuditFlow.MenuId = "F9F110BD-C417-4B4C-B61B-14046644521F";
                            // State is stored as text. Convert.ToInt32 turns a null State into
                            // step 0 and throws on text that is not a number.
                            this.ctlAuditFlow.Step = Convert.ToInt32(newWeldingProcessCard.State);
                            // The ?. operator gives null when no end-step record exists for the
                            // menu. In that case the comparison below does not treat any ordinary
                            // numeric State as final.
                            int? endStep = BLL.AudiFlowService.GetEndAuditFlowStep("F9F110BD-C417-4B4C-B61B-14046644521F")?.AudiFlowStep;
                            // This is a string comparison. If the end step is 4, only a card whose
                            // State is exactly "4" counts as finished.
                            if (newWeldingProcessCard.State == endStep.ToString())
                            {
                                // At the final step, save, submit and the audit panel are all
                                // hidden, so the page offers no way to change or advance the card.
                                btnSave.Hidden = true;
                                btnSubmit.Hidden = true;
                                this.formAudit.Hidden = true;
                            }
                        }
                        else
                        {
                            // With no card yet, the project comes from the matched record instead
                            // of from a card.
                            var pro = BLL.Base_ProjectService.GetProjectByProjectId(detail.ProjectId);
                            if (pro != null)
                            {
                                this.lblProjectName.Text = pro.ProjectName;
                            }
                            // For example, project code "P01" gives the prefix "P01-HK-". A
                            // missing project leaves just "-HK-".
                            string strProjectCode = (pro != null ? pro.ProjectCode : string.Empty) + "-HK-";
                            // The stored procedure is asked for a new code for the
                            // WeldingProcessCardCode column of the card table, scoped to the
                            // project and starting with the prefix. The user can still edit it
                            // before saving.
                            this.txtWeldingProcessCardCode.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCode5ByProjectId", "dbo.HJGL_WeldingProcedure_WeldingProcessCard", "WeldingProcessCardCode", detail.ProjectId, strProjectCode);

                            // The procedure code shown is the one for the procedure linked on the
                            // matched record.
                            var newWeldingProcedure = BLL.HJGL_WeldingManage_WeldingProcedureService.GetWeldingProcedureById(detail.WeldingProcedureId);
                            if (newWeldingProcedure!=null)
                            {
                                this.txtWeldingProcedureCode.Text = newWeldingProcedure.WeldingProcedureCode;
                            }

                            // Position and weld method are copied from the matched record so the
                            // new card starts consistent with it.
                            this.txtWeldingPosition.Text = detail.WeldingPosition;
                            if (!string.IsNullOrEmpty(detail.WeldingMethodId))
                            {
                                this.drpWeldMethod.SelectedValue = detail.WeldingMethodId;
                            }
                            // Only the first steel id, STE_ID1, feeds the base grade. An unknown
                            // steel leaves the box empty.
                            var newSteel=BLL.HJGL_MaterialService.GetSteelBySteID(detail.STE_ID1);
                            if (newSteel!=null)
                            {
                                this.txtBaseGrade.Text = newSteel.STE_Name;
                            }

                            this.txtBaseSpecifications.Text = detail.Specifications;
                            // Thickness is shown as its plain ToString text and saved back as text
                            // in BaseWeldThickness.
                            this.txtBaseWeldThickness.Text = detail.Thickness.ToString();

                            // A new card starts with today's date as the compile date. The examine
                            // and approval dates stay blank.
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);

                            // Joint data is looked up by the matched record id. Its consumables,
                            // groove type and joint type fill the material, groove and joint-form
                            // boxes.
                            var newJointInfo = BLL.HJGL_MatchedProcedureMaterialService.GetJointInfoByMatchedProcedureMaterialId(MatchedProcedureMaterialId);
                            if (newJointInfo!=null)
                            {
                                // The weld silk consumable supplies material grade 1.
                                var ConsumablesOne = BLL.HJGL_ConsumablesService.getConsumablesByConsumablesId(newJointInfo.JOT_WeldSilk);
                                if (ConsumablesOne!=null)
                                {
                                    this.txtMaterialGrade1.Text = ConsumablesOne.WMT_MatCode;
                                }
                                // The weld material consumable supplies material grade 2. Either
                                // grade stays empty if its consumable is not found.
                                var ConsumablesTwo = BLL.HJGL_ConsumablesService.getConsumablesByConsumablesId(newJointInfo.JOT_WeldMat);
                                if (ConsumablesTwo != null)
                                {
                                    this.txtMaterialGrade2.Text = ConsumablesTwo.WMT_MatCode;
                                }

                                // The groove type name goes into the groove processing box, not
                                // the groove angle box.
                                var slopeType = BLL.HJGL_GrooveService.GetSlopeTypeByJSTID(newJointInfo.JST_ID);
                                if (slopeType != null)
                                {
                                    this.txtGrooveProcessing.Text = slopeType.JST_Name;
                                }
                                var JointType = BLL.HJGL_WeldService.GetJointTypeByID(newJointInfo.JOTY_ID);
                                if (JointType != null)
                                {
                                    this.txtJointForm.Text = JointType.JOTY_Name;
                                }
                            }

                            // The new-card branch has no end-step check, so save and submit stay
                            // visible.
                            this.ctlAuditFlow.MenuId = "F9F110BD-C417-4B4C-B61B-14046644521F";
                            // A new card always starts the audit control at step 1, whatever the
                            // matched record holds.
                            this.ctlAuditFlow.Step = 1;
                        }
                    }
                }

            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save button stores the card without advancing State to the next step.
            this.SaveData("保存");
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            // This hides the window the page runs in and triggers a postback on the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData(string type)
        {
            // The matched record is reloaded from the database by the id kept in ViewState. When
            // it is not found, no card is written and no link is updated.
            var matched = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(MatchedProcedureMaterialId);
            if (matched != null)
            {
                // A new entity is built on every save, even for an update. Each form field is
                // copied in, and the id is added below depending on the branch.
                Model.HJGL_WeldingProcedure_WeldingProcessCard newWeldingProcessCard = new Model.HJGL_WeldingProcedure_WeldingProcessCard();
                // The project comes from the matched record, not from the logged-in user's
                // project.
                newWeldingProcessCard.ProjectId = matched.ProjectId;
                newWeldingProcessCard.WeldingProcedureCode = this.txtWeldingProcedureCode.Text.Trim();
                newWeldingProcessCard.WeldingProcessCardCode = this.txtWeldingProcessCardCode.Text.Trim();
                // A selected value of "0" leaves JointImageId unset, so the card stores no joint
                // image.
                if (drpJointImageId.SelectedValue != "0")
                {
                    newWeldingProcessCard.JointImageId = drpJointImageId.SelectedValue;
                }
                newWeldingProcessCard.Major = this.txtMajor.Text.Trim();
                // The same "0" rule applies to the weld method.
                if (drpWeldMethod.SelectedValue != "0")
                {
                    newWeldingProcessCard.WME_ID = drpWeldMethod.SelectedValue;
                }
                // Text values are trimmed, so text that is only spaces is stored as an empty
                // string.
                newWeldingProcessCard.WeldingPosition = this.txtWeldingPosition.Text.Trim();
                newWeldingProcessCard.BaseGrade = this.txtBaseGrade.Text.Trim();
                newWeldingProcessCard.BaseSpecifications = this.txtBaseSpecifications.Text.Trim();
                newWeldingProcessCard.BaseWeldThickness = this.txtBaseWeldThickness.Text.Trim();
                newWeldingProcessCard.MaterialGrade1 = this.txtMaterialGrade1.Text.Trim();
                newWeldingProcessCard.MaterialSpecifications1 = this.txtMaterialSpecifications1.Text.Trim();
                newWeldingProcessCard.MaterialBakingSpecifications1 = this.txtMaterialBakingSpecifications1.Text.Trim();
                newWeldingProcessCard.MaterialGrade2 = this.txtMaterialGrade2.Text.Trim();
                newWeldingProcessCard.MaterialSpecifications2 = this.txtMaterialSpecifications2.Text.Trim();
                newWeldingProcessCard.MaterialBakingSpecifications2 = this.txtMaterialBakingSpecifications2.Text.Trim();
                newWeldingProcessCard.JointForm = this.txtJointForm.Text.Trim();
                newWeldingProcessCard.GrooveAngle = this.txtGrooveAngle.Text.Trim();
                newWeldingProcessCard.GrooveProcessing = this.txtGrooveProcessing.Text.Trim();
                newWeldingProcessCard.BluntEdge = this.txtBluntEdge.Text.Trim();
                newWeldingProcessCard.GroupPairGap = this.txtGroupPairGap.Text.Trim();
                newWeldingProcessCard.SurfaceCleaning = this.txtSurfaceCleaning.Text.Trim();
                newWeldingProcessCard.HeatingTemperature = this.txtHeatingTemperature.Text.Trim();
                newWeldingProcessCard.HeatingRate = this.txtHeatingRate.Text.Trim();
                newWeldingProcessCard.HoldTime = this.txtHoldTime.Text.Trim();
                newWeldingProcessCard.CoolRate = this.txtCoolRate.Text.Trim();
                newWeldingProcessCard.PreheatTemperature = this.txtPreheatTemperature.Text.Trim();
                newWeldingProcessCard.InterlayerTemperature = this.txtInterlayerTemperature.Text.Trim();
                newWeldingProcessCard.CurrentType = this.txtCurrentType.Text.Trim();
                newWeldingProcessCard.Polarity1 = this.txtPolarity1.Text.Trim();
                newWeldingProcessCard.Polarity2 = this.txtPolarity2.Text.Trim();
                newWeldingProcessCard.TungstenType = this.txtTungstenType.Text.Trim();
                newWeldingProcessCard.TungstenSpecifications = this.txtTungstenSpecifications.Text.Trim();
                newWeldingProcessCard.GasPositiveType = this.txtGasPositiveType.Text.Trim();
                newWeldingProcessCard.GasPositiveFlow = this.txtGasPositiveFlow.Text.Trim();
                newWeldingProcessCard.GasBackType = this.txtGasBackType.Text.Trim();
                newWeldingProcessCard.GasBackFlow = this.txtGasBackFlow.Text.Trim();
                // These numbered layer assignments mirror the ones Page_Load uses to fill the
                // boxes, row for row.
                newWeldingProcessCard.Layer1 = this.txtLayer1.Text.Trim();
                newWeldingProcessCard.WeldMethod1 = this.txtWeldMethod1.Text.Trim();
                newWeldingProcessCard.WeldGrade1 = this.txtWeldGrade1.Text.Trim();
                newWeldingProcessCard.WeldSpecifications1 = this.txtWeldSpecifications1.Text.Trim();
                newWeldingProcessCard.WeldCurrent1 = this.txtWeldCurrent1.Text.Trim();
                newWeldingProcessCard.WeldVoltage1 = this.txtWeldVoltage1.Text.Trim();
                newWeldingProcessCard.WeldSpeed1 = this.txtWeldSpeed1.Text.Trim();
                newWeldingProcessCard.Remark1 = this.txtRemark1.Text.Trim();
                newWeldingProcessCard.Layer2 = this.txtLayer2.Text.Trim();
                newWeldingProcessCard.WeldMethod2 = this.txtWeldMethod2.Text.Trim();
                newWeldingProcessCard.WeldGrade2 = this.txtWeldGrade2.Text.Trim();
                newWeldingProcessCard.WeldSpecifications2 = this.txtWeldSpecifications2.Text.Trim();
                newWeldingProcessCard.WeldCurrent2 = this.txtWeldCurrent2.Text.Trim();
                newWeldingProcessCard.WeldVoltage2 = this.txtWeldVoltage2.Text.Trim();
                newWeldingProcessCard.WeldSpeed2 = this.txtWeldSpeed2.Text.Trim();
                newWeldingProcessCard.Remark2 = this.txtRemark2.Text.Trim();
                newWeldingProcessCard.Layer3 = this.txtLayer3.Text.Trim();
                newWeldingProcessCard.WeldMethod3 = this.txtWeldMethod3.Text.Trim();
                newWeldingProcessCard.WeldGrade3 = this.txtWeldGrade3.Text.Trim();
                newWeldingProcessCard.WeldSpecifications3 = this.txtWeldSpecifications3.Text.Trim();
                newWeldingProcessCard.WeldCurrent3 = this.txtWeldCurrent3.Text.Trim();
                newWeldingProcessCard.WeldVoltage3 = this.txtWeldVoltage3.Text.Trim();
                newWeldingProcessCard.WeldSpeed3 = this.txtWeldSpeed3.Text.Trim();
                newWeldingProcessCard.Remark3 = this.txtRemark3.Text.Trim();
                newWeldingProcessCard.Layer4 = this.txtLayer4.Text.Trim();
                newWeldingProcessCard.WeldMethod4 = this.txtWeldMethod4.Text.Trim();
                newWeldingProcessCard.WeldGrade4 = this.txtWeldGrade4.Text.Trim();
                newWeldingProcessCard.WeldSpecifications4 = this.txtWeldSpecifications4.Text.Trim();
                newWeldingProcessCard.WeldCurrent4 = this.txtWeldCurrent4.Text.Trim();
                newWeldingProcessCard.WeldVoltage4 = this.txtWeldVoltage4.Text.Trim();
                newWeldingProcessCard.WeldSpeed4 = this.txtWeldSpeed4.Text.Trim();
                newWeldingProcessCard.Remark4 = this.txtRemark4.Text.Trim();
                newWeldingProcessCard.Layer5 = this.txtLayer5.Text.Trim();
                newWeldingProcessCard.WeldMethod5 = this.txtWeldMethod5.Text.Trim();
                newWeldingProcessCard.WeldGrade5 = this.txtWeldGrade5.Text.Trim();
                newWeldingProcessCard.WeldSpecifications5 = this.txtWeldSpecifications5.Text.Trim();
                newWeldingProcessCard.WeldCurrent5 = this.txtWeldCurrent5.Text.Trim();
                newWeldingProcessCard.WeldVoltage5 = this.txtWeldVoltage5.Text.Trim();
                newWeldingProcessCard.WeldSpeed5 = this.txtWeldSpeed5.Text.Trim();
                newWeldingProcessCard.Remark5 = this.txtRemark5.Text.Trim();
                newWeldingProcessCard.Layer6 = this.txtLayer6.Text.Trim();
                newWeldingProcessCard.WeldMethod6 = this.txtWeldMethod6.Text.Trim();
                newWeldingProcessCard.WeldGrade6 = this.txtWeldGrade6.Text.Trim();
                newWeldingProcessCard.WeldSpecifications6 = this.txtWeldSpecifications6.Text.Trim();
                newWeldingProcessCard.WeldCurrent6 = this.txtWeldCurrent6.Text.Trim();
                newWeldingProcessCard.WeldVoltage6 = this.txtWeldVoltage6.Text.Trim();
                newWeldingProcessCard.WeldSpeed6 = this.txtWeldSpeed6.Text.Trim();
                newWeldingProcessCard.Remark6 = this.txtRemark6.Text.Trim();                
                newWeldingProcessCard.CompileMan = this.txtCompileMan.Text.Trim();
                // The date boxes are parsed by Funs.GetNewDateTime. The year-month-day text
                // written by Page_Load is what comes back here.
                newWeldingProcessCard.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text);
                newWeldingProcessCard.ExamineMan = this.txtExamineMan.Text.Trim();
                newWeldingProcessCard.ExamineDate = Funs.GetNewDateTime(this.txtExamineDate.Text);
                newWeldingProcessCard.ApprovalMan = this.txtApprovalMan.Text.Trim();
                newWeldingProcessCard.ApprovalDate = Funs.GetNewDateTime(this.txtApprovalDate.Text);
                if (type == "提交")
                {
                    // The card's State becomes the audit control's next step, so a submit moves the
                    // card forward in the workflow.
                    newWeldingProcessCard.State = this.ctlAuditFlow.NextStep.ToString();
                }
                else
                {
                    // A save keeps the card on the step it was opened at (a new card on step 1).
                    newWeldingProcessCard.State = this.ctlAuditFlow.AudiFlowStep.ToString();
                }
                // A known id means the card already exists, so the row is updated under that id
                // and the log entry reads as a modification.
                if (!string.IsNullOrEmpty(WeldingProcessCardId))
                {
                    newWeldingProcessCard.WeldingProcessCardId = WeldingProcessCardId;
                    BLL.HJGL_WeldingProcessCardService.UpdateWeldingProcessCard(newWeldingProcessCard);
                    // The log entry is filed under System_3 with the login project and user, and
                    // its text tells edits from additions.
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接工艺卡");
                }
                else
                {
                    // The new id is stored in ViewState before the insert. btnSubmit_Click, which
                    // runs right after SaveData, then uses it for the approval rows and the reload
                    // instead of finding nothing.
                    WeldingProcessCardId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldingProcessCard));
                    newWeldingProcessCard.WeldingProcessCardId = WeldingProcessCardId;
                    BLL.HJGL_WeldingProcessCardService.AddWeldingProcessCard(newWeldingProcessCard);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接工艺卡");
                }

                // The link is written back on every save, including updates. This link is what
                // Page_Load follows to reopen the card.
                matched.WeldingProcessCardId = WeldingProcessCardId;
                BLL.HJGL_MatchedProcedureMaterialService.UpdateMatchedProcedureMaterial(matched);
            }
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // This must run first. For a new card it inserts the row and sets
            // WeldingProcessCardId, which the approval rows below use as their key.
            this.SaveData("提交");
            //保存当前审批流程数据
            Model.AuditFlowApprove currentAuditFlowApprove = BLL.AuditFlowApproveService.GetAuditFlowApproveByToKey(this.WeldingProcessCardId);
            // If no approval record exists for this card, none is updated, and only the next-step
            // record below is added.
            if (currentAuditFlowApprove != null)
            {
                // The current approval step is closed with the handling time and the opinion and
                // agreement entered in the audit control.
                currentAuditFlowApprove.HandleDate = DateTime.Now;
                currentAuditFlowApprove.MyOpinions = ctlAuditFlow.Opinions;
                currentAuditFlowApprove.IsAgree = ctlAuditFlow.IsAgree;
                BLL.AuditFlowApproveService.UpdateAuditFlowApprove(currentAuditFlowApprove);
            }

            //增加下一步审批流程数据
            Model.HJGL_WeldingProcedure_WeldingProcessCard newWeldingProcessCard = BLL.HJGL_WeldingProcessCardService.GetWeldingProcessCardById(this.WeldingProcessCardId);           
            // A new approval row queues the card for the handler chosen in the audit control. For
            // example, with NextStep 3 the row gets HandleStep 3, and the card's State becomes
            // "3".
            Model.AuditFlowApprove newAuditFlowApprove = new Model.AuditFlowApprove();
            newAuditFlowApprove.ToKey = this.WeldingProcessCardId;
            newAuditFlowApprove.MenuId = "F9F110BD-C417-4B4C-B61B-14046644521F";
            newAuditFlowApprove.HandleUser = this.ctlAuditFlow.HandleUser;
            newAuditFlowApprove.HandleStep = this.ctlAuditFlow.NextStep;
            BLL.AuditFlowApproveService.AddAuditFlowApprove(newAuditFlowApprove);

            // The card is reloaded and State is set to NextStep again. This is the same value
            // SaveData already wrote on submit, and it is saved here a second time.
            newWeldingProcessCard.State = this.ctlAuditFlow.NextStep.ToString();
            BLL.HJGL_WeldingProcessCardService.UpdateWeldingProcessCard(newWeldingProcessCard);

            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // As with save, this hides the window and triggers a postback on the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        /// <summary>
        /// 选中变动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJointImageId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lookup runs for any selected value other than the text "null".
            if (drpJointImageId.SelectedValue != "null")
            {
                // The lookup uses the same fixed attachment key as Page_Load, so the preview
                // matches what a reopened card shows.
                Model.AttachFile attachFile = BLL.AttachFileService.GetAttachFile(drpJointImageId.SelectedValue, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13");
                if (attachFile != null)
                {
                    // If the chosen image has no attachment or no URL, the picture shown before
                    // stays in place and is not cleared.
                    if (!string.IsNullOrEmpty(attachFile.AttachUrl))
                    {
                        this.imgPhoto.ImageUrl = attachFile.AttachUrl;
                    }
                }
            }
        }
    }
}
