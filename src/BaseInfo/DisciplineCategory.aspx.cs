/*
 * Maintains discipline categories through a grid of every Base_DisciplineCategory row and a form
 * for the selected one. Selecting a row loads its category and remarks and keeps its id in
 * hfFormID. Save then updates that id, or inserts a new record when New has cleared the field. The
 * Delete button removes the record in hfFormID, and the context menu deletes every selected row.
 */
using System;
using BLL;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.BaseInfo
{
    public partial class DisciplineCategory : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup and the first bind run only on the first request, so postbacks keep paging and
            // form state.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
       
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // No filter is applied: all rows are read on every bind and paged in memory, with
            // RecordCount set to the full count so the pager shows the total.
            DataTable tb = SQLHelper.GetDataTableRunText(@"SELECT * FROM Base_DisciplineCategory",null);
            Grid1.RecordCount = tb.Rows.Count;

            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 修改数据
        #region 表格分页、排序
        /// <summary>
        /// 表格分页
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be on the grid before BindGrid reads it to choose the page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 页码下拉选择
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected size becomes the page size for the next bind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        #endregion

        #region 删除数据

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record EditData stored in hfFormID and clears the id so the next Save
            // inserts.
            BLL.DisciplineCategoryService.DeleteDisciplineCategoryById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Discipline Category");
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // The record for each selected row's first data key is deleted and logged, and the
            // grid rebinds once; with no selection nothing happens.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowId = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.DisciplineCategoryService.DeleteDisciplineCategoryById(rowId);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Discipline Category");
                }

                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 右键菜单修改事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Without a selection a warning is shown and the form is untouched.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            // Only SelectedRowID is loaded, even when several rows are selected.
            string rowID = Grid1.SelectedRowID;
            Model.Base_DisciplineCategory sort = BLL.DisciplineCategoryService.GetDisciplineCategoryById(rowID);
            if (sort!=null)
            {
                this.txtCategory.Text = sort.Category;
                this.txtRemark.Text = sort.Remarks;
                // Storing the id puts the form in update mode for Save and gives Delete its
                // target.
                this.hfFormID.Text = rowID;
                btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string rowID = this.hfFormID.Text;
            // The category text is checked for duplicates with the current id passed, so an edited
            // record may keep its own name.
            if (!BLL.DisciplineCategoryService.IsExitCategory(this.txtCategory.Text.Trim(), rowID))
            {
                Model.Base_DisciplineCategory sort = new Model.Base_DisciplineCategory
                {
                    Category = this.txtCategory.Text.Trim(),
                    Remarks = this.txtRemark.Text.Trim()
                };
                // An empty id means insert with a generated id; otherwise the record with the
                // stored id is updated.
                if (String.IsNullOrEmpty(rowID))
                {
                    sort.CategoryId = SQLHelper.GetNewID(typeof(Model.Base_DisciplineCategory));
                    BLL.DisciplineCategoryService.AddDisciplineCategory(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the discipline category");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    sort.CategoryId = rowID;
                    BLL.DisciplineCategoryService.UpdateDisciplineCategory(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the discipline category");
                    ShowNotify("Save  successfully!", MessageBoxIcon.Success);
                }

                this.BindGrid();
            }
            else
            {
                ShowNotify("The discipline category entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the current user's allowed button names for this menu constant; matching
            // buttons are un-hidden, and none are hidden here.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "BD69406B-D99B-4595-9246-A5D319627111");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }

                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }

                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

                // The Delete right shows both the form button and the context-menu item.
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 选行双击事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Row selection opens the record in the form, as the Modify menu item does.
            EditData();
        }

        #region 新增
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clearing hfFormID switches Save to insert, and Delete is disabled because no record
            // is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtCategory.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion
    }
}
