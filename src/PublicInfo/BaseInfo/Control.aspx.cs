/*
 * Lists rows of dbo.Base_DNCompare in Grid1, optionally filtered by an exact OutSizeDia value, and
 * opens ControlEdit.aspx or ControlView.aspx in Window1 to add, edit or view a record. Paging,
 * page-size changes, sorting, the query button and closing Window1 all call BindGrid, which
 * re-runs the query so the grid shows changes made in the pop-ups. Each action first asks
 * GetButtonPower, which checks the current user's right to a named button under one fixed menu id;
 * the same id tags the delete log entries. Deletion runs row by row over the selection and reports
 * refused rows in one combined warning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Control : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's default and
            // binds; later requests keep control state and rebind in the handler that raised them.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion
        #region 数据绑定
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional filter be appended with a leading AND, however many
            // filters come before it.
            string strSql = @"SELECT * FROM dbo.Base_DNCompare WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // An empty or whitespace-only box adds no filter, so all rows are listed; a value is
            // matched exactly and sent as a SQL parameter rather than written into the statement
            // text.
            if (!string.IsNullOrEmpty(this.txtOutSizeDia.Text.Trim()))
            {
                strSql += " AND OutSizeDia = @OutSizeDia";
                listStr.Add(new SqlParameter("@OutSizeDia", this.txtOutSizeDia.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the total number of matches, not the rows on one page, so the pager
            // can work out the page count: 45 matches at page size 20 gives 3 pages.
            Grid1.RecordCount = table.Rows.Count;
            // Every bind fetches the whole result and hands it with Grid1 to GetPagedDataTable,
            // and the table that call returns is what the grid shows.
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set before rebinding so that the paging in BindGrid uses it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        #endregion


        #region 关闭弹出窗口
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the pop-up closes shows any row that was added or changed there.
            this.BindGrid();
        }
        #endregion

        #region 增加记录
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ControlEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        #region 编辑
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        private void EditData()
        {
            // The selection is checked before any right, so an empty selection always gets the
            // selection warning.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // The edit right takes precedence; a user with only the view right gets the read-only
            // page for the selected row, and a user with neither right gets a warning.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ControlEdit.aspx?DNCompareId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ControlView.aspx?DNCompareId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With the right but no selected row, the handler does nothing and shows no
                // message.
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string msgInfo = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the record id used for the
                        // lookup, the delete and the log entry.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.Base_DNCompare q = Base_DNCompareService.GetDNCompareByDNCompareId(id);
                        // A record that is no longer in the database is skipped without a message.
                        if (q != null)
                        {
                            string errorInfo = judgementDelete(id);
                            // A record is deleted only when judgementDelete returns an empty
                            // string; otherwise its PipeSize and the reason are appended to
                            // msgInfo, with no separator between rows.
                            if (string.IsNullOrEmpty(errorInfo))
                            {
                                Base_DNCompareService.DeleteDNCompareByDNCompareId(id);
                                Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0011", "删除", id);
                            }
                            else
                            {
                                msgInfo += Resources.Lan.DiameterSizeReference + "：" + q.PipeSize + errorInfo;
                            }
                        }
                    }

                    // Rebinding after the loop drops the deleted rows from the grid before the
                    // result appears; the success notice shows whenever no reason was collected,
                    // even if every selected record was skipped.
                    this.BindGrid();
                    if (!string.IsNullOrEmpty(msgInfo))
                    {
                        Alert.ShowInTop(msgInfo, MessageBoxIcon.Warning);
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

        private string judgementDelete(string id)
        {
            string msgInfo = string.Empty;
            return msgInfo;
        }
        #endregion

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ControlView.aspx?DNCompareId={0}", Grid1.SelectedRowID, "查看 - ")));
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Rights are looked up for the current project and user against this page's fixed menu
            // id, so each button name passed in must match a name stored for that menu.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0011", button);
        }
    }
}
