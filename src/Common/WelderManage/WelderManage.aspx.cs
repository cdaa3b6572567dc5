/*
 * Lists welders from HJGL_BS_Welder, with unit and text filters, grid paging and sorting. It also
 * opens the edit, import and print windows and handles delete and export. BindGrid is the single
 * loading path: it builds a parameterized query from the filters, loads every matching row,
 * applies the grid's filter and page, and binds. Each filter, page, sort and window-close event
 * ends by calling it. Add, edit, delete and import first check the user's button permission for
 * one fixed menu id, and delete also refuses welders that joints still reference. Export rebinds
 * with a large page size and writes the first four grid columns as an HTML table under an .xls
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using FineUIPro;
using BLL;
using Newtonsoft.Json;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderManage : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The first load fills the unit filter, sets the add button's visibility, syncs the
            // page-size dropdown and binds once.
            if (!IsPostBack)
            {
                ///绑定下拉框
                this.drpUnitS.DataTextField = "UnitName";
                this.drpUnitS.DataValueField = "UnitId";
                this.drpUnitS.DataSource = BLL.Base_UnitService.GetSubUnitList();
                this.drpUnitS.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpUnitS);
                // The add button is visible only when Funs.SystemCode equals "HJCLGL".
                if (BLL.Funs.SystemCode == "HJCLGL")
                {
                    this.btnNew.Hidden = false;
                }
                else
                {
                    this.btnNew.Hidden = true;
                }

                // The dropdown starts at the grid's configured page size so the two agree before
                // the first bind.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
            else
            {
                // A postback whose event argument is "reloadGrid" only rebinds.
                if (GetRequestEventArgument() == "reloadGrid")
                {
                    BindGrid();
                }
            }
        }

        /// <summary>
        /// 绑定Gird
        /// </summary>
        private void BindGrid()
        {
            // "where 1=1" lets each filter below be appended as " AND ..." without tracking which
            // one comes first. Sex shows as female only for '2', and WED_IfOnGuard shows as yes
            // only for 1.
            string strSql = @"SELECT Welder.WED_ID,Welder.WED_Code,Welder.WED_Name,Welder.WED_Unit,
                                     (Unit.UnitCode+'-'+Unit.UnitName) as UnitName,Welder.EDU_ID,Education.TeamGroupName,
                                     (CASE WHEN Welder.WED_Sex = '2' THEN '女' ELSE '男' END) AS WED_Sex,
                                     Welder.RecordDate, Welder.WED_Birthday,Welder.WED_WorkCode,Welder.WED_Class,
	                                 (CASE WHEN Welder.WED_IfOnGuard = 1 THEN '是' ELSE '否' END) AS WED_IfOnGuard,
	                                 Welder.WED_Remark,Welder.SignatureUrl
                              FROM HJGL_BS_Welder AS Welder 
                              LEFT JOIN Base_Unit AS Unit ON Welder.WED_Unit = Unit.UnitId
                              LEFT JOIN Base_TeamGroup AS Education ON Welder.EDU_ID = Education.TeamGroupId
                              where 1=1";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // The unit filter is skipped for null, the literal text "null" and empty, in which
            // case all units are listed.
            if (this.drpUnitS.SelectedValue != null && this.drpUnitS.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpUnitS.SelectedValue))
            {
                strSql += " AND Welder.WED_Unit = @WED_Unit";
                listStr.Add(new SqlParameter("@WED_Unit", this.drpUnitS.SelectedValue));
            }

            // Text filters are passed as parameters with % on both sides. Entering "Li" matches
            // any name containing "Li", and the typed text never becomes part of the SQL.
            if (!string.IsNullOrEmpty(this.txtNameS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name", "%" + this.txtNameS.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtCodeS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Code LIKE @WED_Code";
                listStr.Add(new SqlParameter("@WED_Code", "%" + this.txtCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWorkCodeS.Text.Trim()))
            {
                strSql += " AND Welder.WED_WorkCode LIKE @WED_WorkCode";
                listStr.Add(new SqlParameter("@WED_WorkCode", "%" + this.txtWorkCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtClassS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Class LIKE @WED_Class";
                listStr.Add(new SqlParameter("@WED_Class", "%" + this.txtClassS.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // 2.获取当前分页数据
            this.Grid1.RecordCount = tb.Rows.Count;
            // RecordCount is taken from the full query result. The grid's own column filter and
            // paging are applied afterwards, and only the resulting page is bound.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 双击
        /// <summary>
        /// 双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // The permission is looked up by menu id plus button name ("修改" here). The same menu
            // id is used by every action on this page.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改"))
            {
                // Opens WelderSave.aspx with the selected row's ID in the query string.
                PageContext.RegisterStartupScript(WindowWelderSave.GetShowReference(String.Format("WelderSave.aspx?WED_ID={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "增加"))
            {
                // An empty WED_ID opens the same save page for adding.
                PageContext.RegisterStartupScript(WindowWelderSave.GetShowReference(String.Format("WelderSave.aspx?WED_ID={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改"))
            {
                // Permission is checked before selection here, the reverse of the double-click
                // handler.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(WindowWelderSave.GetShowReference(String.Format("WelderSave.aspx?WED_ID={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                // With one row selected, judgementDelete shows its own alert on refusal. With
                // several rows it stays silent and a single summary alert follows the loop.
                bool isShow = true;
                bool isDeleted = false;
                bool isFailed = false;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string WED_ID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(WED_ID, isShow))
                    {
                        // Qualification records for the welder are deleted before the welder
                        // itself, and one log entry is added per deleted welder.
                        BLL.HJGL_WelderQualifiedProjectService.DeleteWelderQualifiedProjectByWED_ID(WED_ID);
                        BLL.HJGL_PersonManageService.DeleteBSWelder(WED_ID);
                        ////// 增加操作履历信息
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, CurrUser.UserId, "删除焊工信息");
                        isDeleted = true;
                    }
                    else
                    {
                        isFailed = true;
                    }
                }

                if (isDeleted)
                {
                    ShowNotify("删除成功！", MessageBoxIcon.Success);
                }
                // For example, with three rows selected and one used in joints, two are deleted,
                // the success notice shows, and this one alert reports the refusal.
                if (isFailed && !isShow)
                {
                    Alert.ShowInTop("焊口中已使用了该人员，不能删除！", MessageBoxIcon.Error);
                }
                // Rebinding removes the deleted rows whether or not any row was refused.
                BindGrid();
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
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
            // The grid keeps only the index, so the page is re-sliced by BindGrid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is converted straight to the new page size, then the grid is
            // rebound with it.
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
            // 1.设置排序列
            Grid1.SortDirection = e.SortDirection;
            // The sort settings are set before rebinding so the new bind uses them.
            Grid1.SortField = e.SortField;

            // 2.绑定表格
            BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any text filter change reloads the list with the current filters.
            this.BindGrid();
        }

        /// <summary>
        /// 查询类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpUnitS_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string errorInfos = string.Empty;
            // A welder counts as in use when any joint names them as cell welder or as floor
            // welder, that is, when either count is above zero.
            if (BLL.HJGL_PW_JointInfoService.GetJointInfoByCellWelder(id) > 0 || BLL.HJGL_PW_JointInfoService.GetJointInfoByFloorWelder(id) > 0)
            {
                errorInfos = "焊口中已使用了该人员，不能删除！";
            }

            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                // The message is shown only when the caller asks for it; the false result is
                // returned either way.
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
                return false;
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Nothing opens when the current project is not found.
            Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
            if (project != null)
            {
                string projectName = project.ProjectName;
                if (!string.IsNullOrEmpty(projectName))
                {
                    // The project name has '/' replaced with ',' and is then escaped with JScript
                    // escape before it goes into the report URL.
                    projectName = Microsoft.JScript.GlobalObject.escape(projectName.Replace("/", ","));
                }

                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "7", this.CurrUser.LoginProjectId, projectName, "打印 - ")));
            }
        }

        #region 导入导出
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnIn_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "导入"))
            {
                // The import page opens in Window1, whose close handler rebinds the list so
                // imported welders appear.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WelderIn.aspx", "导入 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Runs when the import or print window closes, refreshing the list.
            this.BindGrid();
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The generated file name gets a Chinese prefix, is URL-encoded as UTF-8, and ends in
            // .xls. The body is HTML written by GetGridTableHtml.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("焊工信息" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");

            // 导出的时候，获取全部信息
            Grid1.PageSize = 10000;
            // The page size is raised to 10000 and the grid rebound before reading rows, so up to
            // 10000 rows are exported instead of only the visible page.
            BindGrid();

            // 导出列标题
            foreach (GridColumn column in grid.Columns)
            {
                // Headers are chosen by text but cells by column index 0 to 3. The two line up
                // only when those four headed columns are the grid's first four.
                if (column.HeaderText == "序号" || column.HeaderText == "单位" || column.HeaderText == "焊工代号" || column.HeaderText == "姓名")
                {
                    sb.AppendFormat("<td>{0}</td>", column.HeaderText);
                }
            }
            sb.Append("</tr>");

            // 导出行内容
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    if (column.ColumnIndex == 0 || column.ColumnIndex == 1 || column.ColumnIndex == 2 || column.ColumnIndex == 3)
                    {
                        string filedValue = row.Values[column.ColumnIndex].ToString();

                        // 如果是 TemplateField 列，则重新取值
                        if (column.ColumnID == "tfNumber")
                        {
                            // The numbering column is a template field, so its value is taken from
                            // the row's rendered label rather than from row.Values.
                            filedValue = (row.FindControl("lblNumber") as System.Web.UI.WebControls.Label).Text;
                        }

                        sb.AppendFormat("<td>{0}</td>", filedValue);
                    }
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");
            return sb.ToString();
        }
        #endregion
    }
}
