/*
 * Lists weld heat-treatment process cards in a paged, sortable grid, filtered by card code and
 * unit name, and opens the windows that add, edit, attach to or archive a card. Every grid event
 * (first load, column filter, page change, sort, page-size change, search-box change, popup close)
 * goes through BindGrid. BindGrid rebuilds the query from the two search boxes and rebinds the
 * grid, so grid state such as PageIndex, SortField or PageSize must be set before it is called.
 * Add, edit, delete and final-file actions first check a button permission against one fixed menu
 * id. Editing picks its window from the card's Flag, and deleting removes attachments, the record
 * and writes a log entry for each selected row.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldHotProcessCard : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request: seed the page-size dropdown from the grid's configured
            // PageSize so the two agree, then bind; later postbacks rebind from their own
            // handlers.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        ///  绑定表格
        /// </summary>
        private void BindGrid()
        {
            // LEFT JOINs keep cards whose unit, compiling user or steel row is missing, with those
            // names empty; "WHERE 1=1" lets each optional filter below be appended as " AND ..."
            // without tracking whether it is the first condition.
            string strSql = @"SELECT WeldHotProcessCard.WeldHpcId,WeldHotProcessCard.ProjectId,WeldHotProcessCard.HpcCode,WeldHotProcessCard.UnitId,WeldHotProcessCard.shejiwj,WeldHotProcessCard.guandaocz,WeldHotProcessCard.guandaogg,WeldHotProcessCard.bzPerson,Unit.UnitName,Users.UserName AS bzPersonName,Steel.STE_Name "
                            + @" FROM HJGL_WeldingProcedure_WeldHotProcessCard AS WeldHotProcessCard"
                            + @" LEFT JOIN Base_Unit AS Unit ON Unit.UnitId = WeldHotProcessCard.UnitId"
                            + @" LEFT JOIN Sys_User AS Users ON Users.UserId = WeldHotProcessCard.bzPerson"
                            + @" LEFT JOIN HJGL_BS_Steel AS Steel ON Steel.STE_ID = WeldHotProcessCard.guandaocz"
                            + @" WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Search text is trimmed, wrapped in % for a substring match and sent as a parameter
            // rather than spliced into the SQL; e.g. "  RC-01 " becomes @HpcCode = "%RC-01%". An
            // empty box adds no condition, so with both boxes empty every card is returned.
            if (!string.IsNullOrEmpty(this.txtHpcCode.Text.Trim()))
            {
                strSql += " AND WeldHotProcessCard.HpcCode LIKE @HpcCode";
                listStr.Add(new SqlParameter("@HpcCode", "%" + this.txtHpcCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtUnitName.Text.Trim()))
            {
                strSql += " AND Unit.UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUnitName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            System.Data.DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count comes from the full query result; the grid's column filters are
            // applied next, and then only the rows of the current page are cut out and bound.
            this.Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            System.Data.DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }


        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // PageIndex has to be stored before BindGrid runs, because the paging step reads it
            // from the grid.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid first so the rebind below can order
            // by them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values are parsed as integers, so every item in ddlPageSize must carry
            // a numeric value.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }


        #endregion

        #region 弹出窗口关闭时触发的事件
        /// <summary>
        /// 弹出窗口关闭时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }


        #endregion

        #region 查询条件
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        private void EditData()
        {
            // Editing and adding share the "提交" permission on this menu id; without it only a
            // warning is shown and no window opens.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string id = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(id))
                {
                    var model = BLL.HJGL_WeldHotProcessCardService.GetWeldHotProcessCardById(id);
                    // Cards saved through the final-file page carry Flag "1" and open in the
                    // attachment uploader with edit=0 for this id and menu id. Any other card
                    // opens the full edit form, which reads the id from its weldHpcId query
                    // parameter.
                    if (model.Flag == "1")
                    {
                        PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldHotProcessCard&menuId={1}&edit=0", id, "552FBD3C-E0FF-458A-BD94-34492504E9FA")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldHotProcessCardEdit.aspx?weldHpcId={0}", id, "编辑 - ")));
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        private void DeleteData()
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", "删除"))
            {
                // With no row selected nothing happens. isShow is true only for a single-row
                // delete, so a message from judgementDelete is shown for that case only.
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the card id used for the
                        // attachment, record and log calls.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (judgementDelete(rowID, isShow))
                        {
                            // For each allowed row, attachments filed under this card id and menu
                            // id are removed first, then the card record, and one log entry is
                            // written per card.
                            BLL.AttachFileService.DeleteAttachFile(BLL.Funs.RootPath, rowID, "552FBD3C-E0FF-458A-BD94-34492504E9FA");
                            BLL.HJGL_WeldHotProcessCardService.DeleteWeldHotProcessCardById(rowID);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除热处理工艺卡");
                        }
                    }
                    // Rebinding after the loop makes the grid drop the deleted rows; the success
                    // notice is shown once, after all selected rows are processed.
                    BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true, allowing the delete, when content is empty; otherwise returns false and
        /// shows content in an alert only when isShow is set.
        /// </summary>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string content = string.Empty;

            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }

        #endregion

        #region 添加按钮
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", "提交"))
            {
                // No id is passed in the URL, so the edit page starts in new-card mode.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldHotProcessCardEdit.aspx", "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 添加最终归档文件
        protected void btnAddFinalFile_Click(object sender, System.EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", "提交"))
            {
                // Opens the final-file page in Window2 without an id, so that page creates a new
                // card on its first save.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WeldHotProcessCardFinalFile.aspx", "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        } 
        #endregion
    }
}
