namespace FineUIPro.Web.Evaluation
{
    public partial class Evaluation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelTopRegion;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.RadioButtonList rdbUserType;
        protected global::FineUIPro.HiddenField hdFo;
        protected global::FineUIPro.DropDownList drpUser;
        protected global::FineUIPro.DropDownList drpContractNo;
        protected global::FineUIPro.Button btnUndo;
        protected global::FineUIPro.Button btnAutoEvaluation;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::System.Web.UI.WebControls.LinkButton LinkFoNo;
        protected global::FineUIPro.HiddenField hidUserType;
        protected global::FineUIPro.HiddenField hidisDepScore1;
        protected global::FineUIPro.HiddenField hidisDepScore2;
        protected global::FineUIPro.HiddenField hidisDepScore3;
        protected global::FineUIPro.HiddenField hidisDepScore4;
        protected global::FineUIPro.HiddenField hidisDepScore5;
        protected global::FineUIPro.HiddenField hidisDepScore6;
        protected global::System.Web.UI.WebControls.Label lblContractor;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score5;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score6;
        protected global::FineUIPro.GroupField wjsc;
        protected global::FineUIPro.GroupField pg;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::FineUIPro.HiddenField hidFoNo;
        protected global::FineUIPro.HiddenField hidIsEvaluateType;
        protected global::FineUIPro.HiddenField hidEvaluateType;
        protected global::FineUIPro.Panel panelBottomRegion;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.Window Window1;
        protected global::System.Web.UI.WebControls.HiddenField hidSaveValue;
        protected global::FineUIPro.HiddenField hidXingNum;
    }
}
