/*
 * Maintains the Base_Item table with a paged grid and an edit form for a name and a remark. The
 * grid is read with a plain SQL query, and lookups, writes and the duplicate check go through
 * BLL.ItemService. hfFormID carries the ID of the record in the form between postbacks: EditData
 * sets it, btnNew_Click and btnDelete_Click clear it, and btnSave_Click inserts when it is empty
 * and updates otherwise. Each add, change or delete logs an entry for the current user and rebinds
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FineUIPro;
using System.Web.UI;
using System.Data.OleDb;
using Model;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    /// <summary>
    /// FO检查项目
    /// </summary>
    public partial class Item : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first GET; postbacks rebind only from the handlers that
            // change data or paging.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The dropdown starts at the grid's page size so both agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT * FROM Base_Item";
            SqlParameter[] parameter = null;
            DataTable ds = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount holds the full row count, not the size of the current page.
            Grid1.RecordCount = ds.Rows.Count;
            // The full table and the grid go into GetPagedDataTable, and its result is what gets
            // bound.
            DataTable table = this.GetPagedDataTable(Grid1, ds);
            Grid1.DataSource = table;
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
            // Only the index is changed; BindGrid fetches the data again for that page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must parse as an integer, or Convert.ToInt32 throws a
            // FormatException.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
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
            // The ID is the one set by EditData; after btnNew_Click it is empty.
            BLL.ItemService.DeleteItemById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Item");
            // Clearing the ID makes the next save insert rather than target the deleted record.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 删除菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Nothing happens, and no message is shown, if no rows are selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Row indexes are positions on the current page, and the first data key of
                    // each row holds its ItemId.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.ItemService.DeleteItemById(rowID);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Item");
                }
                // The grid is rebound once, after all the selected rows are deleted.
                BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 编辑菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // This guard covers the edit menu, which can be clicked with nothing selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // Only the selected row's ID is read, so one record is loaded even when several rows
            // are selected.
            string rowID = Grid1.SelectedRowID;
            Model.Base_Item server = BLL.ItemService.GetItemById(rowID);
            if (server != null)
            {
                this.txtItem.Text = server.Item;
                this.txtRemark.Text = server.Remark;
                // Storing the ID switches btnSave_Click to update mode and gives btnDelete_Click
                // its target.
                this.hfFormID.Text = rowID;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string strId = this.hfFormID.Text;
            // The trimmed name, as it will be saved, is checked together with the current ID,
            // which is empty when adding.
            if (!BLL.ItemService.IsExitItem(this.txtItem.Text.Trim(), strId))
            {
                Model.Base_Item newServer = new Model.Base_Item
                {
                    Item = this.txtItem.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()

                };

                if (string.IsNullOrEmpty(strId))
                {
                    // New records get their key from SQLHelper.GetNewID, because the form never
                    // supplies one.
                    newServer.ItemId = SQLHelper.GetNewID(typeof(Model.Base_Item));
                    BLL.ItemService.AddItem(newServer);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Item");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // The update passes a new object with the existing ID instead of a loaded row;
                    // which columns UpdateItem writes is up to that service.
                    newServer.ItemId = strId;
                    BLL.ItemService.UpdateItem(newServer);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Item");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                // The form is reset and the grid rebound after both paths.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                // Nothing is saved here, and the form keeps the entered values for correction.
                ShowNotify("The Item entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 设置按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // The permission list is fetched for the current user and the fixed identifier passed
            // as the second argument.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "86A7E90B-148C-4B01-B57C-3C4F1549BDC9");
            // Buttons are only ever made visible here; one whose name is missing from the list
            // keeps its Hidden setting from the markup.
            if (buttonList.Count() > 0)
            {
                //新增
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                //修改
                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                //保存
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                //删除
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // A row click fills the form the same way the edit menu does.
            this.EditData();
        }
        #endregion

        #region 弹出新增窗口
        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // An empty ID puts the form in insert mode, and btnDelete is disabled while no record
            // is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtItem.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion
    }
}
