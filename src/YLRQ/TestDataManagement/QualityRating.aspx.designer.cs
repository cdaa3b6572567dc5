namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRating
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpEquipment;
        protected global::FineUIPro.TextBox txtShootMan;
        protected global::FineUIPro.DatePicker txtShootDate;
        protected global::FineUIPro.RadioButtonList rblIsFilm;
        protected global::FineUIPro.DropDownList drpJointNo;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.TextBox txtLevel;
        protected global::FineUIPro.TextBox txtFilmNum;
        protected global::FineUIPro.TextBox txtRepairTag;
        protected global::FineUIPro.NumberBox txtDetectLength;
        protected global::FineUIPro.TextBox txtPeakAmplitude;
        protected global::FineUIPro.TextBox txtDefectNature;
        protected global::FineUIPro.TextBox txtDefectRation;
        protected global::FineUIPro.TextBox txtDefectLocation;
        protected global::FineUIPro.NumberBox txtDefectSize;
        protected global::FineUIPro.NumberBox txtDefectLength;
        protected global::FineUIPro.NumberBox txtDepthDefect;
        protected global::FineUIPro.NumberBox txtDefectHeight;
        protected global::FineUIPro.NumberBox txtDefectsHighSide;
        protected global::FineUIPro.NumberBox txtIndicatingLength;
        protected global::FineUIPro.DropDownList drpDefectResult;
        protected global::FineUIPro.DropDownList drpIsPass;
        protected global::FineUIPro.DatePicker txtSignDate;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.Panel panel1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Button btnSubmit;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
        protected global::FineUIPro.Window WindowAtt;
    }
}
