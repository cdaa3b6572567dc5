namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcessCardFinalFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpSTE_ID1;

        protected global::FineUIPro.TextBox txtSpecifications;

        protected global::FineUIPro.DropDownList drpWeldingMethodId;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;
    }
}
