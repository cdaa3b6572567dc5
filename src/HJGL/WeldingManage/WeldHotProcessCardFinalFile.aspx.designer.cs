namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldHotProcessCardFinalFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtHpcCode;

        protected global::FineUIPro.DropDownList drpUnitId;

        protected global::FineUIPro.DropDownList drpHpcId;

        protected global::FineUIPro.DropDownList drpguandaocz;

        protected global::FineUIPro.TextBox txtbzPerson;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;
    }
}
