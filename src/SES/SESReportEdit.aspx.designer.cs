namespace FineUIPro.Web.SES {
    
    
    public partial class SESReportEdit {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// PageManager1 控件。
        /// </summary>
        protected global::FineUIPro.PageManager PageManager1;
        
        /// <summary>
        /// SimpleForm1 控件。
        /// </summary>
        protected global::FineUIPro.Form SimpleForm1;
        
        /// <summary>
        /// txtSES_No 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtSES_No;
        
        /// <summary>
        /// txtShort_Descrption 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtShort_Descrption;
        
        /// <summary>
        /// txtStart_Date 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtStart_Date;
        
        /// <summary>
        /// txtEnd_Date 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtEnd_Date;
        
        /// <summary>
        /// txtCreated_by 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtCreated_by;
        
        /// <summary>
        /// txtCreated_on 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtCreated_on;
        
        /// <summary>
        /// txtTECO_Date 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtTECO_Date;
        
        /// <summary>
        /// txtTECO_Format 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtTECO_Format;
        
        /// <summary>
        /// txtRequisitioner 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtRequisitioner;
        
        /// <summary>
        /// txtFO 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtFO;
        
        /// <summary>
        /// txtItem 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtItem;
        
        /// <summary>
        /// txtVendor_Name 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtVendor_Name;
        
        /// <summary>
        /// txtDiscipline 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtDiscipline;
        
        /// <summary>
        /// txtSSR_budget 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtSSR_budget;
        
        /// <summary>
        /// txtCurrency 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtCurrency;
        
        /// <summary>
        /// txtContractor_quotation 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtContractor_quotation;
        
        /// <summary>
        /// txtSSR_Actual_cost 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtSSR_Actual_cost;
        
        /// <summary>
        /// txtCost_checker 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtCost_checker;
        
        /// <summary>
        /// txtTax_rate 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtTax_rate;
        
        /// <summary>
        /// txtChanged_by 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtChanged_by;
        
        /// <summary>
        /// txtDeviation 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtDeviation;
        
        /// <summary>
        /// txtDeviation_Percentage 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtDeviation_Percentage;
        
        /// <summary>
        /// txtOverrun 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtOverrun;
        
        /// <summary>
        /// txtLong_text 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtLong_text;
        
        /// <summary>
        /// txtWork_Order 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtWork_Order;
        
        /// <summary>
        /// txtFunction_location 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtFunction_location;
        
        /// <summary>
        /// txtMain_work_center 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtMain_work_center;
        
        /// <summary>
        /// txtWork_Center 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtWork_Center;
        
        /// <summary>
        /// txtCost_center 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtCost_center;
        
        /// <summary>
        /// txtWBS 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtWBS;
        
        /// <summary>
        /// txtNetwork 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtNetwork;
        
        /// <summary>
        /// txtTODAY 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtTODAY;
        
        /// <summary>
        /// txtClaim_sheets_receive 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtClaim_sheets_receive;
        
        /// <summary>
        /// txtCS_REC_Format 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtCS_REC_Format;
        
        /// <summary>
        /// txtNo_SUBM_To_today 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtNo_SUBM_To_today;
        
        /// <summary>
        /// txtContractor_duration 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtContractor_duration;
        
        /// <summary>
        /// txtEngineer_confirmed_o 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtEngineer_confirmed_o;
        
        /// <summary>
        /// txtENG_CONF_Format 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtENG_CONF_Format;
        
        /// <summary>
        /// txtNo_BoQ_CONF_to_today 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtNo_BoQ_CONF_to_today;
        
        /// <summary>
        /// txtBoQ_confirmation_dur 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtBoQ_confirmation_dur;
        
        /// <summary>
        /// txtSES_Confirmed_on 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtSES_Confirmed_on;
        
        /// <summary>
        /// txtSES_CONF_Format 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtSES_CONF_Format;
        
        /// <summary>
        /// txtNo_SES_to_today 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtNo_SES_to_today;
        
        /// <summary>
        /// txtSettlement_duration 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtSettlement_duration;
        
        /// <summary>
        /// txtInvoiced_on 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtInvoiced_on;
        
        /// <summary>
        /// txtInvoice_duration 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtInvoice_duration;
        
        /// <summary>
        /// txtPayment_made_on 控件。
        /// </summary>
        protected global::FineUIPro.DatePicker txtPayment_made_on;
        
        /// <summary>
        /// txtPayment_duration 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtPayment_duration;
        
        /// <summary>
        /// txtAccepted 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtAccepted;
        
        /// <summary>
        /// txtDeleted 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtDeleted;
        
        /// <summary>
        /// txtBlocked 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtBlocked;
        
        /// <summary>
        /// txtRemark 控件。
        /// </summary>
        protected global::FineUIPro.TextArea txtRemark;
        
        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;
        
        /// <summary>
        /// btnSave 控件。
        /// </summary>
        protected global::FineUIPro.Button btnSave;
        
        /// <summary>
        /// btnClose 控件。
        /// </summary>
        protected global::FineUIPro.Button btnClose;
    }
}
