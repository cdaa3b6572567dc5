namespace FineUIPro.Web.FileManage
{
    public partial class FileManageList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabbtn;
        protected global::System.Web.UI.WebControls.Image image15;
        protected global::System.Web.UI.WebControls.DropDownList DrpTemplateType;
        protected global::System.Web.UI.WebControls.ImageButton btnAdd;
        protected global::System.Web.UI.WebControls.ImageButton imgbtnSearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSearch;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtFileName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.DropDownList drpFileSort;
        protected global::System.Web.UI.WebControls.ImageButton btnSearch;
        protected global::System.Web.UI.WebControls.ImageButton btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvFileT;
        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    }
}
