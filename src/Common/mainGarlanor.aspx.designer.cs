namespace FineUIPro.Web.common
{
    public partial class mainGarlanor
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtProjectCode;

        protected global::FineUIPro.TextBox txtProjectName;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Panel Panel7;

        protected global::FineUIPro.Grid GridBatch;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpProject;

        protected global::FineUIPro.CheckBox cbIsReportFeedback;

        protected global::FineUIPro.Button btnSelect2;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Panel Panel8;

        protected global::FineUIPro.Label Label5;

        protected global::FineUIPro.Window Window1;
    }
}
