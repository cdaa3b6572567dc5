/*
 * Maintains the welding-method list with a searchable, paged and sortable grid and a side form for
 * adding and editing records. BindGrid rebuilds the grid from the database on every search,
 * filter, sort or paging event. hfFormID links the steps: EditData stores the selected id there,
 * btnSave inserts when it is empty and updates otherwise, and btnDelete deletes that id. Save,
 * edit and delete each first check the button permission for a fixed menu id, and a delete goes
 * ahead only when judgementDelete finds no welding joint using the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Data;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class WeldingMethod : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first load only, the page-size list is set to the grid's current size before
            // the first bind; postbacks rebind through their own handlers.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The constant WHERE 1=1 lets each optional filter be appended with a plain " AND
            // ...".
            string strSql = @"SELECT WME_ID,WME_Code,WME_Name,WME_Remark FROM HJGL_BS_WeldMethod WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                strSql += " AND WME_Code LIKE @WME_Code";
                // The code filter matches any substring: typing "SM" binds "%SM%".
                listStr.Add(new SqlParameter("@WME_Code", "%" + txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                strSql += " AND WME_Name LIKE @WME_Name";
                listStr.Add(new SqlParameter("@WME_Name", "%" + txtName.Text.Trim() + "%"));
            }
            
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the query result before the grid's column filters run, so
            // the pager counts all rows the search returned.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // GetPagedDataTable cuts the filtered table down to the rows for Grid1's current page,
            // so paging and sorting must be set on Grid1 before BindGrid is called.
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index has to be stored before the rebind, because BindGrid pages by
            // Grid1.PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as the new rows-per-page, then the grid is rebound with
            // that size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 过滤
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
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The menu id and the button name ("删除", "修改", "提交") together decide whether the
            // current user in the current project may act.
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "删除"))
            {
                // Deletes the record loaded into the form (hfFormID), with the blocking message
                // shown if it is still in use.
                if (this.judgementDelete(this.hfFormID.Text, true))
                {
                    HJGL_WeldingMethodService.DeleteWeldMethod(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接方法信息");
                    BindGrid();

                    // After a successful delete this registers the client-side onNewButtonClick
                    // call.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "删除"))
            {
                this.DeleteData();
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
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                var isShow = true;
                // With several rows selected, blocking messages are turned off, so in-use rows are
                // skipped without a message.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is the WME_ID that gets deleted.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();

                    if (this.judgementDelete(id, isShow))
                    {
                        HJGL_WeldingMethodService.DeleteWeldMethod(id);
                        BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接方法信息");
                        // The success alert is raised once for each row actually deleted.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
             
                BindGrid();
            
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 行选择菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "修改"))
            {
                EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // EditData needs a selected row; SelectedRowID below supplies one id even when several
            // rows are selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            var weldMethod = HJGL_WeldingMethodService.GetWeldMethodByWMEID(id);
            if (weldMethod != null)
            {
                this.txtWMECode.Text = weldMethod.WME_Code;
                this.txtWMEName.Text = weldMethod.WME_Name;
                this.txtRemark.Text = weldMethod.WME_Remark;
                // Storing the id in hfFormID makes the next save an update, and lets btnDelete act
                // on this record.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;// 显示删除按钮
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "提交"))
            {
                string id = this.hfFormID.Text;
                // A true result from the code check stops the save before anything is written; the
                // current id is passed along with the trimmed code.
                if (HJGL_WeldingMethodService.IsExitWMECode(this.txtWMECode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此焊法代码已存在！", MessageBoxIcon.Warning);
                    return;
                }

                var weldMethod = new Model.HJGL_BS_WeldMethod()
                {
                    WME_Code = this.txtWMECode.Text.Trim(),
                    WME_Name = this.txtWMEName.Text.Trim(),
                    WME_Remark = this.txtRemark.Text.Trim(),
                };

                // An empty hfFormID means the form holds a new record; otherwise WME_ID is set
                // from it so the update targets that row.
                if (string.IsNullOrEmpty(id))// 新增
                {                  
                    HJGL_WeldingMethodService.AddWeldMethod(weldMethod);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接方法信息");
                }
                else  // 修改             
                {
                    weldMethod.WME_ID = id;
                    HJGL_WeldingMethodService.UpdateWeldMethod(weldMethod);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接方法信息");
                }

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

        #region 判断是否可以删除

        /// <summary>
        /// 判断焊接方法是否可以删除
        /// </summary>
        /// <param name="id">焊接方法Id</param>
        /// <param name="isShow">是否提示</param>
        /// <returns>是否可以删除</returns>
        private bool judgementDelete(string id, bool isShow)
        {
            var values = string.Empty;
            

            // Any material-compare row that references this method makes values non-empty, which
            // blocks the delete.
            if (HJGL_MaterialCompareService.GetMaterialCompareCountByWME(id) > 0)
            {
                values = "焊口中已经使用了该焊接方法，不能删除！";                
            }
            
            if (string.IsNullOrEmpty(values))
            {
                return true;
            }
            else
            {
                // isShow only controls whether the reason is shown; the method returns false
                // either way.
                if (isShow)
                {
                    Alert.ShowInTop(values, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion


        /// <summary>
        /// 编码、名称查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

    }
}
