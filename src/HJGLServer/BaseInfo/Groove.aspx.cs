/*
 * Lists, searches, edits and deletes slope type records (code, name, remark) on one page that
 * holds both a grid and an inline form. BindGrid queries HJGL_BS_SlopeType, narrows the rows by
 * the two search boxes, and hands them to the base page's filter and paging helpers. Every paging,
 * sorting, filtering and search event ends by calling BindGrid. Editing copies the selected row
 * into the form and puts its id in hfFormID. That hidden field tells btnSave_Click whether to
 * update or add, and tells btnDelete_Click which record to remove. Each write action first checks
 * the current user's button permission for this page's menu id and shows a warning when it is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class Groove : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request initialises the page; on postbacks the grid and dropdown keep
            // their state and the event handlers rebind as needed.
            if (!IsPostBack)
            {
                // Makes the page size dropdown show the grid's configured size, so the two agree
                // before the first bind.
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
            // The fixed WHERE 1=1 lets each optional filter below append its own AND clause
            // without tracking whether it is the first condition.
            string strSql = @"SELECT JST_ID,JST_Code,JST_Name,JST_Remark
                            FROM HJGL_BS_SlopeType                            
                            WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Search text is trimmed and, when not empty, wrapped in % wildcards and passed as a
            // parameter value instead of being spliced into the SQL. For example, a code box
            // holding " A1 " becomes @JST_Code = "%A1%" and matches a JST_Code such as XA12.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND JST_Code LIKE @JST_Code";
                listStr.Add(new SqlParameter("@JST_Code", "%" + this.txtCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND JST_Name LIKE @JST_Name";
                listStr.Add(new SqlParameter("@JST_Name", "%" + this.txtName.Text.Trim() + "%"));
            }

            // With both boxes empty no parameters are added and the query returns every slope
            // type.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the full query result, before column filtering and paging,
            // and feeds the grid's pager.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value is converted to an integer and becomes the grid's page size for
            // the rebind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 查询过滤
        /// <summary>
        /// 过滤事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The requested sort field and direction are copied onto the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Permission is checked for the current project and user against this page's menu id
            // and the delete button constant; without it only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", Const.BtnDelete))
            {
                // Deletes the record currently loaded in the form, whose id EditData put into
                // hfFormID; passing true lets judgementDelete show its message for this single
                // record.
                if (judgementDelete(hfFormID.Text, true))
                {
                    BLL.HJGL_GrooveService.DeleteSlopeType(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除坡口类型信息");
                    BindGrid();
                    // After the delete the grid is rebound and the client function
                    // onNewButtonClick is queued to run in the browser.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 菜单删除
        /// <summary>
        /// 菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // This is the same delete permission as btnDelete_Click, but here the rows come from
            // the grid selection rather than the form.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", Const.BtnDelete))
            {
                DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Nothing happens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool flag = true;
                // Messages from judgementDelete are shown only when exactly one row is selected,
                // so a multi-row delete does not raise one alert per row.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    flag = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is used as the record id.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, flag))
                    {
                        BLL.HJGL_GrooveService.DeleteSlopeType(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除坡口类型信息");
                        // This success alert sits inside the loop, so it is raised once for each
                        // row deleted.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // The grid is rebound once after the loop, so it shows all the deletions together.
                BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region Edit
        /// <summary>
        /// Edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Loading a record into the form requires the modify button permission for this menu
            // id.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", Const.BtnModify))
            {
                EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // With nothing selected a warning is shown and the form is left as it is; otherwise
            // SelectedRowID supplies the id.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.HJGL_BS_SlopeType slopetype = BLL.HJGL_GrooveService.GetSlopeTypeByJSTID(id);
            // If no record matches the id, the form and hfFormID keep their previous values.
            if (slopetype != null)
            {
                this.txtJSTCode.Text = slopetype.JST_Code;
                this.txtJSTName.Text = slopetype.JST_Name;
                this.txtRemark.Text = slopetype.JST_Remark;
                // Setting hfFormID switches the next save from add to update and gives
                // btnDelete_Click its target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", Const.BtnSave))
            {
                string id = hfFormID.Text;
                // The trimmed code and the current form id go to IsExitJSTCode; when it reports a
                // clash, the save stops with a warning and nothing is written.
                if (BLL.HJGL_GrooveService.IsExitJSTCode(this.txtJSTCode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此代号已存在！", MessageBoxIcon.Warning);
                    return;
                }

                Model.HJGL_BS_SlopeType slopetype = new Model.HJGL_BS_SlopeType();
                slopetype.JST_Code = this.txtJSTCode.Text.Trim();
                slopetype.JST_Name = this.txtJSTName.Text.Trim();
                slopetype.JST_Remark = this.txtRemark.Text.Trim();

                // An empty hfFormID means the form holds a new record, which is added; otherwise
                // the id is copied onto the model and the existing row is updated.
                if (string.IsNullOrEmpty(id))
                {
                    BLL.HJGL_GrooveService.AddSlopeType(slopetype);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加坡口类型信息");
                }
                else
                {
                    slopetype.JST_ID = id;
                    BLL.HJGL_GrooveService.UpdateSlopeType(slopetype);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改坡口类型信息");
                }
                // As after a delete, the grid is rebound and onNewButtonClick is queued, here with
                // a success alert between them.
                BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region  判断是否可以删除
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="isShow">是否显示提示</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string errorInfos = string.Empty;
            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                // isShow decides whether the error text reaches the user; DeleteData passes false
                // when several rows are deleted at once.
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region TextBox值改变事件
        /// <summary>
        /// TextBox值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any change in a search box rebinds the grid, so the LIKE filters in BindGrid take
            // effect without a separate search button.
            BindGrid();
        }
        #endregion

    }
}
