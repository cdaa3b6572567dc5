/*
 * Finds which welder a captured fingerprint belongs to and sends the parent window to that
 * welder's material page. It loads the welders returned for a fixed id. For each one it splits the
 * stored MyFinger string into '@'-separated entries. It compares the template part of each entry
 * with the posted VerifyTemplate through RefComm.process, stopping at the first result of 1.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
namespace FineUIPro.Web.FingerMark
{
    public partial class CheckFinger : System.Web.UI.Page
    {
        /// <summary>
        /// Starts as 233 so that, with no welders or entries to compare, the match test below
        /// fails; after any comparison it holds process's last return value.
        /// </summary>
        protected int result = 233;//默认比较不成功
        protected string msg = "";
        protected string projectId = "";
        protected string userId = "";
        protected string username = "";
        protected string S = "";
        protected string k = "";
        protected string VerifyTemplate = "";
        protected string RegisterTemplate = "";

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkFinger();
        }

        /// <summary>
        /// 对比功能
        /// </summary>
        private void checkFinger()
        {
            VerifyTemplate = Request.Form["VerifyTemplate"].Trim();//接收采集的指纹特征
            RegisterTemplate = Request.Form["RegisterTemplate"];
            List<Model.HJGL_BS_Welder> listFingerd = BLL.HJGL_PersonManageService.GetFingerWelderList("2601d7a4-6437-4fb7-86cc-7e970de08e36");
            foreach (Model.HJGL_BS_Welder welder in listFingerd)
            {
                // Each welder is reloaded by WED_ID, and the reloaded record's MyFinger and
                // WED_Name are used.
                Model.HJGL_BS_Welder welder1 = BLL.HJGL_PersonManageService.GetWelderByWenId(welder.WED_ID);
                string figers = welder1.MyFinger;
                string[] fingers = figers.Split('@');
                for (int i = 0; i < fingers.Length; i++)
                {
                    // The stored template is the text before '#'; in "T1#3" that is "T1".
                    k = fingers[i].Substring(0, fingers[i].IndexOf('#'));
                    result = RefComm.process(k, VerifyTemplate);
                    if (result == 1)//判断相同指纹
                    {
                        userId = welder.WED_ID;
                        username = welder1.WED_Name;
                        break;
                    }
                }
                // The inner break only leaves the entry loop, so this second check is needed to
                // stop the welder loop too.
                if (result == 1)
                {
                    break;
                }
            }
            if (result == 1)
            {                    
                // On a match, the script sends the parent window to UsingMat.aspx with the matched
                // welder id in the query string.
                Response.Write("<script>window.parent.location.href='../WeldMat/UsingSentMat/UsingMat.aspx?welderId=" + userId + "';</script>");
            }
            else
            {
                msg = "指纹不匹配";
            }
        }
    }
}
