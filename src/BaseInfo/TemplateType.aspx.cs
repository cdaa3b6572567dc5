/*
 * Maintains template types with a paged grid and an inline edit form on the same page. Every
 * Base_TemplateType row is read, counted and paged in memory. Choosing a row loads its name and
 * remark into the form and puts its id into hfFormID. That hidden id drives both the Delete button
 * and whether Save adds or updates. Save refuses a type name that IsExitTemplateType reports as
 * existing, writes through TemplateTypeService, logs, notifies and rebinds. Button visibility is
 * set once from the user's permissions.
 */
using System;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using FineUIPro.Web.common;
using BLL;
using System.Web.Security;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.BaseInfo
{
    public partial class TemplateType : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; postbacks are handled by the event handlers,
            // each of which rebinds the grid.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The dropdown is set to the grid's current page size so both show the same value.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        #region 查询绑定GRID
        /// <summary>
        /// Reads every row with no filter or parameters. The total row count must go into
        /// RecordCount before paging, so the pager can compute pages; for example, 30 rows at
        /// PageSize 10 give 3 pages. GetPagedDataTable is then given the whole table and returns
        /// the rows that are bound.
        /// </summary>
        private void BindGrid()
        {
            string sqlText = "SELECT * FROM Base_TemplateType";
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
            // Store the requested page first, because BindGrid reads the grid's page index.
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
            // Parses the chosen size as an int and applies it on the next bind.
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
            // Removes the record held in hfFormID, the one last loaded into the form.
            TemplateTypeService.DeleteTemplateTypeById(this.hfFormID.Text);
            Sys_LogService.AddLog(this.CurrUser.UserId, "Delete TemplateType");
            // Clearing the id and disabling the button returns the form to new-record mode, so the
            // next Save inserts.
            this.hfFormID.Text = string.Empty;
            this.btnDelete.Enabled = false;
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
            // An empty selection does nothing. Each selected row is deleted and logged
            // individually, then the grid is rebound once.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of the row, indexed by its position on the current page,
                    // is the record id.
                    string TemplateTypeId = Grid1.DataKeys[rowIndex][0].ToString();
                    TemplateTypeService.DeleteTemplateTypeById(TemplateTypeId);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Delete TemplateType");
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
            // Without a selection the user gets a warning and the form keeps its current values.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // Only the row given by SelectedRowID is loaded.
            string id = Grid1.SelectedRowID;
            var q = TemplateTypeService.GetTemplateTypeById(id);
            // If no record matches the id, the form is not touched.
            if (q != null)
            {
                this.txtTemplateType.Text = q.TemplateType;
                this.txtRemark.Text = q.Remark;
                // Keeping the id in the hidden field links the next Save and Delete to this
                // record.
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
            // A row click loads the record exactly as the edit menu does.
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
            // An empty id means insert; otherwise the record with this id is updated.
            string id = this.hfFormID.Text;
            // The duplicate check gets the trimmed name plus the current id; when it returns true,
            // the warning branch runs and nothing is saved.
            if (!TemplateTypeService.IsExitTemplateType(this.txtTemplateType.Text.Trim(), id))
            {
                var TemplateType = new Model.Base_TemplateType
                {
                    TemplateType = this.txtTemplateType.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };
                if (string.IsNullOrEmpty(id))
                {
                    // New records get their key from SQLHelper.GetNewID for the Base_TemplateType
                    // model type.
                    TemplateType.TemplateTypeId = SQLHelper.GetNewID(typeof(Model.Base_TemplateType));
                    TemplateTypeService.AddTemplateType(TemplateType);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add the TemplateType");
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    TemplateType.TemplateTypeId = id;
                    TemplateTypeService.UpdateTemplateType(TemplateType);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the TemplateType");
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                // Reset and rebind happen only on success, so a rejected name stays in the form
                // for correction.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The TemplateType entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Permissions are read for the current user against this page's menu id. If the list
            // is empty, the buttons stay as declared in the markup. Each granted name unhides its
            // controls, and Delete reveals both the form button and the context-menu item.
            List<string> btnList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "15D8402F-1052-4163-8543-13680F92195C");
            if (btnList.Count() > 0)
            {
                //新增权限
                if (btnList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                //修改权限
                if (btnList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                //保存权限
                if (btnList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                //删除权限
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
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Empties the id and fields for a fresh entry and disables Delete while no record is
            // loaded.
            this.hfFormID.Text = string.Empty;
            this.txtTemplateType.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
