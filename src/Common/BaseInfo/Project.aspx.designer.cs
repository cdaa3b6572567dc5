namespace FineUIPro.Web.common.BaseInfo
{
    public partial class Project
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.RadioButtonList rblProjectSoft;
        protected global::FineUIPro.RadioButtonList rbIsClosed;
        protected global::FineUIPro.DropDownList drpCreateMan;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window3;
    }
}
