/*
 * Code-behind for a paged list of test standards read from dbo.Base_TestStandard, with a name
 * filter and actions that open add, edit or view pages in Window1 or delete selected rows. Every
 * handler that changes what the grid shows ends in BindGrid, which rebuilds the query from the
 * current filter text and rebinds. The add, edit and delete handlers first ask GetButtonPower
 * about the current user's rights for one button label. Deletion goes row by row and uses
 * judgementDelete to keep standards that project standard settings still reference.
 */
using BLL;
using System;
using System.Data;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class TestStandard : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, copies the grid's PageSize into ddlPageSize so the
            // dropdown matches, then binds; later postbacks rebind through the event handlers.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets optional filters be appended with a leading AND whether or not any
            // came before.
            string strSql = @"SELECT * FROM dbo.Base_TestStandard WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Filter text made only of whitespace counts as empty, so no condition is added and
            // all rows are returned.
            if (!string.IsNullOrEmpty(this.txtTestStandardName.Text.Trim()))
            {
                strSql += " AND TestStandardName LIKE @TestStandardName";
                // The text goes in as a parameter wrapped in % wildcards for a contains match;
                // e.g. typing ' GB ' searches for '%GB%'.
                listStr.Add(new SqlParameter("@TestStandardName", "%" + this.txtTestStandardName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the full result before paging, so the pager counts every
            // matching row while only the table returned by GetPagedDataTable is bound.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value must parse as an integer or Convert.ToInt32 throws; the size is
            // set before BindGrid so the rebind uses it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 列表排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Runs when the dialog closes, so changes saved there show in the grid.
            this.BindGrid();
        }

        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("增加"))
            {
                // Opens TestStandardEdit.aspx in Window1 without a testStandardId, unlike the edit
                // path, which passes one.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestStandardEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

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
        /// 编辑右键菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        private void EditData()
        {
            // Double-click and the context-menu Edit both land here; with no row selected only a
            // warning is shown.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Edit permission is checked before view permission: a user with 修改 gets the edit
            // page, one with only 查看 gets TestStandardView.aspx, and one with neither gets the
            // no-privilege alert.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestStandardEdit.aspx?testStandardId={0}", Grid1.SelectedRowID, "编辑 - ")));
                return;
            }
            if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestStandardView.aspx?testStandardId={0}", Grid1.SelectedRowID, "查看 - ")));
                return;
            }
            Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 删除右键菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With the permission but no selected rows, nothing happens and no message is
                // shown.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string deleteInfo = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the id used for lookup, the
                        // usage check, deletion and the log entry.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.Base_TestStandard testStandard = BLL.Base_TestStandardService.GetTestStandardById(id);
                        // Ids whose record is no longer found are skipped without a message.
                        if (testStandard != null)
                        {
                            string strInfo = this.judgementDelete(id);
                            if (string.IsNullOrEmpty(strInfo))
                            {
                                BLL.Base_TestStandardService.DeleteTestStandardById(id);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E89298B1-10C7-4265-94E5-BE814B5C324F", "删除", id);
                            }
                            else
                            {
                                // Blocked rows are collected instead of stopping the loop; e.g.
                                // selecting three rows where one is in use deletes two, and the
                                // alert names the third.
                                deleteInfo += "检测标准：" + testStandard.TestStandardName + strInfo;
                            }
                        }
                    }
                    // Rebinds once after the loop so deleted rows disappear before the result
                    // message appears.
                    BindGrid();
                    if (!string.IsNullOrEmpty(deleteInfo))
                    {
                        Alert.ShowInTop(deleteInfo, MessageBoxIcon.Warning);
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
        /// 删除判断
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string strInfo = string.Empty;
            // Any Project_TestStandard row whose TestStandardIds contains this id blocks deletion;
            // an empty return means the standard may be deleted.
            var use = BLL.Funs.DB.Project_TestStandard.FirstOrDefault(x => x.TestStandardIds.Contains(id));
            if (use != null)
            {
                strInfo += "已在【项目标准设置】中使用，不能删除！";
            }
            return strInfo;
        }
        #endregion
        
        #region 查询
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 查看按钮事件
        /// <summary>
        /// 查看按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens the view page for Grid1.SelectedRowID directly, without the selection or
            // permission checks that EditData makes.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestStandardView.aspx?testStandardId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Passes the current user's project and user ids, the fixed menu id also written to
            // the delete log, and a button label such as 增加, 修改, 查看 or 删除.
            return CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E89298B1-10C7-4265-94E5-BE814B5C324F", button);
        }
        #endregion
    }
}
