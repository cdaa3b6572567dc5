/*
 * Lists the current project's HJGL_EWeldRHRecord headers with filters by code and by a
 * compile-date range, and opens EWeldRHRecordEdit.aspx in WindowEdit to add or edit them. Paging,
 * sorting, searching and the reload postback all call BindGrid, which rebuilds the parameterized
 * query from the current filter controls each time. Add, edit and delete each check a button
 * permission on the same menu ID first, and delete removes a record's items before the record
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using Model;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EWeldRHRecord : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // On a postback, the only page-level action is a rebind when the event argument is
                // reloadGrid. This lets client script ask for a fresh list without a dedicated
                // server event.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "reloadGrid")
                {
                    BindGrid();
                }
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The compile user and the project come from LEFT JOINs, so a record whose user or
            // project row is missing still appears, with null names.
            string strSql = @"SELECT EWeldRHRecord.EWeldRHRecordId
                          ,EWeldRHRecord.EWeldRHRecordCode
                          ,EWeldRHRecord.EWeldRHRecordDate
                        ,EWeldRHRecord.CompileDate
                        ,CompileManUser.UserName AS CompileManName
                        ,Project.ProjectId
                        ,Project.ProjectName
                        FROM HJGL_EWeldRHRecord AS EWeldRHRecord
                        LEFT JOIN Sys_User AS CompileManUser ON EWeldRHRecord.CompileMan=CompileManUser.UserId
                        LEFT JOIN Base_Project AS Project ON EWeldRHRecord.ProjectId=Project.ProjectId
                     WHERE EWeldRHRecord.ProjectId= @ProjectId ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));

            // The code filter matches anywhere in the code, because the trimmed text is wrapped in
            // %.
            if (!string.IsNullOrEmpty(this.txtEWeldRHRecordCode.Text.Trim()))
            {
                strSql += " AND EWeldRHRecord.EWeldRHRecordCode LIKE @EWeldRHRecordCode";
                listStr.Add(new SqlParameter("@EWeldRHRecordCode", "%" + this.txtEWeldRHRecordCode.Text.Trim() + "%"));
            }
            // Both date bounds filter on CompileDate, are inclusive and can each be given alone;
            // for example, with only an end date set, every record compiled on or before it is
            // returned.
            if (!string.IsNullOrEmpty(this.txtStartTime.Text))
            {
                strSql += " AND EWeldRHRecord.CompileDate >= @EWeldRHRecordDate";
                listStr.Add(new SqlParameter("@EWeldRHRecordDate", Funs.GetNewDateTime(this.txtStartTime.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND EWeldRHRecord.CompileDate <= @EWeldRHRecordEndDate";
                listStr.Add(new SqlParameter("@EWeldRHRecordEndDate", Funs.GetNewDateTime(this.txtEndTime.Text.Trim())));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is counted before the grid's column filters are applied; only the table
            // returned by GetPagedDataTable is bound.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {

            // Without the 增加 permission, a notification is shown instead of opening the window.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "5BADA90D-EB19-47DE-6666-CA22517AF415", "增加"))
            {
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("EWeldRHRecordEdit.aspx?EWeldRHRecordId={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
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
            // Deletion needs the 删除 permission; with no rows selected, nothing happens and no
            // message appears.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "5BADA90D-EB19-47DE-6666-CA22517AF415", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    foreach (int index in Grid1.SelectedRowIndexArray)
                    {
                        // Each selected row's first data key is the record ID. Its items are
                        // deleted before the header, one log entry is written per record, and the
                        // grid is rebound once after the loop.
                        string rowID = Grid1.DataKeys[index][0].ToString();
                        HJGL_EWeldRHRecordService.DeleteEWeldRHRecordItem(rowID);
                        HJGL_EWeldRHRecordService.DeleteEWeldRHRecord(rowID);
                        BLL.Sys_LogService.AddLog(Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊丝烘烤记录！");
                    }
                    BindGrid();
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// Grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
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
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // Editing is gated on the 提交 permission, which is checked before the selection. Only
            // the single SelectedRowID is passed to the edit page.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "5BADA90D-EB19-47DE-6666-CA22517AF415", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("EWeldRHRecordEdit.aspx?EWeldRHRecordId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 分页、排序、关键字查询
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is used by the rebind that follows; the dropdown value must parse
            // as an integer.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        ///  关键字查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
    }
}
