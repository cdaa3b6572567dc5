/*
 * Lists foreign standards in a paged grid that can be filtered by code and name. Adding, editing,
 * viewing and deleting are each gated by a permission check on one fixed menu id. BindGrid is the
 * single place that queries and binds, and searching, paging, page-size changes, sorting, deletion
 * and closing the dialog all call it. Add, edit and view open ForeignStandardsEdit or
 * ForeignStandardsView in Window1, and its close handler refreshes the list. Each deleted row is
 * logged under the same menu id.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class ForeignStandards : PageBase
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
                // The dropdown is set to match the grid's page size before the first bind, so the
                // selector and the grid start out in agreement.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional filters below each begin with AND. The LEFT JOIN keeps
            // standards whose compiler is empty or unknown; their CompileManName is null.
            string strSql = @"SELECT ForeignStandards.ForeignStandardsId, 
                                     ForeignStandards.ForeignStandardsCode, 
                                     ForeignStandards.ForeignStandardsName,
                                     ForeignStandards.Abstract, 
                                     ForeignStandards.CompileMan, 
                                     ForeignStandards.CompileDate, 
                                     ForeignStandards.Remarks, 
                                     ForeignStandards.AttachUrl,
                                     U.UserName AS CompileManName FROM FileControl_ForeignStandards AS ForeignStandards  LEFT JOIN Sys_User AS U ON U.UserId=ForeignStandards.CompileMan WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each filter is used only when its trimmed text is not empty. For example, " ISO " is
            // trimmed and wrapped to "%ISO%", a contains match. The value is bound as a parameter,
            // not placed into the SQL string.
            if (!string.IsNullOrEmpty(this.txtForeignStandardsCode.Text.Trim()))
            {
                strSql += " AND ForeignStandardsCode LIKE @ForeignStandardsCode";
                listStr.Add(new SqlParameter("@ForeignStandardsCode", "%" + this.txtForeignStandardsCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtForeignStandardsName.Text.Trim()))
            {
                strSql += " AND ForeignStandardsName LIKE @ForeignStandardsName";
                listStr.Add(new SqlParameter("@ForeignStandardsName", "%" + this.txtForeignStandardsName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total count of matching rows is set before paging so the pager can show it. Then
            // only the table returned by GetPagedDataTable is bound.
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The whole query is run again, and the result is bound to the page the grid is now
            // on.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting "50", for example, makes the grid show 50 rows per page. Each dropdown
            // value has to be an integer string for Convert.ToInt32.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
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

        #region 弹出窗口
        /// <summary>
        /// 弹出窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Refreshes the list after the add, edit or view dialog closes, so saved changes
            // appear.
            this.BindGrid();
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Only users holding the add button on this menu id get the empty edit page.
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ForeignStandardsEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        private void EditData()
        {
            // Double-click and the context-menu edit both come here. If no row is selected, a
            // warning is shown and nothing opens.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Edit rights take priority. A user without them who may still view is sent to the
            // read-only page with the same id. With neither right, the no-privilege warning is
            // shown.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ForeignStandardsEdit.aspx?ForeignStandardsId={0}",Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ForeignStandardsView.aspx?ForeignStandardsId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // One permission check covers the whole selection. An empty selection ends the handler
            // with no deletion and no message.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string info = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The record id is the first data key of the selected row.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.FileControl_ForeignStandards foreignStandards = BLL.FileControl_ForeignStandardsService.GetForeignStandardsById(rowID);
                        // Rows whose record can no longer be found are passed over silently.
                        if (foreignStandards != null)
                        {
                            string strInfo = judgementDelete(rowID);
                            // An empty string from judgementDelete allows deletion. Otherwise the
                            // name and the returned text are appended to info, and the record
                            // stays.
                            if (string.IsNullOrEmpty(strInfo))
                            {
                                BLL.FileControl_ForeignStandardsService.DeleteForeignStandards(rowID);
                                // The log entry records the deleted id under this page's menu id.
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", "删除", rowID);
                            }
                            else
                            {
                                info += Resources.Lan.ForeignStandards + ":" + foreignStandards.ForeignStandardsName + strInfo;
                            }
                        }
                    }
                    // The grid is rebound once after the loop, so the deleted rows are gone from
                    // the list before the result message appears.
                    this.BindGrid();
                    // Any held-back record produces a warning listing it. The success notice shows
                    // only when info stayed empty.
                    if(!string.IsNullOrEmpty(info))
                    {
                        Alert.ShowInTop(info, MessageBoxIcon.Warning);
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
        /// 判断能否删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string strInfo = string.Empty;

            return strInfo;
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
            // Re-runs the query with the text now in the code and name boxes.
            this.BindGrid();
        }
        #endregion

        #region 查看信息
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the read-only page for the grid's selected row id.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ForeignStandardsView.aspx?ForeignStandardsId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        /// <summary>
        /// 权限按钮方法
        /// </summary>
        /// <param name="button">按钮</param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Returns whether the current user, in the current login project, holds the named
            // button on this page's menu id. The handlers pass the button names as literal
            // strings.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "49F3E237-B051-41A3-8842-7309F11E4BF8", button);
        }
    }
}
