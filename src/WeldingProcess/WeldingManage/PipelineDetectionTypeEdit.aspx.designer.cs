namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineDetectionTypeEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpWeldType;

        protected global::FineUIPro.DropDownList drpDetectionType;

        protected global::FineUIPro.DropDownList drpDetectionRate;

        protected global::FineUIPro.NumberBox txtMinDia;

        protected global::FineUIPro.NumberBox txtMaxDia;

        protected global::FineUIPro.NumberBox txtMinThickness;

        protected global::FineUIPro.NumberBox txtMaxThickness;

        protected global::FineUIPro.DropDownList drpAcceptLevel;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
