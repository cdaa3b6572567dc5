namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Defect
    {
        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtDefectName;

        protected global::FineUIPro.TextBox txtDefectEngName;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
