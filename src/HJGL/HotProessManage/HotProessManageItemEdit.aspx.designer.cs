//------------------------------------------------------------------------------
// Designer file written for the page's markup: the controls its code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessManageItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Button btnFind;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.DropDownList drpCheckUnit;
        protected global::FineUIPro.DropDownList drpInstall;
        protected global::FineUIPro.DropDownList drpTabler;
        protected global::FineUIPro.DropDownList drpUnit;
        protected global::FineUIPro.HiddenField hdHotProessTrustId;
        protected global::FineUIPro.HiddenField hdItemsString;
        protected global::FineUIPro.TextBox txtCheckNum;
        protected global::FineUIPro.TextBox txtHotProessNo;
        protected global::FineUIPro.TextBox txtInspectionNum;
        protected global::FineUIPro.TextBox txtNDTMethod;
        protected global::FineUIPro.TextBox txtNDTRate;
        protected global::FineUIPro.DatePicker txtProessDate;
        protected global::FineUIPro.TextBox txtProessEquipment;
        protected global::FineUIPro.TextBox txtProessMethod;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.TextBox txtSendee;
        protected global::FineUIPro.TextBox txtStandards;
        protected global::FineUIPro.TextBox txtTestWeldNum;
    }
}
