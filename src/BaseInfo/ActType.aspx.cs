/*
 * Maintains the Base_ActType list as a paged grid next to an edit form. Page_Load applies button
 * rights and binds the grid once, and later postbacks arrive through grid, menu and button
 * handlers that change data and then rebind. The hidden field hfFormID is the shared state:
 * EditData fills it with the selected row's id, and btnSave_Click adds a record when it is empty
 * and updates that id when it is not. btnNew_Click and a successful form delete clear it, which
 * returns the form to add mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.BaseInfo
{
    public partial class ActType : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks the grid and form keep their state and
            // each handler rebinds for itself.
            if (!IsPostBack)
            {
                GetButtonPower();
                // Sets the page-size dropdown to the grid's declared PageSize, so the dropdown
                // starts out showing the size actually in use.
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
            // Reads every row ordered by ActType, and paging is then done in memory rather than in
            // SQL.
            string strSql = "SELECT * FROM Base_ActType order by ActType";
            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount gets the full row count before paging so the pager spans every page; for
            // example, 45 rows at PageSize 20 gives three pages.
            Grid1.RecordCount = tb.Rows.Count;
            // Grid1 is handed over so the returned slice can follow the grid's current page and
            // size.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before BindGrid so the next in-memory slice is taken from
            // that page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown holds the size as text, so "50" becomes 50, and rebinding reruns the
            // query and reslices it.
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
            // Deletes the record currently loaded in the form, whose id EditData placed in
            // hfFormID.
            ActTypeService.DeleteActTypeById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Act.Type");
            // Clearing the id stops a later Save from updating the record just removed and puts
            // the form back in add mode.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// Deletes each checked row by the first data key of that row and writes one log entry per
        /// row, then rebinds once at the end; with nothing checked it does nothing.
        /// </summary>
        private void DeleteData()
        {
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string ActTypeId = Grid1.DataKeys[rowIndex][0].ToString();
                    ActTypeService.DeleteActTypeById(ActTypeId);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Act.Type");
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

        /// <summary>
        /// Loads the selected row into the form and enables Delete; both the Edit menu entry and
        /// row selection use it.
        /// </summary>
        private void EditData()
        {
            // With no selection there is no id to load, so the user is warned and the form is left
            // as it was.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string ActTypeID = Grid1.SelectedRowID;
            var actType = ActTypeService.GetActTypeById(ActTypeID);
            // A null lookup leaves both the form and hfFormID unchanged, so Save keeps its
            // previous add or update mode.
            if (actType != null)
            {
                this.txtActType.Text = actType.ActType;
                this.txtRemark.Text = actType.Remark;
                // Setting the hidden id here is what makes the next Save an update of this record.
                hfFormID.Text = ActTypeID;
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
            // The trimmed name is checked together with the hidden id, which is empty when adding.
            if (!ActTypeService.IsExitActType(this.txtActType.Text.Trim(), id))
            {
                Model.Base_ActType newActType = new Model.Base_ActType
                {
                    ActType = this.txtActType.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };

                // An empty id means add mode, which is the state on first load, after New and
                // after a form delete.
                if (String.IsNullOrEmpty(id))
                {
                    newActType.ActTypeId = SQLHelper.GetNewID(typeof(Model.Base_ActType));

                    ActTypeService.AddActType(newActType);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Act.Type");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // Reuses the hidden id so the update targets the record that EditData loaded.
                    newActType.ActTypeId = id;
                    ActTypeService.UpdateActType(newActType);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Act.Type");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // Resets the form and rebinds so the saved row appears in its sorted place.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                ShowNotify("The Act.Type entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names this user may use on the page with this fixed menu id.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "6DDB7072-E6FE-4786-AAA8-6F2230350363");
            // Buttons are only ever unhidden here, so a name missing from the list leaves its
            // button as declared in markup.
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
                    // A single Delete right unhides both the form button and the context-menu
                    // entry.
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
            // Selecting a row loads it straight into the form, the same as choosing Edit from the
            // menu.
            EditData();
        }

        #region 增加
        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.EmptyText();
        }

        /// <summary>
        /// 清空文本框内容
        /// </summary>
        private void EmptyText()
        {
            // Clears the hidden id so the next Save inserts, and disables Delete because no record
            // is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtActType.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion
    }
}
