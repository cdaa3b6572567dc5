/*
 * Read-only view of one detection rate record. On the first load it reads the DetectionRateId
 * request parameter, fetches that record through the business layer and copies its code, value and
 * remark into the form.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class DetectionView : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button runs FineUI client script that hides the window hosting this
                // page, so closing makes no server round trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string detectionRateId = Request.Params["DetectionRateId"];
                if (!string.IsNullOrEmpty(detectionRateId))
                {
                    Model.Base_DetectionRate detectionRate = BLL.Base_DetectionRateService.GetDetectionRateByDetectionRateId(detectionRateId);
                    if (detectionRate != null)
                    {
                        this.txtDetectionRateCode.Text = detectionRate.DetectionRateCode;
                        // The value is nullable; when it is unset, the number box keeps its empty
                        // default instead of showing text.
                        if (detectionRate.DetectionRateValue != null)
                        {
                            this.txtDetectionRateValue.Text = detectionRate.DetectionRateValue.ToString();
                        }
                        this.txtRemark.Text = detectionRate.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
