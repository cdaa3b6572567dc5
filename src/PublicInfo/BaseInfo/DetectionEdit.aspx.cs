/*
 * Backs a pop-up form that adds or edits one detection-rate record, keyed by DetectionRateId in
 * the request. The first load fills the code, value and remark boxes from the stored record when
 * the id resolves. Saving runs a fixed chain: a permission check, a duplicate-code check, building
 * the record from trimmed input, then an update or an insert followed by a log entry. Either guard
 * stops the chain before anything is written.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class DetectionEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps later postbacks from replacing the user's
            // edits with stored data.
            if (!IsPostBack)
            {
                this.txtDetectionRateCode.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string detectionRateId = Request.Params["DetectionRateId"];
                if (!string.IsNullOrEmpty(detectionRateId))
                {
                    Model.Base_DetectionRate detectionRate = BLL.Base_DetectionRateService.GetDetectionRateByDetectionRateId(detectionRateId);
                    if (detectionRate != null)
                    {
                        this.txtDetectionRateCode.Text = detectionRate.DetectionRateCode;
                        // The number box is filled only when a value is stored; a null leaves it
                        // blank.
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

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is kept between requests, so the id is fetched again; an empty id means a
            // new record.
            string detectionRateId = Request.Params["DetectionRateId"];
            // The action word follows the same empty-id test as the save branch, and a refusal
            // returns before any data is touched.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0007", string.IsNullOrEmpty(detectionRateId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            if (BLL.Base_DetectionRateService.IsExistDetectionRateCode(this.txtDetectionRateCode.Text.Trim(), detectionRateId))
            {
                Alert.ShowInTop("探伤比例代号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_DetectionRate newDetectionRate = new Model.Base_DetectionRate
            {
                DetectionRateCode = this.txtDetectionRateCode.Text.Trim(),
                DetectionRateValue = BLL.Funs.GetNewInt(this.txtDetectionRateValue.Text.Trim()),
                Remark = this.txtRemark.Text.Trim(),
            };
            if (!string.IsNullOrEmpty(detectionRateId))
            {
                newDetectionRate.DetectionRateId = detectionRateId;
                BLL.Base_DetectionRateService.UpdateDetectionRate(newDetectionRate);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0007", "修改", detectionRateId);
            }
            else
            {
                // The new id must be set before the insert, because the log call below reads it
                // back from the object.
                newDetectionRate.DetectionRateId = BLL.SQLHelper.GetNewID(typeof(Model.Base_DetectionRate));
                BLL.Base_DetectionRateService.AddDetectionRate(newDetectionRate);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0007", "增加", newDetectionRate.DetectionRateId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Closing with a postback, rather than the plain hide wired to the Close button, lets
            // the opener react to the save.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
