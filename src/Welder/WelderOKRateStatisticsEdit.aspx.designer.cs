namespace FineUIPro.Web.Welder
{
    public partial class WelderOKRateStatisticsEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lbWedlerName;

        protected global::FineUIPro.Label lbWedlerCode;

        protected global::FineUIPro.NumberBox numTotalFilmNum;

        protected global::FineUIPro.NumberBox numOneToatalFilmNum;

        protected global::FineUIPro.NumberBox numOnePassFilmNum;

        protected global::FineUIPro.NumberBox numOneRepairFilmNum;

        protected global::FineUIPro.NumberBox numTwoRepairFilmNum;

        protected global::FineUIPro.NumberBox numThreeRepairFilmNum;

        protected global::FineUIPro.NumberBox numCRepairFilmNum;

        protected global::FineUIPro.NumberBox numNoRepairFilmNum;

        protected global::FineUIPro.NumberBox numKPassFilmNum;

        protected global::FineUIPro.NumberBox numRMaterialFilmNum;

        protected global::FineUIPro.NumberBox numOKRate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label lbTemp;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
