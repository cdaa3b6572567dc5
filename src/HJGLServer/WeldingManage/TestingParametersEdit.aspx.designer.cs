namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class TestingParametersEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.TextBox txtWeldSpecification;
        protected global::FineUIPro.DropDownList drpSTE_ID;
        protected global::FineUIPro.TextBox txtTestingTime;
        protected global::FineUIPro.DropDownList drpIsHot;
        protected global::FineUIPro.TextBox txtImageQualityModel;
        protected global::FineUIPro.TextBox txtWireDiameterCode;
        protected global::FineUIPro.DropDownList drpTestingEquipment;
        protected global::FineUIPro.TextBox txtFilmModel;
        protected global::FineUIPro.TextBox txtIntensifyingWay;
        protected global::FineUIPro.TextBox txtTubeVoltage;
        protected global::FineUIPro.TextBox txtSourceActivity;
        protected global::FineUIPro.TextBox txtExposureTime;
        protected global::FineUIPro.TextBox txtTransilluminationMode;
        protected global::FineUIPro.TextBox txtFocalLength;
        protected global::FineUIPro.NumberBox txtTransilluminationNum;
        protected global::FineUIPro.NumberBox txtEffectiveLength;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
