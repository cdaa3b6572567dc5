/*
 * Maintains the list of tax rates on one page: a paged grid shows every Base_TaxRate row, and a
 * side form edits one record at a time. Selecting a row or using the edit menu loads that record
 * into the form and stores its id in the hidden field hfFormID. That id later decides whether Save
 * inserts or updates, and which record the form's Delete button removes. Save first rejects a rate
 * value that already exists, then writes through TaxRateService, logs the action and rebinds the
 * grid. Button visibility comes from the user's permission list, read once on the first request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FineUIPro.Web.common;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    public partial class TaxRate : PageBase
    {
        #region 加载
        /// <summary>
        /// Permissions, the page-size dropdown and the first grid fill are handled only on the
        /// initial request; after that, each event handler rebinds the grid itself.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Copying the grid's page size into the dropdown keeps the two in step before the
                // user changes either.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        #region 查询绑定GRID
        /// <summary>
        /// Reads every row with no filter or parameters. The full count goes to RecordCount so the
        /// pager can work out page totals; for example, 45 rows at PageSize 20 give 3 pages.
        /// GetPagedDataTable is then given the whole table and returns the rows that are bound.
        /// </summary>
        private void BindGrid()
        {
            string sqlText = "SELECT * FROM Base_TaxRate";
            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(sqlText, parameter);

            this.Grid1.RecordCount = tb.Rows.Count;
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
            // The new index must be stored before rebinding, because BindGrid reads Grid1's paging
            // state.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 下拉选择分页数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an int and becomes the page size used by the next
            // bind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record loaded in the form, identified by hfFormID rather than by the
            // grid selection.
            TaxRateService.DeleteTaxRateById(this.hfFormID.Text);
            Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Tax Rate!");
            // Clearing the id means a later Save creates a new record instead of targeting the
            // deleted one.
            this.hfFormID.Text = string.Empty;
            BindGrid();
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Does nothing when no row is selected. Otherwise each selected row gets one delete
            // and one log entry, and the grid is rebound once after the loop.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The key is the first data key of the row at that position on the current
                    // page.
                    string taxRateId = Grid1.DataKeys[rowIndex][0].ToString();
                    TaxRateService.DeleteTaxRateById(taxRateId);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Tax Rate");
                }
                BindGrid();
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 修改 
        /// </summary>
        private void EditData()
        {
            // With no selection the form is left unchanged and a warning appears in the top-level
            // window.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // Only the row reported by SelectedRowID is loaded into the form.
            string id = Grid1.SelectedRowID;
            var q = TaxRateService.GetTaxRateById(id);
            // When the id matches no record, the form keeps whatever it showed before.
            if (q != null)
            {
                // A missing rate is shown as an empty box rather than as zero.
                this.txtTaxRate.Text = q.TaxRate.HasValue ? q.TaxRate.ToString() : "";
                this.txtRemark.Text = q.Remarks;
                // Storing the id makes the next Save an update of this record.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty id means a new record; any other value is the id of the record being
            // edited.
            string taxRateId = this.hfFormID.Text;
            // IsExitTaxRate gets the trimmed text and the current id; when it returns true,
            // nothing is written and only a warning is shown.
            if (!TaxRateService.IsExitTaxRate(this.txtTaxRate.Text.Trim(), taxRateId))
            {
                var TaxRate = new Model.Base_TaxRate
                {
                    Remarks = this.txtRemark.Text.Trim()
                };
                // The trimmed text is converted with Funs.GetNewDecimal before it is assigned to
                // the rate.
                TaxRate.TaxRate = Funs.GetNewDecimal(this.txtTaxRate.Text.Trim());
                if (string.IsNullOrEmpty(taxRateId))
                {
                    // A new key is generated by SQLHelper.GetNewID for the Base_TaxRate model
                    // type.
                    TaxRate.TaxRateId = SQLHelper.GetNewID(typeof(Model.Base_TaxRate));
                    TaxRateService.AddTaxRate(TaxRate);
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Tax Rate!");
                }
                else
                {
                    TaxRate.TaxRateId = taxRateId;
                    TaxRateService.UpdateTaxRate(TaxRate);
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Tax Rate!");
                }
                // The form is reset only after a successful save, so a rejected duplicate keeps
                // what the user typed.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The Tax Rate entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion


        #region 获取按钮权限
        /// <summary>
        /// Reads the button names granted to the current user for this page's menu id and unhides
        /// the matching controls. An empty list leaves every button as the markup set it. Delete
        /// permission reveals both the form button and the context-menu item.
        /// </summary>
        private void GetButtonPower()
        {
            List<string> btnList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "4C34DA84-1013-482D-8F78-F808F6CAED2A");
            if (btnList.Count() > 0)
            {
                if (btnList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (btnList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (btnList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                if (btnList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clears the id and the inputs so that the next Save inserts a record, and disables
            // Delete because no record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtTaxRate.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
