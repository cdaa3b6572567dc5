/*
 * Edits one system setting, the record with id 6 named 评价说明, through a single text area. Page_Load
 * shows the Save button only to users who hold that right, then loads the current value.
 * btnSave_Click updates the record, or creates it with id 6 when it does not exist yet.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Model;

namespace FineUIPro.Web.SysManage
{
    public partial class SysSet : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetButtonPower();
                Model.Sys_Set set = Sys_SetService.GetSetById(6);
                if (set != null)
                {
                    txtDes.Text = set.SetValue;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input saves nothing, yet the success notice below is still
            // shown.
            if (!string.IsNullOrEmpty(txtDes.Text.Trim()))
            {
                Model.Sys_Set set = Sys_SetService.GetSetById(6);
                if (set != null)
                {
                    set.SetValue = txtDes.Text.Trim();
                    Sys_SetService.UpdateSysSet(set);
                }
                else
                {
                    Sys_SetService.AddSysSet(new Model.Sys_Set { SetId = 6, SetName = "评价说明", SetValue = txtDes.Text.Trim() });
                }
            }
            ShowNotify("Save Succefully!", MessageBoxIcon.Success);
        }
        /// <summary>
        /// 按钮权限设置
        /// </summary>
        private void GetButtonPower()
        {
            // These are the buttons the current user may use on the menu identified by this fixed
            // id. btnSave is only ever unhidden here, so it keeps its markup state when Save is
            // absent from the list.
            var buttonList = CommonService.GetAllButtonList(CurrUser.UserId, "A5114D5B-868E-4F73-966C-B2085894BE3C");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
