/*
 * Lists domestic standards in a paged grid filtered by code and name, and routes add, edit, view
 * and delete through per-button permission checks. Every path that changes what is shown ends in
 * BindGrid, which rebuilds the parameterized query from the two filter boxes and rebinds the grid.
 * Add, edit and view open DomesticStandardsEdit or DomesticStandardsView in Window1. Closing that
 * window rebinds the grid, so changes saved there appear in the list. GetButtonPower checks each
 * action against one fixed menu id, which is also used in the delete log entries.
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
    public partial class DomesticStandards : PageBase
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
                // The page-size dropdown is set from the grid's configured page size before the
                // first bind, so the two agree from the start.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each filter below be appended with a plain AND, whether or not
            // another filter came first. The LEFT JOIN keeps records whose CompileMan is empty or
            // matches no user; for those rows CompileManName is null.
            string strSql = @"SELECT DomesticStandards.DomesticStandardsId, 
                                     DomesticStandards.DomesticStandardsCode, 
                                     DomesticStandards.DomesticStandardsName,
                                     DomesticStandards.Abstract, 
                                     DomesticStandards.CompileMan, 
                                     DomesticStandards.CompileDate, 
                                     DomesticStandards.Remarks, 
                                     DomesticStandards.AttachUrl,
                                     U.UserName AS CompileManName FROM FileControl_DomesticStandards AS DomesticStandards  LEFT JOIN Sys_User AS U ON U.UserId=DomesticStandards.CompileMan WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A filter is applied only when its trimmed box is not empty. For example, typing "
            // ABC " becomes the parameter "%ABC%", which matches any code containing ABC. The
            // typed value goes in through SqlParameter and is not joined into the SQL text.
            if (!string.IsNullOrEmpty(this.txtDomesticStandardsCode.Text.Trim()))
            {
                strSql += " AND DomesticStandardsCode LIKE @DomesticStandardsCode";
                listStr.Add(new SqlParameter("@DomesticStandardsCode", "%" + this.txtDomesticStandardsCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtDomesticStandardsName.Text.Trim()))
            {
                strSql += " AND DomesticStandardsName LIKE @DomesticStandardsName";
                listStr.Add(new SqlParameter("@DomesticStandardsName", "%" + this.txtDomesticStandardsName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from all matching rows so the pager can show the full total. Only
            // the table returned by GetPagedDataTable, which is given the grid, is bound.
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
            // Rebinding runs the whole query again with the current filter boxes and binds it to
            // the grid's current page.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing "20", for example, sets the page size to 20 before the rebind.
            // Convert.ToInt32 needs every dropdown value to be an integer string.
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
            // This runs when the add, edit or view dialog closes, so records saved there show up
            // in the list.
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
            // The empty edit page opens only for users who hold the add button on this page's menu
            // id.
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticStandardsEdit.aspx", "新增 - ")));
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
            // Both the row double-click and the context-menu edit go through this check. When no
            // row is selected, nothing opens and a warning is shown.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // The edit permission is checked first. A user without it who may still view gets the
            // read-only page for the same id instead. A user with neither permission gets the
            // no-privilege warning.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticStandardsEdit.aspx?DomesticStandardsId={0}",Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticStandardsView.aspx?DomesticStandardsId={0}", Grid1.SelectedRowID, "查看 - ")));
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
            // The permission is checked once for the whole batch. With no rows selected, nothing
            // is deleted and no message is shown.
            if (GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string info = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The id comes from the row's first data key.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.FileControl_DomesticStandards domesticStandards = BLL.FileControl_DomesticStandardsService.GetDomesticStandardsById(rowID);
                        // A row whose record can no longer be found is skipped without a message.
                        if (domesticStandards != null)
                        {
                            string strInfo = judgementDelete(rowID);
                            // An empty result from judgementDelete lets the record be deleted.
                            // Otherwise the record's name and the returned text are added to info,
                            // and the record is kept.
                            if (string.IsNullOrEmpty(strInfo))
                            {
                                BLL.FileControl_DomesticStandardsService.DeleteDomesticStandardsById(rowID);
                                // Each deletion is logged with its id under the same menu id that
                                // the permission checks use.
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", "删除", rowID);
                            }
                            else
                            {
                                info += Resources.Lan.DomesticStandards + ":" + domesticStandards.DomesticStandardsName + strInfo;
                            }
                        }
                    }
                    // The grid is rebound once, after the loop, so all deleted rows disappear
                    // before the outcome is shown.
                    this.BindGrid();
                    // If any record was held back, the message is a warning that lists them. The
                    // success notice appears only when none was held back.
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
            // The query is built again from whatever is typed in the filter boxes now.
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
            // The row id is taken from the grid's selected row id.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticStandardsView.aspx?DomesticStandardsId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        /// <summary>
        /// 权限按钮方法
        /// </summary>
        /// <param name="button">按钮</param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Asks the common service whether the current user, in the current login project,
            // holds the named button on this page's menu id. The button names are the literal
            // strings each handler passes in.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "44141764-C129-4E0B-A548-BB30748FB28A", button);
        }
    }
}
