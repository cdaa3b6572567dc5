/*
 * Lists plans from View_NewManHours_Plan for one engineer in a dialog and sends the chosen row
 * keys back to the window that opened it. Page_Load stops requests for another user's plans unless
 * the caller has one of the listed rights; otherwise BindGrid queries active jobs filtered by the
 * UserId query value and the job number box. btnSave joins the selected keys into a comma list and
 * writes it back before hiding the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using Newtonsoft.Json;
using System.Web.UI;

namespace FineUIPro.Web.ManHours
{
    public partial class SelectPlan : PageBase
    {
        #region Load

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // As ManHours' Edit/New: the administrator, the man-hours role and department open any user's plans, others only their own.
            if (Request.Params["UserId"] != CurrUser.UserId && !(CurrUser.Account == "gly" || CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || CurrUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E"))
            {
                // Response.End stops the request here, so nothing below runs for a rejected
                // caller.
                Response.StatusCode = 400;
                Response.End();
            }
            if (!IsPostBack)
            {
                // The close button hides the dialog on the client without a postback.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string userid = Request.Params["UserId"];
                BindGrid(userid);
            }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid(string UserId)
        {
            // Only enabled, calculated rows in active job states are shown. Cancelled and Hold
            // jobs stay for 31 days after their date and MC jobs for 4 months. Study jobs stay for
            // 31 days after approval, or while the approval date is empty.
            string strSql = @"SELECT * from View_NewManHours_Plan 
                               WHERE AccountDisabled=0 and IsCalculated=1 
                                     AND (ProjectControl_JobStatus='Detailed Design' OR  ProjectControl_JobStatus='In Construction' OR  ProjectControl_JobStatus='In Procurement'
	                                 OR  ProjectControl_JobStatus='Not Start' OR  ProjectControl_JobStatus='On Going' 
	                                 OR (ProjectControl_JobStatus='Cancelled' AND DATEDIFF(DAY,ProjectControl_PC_CancelDate,GETDATE())<=31) 
	                                 OR (ProjectControl_JobStatus='MC' and DATEDIFF(MONTH,CM_MA_MC,GETDATE())<=4)
		                             OR (ProjectControl_JobStatus='Study' and (DATEDIFF(DAY,PM_MA_ProjectApproval,GETDATE())<=31 OR PM_MA_ProjectApproval IS NULL))
		                             OR (ProjectControl_JobStatus='Hold' and DATEDIFF(DAY,Job_Hold,GETDATE())<=31))";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // An empty UserId drops the engineer filter and lists every engineer's plans.
            if(!string.IsNullOrEmpty(UserId))
            {
                strSql += " AND EngineerId=@EngineerId ";
                listStr.Add(new SqlParameter("@EngineerId", UserId));
            }
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo like @jobno ";
                // Wildcards go on both sides of the text, so any job number that contains it
                // matches.
                listStr.Add(new SqlParameter("@jobno", "%" + this.txtJobNo.Text.Trim() + "%"));
            }            
            strSql += " ORDER BY ProjectControl_JobNo DESC ";
            SqlParameter[] parameter = listStr.ToArray();
            var table = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        #endregion
        #region 下拉框改变触发事件
        /// <summary>
        /// 下拉框改变触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The UserId from the query string is reused, so the job number filter applies within
            // the same engineer.
            BindGrid(Request.Params["UserId"]);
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
            string ids = "";
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int index in Grid1.SelectedRowIndexArray)
                {
                    string Id = Grid1.DataKeys[index][0].ToString();
                    // The check is a substring test on the joined string, so an Id that already
                    // occurs inside the list is skipped.
                    if (!ids.Contains(Id))
                    {
                        ids = ids + Id + ",";
                    }
                }
            }
            if (ids.Contains(","))
            {
                // Drops the trailing comma: ids a and b give "a,b," and then "a,b". With no
                // selection ids stays empty, and an empty string is written back.
                ids = ids.Substring(0, ids.LastIndexOf(","));
            }
            // The value is written to the opener first, then the dialog hides and the parent posts
            // back.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(ids)
                + ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
