namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class ProcedureImageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtImageContent;

        protected global::FineUIPro.DropDownList drpWeldingMethod;

        protected global::FineUIPro.NumberBox txtThikness;

        protected global::FineUIPro.DropDownList drpJOTYID;

        protected global::FineUIPro.DropDownList drpJSTID;

        protected global::FineUIPro.FileUpload fuAttachUrl;

        protected global::FineUIPro.Label lbAttachUrl;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnUpFile;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnSee;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;
    }
}
