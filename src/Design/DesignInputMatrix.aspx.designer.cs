namespace FineUIPro.Web.Design
{
    public partial class DesignInputMatrix
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.DropDownBox DropDownBox1;

        protected global::FineUIPro.SimpleForm SimpleForm2;

        protected global::FineUIPro.CheckBoxList cblDiscipline;
    }
}
