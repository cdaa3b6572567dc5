/*
 * Sets the visibility of the two export buttons from the current user's button permissions for one
 * fixed menu id, and defines a row type of string fields describing evaluation status per user and
 * month. GetButtonPower only changes the buttons when the permission list is not empty.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        #region 项目内部方法
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "D0B76B55-E322-40BE-A4FD-F327F5435177");
            // With an empty list neither branch runs, so both buttons keep the Hidden state they
            // already had.
            if (buttonList.Count() > 0)
            {
                // One "Export" permission controls both the Chinese and English export buttons
                // together.
                if (buttonList.Contains("Export"))
                {
                    this.btnExportCN.Hidden = false;
                    this.btnExportEn.Hidden = false;
                }
                else
                {
                    this.btnExportCN.Hidden = true;
                    this.btnExportEn.Hidden = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Every property starts as an empty string, so fields never set read as blank rather than
        /// null.
        /// </summary>
        public class NoEvaluationUsers
        {
            public string ReportMonth { get; set; } = string.Empty;

            public string Contract_No { get; set; } = string.Empty;

            public string NotEvaluatedFoNo { get; set; } = string.Empty;

            public string Evaluate_UserName { get; set; } = string.Empty;

            public string UserName { get; set; } = string.Empty;

            public string isEvaluate { get; set; } = string.Empty;

            public string RoleName { get; set; } = string.Empty;

            public string DepartName { get; set; } = string.Empty;

            public string CTSSEva { get; set; } = string.Empty;

            public string CTSCEva { get; set; } = string.Empty;

            public string MainCEva { get; set; } = string.Empty;

            public string UserREva { get; set; } = string.Empty;

            public string CTMT1Eva { get; set; } = string.Empty;

            public string CTMT2Eva { get; set; } = string.Empty;

            public string ConAREva { get; set; } = string.Empty;
        }
    }
}
