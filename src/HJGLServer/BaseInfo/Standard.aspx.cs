/*
 * Maintains the welding standard records in HJGL_BS_Standard through a grid of records next to a
 * form that edits one record at a time. BindGrid is the only routine that reloads the grid, and
 * every paging, sorting, filtering, search, save and delete handler ends by calling it. The hidden
 * field hfFormID carries the chosen record's id across postbacks: EditData fills it, btnSave_Click
 * inserts when it is empty and updates otherwise, and btnDelete_Click deletes the id it holds.
 * Before touching data, each action checks the user's button permission for this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AspNet = System.Web.UI.WebControls;
using BLL;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.DataVisualization.Charting;
using FineUIPro;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class Standard : PageBase
    {

        #region 加载
        /// <summary>
        /// On the first request only, the page-size dropdown is set to the grid's configured
        /// PageSize so the two agree, and then the grid is loaded. Later postbacks rebind from
        /// their own handlers.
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
            // "WHERE 1=1" lets each optional filter be appended as " AND ..." without tracking
            // whether it is the first condition.
            string strSql = @"SELECT StandardId,StandardCode,Remark
                                FROM HJGL_BS_Standard WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The search text is trimmed and wrapped in % for a contains-match, so typing "A1"
            // binds @StandardCode to "%A1%". A blank box adds no condition, and every row in the
            // table is returned.
            if (!string.IsNullOrEmpty(this.txtStandardCodes.Text.Trim()))
            {
                strSql += " AND StandardCode LIKE @StandardCode";
                listStr.Add(new SqlParameter("@StandardCode", "%" + this.txtStandardCodes.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the number of rows the query returned, taken before the grid's column
            // filters and paging are applied.
            Grid1.RecordCount = tb.Rows.Count;

            // Column filters are applied to the in-memory table first, then GetPagedDataTable cuts
            // out the page the grid currently shows, so only that slice is bound.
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
            // Selecting "20" sets PageSize to 20. The selected value must be an integer string, or
            // Convert.ToInt32 throws.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding, because BindGrid
            // hands Grid1 itself to GetPagedDataTable.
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
            // Permission is checked against this page's id and the action name "删除". A user
            // without it only gets a warning, and nothing is deleted.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30616AA4-73BA-4869-B78E-60C8D264F918", "删除"))
            {
                // Acts on the record loaded into the form, whose id EditData stored in hfFormID,
                // rather than on the current grid selection.
                if (this.judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_StandardService.DeleteStandardById(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊评标准");
                    this.BindGrid();
                    // Queues a call to the client-side onNewButtonClick function, which runs after
                    // this postback returns.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30616AA4-73BA-4869-B78E-60C8D264F918", "删除"))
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
            // With no row selected, the method does nothing, not even a rebind.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // Refusal messages are shown only for a single selection; with several rows
                // selected, any row that judgementDelete refuses is skipped without a message.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The row's first data key is used as the StandardId passed to the delete.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(id, isShow))
                    {
                        BLL.HJGL_StandardService.DeleteStandardById(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊评标准");
                        // The success alert is raised inside the loop, once for each deleted row,
                        // so deleting three rows calls it three times.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30616AA4-73BA-4869-B78E-60C8D264F918", "修改"))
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
            // At least one row must be selected, but the record is then looked up by
            // Grid1.SelectedRowID.
            if (this.Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = this.Grid1.SelectedRowID;
            Model.HJGL_BS_Standard standard = BLL.HJGL_StandardService.GetStandardById(id);
            if (standard != null)
            {
                this.txtStandardCode.Text = standard.StandardCode;
                this.txtRemark.Text = standard.Remark;
                // Storing the id here makes the next save an update and gives btnDelete its
                // target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30616AA4-73BA-4869-B78E-60C8D264F918", "提交"))
            {
                string id = this.hfFormID.Text;
                // The trimmed code is checked together with the current form id; if
                // IsExitStandardCode reports a match, the save stops before anything is written.
                if (BLL.HJGL_StandardService.IsExitStandardCode(this.txtStandardCode.Text.Trim(), id))
                {
                    Alert.ShowInTop("此焊评代号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    Model.HJGL_BS_Standard standard = new Model.HJGL_BS_Standard();
                    standard.StandardCode = this.txtStandardCode.Text.Trim();
                    standard.Remark = this.txtRemark.Text.Trim();
                    // An empty hfFormID means a new record. Otherwise the id is copied onto the
                    // object so that UpdateStandard targets the existing row.
                    if (string.IsNullOrEmpty(id))
                    {
                        BLL.HJGL_StandardService.AddStandard(standard);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊评标准");
                    }
                    else
                    {
                        standard.StandardId = id;
                        BLL.HJGL_StandardService.UpdateStandard(standard);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊评标准");
                    }
                    // The grid is rebound after the write so the saved values appear at once.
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
        /// Re-runs the query when the search text changes, so the LIKE filter in BindGrid uses the
        /// new value.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
    }
}
