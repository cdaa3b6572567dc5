namespace FineUIPro.Web.HJGL.DataIn
{
    public partial class DataInEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.TextArea lbErrCout;

        protected global::FineUIPro.TextBox txtValue1;

        protected global::FineUIPro.TextBox txtValue2;

        protected global::FineUIPro.TextBox txtValue3;

        protected global::FineUIPro.TextBox txtValue4;

        protected global::FineUIPro.TextBox txtValue5;

        protected global::FineUIPro.TextBox txtValue6;

        protected global::FineUIPro.TextBox txtValue7;

        protected global::FineUIPro.TextBox txtValue8;

        protected global::FineUIPro.TextBox txtValue9;

        protected global::FineUIPro.TextBox txtValue10;

        protected global::FineUIPro.TextBox txtValue11;

        protected global::FineUIPro.TextBox txtValue12;

        protected global::FineUIPro.TextBox txtValue13;

        protected global::FineUIPro.TextBox txtValue14;

        protected global::FineUIPro.TextBox txtValue15;

        protected global::FineUIPro.TextBox txtValue16;

        protected global::FineUIPro.TextBox txtValue17;

        protected global::FineUIPro.TextBox txtValue18;

        protected global::FineUIPro.TextBox txtValue19;

        protected global::FineUIPro.TextBox txtValue20;

        protected global::FineUIPro.TextBox txtValue21;

        protected global::FineUIPro.TextBox txtValue22;

        protected global::FineUIPro.TextBox txtValue23;

        protected global::FineUIPro.TextBox txtValue24;

        protected global::FineUIPro.TextBox txtValue25;

        protected global::FineUIPro.TextBox txtValue26;

        protected global::FineUIPro.TextBox txtValue27;

        protected global::FineUIPro.TextBox txtValue28;

        protected global::FineUIPro.TextBox txtValue29;

        protected global::FineUIPro.TextBox txtValue30;

        protected global::FineUIPro.TextBox txtValue31;

        protected global::FineUIPro.TextBox txtValue32;

        protected global::FineUIPro.TextBox txtValue33;

        protected global::FineUIPro.TextBox txtValue34;

        protected global::FineUIPro.TextBox txtValue35;
    }
}
