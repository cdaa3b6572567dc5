/*
 * Confirms a welding-material issue record (grid=1) or return record (grid=2) by having a person
 * type an identifying code into txtCode. The query-string flag picks who confirms: "1" means the
 * welder, whose welder code must match, and any other value means the storeman, whose user account
 * must match. Page_Load only sets the prompt label from flag. btnConfirm_Click loads the record by
 * keyId, checks the code with WelderIsSuccess or StoreManIsSuccess against the person stored on
 * the record, calls the matching service confirm method and reports the outcome in a browser
 * alert. A welder confirming a return also adds the returned amount back to the stock-in entry.
 */
using System;
using System.Web;
using System.Web.UI;


namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class CodeConfirm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string flag = Request.Params["flag"];
                // Any flag other than "1", including a missing one, falls through to the storeman
                // prompt, matching the branch chosen in btnConfirm_Click.
                if (flag == "1")
                {
                    lbcode.Text = "请输入焊工号：";
                }
                else
                {
                    lbcode.Text = "请输入保管员账号：";
                }
            }
        }

        /// <summary>
        /// 领料确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            // All three values come from the request, so the same page serves both record kinds
            // and both confirmers; a grid value other than "1" or "2" makes the click do nothing
            // at all.
            string keyId = Request.Params["keyId"];
            string flag = Request.Params["flag"];
            string gird = Request.Params["grid"];
            if (gird == "1")
            {
                Model.Weld_UsingMat usingMat = BLL.UsingMatService.GetUsingMatById(keyId);
                if (usingMat != null)
                {
                    if (flag == "1")      //焊工确认
                    {
                        // The typed code is compared with the welder stored as the record's
                        // UsingMan, so only that welder's code confirms this issue.
                        if (WelderIsSuccess(usingMat.UsingMan))         //输入的焊工号正确 
                        {
                            BLL.UsingMatService.WelderConfirm(keyId, true);
                            string showValue = "焊工：" + txtCode.Text + "已确认领料";
                            // JavaScriptStringEncode escapes the typed code inside the message, so
                            // quotes or backslashes in txtCode cannot end the alert's JavaScript
                            // string literal.
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('" + HttpUtility.JavaScriptStringEncode(showValue) + "');", true);

                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('焊工号输入错误！');", true);
                        }
                    }
                    else                     //保管员确认
                    {

                        // The storeman check resolves the record's StoreMan to a system user and
                        // compares that user's Account, not a code kept on the storeman record.
                        if (StoreManIsSuccess(usingMat.StoreMan)) //输入的保管员账号正确
                        {
                            BLL.UsingMatService.StoreManConfirm(keyId, true);
                            string showValue = "保管员：" + txtCode.Text + "已确认";
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('" + HttpUtility.JavaScriptStringEncode(showValue) + "');", true);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('保管员账号输入错误！');", true);
                        }
                    }

                }
                else
                {

                    ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('请选中要确认的领料记录!');", true);
                    return;
                }
            }
            // Return records name RecycleMan and StockMan as the persons to check, in place of
            // UsingMan and StoreMan on issue records.
            if (gird == "2")
            {
                Model.Weld_RecycleMat recycleMat = BLL.RecycleMatService.GetRecycleMatById(keyId);
                if (recycleMat != null)
                {
                    if (flag == "1")      //焊工确认
                    {
                        if (WelderIsSuccess(recycleMat.RecycleMan))         //输入的焊工号正确 
                        {
                            BLL.RecycleMatService.WelderConfirm(keyId, true);
                            //回收入退货库
                            Model.Weld_RecycleMat recycleMatNew = BLL.RecycleMatService.GetRecycleMatById(keyId);
                            // The return is read again after WelderConfirm, and its UsingMatId
                            // leads to the issue record whose StockInId names the stock-in entry
                            // that takes back the returned amount.
                            Model.Weld_UsingMat usingMatNew = BLL.UsingMatService.GetUsingMatById(recycleMatNew.UsingMatId);
                            // Issues with no StockInId skip the stock update but are still
                            // reported as confirmed.
                            if (!string.IsNullOrEmpty(usingMatNew.StockInId))
                            {
                                // A missing RecycleAmount counts as 0, so a return of 3 passes 3
                                // to UpdateStockInAmount and a null passes 0.
                                decimal recycleAmount = recycleMatNew.RecycleAmount.HasValue ? recycleMatNew.RecycleAmount.Value : 0;
                                BLL.StockInService.UpdateStockInAmount(usingMatNew.StockInId, recycleAmount);
                            }
                            string showValue = "焊工：" + txtCode.Text + "已确认退料";
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('" + HttpUtility.JavaScriptStringEncode(showValue) + "');", true);

                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('焊工号输入错误！');", true);
                        }
                    }
                    else                     //保管员确认
                    {

                        if (StoreManIsSuccess(recycleMat.StockMan)) //输入的保管员账号正确
                        {
                            BLL.RecycleMatService.StoreManConfirm(keyId, true);
                            string showValue = "保管员：" + txtCode.Text + "已确认";
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('" + HttpUtility.JavaScriptStringEncode(showValue) + "');", true);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('保管员账号输入错误！');", true);
                        }
                    }

                }
                else
                {

                    ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('请选中要确认的退料记录!');", true);
                }
            }
        }

        /// <summary>
        /// 判断输入的焊工账号是否正确
        /// </summary>
        /// <param name="welderId"></param>
        /// <returns></returns>
        private bool WelderIsSuccess(string welderId)
        {
            bool isSuccess = false;
            // Gives true only when a welder exists for welderId and its WED_Code equals the
            // trimmed input exactly; a missing welder or any difference in letter case gives
            // false.
            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(welderId);
            if (welder != null && welder.WED_Code == txtCode.Text.Trim())
            {
                isSuccess = true;
            }
            return isSuccess;
        }

        /// <summary>
        /// 判断输入的保管员账号是否正确
        /// </summary>
        /// <param name="storemanId"></param>
        /// <returns></returns>
        private bool StoreManIsSuccess(string storemanId)
        {
            bool isSuccess = false;
            // Two lookups are needed, the storeman by id and then the user by storeman.UserId; if
            // either is missing the result is false.
            Model.Weld_Storeman storeman = BLL.StoremanInfoService.GetStoremanById(storemanId);
            if (storeman != null)
            {
                Model.Sys_User uesr = BLL.Sys_UserService.GetUsersByUserId(storeman.UserId);
                if (uesr != null && uesr.Account == txtCode.Text.Trim())
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }
    }
}
