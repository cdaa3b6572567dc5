/*
 * Maintains the NDT (non-destructive testing) type records in HJGL_BS_NDTType for the system the
 * user is logged into. BindGrid queries rows whose ProjectSoft equals the user's LoginSystemId,
 * narrowed further by optional code and name searches, then applies the grid's column filters and
 * paging. EditData copies a selected record into the form and stores its id in hfFormID.
 * btnSave_Click reads that id to insert or update, stamping ProjectSoft with the same system id so
 * that saved rows stay visible in this list. Every handler that changes what is shown ends with
 * BindGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AspNet = System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using System.Data.SqlClient;
using System.Data;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class Testing : PageBase
    {
        #region 加载
        /// <summary>
        /// Only the initial GET sets the page-size dropdown from Grid1.PageSize and binds the grid;
        /// postbacks rebind in their handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The query selects every column the grid may show. "WHERE 1=1" lets the optional
            // clauses below each start with " AND".
            string strSql = @"SELECT NDT_ID,NDT_Code,NDT_Name,SysType,NDT_Description,NDT_SecuritySpace,NDT_Harm,NDT_Remark
                                FROM HJGL_BS_NDTType WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Code and name searches are contains-matches combined with AND; entering "RT" as the
            // code binds @NDT_Code to "%RT%".
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND NDT_Code LIKE @NDT_Code";
                listStr.Add(new SqlParameter("@NDT_Code", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND NDT_Name LIKE @NDT_Name";
                listStr.Add(new SqlParameter("@NDT_Name", "%" + this.txtName.Text.Trim() + "%"));
            }
            // When LoginSystemId is set, only rows with that ProjectSoft are listed. An empty
            // LoginSystemId adds no clause, so rows from all systems appear.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginSystemId))
            {
                strSql += " AND ProjectSoft=@ProjectSoft";
                listStr.Add(new SqlParameter("@ProjectSoft", this.CurrUser.LoginSystemId));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount counts the query result before in-memory column filtering and paging.
            Grid1.RecordCount = tb.Rows.Count;

            // Filtering happens on the full result, and then GetPagedDataTable extracts the page
            // currently displayed.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown text, such as "10", is converted to the page size; a non-numeric value
            // would make Convert.ToInt32 throw.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The new sort field and direction must be on Grid1 before BindGrid hands the grid to
            // GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The page's "删除" right is checked for the logged-in project and user; a user without
            // it gets a warning and no change is made.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0006", "删除"))
            {
                // Deletes the record whose id EditData left in hfFormID.
                if (this.judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_TestingService.DeleteTesting(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除探伤类型信息");
                    this.BindGrid();
                    // Queues the client-side onNewButtonClick call to run when the response
                    // reaches the browser.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0006", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Nothing happens when no rows are selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // Refusal messages are shown only when exactly one row is selected.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Each selected row's first data key is its NDT_ID.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        BLL.HJGL_TestingService.DeleteTesting(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除探伤类型信息");
                        // The success alert is raised for every deleted row, because it sits
                        // inside the loop.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 修改数据
        /// <summary>
        /// 右键菜单修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0006", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Demands a selection, then loads the record named by Grid1.SelectedRowID.
            if (this.Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = this.Grid1.SelectedRowID;
            Model.HJGL_BS_NDTType testing = BLL.HJGL_TestingService.GetTestingByTestingId(id);
            if (testing != null)
            {
                this.txtTestingCode.Text = testing.NDT_Code;
                this.txtTestingType.Text = testing.NDT_Name;
                // An empty SysType selects the dropdown's first entry instead of setting an empty
                // value.
                if (!string.IsNullOrEmpty(testing.SysType))
                {
                    this.ddlSysType.SelectedValue = testing.SysType;
                }
                else
                {
                    this.ddlSysType.SelectedIndex = 0;
                }
                this.txtDef.Text = testing.NDT_Description;
                // The stored safety distance is shown through ToString in the number box.
                this.txtSafeRange.Text = testing.NDT_SecuritySpace.ToString();
                this.txtInjuryLevel.Text = testing.NDT_Harm;
                this.txtRemark.Text = testing.NDT_Remark;
                // The id kept here makes the next save an update and gives btnDelete its target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0006", "提交"))
            {
                string id = this.hfFormID.Text;
                // The duplicate-code check also receives LoginSystemId, along with the trimmed
                // code and current id; if IsExitTestingCode reports a match, the save is abandoned
                // before anything is written.
                if (BLL.HJGL_TestingService.IsExitTestingCode(this.txtTestingCode.Text.Trim(), id, this.CurrUser.LoginSystemId))
                {
                    Alert.ShowInTop("此探伤类型代号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    Model.HJGL_BS_NDTType testing = new Model.HJGL_BS_NDTType();
                    testing.NDT_Code = this.txtTestingCode.Text.Trim();
                    testing.NDT_Name = this.txtTestingType.Text.Trim();
                    // A dropdown value of "0" leaves SysType unassigned on the new object; any
                    // other value is stored as the system type.
                    if (this.ddlSysType.SelectedValue != "0")
                    {
                        testing.SysType = this.ddlSysType.SelectedValue;
                    }
                    testing.NDT_Description = this.txtDef.Text.Trim();
                    // The safety-distance text is converted by Funs.GetNewDecimal before it is
                    // stored in NDT_SecuritySpace.
                    testing.NDT_SecuritySpace = BLL.Funs.GetNewDecimal(this.txtSafeRange.Text.Trim());
                    testing.NDT_Harm = this.txtInjuryLevel.Text.Trim();
                    testing.NDT_Remark = this.txtRemark.Text.Trim();
                    // Stamping ProjectSoft with the login system makes the saved row match the
                    // ProjectSoft filter in BindGrid.
                    testing.ProjectSoft = this.CurrUser.LoginSystemId;
                    // An empty hfFormID inserts a new record; otherwise the object takes the
                    // stored id, and UpdateTesting overwrites that record.
                    if (string.IsNullOrEmpty(id))
                    {
                        BLL.HJGL_TestingService.AddTesting(testing);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加探伤类型信息");
                    }
                    else
                    {
                        testing.NDT_ID = id;
                        BLL.HJGL_TestingService.UpdateTesting(testing);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改探伤类型信息");
                    }
                    // The grid is reloaded after the write so the saved record appears with its
                    // new values.
                    this.BindGrid();
                    Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 条件判断
        /// <summary>
        /// 判断选择的DataGrid中的数据是否可以删除，即该内容是否已经被其他内容，如果被引用则不能删除
        /// </summary>
        /// <param name="id">内容的ID</param>
        /// <param name="isShow">是否显示错误</param>
        /// <returns>是或否</returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string errorInfos = string.Empty;
            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Reloads the grid when a search box changes, so the code and name filters use the current
        /// text.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
    }
}
