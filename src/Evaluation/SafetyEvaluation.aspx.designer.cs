namespace FineUIPro.Web.Evaluation
{
    public partial class SafetyEvaluation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelTopRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.RadioButtonList rdbUserType;

        protected global::FineUIPro.DropDownList drpUser;

        protected global::FineUIPro.DropDownList drpContractNo;

        protected global::FineUIPro.Button btnUndo;

        protected global::FineUIPro.Button btnAutoEvaluation;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.HiddenField hdFo;

        protected global::FineUIPro.Button BatchEvaluation;

        protected global::System.Web.UI.WebControls.LinkButton LinkFoNo;

        protected global::FineUIPro.HiddenField hidisDepScore1;

        protected global::FineUIPro.HiddenField hidisDepScore2;

        protected global::FineUIPro.HiddenField hidisDepScore3;

        protected global::FineUIPro.HiddenField hidisDepScore4;

        protected global::FineUIPro.HiddenField hidisDepScore5;

        protected global::FineUIPro.HiddenField hidisDepScore6;

        protected global::FineUIPro.HiddenField hidMaxScore1;

        protected global::FineUIPro.HiddenField hidMaxScore2;

        protected global::FineUIPro.HiddenField hidMsg;

        protected global::System.Web.UI.WebControls.Label lblContractor;

        protected global::FineUIPro.GroupField wjsc;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::FineUIPro.Window Window1;
    }
}
