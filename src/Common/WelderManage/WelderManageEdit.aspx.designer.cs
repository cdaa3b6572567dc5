namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.DropDownList drpPojectType;

        protected global::FineUIPro.TextBox txtWelderName;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.TextBox txtCertificateNum;

        protected global::FineUIPro.DatePicker txtBirthday;

        protected global::FineUIPro.CheckBox cbIsOnDuty;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.TextBox txtWelderCode;

        protected global::FineUIPro.RadioButtonList rblSex;

        protected global::FineUIPro.TextBox txtIdentityCard;

        protected global::FineUIPro.DatePicker txtCertificateValidity;

        protected global::FineUIPro.TextBox txtWelderLevel;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Image Image1;

        protected global::FineUIPro.FileUpload filePhoto;

        protected global::FineUIPro.Form Form7;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Button btnQR;

        protected global::FineUIPro.Button btnSee;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
