/*
 * Fills an editing form for one SES related-data (FC) record, copies another record's values into
 * it by FO number, and saves it as an insert or an update. On the first load, Page_Load fills
 * every drop-down list and then, when the query string has an id, loads that record into the
 * controls. btnCopy_Click repeats the same mapping for the record found by the typed FO number.
 * btnSave_Click checks permission and required fields, rebuilds a new entity from the controls,
 * and either updates the row named by the query-string id or adds a new row. The smaller change
 * handlers keep dependent fields in step: vendor number, applicant, FC status from the expiry
 * date, previous FO, actual budget and volume allocation.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataEdit : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound and the record is loaded only on the first request; on postbacks the
            // controls keep their view state, so typed changes are not overwritten before a click
            // handler reads them.
            if (!IsPostBack)
            {
                // With view=1 the page is read-only: the save button and the copy toolbar are
                // hidden and the button permission check is skipped. btnSave_Click also tests
                // view=1 again on its own.
                if (Request.Params["view"] == "1")
                {
                    btnSave.Hidden = true;
                    Toolbar2.Hidden = true;
                }
                else
                {
                    // Shows the save button only when the current user's button list for this menu
                    // contains "Save".
                    this.GetButtonPower();
                }

                // The close button hides the hosting window on the client without a postback, so
                // nothing is saved and the parent is not refreshed.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                #region is or no
                // The const-records list is filled from the "YesOrNo" constant items and
                // preselects "N". It gets no "please select" entry, so a new record starts with
                // "N" unless a loaded record replaces it.
                this.drpConstRecords.DataTextField = "ConstText";
                this.drpConstRecords.DataValueField = "ConstValue";
                this.drpConstRecords.DataSource = BLL.ConstValue.drpConstItemList("YesOrNo");
                this.drpConstRecords.DataBind();
                this.drpConstRecords.SelectedValue = "N";
                #endregion

                #region 是否为关联交易
                // The connected-transaction list uses the same "YesOrNo" items but gets a
                // please-select entry, so it can be left unset. Save then skips the field.
                drpConnectedTransaction.DataTextField = "ConstText";
                drpConnectedTransaction.DataValueField = "ConstValue";
                drpConnectedTransaction.DataSource = BLL.ConstValue.drpConstItemList("YesOrNo");
                drpConnectedTransaction.DataBind();
                Funs.FineUIPleaseSelect(drpConnectedTransaction);
                #endregion

                #region FC状态
                // FC status items come from the "FC_Status" constants. txtExpire_Date_TextChanged
                // later sets this list by value to "Expired Soon", "Expired", "Closed" or "Valid".
                this.drpFCStatus.DataTextField = "ConstText";
                this.drpFCStatus.DataValueField = "ConstValue";
                this.drpFCStatus.DataSource = BLL.ConstValue.drpConstItemList("FC_Status");
                this.drpFCStatus.DataBind();
                Funs.FineUIPleaseSelect(this.drpFCStatus);
                #endregion

                //专业，Original_WC，项目承包商，工程量调价，合同名称，币种，合同类型，ADM合同管理员，类型，合同成本审核人，购方签章代表，总协调人
                BLL.DisciplineService.InitDropDownList(this.drpDiscispline, true);
                // Each InitDropDownList call binds one lookup list. Save treats the value "null"
                // or an empty value in any of these lists as no selection.
                BLL.DisciplineCategoryService.InitDropDownList(this.drpOriginal_WC, true);
                BLL.ContractorService.InitDropDownList(this.drpContractor, true);
                BLL.PriceSchemeService.InitDropDownList(this.drpPricing_Scheme, true);
                BLL.ItemService.InitDropDownList(this.drpItem, true);
                BLL.CurrencyService.InitDropDownList(this.drpCurrency, true);
                BLL.FOTypeService.InitDropDownList(this.drpFOTypeId, true);
                BLL.TypeService.InitDropDownList(this.drpType, true);
                this.drpContract_Admin.DataTextField = "UserName";
                this.drpContract_Admin.DataValueField = "UserId";
                // Contract admins are the users of one fixed role id. The same id is one of the
                // roles accepted for cost checkers below.
                this.drpContract_Admin.DataSource = BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", true);
                this.drpContract_Admin.DataBind();
                Funs.FineUIPleaseSelect(this.drpContract_Admin);

                //Cost_Checker->Cost Engineer Leader!
                var costCheckers = (from x in Funs.DB.Sys_User
                                    join y in Funs.DB.Sys_Role on x.RoleId equals y.RoleId
                                    where (x.RoleId == "483fa2a4-f9c6-448a-ab6c-ad7424131514" || x.RoleId == "66726eed-5ed2-46b9-ae34-b53342821e5a" || y.RoleName == "Cost Engineer Leader") && x.IsPost == true
                                    select x).ToList();
                // Cost checkers come from an inner join of users and roles, so a user whose RoleId
                // matches no role row is left out. A user qualifies with either of two fixed role
                // ids or a role named "Cost Engineer Leader", and must also have IsPost true.
                this.drpCost_Checker.DataTextField = "UserName";
                this.drpCost_Checker.DataValueField = "UserId";
                this.drpCost_Checker.DataSource = costCheckers;
                this.drpCost_Checker.DataBind();
                Funs.FineUIPleaseSelect(this.drpCost_Checker);

                Sys_UserService.InitUserDropDownList(this.drpUser_Representative, true);
                Sys_UserService.InitUserDropDownList(this.drpMain_Coordinator, true);
                Sys_UserService.InitUserDropDownList(this.drpBuyer, true);
                // Without an id the form stays blank for a new record; save will then take the
                // insert branch.
                string id = Request.Params["id"];
                if (!string.IsNullOrEmpty(id))
                {
                    // If no record matches the id, the form stays blank. Save would still run the
                    // update branch with this id.
                    var getR = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                    if (getR != null)
                    {
                        this.txtEMial.Text = getR.Email;
                        this.txtMainHead.Text = getR.MainHead;
                        this.txtMainHeadContact.Text = getR.MainHeadContact;
                        this.txtSafetyOfficer.Text = getR.SafetyOfficer;
                        this.txtSafetyOfficerContact.Text = getR.SafetyOfficerContact;
                        this.txtProjectManager.Text = getR.ProjectManager;
                        this.txtProjectManagerContact.Text = getR.ProjectManagerContact;
                        // These two boxes are first filled from the project manager fields, then
                        // overwritten further down by Contract_Person and Contract_Tel. They keep
                        // the project manager values only if those later fields are null, and even
                        // then Text may become null.
                        this.txtContactPerson.Text = getR.ProjectManager;
                        this.txtContract_Tel.Text = getR.ProjectManagerContact;
                        // Each drop-down is set only when the stored value is non-empty, so a
                        // missing value leaves the list on its default or please-select entry.
                        if (!string.IsNullOrEmpty(getR.Allocation))
                        {
                            this.drpAllocation.SelectedValue = getR.Allocation;
                        }
                        if (!string.IsNullOrEmpty(getR.Contractor))
                        {
                            this.drpContractor.SelectedValue = getR.Contractor;
                        }
                        if (!string.IsNullOrEmpty(getR.Pricing_Scheme))
                        {
                            this.drpPricing_Scheme.SelectedValue = getR.Pricing_Scheme;
                        }
                        this.txtFO_NO.Text = getR.FO_NO;
                        if (!string.IsNullOrEmpty(getR.Item))
                        {
                            this.drpItem.SelectedValue = getR.Item;
                        }
                        this.txtMaterial_Group.Text = getR.Material_Group;
                        this.txtPurchase_Group.Text = getR.Purchase_Group;
                        this.txtCost_Element.Text = getR.Cost_Element;
                        this.txtVendor_NO.Text = getR.Vendor_NO;
                        if (!string.IsNullOrEmpty(getR.Currency))
                        {
                            this.drpCurrency.SelectedValue = getR.Currency;
                        }
                        if (!string.IsNullOrEmpty(getR.Original_WC))
                        {
                            // Original_WC is stored as the category text, not the id, so the id is
                            // found by matching Category. When several categories share the text,
                            // the first one is used. When none match, the list stays unset.
                            var disciplineCategory = from x in Funs.DB.Base_DisciplineCategory
                                                     where x.Category == getR.Original_WC
                                                     select x;
                            if (disciplineCategory.Count() > 0)
                            {
                                this.drpOriginal_WC.SelectedValue = disciplineCategory.First().CategoryId;
                            }
                        }
                        if (!string.IsNullOrEmpty(getR.Type))
                        {
                            this.drpType.SelectedValue = getR.Type;
                        }
                        if (!string.IsNullOrEmpty(getR.Contract_Admin))
                        {
                            this.drpContract_Admin.SelectedValue = getR.Contract_Admin;
                        }
                        if (!string.IsNullOrEmpty(getR.Cost_Checker))
                        {
                            this.drpCost_Checker.SelectedValue = getR.Cost_Checker;
                        }
                        if (!string.IsNullOrEmpty(getR.BuyerId))
                        {
                            this.drpBuyer.SelectedValue = getR.BuyerId;
                        }
                        if (!string.IsNullOrEmpty(getR.Main_Coordinator))
                        {
                            this.drpMain_Coordinator.SelectedValue = getR.Main_Coordinator;
                            // The applicant box shows the department code of the main
                            // coordinator's department. It stays as it was if the user or the
                            // department is not found.
                            var user = BLL.Sys_UserService.GetUsersByUserId(getR.Main_Coordinator);
                            if (user != null)
                            {
                                var depart = BLL.DepartService.GetDepartById(user.DepartId);
                                if (depart != null)
                                {
                                    this.txtApplicant.Text = depart.DepartCode;
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(getR.User_Representative))
                        {
                            this.drpUser_Representative.SelectedValue = getR.User_Representative;
                        }
                        // Dates are shown as yyyy-MM-dd text. A null date gives an empty box.
                        this.txtValidate_Date.Text = getR.Validate_Date == null ? "" : Convert.ToDateTime(getR.Validate_Date).ToString("yyyy-MM-dd");
                        this.txtExpire_Date.Text = getR.Expire_Date == null ? "" : Convert.ToDateTime(getR.Expire_Date).ToString("yyyy-MM-dd");
                        if (!string.IsNullOrEmpty(getR.FC_Status))
                        {
                            this.drpFCStatus.SelectedValue = getR.FC_Status;
                        }
                        // These lines replace the project manager values written above, so
                        // Contract_Person and Contract_Tel win whenever they are set.
                        this.txtContactPerson.Text = getR.Contract_Person;
                        this.txtContract_Tel.Text = getR.Contract_Tel;
                        if (getR.Proportion_of_FC_Definition != null)
                        {
                            // The proportion is stored as a fraction and shown as a percentage. A
                            // stored 0.25 shows as 25, and save divides the value by 100 again.
                            this.numProportion_of_FC_Definition.Text = (getR.Proportion_of_FC_Definition * Convert.ToDecimal(100)).ToString();
                        }
                        else
                        {
                            this.numProportion_of_FC_Definition.Text = "";
                        }
                        // Budgets use the decimal's default ToString, so the shown text follows
                        // the server culture's number format.
                        this.txtInitial_Budget.Text = getR.InitialBudget != null ? getR.InitialBudget.Value.ToString() : "";
                        // When Actual_Budget is null, the box falls back to the initial budget
                        // text, which may itself be empty.
                        this.txtActual_Budget.Text = getR.Actual_Budget != null ? getR.Actual_Budget.Value.ToString() : this.txtInitial_Budget.Text;
                        this.txtRemark.Text = getR.Remark;
                        if (!string.IsNullOrEmpty(getR.ConstRecords))
                        {
                            // Trim lets a stored value with padding spaces still match the "Y"/"N"
                            // list values.
                            this.drpConstRecords.SelectedValue = getR.ConstRecords.Trim();
                        }
                        if (!string.IsNullOrEmpty(getR.DisciplineId))
                        {
                            this.drpDiscispline.SelectedValue = getR.DisciplineId;
                        }
                        if (!string.IsNullOrEmpty(getR.FOTypeId))
                        {
                            this.drpFOTypeId.SelectedValue = getR.FOTypeId;
                        }
                        if (!string.IsNullOrEmpty(getR.ConnectedTransaction))
                        {
                            drpConnectedTransaction.SelectedValue = getR.ConnectedTransaction;
                        }
                        this.txtNumExceedLimit.Text = getR.ExceedLimit != null ? getR.ExceedLimit.ToString() : "";

                        // The remaining-duration rate is computed only when both dates exist, and
                        // only shown when the term is at least one whole day. Otherwise the box
                        // keeps its previous text.
                        if (getR.Validate_Date != null && getR.Expire_Date != null)
                        {
                            // TimeSpan.Days keeps whole days only and truncates toward zero. days1
                            // is the time left from now and becomes negative after expiry; days2
                            // is the full term.
                            var days1 = (decimal)(getR.Expire_Date - DateTime.Now).Value.Days;
                            var days2 = (decimal)(getR.Expire_Date - getR.Validate_Date).Value.Days;
                            if (days2 > 0)
                            {
                                // Example: for a 200-day term with 50 days left, the rate is 50 /
                                // 200 * 100 = 25. For a record that expired 10 days ago, it is -10
                                // / 200 * 100 = -5.
                                this.txtRemainingDurationRate.Text = (days1 / days2 * 100).ToString();
                            }
                        }

                        // A null IfExtend leaves the list and the previous-FO box as the page set
                        // them. True enables the box and shows PreviousFO; False disables it
                        // without filling it.
                        if (getR.IfExtend != null)
                        {
                            if (getR.IfExtend == true)
                            {
                                this.drpIfExtend.SelectedValue = "True";
                                this.txtPreviousFO.Enabled = true;
                                txtPreviousFO.Text = getR.PreviousFO;
                            }
                            else
                            {
                                this.drpIfExtend.SelectedValue = "False";
                                this.txtPreviousFO.Enabled = false;
                            }
                        }
                        this.txtInitialAllocation.Text = getR.InitialAllocation != null ? getR.InitialAllocation.ToString() : "";
                    }
                }
            }
        }
        #endregion

        #region 拷贝
        /// <summary>
        /// Copies a record's values into the form. The record's id is not copied, so saving
        /// afterwards still uses this page's own query-string id: an update when editing, an insert
        /// when creating.
        /// </summary>
        protected void btnCopy_Click(object sender, EventArgs e)
        {
            string foNo = this.txtCopy.Text.Trim();
            // Looks up the record by exact match on the trimmed FO number, taking the first match.
            // An empty box matches only a record whose FO_NO is empty.
            Model.FC_SESRelatedData getR = Funs.DB.FC_SESRelatedData.FirstOrDefault(x => x.FO_NO == foNo);
            if (getR != null)
            {
                this.txtEMial.Text = getR.Email;
                this.txtMainHead.Text = getR.MainHead;
                this.txtMainHeadContact.Text = getR.MainHeadContact;
                this.txtSafetyOfficer.Text = getR.SafetyOfficer;
                this.txtSafetyOfficerContact.Text = getR.SafetyOfficerContact;
                this.txtProjectManager.Text = getR.ProjectManager;
                this.txtProjectManagerContact.Text = getR.ProjectManagerContact;
                this.txtContactPerson.Text = getR.ProjectManager;
                this.txtContract_Tel.Text = getR.ProjectManagerContact;
                if (!string.IsNullOrEmpty(getR.Allocation))
                {
                    this.drpAllocation.SelectedValue = getR.Allocation;
                }
                if (!string.IsNullOrEmpty(getR.Contractor))
                {
                    this.drpContractor.SelectedValue = getR.Contractor;
                }
                if (!string.IsNullOrEmpty(getR.Pricing_Scheme))
                {
                    this.drpPricing_Scheme.SelectedValue = getR.Pricing_Scheme;
                }
                // Unlike Page_Load, the FO number itself is not copied into txtFO_NO, so the form
                // keeps whatever FO number was already typed.
                if (!string.IsNullOrEmpty(getR.Item))
                {
                    this.drpItem.SelectedValue = getR.Item;
                }
                this.txtMaterial_Group.Text = getR.Material_Group;
                this.txtPurchase_Group.Text = getR.Purchase_Group;
                this.txtCost_Element.Text = getR.Cost_Element;
                this.txtVendor_NO.Text = getR.Vendor_NO;
                if (!string.IsNullOrEmpty(getR.Currency))
                {
                    this.drpCurrency.SelectedValue = getR.Currency;
                }
                if (!string.IsNullOrEmpty(getR.Original_WC))
                {
                    var disciplineCategory = from x in Funs.DB.Base_DisciplineCategory
                                             where x.Category == getR.Original_WC
                                             select x;
                    if (disciplineCategory.Count() > 0)
                    {
                        this.drpOriginal_WC.SelectedValue = disciplineCategory.First().CategoryId;
                    }
                }
                if (!string.IsNullOrEmpty(getR.Type))
                {
                    this.drpType.SelectedValue = getR.Type;
                }
                if (!string.IsNullOrEmpty(getR.Contract_Admin))
                {
                    this.drpContract_Admin.SelectedValue = getR.Contract_Admin;
                }
                if (!string.IsNullOrEmpty(getR.Cost_Checker))
                {
                    this.drpCost_Checker.SelectedValue = getR.Cost_Checker;
                }
                if (!string.IsNullOrEmpty(getR.BuyerId))
                {
                    this.drpBuyer.SelectedValue = getR.BuyerId;
                }
                if (!string.IsNullOrEmpty(getR.Main_Coordinator))
                {
                    this.drpMain_Coordinator.SelectedValue = getR.Main_Coordinator;
                    var user = BLL.Sys_UserService.GetUsersByUserId(getR.Main_Coordinator);
                    if (user != null)
                    {
                        var depart = BLL.DepartService.GetDepartById(user.DepartId);
                        if (depart != null)
                        {
                            this.txtApplicant.Text = depart.DepartCode;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(getR.User_Representative))
                {
                    this.drpUser_Representative.SelectedValue = getR.User_Representative;
                }
                this.txtValidate_Date.Text = getR.Validate_Date == null ? "" : Convert.ToDateTime(getR.Validate_Date).ToString("yyyy-MM-dd");
                this.txtExpire_Date.Text = getR.Expire_Date == null ? "" : Convert.ToDateTime(getR.Expire_Date).ToString("yyyy-MM-dd");
                if (!string.IsNullOrEmpty(getR.FC_Status))
                {
                    this.drpFCStatus.SelectedValue = getR.FC_Status;
                }
                this.txtContactPerson.Text = getR.Contract_Person;
                this.txtContract_Tel.Text = getR.Contract_Tel;
                if (getR.Proportion_of_FC_Definition != null)
                {
                    this.numProportion_of_FC_Definition.Text = (getR.Proportion_of_FC_Definition * Convert.ToDecimal(100)).ToString();
                }
                else
                {
                    this.numProportion_of_FC_Definition.Text = "";
                }
                this.txtInitial_Budget.Text = getR.InitialBudget != null ? getR.InitialBudget.Value.ToString() : "";
                // Unlike Page_Load, the actual budget is always reset to the copied initial budget
                // and ignores the source record's Actual_Budget.
                this.txtActual_Budget.Text = this.txtInitial_Budget.Text;
                this.txtRemark.Text = getR.Remark;
                if (!string.IsNullOrEmpty(getR.ConstRecords))
                {
                    this.drpConstRecords.SelectedValue = getR.ConstRecords.Trim();
                }
                if (!string.IsNullOrEmpty(getR.DisciplineId))
                {
                    this.drpDiscispline.SelectedValue = getR.DisciplineId;
                }
                if (!string.IsNullOrEmpty(getR.FOTypeId))
                {
                    this.drpFOTypeId.SelectedValue = getR.FOTypeId;
                }
                if (!string.IsNullOrEmpty(getR.ConnectedTransaction))
                {
                    drpConnectedTransaction.SelectedValue = getR.ConnectedTransaction;
                }
                this.txtNumExceedLimit.Text = getR.ExceedLimit != null ? getR.ExceedLimit.ToString() : "";

                // Uses the same remaining-rate formula as Page_Load, based on the copied record's
                // dates and the current time.
                if (getR.Validate_Date != null && getR.Expire_Date != null)
                {
                    var days1 = (decimal)(getR.Expire_Date - DateTime.Now).Value.Days;
                    var days2 = (decimal)(getR.Expire_Date - getR.Validate_Date).Value.Days;
                    if (days2 > 0)
                    {
                        this.txtRemainingDurationRate.Text = (days1 / days2 * 100).ToString();
                    }
                }

                if (getR.IfExtend != null)
                {
                    if (getR.IfExtend == true)
                    {
                        this.drpIfExtend.SelectedValue = "True";
                        this.txtPreviousFO.Enabled = true;
                        txtPreviousFO.Text = getR.PreviousFO;
                    }
                    else
                    {
                        this.drpIfExtend.SelectedValue = "False";
                        this.txtPreviousFO.Enabled = false;
                    }
                }
                this.txtInitialAllocation.Text = getR.InitialAllocation != null ? getR.InitialAllocation.ToString() : "";
            }
            else
            {
                // No record has the typed FO number; the form is left unchanged.
                Alert.ShowInTop("没有该合同号信息!", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The permission check runs again on the server, so a postback from a hidden save
            // button, or one made in view mode, writes nothing and shows no message.
            if (Request.Params["view"] == "1" || !CommonService.GetAllButtonList(this.CurrUser.UserId, "1F13D624-91E5-42FD-95F2-E77F0AF7B744").Contains("Save"))
            {
                return;
            }
            string id = Request.Params["id"];

            // Validation stops at the first failing rule and shows one warning. The order is:
            // discipline, duplicate FO number, contractor, const records, allocation, then volume
            // allocation.
            if (drpDiscispline.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Discispline!", MessageBoxIcon.Warning);
                return;
            }
            // The id is passed along with the FO number, so the existing record being edited can
            // presumably keep its own FO number. When id is null, the call is a plain insert
            // check.
            if (BLL.SESRelatedDataService.IsExistFO_NO(id, this.txtFO_NO.Text.Trim()))
            {
                Alert.ShowInTop("The FO.NO. already exists!");
                return;
            }
            if (drpContractor.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Contractor!", MessageBoxIcon.Warning);
                return;
            }
            if (drpConstRecords.SelectedValue == "null")
            {
                Alert.ShowInTop("Please select Const.Records!", MessageBoxIcon.Warning);
                return;
            }
            // For the allocation list, "0" means no choice, while the other lists use "null". Any
            // other value is accepted and stored.
            if (this.drpAllocation.SelectedValue == "0")
            {
                Alert.ShowInTop("Please select Allocation(Y/N)!", MessageBoxIcon.Warning);
                return;
            }
            // With allocation Y, the percentage must be present and strictly between 0 and 100: 50
            // passes, while 0 and 100 are rejected. Allocation N is not checked here; its change
            // handler fills in 100.
            if (this.drpAllocation.SelectedValue == "Y")
            {
                if (!string.IsNullOrEmpty(this.numProportion_of_FC_Definition.Text.Trim()))
                {
                    var pfd = Funs.GetNewDecimalOrZero(this.numProportion_of_FC_Definition.Text.Trim());
                    if (pfd <= 0 || pfd >= 100)
                    {
                        Alert.ShowInTop("当Allocation选择Y时，Volume Allocation必须是大于0或者小于100!", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    Alert.ShowInTop("Volume Allocation不能为空！", MessageBoxIcon.Warning);
                    return;
                }
            }

            // A new entity is always built from the controls, even for an update. Fields left
            // unset on it stay null, such as the create fields on update or the modify fields on
            // insert.
            Model.FC_SESRelatedData newSESRelatedData = new Model.FC_SESRelatedData();
            if (this.drpContractor.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpContractor.SelectedValue))
            {
                newSESRelatedData.Contractor = this.drpContractor.SelectedValue;
            }
            if (this.drpPricing_Scheme.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpPricing_Scheme.SelectedValue))
            {
                newSESRelatedData.Pricing_Scheme = this.drpPricing_Scheme.SelectedValue;
            }
            newSESRelatedData.FO_NO = this.txtFO_NO.Text.Trim();
            if (this.drpItem.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpItem.SelectedValue))
            {
                newSESRelatedData.Item = this.drpItem.SelectedValue;
            }
            newSESRelatedData.Material_Group = this.txtMaterial_Group.Text.Trim();
            newSESRelatedData.Purchase_Group = this.txtPurchase_Group.Text.Trim();
            newSESRelatedData.Cost_Element = this.txtCost_Element.Text.Trim();
            newSESRelatedData.Vendor_NO = this.txtVendor_NO.Text.Trim();
            if (this.drpCurrency.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpCurrency.SelectedValue))
            {
                newSESRelatedData.Currency = this.drpCurrency.SelectedValue;
            }
            if (this.drpOriginal_WC.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpOriginal_WC.SelectedValue))
            {
                // Original_WC saves the selected text, not the id. Page_Load and btnCopy_Click map
                // this text back to an id by matching Category.
                newSESRelatedData.Original_WC = this.drpOriginal_WC.SelectedText;
            }
            if (this.drpType.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpType.SelectedValue))
            {
                newSESRelatedData.Type = this.drpType.SelectedValue;
            }
            if (this.drpContract_Admin.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpContract_Admin.SelectedValue))
            {
                newSESRelatedData.Contract_Admin = this.drpContract_Admin.SelectedValue;
            }
            if (this.drpCost_Checker.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpCost_Checker.SelectedValue))
            {
                newSESRelatedData.Cost_Checker = this.drpCost_Checker.SelectedValue;
            }
            if (drpBuyer.SelectedValue != "null" && !string.IsNullOrEmpty(drpBuyer.SelectedValue))
            {
                // The buyer is saved twice: the display text in Buyer and the user id in BuyerId.
                // Page_Load restores the selection from BuyerId only.
                newSESRelatedData.Buyer = this.drpBuyer.SelectedItem.Text.Trim();
                newSESRelatedData.BuyerId = this.drpBuyer.SelectedValue.Trim();
            }
            if (this.drpMain_Coordinator.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpMain_Coordinator.SelectedValue))
            {
                newSESRelatedData.Main_Coordinator = this.drpMain_Coordinator.SelectedValue;
                // This refreshes the applicant box from the coordinator's department code. No
                // applicant field is written to the entity.
                var user = BLL.Sys_UserService.GetUsersByUserId(newSESRelatedData.Main_Coordinator);
                if (user != null)
                {
                    var depart = BLL.DepartService.GetDepartById(user.DepartId);
                    if (depart != null)
                    {
                        this.txtApplicant.Text = depart.DepartCode;
                    }
                }
            }
            if (this.drpUser_Representative.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpUser_Representative.SelectedValue))
            {
                newSESRelatedData.User_Representative = this.drpUser_Representative.SelectedValue;
            }
            // The date boxes go through Funs.GetNewDateTime, and the result is assigned to the
            // nullable date fields.
            newSESRelatedData.Validate_Date = Funs.GetNewDateTime(this.txtValidate_Date.Text.Trim());
            newSESRelatedData.Expire_Date = Funs.GetNewDateTime(this.txtExpire_Date.Text.Trim());
            if (this.drpFCStatus.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpFCStatus.SelectedValue))
            {
                newSESRelatedData.FC_Status = this.drpFCStatus.SelectedValue;
            }
            // Allocation "0" is excluded here, although validation above has already returned for
            // "0".
            if (this.drpAllocation.SelectedValue != "0")
            {
                newSESRelatedData.Allocation = this.drpAllocation.SelectedValue;
            }
            newSESRelatedData.Contract_Person = this.txtContactPerson.Text.Trim();
            newSESRelatedData.Contract_Tel = this.txtContract_Tel.Text.Trim();
            newSESRelatedData.Email = this.txtEMial.Text.Trim();
            newSESRelatedData.MainHead = this.txtMainHead.Text.Trim();
            newSESRelatedData.MainHeadContact = this.txtMainHeadContact.Text.Trim();
            newSESRelatedData.SafetyOfficer = this.txtSafetyOfficer.Text.Trim();
            newSESRelatedData.SafetyOfficerContact = this.txtSafetyOfficerContact.Text.Trim();
            newSESRelatedData.ProjectManager = this.txtProjectManager.Text.Trim();
            newSESRelatedData.ProjectManagerContact = this.txtProjectManagerContact.Text.Trim();

            // The percentage typed on the page becomes a stored fraction: 25 is stored as 0.25,
            // and an empty box stores null.
            decimal? proportion_of_FC_Definition = Funs.GetNewDecimal(this.numProportion_of_FC_Definition.Text.Trim());
            if (proportion_of_FC_Definition != null)
            {
                newSESRelatedData.Proportion_of_FC_Definition = proportion_of_FC_Definition / Convert.ToDecimal(100);
            }
            else
            {
                newSESRelatedData.Proportion_of_FC_Definition = null;
            }
            newSESRelatedData.InitialBudget = Funs.GetNewDecimal(this.txtInitial_Budget.Text.Trim());
            newSESRelatedData.Actual_Budget = Funs.GetNewDecimal(this.txtActual_Budget.Text.Trim());
            newSESRelatedData.Remark = this.txtRemark.Text.Trim();
            if (this.drpDiscispline.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpDiscispline.SelectedValue))
            {
                newSESRelatedData.DisciplineId = this.drpDiscispline.SelectedValue;
            }
            if (this.drpFOTypeId.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpFOTypeId.SelectedValue))
            {
                newSESRelatedData.FOTypeId = this.drpFOTypeId.SelectedValue;
            }
            // DateIn gets the current time on every save, both inserts and updates.
            newSESRelatedData.DateIn = DateTime.Now;
            // ConstRecords is assigned with no empty check. Validation has already rejected
            // "null", and the list is preselected with "N".
            newSESRelatedData.ConstRecords = this.drpConstRecords.SelectedValue;
            if (drpConnectedTransaction.SelectedValue != "null" && !string.IsNullOrEmpty(drpConnectedTransaction.SelectedValue))
            {
                newSESRelatedData.ConnectedTransaction = drpConnectedTransaction.SelectedValue;
            }
            newSESRelatedData.ExceedLimit = Funs.GetNewInt(this.txtNumExceedLimit.Text.Trim());
            // IfExtend stays null when "0" is selected; otherwise it is true only for the value
            // "True".
            if (this.drpIfExtend.SelectedValue != "0")
            {
                newSESRelatedData.IfExtend = this.drpIfExtend.SelectedValue == "True" ? true : false;
            }
            // PreviousFO is saved whatever the enabled state of its box. Switching IfExtend clears
            // the box, so a record switched to False saves an empty string.
            newSESRelatedData.PreviousFO = this.txtPreviousFO.Text.Trim();
            newSESRelatedData.InitialAllocation = Funs.GetNewDecimal(this.txtInitialAllocation.Text.Trim());

            // Whether this is an update or an insert depends only on the query-string id, not on
            // any copy done on the page.
            if (!string.IsNullOrEmpty(id))
            {
                // Convert.ToInt32 expects the id parameter to be an integer string; the record
                // lookup in Page_Load used the same id as a string.
                newSESRelatedData.ID = Convert.ToInt32(id);
                newSESRelatedData.ModifyDate = DateTime.Now;
                newSESRelatedData.ModifyPerson = this.CurrUser.UserId;
                BLL.SESRelatedDataService.UpdateSESRelatedData(newSESRelatedData);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify FC List!");
                this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // Create fields are filled only on insert. On update they are not set on the new
                // entity.
                newSESRelatedData.CreateDate = DateTime.Now;
                newSESRelatedData.CreatePerson = this.CurrUser.UserId;
                BLL.SESRelatedDataService.AddSESRelatedData(newSESRelatedData);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add FC List!");
                this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // After saving, the window is hidden with a postback to its parent, so the parent page
            // can refresh. The earlier return paths keep the window open.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Uses the same menu id as the server-side check in btnSave_Click, so the visible
            // button and the save permission come from one button list.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "1F13D624-91E5-42FD-95F2-E77F0AF7B744");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    btnSave.Hidden = false;
                }
            }
        }
        #endregion
        
        #region 项目承包商 Change
        /// <summary>
        /// 项目承包商 Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpContractor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The vendor number is cleared first, so it stays empty when no contractor is chosen
            // or the contractor is not found.
            this.txtVendor_NO.Text = string.Empty;
            if (this.drpContractor.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpContractor.SelectedValue))
            {
                var contractor = ContractorService.GetContractorById(this.drpContractor.SelectedValue);
                if (contractor != null)
                {
                    this.txtVendor_NO.Text = contractor.VendorNumber;
                }
            }
        }
        #endregion

        #region 主协调人 Change
        /// <summary>
        /// 主协调人 Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpMain_Coordinator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every path that finds no user or department id sets the applicant box to an empty
            // string.
            if (this.drpMain_Coordinator.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpMain_Coordinator.SelectedValue))
            {
                var t = Sys_UserService.GetUsersByUserId(this.drpMain_Coordinator.SelectedValue);
                if (t != null)
                {
                    if (!string.IsNullOrEmpty(t.DepartId))
                    {
                        // This handler shows the department name, while Page_Load and
                        // btnCopy_Click show the department code.
                        this.txtApplicant.Text = DepartService.GetDepartNameById(t.DepartId);
                    }
                    else
                    {
                        this.txtApplicant.Text = string.Empty;
                    }
                }
                else
                {
                    this.txtApplicant.Text = string.Empty;
                }
            }
            else
            {
                this.txtApplicant.Text = string.Empty;
            }
        }
        #endregion

        #region Expiry Date 的Changed
        /// <summary>
        /// Expiry Date 的Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtExpire_Date_TextChanged(object sender, EventArgs e)
        {
            // Stays empty unless a CPT list row exists for the current FO number; only the value
            // "Y" moves an expired contract to "Closed".
            string last_PaymentStr = string.Empty;
            if (this.txtFO_NO.Text.Trim() != string.Empty)
            {
                // When several CPT rows share the contract number, only the first row's
                // Last_Payment is used.
                var cptList = from x in Funs.DB.CPTList where x.Contract_No == txtFO_NO.Text.Trim() select x;
                if (cptList.Count() > 0)
                {
                    last_PaymentStr = cptList.FirstOrDefault().Last_Payment;
                }
            }
            // An empty expiry date leaves the status unchanged. A non-empty value must parse as a
            // date, because Convert.ToDateTime throws on text it cannot read.
            if (!string.IsNullOrEmpty(this.txtExpire_Date.Text.Trim()))
            {
                DateTime dt = Convert.ToDateTime(this.txtExpire_Date.Text.Trim());
                // Today's date is built by round-tripping DateTime.Now through ToShortDateString,
                // so it has no time part and this branch compares whole dates.
                if (dt >= Convert.ToDateTime(DateTime.Now.ToShortDateString()))
                {
                    // An expiry from today up to six months ahead gives "Expired Soon" and
                    // returns. For example, with expiry three months out, dt minus six months is
                    // before today.
                    if (dt.AddMonths(-6) <= Convert.ToDateTime(DateTime.Now.ToShortDateString()))
                    {
                        this.drpFCStatus.SelectedValue = "Expired Soon";
                        return;
                    }
                }
                // This compares with the full current time, so an expiry earlier than today is
                // past it. An expiry of exactly today already returned above as Expired Soon.
                if (dt < Convert.ToDateTime(DateTime.Now))
                {
                    this.drpFCStatus.SelectedValue = "Expired";
                    // An expired contract whose CPT row has Last_Payment "Y" ends as "Closed";
                    // otherwise it stays "Expired".
                    if (last_PaymentStr == "Y")
                    {
                        this.drpFCStatus.SelectedValue = "Closed";
                        return;
                    }
                }
                else if (dt >= Convert.ToDateTime(DateTime.Now))
                {
                    // Reached only when the expiry is more than six months away, for example eight
                    // months out, because every nearer future date returned above.
                    this.drpFCStatus.SelectedValue = "Valid";
                }
            }
        }
        #endregion

        #region 是否有延期 Change
        /// <summary>
        /// 是否有延期 Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpIfExtend_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous FO is cleared on every change, including a switch back to True, so a
            // prior value has to be typed again.
            this.txtPreviousFO.Text = string.Empty;
            // Choosing "0" leaves the box's enabled state as it was; only "True" or "False" change
            // it.
            if (this.drpIfExtend.SelectedValue != "0")
            {
                if (this.drpIfExtend.SelectedValue == "True")
                {
                    this.txtPreviousFO.Enabled = true;
                }
                else
                {
                    this.txtPreviousFO.Enabled = false;
                }
            }
        }
        #endregion

        #region FO估值 Change
        /// <summary>
        /// FO估值 Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtInitial_Budget_TextChanged(object sender, EventArgs e)
        {
            // Typing an initial budget overwrites the actual budget with the same text. Clearing
            // the initial budget leaves the actual budget as it was.
            if (!string.IsNullOrEmpty(this.txtInitial_Budget.Text.Trim()))
            {
                this.txtActual_Budget.Text = this.txtInitial_Budget.Text.Trim();
            }
        }
        #endregion
        
        #region 工程量分配是否Change
        /// <summary>
        /// 工程量分配是否Change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpAllocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change clears the percentage. Choosing Y leaves it empty so save requires a
            // value between 0 and 100.
            this.numProportion_of_FC_Definition.Text = string.Empty;
            if (this.drpAllocation.SelectedValue == "N")
            {
                // Choosing N sets the volume allocation to 100 percent, which save stores as the
                // fraction 1. Save's 0-to-100 check applies only to Y.
                this.numProportion_of_FC_Definition.Text = "100";
            }
        }
        #endregion
    }
}
