/*
 * Lists weld-material issue records that both the welder and the storekeeper confirmed, each
 * joined with any return record, and lets a user start an overdue return or a confirmation for the
 * selected row. The project dropdown narrows the tree, and the selected tree node plus three text
 * filters narrow the SQL in BindGrid. Every paging, sorting, filter or tree-click event rebuilds
 * the grid through BindGrid. Overdue returns and read-only views open RecycleMatEdit in Window1,
 * whose close rebinds the grid, while confirmations open UsingMatCheck in Window3. Each handler
 * treats the selected row ID as a UsingMatId.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMat : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on first load, so postbacks do not reset the chosen project,
            // tree node or page size.
            if (!IsPostBack)
            {
                // Syncs the page-size dropdown with the grid's configured PageSize so the two
                // agree before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                //项目
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // This is the same call InitTreeMenu makes, so the dropdown and the tree offer the
                // same projects.
                this.drpProjectId.DataSource = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // Adds the please-select entry; InitTreeMenu treats the value "null" as no project
                // chosen.
                Funs.FineUIPleaseSelect(this.drpProjectId);

                // 绑定树
                this.InitTreeMenu();
                // No tree node is selected yet, so this first bind adds no project filter and
                // lists confirmed issues from all projects.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定树
        /// <summary>
        /// 绑定树
        /// </summary> 
        private void InitTreeMenu()
        {
            // Rebuilds the tree from scratch on each call, so a changed project choice replaces
            // the old project nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号";
            rootNode.ToolTip = "项目";
            // NodeID "0" marks the root, and BindGrid skips the project filter when this node is
            // selected.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var projectList = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // With a project picked, the tree keeps only that project; with "null" every project
            // from the user's list appears.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                projectList = projectList.Where(x => x.ProjectId == this.drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in projectList)
            {
                TreeNode projectNode = new TreeNode();
                projectNode.Text = project.ProjectCode;
                projectNode.NodeID = project.ProjectId;
                projectNode.Expanded = false;
                projectNode.ToolTip = project.ProjectName;
                projectNode.CommandName = "施工号";
                // Project nodes raise NodeCommand, which rebinds the grid filtered by this NodeID,
                // the ProjectId.
                projectNode.EnableClickEvent = true;
                rootNode.Nodes.Add(projectNode);
            }
        }

        #endregion

        #region 树节点点击事件
        /// <summary>
        /// BindGrid reads tvControlItem.SelectedNodeID itself, so the event arguments are not used
        /// here.
        /// </summary>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 选择施工号
        /// <summary>
        /// Changing the project only rebuilds the tree; the grid keeps its current rows until a
        /// node is clicked.
        /// </summary>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Starts from issues with both confirmation flags set. The LEFT JOIN to
            // Weld_RecycleMat keeps issues that have no return yet, with null return columns, so
            // IsRecycleMat shows 否 for them. IsOnTime and IsRecycleMat are turned into 是/否 text
            // here for display.
            string strSql = @"SELECT m.UsingMatId, m.ProjectId, m.UsePosition, m.WeldId,weld.WeldName,weld.WeldCode,weld.WeldSpec, m.UsingPlanId,
                                     m.Amount,m.TwoAmount,usingMat.WED_Code AS UsingMan, m.UsingDate,m.Warrantybook,m.Number,r.RecycleAmount,
                                     r.RecycleDate,storeman.StoreName,welder.WED_Name AS RecycleMan,r.ReturnMatTop,   
                                     (CASE WHEN m.IsOnTime=1 THEN '是' ELSE '否' END ) AS IsOnTime,
                                     (CASE WHEN r.IsWelderConfirm=1 THEN  '是' ELSE '否' END) AS IsRecycleMat
                              FROM dbo.Weld_UsingMat m
                                   LEFT JOIN dbo.Weld_RecycleMat r ON m.UsingMatId=r.UsingMatId
                                   LEFT JOIN dbo.Weld_Storeman AS storeman ON storeman.StoremanId=r.StockMan
                                   LEFT JOIN dbo.HJGL_BS_Welder AS welder ON welder.WED_ID=r.RecycleMan
                                   LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
                                   LEFT JOIN dbo.Base_Project project ON project.ProjectId = m.ProjectId
								   LEFT JOIN dbo.HJGL_BS_Welder usingMat ON usingmat.WED_ID=m.UsingMan
                              WHERE m.IsWelderConfirm=1 AND m.IsStoreManConfirm=1";
            // Filters are appended as AND clauses with matching parameters, so typed text never
            // becomes part of the SQL string. Each text value is trimmed and wrapped in % for a
            // contains match; for example, "W01" becomes "%W01%".
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWelderCode.Text.Trim()))
            {
                strSql += " AND usingMat.WED_Code LIKE @WelderCode";
                listStr.Add(new SqlParameter("@WelderCode", "%" + this.txtWelderCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID) && this.tvControlItem.SelectedNodeID != "0")
            {
                strSql += " AND m.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND weld.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            // This box filters on welder.WED_Name, which is joined through the return record's
            // RecycleMan, so with this filter set, rows without a return drop out because their
            // WED_Name is null.
            if (!string.IsNullOrEmpty(this.txtUsingMan.Text.Trim()))
            {
                strSql += " AND welder.WED_Name LIKE @UsingMan";
                listStr.Add(new SqlParameter("@UsingMan", "%" + this.txtUsingMan.Text.Trim() + "%"));
            }
            SqlParameter[] parmStr = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parmStr);
            // RecordCount takes the full row count so the pager can show every page, while only
            // the current page's rows are bound.
            Grid1.RecordCount = tb.Rows.Count;
            // Sorting comes before paging, so each page holds consecutive rows of the sorted
            // whole. Both helpers receive Grid1, where the sort and paging handlers store their
            // settings.
            tb = GetSortTable(Grid1, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 退料事件

        /// <summary>
        /// Opens an overdue return for the selected issue. An issue is overdue when its UsingDate
        /// plus the allowed window is earlier than now. UsingDate must have a value because .Value
        /// is read directly.
        /// </summary>
        protected void btnMenuRecycleMat_Click(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                var usingMat = BLL.UsingMatService.GetUsingMatById(Grid1.SelectedRowID);
                var weldInfo = BLL.WeldInfoService.GetWeldInfoById(usingMat.WeldId);
                var weldType = BLL.WeldTypeService.GetWeldTypeById(weldInfo.WeldTypeId);
                bool isOutTime = false;
                // The window is 4 hours for weld type 焊条 and 12 hours for other types. For
                // example, a 焊条 issue at 08:00 checked at 12:30 gives 12:00 < 12:30, so it is
                // overdue; checked at 11:59 it is not.
                if (weldType.WeldTypeName == "焊条")
                {
                    if (usingMat.UsingDate.Value.AddHours(4) < System.DateTime.Now)
                    {
                        isOutTime = true;
                    }
                }
                else
                {
                    if (usingMat.UsingDate.Value.AddHours(12) < System.DateTime.Now)
                    {
                        isOutTime = true;
                    }
                }
                if (isOutTime)
                {
                    var recyleMat = BLL.RecycleMatService.GetRecycleMatByUsingMatId(Grid1.SelectedRowID);
                    // A return counts as done only when both flags are true. RecycleMatEdit sets
                    // both on save, so a saved return cannot be reopened through this menu.
                    if (recyleMat != null && recyleMat.IsStoreManConfirm == true && recyleMat.IsWelderConfirm == true)
                    {
                        ShowNotify("焊材已退！");
                    }
                    else
                    {
                        // A non-empty isOnTime makes RecycleMatEdit skip its own 4/12-hour check
                        // and pass false to UsingMatIsOnTime. No flag parameter is sent, so the
                        // save button stays visible.
                        String url = string.Format("RecycleMatEdit.aspx?usingMatId={0}&isOnTime=0", Grid1.SelectedRowID, "编辑 - ");
                        PageContext.RegisterStartupScript(Window1.GetShowReference(url));
                    }
                }
                else
                {
                    // Issues still inside the window are refused here and must go through the
                    // welder's issue page instead.
                    ShowNotify("未超过指定退料时间，请到焊工领料页面进行正常退料！");
                }
                
            }

        }
        /// <summary>
        /// Opens the same edit page with flag=1, which hides its save button, so the return can
        /// only be viewed.
        /// </summary>
        protected void btnRecycleFind_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                String url = String.Format("RecycleMatEdit.aspx?usingMatId={0}&flag=1", Grid1.SelectedRowID, "编辑 - ");
                PageContext.RegisterStartupScript(Window1.GetShowReference(url));
            }

        }

        #endregion

        #region 保管员、焊工确认

        /// <summary>
        /// Confirmation needs an existing return record. The check page is keyed by RecycleMatId,
        /// not by the UsingMatId that the grid row carries.
        /// </summary>
        protected void menuRecycleMatConfirm_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                string usingMatId = Grid1.SelectedRowID;
                var recyleMat = BLL.RecycleMatService.GetRecycleMatByUsingMatId(usingMatId);
                if (recyleMat!=null)
                {
                    // When both flags are already true there is nothing left to confirm, so the
                    // dialog is not opened.
                    if (recyleMat.IsStoreManConfirm == true && recyleMat.IsWelderConfirm == true)
                    {
                        ShowNotify("保管员和焊工已确认！");
                    }
                    else
                    {
                        string url = String.Format("../UsingSentMat/UsingMatCheck.aspx?keyId={0}&grid=2&isFinger=0",
                                                   recyleMat.RecycleMatId, "编辑 - ");

                        PageContext.RegisterStartupScript(Window3.GetShowReference(url));
                    }
                }
                else
                {
                    ShowNotify("请先保存退回材料的记录！");
                }                
            }
        }
        /// <summary>
        /// Runs the same logic as the confirm menu for the double-clicked row, but its URL leaves
        /// out isFinger=0.
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string id = e.RowID;
            var recyleMat = BLL.RecycleMatService.GetRecycleMatByUsingMatId(id);
            if (recyleMat != null)
            {
                if (recyleMat.IsStoreManConfirm == true && recyleMat.IsWelderConfirm == true)
                {
                    ShowNotify("保管员和焊工已确认！");
                }
                else
                {
                    // The ID passed here is the RecycleMatId, the same key the menu path passes.
                    string url = String.Format("../UsingSentMat/UsingMatCheck.aspx?keyId={0}&grid=2", recyleMat.RecycleMatId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window3.GetShowReference(url));
                }
            }
            else
            {
                ShowNotify("请先保存记录！");
            }
            
        }
        #endregion

        #region 关闭弹窗
        /// <summary>
        /// 关闭弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds after the edit dialog closes so a saved return's amount, date and
            // confirmation columns appear in the grid.
            this.BindGrid();
        }
        /// <summary>
        /// 关闭弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {

        }
        #endregion

        #region 分页、排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding, because BindGrid pages
            // from the grid's own settings.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored first, and BindGrid then passes them on
            // through Grid1 to GetSortTable.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value must parse as an integer; it becomes the number of rows per
            // page for the next bind.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // A change in any filter box rebinds the grid using all current filter values
            // together.
            BindGrid();
        }
        #endregion
    }
}
