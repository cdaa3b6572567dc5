/*
 * Maintains the Base_Const rows whose GroupId is 'TDC-Type' through a paged grid and an edit form
 * on one page. The first request unhides the buttons the user is allowed and fills the grid. Each
 * later action that changes data or paging rebinds it by reading the whole group again and taking
 * the current page. hfFormID carries the id of the loaded record between requests; it is empty for
 * a new entry, which sends Save to insert, and filled for an update. Save and the form's Delete
 * act only if the id still names a record of this group.
 */
using BLL;
namespace FineUIPro.Web.BaseInfo
{
    using System;
    using System.Linq;

    public partial class TDCType : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this block, because the handlers below rebind the grid when needed.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Shows the grid's starting page size in the dropdown, so later changes begin from
                // it.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {

            string strSql = @"SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId FROM dbo.Base_Const AS const WHERE const.GroupId = 'TDC-Type'";
            // The group's full row set is loaded on every bind; the query takes no parameters.
            System.Data.DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            // The total is set before paging; for example, 12 rows at a page size of 10 give two
            // pages, the second holding 2 rows.
            Grid1.RecordCount = tb.Rows.Count;
            System.Data.DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Set the index first, since BindGrid cuts the page from it.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示的记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A non-numeric value makes Convert.ToInt32 throw; otherwise the grid is rebound at
            // the new size.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Only an id of an existing record in this group is deleted; in every case the id is
            // then cleared and the grid rebound.
            if (IsInGroup(this.hfFormID.Text))
            {
                BLL.ConstService.DeleteConstById(this.hfFormID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the TDC-Type");// 写入日志
            }
            // An empty id makes the next Save insert a new record.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 记录是否属于本分组
        /// </summary>
        private static bool IsInGroup(string id)
        {
            // No id means new-record mode, which is never a member.
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            Model.Base_Const item = BLL.ConstService.GetConstById(id);
            // A null record means the id no longer exists.
            return item != null && item.GroupId == "TDC-Type";
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Acts on the grid's selected rows rather than on the form's id.
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // No selection means no delete and no rebind.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Each selected row's first data key serves as the record id; one log entry is
                    // added per row.
                    BLL.ConstService.DeleteConstById(Grid1.DataKeys[rowIndex][0].ToString());
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the TDC-Type");// 写入日志
                }
                // A single rebind follows the whole loop.
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        private void EditData()
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                // Warns and leaves the form untouched.
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            // Only the single row id the grid reports is used, whatever the number of selected
            // rows.
            string id = Grid1.SelectedRowID;
            Model.Base_Const station = BLL.ConstService.GetConstById(id);
            // If the record has vanished, the form keeps what it had.
            if (station != null)
            {
                this.txtConstValue.Text = station.ConstValue;
                this.txtConstText.Text = station.ConstText;
                // With the id stored, Save updates and the form's Delete becomes usable.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        ///  保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string id = this.hfFormID.Text;
            // An id that is stale or from another group ends Save silently.
            if (!string.IsNullOrEmpty(id) && !IsInGroup(id))
            {
                return;
            }
            // Each uniqueness check gets the trimmed input plus the current id, which is empty
            // when adding.
            var isExitConstValue = BLL.ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), id);
            var isExitConstText = BLL.ConstService.IsExitConstText(this.txtConstText.Text.Trim(), id);

            // Proceeds only when neither the value nor the text clashes; a value already used
            // elsewhere leads to the warning branch.
            if (!isExitConstValue && !isExitConstText)
            {
                Model.Base_Const Filter = new Model.Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim(),
                };

                // Only inserts set GroupId; updates send just the id, value and text.
                if (string.IsNullOrEmpty(id))
                {
                    Filter.GroupId = "TDC-Type";
                    // The new key comes from SQLHelper.GetNewID for Base_Const.
                    Filter.ConstId = SQLHelper.GetNewID(typeof(Model.Base_Const));
                    BLL.ConstService.AddConst(Filter);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the TDC-Type");// 写入日志
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    Filter.ConstId = id;
                    BLL.ConstService.UpdateConst(Filter);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the TDC-Type");// 写入日志
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }

                // A successful write resets the form and rebinds the grid.
                this.SimpleForm1.Reset();    // 重置
                this.BindGrid();
            }
            else
            {
                // A clash writes nothing and leaves the input in place.
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the user's granted button names for a fixed page key; missing names leave the
            // buttons as declared.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "AB9D0EAB-5A48-4C11-B4BC-B7D6572367E7");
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
                // "Delete" reveals both the form's button and the menu entry.
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Puts the form in insert mode, with Delete off until a row is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtConstValue.Text = string.Empty;
            this.txtConstText.Text = string.Empty;
            this.btnDelete.Enabled = false;
        } 
        #endregion

        #region 行点击
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // A row click loads the record the same way the Edit menu does.
            EditData();
        } 
        #endregion
    }
}
