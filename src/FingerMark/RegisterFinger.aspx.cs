/*
 * Looks up the display name for the fingerprint registration page. flag "1" reads a welder by id,
 * and any other value reads a storeman. username stays empty when no record is found.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.FingerMark
{
    public partial class RegisterFinger : System.Web.UI.Page
    {
        protected string username = "";
        protected string userId = "";
        protected string flag = "";
    

        protected void Page_Load(object sender, EventArgs e)
        {
             userId = Request.Params["userId"];
            flag = Request.Params["flag"];
            if (flag == "1")
            {
                Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(userId);
                if (welder != null)
                {
                    username = welder.WED_Name;
                }
            }
            else
            {
                Model.Weld_Storeman storeman = BLL.StoremanInfoService.GetStoremanById(userId);
                if (storeman != null)
                {
                    username = storeman.StoreName;
                }
            }
        }
    }
}
