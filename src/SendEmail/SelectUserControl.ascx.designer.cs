namespace FineUIPro.Web.SendEmail
{
    public partial class SelectUserControl
    {
        protected global::FineUIPro.Panel Panel7;

        protected global::FineUIPro.Form Form5;

        protected global::FineUIPro.TwinTriggerBox ttbSearch;

        protected global::FineUIPro.Grid Grid1;
    }
}
