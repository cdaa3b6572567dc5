namespace FineUIPro.Web.YLRQ.BaseInfo
{
    public partial class PV_Testing
    {
        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.HiddenField hfFormID;

        protected global::FineUIPro.DropDownList ddlmethodNdt;

        protected global::FineUIPro.DropDownList ddlmethodNdtr;

        protected global::FineUIPro.DropDownList ddlmethodLevel;

        protected global::FineUIPro.DropDownList ddlmethodTestStandard;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Button btnDelete;
    }
}
