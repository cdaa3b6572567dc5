/*
 * Shows the name and remark of one test standard, looked up on the first load by the
 * testStandardId request parameter; the close button only hides the hosting window.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class TestStandardView : PageBase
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
                // Request.Params matches keys without regard to case, so a caller that sends
                // TestStandardId also reaches this lookup.
                string testStandardId = Request.Params["testStandardId"];
                if (!string.IsNullOrEmpty(testStandardId))
                {
                    Model.Base_TestStandard testStandard = BLL.Base_TestStandardService.GetTestStandardById(testStandardId);
                    // A null result leaves both boxes blank.
                    if (testStandard != null)
                    {
                        this.txtTestStandardName.Text = testStandard.TestStandardName;
                        this.txtRemark.Text = testStandard.Remark;
                    }
                }
            }
        }
        #endregion
    }
}
