namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassDetailView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtPipingClass;

        protected global::FineUIPro.TextBox txtWeldTypeCode;

        protected global::FineUIPro.TextBox txtDetectionTypeCode;

        protected global::FineUIPro.TextBox txtDetectionRateCode;

        protected global::FineUIPro.NumberBox txtSizeMin;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.NumberBox txtSizeMax;

        protected global::FineUIPro.NumberBox txtThicknessMin;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.NumberBox txtThicknessMax;

        protected global::FineUIPro.TextBox txtAcceptLevel;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.HiddenField hdPipingClassId;

        protected global::FineUIPro.Button btnClose;
    }
}
