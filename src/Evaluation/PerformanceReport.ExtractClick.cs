/*
 * Starts a background extraction for the current user, sets that user's progress entry to zero,
 * and registers the client-side printX() call.
 */
using BLL;
using System;
using System.Collections.Generic;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        #region PageLoad+ProjectControl
        //导出计算
        protected void btnExtract_Click(object sender, EventArgs e)
        {
            // ExtractData runs on a separate thread, so the click handler returns without waiting
            // for it.
            var thread = new System.Threading.Thread(() =>
            {
                ExtractData(CurrUser.UserId);
            });
            thread.Start();
            // percentIn is locked so other access to it under the same lock cannot interleave with
            // this check-then-set.
            lock (percentIn)
            {
                if (percentIn.ContainsKey(CurrUser.UserId))
                {
                    percentIn[CurrUser.UserId] = 0;
                }
                else
                {
                    percentIn.Add(CurrUser.UserId, 0);
                }
            }
            PageContext.RegisterStartupScript("printX()");
        }
        #endregion

    }
}
