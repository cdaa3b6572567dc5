namespace FineUIPro.Web.common
{
    public partial class ShowPerson
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownBox DropDownBox1;

        protected global::FineUIPro.SimpleForm SimpleForm2;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.CheckBoxList RadioButtonList1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;
    }
}
