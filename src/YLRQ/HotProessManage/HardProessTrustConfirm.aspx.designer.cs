namespace FineUIPro.Web.YLRQ.HotProessManage
{
    public partial class HardProessTrustConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.TextBox txtSearchNo;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.TextBox txtHotProessTrustCode;

        protected global::FineUIPro.TextBox txtProjectName;

        protected global::FineUIPro.TextBox txtConstructionNo;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.DropDownList drpTrustMan;

        protected global::FineUIPro.TextBox drpCH_TrustUnit;

        protected global::FineUIPro.TextBox drpCH_TrustMan;

        protected global::FineUIPro.RadioButtonList rblIsNeedHardTest;

        protected global::FineUIPro.RadioButtonList rblPrint;

        protected global::FineUIPro.CheckBox cbIsPrint;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
