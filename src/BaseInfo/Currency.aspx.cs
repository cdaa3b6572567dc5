/*
 * Maintains the currency list in a paged grid with add, edit and delete. BindGrid reads every
 * Base_Currency row and pages it in memory, and each handler that changes data or paging calls it
 * again. hfFormID holds the id of the record loaded in the form, and an empty value means Save
 * inserts. Toolbar buttons are revealed once on first load from the user's permission list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    public partial class Currency : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request sets up buttons and binds. Postbacks rebind from their own
            // handlers.
            if (!IsPostBack)
            {
                GetButtonPower();
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #region 绑定Grid
        private void BindGrid()
        {
            string strSql = @"SELECT * FROM Base_Currency";
            // There is no filter and no parameters. Every row is read, RecordCount gets the full
            // count, and GetPagedDataTable cuts out the page matching Grid1's PageIndex and
            // PageSize.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Set before rebinding because BindGrid pages by the grid's current PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #region 删除事件 

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes the record loaded in the form and clears hfFormID so the next Save adds
            // rather than updates.
            BLL.CurrencyService.DeleteCurrencyById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Currency");
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }
        #endregion

        #region 顶部工具栏的删除
        /// <summary>
        /// 顶部菜单明细删除事件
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
            // Selected indices are positions on the bound page, and DataKeys gives each row's id.
            // Each delete is logged separately. The grid is rebound only when something was
            // selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.CurrencyService.DeleteCurrencyById(id);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Currency");
                }
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 顶部菜单明细编辑事件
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
            // With several rows selected, only SelectedRowID is loaded.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            Model.Base_Currency table = BLL.CurrencyService.GetCurrencyById(id);
            // An unknown id leaves the form unchanged. Otherwise storing the id in hfFormID makes
            // Save update and Delete remove this record.
            if (table != null)
            {
                this.txtCurrency.Text = table.Currency;
                this.txtRemark.Text = table.Remark;
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据（新增、编辑）
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string formId = this.hfFormID.Text;
            // The duplicate check gets the trimmed currency text together with the current form
            // id. On a hit nothing is saved and only a warning is shown.
            bool isExit = BLL.CurrencyService.IsExitCurrency(this.txtCurrency.Text.Trim(), formId);
            if (!isExit)
            {
                Model.Base_Currency newtable = new Model.Base_Currency
                {
                    Currency = this.txtCurrency.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim(),
                };
                // An empty hfFormID means add mode, so a new id is generated. Otherwise the record
                // with that id is overwritten with the form values.
                if (string.IsNullOrEmpty(formId))
                {

                    newtable.CurrencyId = SQLHelper.GetNewID(typeof(Model.Base_Currency));
                    BLL.CurrencyService.AddCurrency(newtable);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Currency");
                    this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    newtable.CurrencyId = formId;
                    BLL.CurrencyService.UpdateCurrency(newtable);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Currency");
                    this.ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                // Resets SimpleForm1's fields after either save path, then rebinds so the grid
                // shows the change.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                this.ShowNotify("The currency entered already exists！", MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region 获取权限按钮
        /// <summary>
        /// 获取权限按钮状态
        /// </summary>
        private void GetButtonPower()
        {
            // Buttons are only un-hidden here, so a missing permission leaves a button as the
            // markup sets it. The Delete permission reveals both delete buttons.
            List<string> spList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "957FC9B6-15E4-4596-9ED1-EBA49CC8BA7B");
            if (spList.Count() > 0)
            {
                if (spList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }

                if (spList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }

                if (spList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

                if (spList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 表格行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clears the form and hfFormID so the next Save inserts, and disables Delete because
            // no record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtCurrency.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
