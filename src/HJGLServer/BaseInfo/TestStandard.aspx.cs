/*
 * Maintains the test standard records in HJGL_BS_TestStandard, each holding a code, a name and a
 * remark, through a searchable grid and an edit form. Every grid event, search change, save and
 * delete funnels into BindGrid, which builds the SQL from whichever search boxes are filled and
 * then filters and pages the result for the grid. The hidden field hfFormID links the steps:
 * EditData loads a record and stores its id there, and btnSave_Click and btnDelete_Click read it
 * to choose between insert, update and delete. Deletion is refused for any test standard that a
 * project still references, as checked by judgementDelete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AspNet = System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class TestStandard : PageBase
    {
        #region 加载
        /// <summary>
        /// Only the first request syncs the page-size dropdown to Grid1.PageSize and loads data;
        /// postback handlers do their own rebinding.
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
            // The fixed "WHERE 1=1" lets each search box append its own " AND ..." clause
            // independently.
            string strSql = @"SELECT TestStandardId,TestStandardCode,TestStandardName,Remark
                                FROM HJGL_BS_TestStandard WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The code and name filters combine with AND. For example, code "GB" and name "焊"
            // produce two LIKE clauses bound to "%GB%" and "%焊%", and a row must match both.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND TestStandardCode LIKE @TestStandardCode";
                listStr.Add(new SqlParameter("@TestStandardCode", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND TestStandardName LIKE @TestStandardName";
                listStr.Add(new SqlParameter("@TestStandardName", "%" + this.txtName.Text.Trim() + "%"));
            }
            // Parameters are collected only for the clauses actually appended, so the SQL text and
            // the array always match.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the raw query result, before the column filters and paging
            // below.
            Grid1.RecordCount = tb.Rows.Count;

            // Column filters from the grid are applied in memory, and then only the current page's
            // rows are bound.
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
            // Convert.ToInt32 turns the dropdown text, such as "50", into the new page size, and
            // the grid is reloaded with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings go onto Grid1 before BindGrid, which passes the grid to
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
            // Checks this page's "删除" right for the current project and user; without it, the user
            // sees a warning and nothing is deleted.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CC40F390-ECC0-42FA-BF91-C92154488293", "删除"))
            {
                // Uses the id held in hfFormID, which is the record last loaded by EditData, not
                // the grid selection. judgementDelete shows its refusal message here because
                // isShow is true.
                if (this.judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_TestStandardService.DeleteTestStandard(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测标准信息");
                    this.BindGrid();
                    // Asks the browser to run onNewButtonClick once the postback completes.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CC40F390-ECC0-42FA-BF91-C92154488293", "删除"))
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
            // An empty selection returns without deleting or rebinding.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // With more than one row selected, refusal messages are suppressed; a row still
                // used by a project is then left in place without notice.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is the TestStandardId.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        BLL.HJGL_TestStandardService.DeleteTestStandard(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测标准信息");
                        // This alert sits inside the loop, so it fires once for every row actually
                        // deleted.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // A single rebind after the loop refreshes the grid for all deletions together.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CC40F390-ECC0-42FA-BF91-C92154488293", "修改"))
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
            // Requires a selection, then fetches the record by Grid1.SelectedRowID.
            if (this.Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = this.Grid1.SelectedRowID;
            Model.HJGL_BS_TestStandard testStandard = BLL.HJGL_TestStandardService.GetTestStandardByTestStandardId(id);
            // If no record is found for the id, the form and hfFormID keep their previous
            // contents.
            if (testStandard != null)
            {
                this.txtTestStandardCode.Text = testStandard.TestStandardCode;
                this.txtTestStandardName.Text = testStandard.TestStandardName;
                this.txtRemark.Text = testStandard.Remark;
                // The stored id turns the next save into an update and is the target of btnDelete.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CC40F390-ECC0-42FA-BF91-C92154488293", "提交"))
            {
                string id = this.hfFormID.Text;
                // The trimmed code is checked against existing records, with the current id passed
                // along; if IsExitTestStandardCode finds a match, the save is abandoned with a
                // warning.
                if (BLL.HJGL_TestStandardService.IsExitTestStandardCode(this.txtTestStandardCode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此编号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    Model.HJGL_BS_TestStandard testStandard = new Model.HJGL_BS_TestStandard();
                    testStandard.TestStandardCode = this.txtTestStandardCode.Text.Trim();
                    testStandard.TestStandardName = this.txtTestStandardName.Text.Trim();
                    testStandard.Remark = this.txtRemark.Text.Trim();
                    // An empty id inserts a new record; a filled one is copied onto the object,
                    // and UpdateTestStandard overwrites that record.
                    if (string.IsNullOrEmpty(id))
                    {
                        BLL.HJGL_TestStandardService.AddTestStandard(testStandard);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加检测标准信息");
                    }
                    else
                    {
                        testStandard.TestStandardId = id;
                        BLL.HJGL_TestStandardService.UpdateTestStandard(testStandard);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改检测标准信息");
                    }
                    // The grid is rebound after the write so the new values are listed.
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
            // A test standard is blocked from deletion when Base_ProjectService returns at least
            // one project using it. A count of zero leaves errorInfos empty, and the method
            // returns true.
            if (BLL.Base_ProjectService.GetProjectByTestStandardId(id).Count() > 0)
            {
                errorInfos = "项目中已经使用了该检测标准，不能删除!";
            }
            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                // isShow controls only whether the message is displayed; the method returns false
                // either way, so callers skip the delete.
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Reloads the grid when either search box changes, so both LIKE filters reflect the
        /// current text.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
    }
}
