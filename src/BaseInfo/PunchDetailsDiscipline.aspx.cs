/*
 * Handles the PunchDetails-Discipline group of Base_Const records on a single page: a paged grid
 * to browse them and a form to create, change or remove one. BindGrid reads the whole group each
 * time and shows only the current page. The form, the hidden key hfFormID and the Delete button's
 * enabled state are shared by the handlers. Loading a row stores its key, New clears it, and Save
 * inserts or updates depending on whether the key is empty. Every successful write is logged
 * against the current user, and the toolbar and menu buttons are revealed according to the user's
 * rights on first load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using FineUIPro;
using System.Web.UI;

namespace FineUIPro.Web.BaseInfo
{
    public class PunchDetailsDiscipline : PageBase
    {
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Grid Grid1;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        /// <summary>
        /// Item values become Grid1.PageSize through an integer conversion, so each one must be a
        /// number.
        /// </summary>
        protected DropDownList ddlPageSize;
        protected SimpleForm SimpleForm1;
        /// <summary>
        /// Key of the record held in the form, or empty for a new record. Save and Delete act on
        /// it.
        /// </summary>
        protected HiddenField hfFormID;
        protected TextBox txtConstValue;
        protected TextBox txtConstText;
        protected Toolbar Toolbar1;
        protected Button btnNew;
        protected Button btnDelete;
        protected ToolbarFill ToolbarFill1;
        protected Button btnSave;
        protected Menu Menu1;
        protected MenuButton btnMenuEdit;
        protected MenuButton btnMenuDelete;
        #endregion

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Rights and the first data bind happen only on the initial request; handlers rebind
            // on postbacks.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Makes the page-size selector match the grid's starting page size.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The group filter is literal text and no parameters are passed; all matching rows are
            // loaded and paging happens in memory.
            string strSql = @"SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId FROM dbo.Base_Const AS const WHERE const.GroupId = 'PunchDetails-Discipline'";

            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Set from the unpaged total so the pager can divide it. For example, 30 rows at 10
            // per page give 3 full pages.
            Grid1.RecordCount = tb.Rows.Count;
            // Returns the current page's slice of the full table.
            DataTable source = GetPagedDataTable(Grid1, tb);


            Grid1.DataSource = source;
            Grid1.DataBind();
        }

        /// <summary>
        /// 页码改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The index is stored first because BindGrid slices by it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        #region 下拉选项
        /// <summary>
        /// 每页记录数下拉选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #endregion

        #region 修改和删除

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The record is loaded so its group can be confirmed before it is deleted.
            Model.Base_Const delConst = BLL.ConstService.GetConstById(hfFormID.Text);
            // Leaves quietly, deleting nothing, when the key finds no record or finds one in
            // another group.
            if (delConst == null || delConst.GroupId != "PunchDetails-Discipline")
            {
                return;
            }
            ConstService.DeleteConstById(hfFormID.Text);
            Sys_LogService.AddLog(CurrUser.UserId, "Delete the PunchDetails-Discipline");
            // Clearing the key makes the next save an insert rather than an update of the deleted
            // row; the text boxes still hold their values.
            hfFormID.Text = string.Empty;
            BindGrid();
        }
        /// <summary>
        /// 右键删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        private void DeleteData()
        {
            // Removes each selected row, logging once per row, then rebinds a single time. Nothing
            // happens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The index is a position within the rows currently bound to the grid, and
                    // that row's first data key is used as the ConstId.
                    ConstService.DeleteConstById(Grid1.DataKeys[rowIndex][0].ToString()); ;
                    Sys_LogService.AddLog(CurrUser.UserId, "Delete the PunchDetails-Discipline");
                }

                BindGrid();
            }
        }

        #endregion

        #region 修改
        /// <summary>
        /// 修改明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 根据选中的行绑定修改数据
        /// </summary>
        private void EditData()
        {
            // Returns with a warning when nothing is selected, leaving the form unchanged.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            var getConst = BLL.ConstService.GetConstById(id);
            // When no record matches the key, the form and hfFormID keep their earlier content.
            if (getConst != null)
            {
                this.txtConstValue.Text = getConst.ConstValue;
                this.txtConstText.Text = getConst.ConstText;
                // With this key stored, Save updates the record and Delete can remove it.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

       
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string id = hfFormID.Text;
            // Duplicate checks run on the trimmed value and the trimmed text, each given the
            // current key. If either finds a clash, no data is written and a warning is shown.
            if (!ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), id) && !ConstService.IsExitConstText(this.txtConstText.Text.Trim(), id))
            {
                Model.Base_Const newConst = new Model.Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim()
                };
                if (string.IsNullOrEmpty(id)) //添加
                {
                    // The group is assigned only on insert, so the new row matches this page's
                    // query.
                    newConst.GroupId = "PunchDetails-Discipline";
                    // The new key comes from SQLHelper.GetNewID for the Base_Const type.
                    newConst.ConstId = SQLHelper.GetNewID(typeof(Model.Base_Const));
                    ConstService.AddConst(newConst);
                    Sys_LogService.AddLog(CurrUser.UserId, "Add the PunchDetails-Discipline");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else//修改
                {
                    Model.Base_Const oldConst = BLL.ConstService.GetConstById(id);
                    // If the key no longer names a record in this group, the update is dropped
                    // without a message, and the form and grid stay as they were.
                    if (oldConst == null || oldConst.GroupId != "PunchDetails-Discipline")
                    {
                        return;
                    }
                    // The update sends the key, value and text; GroupId is not filled in.
                    newConst.ConstId = id;
                    ConstService.UpdateConst(newConst);
                    Sys_LogService.AddLog(CurrUser.UserId, "Modify the PunchDetails-Discipline");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // Reached only after an insert or update, so a failed check leaves the user's
                // input in place.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region 权限按钮
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Gets the user's rights for this page's fixed menu identifier.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId,"6C2A8755-A80E-4AEE-B9ED-4B8A521273F3");

            // Rights can only reveal buttons; an empty list leaves them all as the page set them.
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
                    // The Delete right reveals both the toolbar and the context-menu delete.
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }

        #endregion

        #region 选中行修改
        /// <summary>
        /// A row click loads that row into the form through EditData.
        /// </summary>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }
        #endregion

        /// <summary>
        /// Puts the form into new-record mode by emptying the key and the fields and disabling
        /// Delete.
        /// </summary>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.hfFormID.Text = String.Empty;
            this.txtConstValue.Text = String.Empty;
            this.txtConstText.Text = String.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
