/*
 * Lists piping classes in a paged grid filtered by code and name, and lets users add, edit, view,
 * delete or set conditions on them through pop-up windows. BindGrid is the single place that
 * queries the database and fills Grid1; the paging, page-size, sort, query and window-close
 * handlers all call it again, so the grid always reflects the current filter boxes. Every action
 * first asks GetButtonPower, which checks the user's rights for one button name under one fixed
 * menu key. Delete refuses any class still used by a pipeline and reports those codes together
 * after the loop.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClass : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {                
                // Makes the page-size dropdown show the grid's configured PageSize on first load,
                // so the selector and the pager agree before any change.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();     
            }
        }

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // "WHERE 1=1" lets each optional filter be appended as " AND ..." without tracking
            // whether it is the first condition; with both boxes empty every class is returned.
            string strSql = @"SELECT PipingClassId,PipingClassCode,PipingClassName,Remark,PNO FROM dbo.Base_PipingClass WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtPipingClassCode.Text.Trim()))
            {
                strSql += " AND PipingClassCode LIKE @PipingClassCode";
                // The trimmed text is wrapped in % for a contains match and sent as a parameter,
                // not spliced into the SQL; e.g. "CS" becomes "%CS%" and matches "A1CS2".
                listStr.Add(new SqlParameter("@PipingClassCode", "%" + this.txtPipingClassCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtPipingClassName.Text.Trim()))
            {
                strSql += " AND PipingClassName LIKE @PipingClassName";
                listStr.Add(new SqlParameter("@PipingClassName", "%" + this.txtPipingClassName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before paging so the pager can count
            // pages, then GetPagedDataTable cuts out the current page; e.g. 45 rows at PageSize 20
            // give 3 pages.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 分页下拉选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {            
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be set before rebinding, otherwise the grid would page with the
            // old size.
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
            this.BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口后刷新Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // The pop-up may have saved changes, so the grid is re-queried to show them.
            this.BindGrid();            
        }
        #endregion

        #region 增加、编辑
        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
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
            this.EditData();
        }

        /// <summary>
        /// 明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // Selection is checked before permission, so a user with no row selected gets the
            // selection prompt even without edit rights.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Rights cascade: edit rights open the edit page, otherwise view rights open the
            // read-only page, otherwise access is refused.
            if (this.GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassEdit.aspx?PipingClassId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (this.GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassView.aspx?PipingClassId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion

        #region 删除

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string strs = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the class ID passed to the
                        // service, log and usage check.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        var getData = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(id);
                        if (getData != null)
                        {
                            // An empty result means no references were found and the row may be
                            // removed.
                            string result = judgementDelete(id);
                            if (string.IsNullOrEmpty(result))
                            {
                                BLL.Base_PipingClassService.DeletePipingClassByPipingClassId(id);
                                // Only rows actually deleted are logged, with the class ID as the
                                // logged item.
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", "删除", id);
                            }
                            else
                            {
                                // Blocked rows are collected by code while other selected rows in
                                // the same batch are still deleted.
                                strs += Resources.Lan.PipingClass + "：" + getData.PipingClassCode + result;
                            }
                        }
                    }
                    // The grid is rebound once after the loop, not per deleted row.
                    BindGrid();
                    // If any row was blocked the warning replaces the success notice, even when
                    // other rows were deleted.
                    if (!string.IsNullOrEmpty(strs))
                    {
                        Alert.ShowInTop(strs, MessageBoxIcon.Warning);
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
            string strResult = string.Empty;
            
            // A class referenced by any Pipeline_Pipeline row is kept, because pipelines depend on
            // it.
            if (Funs.DB.Pipeline_Pipeline.FirstOrDefault(x => x.PipingClassId == id) != null)
            {
                strResult += "已在【管线信息】中使用，不能删除！";
            }
            return strResult;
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
            this.BindGrid();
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
            // Unlike EditData this opens the view page without checking selection or rights.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassView.aspx?PipingClassId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        #region 选项事件
        /// <summary>
        /// 选项事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Only the ConditionalSettings command is handled; it opens the detail page for the
            // selected class in Window2.
            if (e.CommandName == "ConditionalSettings")
            {
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("PipingClassDetail.aspx?PipingClassId={0}", Grid1.SelectedRowID, "条件设置 - ")));

            }
        }
        #endregion

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // All buttons share this one menu key, so rights differ only by the button name passed
            // in.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", button);
        }

    }
}
