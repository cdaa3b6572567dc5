using System;
using System.Web.UI;
using System.Windows.Forms;

namespace FineUIPro.Web.Styles
{
    public partial class index : System.Web.UI.Page
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
