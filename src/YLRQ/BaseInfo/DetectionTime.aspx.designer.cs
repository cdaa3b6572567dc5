namespace FineUIPro.Web.YLRQ.BaseInfo
{
    public partial class DetectionTime
    {
        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtsDetectionTime;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.HiddenField hfFormID;

        protected global::FineUIPro.TextBox txtDetectionTime;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Button btnDelete;
    }
}
