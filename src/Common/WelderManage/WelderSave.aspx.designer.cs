namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderSave
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DropDownList drpUnit;
        protected global::FineUIPro.DatePicker txtRecordDate;
        protected global::FineUIPro.TextBox txtName;
        protected global::FineUIPro.TextBox txtCode;
        protected global::FineUIPro.DatePicker txtBirthday;
        protected global::FineUIPro.RadioButtonList drpSex;
        protected global::FineUIPro.TextBox txtWorkCode;
        protected global::FineUIPro.DatePicker txtLimitDate;
        protected global::FineUIPro.TextBox txtClass;
        protected global::FineUIPro.CheckBox drpIfOnGuard;
        protected global::FineUIPro.TextBox txtIdentityCard;
        protected global::FineUIPro.Button btnQR;
        protected global::FineUIPro.Button btnSee;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.FileUpload filePhoto;
        protected global::FineUIPro.Image imgPhoto;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button lbWelderRead;
        protected global::FineUIPro.Button btnWelderFaceRead;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
        protected global::FineUIPro.Window Window3;
    }
}
