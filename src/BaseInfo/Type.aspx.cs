/*
 * Maintains service types with a paged grid and an inline edit form. The grid is filled from every
 * Base_Type row and paged in memory. A selected row is loaded into the form and its id is kept in
 * hfFormID. Save checks the name against TypeService.IsExitType, then adds or updates depending on
 * that id, logs and rebinds. The form's Delete button removes the record held in the same hidden
 * field. Permissions read once at first load decide which buttons are visible.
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
    public partial class Type : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialization runs only on the first request; later requests are driven by the
            // event handlers, which rebind as needed.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Aligns the page-size dropdown with the grid's configured size.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        #region 查询绑定GRID
        /// <summary>
        /// Reads every row with no filter or parameters. The full count must be set as RecordCount
        /// before paging, so the pager can compute totals; for example, 25 rows at PageSize 10 give
        /// 3 pages. GetPagedDataTable is then given the whole table and returns the rows that are
        /// bound.
        /// </summary>
        private void BindGrid()
        {
            string sqlText = "SELECT * FROM Base_Type";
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
            // The grid's page index is updated before BindGrid reads it.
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
            // Parses the chosen size as an int; it takes effect on the rebind that follows.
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
            // Deletes whichever record hfFormID holds, not the current grid selection.
            TypeService.DeleteTypeById(this.hfFormID.Text);
            Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Type");
            // Clearing the id and disabling Delete puts the form back into new-record mode.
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
            // No selection means no action. Each selected row is deleted and logged on its own,
            // followed by a single rebind.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The row's first data key, at its position on the current page, identifies
                    // the record.
                    string TypeId = Grid1.DataKeys[rowIndex][0].ToString();
                    TypeService.DeleteTypeById(TypeId);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Service Type");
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
            // Warns and returns when nothing is selected, leaving the form unchanged.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // The form is filled from the row reported by SelectedRowID only.
            string id = Grid1.SelectedRowID;
            var q = TypeService.GetTypeById(id);
            // An id with no matching record leaves the form as it was.
            if (q != null)
            {
                this.txtType.Text = q.Type;
                this.txtRemark.Text = q.Remark;
                // The stored id makes the next Save an update and gives Delete its target.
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
            // Selecting a row opens it for editing just like the edit menu.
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
            // An empty id selects the insert branch; a non-empty id selects the update branch.
            string id = this.hfFormID.Text;
            // IsExitType is given the trimmed name and the current id; when it returns true, only
            // the warning is shown.
            if (!TypeService.IsExitType(this.txtType.Text.Trim(), id))
            {
                // The local variable named Type holds the Model.Base_Type instance being saved.
                var Type = new Model.Base_Type
                {
                    Type = this.txtType.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };
                if (string.IsNullOrEmpty(id))
                {
                    // The key for a new row comes from SQLHelper.GetNewID for the Base_Type model
                    // type.
                    Type.TypeId = SQLHelper.GetNewID(typeof(Model.Base_Type));
                    TypeService.AddType(Type);
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Service Type");
                }
                else
                {
                    Type.TypeId = id;
                    TypeService.UpdateType(Type);
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Service Type");
                }
                // Clearing and rebinding happen only after a write, so a rejected name remains
                // visible.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The Type entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Loads the button names allowed for this user and menu id; with none, every button
            // stays as the markup declares. Delete permission unhides both the form button and the
            // context-menu item.
            List<string> btnList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A68CA4E2-6555-49A3-8B78-7A54499306C7");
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
            // Prepares a blank form: no id, empty fields and Delete disabled, so the next Save
            // inserts.
            this.hfFormID.Text = string.Empty;
            this.txtType.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
