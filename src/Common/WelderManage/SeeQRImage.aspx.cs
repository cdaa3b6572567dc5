/*
 * Shows a welder's QR code image in Image1 for the WelderId query value, trying the Welder_Welder
 * record's QRCodeAttachUrl first and then the HJGL_BS_Welder record's AttachUrl. If the id is
 * missing or neither record has a path, the image is left as the markup defines it.
 */
using System;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class SeeQRImage : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string WelderId = Request.Params["WelderId"];
                if (!string.IsNullOrEmpty(WelderId))
                {
                    Model.Welder_Welder welder = BLL.WelderService.GetWelderById(WelderId);
                    // A found welder with an empty QR path also falls through to the second
                    // lookup, not only a missing welder.
                    if (welder != null && !string.IsNullOrEmpty(welder.QRCodeAttachUrl))
                    {
                        // The stored path has no root prefix, so "~/" is added to resolve it from
                        // the application root.
                        Image1.ImageUrl = "~/" + welder.QRCodeAttachUrl;
                    }
                    else
                    {
                        // WelderSave opens this window with the id of an HJGL_BS_Welder, whose QR image path is AttachUrl.
                        Model.HJGL_BS_Welder person = BLL.HJGL_PersonManageService.GetWelderByWenId(WelderId);
                        if (person != null && !string.IsNullOrEmpty(person.AttachUrl))
                        {
                            Image1.ImageUrl = "~/" + person.AttachUrl;
                        }
                    }
                }
            }
        }
    }
}
