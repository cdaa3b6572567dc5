/*
 * Lists groove types from Base_GrooveType in a paged grid that can be filtered by code and by
 * name, and opens popup pages to add, edit or view a groove type. Grid paging, page-size changes,
 * sorting, the query button and popup closing all call BindGrid, which rebuilds the SQL from the
 * current filters and rebinds the grid. Add, edit and delete are allowed only when GetButtonPower
 * confirms the user's right for this page's menu identifier. Before deleting, judgementDelete
 * checks weld joints, and a groove type still used by any joint is reported instead of removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Groove : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds data; later postbacks rebind through the event
            // handlers.
            if (!IsPostBack)
            {
                // Aligns the page-size dropdown with the grid's default before binding, since the
                // dropdown value is later converted back into Grid1.PageSize.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The constant WHERE 1=1 gives each optional filter a condition to join with " AND
            // ...".
            string strSql = @"SELECT GrooveTypeId,GrooveTypeCode,GrooveTypeName,Remark
                    FROM dbo.Base_GrooveType WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each filter is added only when its trimmed text is non-empty; when both are filled
            // they combine with AND, so code "V" and an empty name yields just GrooveTypeCode LIKE
            // '%V%', while filling both requires a row to match both substrings.
            if (!string.IsNullOrEmpty(this.txtGrooveTypeCode.Text.Trim()))
            {
                strSql += " AND GrooveTypeCode LIKE @GrooveTypeCode";
                listStr.Add(new SqlParameter("@GrooveTypeCode", "%" + this.txtGrooveTypeCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtGrooveTypeName.Text.Trim()))
            {
                strSql += " AND GrooveTypeName LIKE @GrooveTypeName";
                listStr.Add(new SqlParameter("@GrooveTypeName", "%" + this.txtGrooveTypeName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The full filtered table is fetched; the page of rows is cut from it afterwards.
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount must be the unpaged total so the pager knows how many records exist;
            // GetPagedDataTable then produces the table actually bound.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页，排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinding re-runs the query and rebuilds the rows for the grid's current page.
            this.BindGrid();
        }

        /// <summary>
        /// 分页下拉选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // PageSize is assigned before the rebind so it takes effect immediately; a non-numeric
            // dropdown value makes Convert.ToInt32 throw.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Because the SQL has no ORDER BY, sorting depends on this rebind passing through the
            // grid's current state.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the grid once the popup closes so changes made there become visible.
            this.BindGrid();
        }

        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("增加"))
            {
                // GrooveEdit.aspx opened with no id is the add mode.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("GrooveEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        #region 编辑数据
        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        private void EditData()
        {
            // Both the double-click and the menu edit stop here when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Edit is preferred over view: a user with the edit right gets GrooveEdit, one with
            // only the view right gets GrooveView, and each is given the selected row's id as
            // GrooveTypeId.
            if (this.GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("GrooveEdit.aspx?GrooveTypeId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (this.GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("GrooveView.aspx?GrooveTypeId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
            
        }
        #endregion

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("删除"))
            {
                // An empty selection with the delete right silently does nothing.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    // Accumulates a reason for each groove type that stays; it decides between the
                    // warning and the success notice below.
                    string delIds = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The row's first data key holds the GrooveTypeId.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        var x = BLL.Base_GrooveTypeService.GetGrooveTypeByGrooveTypeId(id);
                        // A groove type that no longer exists is skipped with no message.
                        if (x != null)
                        {
                            string mark = this.judgementDelete(id);
                            // Only an unreferenced groove type is deleted, and each deletion is
                            // logged with the same menu identifier GetButtonPower uses.
                            if (string.IsNullOrEmpty(mark))
                            {
                                BLL.Base_GrooveTypeService.DeleteGrooveTypeByGrooveTypeId(id);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", "删除", id);//删除日志
                            }
                            else
                            {
                                // The reason is prefixed with the localized label and the groove
                                // type code, appended directly to earlier reasons.
                                delIds = delIds + Resources.Lan.BevelType + "：" + x.GrooveTypeCode + mark;
                            }
                        }
                    }
                    // One rebind covers all deletions; if no reason was collected the success
                    // notice shows, even if every selected id was already gone.
                    BindGrid();
                    if (!string.IsNullOrEmpty(delIds))
                    {
                        Alert.ShowInTop(delIds, MessageBoxIcon.Warning);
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

        #region 删除判断
        /// <summary>
        /// 删除判断
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            // An empty result means deletable; a non-empty one names the reason, here that at
            // least one weld joint row carries this GrooveTypeId.
            string mark = string.Empty;
            var q = BLL.Funs.DB.Pipeline_WeldJoint.FirstOrDefault(x => x.GrooveTypeId == id);
            if (q != null)
            {
                mark += "已在【焊口信息】中使用，不能删除！";
            }
            return mark;
        }
        #endregion

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Shows GrooveView.aspx in the popup for whichever row the grid reports as selected.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("GrooveView.aspx?GrooveTypeId={0}", Grid1.SelectedRowID, "查看 - ")));
        }

        /// <summary>
        /// 按钮权限方法
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Checks the named right (增加, 修改, 查看 or 删除) for the current user and logged-in project
            // against this page's fixed menu identifier.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", button); 
        }
    }
}
