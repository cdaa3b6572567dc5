namespace FineUIPro.Web.common.BaseInfo
{
    public partial class AudiFlowEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.NumberBox txtAudiFlowStep;

        protected global::FineUIPro.TextBox txtAuditFlowName;

        protected global::FineUIPro.DropDownBox DropDownBox1;

        protected global::FineUIPro.SimpleForm SimpleForm2;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.CheckBoxList RadioButtonList1;

        protected global::FineUIPro.CheckBox IsFlowEnd;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
