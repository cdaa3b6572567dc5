namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class NoRTCheckManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.TextBox txtBatchCode;

        protected global::FineUIPro.TextBox txtIsoNo;

        protected global::FineUIPro.DropDownList drpNdtType;

        protected global::FineUIPro.DropDownList drpState;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.CheckBox ckbIsExp;

        protected global::FineUIPro.CheckBox ckbIsFilm;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnSee;

        protected global::FineUIPro.Button btnModify;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.RadioButtonList cblCheckState;

        protected global::FineUIPro.TextBox txtUnableCheckReason;

        protected global::System.Web.UI.WebControls.CheckBox cbShootingNum;

        protected global::FineUIPro.TextBox txtFeedbackMan;

        protected global::FineUIPro.DatePicker txtFeedbackDate;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
