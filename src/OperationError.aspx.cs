using System;

namespace FineUIPro.Web
{
    public partial class OperationError : System.Web.UI.Page
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
