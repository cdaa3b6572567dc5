namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class RemakeReasonEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.SimpleForm SimpleForm1;

        protected global::FineUIPro.Form Form9;

        protected global::FineUIPro.GroupPanel GroupPanel1;

        protected global::FineUIPro.ContentPanel ContentPanel1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.CheckBox cbkTypeNum_Error;

        protected global::FineUIPro.CheckBox cbkTypeNum_Defect;

        protected global::FineUIPro.CheckBox cbkTypeNum_Position;

        protected global::FineUIPro.CheckBox cbkTypeNum_Displacement;

        protected global::FineUIPro.GroupPanel GroupPanel2;

        protected global::FineUIPro.ContentPanel ContentPanel2;

        protected global::FineUIPro.Form Form3;

        protected global::FineUIPro.CheckBox cbkImageQualityMeter_Error;

        protected global::FineUIPro.CheckBox cbkImageQualityMeter_Defect;

        protected global::FineUIPro.GroupPanel GroupPanel3;

        protected global::FineUIPro.ContentPanel ContentPanel3;

        protected global::FineUIPro.Form Form4;

        protected global::FineUIPro.CheckBox cbkRayField_Tilt;

        protected global::FineUIPro.CheckBox cbkRayField_Whitehead;

        protected global::FineUIPro.CheckBox cbkRayField_FocalLengthSmall;

        protected global::FineUIPro.Label Label3;

        protected global::FineUIPro.GroupPanel GroupPanel4;

        protected global::FineUIPro.ContentPanel ContentPanel4;

        protected global::FineUIPro.Form Form5;

        protected global::FineUIPro.CheckBox cbkBlackness_TooHigh;

        protected global::FineUIPro.CheckBox cbkBlackness_TooLow;

        protected global::FineUIPro.GroupPanel GroupPanel5;

        protected global::FineUIPro.ContentPanel ContentPanel5;

        protected global::FineUIPro.Form Form6;

        protected global::FineUIPro.CheckBox cbkEllipticalOpening_TooMuch;

        protected global::FineUIPro.CheckBox cbkEllipticalOpening_TooSmall;

        protected global::FineUIPro.Label Label6;

        protected global::FineUIPro.Label Label7;

        protected global::FineUIPro.GroupPanel GroupPanel6;

        protected global::FineUIPro.ContentPanel ContentPanel6;

        protected global::FineUIPro.Form Form7;

        protected global::FineUIPro.CheckBox cbkPseudoDefects_Obstacles;

        protected global::FineUIPro.CheckBox cbkPseudoDefects_Mark;

        protected global::FineUIPro.GroupPanel GroupPanel7;

        protected global::FineUIPro.ContentPanel ContentPanel7;

        protected global::FineUIPro.Form Form10;

        protected global::FineUIPro.CheckBox cbkNegativeOffset;

        protected global::FineUIPro.CheckBox cbkGhosting;

        protected global::FineUIPro.CheckBox cbkLocationIsNot;

        protected global::FineUIPro.CheckBox cbkBackScattering;

        protected global::FineUIPro.GroupPanel GroupPanel8;

        protected global::FineUIPro.ContentPanel ContentPanel8;

        protected global::FineUIPro.Form Form11;

        protected global::FineUIPro.CheckBox cbkFilmSensitizingScreen;

        protected global::FineUIPro.CheckBox cbkWashPiece;
    }
}
