/*
 * Code-behind with an empty Page_Load, so the page adds no server behavior of its own.
 */
using System;
using System.Web;
using BLL;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    /// <summary>
    /// WelderUsing 的摘要说明
    /// </summary>
    public partial class WelderUsing : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
