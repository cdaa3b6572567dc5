namespace FineUIPro.Web.Design
{
    public partial class OtherDesignInput
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.TextBox txtDesignInputChName;

        protected global::FineUIPro.TextBox txtDesignInputEnName;

        protected global::FineUIPro.TextBox txtDesignInputNo;

        protected global::FineUIPro.DropDownList drpIssuedDiscipline;

        protected global::FineUIPro.DropDownList drpReceivedDiscipline;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
