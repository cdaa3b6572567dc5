/*
 * Lists the users who can still join a project and adds the selected ones to it as on-post
 * members. Each gets the role chosen in the dropdown, or else the user's own role. The project id
 * from the first load is kept in ViewState for the save postback. Saving writes one log entry and
 * then hides the window with a postback, so the opening page can reload.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    /// <summary>
    /// Picks the users that take part in a project, with their role in it (ProjectUser's "选择用户" window, ?projectId=).
    /// </summary>
    public partial class SelectUser : PageBase
    {
        #region 定义项
        /// <summary>
        /// 项目主键
        /// </summary>
        public string ProjectId
        {
            get { return (string)ViewState["ProjectId"]; }
            set { ViewState["ProjectId"] = value; }
        }
        #endregion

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
                this.ProjectId = Request.Params["projectId"];
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpRole.DataTextField = "RoleName";
                this.drpRole.DataValueField = "RoleId";
                this.drpRole.DataSource = Sys_RoleService.GetRoleList();
                this.drpRole.DataBind();
                // The please-select entry added here carries the Const._Null value that
                // btnSave_Click reads as "no role chosen".
                Funs.FineUIPleaseSelect(this.drpRole);
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// The users on post that are not yet in the project (the administrator is in every project).
        /// </summary>
        private void BindGrid()
        {
            // Users whose IsPost is NULL count as on post. The IS NOT NULL filter stops a NULL
            // UserId in Project_User from making NOT IN match nobody.
            string strSql = @"SELECT UserId, UserCode, UserName, Account, UnitName, RoleName FROM View_Common_UserList
                              WHERE UserId != @AdminId AND (IsPost IS NULL OR IsPost = 1)
                                AND UserId NOT IN (SELECT UserId FROM Project_User WHERE ProjectId = @ProjectId AND UserId IS NOT NULL)
                              ORDER BY UserCode";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[]
            {
                new SqlParameter("@AdminId", Const.sysglyUserId),
                new SqlParameter("@ProjectId", this.ProjectId ?? string.Empty)
            });
            Grid1.DataSource = tb;
            Grid1.DataBind();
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
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                string userId = Grid1.DataKeys[rowIndex][0].ToString();
                // The unit comes from the user record; a user id with no record is skipped without
                // a message.
                Model.Sys_User user = Sys_UserService.GetUsersByUserId(userId);
                if (user != null)
                {
                    Project_UserService.AddProject_User(new Model.Project_User
                    {
                        ProjectId = this.ProjectId,
                        UserId = userId,
                        UnitId = user.UnitId,
                        RoleId = this.drpRole.SelectedValue != Const._Null ? this.drpRole.SelectedValue : user.RoleId,
                        IsPost = true
                    });
                }
            }
            Sys_LogService.AddLog(Const.System_1, this.ProjectId, this.CurrUser.UserId, "添加项目用户");
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
