/*
 * Maintains material class records (code, name, remark) in a grid that can be searched, filtered
 * and paged, with an edit form next to it. Every grid event, and every save or delete that passes
 * its checks, ends in BindGrid. BindGrid rebuilds a parameterized query from the two search boxes
 * and then lets the base page apply column filters and paging. The hidden field hfFormID holds the
 * id that EditData loaded, and btnSave_Click adds a record when it is empty and updates one
 * otherwise. Deletes go through judgementDelete, which refuses an id whenever either of two
 * lookups returns rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using Model;
namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class MaterialClass : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request copies the grid's default page size into the dropdown and
            // binds; postbacks rebind through their own handlers.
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
            // The WHERE 1=1 lets each optional filter be appended as an "AND ..." clause without
            // tracking whether it is the first condition.
            string strSql = @"SELECT MaterialClassId,MaterialClassCode,MaterialClass,Remark FROM HJGL_BS_MaterialClass WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtMaterialClassCodeS.Text.Trim()))
            {
                strSql += " AND MaterialClassCode LIKE @MaterialClassCode";
                // The trimmed search text is passed as a parameter wrapped in %, so it matches
                // anywhere in the code. For example, " A1 " becomes %A1%. The text itself is never
                // spliced into the SQL string.
                listStr.Add(new SqlParameter("@MaterialClassCode", "%" + this.txtMaterialClassCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtMaterialClassS.Text.Trim()))
            {
                strSql += " AND MaterialClass LIKE @MaterialClass";
                listStr.Add(new SqlParameter("@MaterialClass", "%" + this.txtMaterialClassS.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the full query result, taken before column filters and paging
            // are applied, so the pager counts the rows the search boxes matched.
            Grid1.RecordCount = tb.Rows.Count;
            // Grid header filters are applied to the in-memory table, and GetPagedDataTable then
            // cuts out the rows for the grid's current page.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored on the grid before rebinding because BindGrid reads the
            // paging state from the grid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every value in the page-size dropdown must parse as an integer, or Convert.ToInt32
            // throws.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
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
        /// 列头排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Direction and field are stored on the grid first so the rebind picks them up.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// Deletes the record currently loaded in the form through hfFormID, whereas
        /// btnMenuDelete_Click deletes the rows selected in the grid.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission check takes the login project, the user, a fixed page id and the
            // delete-button constant; when it fails, the user sees only a warning.
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "ED7F4339-6598-40FE-86D4-AD4C8F06F045", BLL.Const.BtnDelete))
            {
                // isShow is true here, so a refused delete explains its reason in an alert.
                if (judgementDelete(hfFormID.Text, true))
                {
                    BLL.HJGL_MaterialClassService.DeleteMaterialClassById(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊评材质类别");
                    BindGrid();
                    // Queues the client-side function onNewButtonClick to run when the postback
                    // response arrives.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "ED7F4339-6598-40FE-86D4-AD4C8F06F045", BLL.Const.BtnDelete))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no rows selected the method does nothing, not even a rebind.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // When several rows are selected, refused rows are skipped silently so a batch
                // does not raise one error alert per row. A single selection still shows the
                // reason.
                if (Grid1.SelectedRowIndexArray.Length > 1) { isShow = false; }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // DataKeys is indexed by the row's position on the current page, and its first
                    // key holds the record id.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_MaterialClassService.DeleteMaterialClassById(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊评材质类别");
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // The grid is rebound once after the loop, so every deletion in the batch shows up
                // together.
                BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion
        #region 编辑事件
        /// <summary>
        /// 编辑菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "ED7F4339-6598-40FE-86D4-AD4C8F06F045", Const.BtnModify))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 编辑方法
        /// </summary>
        private void EditData()
        {
            // Editing needs a selection, and only SelectedRowID is loaded into the form.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.HJGL_BS_MaterialClass mainItem = BLL.HJGL_MaterialClassService.GetMaterialClassById(id);
            if (mainItem != null)
            {
                this.txtMaterialClassCode.Text = mainItem.MaterialClassCode;
                this.txtMaterialClass.Text = mainItem.MaterialClass;
                this.txtRemark.Text = mainItem.Remark;
                // Storing the id here turns the next save into an update instead of an add, and
                // enabling btnDelete lets the loaded record be deleted.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        #endregion
        #region 保存事件
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "ED7F4339-6598-40FE-86D4-AD4C8F06F045", Const.BtnSubmit))
            {
                string id = this.hfFormID.Text;
                // The trimmed code is checked together with the current id. If the check reports a
                // clash, a warning is shown and nothing is written.
                if (BLL.HJGL_MaterialClassService.IsExitMaterialClassCode(this.txtMaterialClassCode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此类别编号已存在！", MessageBoxIcon.Warning);
                    return;
                }

                Model.HJGL_BS_MaterialClass newItem = new Model.HJGL_BS_MaterialClass();
                newItem.MaterialClassCode = this.txtMaterialClassCode.Text.Trim();
                newItem.MaterialClass = this.txtMaterialClass.Text.Trim();
                newItem.Remark = this.txtRemark.Text.Trim();
                // When hfFormID is empty the record is new and gets a fresh id from GetNewID for
                // the model type; otherwise the loaded id is reused, so UpdateMaterialClass
                // targets the same row.
                if (string.IsNullOrEmpty(id))            // 增加 
                {
                    newItem.MaterialClassId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_MaterialClass));
                    BLL.HJGL_MaterialClassService.AddMaterialClass(newItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "添加焊评材质类别");
                }
                else                                    // 修改 
                {
                    newItem.MaterialClassId = id;
                    BLL.HJGL_MaterialClassService.UpdateMaterialClass(newItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "修改焊评材质类别");
                }

                // After a write the grid is rebound, a confirmation is shown, and onNewButtonClick
                // is queued for the client.
                BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除判断
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // content stays empty unless a lookup finds rows. If both lookups find rows, the steel
            // message overwrites the group message, so only one reason is shown.
            string content = string.Empty;

            var getGroup = BLL.HJGL_MaterialGroupService.GetMaterialGroupByMaterialClassId(id);
            if (getGroup.Count() > 0)
            {
                content = "焊评材质组别中已经使用了该焊评材质类别，不能删除！";
            }
            var getSteel = BLL.HJGL_MaterialService.GetSteelByMaterialType(id);
            if (getSteel.Count() > 0)
            {
                content = "材质定义中已经使用了该焊评材质类别，不能删除！";
            }
            // Returns true, which lets the caller delete, only when neither lookup returned any
            // rows.
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Shared handler for the search text boxes: any change reruns the query with the new text.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
