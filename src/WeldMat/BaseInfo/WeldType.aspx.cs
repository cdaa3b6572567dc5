/*
 * Maintains the Weld_WeldType list on one page: a grid filtered by a name search box, plus an edit
 * form for name, unit and remark. Every grid event, save and delete ends in BindGrid, which
 * re-queries the table, applies the grid's column filters and then cuts out the current page. The
 * hidden field hfFormID carries the edit state between requests: EditData fills it with the
 * selected record's id, btnSave_Click updates when it is set and inserts when it is empty, and
 * btnDelete_Click deletes the record it names. Each button handler first checks the user's
 * permission for a named action on the same fixed menu identifier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class WeldType : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page size list is synced and the grid bound only on the first request; postbacks
            // rebind from their own handlers.
            if (!IsPostBack)
            {
                // Selects the page-size entry that matches the grid's configured size, so the
                // dropdown and the grid agree before any change.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional name condition below be appended with a leading AND
            // whether or not it is used.
            string strSql = @"SELECT WeldTypeId, WeldTypeName, WeldUnit, Remark FROM Weld_WeldType WHERE 1=1 ";

            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND WeldTypeName LIKE @WeldTypeName";
                // The search text goes in as a parameter with wildcards on both sides, so Ag
                // matches any name containing Ag; an empty or all-space box adds no condition and
                // lists every type.
                listStr.Add(new SqlParameter("@WeldTypeName", "%" + this.txtName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the number of rows the query returned, taken before the grid's column
            // filters are applied.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Paging and ordering come from the grid's own properties, which the handlers below
            // set just before calling BindGrid.
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion
        
        #region 分页排序
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored on the grid before rebinding, because BindGrid builds
            // the page from Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
         /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is stored on the grid first; PageIndex is left as it was.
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
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Both sort properties are stored before BindGrid so the rebuilt page follows the
            // clicked column.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除本地数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deleting from the form acts on the record loaded into hfFormID by EditData, not on
            // the grid selection; the permission check comes first and a denied user only sees a
            // warning.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "84A5B601-BBF4-475B-98B9-B8A603842523", "删除"))
            {
                // isShow is true here, so a type still used by weld info shows the reason and
                // nothing is deleted.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.WeldTypeService.DeleteWeldTypeById(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊材类型");
                    this.BindGrid();
                    // Asks the client to run onNewButtonClick after this response, the same step
                    // taken after every save and delete.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 明细菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "84A5B601-BBF4-475B-98B9-B8A603842523", "删除"))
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
            // With no selected rows nothing happens, not even a message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // Blocking messages are shown only for a single-row delete; with two or more rows
                // a type still in use is skipped silently and the other rows are still deleted.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is the WeldTypeId to delete.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        BLL.WeldTypeService.DeleteWeldTypeById(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊材类型");
                        // The success notice is raised once per deleted row, inside the loop.
                        ShowNotify("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // The grid is rebound once after the loop, not per row.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "84A5B601-BBF4-475B-98B9-B8A603842523", "修改"))
            {
                this.EditData();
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
            // With no selection the form is left unchanged and a warning is shown.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // Only the row given by SelectedRowID is loaded into the form.
            string id = Grid1.SelectedRowID;
            Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(id);
            if (weldType != null)
            {
                this.txtWeldTypeName.Text = weldType.WeldTypeName;
                this.txtWeldUnit.Text = weldType.WeldUnit;
                this.txtRemark.Text = weldType.Remark;
                // Storing the id switches btnSave_Click from insert to update and gives
                // btnDelete_Click its target.
                this.hfFormID.Text = id;

                // Enables the form's delete button now that hfFormID names a record.
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "84A5B601-BBF4-475B-98B9-B8A603842523", "提交"))
            {
                // An empty hfFormID means a new record; a set one means the record loaded by
                // EditData.
                string id = this.hfFormID.Text;
                
                // The duplicate-name check runs before anything is written and receives the
                // current id along with the trimmed name; a hit stops the save with a warning.
                if (BLL.WeldTypeService.IsExitWeldTypeName(this.txtWeldTypeName.Text.Trim(), id))
                {
                    Alert.ShowInTop("此焊材类型已存在！", MessageBoxIcon.Warning);
                    return;
                }
                // A fresh model is built from the trimmed form fields on both paths, so an update
                // writes every field from the form.
                Model.Weld_WeldType weldType = new Model.Weld_WeldType();
                weldType.WeldTypeName = this.txtWeldTypeName.Text.Trim();
                weldType.WeldUnit = this.txtWeldUnit.Text.Trim();
                weldType.Remark = this.txtRemark.Text.Trim();

                if (string.IsNullOrEmpty(id))
                {
                    // A new key is generated by SQLHelper.GetNewID for the Weld_WeldType type and
                    // set on the model before it is added.
                    id = SQLHelper.GetNewID(typeof(Model.Weld_WeldType));
                    weldType.WeldTypeId = id;
                    BLL.WeldTypeService.AddWeldType(weldType);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊材类型");
                }
                else
                {
                    weldType.WeldTypeId = id;
                    BLL.WeldTypeService.UpdateWeldType(weldType);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊材类型");
                }

                // The grid is rebound so the saved row shows at once, then the notice and the
                // client script follow.
                this.BindGrid();
                ShowNotify("保存成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 判断删除
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id">焊材类型</param>
        /// <param name="isShow">是否显示提示</param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // content stays empty when no rule blocks the delete, and an empty content is what
            // makes the method return true.
            string content = string.Empty;
            //焊材信息设置中已经使用了该焊材类型，不能删除！
            if (BLL.WeldInfoService.GetWeldInfoByWeldTypeId(id) > 0)
            {
                // Any count above zero from WeldInfoService for this type id blocks the delete;
                // zero allows it.
                content = "焊材信息设置中已经使用了该焊材类型，不能删除！";
            }
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                // When isShow is false the refusal is silent and the caller just skips the row.
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region 编辑表中列事件
        /// <summary>
        /// 页面的编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // A text change in any box wired to this handler reruns the query with the current
            // search text.
            this.BindGrid();
        }
        #endregion
    }
}
