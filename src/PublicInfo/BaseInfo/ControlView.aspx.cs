/*
 * Shows one pipe size comparison record. On the first request only, it takes DNCompareId from the
 * request parameters, loads the record through Base_DNCompareService, and fills the pipe size,
 * outside diameter and remark fields. The close button hides the hosting window.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class ControlView : PageBase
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
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string dNCompareId = Request.Params["DNCompareId"];
                if (!string.IsNullOrEmpty(dNCompareId))
                {
                    Model.Base_DNCompare dnCompare = BLL.Base_DNCompareService.GetDNCompareByDNCompareId(dNCompareId);
                    if (dnCompare != null)
                    {
                        this.txtPipeSize.Text = dnCompare.PipeSize;
                        // The diameter is written only when one is stored; otherwise the number
                        // box keeps its empty default.
                        if (dnCompare.OutSizeDia != null)
                        {
                            this.txtOutSizeDia.Text = dnCompare.OutSizeDia.ToString();
                        }
                        this.txtRemark.Text = dnCompare.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
