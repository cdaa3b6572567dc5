/*
 * The page does nothing on load; username and userId remain empty strings unless set elsewhere in
 * the class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.FingerMark
{
    public partial class UsingCheck : System.Web.UI.Page
    {
        protected string username = "";
        protected string userId = "";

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
