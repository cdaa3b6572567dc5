/*
 * Drives a dialog for creating, editing or viewing one-time contract records. On the first
 * request, Page_Load binds every drop-down list and then, if the query string carries
 * oneTimeContractsId, copies that stored record into the controls; otherwise it only defaults the
 * registration date. The query string is the only state shared between the two handlers: view=1
 * marks read-only mode, and a non-empty oneTimeContractsId chooses update over insert in
 * btnSave_Click. Both the Save button's visibility and the server-side save check test the current
 * user's button list for the same menu id. After a save, the dialog closes and posts back its
 * parent.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class OneTimeContractsEdit : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so on a postback the controls keep what the
            // user typed and btnSave_Click reads those values rather than freshly loaded ones.
            if (!IsPostBack)
            {
                // The close button hides the dialog in the browser without a server round trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // In view mode the Save button is hidden and permissions are never read; otherwise
                // GetButtonPower decides.
                if (Request.Params["view"] == "1")
                {
                    this.btnSave.Hidden = true;
                }
                else
                {
                    this.GetButtonPower();
                }
                // The lists are bound before the record is loaded because the SelectedValue
                // assignments below need their items to exist already.
                BLL.DisciplineService.InitDropDownList(this.drpDisciplineId, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpContractAdmin, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpCostEngineer, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpBuyer, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpProjectManager, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpConstructionManager, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpConstructionEngineer, true);
                BLL.PriceSchemeService.InitDropDownList(this.drpPriceSchemeId, true);
                BLL.ContractorService.InitDropDownList(this.drpContractorId, true);
                this.drpStatus.DataTextField = "ConstText";
                this.drpStatus.DataValueField = "ConstValue";
                this.drpStatus.DataSource = BLL.ConstValue.drpConstItemList("Status");
                this.drpStatus.DataBind();
                // On save, a selected value equal to Const._Null counts as no choice.
                BLL.Funs.FineUIPleaseSelect(this.drpStatus);
                // A missing or empty id means a new record.
                string oneTimeContractsId = Request.Params["oneTimeContractsId"];
                if (!string.IsNullOrEmpty(oneTimeContractsId))
                {
                    var oneTimeContracts = BLL.OneTimeContractsService.GetOneTimeContractsById(oneTimeContractsId);
                    // If no record has this id, the controls stay empty and the registration date
                    // is not defaulted either.
                    if (oneTimeContracts != null)
                    {
                        this.txtItemNo.Text = oneTimeContracts.ItemNumber;
                        // A selection is set only when the stored key is non-empty, so null
                        // foreign keys leave the list on its default item.
                        if (!string.IsNullOrEmpty(oneTimeContracts.DisciplineId))
                        {
                            this.drpDisciplineId.SelectedValue = oneTimeContracts.DisciplineId;
                        }
                        this.txtItemName.Text = oneTimeContracts.ItemName;
                        // Dates appear as yyyy-MM-dd text, and a null date gives an empty box; on
                        // save the text is parsed back through Funs.GetNewDateTime.
                        this.txtRegistrationDate.Text = oneTimeContracts.RegistrationDate.HasValue ? String.Format("{0:yyyy-MM-dd}", oneTimeContracts.RegistrationDate) : "";
                        if (!string.IsNullOrEmpty(oneTimeContracts.ContractAdmin))
                        {
                            this.drpContractAdmin.SelectedValue = oneTimeContracts.ContractAdmin;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.CostEngineer))
                        {
                            this.drpCostEngineer.SelectedValue = oneTimeContracts.CostEngineer;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.Buyer))
                        {
                            this.drpBuyer.SelectedValue = oneTimeContracts.Buyer;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.ProjectManager))
                        {
                            this.drpProjectManager.SelectedValue = oneTimeContracts.ProjectManager;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.ConstructionManager))
                        {
                            this.drpConstructionManager.SelectedValue = oneTimeContracts.ConstructionManager;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.ConstructionEngineer))
                        {
                            this.drpConstructionEngineer.SelectedValue = oneTimeContracts.ConstructionEngineer;
                        }
                        // A null budget shows as an empty box; on save the text passes through
                        // Funs.GetNewDecimalOrZero.
                        this.txtTotalBudget.Text = oneTimeContracts.TotalBudget != null ? oneTimeContracts.TotalBudget.ToString() : "";
                        if (!string.IsNullOrEmpty(oneTimeContracts.PriceSchemeId))
                        {
                            this.drpPriceSchemeId.SelectedValue = oneTimeContracts.PriceSchemeId;
                        }
                        if (!string.IsNullOrEmpty(oneTimeContracts.ContractorId))
                        {
                            this.drpContractorId.SelectedValue = oneTimeContracts.ContractorId;
                        }
                        this.txtDesignUnits.Text = oneTimeContracts.DesignUnits;
                        if (!string.IsNullOrEmpty(oneTimeContracts.Progress))
                        {
                            // The Status list edits the record's Progress field.
                            this.drpStatus.SelectedValue = oneTimeContracts.Progress;
                        }
                        this.txtEndDate.Text = oneTimeContracts.EndDate.HasValue ? String.Format("{0:yyyy-MM-dd}", oneTimeContracts.EndDate) : "";
                        this.txtRemark.Text = oneTimeContracts.Remark;
                    }
                }
                else
                {
                    // A new record's registration date defaults to the server's current date.
                    this.txtRegistrationDate.Text = String.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Returns without saving in view mode, or when the user's button list for this menu id
            // lacks "Save". This is the same test GetButtonPower uses to show the button.
            if (Request.Params["view"] == "1" || !BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C").Contains("Save"))
            {
                return;
            }
            string oneTimeContractsId = Request.Params["oneTimeContractsId"];
            // A new object is filled entirely from the controls rather than from the stored row,
            // and on update it is passed on with the query-string id.
            Model.EMC_OneTimeContracts newOneTimeContracts = new Model.EMC_OneTimeContracts();
            newOneTimeContracts.ItemNumber = this.txtItemNo.Text.Trim();
            // An empty selection, or one equal to Const._Null, leaves the property null. The same
            // rule applies to each list below.
            if (this.drpDisciplineId.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpDisciplineId.SelectedValue))
            {
                newOneTimeContracts.DisciplineId = this.drpDisciplineId.SelectedValue;
            }
            newOneTimeContracts.ItemName = this.txtItemName.Text.Trim();
            newOneTimeContracts.RegistrationDate = BLL.Funs.GetNewDateTime(this.txtRegistrationDate.Text.Trim());
            if (this.drpContractAdmin.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpContractAdmin.SelectedValue))
            {
                newOneTimeContracts.ContractAdmin = this.drpContractAdmin.SelectedValue;
            }
            if (this.drpCostEngineer.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpCostEngineer.SelectedValue))
            {
                newOneTimeContracts.CostEngineer = this.drpCostEngineer.SelectedValue;
            }
            if (this.drpBuyer.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpBuyer.SelectedValue))
            {
                newOneTimeContracts.Buyer = this.drpBuyer.SelectedValue;
            }
            if (this.drpProjectManager.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpProjectManager.SelectedValue))
            {
                newOneTimeContracts.ProjectManager = this.drpProjectManager.SelectedValue;
            }
            if (this.drpConstructionManager.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpConstructionManager.SelectedValue))
            {
                newOneTimeContracts.ConstructionManager = this.drpConstructionManager.SelectedValue;
            }
            if (this.drpConstructionEngineer.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpConstructionEngineer.SelectedValue))
            {
                newOneTimeContracts.ConstructionEngineer = this.drpConstructionEngineer.SelectedValue;
            }
            newOneTimeContracts.TotalBudget = BLL.Funs.GetNewDecimalOrZero(this.txtTotalBudget.Text.Trim());
            if (this.drpPriceSchemeId.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpPriceSchemeId.SelectedValue))
            {
                newOneTimeContracts.PriceSchemeId = this.drpPriceSchemeId.SelectedValue;
            }
            if (this.drpContractorId.SelectedValue != BLL.Const._Null && !string.IsNullOrEmpty(this.drpContractorId.SelectedValue))
            {
                newOneTimeContracts.ContractorId = this.drpContractorId.SelectedValue;
            }
            newOneTimeContracts.DesignUnits = this.txtDesignUnits.Text.Trim();
            // Status is copied whenever its value differs from Const._Null.
            if (this.drpStatus.SelectedValue != BLL.Const._Null)
            {
                newOneTimeContracts.Progress = this.drpStatus.SelectedValue;
            }
            newOneTimeContracts.EndDate = BLL.Funs.GetNewDateTime(this.txtEndDate.Text.Trim());
            newOneTimeContracts.Remark = this.txtRemark.Text.Trim();
            // The query-string id decides the path: update the row with that id, or insert under a
            // new id.
            if (!string.IsNullOrEmpty(oneTimeContractsId))
            {
                newOneTimeContracts.OneTimeContractsId = oneTimeContractsId;
                BLL.OneTimeContractsService.UpdateOneTimeContracts(newOneTimeContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify One Time Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            else
            {
                // The key for a new row comes from SQLHelper.GetNewID for this entity type.
                newOneTimeContracts.OneTimeContractsId = BLL.SQLHelper.GetNewID(typeof(Model.EMC_OneTimeContracts));
                BLL.OneTimeContractsService.AddOneTimeContracts(newOneTimeContracts);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add One Time Contracts!");
                ShowNotify("Save successfully!", MessageBoxIcon.Information);
            }
            // Hides the dialog and posts back the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // This menu id must stay equal to the one checked in btnSave_Click, or the button's
            // visibility and the save permission will disagree.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "AAF9B6EA-4CD4-4923-81DE-46E5FDB99B2C");
            if (buttonList.Count() > 0)
            {
                // Only ever sets Hidden to false; when the user lacks "Save", the button keeps
                // whatever Hidden value it already had.
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
