/*
 * Read-only view of one groove type. On the first load it loads the record named by the
 * GrooveTypeId request parameter and shows its code, name and remark.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class GrooveView : PageBase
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
                // Postbacks skip this whole block, so the fields are filled once and keep their
                // values from view state after that.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string grooveTypeId = Request.Params["GrooveTypeId"];
                // A missing or empty id, or a null lookup result, leaves every field blank instead
                // of failing.
                if (!string.IsNullOrEmpty(grooveTypeId))
                {
                    Model.Base_GrooveType grooveType = BLL.Base_GrooveTypeService.GetGrooveTypeByGrooveTypeId(grooveTypeId);
                    if (grooveType != null)
                    {
                        this.txtGrooveTypeCode.Text = grooveType.GrooveTypeCode;
                        this.txtGrooveTypeName.Text = grooveType.GrooveTypeName;
                        this.txtRemark.Text = grooveType.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
