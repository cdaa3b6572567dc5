/*
 * Edits the FC_List record that belongs to one SES related-data row, with the two linked by FO
 * number. On first load the ID query parameter selects the SES row. If an FC_List record with that
 * FO number is found, its fields fill the form and its id is kept in view state. Otherwise the
 * form is prefilled from the SES row and no id is kept. btnSave_Click builds a whole FC_List from
 * the form, then updates it when the view-state id is set or inserts it under a new id. Save
 * becomes visible when the user's button list for the same menu as FCList contains "Save".
 */
using BLL;
using System;
using System.Linq;

namespace FineUIPro.Web.SES
{
    public partial class FCListEdit : PageBase
    {
        #region
        /// <summary>
        /// Kept in ViewState so it survives the postback to btnSave_Click; it stays null when no
        /// FC_List matched on load, which sends the save down the insert path.
        /// </summary>
        public string FCListId
        {
            get
            {
                return (string)ViewState["FCListId"];
            }
            set
            {
                ViewState["FCListId"] = value;
            }
        }
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Closing hides the popup on the client; FCList rebinds in its own close handler.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.GetButtonPower();
                // ID is the SES row id passed by FCList, not an FC_List id.
                string ID = Request.Params["ID"];
                if (!string.IsNullOrEmpty(ID))
                {
                    var SesRelatedData = SESRelatedDataService.GetSESRelatedDataById(ID);
                    if (SesRelatedData != null)
                    {
                        // The FC_List lookup uses the SES row's FO number rather than the row id,
                        // so the FO number is the only link between the two records.
                        var FCData = FCListService.GetFCListDataByFoNo(SesRelatedData.FO_NO);
                        if (FCData != null)
                        {
                            // Setting the id here is what makes a later save update this record
                            // instead of inserting another.
                            this.FCListId = FCData.FCListId;
                            this.txtNo.Text = FCData.No;
                            this.txtContract_Title.Text = FCData.ContractTitle;
                            this.txtFO_NO.Text = FCData.FO_No;
                            this.txtContractor.Text = FCData.Contractor;
                            this.txtContract_Admin.Text = FCData.Contract_Admin;
                            this.txtCost_Checker.Text = FCData.Cost_Checker;
                            this.txtBuyer.Text = FCData.Buyer;
                            this.txtMain_Coordinator.Text = FCData.Main_Coordinator;
                            this.txtPricing_Scheme.Text = FCData.Pricing_Scheme;
                            this.txtItem.Text = FCData.Item;
                            this.txtMaterial_Group.Text = FCData.Material_Group;
                            this.txtPurchase_Group.Text = FCData.Purchase_Group;
                            this.txtCost_Element.Text = FCData.Cost_Element;
                            this.txtVendor_NO.Text = FCData.Vendor_No;
                            this.txtCurrency.Text = FCData.Currency;
                            // Form box names and FC_List fields differ in places: txtOriginal_WC
                            // maps to OriginalW, txtContract_Person to Contact_Person,
                            // txtContract_Tel to Tel and txtProportion_of_FC_Definition to
                            // FC_Definition; btnSave_Click uses the same pairing.
                            this.txtOriginal_WC.Text = FCData.OriginalW;
                            this.txtType.Text = FCData.Type;
                            this.txtUser_Representative.Text = FCData.User_Representative;
                            this.txtApplicant.Text = FCData.Applicant;
                            // Null dates leave the pickers empty; set dates are shown as
                            // year-month-day.
                            if (FCData.Validate_Date != null)
                                this.txtValidate_Date.Text = string.Format("{0:yyyy-MM-dd}", FCData.Validate_Date);
                            if (FCData.Expire_Date != null)
                                this.txtExpire_Date.Text = string.Format("{0:yyyy-MM-dd}", FCData.Expire_Date);
                            this.txtFC_Status.Text = FCData.FC_Status;
                            this.txtContract_Person.Text = FCData.Contact_Person;
                            this.txtContract_Tel.Text = FCData.Tel;
                            // Budgets are shown with the default number-to-text conversion; null
                            // leaves the box empty.
                            if (FCData.Total_Budget != null)
                                this.txtTotal_Budget.Text = FCData.Total_Budget.ToString();
                            this.txtProportion_of_FC_Definition.Text = FCData.FC_Definition;
                            if (FCData.Actual_Budget != null)
                                this.txtActual_Budget.Text = FCData.Actual_Budget.ToString();
                            this.txtKey_Contractor.Text = FCData.Key_Contractor;
                            if (FCData.First_Meeting != null)
                                this.txtFirst_Meeting.Text = string.Format("{0:yyyy-MM-dd}", FCData.First_Meeting);
                            if (FCData.Second_Meeting != null)
                                this.txtSecond_Meeting.Text = string.Format("{0:yyyy-MM-dd}", FCData.Second_Meeting);
                            if (FCData.Third_Meeting != null)
                                this.txtThird_Meeting.Text = string.Format("{0:yyyy-MM-dd}", FCData.Third_Meeting);
                            if (FCData.Fourth_Meeting != null)
                                this.txtFourth_Meeting.Text = string.Format("{0:yyyy-MM-dd}", FCData.Fourth_Meeting);
                        }
                        else
                        {
                            // Fallback when no FC_List matches: the SES row supplies the shared
                            // fields, while txtNo, txtCost_Checker, txtKey_Contractor and the four
                            // meeting dates stay empty, and FCListId stays null.
                            this.txtContract_Title.Text = SesRelatedData.Contract_Title;
                            this.txtFO_NO.Text = SesRelatedData.FO_NO;
                            this.txtContractor.Text = SesRelatedData.Contractor;
                            this.txtContract_Admin.Text = SesRelatedData.Contract_Admin;
                            this.txtBuyer.Text = SesRelatedData.Buyer;
                            this.txtMain_Coordinator.Text = SesRelatedData.Main_Coordinator;
                            this.txtPricing_Scheme.Text = SesRelatedData.Pricing_Scheme;
                            this.txtItem.Text = SesRelatedData.Item;
                            this.txtMaterial_Group.Text = SesRelatedData.Material_Group;
                            this.txtPurchase_Group.Text = SesRelatedData.Purchase_Group;
                            this.txtCost_Element.Text = SesRelatedData.Cost_Element;
                            this.txtVendor_NO.Text = SesRelatedData.Vendor_NO;
                            this.txtCurrency.Text = SesRelatedData.Currency;
                            this.txtOriginal_WC.Text = SesRelatedData.Original_WC;
                            this.txtType.Text = SesRelatedData.Type;
                            this.txtUser_Representative.Text = SesRelatedData.User_Representative;
                            this.txtApplicant.Text = SesRelatedData.Applicant;
                            if (SesRelatedData.Validate_Date != null)
                                this.txtValidate_Date.Text = string.Format("{0:yyyy-MM-dd}", SesRelatedData.Validate_Date);
                            if (SesRelatedData.Expire_Date != null)
                                this.txtExpire_Date.Text = string.Format("{0:yyyy-MM-dd}", SesRelatedData.Expire_Date);
                            this.txtFC_Status.Text = SesRelatedData.FC_Status;
                            this.txtContract_Person.Text = SesRelatedData.Contract_Person;
                            this.txtContract_Tel.Text = SesRelatedData.Contract_Tel;
                            if (SesRelatedData.Total_Budget != null)
                                this.txtTotal_Budget.Text = SesRelatedData.Total_Budget.ToString();
                            // On the SES row this proportion is a nullable number, turned into
                            // text here, while FC_List keeps FC_Definition as text; null shows as
                            // empty.
                            this.txtProportion_of_FC_Definition.Text = SesRelatedData.Proportion_of_FC_Definition != null ? SesRelatedData.Proportion_of_FC_Definition.Value.ToString() : "";
                            if (SesRelatedData.Actual_Budget != null)
                                this.txtActual_Budget.Text = SesRelatedData.Actual_Budget.ToString();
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
            // The record is built only from the form, so fields prefilled from the SES row are
            // copied into FC_List as shown, including any the user edited.
            Model.FC_List newFC = new Model.FC_List();
            newFC.No = this.txtNo.Text.Trim();
            newFC.ContractTitle = this.txtContract_Title.Text.Trim();
            newFC.Contractor = this.txtContractor.Text.Trim();
            newFC.FO_No = this.txtFO_NO.Text.Trim();
            newFC.Contract_Admin = this.txtContract_Admin.Text.Trim();
            newFC.Cost_Checker = this.txtCost_Checker.Text.Trim();
            newFC.Buyer = this.txtBuyer.Text.Trim();
            newFC.Main_Coordinator = this.txtMain_Coordinator.Text.Trim();
            newFC.Pricing_Scheme = this.txtPricing_Scheme.Text.Trim();
            newFC.Item = this.txtItem.Text.Trim();
            newFC.Material_Group = this.txtMaterial_Group.Text.Trim();
            newFC.Purchase_Group = this.txtPurchase_Group.Text.Trim();
            newFC.Cost_Element = this.txtCost_Element.Text.Trim();
            newFC.Vendor_No = this.txtVendor_NO.Text.Trim();
            newFC.Currency = this.txtCurrency.Text.Trim();
            newFC.OriginalW = this.txtOriginal_WC.Text.Trim();
            newFC.Type = this.txtType.Text.Trim();
            newFC.User_Representative = this.txtUser_Representative.Text.Trim();
            newFC.Applicant = this.txtApplicant.Text.Trim();
            // Empty date boxes go through GetNewDateTime, and the four meeting dates below are
            // handled the same way.
            newFC.Validate_Date = BLL.Funs.GetNewDateTime(this.txtValidate_Date.Text.Trim());
            newFC.Expire_Date = BLL.Funs.GetNewDateTime(this.txtExpire_Date.Text.Trim());
            newFC.FC_Status = this.txtFC_Status.Text.Trim();
            newFC.Contact_Person = this.txtContract_Person.Text.Trim();
            newFC.Tel = this.txtContract_Tel.Text.Trim();
            // Both budgets go through GetNewDecimal, unlike the contract price on
            // CTSalesContractsEdit, which uses GetNewDecimalOrZero.
            newFC.Total_Budget = BLL.Funs.GetNewDecimal(this.txtTotal_Budget.Text.Trim());
            // FC_Definition is stored as the trimmed text as typed, with no numeric conversion.
            newFC.FC_Definition = this.txtProportion_of_FC_Definition.Text.Trim();
            newFC.Actual_Budget = BLL.Funs.GetNewDecimal(this.txtActual_Budget.Text.Trim());
            newFC.Key_Contractor = this.txtKey_Contractor.Text.Trim();
            newFC.First_Meeting = BLL.Funs.GetNewDateTime(this.txtFirst_Meeting.Text.Trim());
            newFC.Second_Meeting = BLL.Funs.GetNewDateTime(this.txtSecond_Meeting.Text.Trim());
            newFC.Third_Meeting = BLL.Funs.GetNewDateTime(this.txtThird_Meeting.Text.Trim());
            newFC.Fourth_Meeting = BLL.Funs.GetNewDateTime(this.txtFourth_Meeting.Text.Trim());
            
            // The view-state id, not the query string, picks update versus insert.
            if (!string.IsNullOrEmpty(FCListId))
            {
                newFC.FCListId = FCListId;
                BLL.FCListService.UpdateFCList(newFC);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Modify FC List!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                // A record inserted here carries the FO number from txtFO_NO, the value that the
                // load step matches on when this SES row is opened again.
                newFC.FCListId = SQLHelper.GetNewID(typeof(Model.FC_List));
                BLL.FCListService.AddFCList(newFC);

                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Add FC List!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            // Hides this popup and posts back to FCList, whose close handler rebinds the grid.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Uses the same menu id as FCList, but looks for "Save" rather than "Modify".
            var buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "0AA3C45B-D742-4710-8F97-D5D5F453AC69");
            if (buttonList.Count() > 0)
            {
                // An empty list, or one without "Save", leaves the button as it is.
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }

        }
        #endregion
    }
}
