/*
 * Shows one defect record. On the first request, it reads DefectId from the request parameters,
 * loads the record through Base_DefectService, and fills the Chinese and English defect name
 * boxes. The close button hides the hosting window.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class DefectView : PageBase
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
                string defectId = Request.Params["DefectId"];
                if (!string.IsNullOrEmpty(defectId))
                {
                    Model.Base_Defect defect = BLL.Base_DefectService.GetDefectByDefectId(defectId);
                    // A missing id or an unmatched record leaves both boxes blank.
                    if (defect != null)
                    {
                        this.txtDefectName.Text = defect.DefectName;
                        this.txtDefectEngName.Text = defect.DefectEngName;
                    }
                }
            }
        }
        #endregion
    }
}
