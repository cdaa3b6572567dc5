/*
 * Lets a user pick people from a grid and adds them to the e-mail recipient list stored in
 * Sys_UserToEMial. On first load, BindGrid fills the grid with users who are not yet in that list,
 * so a saved user drops out of the selection on later loads. btnSave_Click writes one record per
 * selected row, then closes the dialog with a postback to the page that opened it.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BLL;
using Model;


namespace FineUIPro.Web.SysManage
{
    public partial class SelectUserToEMail : PageBase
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
                // The close button hides the window on the client without posting back.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();

                BindGrid();
            }
        }
        #endregion

        #region 绑定DataGrid
        /// <summary>
        /// 绑定DataGrid
        /// </summary>
        private void BindGrid()
        {
            // The NOT IN subquery keeps users already on the recipient list out of the grid. One
            // fixed account is also excluded by its Account value.
            string strSql = @"SELECT Users.UserId,
                                     Users.UserName,
                                     Users.Email,
                                     Roles.RoleName,
                                     Depart.DepartName FROM Sys_User as Users LEFT JOIN dbo.Sys_Role AS Roles ON Roles.RoleId = Users.RoleId LEFT JOIN dbo.Base_Depart AS Depart ON Depart.DepartId = Users.DepartId WHERE Account!='gly' AND Users.UserId NOT IN(select UserId from Sys_UserToEMial) ORDER BY UserName ASC ";

            DataTable table = SQLHelper.GetDataTableRunText(strSql);
           
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        
        #region  保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                int[] rowIndex = Grid1.SelectedRowIndexArray;
                foreach (int rowIdx in rowIndex)
                {
                    // The row's first data key is used as the user id of the new recipient record.
                    string userId = Grid1.DataKeys[rowIdx][0].ToString();
                    Sys_UserToEMial newUserToEMial = new Sys_UserToEMial();
                    newUserToEMial.UserToEmailId = SQLHelper.GetNewID(typeof(Sys_UserToEMial));
                    newUserToEMial.UserId = userId;
                    // If the grid has no IsLeader checkbox column, IsLeader keeps its default
                    // value.
                    CheckBoxField cbf = Grid1.FindColumn("IsLeader") as CheckBoxField;
                    if (cbf != null)
                    {
                        newUserToEMial.IsLeader = cbf.GetCheckedState(rowIdx);
                    }
                    Sys_UserToEMialService.AddUserToEMial(newUserToEMial);
                }
            }
            // The success notice is shown even when no row was selected and nothing was saved.
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
