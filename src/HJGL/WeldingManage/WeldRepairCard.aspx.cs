/*
 * Lists weld repair cards from the HJGL_View_WeldRepairCard view and lets the user filter, sort,
 * page, edit and delete them. BindGrid is the single refresh path, and every grid, page-size,
 * textbox and window-close event leads back to it. Edit, delete and add each check a button
 * permission under the same menu id before acting. Edit either opens the attachment uploader or
 * the edit form, depending on the card's Flag. Delete removes each selected card's attachments,
 * record and a log entry, then rebinds once.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using BLL;
using System.Data;
using System.Data.SqlClient;
using FineUIPro;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldRepairCard : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // On first load the page-size dropdown is set to the grid's current PageSize so
                // the two agree before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void BindGrid()
        {
            // The WHERE 1=1 lets optional conditions be appended with a plain " AND ..." without
            // tracking whether a WHERE clause exists yet.
            string strSql = @"SELECT WeldRepairCard.WeldRepairCardId,WeldRepairCard.ProjectId,WeldRepairCard.WeldRepairCardCode,WeldRepairCard.InstallationName,WeldRepairCard.UnitName,WeldRepairCard.WorkAreaCode,WeldRepairCard.ISO_IsoNo,WeldRepairCard.JOT_JointNo,WeldRepairCard.STE_Name,WeldRepairCard.JOT_JointDesc,WeldRepairCard.WED_Code,WeldRepairCard.CHT_RepairLocation FROM HJGL_View_WeldRepairCard AS WeldRepairCard  WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                strSql += " AND WeldRepairCard.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
            }

            // Rows are limited to the current login project when one is set.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is taken from the query result. The grid's filter data then narrows
            // the table, and the paging helper cuts out the current page using Grid1's own
            // settings.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
            // The new index must be stored on the grid before BindGrid, because BindGrid passes
            // Grid1 to the paging helper.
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
            // Sort direction and field are kept on the grid so the next BindGrid, and later page
            // changes, page the data in this order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 每页显示多少行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size rebinds from the query so the page is re-cut with the new
            // size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 关闭Window窗口后,刷新页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 编辑数据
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

        /// <summary>
        /// 编辑方法
        /// </summary>
        private void EditData()
        {
            // The permission check combines project, user, the menu id and the button name "提交". A
            // user without it only gets the warning alert.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }

                // SelectedRowID is the key of the selected row. With several rows selected, only
                // this one row is opened.
                string id = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(id))
                {
                    var weld = BLL.HJGL_WeldRepairCardService.GetWeldRepairCardById(id);
                    // A card whose Flag is "1" does not open the edit form. Instead its attachment
                    // upload page opens in WindowAtt, keyed by the card id, with edit=0.
                    if (weld.Flag == "1")
                    {
                        PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldRepairCard&menuId={1}&edit={2}", id, "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF", "0")));

                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldRepairCardEdit.aspx?weldRepairCardId={0}", id, "编辑 - ")));
                    }
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Deleting requires the "删除" button permission on the same menu id. With no rows
            // selected, nothing happens and no message is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        // The reason for a refused delete is shown only when exactly one row is
                        // selected, so a bulk delete does not raise one alert per row.
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The row id is read from the first data-key column of that row index, not
                        // from SelectedRowID, so every selected row is handled.
                        string id = ((List<object[]>)Grid1.DataKeys)[rowIndex][0].ToString();
                        if (judgementDelete(id, isShow)) //判断是否能删除
                        {
                            // Attachments under the menu id are removed before the card record,
                            // and one log entry is written for each deleted card.
                            BLL.AttachFileService.DeleteAttachFile(Funs.RootPath, id, "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF");
                            BLL.HJGL_WeldRepairCardService.DeleteWeldRepairCardById(id);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除返修工艺卡");
                        }
                    }
                    // The grid is rebound once, after the loop, so all deletions appear together.
                    this.BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断数据能否删除
        /// </summary>
        /// <param name="rowID"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            // The method returns true when strDeleteInfo is empty, so the row may be deleted. A
            // non-empty message would block the delete and be alerted only when isShow is set.
            string strDeleteInfo = string.Empty;
            if (string.IsNullOrEmpty(strDeleteInfo))
            {
                return true;
            }
            if (isShow)
            {
                Alert.ShowInTop(strDeleteInfo);
            }
            return false;
        }
        #endregion

        protected void btnAddFinalFile_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF", "增加"))
            {
                // With the "增加" permission, WeldRepairCardFinalFile.aspx opens in Window2.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WeldRepairCardFinalFile.aspx", "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
    }
}
