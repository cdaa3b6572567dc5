/*
 * Lists the current login project's electrode bake records (those with EType '1') in a paged,
 * sortable grid and starts add, edit and delete actions on them. BindGrid is the single path that
 * fills the grid: it builds a parameterized SQL query from the search boxes, runs it, applies the
 * grid's column filters and then cuts out the current page. Paging, sorting, page-size changes,
 * text changes and a "reloadGrid" postback argument all end in BindGrid. Add, edit and delete each
 * first check the current user's button permission under the same permission key, and add and edit
 * open ElectrodeBakeRecordEdit.aspx in WindowEdit.
 */
using System;
using BLL;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeBakeRecord : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // On first load the page-size dropdown is set from the grid's own PageSize, so the two
            // agree before the first bind.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // On a postback only the argument "reloadGrid" rebinds here; other postbacks are
                // left to their own event handlers.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "reloadGrid")
                {
                    this.BindGrid();
                }
            }

        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Only records of the user's LoginProjectId with EType '1' are listed; the LEFT JOINs
            // keep a record even when its compiler or project row is missing, leaving those name
            // columns null.
            string strSql = @"SELECT ElectrodeBake.ElectrodeID,ElectrodeBake.ElectrodeCode,ElectrodeBake.ElectrodeDate,ElectrodeBake.CompileDate,CompileManUser.UserName AS CompileManName,Project.ProjectId,Project.ProjectName FROM HJGL_ElectrodeBake AS ElectrodeBake LEFT JOIN Sys_User AS CompileManUser ON ElectrodeBake.CompileMan=CompileManUser.UserId LEFT JOIN Base_Project AS Project ON ElectrodeBake.ProjectId=Project.ProjectId WHERE ElectrodeBake.EType='1' AND ElectrodeBake.ProjectId= @ProjectId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            // Each non-empty search box appends one AND clause and one parameter, so empty boxes
            // leave the query unfiltered; for example, code "A1" becomes LIKE '%A1%'.
            if (!string.IsNullOrEmpty(this.txtElectrodeCode.Text.Trim()))
            {
                strSql += " AND ElectrodeBake.ElectrodeCode LIKE @ElectrodeCode";
                listStr.Add(new SqlParameter("@ElectrodeCode", "%" + this.txtElectrodeCode.Text.Trim() + "%"));
            }
            // Both date bounds are inclusive and may be given alone, so a start date with no end
            // date lists everything from that date on.
            if (!string.IsNullOrEmpty(this.txtStartTime.Text))
            {
                strSql += " AND ElectrodeBake.ElectrodeDate >= @StartDate";
                listStr.Add(new SqlParameter("@StartDate", Funs.GetNewDateTime(this.txtStartTime.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                strSql += " AND ElectrodeBake.ElectrodeDate <= @EndDate";
                listStr.Add(new SqlParameter("@EndDate", Funs.GetNewDateTime(this.txtEndTime.Text.Trim())));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the number of rows the SQL returned, taken before the grid's column
            // filters shrink the table.
            Grid1.RecordCount = tb.Rows.Count;
            // Filtering comes before paging so that the page is cut from the already filtered
            // rows.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            ////////////////////排序////////////////////////
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 增加
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // An empty ElectrodeID in the URL makes the edit page treat the record as new.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B255A0C2-3D63-4A25-6666-FA8F37F22361", "增加"))
            {
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeBakeRecordEdit.aspx?ElectrodeID={0}", string.Empty,  "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 菜单删除事件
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
            // Deleting needs the "删除" permission; with rows selected nothing is asked again, and
            // with none selected nothing happens and no message is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B255A0C2-3D63-4A25-6666-FA8F37F22361", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    // All ids are read first: BindGrid rebinds the grid after each delete, and the
                    // selected indexes would then point at other rows.
                    var ids = new List<string>();
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        ids.Add(Grid1.DataKeys[rowIndex][0].ToString());
                    }
                    foreach (string id in ids)
                    {
                        // Detail rows are removed before the header record that carries the same
                        // ElectrodeID.
                        BLL.ElectrodeBakeService.DeleteElectrodeBakeItem(id);
                        BLL.ElectrodeBakeService.DeleteElectrodeBake(id);
                        BindGrid();
                        // One log entry is written per deleted record, so deleting three rows
                        // writes three entries.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊丝烘烤记录！");
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// grid行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 菜单修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Editing is checked against the "提交" permission rather than a separate edit right.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B255A0C2-3D63-4A25-6666-FA8F37F22361", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // The selected row's id is passed as ElectrodeID, which the edit page reads to
                // load that record and its detail rows.
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ElectrodeBakeRecordEdit.aspx?ElectrodeID={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 页面索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 更换分页数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is parsed with Convert.ToInt32, so every option value must be a
            // whole number.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);

            BindGrid();
        }

        /// <summary>
        /// 页面排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 文本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion  
    }
}
