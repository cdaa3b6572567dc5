/*
 * Shows one components record. On the first request only, it reads ComponentsId from the request
 * parameters, fetches the record through Base_ComponentsService, and copies its code, name and
 * remark into the form's text boxes. The close button is wired to hide the hosting window on the
 * client.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class ComponentsView : PageBase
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
                string componentsId = Request.Params["ComponentsId"];
                if (!string.IsNullOrEmpty(componentsId))
                {
                    // If no record comes back for the id, the fields stay empty.
                    Model.Base_Components components = BLL.Base_ComponentsService.GetComponentsByComponentsId(componentsId);
                    if (components != null)
                    {
                        this.txtComponentsCode.Text = components.ComponentsCode;
                        this.txtComponentsName.Text = components.ComponentsName;
                        this.txtRemark.Text = components.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
