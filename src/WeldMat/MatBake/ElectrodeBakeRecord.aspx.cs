/*
 * Lists electrode bake records in a paged, filterable grid and gates add, edit and delete actions
 * on per-user button permissions. Every path that changes the view runs BindGrid: first load,
 * paging, page size, sort, filter text and a "reloadGrid" postback argument. BindGrid rebuilds the
 * query from the filter boxes, counts the matching rows, then applies the grid's column filter and
 * paging before binding. Add and edit open ElectrodeBakeRecordEdit.aspx in the WindowEdit popup,
 * passing an empty or a selected ElectrodeID. Delete removes the items and then the parent record
 * for each selected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace FineUIPro.Web.WeldMat.MatBake
{
    public partial class ElectrodeBakeRecord : PageBase
    {
        #region 加载
        /// <summary>
        /// On the first request the page-size dropdown is set to match the grid's configured size
        /// before the first bind. Later postbacks rebind only when the event argument is
        /// "reloadGrid".
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                if (GetRequestEventArgument() == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Only rows with EType '2' are listed. The LEFT JOINs keep a record even when its
            // compile user or project row is missing, and those names then come back null.
            string strSql = @"SELECT ElectrodeBake.ElectrodeID,ElectrodeBake.ElectrodeCode,ElectrodeBake.ElectrodeDate,ElectrodeBake.CompileDate,CompileManUser.UserName AS CompileManName,Project.ProjectId,Project.ProjectName
FROM HJGL_ElectrodeBake AS ElectrodeBake 
LEFT JOIN Sys_User AS CompileManUser ON ElectrodeBake.CompileMan=CompileManUser.UserId
LEFT JOIN Base_Project AS Project ON ElectrodeBake.ProjectId=Project.ProjectId WHERE ElectrodeBake.EType='2' ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Each filter appends a clause together with a matching parameter, so typed values
            // never enter the SQL text. The code is wrapped in % for a contains match, so "A1"
            // becomes "%A1%".
            if (!string.IsNullOrEmpty(this.txtElectrodeCode.Text.Trim()))
            {
                strSql += " AND ElectrodeBake.ElectrodeCode LIKE @ElectrodeCode";
                listStr.Add(new SqlParameter("@ElectrodeCode", "%" + this.txtElectrodeCode.Text.Trim() + "%"));
            }
            // The date text is converted by Funs.GetNewDateTime. Both the start and end bounds are
            // inclusive.
            if (!string.IsNullOrEmpty(this.txtStartTime.Text))
            {
                strSql += " AND ElectrodeBake.ElectrodeDate >= @ElectrodeDate";
                listStr.Add(new SqlParameter("@ElectrodeDate", Funs.GetNewDateTime(this.txtStartTime.Text.Trim())));
            }

            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND ElectrodeBake.ElectrodeDate <= @ElectrodeEndDate";
                listStr.Add(new SqlParameter("@ElectrodeEndDate", Funs.GetNewDateTime(this.txtEndTime.Text.Trim())));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql,parameter);
            // RecordCount is taken from the full query result before the grid's column filter is
            // applied.
            this.Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            // GetPagedDataTable cuts the filtered table down to the grid's current page, so only
            // that page is bound.
            var tb = GetPagedDataTable(Grid1, table);
            this.Grid1.DataSource = tb;
            this.Grid1.DataBind();
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // The check combines the login project, the user, a fixed menu id and the "增加" action.
            // Without that right, only a warning notify is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30F7FC9A-0D56-4A06-A029-DFD4DD53213C", "增加"))
            {
                // ElectrodeID is left empty so that the edit page opens a new record.
                PageContext.RegisterStartupScript(this.WindowEdit.GetShowReference(String.Format("ElectrodeBakeRecordEdit.aspx?ElectrodeID={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Grid行点击事件
        /// <summary>
        /// Grid行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30F7FC9A-0D56-4A06-A029-DFD4DD53213C", "删除"))
            {
                // When no rows are selected, nothing is deleted and no message is shown.
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    // All ids are read first: BindGrid rebinds the grid after each delete, and the
                    // selected indexes would then point at other rows.
                    var ids = new List<string>();
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        ids.Add(Grid1.DataKeys[rowIndex][0].ToString());
                    }
                    foreach (string id in ids)
                    {
                        // The child items are deleted before their parent record. One log entry is
                        // written for each deleted id.
                        ElectrodeBakeService.DeleteElectrodeBakeItem(id);
                        ElectrodeBakeService.DeleteElectrodeBake(id);
                        this.BindGrid();
                        BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊丝烘烤记录！");
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion
        #region 编辑数据
        /// <summary>
        /// 编辑按钮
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
            // Editing is gated on the "提交" action. On failure an Alert is shown at the top instead
            // of a notify.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "30F7FC9A-0D56-4A06-A029-DFD4DD53213C", "提交"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // Only the single SelectedRowID is passed, even when several rows are selected.
                PageContext.RegisterStartupScript(this.WindowEdit.GetShowReference(String.Format("ElectrodeBakeRecordEdit.aspx?ElectrodeID={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer page size, and the rebind applies it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region Grid排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The grid's new sort state takes effect through the rebind.
            BindGrid();
        }
        #endregion
        #region 查询条件
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any filter box change rebinds at once, and all three filters are read again from
            // their boxes.
            this.BindGrid();
        }   
        #endregion
       
    }
}
