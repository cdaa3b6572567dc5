/*
 * Maintains the Base_FOOffset table on one page: a paged grid lists every row and an edit form
 * beside it holds one record. Clicking a row or using the edit menu fills the form and stores that
 * row's ID in hfFormID. That hidden field is the state the handlers share: btnSave_Click inserts
 * when it is empty and updates otherwise, and btnDelete_Click removes the row it names. Reads for
 * editing and all writes go straight through Funs.DB, while the grid reads through SQLHelper. Each
 * change writes a log entry under the current user and rebinds the grid, and button visibility is
 * set once, on the first load, from the user's permissions.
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
    /// FO 偏离
    /// </summary>
    public partial class FOOffset : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Permissions, page size and the first bind run only on the initial GET; postbacks
            // keep the grid's state and rebind only in the handlers that change data or paging.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The dropdown is set to the grid's page size so the two agree on first display;
                // ddlPageSize_SelectedIndexChanged later sets the grid from the dropdown.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"SELECT * FROM Base_FOOffset";
            SqlParameter[] parameter = null;
            DataTable ds = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the full row count of the table, for example 45, not the number of
            // rows on the current page, so the pager can work out the page count from it.
            Grid1.RecordCount = ds.Rows.Count;
            // The whole table is loaded, and GetPagedDataTable receives it together with the
            // grid's current PageIndex and PageSize; the table it returns is what gets bound.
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
            // Only the index changes here; BindGrid reloads the table and takes the new page from
            // it.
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
            // The selected value must parse as an integer or Convert.ToInt32 throws a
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
            // hfFormID was filled by EditData; after btnNew_Click or an earlier delete it is
            // empty, so no row matches and nothing is deleted.
            var q = Funs.DB.Base_FOOffset.FirstOrDefault(x => x.FOOffsetId == this.hfFormID.Text);
            if (q != null)
            {
                Funs.DB.Base_FOOffset.DeleteOnSubmit(q);
                Funs.DB.SubmitChanges();
            }
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete FO Offset");
            // Clearing the ID makes the next save insert a new row instead of updating the deleted
            // one.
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
            // With nothing selected the method does nothing and shows no message, unlike EditData.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Row indexes refer to the rows of the current page, and the first data key of
                    // each row holds its FOOffsetId.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var q = Funs.DB.Base_FOOffset.FirstOrDefault(e => e.FOOffsetId == rowID);
                    if (q != null)
                    {
                        Funs.DB.Base_FOOffset.DeleteOnSubmit(q);
                        // Each deletion is submitted on its own, so rows already deleted stay
                        // deleted if a later row fails.
                        Funs.DB.SubmitChanges();
                    }
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete FO Offset");
                }
                // The grid is rebound once, after all the selected rows have been handled.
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
            // This guard covers the edit menu, which can be clicked with no row selected; a row
            // click always comes with a selection.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // SelectedRowID gives the ID of the grid's selected row; with several rows selected
            // only that one row is loaded into the form.
            string Id = Grid1.SelectedRowID;
            var q = Funs.DB.Base_FOOffset.FirstOrDefault(e => e.FOOffsetId == Id);
            if (q != null)
            {
                this.txtFONO.Text = q.FO_NO;
                // A null Offset shows as an empty box; a value is written with decimal.ToString,
                // which formats it in the current culture.
                this.txtOffset.Text = q.Offset.HasValue ? q.Offset.ToString() : "";
                this.txtRemark.Text = q.Remark;
                // Storing the ID here is what switches btnSave_Click to update mode and gives
                // btnDelete_Click its target.
                this.hfFormID.Text = Id;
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
            // An empty ID means insert, and any other value is the row loaded by EditData.
            string strRowID = this.hfFormID.Text;
            // The duplicate check uses the same trimmed FO number that is saved, so "A1 " and "A1"
            // count as the same.
            if (!this.IsExitFONO(this.txtFONO.Text.Trim(), strRowID))
            {
                if (string.IsNullOrEmpty(strRowID))
                {
                    Model.Base_FOOffset newItem = new Model.Base_FOOffset
                    {
                        FO_NO = this.txtFONO.Text.Trim(),
                        Remark = this.txtRemark.Text.Trim()

                    };
                    newItem.Offset = Funs.GetNewDecimal(this.txtOffset.Text.Trim());
                    // A new key is taken from SQLHelper.GetNewID for this entity type before
                    // insert, because the form never supplies one.
                    newItem.FOOffsetId = SQLHelper.GetNewID(typeof(Model.Base_FOOffset));
                    Funs.DB.Base_FOOffset.InsertOnSubmit(newItem);
                    Funs.DB.SubmitChanges();

                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the FO Offset!");
                }
                else
                {
                    // The update loads the stored row and overwrites only FO_NO, Offset and
                    // Remark; its other columns keep their stored values.
                    var q = Funs.DB.Base_FOOffset.FirstOrDefault(x => x.FOOffsetId == strRowID);
                    if (q != null)
                    {
                        q.FO_NO = this.txtFONO.Text.Trim();
                        q.Offset = Funs.GetNewDecimal(this.txtOffset.Text.Trim());
                        q.Remark = this.txtRemark.Text.Trim();
                        Funs.DB.SubmitChanges();
                    }

                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the FO Offset!");
                }
                // Resetting the form after both insert and update leaves it ready for the next
                // entry, and the rebind shows the saved row.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                // Nothing is written when the number is taken; the form keeps what the user typed
                // so it can be corrected.
                ShowNotify("The FO NO entered already exists！", MessageBoxIcon.Warning);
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
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "AE8C4BCB-A7E0-4EC6-B3F3-124C5B77D32F");
            // This code only ever sets Hidden to false, so a button whose name is missing from the
            // list keeps the Hidden value set in the page markup.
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

        /// <summary>
        /// 判断一个偏离的值是否存在
        /// </summary>
        /// <param name="foNo">偏离的名称</param>
        /// <param name="id">Id</param>
        /// <returns>存在：true；不存在：false</returns>
        private bool IsExitFONO(string foNo, string id)
        {
            // Rows with the same FO number count as duplicates unless their ID equals id. For
            // example, when editing row X while row Y also holds "A1", saving "A1" finds Y and
            // returns true. When adding, id is empty, so every row with that number counts.
            var res = Funs.DB.Base_FOOffset.FirstOrDefault(x => x.FO_NO == foNo && x.FOOffsetId != id);
            if (res != null)
            {
                return true;
            }
            return false;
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
            // Clearing hfFormID puts the form in insert mode, and disabling btnDelete stops a
            // delete from running against an empty ID.
            this.hfFormID.Text = string.Empty;
            this.txtFONO.Text = string.Empty;
            this.txtOffset.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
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
            // A row click loads that row into the form through the same path as the edit menu.
            this.EditData();
        }
        #endregion
    }
}
