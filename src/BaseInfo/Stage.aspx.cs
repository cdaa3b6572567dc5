/*
 * Maintains the Base_Const rows of the 'LessonsLearned-Stage' group through a paged grid and a
 * side form. BindGrid loads only that group and runs again after every paging, save or delete
 * action. EditData puts the selected row's value and text in the form and its key in hfFormID.
 * btnSave_Click adds a record when hfFormID is empty and updates that key otherwise. The form's
 * delete and the update path first confirm the record still exists in this group, and stop
 * silently if not.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.BaseInfo
{
    public partial class Stage : PageBase
    {
        #region 定义变量
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only: apply button rights, align the page-size list with
            // the grid, and bind the first page.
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
            // The group filter is literal in the query, so the parameter array is null.
            string strSql = "SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId FROM dbo.Base_Const AS const WHERE const.GroupId = 'LessonsLearned-Stage'";
            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The pager is told the row count of the whole group, while only the table from
            // GetPagedDataTable is bound.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }


        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Records the requested page before rebinding so BindGrid runs with it.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the chosen size, for example "30" to 30, and rebinds the grid at that size.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 删除按钮
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Looks the record up again by hfFormID, and returns without deleting or logging when
            // it is missing or from another group.
            Model.Base_Const delConst = BLL.ConstService.GetConstById(this.hfFormID.Text);
            if (delConst == null || delConst.GroupId != "LessonsLearned-Stage")
            {
                return;
            }
            BLL.ConstService.DeleteConstById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the Lessons Learned-Stage");
            // Clearing hfFormID means a following save inserts a new record rather than updating
            // the deleted key.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 菜单删除按钮事件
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
            // Deletes every selected row by its first data key, logging once per row, and rebinds
            // only after the loop so indexes still line up with DataKeys. Nothing happens when no
            // row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    BLL.ConstService.DeleteConstById(Grid1.DataKeys[rowIndex][0].ToString());
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the Lessons Learned-Stage");
                }
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        ///  菜单修改事件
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
            // Stops with a warning when no row is selected; if the id has no record, the form is
            // left unchanged.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Base_Const constItem = BLL.ConstService.GetConstById(id);
            if (constItem != null)
            {
                // Fills value and text, then keeps the key in hfFormID so the next save updates
                // this record, and enables Delete.
                this.txtConstValue.Text = constItem.ConstValue;
                this.txtConstText.Text = constItem.ConstText;
                this.hfFormID.Text = id;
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
            string id = this.hfFormID.Text;
            // Both the trimmed value and the trimmed text must be reported unused, each check also
            // taking the current id. A match on either shows only a warning.
            if (!BLL.ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), id) && !BLL.ConstService.IsExitConstText(this.txtConstText.Text.Trim(), id))
            {
                Model.Base_Const constItem = new Model.Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim()
                };
                // Only inserts receive the 'LessonsLearned-Stage' GroupId and a new key from
                // SQLHelper.GetNewID.
                if (string.IsNullOrEmpty(id))
                {
                    constItem.GroupId = "LessonsLearned-Stage";
                    constItem.ConstId = SQLHelper.GetNewID(typeof(Model.Base_Const));
                    BLL.ConstService.AddConst(constItem);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the  Lessons Learned-Stage");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // Updates go ahead only for an existing record in this group. Otherwise the
                    // handler returns with no message, no form reset and no rebind.
                    Model.Base_Const oldConst = BLL.ConstService.GetConstById(id);
                    if (oldConst == null || oldConst.GroupId != "LessonsLearned-Stage")
                    {
                        return;
                    }
                    constItem.ConstId = id;
                    BLL.ConstService.UpdateConst(constItem);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Lessons Learned-Stage");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // After a successful insert or update the form is reset and the grid reloaded.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Events
        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the action names the current user may use for the fixed identifier given
            // here. A found name only un-hides its buttons, so an empty list changes nothing.
            List<string> strList = CommonService.GetAllButtonList(CurrUser.UserId, "6285281D-D643-45FC-B3A5-0F1F7EBBF2CB");
            if (strList.Count() > 0)
            {
                if (strList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (strList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (strList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                if (strList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 表格事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Row selection loads that row into the form through EditData.
            this.EditData();
        }
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // With hfFormID empty the next save inserts; Delete is disabled since no record is
            // loaded.
            this.hfFormID.Text = string.Empty;
            this.txtConstValue.Text = string.Empty;
            this.txtConstText.Text = string.Empty;

            this.btnDelete.Enabled = false;
        }
        #endregion
        #endregion
    }
}
