namespace FineUIPro.Web.SysManage
{
    public partial class ActualManHourMonthSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.DatePicker txtYearS;
        protected global::FineUIPro.HiddenField hdMonth1;
        protected global::FineUIPro.HiddenField hdMonth2;
        protected global::FineUIPro.HiddenField hdMonth3;
        protected global::FineUIPro.HiddenField hdMonth4;
        protected global::FineUIPro.HiddenField hdMonth5;
        protected global::FineUIPro.HiddenField hdMonth6;
        protected global::FineUIPro.HiddenField hdMonth7;
        protected global::FineUIPro.HiddenField hdMonth8;
        protected global::FineUIPro.HiddenField hdMonth9;
        protected global::FineUIPro.HiddenField hdMonth10;
        protected global::FineUIPro.HiddenField hdMonth11;
        protected global::FineUIPro.HiddenField hdMonth12;
        protected global::FineUIPro.ToolbarFill ToolbarFill3;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.NumberBox NumberBox1;
        protected global::FineUIPro.NumberBox NumberBox2;
        protected global::FineUIPro.NumberBox NumberBox3;
        protected global::FineUIPro.NumberBox NumberBox4;
        protected global::FineUIPro.NumberBox NumberBox5;
        protected global::FineUIPro.NumberBox NumberBox6;
        protected global::FineUIPro.NumberBox NumberBox7;
        protected global::FineUIPro.NumberBox NumberBox8;
        protected global::FineUIPro.NumberBox NumberBox9;
        protected global::FineUIPro.NumberBox NumberBox10;
        protected global::FineUIPro.NumberBox NumberBox11;
        protected global::FineUIPro.NumberBox NumberBox12;
        protected global::FineUIPro.Grid Grid1;
        protected global::System.Web.UI.WebControls.Label lblDepartment;
        protected global::FineUIPro.NumberBox txtMonth1;
        protected global::FineUIPro.NumberBox txtMonth2;
        protected global::FineUIPro.NumberBox txtMonth3;
        protected global::FineUIPro.NumberBox txtMonth4;
        protected global::FineUIPro.NumberBox txtMonth5;
        protected global::FineUIPro.NumberBox txtMonth6;
        protected global::FineUIPro.NumberBox txtMonth7;
        protected global::FineUIPro.NumberBox txtMonth8;
        protected global::FineUIPro.NumberBox txtMonth9;
        protected global::FineUIPro.NumberBox txtMonth10;
        protected global::FineUIPro.NumberBox txtMonth11;
        protected global::FineUIPro.NumberBox txtMonth12;
    }
}
