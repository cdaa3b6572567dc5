/*
 * Shows one piping class detail record in a window. On first load it reads PipingClassDetailId and
 * PipingClassId from the request and fills the form's boxes from the matching detail view record.
 * It then shows the code of the piping class passed in.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassDetailView : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, so postbacks keep the values the
            // controls already hold.
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client without a server round
                // trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string pipingClassDetailId = Request.Params["PipingClassDetailId"];
                if (!string.IsNullOrEmpty(pipingClassDetailId))
                {
                    var item = BLL.Base_PipingClassDetailService.GetViewPipingClassDetailById(pipingClassDetailId);
                    if (item != null)
                    {
                        this.hdPipingClassId.Text = item.PipingClassId;
                        this.txtPipingClass.Text = item.PipingClassName;
                        this.txtWeldTypeCode.Text = item.WeldTypeCode;
                        this.txtDetectionTypeCode.Text = item.DetectionTypeCode;
                        this.txtDetectionRateCode.Text = item.DetectionRateCode;
                        this.txtAcceptLevel.Text = item.AcceptLevel;
                        // Null sizes and thicknesses leave their number boxes blank.
                        if (item.SizeMin != null)
                        {
                            this.txtSizeMin.Text = item.SizeMin.ToString();
                        }
                        if (item.SizeMax != null)
                        {
                            this.txtSizeMax.Text = item.SizeMax.ToString();
                        }

                        if (item.ThicknessMin != null)
                        {
                            this.txtThicknessMin.Text = item.ThicknessMin.ToString();
                        }
                        if (item.ThicknessMax != null)
                        {
                            this.txtThicknessMax.Text = item.ThicknessMax.ToString();
                        }
                    }
                }
                // Replaces the class id taken from the detail record with the request's
                // PipingClassId, even when that parameter is absent. When it is present, the class
                // code then replaces the class name shown.
                this.hdPipingClassId.Text = Request.Params["PipingClassId"];
                if (!string.IsNullOrEmpty(this.hdPipingClassId.Text))
                {
                    this.txtPipingClass.Text = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(this.hdPipingClassId.Text.Trim()).PipingClassCode;
                }
            }
        }

        #endregion
    }
}
