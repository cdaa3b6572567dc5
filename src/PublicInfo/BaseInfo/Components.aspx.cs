/*
 * Lists rows of dbo.Base_Components in a paged grid, filtered by optional code and name
 * substrings, and opens edit or view pop-ups or deletes the selected rows. Every handler that
 * changes the filter, page, page size or sort calls BindGrid, and so does closing the pop-up.
 * BindGrid re-runs the whole query and takes the page to show from the full result. Permission
 * checks go through GetButtonPower with one fixed menu identifier, and the same identifier is
 * written to the log on delete. Deletion skips any component still used by a weld joint and
 * reports its code instead.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Resources;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Components : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks the grid keeps its state and each event
            // handler rebinds it.
            if (!IsPostBack)
            {
                // 绑定表格
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            //关键词
            string strSql = @"SELECT ComponentsId,ComponentsCode,ComponentsName,Remark FROM dbo.Base_Components WHERE 1=1 ";
            // The base query ends in WHERE 1=1 so each optional filter can simply append " AND
            // ..."; the typed text goes only into parameters, never into the SQL string.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtComponentsCode.Text.Trim()))
            {
                strSql += " AND ComponentsCode LIKE @ComponentsCode";
                // The trimmed input is wrapped in % so LIKE matches anywhere in the code: "01"
                // matches "A-01-B". Input of only spaces trims to empty and adds no filter.
                listStr.Add(new SqlParameter("@ComponentsCode", "%" + this.txtComponentsCode.Text.Trim() + "%"));
            }
                     

            if (!string.IsNullOrEmpty(this.txtComponentsName.Text.Trim()))
            {
                strSql += " AND ComponentsName LIKE @ComponentsName";
                listStr.Add(new SqlParameter("@ComponentsName", "%" + this.txtComponentsName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // Fetches every matching row; paging happens afterwards, in memory.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);                     
            
            // The total is set from the full result before slicing, so the pager counts all rows:
            // 45 rows at a page size of 20 give 3 pages.
            this.Grid1.RecordCount = tb.Rows.Count;
            // GetPagedDataTable gets the grid and the full table and returns the rows that are
            // bound for display.
            DataTable tbPage = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = tbPage;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序、改变页面大小和搜索
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The event sets the new page index; rebinding takes that page from a fresh query.
            BindGrid();
        }

        /// <summary>
        /// 改变页面大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set on the grid before BindGrid, because paging reads it from
            // the grid.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            BindGrid();
        }        
        #endregion

        #region 弹出窗口Close事件
        /// <summary>
        /// 弹出窗口Close事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinds after the pop-up closes so that rows added or edited there show up.
            BindGrid();
        }
        #endregion

        #region 增加按钮
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding needs the "增加" permission; without it the user only sees a warning.
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ComponentsEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 修改按钮
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Shared by the double-click and the menu edit button; with no row selected nothing
            // opens. Grid1.SelectedRowID is used as the record key.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Falls back in order: edit permission opens the editor, otherwise view permission
            // opens the read-only page, otherwise a warning is shown.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ComponentsEdit.aspx?ComponentsId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                if (GetButtonPower("查看"))
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ComponentsView.aspx?ComponentsId={0}", Grid1.SelectedRowID, "查看 - ")));
                }
                else
                {
                    Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                    return;
                }
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Deleting needs the "删除" permission; with the permission but no selected rows,
            // nothing happens and no message is shown.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string errInfo = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row is the component id.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        var q = BLL.Base_ComponentsService.GetComponentsByComponentsId(id);
                        // Rows whose record no longer exists are skipped without any message.
                        if (q != null)
                        {
                            // judgementDelete returns an empty string when nothing refers to the
                            // component, and only then is it deleted.
                            string strResult = judgementDelete(id);
                            if (string.IsNullOrEmpty(strResult))
                            {                                
                                BLL.Base_ComponentsService.DeleteComponentsByComponentsId(id);
                                // Each deletion is logged with this page's menu identifier and the
                                // deleted id.
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0009", "删除", id);
                            }
                            else
                            {
                                // Messages for blocked components are joined into one string, so
                                // two blocked codes give one warning with both entries run
                                // together.
                                errInfo += Resources.Lan.AssembleComponent + ":" + q.ComponentsCode + strResult;
                            }
                        }
                    }                       
                    // Rebinds after the loop so deleted rows disappear even when some others were
                    // blocked.
                    BindGrid();
                    // If any row was blocked, only the warning is shown, not the success note,
                    // even though the other rows were deleted.
                    if (!string.IsNullOrEmpty(errInfo))
                    {
                        Alert.ShowInTop(errInfo, MessageBoxIcon.Warning);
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
                return;
            }
        }

        /// <summary>
        /// 判断编辑部件是否在使用
        /// </summary>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            // Returns an empty string when the component may be deleted; otherwise returns the
            // reason text.
            string result = string.Empty;

            //焊缝信息
            Model.Pipeline_WeldJoint q1 = Funs.DB.Pipeline_WeldJoint.FirstOrDefault(x => x.PipeAssembly1Id == id);
            // Only weld joints whose PipeAssembly1Id equals this id are checked, and a single
            // match is enough to block deletion.
            if (q1 != null)
            {
                result += "已在【焊口信息】中使用，不能删除！";
            }          
            return result;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the read-only page for Grid1.SelectedRowID.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ComponentsView.aspx?ComponentsId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        
        #region 权限按钮方法
        /// <summary>
        /// 按钮权限方法
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Asks CommonService whether the current user, in their login project, holds the named
            // button right on this page's menu identifier.
            return CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0009", button);
        }        
        #endregion
    }
}
