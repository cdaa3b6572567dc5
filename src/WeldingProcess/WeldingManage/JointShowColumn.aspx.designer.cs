namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointShowColumn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.CheckBox ckAll;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.CheckBoxList cblColumn;
    }
}
