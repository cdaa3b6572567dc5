namespace FineUIPro.Web.common
{
    public partial class main_bootstrap_pure
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.ContentPanel topPanel;
        protected global::FineUIPro.Panel Panel2;
        protected global::FineUIPro.TabStrip TabStrip1;
        protected global::FineUIPro.Tab Tab1;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.Tab Tab2;
        protected global::FineUIPro.Label Label2;
        protected global::FineUIPro.Tab Tab3;
        protected global::FineUIPro.Label Label3;
        protected global::FineUIPro.Accordion Accordion1;
        protected global::FineUIPro.AccordionPane AccordionPane1;
        protected global::FineUIPro.Label Label7;
        protected global::FineUIPro.AccordionPane AccordionPane2;
        protected global::FineUIPro.Label Label8;
        protected global::FineUIPro.AccordionPane AccordionPane3;
        protected global::FineUIPro.Label Label9;
        protected global::FineUIPro.ContentPanel Panel4;
        protected global::FineUIPro.Button btnIcon1;
        protected global::FineUIPro.Button btnIcon2;
        protected global::FineUIPro.Button btnIcon3;
        protected global::FineUIPro.Button btnIcon4;
        protected global::FineUIPro.Button btnCustomIcon;
        protected global::FineUIPro.Button Button1;
        protected global::FineUIPro.Button Button2;
        protected global::FineUIPro.Panel Panel3;
        protected global::FineUIPro.TabStrip TabStrip2;
        protected global::FineUIPro.Tab Tab4;
        protected global::FineUIPro.Label Label4;
        protected global::FineUIPro.Tab Tab5;
        protected global::FineUIPro.Label Label5;
        protected global::FineUIPro.Tab Tab6;
        protected global::FineUIPro.Label Label6;
        protected global::FineUIPro.Panel Panel5;
        protected global::FineUIPro.Accordion Accordion2;
        protected global::FineUIPro.AccordionPane AccordionPane4;
        protected global::FineUIPro.AccordionPane AccordionPane5;
        protected global::FineUIPro.AccordionPane AccordionPane6;
        protected global::FineUIPro.Panel Panel6;
    }
}
