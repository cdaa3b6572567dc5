/*
 * Empty page whose load handler does nothing on any request.
 */
using System;

namespace FineUIPro.Web.Images
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
