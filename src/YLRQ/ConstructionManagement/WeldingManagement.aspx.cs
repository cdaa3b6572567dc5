/*
 * Lists the weld records of one chosen project in a paged grid and opens popup pages to add,
 * batch-add or edit them. The project drop-down is filled from the current user's project list and
 * starts on the login project. BindGrid then queries PV_WeldInformation for that project with a
 * parameterized SQL join and binds one page. Changing the project, page, sort or page size runs
 * BindGrid again, and so does closing the popup window. The add, batch-add, edit and delete
 * buttons first ask CommonService for permission on the same fixed id with an action name. Delete
 * refuses rows that already have PV_ManagementMethod records.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingManagement : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the grid's selection and paging intact on
            // postbacks, where each event handler below rebinds by itself.
            if (!IsPostBack)
            {
                // The project list must be bound first, because it sets drpProject to the login
                // project that BindGrid then filters on.
                this.BridProjectGrid();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定Project下拉Grid
        /// </summary>
        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            // Starting on the login project shows that project's welds at once; if the login
            // project is empty, BindGrid clears the grid instead.
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定焊缝列表
        /// </summary>
        public void BindGrid()
        {
            // With no project chosen the grid is emptied rather than queried.
            if (string.IsNullOrEmpty(this.drpProject.Value))
            {
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
                return;
            }
            // The inner join keeps only welds whose project row exists. The left joins turn the
            // two material ids into steel codes (STE_Code1, STE_Code2), the groove id into
            // JST_Name and the creator id into UserName, and leave those columns null when nothing
            // matches. "where 1=1" lets each filter be appended with "and".
            string strSql = @"select a.WeldingId,a.ProjectId,a.WeldingCode,d.STE_Code as STE_Code1,a.TextureMaterial1,e.STE_Code as STE_Code2,a.TextureMaterial2,
                            a.WeldLength,f.JST_Name,a.GrooveType,a.Thickness,a.HeatTreatmentType,a.CreateId,a.CreateTime,a.SortField,c.UserName 
                            from PV_WeldInformation as a 
                            inner join Base_Project as b on a.ProjectId=b.ProjectId
                            left join Sys_User as c on c.UserId=a.CreateId
                            left join HJGL_BS_Steel as d on d.STE_ID=a.TextureMaterial1
                            left join HJGL_BS_Steel as e on e.STE_ID=a.TextureMaterial2
                            left join HJGL_BS_SlopeType as f on f.JST_ID=a.GrooveType
                            where 1=1 "; ;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project id goes in as a SQL parameter rather than being pasted into the text,
            // and every filter must be appended before the order by clause.
            strSql += " and a.ProjectId=@ProjectId";
            listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
            strSql += " order by SortField asc ";

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount gets the full row count before paging so the pager can offer every page,
            // while only the table returned by GetPagedDataTable is bound.
            Grid1.RecordCount = tb.Rows.Count;       
            var tbs = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = tbs;
            Grid1.DataBind();
        }
        /// <summary>
        /// 下拉选择发生改变时，GRID重新绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Changing the project reloads the list with that project's welds.
            this.BindGrid();
        }

        /// <summary>
        /// 转换材料类别
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            var CNProessTypes = string.Empty;
            // A null value gives an empty string; anything else is turned into text and passed to
            // HJGL_PW_JointInfoService for its display form.
            if (ProessTypes != null)
            {
                CNProessTypes = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }

            return CNProessTypes;
        }
        #endregion

        #region 弹出窗口事件
        /// <summary>
        /// 弹出窗体Close事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The edit and batch pages close this window through a hide-with-postback reference,
            // so this rebind shows the records they just added or changed.
            this.BindGrid();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Paging and sorting keep no state of their own here; both just rebind, and the rows
            // for the page come from the paged table BindGrid builds.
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

        /// <summary>
        /// 页数发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The size must be set before rebinding so the new page is cut with it;
            // Convert.ToInt32 throws if the selected value is not an integer string.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 增加按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Adding needs the "增加" right on the fixed id for the login project; the edit page
            // receives an empty WeldingId, which puts it in insert mode.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3F3C20C4-2D32-4ABE-901F-262D8D1E1AF8", "增加"))
            {
                // A project must be chosen, since the new record takes its ProjectId from the
                // query string.
                if (!string.IsNullOrEmpty(this.drpProject.Value))
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingManagementEdit.aspx?WeldingId={0}&ProjectId={1}", "", this.drpProject.Value, "新增 - ")));
                }
                else
                {
                    ShowNotify("请先选择施工号！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 批量添加按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBatchAdd_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3F3C20C4-2D32-4ABE-901F-262D8D1E1AF8", "增加"))
            {
                if (!string.IsNullOrEmpty(this.drpProject.Value))
                {
                    // Uses the same permission and project checks as adding one record, but opens
                    // the range-based batch page.
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingManagementBatchEdit.aspx?WeldingId={0}&ProjectId={1}", "", this.drpProject.Value, "新增 - ")));
                }
                else
                {
                    ShowNotify("请先选择施工号！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 编辑按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs the "修改" right and at least one selected row.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3F3C20C4-2D32-4ABE-901F-262D8D1E1AF8", "修改"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // Only the first selected row is edited; its first data key is the WeldingId
                // handed to the edit page.
                int rowIndex = Grid1.SelectedRowIndexArray[0];
                if (!string.IsNullOrEmpty(this.drpProject.Value))
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingManagementEdit.aspx?WeldingId={0}&ProjectId={1}", Grid1.DataKeys[rowIndex][0], this.drpProject.Value, "新增 - ")));
                }
                else
                {
                    ShowNotify("请先选择施工号！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3F3C20C4-2D32-4ABE-901F-262D8D1E1AF8", "删除"))
            {
                // Without a selected row the click does nothing.
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    try
                    {
                        foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                        {
                            // Each row's first data key is its WeldingId.
                            string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                            // A weld that already has a PV_ManagementMethod record blocks the
                            // delete; the method returns here before SubmitChanges is called, so
                            // no deletion from this click is written.
                            if (Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == rowID).Count() > 0)
                            {
                                ShowNotify("当前焊缝已存在焊接方法，无法进行删除操作！", MessageBoxIcon.Warning);
                                return;
                            }
                            Model.PV_WeldInformation weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == rowID);
                            // DeleteOnSubmit only queues the row; it is removed when SubmitChanges
                            // runs after the loop.
                            Funs.DB.PV_WeldInformation.DeleteOnSubmit(weldInfo);                          
                        }
                        // All queued deletions are submitted together, then the grid is rebound so
                        // they disappear from it.
                        Funs.DB.SubmitChanges();
                        ShowNotify("删除成功！", MessageBoxIcon.Success);
                        this.BindGrid();
                    }
                    catch (Exception ex)
                    {
                        // Any exception is shown to the user as an error message instead of
                        // failing the request.
                        ShowNotify(ex.Message, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 导入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // This handler checks only the "导入" right and warns when it is missing.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3F3C20C4-2D32-4ABE-901F-262D8D1E1AF8", "导入"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region gird双击是查看对象
        /// <summary>
        /// Grid1行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // The double-clicked row is read from the selection and opens the same edit page as
            // the edit button.
            int rowIndex = Grid1.SelectedRowIndexArray[0];
            if (!string.IsNullOrEmpty(this.drpProject.Value))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingManagementEdit.aspx?WeldingId={0}&ProjectId={1}", Grid1.DataKeys[rowIndex][0], this.drpProject.Value, "新增 - ")));
            }
            else
            {
                ShowNotify("请先选择施工号！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            
        }
    }
}
