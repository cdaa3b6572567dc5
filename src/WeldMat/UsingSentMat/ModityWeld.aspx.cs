/*
 * Edits the weld joint position (UsePosition) of one issue record and copies the same trimmed text
 * to the using plan it belongs to and to a return record that references it. Page_Load shows the
 * current value for usingMatId. btnSave_Click loads all three rows through one data context and
 * saves them with a single SubmitChanges call. It then writes a log entry and closes the window
 * with a postback to the parent.
 */
using System;
using BLL;
using System.Linq;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class ModityWeld : PageBase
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
                string usingMatId = Request.Params["usingMatId"];
                if (!string.IsNullOrEmpty(usingMatId))
                {
                    var usingMat=BLL.UsingMatService.GetUsingMatById(usingMatId);
                    if (usingMat != null) 
                    {
                        this.lbOldWeldJoint.Text = usingMat.UsePosition;
                    }
                }
            }
        }
        #endregion
               
        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string usingMatId = Request.Params["usingMatId"];
            var db = Funs.DB;
            // When no issue record matches usingMatId, nothing is saved and no message is shown.
            var usingMat= db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == usingMatId);
            if (usingMat != null) 
            {
                usingMat.UsePosition = this.txtWeldJoint.Text.Trim() ;
                  // The plan and return rows are optional; a missing one is skipped and the others
                  // are still saved.
                  var usingPlan = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingMat.UsingPlanId);
                if (usingPlan != null)
                {
                    usingPlan.UsePosition= this.txtWeldJoint.Text.Trim();
                }
                // Only the first return record found for this issue is updated.
                var recycleMat = db.Weld_RecycleMat.FirstOrDefault(x => x.UsingMatId == usingMatId);
                if (recycleMat != null) 
                {
                    recycleMat.UsePosition = this.txtWeldJoint.Text.Trim(); ;
                }
                db.SubmitChanges();
                Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊缝号");
                ShowNotify("修改成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion
    }
}
