namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class HotProcessCardEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.TextBox txtshejiwj;
        protected global::FineUIPro.DropDownList drpguandaocz;
        protected global::FineUIPro.TextBox txtguandaogg;
        protected global::FineUIPro.TextBox txtjietouxs;
        protected global::FineUIPro.TextBox txtyijuhanpin;
        protected global::FineUIPro.TextBox txtkzxtxh;
        protected global::FineUIPro.TextBox txtjiareqixh;
        protected global::FineUIPro.TextBox txtcewenyq;
        protected global::FineUIPro.TextBox txtbuchangdx;
        protected global::FineUIPro.TextBox txtjiaredaigd;
        protected global::FineUIPro.TextBox txtbwkuandu;
        protected global::FineUIPro.TextBox txtbwcailao;
        protected global::FineUIPro.TextBox txtbwdianshu;
        protected global::FineUIPro.CheckBoxList cblhanhouchl;
        protected global::FineUIPro.TextBox txtjiaresd;
        protected global::FineUIPro.TextBox txtbwwendu;
        protected global::FineUIPro.TextBox txtbwshijian;
        protected global::FineUIPro.TextBox txtlenquesd;
        protected global::FineUIPro.TextBox txtewailq;
        protected global::FineUIPro.TextBox txtqishuyq;
        protected global::FineUIPro.FileUpload FileUpload1;
        protected global::FineUIPro.FileUpload FileUpload2;
        protected global::FineUIPro.Image imgCewendianshc;
        protected global::FineUIPro.Image imgLilunhanhou;
        protected global::FineUIPro.Window Window1;
    }
}
