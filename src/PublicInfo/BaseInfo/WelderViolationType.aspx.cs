/*
 * Code-behind for a paged list of welder violation types from dbo.Base_WelderViolationType,
 * filtered by severity flag, with add, edit or view and delete actions opened in Window1. BindGrid
 * rebuilds the query from drpFlag and rebinds, and every handler that changes the displayed data
 * ends by calling it. The add, edit and delete handlers first ask GetButtonPower about the current
 * user's rights for a button label. Deletion works row by row and uses judgementDelete to keep
 * types that welder violation records still reference.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WelderViolationType : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, syncs ddlPageSize with the grid's PageSize and binds;
            // postbacks rebind through the handlers.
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
            // The CASE turns flag codes into labels, '1' to 一般违章, '2' to 严重违章 and '3' to 零容忍违章,
            // with no ELSE, so other codes show as NULL; the raw code stays available as Flag1
            // because the alias Flag now holds the label.
            string strSql = @"SELECT WelderViolationTypeId,WelderViolationType,Remark,Flag AS Flag1,
                                    (CASE WHEN Flag='1' THEN '一般违章' WHEN Flag='2' THEN '严重违章' WHEN Flag='3' THEN '零容忍违章' END) AS Flag
                                FROM dbo.Base_WelderViolationType WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The value "0" means no filter; e.g. choosing "3" appends AND Flag = @Flag with '3',
            // listing only rows labelled 零容忍违章.
            if (this.drpFlag.SelectedValue != "0")
            {
                strSql += " AND Flag =@Flag";
                listStr.Add(new SqlParameter("@Flag", this.drpFlag.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before paging, so the pager counts all
            // matching rows while only the table returned by GetPagedDataTable is bound.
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
            // set before the rebind uses it.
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
            // Rebinds when the dialog closes so saved changes appear.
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
                // Opens WelderViolationTypeEdit.aspx without a WelderViolationTypeId, unlike the
                // edit path.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WelderViolationTypeEdit.aspx", "新增 - ")));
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
            // Edit permission wins over view; a user with only 查看 gets the same edit page with
            // &flag=0 added, and one with neither gets the no-privilege alert.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WelderViolationTypeEdit.aspx?WelderViolationTypeId={0}", Grid1.SelectedRowID, "编辑 - ")));
                return;
            }
            if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WelderViolationTypeEdit.aspx?WelderViolationTypeId={0}&flag=0", Grid1.SelectedRowID, "查看 - ")));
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
                        Model.Base_WelderViolationType testStandard = BLL.WelderViolationTypeService.GetWelderViolationType(id);
                        // Ids whose record is no longer found are skipped silently.
                        if (testStandard != null)
                        {
                            string strInfo = this.judgementDelete(id);
                            if (string.IsNullOrEmpty(strInfo))
                            {
                                BLL.WelderViolationTypeService.DeleteWelderViolationType(id);
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "680BBC56-1A10-4BCB-A861-4D71A45BABF9", "删除", id);
                            }
                            else
                            {
                                // Blocked types are collected and the loop continues; e.g. two
                                // selected types, one referenced, gives one deletion and an alert
                                // naming the other.
                                deleteInfo += "焊工违章类型：" + testStandard.WelderViolationType + strInfo;
                            }
                        }
                    }
                    // Rebinds once after the loop, before the warning or success message.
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
            // Any Welder_Violation row with this WelderViolationTypeId blocks deletion; an empty
            // return means the type may be deleted.
            var use = BLL.Funs.DB.Welder_Violation.FirstOrDefault(x => x.WelderViolationTypeId == id);
            if (use != null)
            {
                strInfo += "已在【焊工违章】中使用，不能删除！";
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

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Uses the current user's project and user ids, the fixed menu id also written to the
            // delete log, and the given button label.
            return CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "680BBC56-1A10-4BCB-A861-4D71A45BABF9", button);
        }
        #endregion
    }
}
