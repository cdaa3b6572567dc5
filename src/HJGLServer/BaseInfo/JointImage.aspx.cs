/*
 * Lists welding joint image records in a paged grid that can be searched by name, and opens three
 * child windows: JointImageEdit.aspx in Window1 to add or edit a record, a shared attachment
 * uploader in Window2, and JointImageItem.aspx in Window3. BindGrid builds the query, applies the
 * name search as a LIKE parameter, and passes the rows through the base page's filter and paging
 * helpers. Paging, sorting, filtering, search changes and closing Window1 all rebind it. Each
 * child window receives its record through a query string built from the grid's selected row id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class JointImage : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page size dropdown with the grid and binds it.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional name filter append an AND clause directly.
            string strSql = @"SELECT JointImage.JointImageId,JointImage.JointImageName,JointImage.AttachUrl,JointImage.Remark
FROM HJGL_WeldingProcedure_JointImage AS JointImage 
 WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // A non-empty name is trimmed, wrapped in wildcards and passed as a parameter; for
            // example " T1 " becomes "%T1%" and matches any name containing T1.
            if (!string.IsNullOrEmpty(this.txtJointImageName.Text.Trim()))
            {
                strSql += " AND JointImage.JointImageName LIKE @JointImageName";
                listStr.Add(new SqlParameter("@JointImageName", "%" + this.txtJointImageName.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the row count before column filtering and paging, and it feeds the
            // grid's pager.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 查询过滤
        /// <summary>
        /// 过滤事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding.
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
            // The requested sort field and direction are copied onto the grid before rebinding.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is converted to an integer and becomes the grid's page size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 窗体关闭事件
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding when Window1 closes picks up any add or edit made in JointImageEdit.aspx.
            BindGrid();
        }
        #endregion

        #region TextBox值改变事件
        /// <summary>
        /// TextBox值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Opening the editor for a new record requires the add permission and passes an empty
            // JointImageId; without the permission no message is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", Const.BtnAdd))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointImageEdit.aspx?JointImageId={0}", string.Empty, "编辑 - ")));
            }
        }
        #endregion

        #region 行双击事件
        /// <summary>
        /// 修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click and the context menu both go through EditData and share its selection
            // check.
            EditData();
        }

        /// <summary>
        /// 菜单修改事件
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
            // With nothing selected a warning is shown; with a selection, its id is passed as
            // JointImageId, and an empty id opens nothing.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string id = Grid1.SelectedRowID;
            if (!String.IsNullOrEmpty(id))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("JointImageEdit.aspx?JointImageId={0}", id, "编辑 - ")));
            }
        }
        #endregion

        #region 菜单删除事件
        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // The delete permission for this menu id is checked before any row is touched.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", Const.BtnDelete))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    // isShow is true only for a single-row delete, so messages from
                    // judgementDelete are not repeated across several rows.
                    bool isShow = false;
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is used as the record id.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (judgementDelete(rowID, isShow))
                        {
                            BLL.HJGL_JointImageService.DeleteJointImageById(rowID);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接接头简图");
                        }
                    }

                    // The grid is rebound and one notification is shown after all selected rows
                    // are processed.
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
        /// 判断是否可以删除
        /// </summary>
        /// <param name="rowID">行号</param>
        /// <param name="isShow">是否显示删除提示</param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string errorInfos = string.Empty;
            if (String.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos);
                }
                return false;
            }
        }
        #endregion

        #region 附件
        /// <summary>
        /// 附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // Opens the shared uploader page for the selected row, passing its id as toKeyId, a
            // fixed storage path, this page's menu id, and "0" as the edit value.
            string type = "0";
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGLServer/BaseInfo&menuId={1}&edit={2}", Grid1.SelectedRowID, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", type)));
        }
        #endregion

        #region 焊接接头附件
        /// <summary>
        /// 焊接接头附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnItem_Click(object sender, EventArgs e)
        {
            // Opens JointImageItem.aspx in Window3 with the selected row's id as JointImageId.
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("JointImageItem.aspx?JointImageId={0}", Grid1.SelectedRowID, "编辑 - ")));
        }
        #endregion
    }
}
