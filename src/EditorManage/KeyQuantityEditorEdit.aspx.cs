/*
 * Backs a popup form that adds, edits or shows one key-quantity record. Five drop-down lists form
 * a cascade: type, identifier, discipline, quantity description and plan man-hour unit. Each
 * change handler clears the lists below it and refills the next one from
 * QuantityDesctiptionService, using every value chosen above. When the refilled list has exactly
 * two entries, the handler selects index 1 and continues down the cascade. Page_Load restores a
 * stored record by walking the same cascade from the top, txtInputQuantity_TextChanged derives the
 * planned hours, and btnSave_Click checks the four required lists before it inserts or updates.
 */
using BLL;
using Model;
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.EditorManage
{
    public partial class KeyQuantityEditorEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 关键工程量主键
        /// </summary>
        public string KeyQuantityId
        {
            // Kept in ViewState so it survives postbacks. Empty means the form is creating a
            // record. btnSave_Click fills it after an insert, so a second save on the same page
            // takes the update branch.
            get
            {
                return (string)ViewState["KeyQuantityId"];
            }
            set
            {
                ViewState["KeyQuantityId"] = value;
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            // Seeded from the eProjectId query value and replaced by the loaded record's
            // EProjectId when an existing record is opened. New records are saved under it, and
            // the actual-hours and plan-sum lookups filter by it.
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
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
            // Setup runs on the first request only. On postbacks the controls keep their state and
            // the change handlers below keep the cascade consistent.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // view=1 opens the form read-only by hiding Save. Otherwise GetButtonPower decides
                // whether Save is shown.
                if (Request.Params["view"] == "1")
                {
                    btnSave.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }
                // The type list is filled from the "KeyQuantityType" constants. The identifier
                // list is filled only if a real type ends up selected; otherwise it gets just the
                // prompt entry.
                ConstValue.InitSysConstDropDownList(this.drpType, "KeyQuantityType", false);
                if (!string.IsNullOrEmpty(this.drpType.SelectedValue) && this.drpType.SelectedValue != BLL.Const._Null)
                {
                    QuantityDesctiptionService.InitIdentifierDropDownList(this.drpIdentifier, this.drpType.SelectedValue, true);
                }
                else
                {
                    Funs.FineUIPleaseSelect(drpIdentifier, "-请选择-");
                }
                // The three lists that depend on an identifier start with only the prompt entry
                // until a parent value exists.
                Funs.FineUIPleaseSelect(drpDescipline, "-请选择-");
                Funs.FineUIPleaseSelect(drpQuantityDesctiption, "-请选择-");
                Funs.FineUIPleaseSelect(drpPlanMHRsUnit, "-请选择-");
                this.ProjectId = Request.Params["eProjectId"];
                this.KeyQuantityId = Request.Params["keyQuantityId"];
                // With no keyQuantityId in the query the form stays blank for a new record. With
                // one, the stored values are restored.
                if (!string.IsNullOrEmpty(KeyQuantityId))
                {
                    var keyQuantity = KeyQuantityService.GetKeyQuantityById(this.KeyQuantityId);
                    if (keyQuantity != null)
                    {
                        ProjectId = keyQuantity.EProjectId;
                        // Each list is rebuilt from the parent values before its SelectedValue is
                        // set, because its options depend on every selection above it. The walk
                        // stops at the first empty field, so the lists below that field stay
                        // cleared.
                        if (!string.IsNullOrEmpty(keyQuantity.Type))
                        {
                            this.drpType.SelectedValue = keyQuantity.Type;
                            if (!string.IsNullOrEmpty(keyQuantity.Identifier))
                            {
                                this.drpIdentifier.Items.Clear();
                                QuantityDesctiptionService.InitIdentifierDropDownList(this.drpIdentifier, keyQuantity.Type, true);
                                this.drpIdentifier.SelectedValue = keyQuantity.Identifier;
                                if (!string.IsNullOrEmpty(keyQuantity.Descipline))
                                {
                                    this.drpDescipline.Items.Clear();
                                    QuantityDesctiptionService.InitDesciplineDropDownList(this.drpDescipline, true, keyQuantity.Type, keyQuantity.Identifier);
                                    this.drpDescipline.SelectedValue = keyQuantity.Descipline;
                                    if (!string.IsNullOrEmpty(keyQuantity.QuantityDesctiption))
                                    {
                                        this.drpQuantityDesctiption.Items.Clear();
                                        QuantityDesctiptionService.InitQuantityDesctiptionDropDownList(this.drpQuantityDesctiption, true, keyQuantity.Type, keyQuantity.Identifier, keyQuantity.Descipline);
                                        this.drpQuantityDesctiption.SelectedValue = keyQuantity.QuantityDesctiption;
                                        // PlanMHRsUnit is nullable and is selected by its string
                                        // form, so the unit list's values must match that text for
                                        // the selection to take.
                                        if (keyQuantity.PlanMHRsUnit != null)
                                        {
                                            this.drpPlanMHRsUnit.Items.Clear();
                                            QuantityDesctiptionService.InitPlanMHRsUnitDropDownList(this.drpPlanMHRsUnit, true, keyQuantity.Type, keyQuantity.Identifier, keyQuantity.Descipline, keyQuantity.QuantityDesctiption);
                                            this.drpPlanMHRsUnit.SelectedValue = keyQuantity.PlanMHRsUnit.ToString();
                                        }
                                    }
                                }
                            }
                        }
                        // Shows the total planned hours the service reports for this project,
                        // identifier and discipline, independent of how far the cascade was
                        // restored.
                        this.txtPlanMHRsSummary.Text = KeyQuantityService.GetSumPlanMHRsByKeyId(keyQuantity.EProjectId, keyQuantity.Identifier, keyQuantity.Descipline).ToString();
                        this.txtInputQuantity.Text = keyQuantity.InputQuantity != null ? keyQuantity.InputQuantity.ToString() : "";
                        this.txtPlanMHRs.Text = keyQuantity.PlanMHRs != null ? keyQuantity.PlanMHRs.ToString() : "";
                        // Sums the recorded actual hours of this project and discipline. For
                        // example, rows of 8 and 4.5 hours give 12.5.
                        var actualMHRs = (from x in Funs.DB.ManHours_Actual where x.EProjectId == this.ProjectId && x.Discipline == keyQuantity.Descipline select x.Hours).Sum();
                        txtActualMHRs.Text = actualMHRs.ToString();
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
            // Save is allowed only outside view mode and when the user's rights include "Save".
            if (Request.Params["view"] == "1" || !CommonService.GetAllButtonList(this.CurrUser.UserId, "070C3436-1408-430B-B8BD-C6D2CCB80103").Contains("Save"))
            {
                ShowAlert("You do not have permission to save!", MessageBoxIcon.Warning);
                return;
            }
            // Each required list is rejected when it is empty or holds the Const._Null value. The
            // unit list and the number boxes are not checked.
            if (drpType.SelectedValue == BLL.Const._Null || string.IsNullOrEmpty(drpType.SelectedValue))
            {
                ShowAlert("Please select Type!", MessageBoxIcon.Warning);
                return;
            }
            if (drpIdentifier.SelectedValue == BLL.Const._Null || string.IsNullOrEmpty(drpIdentifier.SelectedValue))
            {
                ShowAlert("Please select Identifier!", MessageBoxIcon.Warning);
                return;
            }
            if (drpDescipline.SelectedValue == BLL.Const._Null || string.IsNullOrEmpty(drpDescipline.SelectedValue))
            {
                ShowAlert("Please select Descipline!", MessageBoxIcon.Warning);
                return;
            }
            if (drpQuantityDesctiption.SelectedValue == BLL.Const._Null || string.IsNullOrEmpty(drpQuantityDesctiption.SelectedValue))
            {
                ShowAlert("Please select Quantity Desctiption!", MessageBoxIcon.Warning);
                return;
            }
            // Type is stored by selected value, while Identifier, Descipline and
            // QuantityDesctiption are stored by displayed text. Page_Load later selects these
            // lists by those stored strings.
            Model.Editor_KeyQuantity keyQuantity = new Model.Editor_KeyQuantity();
            keyQuantity.Type = this.drpType.SelectedValue;
            keyQuantity.InputQuantity = Funs.GetNewDecimal(this.txtInputQuantity.Text);
            keyQuantity.PlanMHRs = Funs.GetNewDecimal(this.txtPlanMHRs.Text);
            keyQuantity.Identifier = this.drpIdentifier.SelectedText;
            keyQuantity.Descipline = this.drpDescipline.SelectedText;
            keyQuantity.QuantityDesctiption = this.drpQuantityDesctiption.SelectedText;
            // The unit comes from the unit list's displayed text, converted to a decimal.
            keyQuantity.PlanMHRsUnit = Funs.GetNewDecimal(this.drpPlanMHRsUnit.SelectedText);
            // A known id updates the existing record; otherwise a new id is generated and the
            // record is inserted under the current project.
            if (!string.IsNullOrEmpty(this.KeyQuantityId))
            {
                keyQuantity.KeyQuantityId = this.KeyQuantityId;
                KeyQuantityService.UpdateKeyQuantity(keyQuantity);
                Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Key Quantity Editor information!");
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
            else
            {
                keyQuantity.EProjectId = this.ProjectId;
                // The new id is written back to ViewState before the insert, so the page now
                // refers to the saved record.
                this.KeyQuantityId = SQLHelper.GetNewID(typeof(Model.Editor_KeyQuantity));
                keyQuantity.KeyQuantityId = this.KeyQuantityId;
                KeyQuantityService.AddKeyQuantity(keyQuantity);
                Sys_LogService.AddLog(this.CurrUser.UserId, "Add Key Quantity Editor information!");
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
            // Closes the popup and posts back the parent page, whose Window1_Close handler rebinds
            // its grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 工程量输入
        /// <summary>
        /// 工程量输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtInputQuantity_TextChanged(object sender, EventArgs e)
        {
            // Both derived fields are cleared first, so emptying the quantity leaves them blank.
            this.txtPlanMHRs.Text = string.Empty;
            this.txtPlanMHRsSummary.Text = string.Empty;
            if (!string.IsNullOrEmpty(this.txtInputQuantity.Text.Trim()))
            {
                // Planned hours are quantity times unit. For example, a quantity of 10 with a unit
                // of 2.5 gives 25.
                this.txtPlanMHRs.Text = (BLL.Funs.GetNewDecimal(this.txtInputQuantity.Text) * BLL.Funs.GetNewDecimal(this.drpPlanMHRsUnit.SelectedText)).ToString();

                // Fetches the planned hours already summed for this project, identifier and
                // discipline, to be combined with this entry.
                var sum = BLL.KeyQuantityService.GetSumPlanMHRsByKeyId(ProjectId, drpIdentifier.SelectedValue, drpDescipline.SelectedValue);
                // A positive sum is added to this entry's hours, for example 100 + 25 = 125. A sum
                // of zero or less leaves the summary equal to this entry's 25.
                if (sum > 0)
                {
                    this.txtPlanMHRsSummary.Text = (sum + BLL.Funs.GetNewDecimal(this.txtPlanMHRs.Text)).ToString();
                }
                else
                {
                    txtPlanMHRsSummary.Text = txtPlanMHRs.Text;
                }
            }
        }
        #endregion

        #region 筛选类型
        /// <summary>
        /// 筛选类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All four dependent lists are emptied before anything else, so no option from the
            // previous type survives.
            this.drpIdentifier.Items.Clear();
            this.drpDescipline.Items.Clear();
            this.drpQuantityDesctiption.Items.Clear();
            this.drpPlanMHRsUnit.Items.Clear();
            if (this.drpType.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpType.SelectedValue))
            {
                QuantityDesctiptionService.InitIdentifierDropDownList(this.drpIdentifier, this.drpType.SelectedValue, true);
                // Exactly two entries are taken to mean one real choice at index 1. That choice is
                // selected and the next list is filled at once. For example, a type with one
                // identifier and one discipline fills down to the description list without further
                // clicks.
                if (this.drpIdentifier.Items.Count == 2)
                {
                    this.drpIdentifier.SelectedIndex = 1;
                    QuantityDesctiptionService.InitDesciplineDropDownList(this.drpDescipline, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue);
                    if (this.drpDescipline.Items.Count == 2)
                    {
                        this.drpDescipline.SelectedIndex = 1;
                        QuantityDesctiptionService.InitQuantityDesctiptionDropDownList(this.drpQuantityDesctiption, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue);
                        if (this.drpQuantityDesctiption.Items.Count == 2)
                        {
                            this.drpQuantityDesctiption.SelectedIndex = 1;
                            QuantityDesctiptionService.InitPlanMHRsUnitDropDownList(this.drpPlanMHRsUnit, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue, this.drpQuantityDesctiption.SelectedValue);
                            if (this.drpPlanMHRsUnit.Items.Count == 2)
                            {
                                this.drpPlanMHRsUnit.SelectedIndex = 1;

                                // Actual hours are refreshed here only when the cascade auto-fills
                                // all the way to the unit.
                                var actualMHRs = (from x in Funs.DB.ManHours_Actual where x.EProjectId == this.ProjectId && x.Discipline == drpDescipline.SelectedValue select x.Hours).Sum();
                                txtActualMHRs.Text = actualMHRs.ToString();
                            }
                            else
                            {
                                // Several units exist, so the unit list is left on its first entry
                                // for the user to choose.
                                this.drpPlanMHRsUnit.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            // The unit list was cleared at the top and not refilled, so the prompt
                            // entry is added back before index 0 is selected.
                            this.drpQuantityDesctiption.SelectedIndex = 0; 
                            Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                            this.drpPlanMHRsUnit.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Several disciplines exist, so the cascade stops here and the emptied
                        // lists below get the prompt entry back.
                        this.drpDescipline.SelectedIndex = 0;
                        Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                        this.drpQuantityDesctiption.SelectedIndex = 0;
                        Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                        this.drpPlanMHRsUnit.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Zero or several identifiers exist, so no identifier is chosen and all lower
                    // lists show only the prompt.
                    this.drpIdentifier.SelectedIndex = 0; 
                    Funs.FineUIPleaseSelect(this.drpDescipline, "-请选择-");
                    this.drpDescipline.SelectedIndex = 0; 
                    Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                    this.drpQuantityDesctiption.SelectedIndex = 0;
                    Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                    this.drpPlanMHRsUnit.SelectedIndex = 0;
                }
            }
            else
            {
                // No real type is chosen, so every dependent list is reset to the prompt entry
                // alone.
                Funs.FineUIPleaseSelect(this.drpIdentifier, "-请选择-");
                this.drpIdentifier.SelectedIndex = 0;
                Funs.FineUIPleaseSelect(this.drpDescipline, "-请选择-");
                this.drpDescipline.SelectedIndex = 0; 
                Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                this.drpQuantityDesctiption.SelectedIndex = 0;
                Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                this.drpPlanMHRsUnit.SelectedIndex = 0;
            }
        }
        #endregion

        #region 筛选IDENTIFIER
        /// <summary>
        /// 筛选IDENTIFIER
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIdentifier_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lists below the identifier are emptied first; the type list and its selection
            // are kept.
            this.drpDescipline.Items.Clear();
            this.drpQuantityDesctiption.Items.Clear();
            this.drpPlanMHRsUnit.Items.Clear();
            // Lower lists are filled only when both a type and an identifier are really chosen,
            // since the discipline options depend on both.
            if (this.drpIdentifier.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpIdentifier.SelectedValue) && this.drpType.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpType.SelectedValue))
            {
                QuantityDesctiptionService.InitDesciplineDropDownList(this.drpDescipline, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue);
                if (this.drpDescipline.Items.Count == 2)
                {
                    this.drpDescipline.SelectedIndex = 1;

                    // Actual hours are shown as soon as a discipline is auto-selected, even if the
                    // cascade stops at the description.
                    var actualMHRs = (from x in Funs.DB.ManHours_Actual where x.EProjectId == this.ProjectId && x.Discipline == drpDescipline.SelectedValue select x.Hours).Sum();
                    txtActualMHRs.Text = actualMHRs.ToString();

                    QuantityDesctiptionService.InitQuantityDesctiptionDropDownList(this.drpQuantityDesctiption, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue);
                    if (this.drpQuantityDesctiption.Items.Count == 2)
                    {
                        this.drpQuantityDesctiption.SelectedIndex = 1;
                        QuantityDesctiptionService.InitPlanMHRsUnitDropDownList(this.drpPlanMHRsUnit, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue, this.drpQuantityDesctiption.SelectedValue);
                        if (this.drpPlanMHRsUnit.Items.Count == 2)
                        {
                            this.drpPlanMHRsUnit.SelectedIndex = 1;
                            // The same discipline total is read again once the unit is also
                            // auto-selected.
                            var actualMHRs1 = (from x in Funs.DB.ManHours_Actual where x.EProjectId == this.ProjectId && x.Discipline == drpDescipline.SelectedValue select x.Hours).Sum();
                            txtActualMHRs.Text = actualMHRs1.ToString();

                        }
                        else
                        {
                            // Several units exist, so the first entry stays selected for the user
                            // to choose.
                            this.drpPlanMHRsUnit.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Several descriptions exist, so the cascade stops here and the emptied
                        // unit list gets the prompt entry back.
                        this.drpQuantityDesctiption.SelectedIndex = 0;
                        Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                        this.drpPlanMHRsUnit.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Several disciplines exist, so no discipline is chosen and the lists below
                    // show only the prompt.
                    this.drpDescipline.SelectedIndex = 0;
                    Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                    this.drpQuantityDesctiption.SelectedIndex = 0;
                    Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                    this.drpPlanMHRsUnit.SelectedIndex = 0;
                }
            }
            else
            {
                // No real type or identifier is chosen, so every list below the identifier is
                // reset to the prompt entry.
                Funs.FineUIPleaseSelect(this.drpDescipline, "-请选择-");
                this.drpDescipline.SelectedIndex = 0;
                Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                this.drpQuantityDesctiption.SelectedIndex = 0;
                Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                this.drpPlanMHRsUnit.SelectedIndex = 0;
            }
        }
        #endregion

        #region 筛选专业
        /// <summary>
        /// 筛选专业
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpDescipline_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first, so an invalid discipline leaves the actual-hours field blank.
            txtActualMHRs.Text = string.Empty;
            this.drpQuantityDesctiption.Items.Clear();
            this.drpPlanMHRsUnit.Items.Clear();
            // Type, identifier and discipline must all be real choices, because the description
            // options depend on all three.
            if (this.drpType.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpType.SelectedValue) && this.drpIdentifier.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpIdentifier.SelectedValue) && this.drpDescipline.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpDescipline.SelectedValue))
            {
                QuantityDesctiptionService.InitQuantityDesctiptionDropDownList(this.drpQuantityDesctiption, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue);
                if (this.drpQuantityDesctiption.Items.Count == 2)
                {
                    this.drpQuantityDesctiption.SelectedIndex = 1;
                    QuantityDesctiptionService.InitPlanMHRsUnitDropDownList(this.drpPlanMHRsUnit, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue, this.drpQuantityDesctiption.SelectedValue);
                    if (this.drpPlanMHRsUnit.Items.Count == 2)
                    {
                        this.drpPlanMHRsUnit.SelectedIndex = 1;
                    }
                    else
                    {
                        this.drpPlanMHRsUnit.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.drpQuantityDesctiption.SelectedIndex = 0;
                    Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                    this.drpPlanMHRsUnit.SelectedIndex = 0;
                }
                // Actual hours are recomputed for the new discipline whether or not the
                // description was auto-selected.
                var actualMHRs = (from x in Funs.DB.ManHours_Actual where x.EProjectId == this.ProjectId && x.Discipline == drpDescipline.SelectedValue select x.Hours).Sum();
                txtActualMHRs.Text = actualMHRs.ToString();
            }
            else
            {
                // The parent selections are incomplete, so the description and unit lists are
                // reset to the prompt entry.
                Funs.FineUIPleaseSelect(this.drpQuantityDesctiption, "-请选择-");
                this.drpQuantityDesctiption.SelectedIndex = 0;
                Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                this.drpPlanMHRsUnit.SelectedIndex = 0;
            }
        }
        #endregion

        #region 筛选工作量描述 
        /// <summary>
        /// 筛选工作量描述
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpQuantityDesctiption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the unit list depends on the description, so it is the only list emptied and
            // refilled.
            this.drpPlanMHRsUnit.Items.Clear();
            if (this.drpType.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpType.SelectedValue) && this.drpIdentifier.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpIdentifier.SelectedValue) && this.drpDescipline.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpDescipline.SelectedValue) && this.drpQuantityDesctiption.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpQuantityDesctiption.SelectedValue))
            {
                QuantityDesctiptionService.InitPlanMHRsUnitDropDownList(this.drpPlanMHRsUnit, true, this.drpType.SelectedValue, this.drpIdentifier.SelectedValue, this.drpDescipline.SelectedValue, this.drpQuantityDesctiption.SelectedValue);
                if (this.drpPlanMHRsUnit.Items.Count == 2)
                {
                    this.drpPlanMHRsUnit.SelectedIndex = 1;
                }
                else
                {
                    this.drpPlanMHRsUnit.SelectedIndex = 0;
                }
            }
            else
            {
                // The parent selections are incomplete, so the unit list is reset to the prompt
                // entry.
                Funs.FineUIPleaseSelect(this.drpPlanMHRsUnit, "-请选择-");
                this.drpPlanMHRsUnit.SelectedIndex = 0;
            }
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the user's rights for the same menu id the list page uses. This method only
            // ever shows Save when "Save" is present; it never hides the button.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "070C3436-1408-430B-B8BD-C6D2CCB80103");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
