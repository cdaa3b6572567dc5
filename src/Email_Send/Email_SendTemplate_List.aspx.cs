/*
 * Lists all e-mail sending templates in a paged, sortable grid and opens
 * Email_SendTemplate_Edit.aspx in Window1 to add or edit one. The paging, page-size and sort
 * handlers only change Grid1's state and call BindGrid, which reloads the full list each time and
 * hands Grid1 to GetPagedDataTable to cut out the current page. Closing the edit window rebinds
 * the grid, and the add, edit and delete buttons are shown only for actions the current user is
 * granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro.Web.Comm;
using BLL;
using BLL.Email_Send;
using System.Data;
using Model;

namespace FineUIPro.Web.Email_Send
{
    /// <summary>
    /// 发送邮件模板列表
    /// </summary>
    public partial class Email_SendTemplate_List : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Buttons are un-hidden and the grid is bound only on the first request; later
            // postbacks rebind through the event handlers.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.BindGrid();
            }

        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            List<Model.Email_SendTemplate> sendList = new List<Model.Email_SendTemplate> { };
            sendList = BLL.Email_Send.Email_SendTemplateService.GetEmail_SendTemplateList();
            // RecordCount is the size of the whole list, so the pager can count pages while only
            // the current page's rows are bound.
            this.Grid1.RecordCount = sendList.Count;
            DataTable table = this.GetPagedDataTable(Grid1, sendList);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 改变PageSize
        /// <summary>
        /// 改变PageSize
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size takes effect on the rebind that follows; PageIndex is left as it was.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        #endregion

        #region Grid1_Sort
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The format string has no placeholders, so the extra arguments are ignored and the
            // window opens the edit page with no id, which that page treats as create mode.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("Email_SendTemplate_Edit.aspx", null, "添加 - ")));
        }
        #endregion


        #region 关闭Windows
        /// <summary>
        /// 关闭Windows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 编辑事件
        /// <summary>
        /// 编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Editing needs a selected row; the selected row's id becomes the query-string id that
            // the edit page uses to load, and later update, that template.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("Email_SendTemplate_Edit.aspx?id={0}", id, "编辑 - ")));
        }
        /// <summary>
        /// 注册双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click and the toolbar edit button both reuse the menu handler with null
            // arguments, which it never reads.
            btnMenuEdit_Click(null, null);
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {

            btnMenuEdit_Click(null, null);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Visibility is only ever switched on here: a button whose action name is missing from
            // the user's list for this fixed menu ID stays as the markup left it.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "D05CSBCA-4554-4836-A7E9-24AD3EAF0A78");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnAdd.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }

            }
        }
        /// <summary>
        /// 删除按钮键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteData()
        {
            // Each selected row's first data key is the template id passed to Delete, and a notice
            // is shown per row. The grid is rebound once after all deletions and a single log
            // entry is written, while with no selection nothing happens.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string Id = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.Email_Send.Email_SendTemplateService.Delete(Id);
                    ShowNotify("Deleted successfully!");
                }
                this.BindGrid();
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Project control editor information");
            }
        }
        #endregion
    }
}
