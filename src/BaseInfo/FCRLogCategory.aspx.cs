/*
 * Manages the Base_Const entries whose GroupId is 'FCRLog-Category' with a paged grid and a
 * value/text form for adding, editing and deleting them. Selecting a row copies it into the form
 * and records its ID in hfFormID. That hidden ID tells Save whether to add or update and tells the
 * toolbar Delete which entry to remove. Both the value and the text must be unused for a save, and
 * updates and toolbar deletes first confirm that the entry belongs to this group. The user's
 * permission list controls which buttons appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.BaseInfo
{
    public partial class FCRLogCategory : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request so that postbacks keep the grid state.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The group name is part of the SQL text, so the query runs with a null parameter
            // list.
            string strSql = @"SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId  
                              FROM dbo.Base_Const AS const
                              WHERE const.GroupId = 'FCRLog-Category'";
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, null);
            // The pager needs the unpaged row count, e.g. 12 rows at a page size of 10 gives two
            // pages; the full table then goes to GetPagedDataTable.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The page index must be set before BindGrid runs.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变分页
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the selector's value to the new page size, then rebinds.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The stored entry is fetched so that its group can be verified before removal.
            Model.Base_Const delConst = BLL.ConstService.GetConstById(this.hfFormID.Text);
            // Returns without deleting, logging or messaging when the entry is missing or belongs
            // to another group.
            if (delConst == null || delConst.GroupId != "FCRLog-Category")
            {
                return;
            }
            BLL.ConstService.DeleteConstById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the FCRLog-Category");
            // With the ID cleared, the next Save creates a new entry.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 删除明细数据
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Each selected row's first data key is deleted and logged separately, and an empty
            // selection does nothing.
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                {
                    BLL.ConstService.DeleteConstById(this.Grid1.DataKeys[rowIndex][0].ToString());
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the FCRLog-Category");
                }
                // The grid is rebound once after all the deletions, and the form is not cleared.
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑明细数据
        /// <summary>
        /// 编辑明细数据
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // A context-menu edit with no selected row only shows a warning.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // Loads the entry given by SelectedRowID, and if it is not found the form keeps its
            // old contents.
            string id = this.Grid1.SelectedRowID;
            Model.Base_Const constItem = BLL.ConstService.GetConstById(id);
            if (constItem != null)
            {
                this.txtConstValue.Text = constItem.ConstValue;
                this.txtConstText.Text = constItem.ConstText;

                // With the ID stored, Save updates this entry and Delete becomes available.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 保存按钮点击事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The stored ID decides the mode: empty adds and non-empty updates.
            string constId = this.hfFormID.Text;
            // The save goes ahead only when both existence checks, given the trimmed input and the
            // current ID, report no match.
            if (!BLL.ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), constId) && !BLL.ConstService.IsExitConstText(this.txtConstText.Text.Trim(), constId))
            {
                Model.Base_Const newConst = new Model.Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim(),
                };

                if (string.IsNullOrEmpty(constId))
                {
                    // New entries receive this page's group, which makes them appear in its grid
                    // query.
                    newConst.GroupId = "FCRLog-Category";
                    newConst.ConstId = SQLHelper.GetNewID(typeof(Model.Base_Const));
                    BLL.ConstService.AddConst(newConst);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the FCRLog-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    Model.Base_Const oldConst = BLL.ConstService.GetConstById(constId);
                    // If the target entry is missing or outside this group, the update stops
                    // silently.
                    if (oldConst == null || oldConst.GroupId != "FCRLog-Category")
                    {
                        return;
                    }
                    newConst.ConstId = constId;
                    BLL.ConstService.UpdateConst(newConst);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the FCRLog-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // Reset and reload happen only when an add or update has completed.
                SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 加载权限按钮方法
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Reads the actions permitted to this user for this page's menu entry.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "5C9B4284-CB28-411A-B777-37DFD043575A");
            // Permitted actions make controls visible, and nothing is hidden here.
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
                if (buttonList.Contains("Delete"))
                {
                    // One Delete permission covers both the toolbar and context-menu delete.
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }

            }
        }
        #endregion

        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row fills the form through EditData.
            this.EditData();
        }

        /// <summary>
        /// 新增按钮点击事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // An empty hfFormID makes the next Save an add, and Delete is disabled until a row is
            // chosen.
            this.hfFormID.Text = string.Empty;
            this.txtConstValue.Text = string.Empty;
            this.txtConstText.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
