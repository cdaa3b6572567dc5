/*
 * Maintains the Base_Const rows whose GroupId is 'AreaCencerns-Category', listed in a paged grid
 * with a value/text form beside it. The grid is bound once on first load after button rights are
 * applied, and each later handler changes data and then calls BindGrid again. The hidden field
 * hfFormID links the handlers: EditData fills it from the selected row, New and the form delete
 * empty it, and Save inserts when it is empty and updates that id otherwise. Inserts set this
 * group, and the form's delete and update paths confirm the stored group first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.BaseInfo
{
    public partial class AreaCencernsCategory : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the initial request sets up rights and binds; postbacks go through the
            // handlers.
            if (!IsPostBack)
            {
                GetButtonPower();
                // Keeps the dropdown in line with the grid's starting PageSize.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Only constants of this page's group are read from the shared table.
            string strSql = "SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId FROM dbo.Base_Const AS const "
                + @"WHERE const.GroupId = 'AreaCencerns-Category'";
            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // Counts all matching rows before slicing so the pager knows the full number of pages;
            // for example, 7 rows at size 5 gives two pages.
            Grid1.RecordCount = tb.Rows.Count;
            // The in-memory slice for the grid's current page is what actually gets bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Saves the new page number before rebinding so the slice comes from that page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the chosen text size, such as "10", to an int and rebinds with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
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
            // The stored row is fetched first so its group can be verified before deleting.
            Model.Base_Const delConst = BLL.ConstService.GetConstById(this.hfFormID.Text);
            // Rows that are missing or belong to another group are left alone, and the handler
            // returns without a message.
            if (delConst == null || delConst.GroupId != "AreaCencerns-Category")
            {
                return;
            }
            BLL.ConstService.DeleteConstById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the AreaCencerns-Category");
            // Clearing the id and disabling Delete put the form back into add mode, so neither
            // Save nor Delete acts on the removed row.
            this.hfFormID.Text = string.Empty;
            this.btnDelete.Enabled = false;
            this.BindGrid();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// Removes every checked row by its first data key with one log entry each, then reloads
        /// the grid once; an empty selection does nothing.
        /// </summary>
        private void DeleteData()
        {
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string ConstId = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.ConstService.DeleteConstById(ConstId);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the AreaCencerns-Category");
                }
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        private void EditData()
        {
            // Without a selected row the user is warned and nothing is loaded.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string constTypeID = Grid1.SelectedRowID;
            // Looks the row up again by grid id, and a null result leaves the form as it was.
            Model.Base_Const constType = BLL.ConstService.GetConstById(constTypeID);
            if (constType != null)
            {
                this.txtConstValue.Text = constType.ConstValue;
                this.txtConstText.Text = constType.ConstText;
                // Storing the id switches Save to update mode for this row and makes Delete target
                // it.
                hfFormID.Text = constTypeID;
                this.btnDelete.Enabled = true;

            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string id = hfFormID.Text;
            // The save proceeds only if neither the trimmed value nor the trimmed text is already
            // used, with the hidden id passed alongside and empty for a new row; otherwise a
            // single warning is shown.
            if (!BLL.ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), id) && !BLL.ConstService.IsExitConstText(this.txtConstText.Text.Trim(), id))
            {
                Model.Base_Const constType = new Model.Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim()
                };

                if (String.IsNullOrEmpty(id))
                {
                    // The group is written only on insert, so each new row belongs to this list.
                    constType.GroupId = "AreaCencerns-Category";
                    constType.ConstId = SQLHelper.GetNewID(typeof(Model.Base_Const));
                    BLL.ConstService.AddConst(constType);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the AreaCencerns-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // Before updating, the stored row must exist and carry this page's group.
                    Model.Base_Const oldConst = BLL.ConstService.GetConstById(id);
                    if (oldConst == null || oldConst.GroupId != "AreaCencerns-Category")
                    {
                        // Leaving here means no notification, form reset or grid reload takes
                        // place.
                        return;
                    }
                    constType.ConstId = id;
                    BLL.ConstService.UpdateConst(constType);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the AreaCencerns-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // Resets the form and reloads the grid after either an add or an update.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the allowed button names for the current user on this page's menu id.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "9119179E-36B2-40D9-BD9D-C619E98D8B4D");
            // Buttons are only unhidden, so names absent from the list leave their buttons as set
            // in markup.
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
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Picking a row loads it into the form, as the menu's Edit does.
            EditData();
        }

        #region 增加
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Empties the id so the next Save adds a row, and disables Delete since nothing is
            // loaded.
            this.hfFormID.Text = string.Empty;
            this.txtConstValue.Text = string.Empty;
            this.txtConstText.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion
    }
}
