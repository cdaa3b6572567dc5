/*
 * Shows the users set up to receive email, with their name, email address, role and department, in
 * a sortable paged grid. Page_Load applies button rights, syncs the page-size dropdown and binds
 * once. Paging, sorting, deletes and closing the selection window each rebind from the database.
 * New users are picked in SelectUserToEMail.aspx opened in Window1, and both delete buttons share
 * one delete routine.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.SysManage
{
    public partial class UserToEMial : PageBase
    {
        #region 页面加载             
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetButtonPower();
                // The dropdown is set to the grid's current page size so both agree on first
                // render.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        private void BindGrid()
        {
            // The LEFT JOINs keep email entries whose user, role or department is missing, with
            // those columns null; the query has no filter and no ORDER BY.
            string strSql = "SELECT UserToEMial.UserToEmailId," +
                          @"     UserToEMial.UserId,
                                     UserToEMial.IsLeader,
                                     Roles.RoleName,
                                     Users.UserName,
                                     Users.Email,
                                     Depart.DepartName " +
                            "  FROM Sys_UserToEMial AS UserToEMial " +
                            "  LEFT JOIN dbo.Sys_User AS Users ON Users.UserId = UserToEMial.UserId" +
                            "  LEFT JOIN dbo.Sys_Role AS Roles ON Roles.RoleId = Users.RoleId " +
                            "  LEFT JOIN dbo.Base_Depart AS Depart ON Depart.DepartId = Users.DepartId ";

            DataTable tb = SQLHelper.GetDataTableRunText(strSql);
            // The full row count is stored before the current page is cut out, so the pager knows
            // the total.
            Grid1.RecordCount = tb.Rows.Count;
                      
            // Grid1 carries PageIndex, PageSize, SortField and SortDirection into
            // GetPagedDataTable along with the full table.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before rebinding, so the next
            // bind passes them on.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #endregion

        #region 查询
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            const string url = "SelectUserToEMail.aspx";
            // Window state is saved before the selection page is shown; Window1_Close rebinds when
            // that window closes.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference() + Window1.GetShowReference(url));
        }
        #endregion

        #region 删除、批量删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// The context-menu delete and the toolbar delete run the same code.
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        private void DeleteData()
        {
            // With no selected rows nothing happens and no message is shown.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    // Rows whose record no longer exists are skipped.
                    Model.Sys_UserToEMial Sys_UserToEMial = Sys_UserToEMialService.GetUserToEmialById(rowID);
                    if (Sys_UserToEMial != null)
                    {
                        if (judgementDelete(rowID, false))
                        { 
                            Sys_UserToEMialService.DeleteUserToEMail(rowID);
                        }
                    }
                }

                BindGrid();
                // One log entry and one notice cover the whole batch, after the grid is rebound.
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Set up evaluation users information");
                ShowNotify("Deleted successfully!");
            }
        }

        private bool judgementDelete(string id,bool isShow)
        {
            string strNo = string.Empty;
            if (!string.IsNullOrEmpty(strNo))
            {
                if (isShow)
                {
                    Alert.ShowInTop(strNo);
                }
                return false;
            }
            return true;
        }
        #endregion

        #region 关闭弹出窗口
        protected void Window1_Close(object sender, EventArgs e)
        {
            this.BindGrid();
        }   
        #endregion

        #region 按钮权限
        /// <summary>
        ///  按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Only the Save right is checked here; it un-hides the select button, and btnDelete is
            // not touched.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "54B92E67-4E1D-44A9-9231-664CAF7B3E27");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSelect.Hidden = false;
                }
            }
        }
        #endregion
    }
}
