/*
 * Edits a single weld repair process card in a dialog page. On first load it fills a joint-image
 * drop-down and copies every field of the card's view record into text boxes, defaulting the
 * compiler name and compile date when they are blank. The card id read from the request is kept in
 * view state, because the save handler runs on a later postback. That handler reloads the stored
 * entity by that id, overwrites its editable fields from the text boxes and persists it. Choosing
 * a joint image clears part of the six weld-layer rows and refills them from that image's items;
 * nothing is stored until the save button is pressed.
 */
using System;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldRepairCardEdit : PageBase
    {
        /// <summary>
        /// 要修改的返修工艺卡Id
        /// </summary>
        private string WeldRepairCardId
        {
            get
            {
                // View state is used because the id arrives only with the first request's
                // parameters. On postbacks such as the save click, Page_Load skips reading it, so
                // without this the id would be lost when saving. The indexer returns null if the
                // key was never set.
                return (string)ViewState["WeldRepairCardId"];
            }
            set
            {
                // Only Page_Load's first-load branch writes this, so the id stays fixed for the
                // life of the page across every postback.
                ViewState["WeldRepairCardId"] = value;
            }
        }

        #region Page_Load
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading runs only on the first request. On postbacks the text boxes keep the
            // user's edits through their posted state; running this again would overwrite those
            // edits with the stored values before the save handler reads them.
            if (!IsPostBack)
            {
                // Items bind JointImageId as the value and JointImageName as the display text; the
                // selected value is what the change handler passes to the item lookup.
                this.drpJointImageId.DataValueField = "JointImageId";
                this.drpJointImageId.DataTextField = "JointImageName";
                this.drpJointImageId.DataSource = BLL.HJGL_JointImageService.GetJointImageList();
                this.drpJointImageId.DataBind();
                // The please-select helper is called after DataBind, so it works on the list that
                // binding produced.
                BLL.Funs.FineUIPleaseSelect(this.drpJointImageId);

                // Request.Params searches the query string, form values, cookies and server
                // variables in turn, so the id may come from any of them. If it is missing or
                // empty, the form stays blank and the id kept for saving is empty too.
                this.WeldRepairCardId = Request.Params["weldRepairCardId"];
                if (!string.IsNullOrEmpty(this.WeldRepairCardId))
                {
                    // Reads the view record, which carries both the editable card fields and the
                    // joined display fields used below.
                    var getWeldTask = BLL.HJGL_WeldRepairCardService.GetWeldRepairCardViewById(this.WeldRepairCardId);
                    // If no record matches the id, every text box keeps its markup default and the
                    // compiler and compile date are not defaulted either.
                    if (getWeldTask != null)
                    {
                        // The eight fields from ProjectName through JOT_JointDesc are only
                        // displayed. btnSave_Click never writes them back, so edits made to these
                        // boxes are discarded on save.
                        this.txtProjectName.Text = getWeldTask.ProjectName;
                        this.txtWeldRepairCardCode.Text = getWeldTask.WeldRepairCardCode;
                        this.txtISO_IsoNo.Text = getWeldTask.ISO_IsoNo;
                        this.txtJOT_JointNo.Text = getWeldTask.JOT_JointNo;
                        this.txtWED_Code.Text = getWeldTask.WED_Code;
                        this.txtCHT_RepairLocation.Text = getWeldTask.CHT_RepairLocation;
                        this.txtSTE_Name.Text = getWeldTask.STE_Name;
                        this.txtJOT_JointDesc.Text = getWeldTask.JOT_JointDesc;
                        // From RepairPart on, each box mirrors a property that btnSave_Click
                        // writes back in the same order, so adding or removing a field means
                        // changing both methods.
                        this.txtRepairPart.Text = getWeldTask.RepairPart;
                        this.txtRepairLength.Text = getWeldTask.RepairLength;
                        this.txtWeldingProcedureCode.Text = getWeldTask.WeldingProcedureCode;
                        this.txtRepairNum.Text = getWeldTask.RepairNum;
                        // The numbered groups 1 to 4 of Grade, Specifications,
                        // BakingSpecifications, Time and Dosage form four rows. Grade1 to Grade4
                        // are also the source the joint image handler copies into the WeldGrade
                        // cells.
                        this.txtGrade1.Text = getWeldTask.Grade1;
                        this.txtSpecifications1.Text = getWeldTask.Specifications1;
                        this.txtBakingSpecifications1.Text = getWeldTask.BakingSpecifications1;
                        this.txtTime1.Text = getWeldTask.Time1;
                        this.txtDosage1.Text = getWeldTask.Dosage1;
                        this.txtGrade2.Text = getWeldTask.Grade2;
                        this.txtSpecifications2.Text = getWeldTask.Specifications2;
                        this.txtBakingSpecifications2.Text = getWeldTask.BakingSpecifications2;
                        this.txtTime2.Text = getWeldTask.Time2;
                        this.txtDosage2.Text = getWeldTask.Dosage2;
                        this.txtGrade3.Text = getWeldTask.Grade3;
                        this.txtSpecifications3.Text = getWeldTask.Specifications3;
                        this.txtBakingSpecifications3.Text = getWeldTask.BakingSpecifications3;
                        this.txtTime3.Text = getWeldTask.Time3;
                        this.txtDosage3.Text = getWeldTask.Dosage3;
                        this.txtGrade4.Text = getWeldTask.Grade4;
                        this.txtSpecifications4.Text = getWeldTask.Specifications4;
                        this.txtBakingSpecifications4.Text = getWeldTask.BakingSpecifications4;
                        this.txtTime4.Text = getWeldTask.Time4;
                        this.txtDosage4.Text = getWeldTask.Dosage4;
                        this.txtRepairStep1.Text = getWeldTask.RepairStep1;
                        this.txtRepairStep2.Text = getWeldTask.RepairStep2;
                        this.txtRepairStep3.Text = getWeldTask.RepairStep3;
                        this.txtRepairStep4.Text = getWeldTask.RepairStep4;
                        this.txtRepairStep5.Text = getWeldTask.RepairStep5;
                        // Layer rows 1 to 6 each hold eleven values. The joint image handler only
                        // ever replaces Layer, WeldMethod, WeldGrade, Current, Voltage and Speed;
                        // PowerPolarity, Dia, PreTemp, LayerTemp and AfterTemp change only through
                        // the loaded values or user typing.
                        this.txtLayer1.Text = getWeldTask.Layer1;
                        this.txtWeldMethod1.Text = getWeldTask.WeldMethod1;
                        this.txtPowerPolarity1.Text = getWeldTask.PowerPolarity1;
                        this.txtWeldGrade1.Text = getWeldTask.WeldGrade1;
                        this.txtDia1.Text = getWeldTask.Dia1;
                        this.txtPreTemp1.Text = getWeldTask.PreTemp1;
                        this.txtLayerTemp1.Text = getWeldTask.LayerTemp1;
                        this.txtCurrent1.Text = getWeldTask.Current1;
                        this.txtVoltage1.Text = getWeldTask.Voltage1;
                        this.txtSpeed1.Text = getWeldTask.Speed1; 
                        this.txtAfterTemp1.Text = getWeldTask.AfterTemp1;
                        this.txtLayer2.Text = getWeldTask.Layer2;
                        this.txtWeldMethod2.Text = getWeldTask.WeldMethod2;
                        this.txtPowerPolarity2.Text = getWeldTask.PowerPolarity2;
                        this.txtWeldGrade2.Text = getWeldTask.WeldGrade2;
                        this.txtDia2.Text = getWeldTask.Dia2;
                        this.txtPreTemp2.Text = getWeldTask.PreTemp2;
                        this.txtLayerTemp2.Text = getWeldTask.LayerTemp2;
                        this.txtCurrent2.Text = getWeldTask.Current2;
                        this.txtVoltage2.Text = getWeldTask.Voltage2;
                        this.txtSpeed2.Text = getWeldTask.Speed2; 
                        this.txtAfterTemp2.Text = getWeldTask.AfterTemp2;
                        this.txtLayer3.Text = getWeldTask.Layer3;
                        this.txtWeldMethod3.Text = getWeldTask.WeldMethod3;
                        this.txtPowerPolarity3.Text = getWeldTask.PowerPolarity3;
                        this.txtWeldGrade3.Text = getWeldTask.WeldGrade3;
                        this.txtDia3.Text = getWeldTask.Dia3;
                        this.txtPreTemp3.Text = getWeldTask.PreTemp3;
                        this.txtLayerTemp3.Text = getWeldTask.LayerTemp3;
                        this.txtCurrent3.Text = getWeldTask.Current3;
                        this.txtVoltage3.Text = getWeldTask.Voltage3;
                        this.txtSpeed3.Text = getWeldTask.Speed3; 
                        this.txtAfterTemp3.Text = getWeldTask.AfterTemp3;
                        this.txtLayer4.Text = getWeldTask.Layer4;
                        this.txtWeldMethod4.Text = getWeldTask.WeldMethod4;
                        this.txtPowerPolarity4.Text = getWeldTask.PowerPolarity4;
                        this.txtWeldGrade4.Text = getWeldTask.WeldGrade4;
                        this.txtDia4.Text = getWeldTask.Dia4;
                        this.txtPreTemp4.Text = getWeldTask.PreTemp4;
                        this.txtLayerTemp4.Text = getWeldTask.LayerTemp4;
                        this.txtCurrent4.Text = getWeldTask.Current4;
                        this.txtVoltage4.Text = getWeldTask.Voltage4;
                        this.txtSpeed4.Text = getWeldTask.Speed4; 
                        this.txtAfterTemp4.Text = getWeldTask.AfterTemp4;
                        this.txtLayer5.Text = getWeldTask.Layer5;
                        this.txtWeldMethod5.Text = getWeldTask.WeldMethod5;
                        this.txtPowerPolarity5.Text = getWeldTask.PowerPolarity5;
                        this.txtWeldGrade5.Text = getWeldTask.WeldGrade5;
                        this.txtDia5.Text = getWeldTask.Dia5;
                        this.txtPreTemp5.Text = getWeldTask.PreTemp5;
                        this.txtLayerTemp5.Text = getWeldTask.LayerTemp5;
                        this.txtCurrent5.Text = getWeldTask.Current5;
                        this.txtVoltage5.Text = getWeldTask.Voltage5;
                        this.txtSpeed5.Text = getWeldTask.Speed5; 
                        this.txtAfterTemp5.Text = getWeldTask.AfterTemp5;
                        this.txtLayer6.Text = getWeldTask.Layer6;
                        this.txtWeldMethod6.Text = getWeldTask.WeldMethod6;
                        this.txtPowerPolarity6.Text = getWeldTask.PowerPolarity6;
                        this.txtWeldGrade6.Text = getWeldTask.WeldGrade6;
                        this.txtDia6.Text = getWeldTask.Dia6;
                        this.txtPreTemp6.Text = getWeldTask.PreTemp6;
                        this.txtLayerTemp6.Text = getWeldTask.LayerTemp6;
                        this.txtCurrent6.Text = getWeldTask.Current6;
                        this.txtVoltage6.Text = getWeldTask.Voltage6;
                        this.txtSpeed6.Text = getWeldTask.Speed6; 
                        this.txtAfterTemp6.Text = getWeldTask.AfterTemp6;
                        // A card with no compiler yet shows the current user's name, so saving
                        // without touching the field records that user as compiler.
                        if (!string.IsNullOrEmpty(getWeldTask.CompileMan))
                        {
                            this.txtCompileMan.Text = getWeldTask.CompileMan;
                        }
                        else
                        {
                            this.txtCompileMan.Text = this.CurrUser.UserName;
                        }
                        // CompileDate is nullable. The format string yields a four-digit year,
                        // month and day joined by hyphens, dropping the time, and an unset date
                        // falls back to today by the server clock.
                        if (getWeldTask.CompileDate.HasValue)
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", getWeldTask.CompileDate);
                        }
                        else
                        {
                            this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                        }
                        this.txtExamineMan.Text = getWeldTask.ExamineMan;
                        // ExamineDate is not defaulted. Composite formatting turns a null nullable
                        // date into an empty string, so an unexamined card shows a blank date box.
                        this.txtExamineDate.Text = string.Format("{0:yyyy-MM-dd}", getWeldTask.ExamineDate);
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
            // The table entity is loaded again by the id kept in view state, because the update
            // takes that entity and not the view record used for display. If nothing matches, the
            // method returns without saving, logging or showing any message.
            Model.HJGL_WeldingProcedure_WeldRepairCard weldRepairCard = BLL.HJGL_WeldRepairCardService.GetWeldRepairCardById(this.WeldRepairCardId);
            if (weldRepairCard != null)
            {
                // Every text value is trimmed before it is stored, so leading or trailing spaces
                // typed by the user are dropped.
                weldRepairCard.RepairPart = this.txtRepairPart.Text.Trim();
                weldRepairCard.RepairLength = this.txtRepairLength.Text.Trim();
                weldRepairCard.WeldingProcedureCode = this.txtWeldingProcedureCode.Text.Trim();
                weldRepairCard.RepairNum = this.txtRepairNum.Text.Trim();
                weldRepairCard.Grade1 = this.txtGrade1.Text.Trim();
                weldRepairCard.Specifications1 = this.txtSpecifications1.Text.Trim();
                weldRepairCard.BakingSpecifications1 = this.txtBakingSpecifications1.Text.Trim();
                weldRepairCard.Time1 = this.txtTime1.Text.Trim();
                weldRepairCard.Dosage1 = this.txtDosage1.Text.Trim();
                weldRepairCard.Grade2 = this.txtGrade2.Text.Trim();
                weldRepairCard.Specifications2 = this.txtSpecifications2.Text.Trim();
                weldRepairCard.BakingSpecifications2 = this.txtBakingSpecifications2.Text.Trim();
                weldRepairCard.Time2 = this.txtTime2.Text.Trim();
                weldRepairCard.Dosage2 = this.txtDosage2.Text.Trim();
                weldRepairCard.Grade3 = this.txtGrade3.Text.Trim();
                weldRepairCard.Specifications3 = this.txtSpecifications3.Text.Trim();
                weldRepairCard.BakingSpecifications3 = this.txtBakingSpecifications3.Text.Trim();
                weldRepairCard.Time3 = this.txtTime3.Text.Trim();
                weldRepairCard.Dosage3 = this.txtDosage3.Text.Trim();
                weldRepairCard.Grade4 = this.txtGrade4.Text.Trim();
                weldRepairCard.Specifications4 = this.txtSpecifications4.Text.Trim();
                weldRepairCard.BakingSpecifications4 = this.txtBakingSpecifications4.Text.Trim();
                weldRepairCard.Time4 = this.txtTime4.Text.Trim();
                weldRepairCard.Dosage4 = this.txtDosage4.Text.Trim();
                weldRepairCard.RepairStep1 = this.txtRepairStep1.Text.Trim();
                weldRepairCard.RepairStep2 = this.txtRepairStep2.Text.Trim();
                weldRepairCard.RepairStep3 = this.txtRepairStep3.Text.Trim();
                weldRepairCard.RepairStep4 = this.txtRepairStep4.Text.Trim();
                weldRepairCard.RepairStep5 = this.txtRepairStep5.Text.Trim();
                weldRepairCard.Layer1 = this.txtLayer1.Text.Trim();
                weldRepairCard.WeldMethod1 = this.txtWeldMethod1.Text.Trim();
                weldRepairCard.PowerPolarity1 = this.txtPowerPolarity1.Text.Trim();
                weldRepairCard.WeldGrade1 = this.txtWeldGrade1.Text.Trim();
                weldRepairCard.Dia1 = this.txtDia1.Text.Trim();
                weldRepairCard.PreTemp1 = this.txtPreTemp1.Text.Trim();
                weldRepairCard.LayerTemp1 = this.txtLayerTemp1.Text.Trim();
                weldRepairCard.Current1 = this.txtCurrent1.Text.Trim();
                weldRepairCard.Voltage1 = this.txtVoltage1.Text.Trim();
                weldRepairCard.Speed1 = this.txtSpeed1.Text.Trim();
                weldRepairCard.AfterTemp1 = this.txtAfterTemp1.Text.Trim();
                weldRepairCard.Layer2 = this.txtLayer2.Text.Trim();
                weldRepairCard.WeldMethod2 = this.txtWeldMethod2.Text.Trim();
                weldRepairCard.PowerPolarity2 = this.txtPowerPolarity2.Text.Trim();
                weldRepairCard.WeldGrade2 = this.txtWeldGrade2.Text.Trim();
                weldRepairCard.Dia2 = this.txtDia2.Text.Trim();
                weldRepairCard.PreTemp2 = this.txtPreTemp2.Text.Trim();
                weldRepairCard.LayerTemp2 = this.txtLayerTemp2.Text.Trim();
                weldRepairCard.Current2 = this.txtCurrent2.Text.Trim();
                weldRepairCard.Voltage2 = this.txtVoltage2.Text.Trim();
                weldRepairCard.Speed2 = this.txtSpeed2.Text.Trim();
                weldRepairCard.AfterTemp2 = this.txtAfterTemp2.Text.Trim();
                weldRepairCard.Layer3 = this.txtLayer3.Text.Trim();
                weldRepairCard.WeldMethod3 = this.txtWeldMethod3.Text.Trim();
                weldRepairCard.PowerPolarity3 = this.txtPowerPolarity3.Text.Trim();
                weldRepairCard.WeldGrade3 = this.txtWeldGrade3.Text.Trim();
                weldRepairCard.Dia3 = this.txtDia3.Text.Trim();
                weldRepairCard.PreTemp3 = this.txtPreTemp3.Text.Trim();
                weldRepairCard.LayerTemp3 = this.txtLayerTemp3.Text.Trim();
                weldRepairCard.Current3 = this.txtCurrent3.Text.Trim();
                weldRepairCard.Voltage3 = this.txtVoltage3.Text.Trim();
                weldRepairCard.Speed3 = this.txtSpeed3.Text.Trim();
                weldRepairCard.AfterTemp3 = this.txtAfterTemp3.Text.Trim();
                weldRepairCard.Layer4 = this.txtLayer4.Text.Trim();
                weldRepairCard.WeldMethod4 = this.txtWeldMethod4.Text.Trim();
                weldRepairCard.PowerPolarity4 = this.txtPowerPolarity4.Text.Trim();
                weldRepairCard.WeldGrade4 = this.txtWeldGrade4.Text.Trim();
                weldRepairCard.Dia4 = this.txtDia4.Text.Trim();
                weldRepairCard.PreTemp4 = this.txtPreTemp4.Text.Trim();
                weldRepairCard.LayerTemp4 = this.txtLayerTemp4.Text.Trim();
                weldRepairCard.Current4 = this.txtCurrent4.Text.Trim();
                weldRepairCard.Voltage4 = this.txtVoltage4.Text.Trim();
                weldRepairCard.Speed4 = this.txtSpeed4.Text.Trim();
                weldRepairCard.AfterTemp4 = this.txtAfterTemp4.Text.Trim();
                weldRepairCard.Layer5 = this.txtLayer5.Text.Trim();
                weldRepairCard.WeldMethod5 = this.txtWeldMethod5.Text.Trim();
                weldRepairCard.PowerPolarity5 = this.txtPowerPolarity5.Text.Trim();
                weldRepairCard.WeldGrade5 = this.txtWeldGrade5.Text.Trim();
                weldRepairCard.Dia5 = this.txtDia5.Text.Trim();
                weldRepairCard.PreTemp5 = this.txtPreTemp5.Text.Trim();
                weldRepairCard.LayerTemp5 = this.txtLayerTemp5.Text.Trim();
                weldRepairCard.Current5 = this.txtCurrent5.Text.Trim();
                weldRepairCard.Voltage5 = this.txtVoltage5.Text.Trim();
                weldRepairCard.Speed5 = this.txtSpeed5.Text.Trim();
                weldRepairCard.AfterTemp5 = this.txtAfterTemp5.Text.Trim();
                weldRepairCard.Layer6 = this.txtLayer6.Text.Trim();
                weldRepairCard.WeldMethod6 = this.txtWeldMethod6.Text.Trim();
                weldRepairCard.PowerPolarity6 = this.txtPowerPolarity6.Text.Trim();
                weldRepairCard.WeldGrade6 = this.txtWeldGrade6.Text.Trim();
                weldRepairCard.Dia6 = this.txtDia6.Text.Trim();
                weldRepairCard.PreTemp6 = this.txtPreTemp6.Text.Trim();
                weldRepairCard.LayerTemp6 = this.txtLayerTemp6.Text.Trim();
                weldRepairCard.Current6 = this.txtCurrent6.Text.Trim();
                weldRepairCard.Voltage6 = this.txtVoltage6.Text.Trim();
                weldRepairCard.Speed6 = this.txtSpeed6.Text.Trim();
                weldRepairCard.AfterTemp6 = this.txtAfterTemp6.Text.Trim();
                // The compiler name saved here is whatever the box holds, including the current
                // user's name filled in on load when the card had none.
                weldRepairCard.CompileMan = this.txtCompileMan.Text.Trim();
                // The date boxes are passed untrimmed to GetNewDateTime, which converts the
                // entered text into the stored date. When the user leaves a date unchanged, it
                // receives the year-month-day text that the first load produced.
                weldRepairCard.CompileDate = BLL.Funs.GetNewDateTime(this.txtCompileDate.Text);
                weldRepairCard.ExamineMan = this.txtExamineMan.Text.Trim();
                weldRepairCard.ExamineDate = BLL.Funs.GetNewDateTime(this.txtExamineDate.Text);
                // The steps run in order: the update first, then a log entry under the login
                // project and user, then the success message. If the update throws, no log entry
                // or message follows.
                BLL.HJGL_WeldRepairCardService.UpdateWeldRepairCard(weldRepairCard);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改返修工艺卡！");
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                // Registers a startup script that hides the active window and refreshes the page
                // behind it, so that page shows the saved values.
                PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
            }
        }
        #endregion

        /// <summary>
        /// 接头图号选择变换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJointImageId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing here is stored; btnSave_Click does not read the drop-down, so only the
            // filled text values reach the database. The rows are cleared first so that switching
            // to an image with fewer items leaves no stale values in the unused rows. Only six of
            // the eleven columns per row are cleared; PowerPolarity, Dia, PreTemp, LayerTemp and
            // AfterTemp keep what they held.
            this.txtLayer1.Text = string.Empty;
            this.txtWeldMethod1.Text = string.Empty;
            this.txtWeldGrade1.Text = string.Empty;
            this.txtCurrent1.Text = string.Empty;
            this.txtVoltage1.Text = string.Empty;
            this.txtSpeed1.Text = string.Empty;
            this.txtLayer2.Text = string.Empty;
            this.txtWeldMethod2.Text = string.Empty;
            this.txtWeldGrade2.Text = string.Empty;
            this.txtCurrent2.Text = string.Empty;
            this.txtVoltage2.Text = string.Empty;
            this.txtSpeed2.Text = string.Empty;
            this.txtLayer3.Text = string.Empty;
            this.txtWeldMethod3.Text = string.Empty;
            this.txtWeldGrade3.Text = string.Empty;
            this.txtCurrent3.Text = string.Empty;
            this.txtVoltage3.Text = string.Empty;
            this.txtSpeed3.Text = string.Empty;
            this.txtLayer4.Text = string.Empty;
            this.txtWeldMethod4.Text = string.Empty;
            this.txtWeldGrade4.Text = string.Empty;
            this.txtCurrent4.Text = string.Empty;
            this.txtVoltage4.Text = string.Empty;
            this.txtSpeed4.Text = string.Empty;
            this.txtLayer5.Text = string.Empty;
            this.txtWeldMethod5.Text = string.Empty;
            this.txtWeldGrade5.Text = string.Empty;
            this.txtCurrent5.Text = string.Empty;
            this.txtVoltage5.Text = string.Empty;
            this.txtSpeed5.Text = string.Empty;
            this.txtLayer6.Text = string.Empty;
            this.txtWeldMethod6.Text = string.Empty;
            this.txtWeldGrade6.Text = string.Empty;
            this.txtCurrent6.Text = string.Empty;
            this.txtVoltage6.Text = string.Empty;
            this.txtSpeed6.Text = string.Empty;

            // Items are used in the order the service returns them, and item i fills row i+1. For
            // example, an image with four items fills rows 1 to 4 and leaves rows 5 and 6 blank.
            // An image with eight items fills all six rows and drops the last two.
            var jointImageItem = BLL.HJGL_JointImageItemService.GetJointImageItemListByJointImageId(this.drpJointImageId.SelectedValue);
            if (jointImageItem.Count > 0)
            {
                // Row 1 takes the Layer value from the first item's Code.
                this.txtLayer1.Text = jointImageItem[0].Code;
                // The method name comes from a second lookup by the item's WME_ID. When no method
                // matches, WeldMethod1 stays empty from the clearing step rather than showing the
                // raw id.
                var weldMethod = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[0].WME_ID);
                if (weldMethod != null)
                {
                    this.txtWeldMethod1.Text = weldMethod.WME_Name;
                }
                // The grade is copied from the current text of Grade1, not read from the item. It
                // reflects whatever is typed in that box at the moment of selection and does not
                // follow later edits to it.
                this.txtWeldGrade1.Text = this.txtGrade1.Text;
                // Current, voltage and speed are copied as text straight from the item, with no
                // parsing or range check.
                this.txtCurrent1.Text = jointImageItem[0].WeldCurrent;
                this.txtVoltage1.Text = jointImageItem[0].WeldVoltage;
                this.txtSpeed1.Text = jointImageItem[0].WeldSpeed;

                // Each deeper row sits under the previous count check, so row n is reached only
                // when the list has at least n items.
                if (jointImageItem.Count > 1)
                {
                    this.txtLayer2.Text = jointImageItem[1].Code;
                    var weldMethod2 = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[1].WME_ID);
                    if (weldMethod2 != null)
                    {
                        this.txtWeldMethod2.Text = weldMethod2.WME_Name;
                    }
                    this.txtWeldGrade2.Text = this.txtGrade2.Text;
                    this.txtCurrent2.Text = jointImageItem[1].WeldCurrent;
                    this.txtVoltage2.Text = jointImageItem[1].WeldVoltage;
                    this.txtSpeed2.Text = jointImageItem[1].WeldSpeed;


                    // Rows 3 to 6 repeat the row 1 steps with the item index one below the row
                    // number.
                    if (jointImageItem.Count > 2)
                    {
                        this.txtLayer3.Text = jointImageItem[2].Code;
                        var weldMethod3 = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[2].WME_ID);
                        if (weldMethod3 != null)
                        {
                            this.txtWeldMethod3.Text = weldMethod3.WME_Name;
                        }
                        this.txtWeldGrade3.Text = this.txtGrade3.Text;
                        this.txtCurrent3.Text = jointImageItem[2].WeldCurrent;
                        this.txtVoltage3.Text = jointImageItem[2].WeldVoltage;
                        this.txtSpeed3.Text = jointImageItem[2].WeldSpeed;
                    }
                    // This check sits beside row 3's rather than inside it, but it still implies
                    // row 3 was filled, since more than three items means more than two.
                    if (jointImageItem.Count > 3)
                    {
                        this.txtLayer4.Text = jointImageItem[3].Code;
                        var weldMethod4 = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[3].WME_ID);
                        if (weldMethod4 != null)
                        {
                            this.txtWeldMethod4.Text = weldMethod4.WME_Name;
                        }
                        this.txtWeldGrade4.Text = this.txtGrade4.Text;
                        this.txtCurrent4.Text = jointImageItem[3].WeldCurrent;
                        this.txtVoltage4.Text = jointImageItem[3].WeldVoltage;
                        this.txtSpeed4.Text = jointImageItem[3].WeldSpeed;
                        // Rows 5 and 6 stay nested, so a list with exactly four items stops here
                        // and leaves both rows cleared.
                        if (jointImageItem.Count > 4)
                        {
                            this.txtLayer5.Text = jointImageItem[4].Code;
                            var weldMethod5 = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[4].WME_ID);
                            if (weldMethod5 != null)
                            {
                                this.txtWeldMethod5.Text = weldMethod5.WME_Name;
                            }
                            this.txtWeldGrade5.Text = this.txtGrade2.Text;
                            this.txtCurrent5.Text = jointImageItem[4].WeldCurrent;
                            this.txtVoltage5.Text = jointImageItem[4].WeldVoltage;
                            this.txtSpeed5.Text = jointImageItem[4].WeldSpeed;
                            if (jointImageItem.Count > 5)
                            {
                                this.txtLayer6.Text = jointImageItem[5].Code;
                                var weldMethod6 = BLL.HJGL_WeldingMethodService.GetWeldMethodByWMEID(jointImageItem[5].WME_ID);
                                if (weldMethod6 != null)
                                {
                                    this.txtWeldMethod6.Text = weldMethod6.WME_Name;
                                }
                                this.txtWeldGrade6.Text = this.txtGrade2.Text;
                                this.txtCurrent6.Text = jointImageItem[5].WeldCurrent;
                                this.txtVoltage6.Text = jointImageItem[5].WeldVoltage;
                                this.txtSpeed6.Text = jointImageItem[5].WeldSpeed;
                            }
                        }
                    }
                }
            }
        }
    }
}
