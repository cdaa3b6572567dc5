/*
 * Read-only view of one welding method. On the first load it fetches the record for the
 * WeldingMethodId parameter and fills the code, name and remark boxes and the consumables check
 * box list.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WeldingMethodView : PageBase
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
                string weldingMethodId = Request.Params["WeldingMethodId"];
                if (!string.IsNullOrEmpty(weldingMethodId))
                {
                    Model.Base_WeldingMethod weldingMethod = BLL.Base_WeldingMethodService.GetWeldingMethodByWeldingMethodId(weldingMethodId);
                    if (weldingMethod != null)
                    {
                        this.txtWeldingMethodCode.Text = weldingMethod.WeldingMethodCode;
                        this.txtWeldingMethodName.Text = weldingMethod.WeldingMethodName;
                        // Consumables are stored as one comma-separated string; this guard avoids
                        // calling Split on a null or empty value, and the list is left with
                        // nothing ticked.
                        if (!string.IsNullOrEmpty(weldingMethod.ConsumablesType))
                        {
                            // Each piece becomes a selected item value, so "X,Y" ticks the items
                            // whose values are X and Y. The pieces are not trimmed, so "X, Y"
                            // would look for " Y".
                            this.cblConsumablesType.SelectedValueArray = weldingMethod.ConsumablesType.Split(',');
                        }
                        this.txtRemark.Text = weldingMethod.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
