namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineManage
    {
        protected global::FineUIPro.TextBox txtWorkArea;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.TextBox txtPipelineCode;
        protected global::FineUIPro.TextBox txtSingleNumber;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
    }
}
