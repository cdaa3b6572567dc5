namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldRepairCardFinalFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtWeldRepairCardCode;
        protected global::FineUIPro.DropDownList drpJotId;
        protected global::FineUIPro.TextBox txtCompileMan;
        protected global::FineUIPro.DatePicker txtCompileDate;
        protected global::FineUIPro.LinkButton UploadAttach;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window Window1;
    }
}
