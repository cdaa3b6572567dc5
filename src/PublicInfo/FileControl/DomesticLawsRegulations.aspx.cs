/*
 * Lists domestic law and regulation records in a paged grid with code and name filters, and opens
 * popups to add, edit or view them. Each event handler ends in BindGrid, which re-runs the
 * filtered query, records the full match count and binds one page of it. Every button first asks
 * GetButtonPower for a named right under this page's menu id, and deletions are logged under that
 * same id. Edit falls back to the read-only page when the user has the view right but not the edit
 * right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Data;

namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class DomesticLawsRegulations : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is filled on first load only; postback handlers call BindGrid themselves,
            // so the filter boxes keep their text between requests.
            if (!IsPostBack)
            {
                // This matches the dropdown to the grid's configured size until the user picks
                // another one.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindGrid()
        {
            // Sys_User is left-joined to supply the compiler's name as CompileManName, so records
            // with no matching user still appear, with a null name. "WHERE 1=1" lets each optional
            // filter start with AND.
            string strSql = @"SELECT DomesticLawsRegulations.DomesticLawsRegulationsId, 
                                     DomesticLawsRegulations.DomesticLawsRegulationsCode, 
                                     DomesticLawsRegulations.DomesticLawsRegulationsName,
                                     DomesticLawsRegulations.Abstract, 
                                     DomesticLawsRegulations.CompileMan, 
                                     DomesticLawsRegulations.CompileDate, 
                                     DomesticLawsRegulations.Remarks, 
                                     DomesticLawsRegulations.AttachUrl,
                                     U.UserName AS CompileManName FROM FileControl_DomesticLawsRegulations AS DomesticLawsRegulations  LEFT JOIN Sys_User AS U ON U.UserId=DomesticLawsRegulations.CompileMan WHERE 1=1";

            // Each filter appends a clause and its parameter together, so the SQL and the list
            // stay matched.
            List<SqlParameter> listStr = new List<SqlParameter>();
            //附件编码
            if (!string.IsNullOrEmpty(this.txtDomesticLawsRegulationsCode.Text.Trim()))
            {
                // This is a contains match: typing "2019" adds the value "%2019%" and finds any
                // code containing it. A box that is blank after trimming adds no clause.
                strSql += " AND DomesticLawsRegulationsCode LIKE @DomesticLawsRegulationsCode";
                // The text is bound as a parameter value rather than joined into the SQL text.
                listStr.Add(new SqlParameter("@DomesticLawsRegulationsCode", "%" + this.txtDomesticLawsRegulationsCode.Text.Trim() + "%"));
            }
            //附件名称
            if (!string.IsNullOrEmpty(this.txtDomesticLawsRegulationsName.Text.Trim()))
            {
                // The name filter follows the same rule; both filters together must each match.
                strSql += " AND DomesticLawsRegulationsName LIKE @DomesticLawsRegulationsName";
                listStr.Add(new SqlParameter("@DomesticLawsRegulationsName", "%" + this.txtDomesticLawsRegulationsName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // Every matching row is read; paging happens after the query, not in it.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total count, not the page count, goes to the pager; for example, 45 matches at
            // 20 per page means three pages.
            Grid1.RecordCount = tb.Rows.Count;
            // PageBase's GetPagedDataTable receives the grid and the full table, and its result is
            // what the grid shows.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The page change rebinds with the current filters, so the requested page comes from a
            // fresh query.
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen item's value becomes the page size; a non-numeric value would throw in
            // Convert.ToInt32.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // No ordering is applied in this method; it only rebinds the grid.
            this.BindGrid();
        }
        #endregion

        #region 增加、编辑、删除
        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // The edit popup closes with a postback after a save, and this refresh shows the added
            // or changed record.
            this.BindGrid();
        }

        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Adding requires the "增加" right; otherwise only a warning appears.
            if (this.GetButtonPower("增加"))
            {
                // The edit page opens without an id, which it treats as a new record.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticLawsRegulationsEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-clicking a row and the menu's edit item share EditData.
            EditData();
        }

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // With no selection a warning is shown; with several rows selected, only
            // Grid1.SelectedRowID is passed on.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // The edit right is tried first, then the view right, and a warning is shown only if
            // both are missing.
            if (this.GetButtonPower("修改"))
            {
                // The edit page reads this query-string id from Request.Params.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticLawsRegulationsEdit.aspx?DomesticLawsRegulationsId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else  if (this.GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticLawsRegulationsView.aspx?DomesticLawsRegulationsId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // The delete right is checked once for the whole selection.
            if (this.GetButtonPower("删除"))
            {
                // An empty selection does nothing and shows no message.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    // This gathers the text for refused records; if it is empty at the end, the
                    // success notice is shown.
                    string errorInfos = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The row's first data key is used as the record id, so the grid's data
                        // keys must list the id first.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        var domesticLawsRegulations = BLL.FileControl_DomesticLawsRegulationsService.GetDomesticLawsRegulationsById(rowID);
                        // Rows whose record is already missing are skipped silently.
                        if (domesticLawsRegulations != null)
                        {
                            // A non-empty string from judgementDelete keeps the record and adds
                            // the reason to the warning.
                            string res = judgementDelete(rowID);
                            if (string.IsNullOrEmpty(res))
                            {
                                BLL.FileControl_DomesticLawsRegulationsService.DeleteDomesticLawsRegulationsById(rowID);
                                // Each deleted id is logged on its own under this page's menu id.
                                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E968A3B0-8BEF-4584-9589-4DF32F46A757", "删除", rowID);
                            }
                            else
                            {
                                // An entry is the localized label, a colon, the record name and
                                // the reason, with no separator between records.
                                errorInfos += Resources.Lan.DomesticLawsRegulations + ":" + domesticLawsRegulations.DomesticLawsRegulationsName + res;
                            }
                        }
                    }
                    // The list is refreshed before the message, so it no longer shows deleted
                    // rows.
                    BindGrid();
                    // One refused record is enough to show a warning instead of the success
                    // notice.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        Alert.ShowInTop(errorInfos, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string errorInfos = string.Empty;
            return errorInfos;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // BindGrid reads the filter boxes itself, so the query button only triggers a rebind.
            this.BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            // Opens DomesticLawsRegulationsView for the selected row; that page fills its fields
            // only for a non-empty id that matches a record.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DomesticLawsRegulationsView.aspx?DomesticLawsRegulationsId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Rights are resolved for the current project and user under this page's menu id, by
            // button names such as "增加", "修改", "查看" and "删除".
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "E968A3B0-8BEF-4584-9589-4DF32F46A757", button);
        }
        #endregion
    }
}
