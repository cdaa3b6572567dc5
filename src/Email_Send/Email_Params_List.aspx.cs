/*
 * Lists all mail parameter records in Grid1 and lets the user add, edit and delete them. Add and
 * edit open Email_Params_Edit.aspx in Window1, with an id only when editing. When that window
 * closes, Window1_Close rebinds the grid. Every grid action (page size, page change, sort, delete)
 * stores its new setting first and then calls BindGrid, which reloads the full list from
 * Email_ParamsService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Params_List : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Toolbar rights are applied and the grid is filled only on the first request. Later
            // requests rebind through the event handlers.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                BindGrid();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<Model.Email_Params> listEmail_Params = new List<Model.Email_Params>();
            // Every record is fetched. The code does no filtering or paging before binding.
            listEmail_Params = BLL.Email_Send.Email_ParamsService.GetEmail_ParamsList();
            // RecordCount is set to the full list length, e.g. 37 records gives a RecordCount of
            // 37 whatever the page size.
            Grid1.RecordCount = listEmail_Params.Count;
            Grid1.DataSource = listEmail_Params;
            Grid1.DataBind();
        }
        #endregion

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer, and the grid is rebound so the new page
            // size takes effect.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored before rebinding.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before rebinding. BindGrid itself
            // passes no sort to the service.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }

        #region 添加记录
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // No id is passed, so the edit page opens blank and its save inserts a new record.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("Email_Params_Edit.aspx")));
        }

        /// <summary>
        /// Runs when the edit dialog closes, including after a save, so the grid shows added or
        /// changed rows.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 编辑记录
        /// <summary>
        /// 编辑记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // With no row selected, an alert is shown in the parent and nothing opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            // SelectedRowID gives one row's id even when several rows are selected, so only one
            // record is edited.
            string id = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("Email_Params_Edit.aspx?id={0}", id, "编辑 - ")));
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            // Passing nulls works because btnMenuEdit_Click never reads its arguments.
            btnMenuEdit_Click(null, null);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        #region 按钮权限方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        private void GetButtonPower()
        {
            // This uses the same fixed menu id as the edit page. Buttons are only ever un-hidden
            // here. The "Delete" right shows both the toolbar and the context-menu delete buttons.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(CurrUser.UserId, "C189A0D1-8676-449E-9F60-94993ACE403A");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnAdd.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }

            }
        }
        #endregion

        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据方法
        /// </summary>
        private void DeleteData()
        {
            // If no rows are selected, the method does nothing, with no message and no log entry.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Each id comes from the first data key of the selected row index. The records
                    // are deleted one by one in selection order.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.Email_Send.Email_ParamsService.DeleteEmail_ParamsById(id);
                    ShowNotify("Deleted successfully!");
                }
                // The grid is rebound once after every delete, and a single log entry covers the
                // whole batch.
                BindGrid();

                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Parameter control editor information");
            }
        }
        #endregion

    }
}
