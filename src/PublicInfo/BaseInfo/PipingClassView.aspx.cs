/*
 * Read-only view of one piping class record. It is fetched by the PipingClassId request parameter
 * on the first load and copied into the code, name, PNO and remark boxes.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassView : PageBase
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
                // Closing only hides the hosting window on the client; nothing is saved, because
                // this page has no save button.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string pipingClassId = Request.Params["PipingClassId"];
                // When there is no id or no matching record, the form is simply left empty and
                // nothing is reported to the user.
                if (!string.IsNullOrEmpty(pipingClassId))
                {
                    Model.Base_PipingClass pipingClass = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(pipingClassId);
                    if (pipingClass != null)
                    {
                        this.txtPipingClassCode.Text = pipingClass.PipingClassCode;
                        this.txtPipingClassName.Text = pipingClass.PipingClassName;
                        this.txtPNO.Text = pipingClass.PNO;
                        this.txtRemark.Text = pipingClass.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
