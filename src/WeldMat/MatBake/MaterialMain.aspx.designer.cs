//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.MatBake
{

    public partial class MaterialMain
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
