/*
 * Copies the keyId, flag and grid request values into protected fields for the page markup.
 * Request.Params searches the query string, form, cookies and server variables.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.FingerMark
{
    public partial class FingerConfirm : System.Web.UI.Page
    {
        protected string flag = "";
        protected string keyId = "";
        protected string grid = "";

        protected void Page_Load(object sender, EventArgs e)
        {

             keyId = Request.Params["keyId"];
             flag = Request.Params["flag"];
             grid = Request.Params["grid"];//记录是在哪张表1为UsingMat表，2为RecycleMat表，3为RecycleMat_Top
        }
    }
}
