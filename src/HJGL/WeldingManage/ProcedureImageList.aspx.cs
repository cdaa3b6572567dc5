/*
 * Lists procedure-image records in a FineUIPro grid, showing each record's weld method, joint type
 * and slope type names, and lets the user search, page, sort, add, edit and delete records.
 * BindGrid is the one loading path: first load, a postback carrying "reloadGrid", paging, sorting,
 * page-size changes and search-text changes all rerun it. It reads the grid's own state, so
 * handlers set that state before they call it. Add and edit open ProcedureImageEdit.aspx in
 * WindowEdit after checking the user's button right under one menu id. Delete removes the stored
 * attachment file and the record, logs the action, then rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Model;
using BLL;


namespace FineUIPro.Web.HJGL.WeldingManage
{
    public class ProcedureImageList : PageBase
    {
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Toolbar Toolbar2;
        protected TextBox txtImageContent;
        protected Button btnNew;
        protected Grid Grid1;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window WindowEdit;
        protected Menu Menu1;
        protected MenuButton btnMenuEdit;
        protected MenuButton btnMenuDelete;
        #endregion

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first request the page-size dropdown is set to the grid's configured page
            // size so the two agree before the first bind.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.BindGrid();
            }
            else
            {
                // On postback the grid is requeried only when the event argument is exactly
                // "reloadGrid"; other postbacks leave rebinding to their own handlers.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOINs keep an image even when its WME_ID, JOTY_ID or JST_ID matches no row;
            // the matching name column is then null. "WHERE 1=1" lets each optional filter be
            // appended with a leading AND.
            string strSql = @"SELECT Image.ImageId,Image.ImageContent,Image.AttachUrl,Image.WME_ID,Image.Thickness,
                                     Image.JOTY_ID,Image.JST_ID ,WeldMethod.WME_Name,JointType.JOTY_Name,SlopeType.JST_Name 
                                FROM HJGL_PW_ProcedureImageManage AS Image 
                                LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON Image.WME_ID=WeldMethod.WME_ID
                                LEFT JOIN HJGL_BS_JointType AS JointType ON Image.JOTY_ID=JointType.JOTY_ID
                                LEFT JOIN HJGL_BS_SlopeType AS SlopeType ON Image.JST_ID=SlopeType.JST_ID WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Blank or whitespace-only search text adds no filter. Otherwise the trimmed text is
            // wrapped in % and passed as a parameter, so "pipe" becomes "%pipe%" and matches it
            // anywhere in ImageContent.
            if (!string.IsNullOrEmpty(this.txtImageContent.Text.Trim()))
            {
                strSql += " AND Image.ImageContent LIKE @ImageContent";
                listStr.Add(new SqlParameter("@ImageContent", "%" + this.txtImageContent.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is taken from the full query result before filtering and paging, so the
            // pager counts every matching row and not just the current page.
            Grid1.RecordCount = tb.Rows.Count;
            // The grid's filter data is applied first. GetPagedDataTable then gets Grid1 and the
            // filtered table, and only its result is bound.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            //显示附件
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // Each row's lbtnUrl carries the stored attachment path in CommandArgument. Rows
                // with an empty path keep the link text they were bound with.
                System.Web.UI.WebControls.LinkButton lb = (System.Web.UI.WebControls.LinkButton)Grid1.Rows[i].FindControl("lbtnUrl");
                string value = lb.CommandArgument.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    // Backslashes become forward slashes so the stored path can be used as a URL
                    // path, e.g. "File\a.jpg" becomes "File/a.jpg". "../../" climbs from
                    // HJGL/WeldingManage to the site root.
                    value = value.Replace('\\', '/');
                    lb.Text = BLL.UploadAttachmentService.ShowAttachment("../../", value);
                }
            }
        }
        #endregion

        #region 双击事件
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {

            // The edit window needs exactly one id, so nothing opens without a selected row.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // Double-click and the context-menu edit both check the "修改" button right, while New
            // checks "增加".
            var button = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "修改");
            if (button)
            {
                // The format string has only one placeholder, so only SelectedRowID is inserted
                // into the ImageId query value.
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ProcedureImageEdit.aspx?ImageId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增按钮事件 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            var button = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "增加");
            if (button)
            {
                // New passes an empty ImageId, so the edit page is opened with "ImageId=" and no
                // id.
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ProcedureImageEdit.aspx?ImageId={0}", string.Empty, "新增 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion 

        #region 删除数据
        /// <summary>
        /// 右键编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            var button = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "修改");
            if (button)
            {
                // Here the right is checked before the selection, the reverse of the double-click
                // handler; both show the same messages.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                PageContext.RegisterStartupScript(WindowEdit.GetShowReference(String.Format("ProcedureImageEdit.aspx?ImageId={0}", Grid1.SelectedRowID, "维护 - ")));
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 右键删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            var button = BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "删除");
            if (button)
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // With more than one selected row, isShow is false, so judgementDelete raises no
                // alert per row and a blocked row is skipped silently.
                bool isShow = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The record id is the first data key of the selected row.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(id, isShow))
                    {
                        Model.HJGL_PW_ProcedureImageManage procedure = BLL.HJGL_ProcedureImageService.GetImageById(id);

                       // The attachment's physical path is the site root path plus the stored
                       // AttachUrl. The file is deleted only if it exists, so a missing file does
                       // not stop the record from being deleted. The file goes before the record
                       // is removed.
                       String path = Server.MapPath("~/");
                        string path1 = path + procedure.AttachUrl;
                        if (System.IO.File.Exists(path1))
                        {
                            System.IO.File.Delete(path1);
                        }
                        BLL.HJGL_ProcedureImageService.DeleteProcedureImage(id);
                        // One log entry is written for each deleted record.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, CurrUser.LoginProjectId, this.CurrUser.UserId, "删除工艺评定图片信息");
                    }
                }
                // The success alert is shown once, after the loop, whatever the number of rows,
                // and the grid is then rebound.
                Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                BindGrid();

            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }        
        #endregion
       
        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // BindGrid reads PageIndex from the grid, so the new index is stored before rebinding.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value is converted to the new page size; BindGrid then pages with it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before rebinding so BindGrid's
            // paging sees them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region TextBox_TextChanged
        /// <summary>
        /// TextBox_TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 判断是否能删除
        /// <summary>
        /// 判断是否能删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Returns true while result is empty. A non-empty result blocks the delete and is
            // shown as an error alert only when isShow is true.
            string result = string.Empty;

            if (string.IsNullOrEmpty(result))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(result, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion
    }
}
