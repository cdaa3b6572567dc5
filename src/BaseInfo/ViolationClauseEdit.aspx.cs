/*
 * Edit dialog for a violation clause. On first load it fills the text and numeric boxes from the
 * record named by "violationClauseId". On save it builds a fresh entity from the form. It updates
 * that record when an id is present, or inserts a child under "supViolationClauseId" otherwise.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    public partial class ViolationClauseEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so postbacks keep what the user typed.
            if (!IsPostBack)
            {
                // Button permissions must be applied before the form is shown, because Save is
                // revealed only for users who hold that right.
                this.GetButtonPower();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string violationClauseId = Request.Params["violationClauseId"];
                if (!String.IsNullOrEmpty(violationClauseId))
                {
                    Model.EMC_ViolationClause violationClause = ViolationClauseService.GetViolationClause(violationClauseId);
                    if (violationClause != null)
                    {
                        this.txtClauseDef.Text = violationClause.ClauseDef;
                        this.txtApplicationDef.Text = violationClause.ApplicationDef;
                        // A null deduction and a stored zero both leave the box empty. Saving
                        // unchanged therefore leaves that field unset on the new entity, rather
                        // than writing 0.
                        if (violationClause.DeductionIndividual1.HasValue && violationClause.DeductionIndividual1 != 0)
                        this.numDeductionIndividual1.Text = violationClause.DeductionIndividual1.ToString();
                        if (violationClause.DeductionComPany1.HasValue && violationClause.DeductionComPany1 != 0)
                        this.numDeductionComPany1.Text = violationClause.DeductionComPany1.ToString();
                        if (violationClause.DeductionIndividual2.HasValue && violationClause.DeductionIndividual2 != 0)
                        this.numDeductionIndividual2.Text = violationClause.DeductionIndividual2.ToString();
                        if (violationClause.DeductionComPany2.HasValue && violationClause.DeductionComPany2 != 0)
                        this.numDeductionComPany2.Text = violationClause.DeductionComPany2.ToString();
                        if (violationClause.DeductionIndividual3.HasValue && violationClause.DeductionIndividual3 != 0)
                        this.numDeductionIndividual3.Text = violationClause.DeductionIndividual3.ToString();
                        if (violationClause.DeductionComPany3.HasValue && violationClause.DeductionComPany3 != 0)
                        this.numDeductionComPany3.Text = violationClause.DeductionComPany3.ToString();
                        // SortIndex is shown whenever it has a value, including 0, unlike the
                        // deduction fields.
                        if (violationClause.SortIndex.HasValue)
                        {
                            this.numSortIndex.Text = violationClause.SortIndex.ToString();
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
            string violationClauseId = Request.Params["violationClauseId"];
            string supViolationClauseId = Request.Params["supViolationClauseId"];

            // A new entity is built on every save, and only non-empty boxes are copied into it.
            // Fields left blank stay null for both insert and update.
            Model.EMC_ViolationClause newViolationClause = new Model.EMC_ViolationClause();
            newViolationClause.ClauseDef = this.txtClauseDef.Text.Trim();
            newViolationClause.ApplicationDef = this.txtApplicationDef.Text.Trim();
            if (!String.IsNullOrEmpty(this.numDeductionIndividual1.Text))
            {
                // Convert.ToDecimal parses with the current culture's number format.
                newViolationClause.DeductionIndividual1 = Convert.ToDecimal(this.numDeductionIndividual1.Text);
            }
            if (!String.IsNullOrEmpty(this.numDeductionComPany1.Text))
            {
                newViolationClause.DeductionComPany1 = Convert.ToDecimal(this.numDeductionComPany1.Text);
            }
            if (!String.IsNullOrEmpty(this.numDeductionIndividual2.Text))
            {
                newViolationClause.DeductionIndividual2 = Convert.ToDecimal(this.numDeductionIndividual2.Text);
            }
            if (!String.IsNullOrEmpty(this.numDeductionComPany2.Text))
            {
                newViolationClause.DeductionComPany2 = Convert.ToDecimal(this.numDeductionComPany2.Text);
            }
            if (!String.IsNullOrEmpty(this.numDeductionIndividual3.Text))
            {
                newViolationClause.DeductionIndividual3 = Convert.ToDecimal(this.numDeductionIndividual3.Text);
            }
            if (!String.IsNullOrEmpty(this.numDeductionComPany3.Text))
            {
                newViolationClause.DeductionComPany3 = Convert.ToDecimal(this.numDeductionComPany3.Text);
            }
            if (!String.IsNullOrEmpty(this.numSortIndex.Text))
            {
                newViolationClause.SortIndex = Convert.ToInt32(this.numSortIndex.Text);
            }
            // No id means an insert, which also needs a parent id. When both ids are empty nothing
            // is written, and execution falls through to the notification.
            if (String.IsNullOrEmpty(violationClauseId))
            {
                if (!string.IsNullOrEmpty(supViolationClauseId))
                {
                    newViolationClause.ViolationClauseId = SQLHelper.GetNewID(typeof(Model.EMC_ViolationClause));
                    newViolationClause.SupViolationClause = supViolationClauseId;
                    ViolationClauseService.AddViolationClause(newViolationClause);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add Violation Clause!");
                }
            }
            else
            {
                newViolationClause.ViolationClauseId = violationClauseId;
                ViolationClauseService.UpdateViolationClause(newViolationClause);
                Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Violation Clause!");
            }
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Save is revealed only when the user's button list for this fixed menu id contains
            // "Save"; otherwise it stays as the markup left it.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CCAF3391-23FD-4E4D-A552-0C4AD3CFF44A");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }

        #endregion
    }
}
