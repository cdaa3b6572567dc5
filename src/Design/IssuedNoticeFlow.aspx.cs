/*
 * Shows the handling history of one design notice: Page_Load displays the notice number, and
 * BindGrid loads every Design_NoticeFlow row for the designNoticeId query parameter into Grid1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Design
{
    public partial class IssuedNoticeFlow : PageBase
    {
        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Expects the notice to exist; its number is shown above the grid.
                var notice = BLL.DesignInputService.GetDesignNotice(Request.Params["designNoticeId"]);
                this.lbMutualIssuedNo.Text = notice.MutualIssuedNo;
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOIN keeps flow rows whose SubmitMan matches no user, showing a null name.
            // The CASE turns the stored step names into English labels, and steps it does not list
            // become null. Pending rows have a null SubmitDate, which SQL Server sorts first in
            // ascending order.
            string strSql = @"SELECT flow.NoticeFlowId,flow.SubmitDate,flow.HandleState,flow.HandleIdea,u.UserName AS SubmitMan,
                                     (CASE WHEN flow.SubmitStep='提出人' THEN 'Issued Person' 
		                                   WHEN flow.SubmitStep='接收人' THEN 'Received Person'
			                               WHEN flow.SubmitStep='项目经理' THEN 'Project Manager' END) AS SubmitStep
                                FROM dbo.Design_NoticeFlow flow
                                LEFT JOIN dbo.Sys_User u ON u.UserId = flow.SubmitMan
                                WHERE flow.DesignNoticeId=@DesignNoticeId
                                ORDER BY flow.SubmitDate";
            // The notice id is passed as a parameter rather than joined into the SQL text.
            SqlParameter[] parameter = new SqlParameter[]
                 { 
                        new SqlParameter("@DesignNoticeId",Request.Params["designNoticeId"])
                 };

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            this.Grid1.DataSource = tb;
            this.Grid1.DataBind();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds with the same query. The sort field in the event arguments is not read, so
            // the order stays by SubmitDate.
            this.BindGrid();
        }
        #endregion
    }
}
