/*
 * Maintains material group records: code, name, remark and an optional material class. The grid
 * joins the class table so the class name can be shown and searched. Page_Load fills the class
 * dropdown once and binds the grid, and every grid event and every completed write calls BindGrid
 * again. BindGrid combines up to three LIKE searches with column filters and paging. hfFormID
 * holds the id that EditData loaded, and btnSave_Click adds a record when it is empty and updates
 * otherwise. judgementDelete refuses a group for which the steel lookup returns rows.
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
    public partial class MaterialGroup : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Done only on the first request, so postbacks keep the dropdown's items and the
                // user's selection.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpMaterialClassId.DataTextField = "MaterialClass";
                // The dropdown shows the class name but stores MaterialClassId, which is the value
                // saved on the group.
                this.drpMaterialClassId.DataValueField = "MaterialClassId";
                this.drpMaterialClassId.DataSource = BLL.HJGL_MaterialClassService.GetMaterialClassList();
                this.drpMaterialClassId.DataBind();
                // Adds the placeholder that the save and edit code compare with Const._Null.
                BLL.Funs.FineUIPleaseSelect(this.drpMaterialClassId);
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
            // The LEFT JOIN keeps groups that have no class, or whose class row is missing. Their
            // MaterialClass column is null, and such rows never match a class-name search because
            // LIKE on null does not match.
            string strSql = string.Format(@"SELECT MG.MaterialGroupId,MG.MaterialGroupCode,MG.MaterialGroup,MG.Remark,MG.MaterialClassId,MC.MaterialClass FROM dbo.HJGL_BS_MaterialGroup AS MG LEFT JOIN HJGL_BS_MaterialClass AS MC ON MC.MaterialClassId = MG.MaterialClassId  WHERE 1=1");
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each non-empty box adds its own parameterized LIKE, and all of them must hold. For
            // example, code "G" and class "C" add conditions on MaterialGroupCode and
            // MaterialClass with the values %G% and %C%.
            if (!string.IsNullOrEmpty(this.txtMaterialGroupCodeS.Text.Trim()))
            {
                strSql += " AND MG.MaterialGroupCode LIKE @MaterialGroupCode";
                listStr.Add(new SqlParameter("@MaterialGroupCode", "%" + this.txtMaterialGroupCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtMaterialGroupS.Text.Trim()))
            {
                strSql += " AND MG.MaterialGroup LIKE @MaterialGroup";
                listStr.Add(new SqlParameter("@MaterialGroup", "%" + this.txtMaterialGroupS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtMaterialClassS.Text.Trim()))
            {
                strSql += " AND MC.MaterialClass LIKE @MaterialClass";
                listStr.Add(new SqlParameter("@MaterialClass", "%" + this.txtMaterialClassS.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total counts the query result before grid filters and paging trim it.
            Grid1.RecordCount = tb.Rows.Count;
            // Header filters are applied in memory, and then only the current page's rows are
            // bound.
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
            // The page index is stored on the grid before the rebind reads it.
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
            // Every page-size value must parse as an integer, or Convert.ToInt32 throws.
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
            // Sort settings are stored on the grid first so the rebind uses them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// Deletes the group loaded in the form, identified by hfFormID, after the permission check
        /// for this page's fixed id.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "41E514DA-8991-43B6-A62D-E24F6C6825E8", BLL.Const.BtnDelete))
            {
                // A refusal is shown here because isShow is true.
                if (judgementDelete(hfFormID.Text, true))
                {
                    BLL.HJGL_MaterialGroupService.DeleteMaterialGroupById(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊评材质组别");
                    BindGrid();
                    // Queues the client-side function onNewButtonClick for when the response
                    // arrives.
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
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "41E514DA-8991-43B6-A62D-E24F6C6825E8", BLL.Const.BtnDelete))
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
            // Nothing happens when no rows are selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // With several rows selected, refusals are skipped without an alert for each row.
                if (Grid1.SelectedRowIndexArray.Length > 1) { isShow = false; }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The row index refers to the current page, and the first data key holds the
                    // group id.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_MaterialGroupService.DeleteMaterialGroupById(rowID);
                        BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊评材质组别");
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // The grid is rebound once, after every selected row has been handled.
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
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "41E514DA-8991-43B6-A62D-E24F6C6825E8", Const.BtnModify))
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
            // Editing needs a selection; only SelectedRowID is loaded into the form.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            // If no group is found for the id, the form keeps its previous contents.
            Model.HJGL_BS_MaterialGroup mainItem = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(id);
            if (mainItem != null)
            {
                this.txtMaterialGroupCode.Text = mainItem.MaterialGroupCode;
                this.txtMaterialGroup.Text = mainItem.MaterialGroup;
                this.txtRemark.Text = mainItem.Remark;
                // With no class stored, the dropdown returns to the placeholder.
                if (!string.IsNullOrEmpty(mainItem.MaterialClassId))
                {
                    this.drpMaterialClassId.SelectedValue = mainItem.MaterialClassId.ToString();
                }
                else
                {
                    this.drpMaterialClassId.SelectedValue = Const._Null;
                }
                // Storing the id makes the next save an update, and enabling btnDelete allows this
                // group to be deleted.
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
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "41E514DA-8991-43B6-A62D-E24F6C6825E8", Const.BtnSubmit))
            {
                string id = this.hfFormID.Text;
                // The trimmed code is checked together with the current id. A clash stops the save
                // with a warning before anything is written.
                if (BLL.HJGL_MaterialGroupService.IsExitMaterialGroupCode(this.txtMaterialGroupCode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此组别代号已存在！", MessageBoxIcon.Warning);
                    return;
                }

                Model.HJGL_BS_MaterialGroup newItem = new Model.HJGL_BS_MaterialGroup();
                newItem.MaterialGroupCode = this.txtMaterialGroupCode.Text.Trim();
                newItem.MaterialGroup = this.txtMaterialGroup.Text.Trim();
                newItem.Remark = this.txtRemark.Text.Trim();
                // With the placeholder selected, MaterialClassId stays unset, so the group is
                // saved without a class.
                if (this.drpMaterialClassId.SelectedValue != Const._Null)
                {
                    newItem.MaterialClassId = this.drpMaterialClassId.SelectedValue;
                }
                // An empty hfFormID means a new group, which gets a fresh id from GetNewID;
                // otherwise the loaded id is reused for UpdateMaterialGroup.
                if (string.IsNullOrEmpty(id))            // 增加 
                {
                    newItem.MaterialGroupId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_MaterialGroup));
                    BLL.HJGL_MaterialGroupService.AddMaterialGroup(newItem);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "添加焊评材质组别");
                }
                else                                    // 修改 
                {
                    newItem.MaterialGroupId = id;
                    BLL.HJGL_MaterialGroupService.UpdateMaterialGroup(newItem);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "修改焊评材质组别");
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
            string content = string.Empty;

            // Deletion is allowed only when this lookup returns no rows for the group id.
            var getSteel= BLL.HJGL_MaterialService.GetSteelByMaterialGroup(id);
            if (getSteel.Count() > 0)
            {
                content = "材质定义中已经使用了该焊评材质组别，不能删除！";
            }
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                // When isShow is false, as in a multi-row delete, the group is skipped without an
                // alert.
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Shared handler for the three search boxes: any change reruns the query.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
