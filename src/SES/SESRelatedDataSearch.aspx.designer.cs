namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpConstRecords;

        protected global::FineUIPro.TextBox txtFoNo;

        protected global::FineUIPro.DropDownList drpFoType;

        protected global::FineUIPro.DropDownList drpDiscipline;

        protected global::FineUIPro.DropDownList drpContractor;

        protected global::FineUIPro.DropDownList drpContractAdmin;

        protected global::FineUIPro.DropDownList drpBuyer;

        protected global::FineUIPro.DropDownList drpMainCoord;

        protected global::FineUIPro.DropDownList drpMCDepartment;

        protected global::FineUIPro.DropDownList drpFCStatus;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnReset;

        protected global::FineUIPro.Button btnSure;
    }
}
