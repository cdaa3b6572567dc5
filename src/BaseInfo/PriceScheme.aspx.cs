/*
 * Maintains the Base_PriceScheme table with a paged grid and an edit form for a scheme name and a
 * remark. The grid is read with a plain SQL query, and record lookups, writes and the duplicate
 * check go through BLL.PriceSchemeService. hfFormID holds the ID of the record being edited:
 * EditData sets it, btnNew_Click and btnDelete_Click clear it, and btnSave_Click inserts when it
 * is empty and updates otherwise. Each add, change or delete logs an entry for the current user
 * and rebinds the grid.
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
    /// 加价方案
    /// </summary>
    public partial class PriceScheme : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first GET; postbacks rebind only from handlers that change
            // data or paging.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The dropdown is set from the grid so both show the same starting page size.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT * FROM Base_PriceScheme";
            SqlParameter[] parameter = null;
            DataTable ds = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the whole table's row count, for example 45, not the number of rows
            // on one page.
            Grid1.RecordCount = ds.Rows.Count;
            // The full table and the grid are passed to GetPagedDataTable, and the returned table
            // is bound.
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
            // Only PageIndex changes; BindGrid reloads the data for that page.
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
            // The ID is the one EditData stored; after btnNew_Click it is empty.
            BLL.PriceSchemeService.DeletePriceSchemeById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Price Scheme");
            // Clearing the ID ensures the next save inserts a new record.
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
            // With nothing selected the method does nothing and shows no message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Row indexes are positions on the current page, and the first data key of
                    // each row holds its PriceSchemeId.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.PriceSchemeService.DeletePriceSchemeById(rowID);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Price Scheme");
                }
                // The grid is rebound once, after every selected row is deleted.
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
            // Only the selected row's ID is used, so one record is loaded even when several rows
            // are selected.
            string rowID = Grid1.SelectedRowID;
            Model.Base_PriceScheme server = BLL.PriceSchemeService.GetPriceSchemeById(rowID);
            if (server != null)
            {
                this.txtPriceScheme.Text = server.PriceScheme;
                this.txtRemark.Text = server.Remark;
                // Storing the ID puts btnSave_Click in update mode and gives btnDelete_Click its
                // target.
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
            // The check gets the trimmed name, as it will be stored, plus the current ID, which is
            // empty for a new record.
            if (!BLL.PriceSchemeService.IsExitPriceScheme(this.txtPriceScheme.Text.Trim(), strId))
            {
                Model.Base_PriceScheme newServer = new Model.Base_PriceScheme
                {
                    PriceScheme = this.txtPriceScheme.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()

                };

                if (string.IsNullOrEmpty(strId))
                {
                    // New records take their key from SQLHelper.GetNewID, because the form does
                    // not supply one.
                    newServer.PriceSchemeId = SQLHelper.GetNewID(typeof(Model.Base_PriceScheme));
                    BLL.PriceSchemeService.AddPriceScheme(newServer);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Price Scheme");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // The update sends a new object carrying the existing ID rather than a stored
                    // row; which columns UpdatePriceScheme writes is up to that service.
                    newServer.PriceSchemeId = strId;
                    BLL.PriceSchemeService.UpdatePriceScheme(newServer);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Price Scheme");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                // After either path the form is cleared and the grid reloaded.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                // Nothing is written in this branch, and the entered values stay in the form.
                ShowNotify("The Price Scheme entered already exists！", MessageBoxIcon.Warning);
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
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "4466DC8D-C7E5-4C21-9A94-EE2985C4BEDD");
            // Visibility is only ever switched on here; a button whose name is missing from the
            // list keeps its Hidden setting from the markup.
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
            // A row click loads the scheme through the same path as the edit menu.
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
            // Clearing the ID puts the form in insert mode, and btnDelete is disabled while no
            // record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtPriceScheme.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion
    }
}
