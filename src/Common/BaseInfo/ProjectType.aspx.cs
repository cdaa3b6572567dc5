/*
 * Shows every row of dbo.Base_ProjectType in a paged grid. Add, edit, view and delete actions go
 * through button permission checks under one menu id. Each paging, page-size, sort, query and
 * popup-close event re-runs BindGrid, which re-reads the whole table and binds the current page.
 * New, edit and view open ProjectTypeEdit.aspx or ProjectTypeView.aspx in Window1, passing the
 * selected row id as ProjectTypeId, and closing that window rebinds the grid. Deletion happens in
 * place, row by row, after judgementDelete confirms that no Base_Project row still refers to the
 * type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;
using System.Linq;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectType : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; postbacks keep the grid state and rebind from their
            // own event handlers.
            if (!IsPostBack)
            {
                // Makes the page-size dropdown match the grid's configured page size before the
                // first bind, so the two agree from the start.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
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
            // The query has no filter or parameters, so every project type is loaded on each bind.
            string strSql = @"SELECT * FROM dbo.Base_ProjectType";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            // RecordCount comes from the full, unpaged table so the pager counts all rows, while
            // only the table returned by GetPagedDataTable is bound below.
            Grid1.RecordCount = tb.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value becomes the new page size and the grid is rebound at once; a
            // value that is not an integer makes Convert.ToInt32 throw.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the popup closes picks up whatever the edit window saved.
            this.BindGrid();
        }
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The check passes the login project, the user, this page's menu id and the button
            // name; the same menu id tags the delete log entry below.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "061C448D-345B-4E21-A088-5DC2283C3954", "增加"))
            {
                PageContext.RegisterStartupScript(
               Window1.GetShowReference(String.Format("ProjectTypeEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }            
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 表格行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 编辑下拉按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // Editing needs a selected row; with none, the user is warned and nothing opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Users without the 编辑 right are not refused: they get the read-only ProjectTypeView
            // page for the same row instead.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "061C448D-345B-4E21-A088-5DC2283C3954", "编辑"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectTypeEdit.aspx?ProjectTypeId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }                
            else
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectTypeView.aspx?ProjectTypeId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // The delete right is checked first; with no selected rows the handler does nothing
            // and shows no message.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "061C448D-345B-4E21-A088-5DC2283C3954", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string strProjectType = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row is taken as the project type id.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        var projecttype = BLL.Base_ProjectTypeService.GetProjectTypeByProjectTypeId(rowID);
                        // Ids that no longer match a record are skipped without any message.
                        if (projecttype != null)
                        {
                            string isOut = judgementDelete(rowID);
                            // An empty result from judgementDelete means the type is unused, so it
                            // is deleted and the deletion is logged with the row id.
                            if (string.IsNullOrEmpty(isOut))
                            {
                                BLL.Base_ProjectTypeService.DeleteProjectTypeById(rowID);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "061C448D-345B-4E21-A088-5DC2283C3954", "删除", rowID);
                            }
                            else
                            {
                                // Blocked rows are kept. Their localized label, name and reason
                                // are appended into one text, so several blocked rows give one
                                // combined warning.
                                strProjectType = strProjectType + Resources.Lan.ProjectType + "：" + projecttype.ProjectTypeName + isOut;
                            }
                        }
                    }
                    // The grid is rebound after the loop even when some rows were blocked, so the
                    // rows that were deleted disappear.
                    this.BindGrid();
                    // Any blocked row turns the outcome into a warning listing them; the success
                    // notice appears only when none were blocked.
                    if (!string.IsNullOrEmpty(strProjectType))

                    {
                        Alert.ShowInTop(strProjectType, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }                
            else            
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }            
        }

        /// <summary>
        /// 判断该项是否使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {

            string strIsOut = string.Empty;
            // A single Base_Project row with this ProjectTypeId is enough to block deletion; the
            // returned text stays empty when none exists.
            if (BLL.Funs.DB.Base_Project.FirstOrDefault(x => x.ProjectTypeId == id) != null)
            {
                strIsOut += "已在【项目信息】中使用，不能删除！";
            }

            return strIsOut;
        }
        #endregion

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the read-only view in Window1 for the id in Grid1.SelectedRowID.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ProjectTypeView.aspx?ProjectTypeId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
    }
}
