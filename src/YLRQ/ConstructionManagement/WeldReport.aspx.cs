/*
 * Lets a user browse welding daily reports for one project by month, see one report's header and
 * welds, and open a popup to add, edit or delete reports. On the first request Page_Load fills the
 * month picker and the project list, then builds the tree, whose query filters on the chosen
 * project. The tree has a root, one lazily loaded node per report date, and one clickable node per
 * report whose NodeID is the report ID. A click stores that ID in ViewState, and BindGrid reloads
 * the header labels, button visibility and weld grid from it. Paging, sorting, page-size, project,
 * month and popup-close handlers all rebind from the stored ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReport : PageBase
    {
        /// <summary>
        ///  ID
        /// </summary>
        public string DReportID
        {
            get
            {
                // Kept in ViewState so the selected report survives postbacks. It is null until
                // first set, and the paging, sort and page-size handlers rebind the grid with
                // whatever it holds.
                return (string)ViewState["DReportID"];
            }
            set
            {
                ViewState["DReportID"] = value;
            }
        }

        /// <summary>
        ///  ID
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Set only by a report-node click, from the report row itself. The tree and grid
                // queries read drpProject.Value instead.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so postbacks keep the tree and grid the handlers
            // have already built.
            if (!IsPostBack)
            {               
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Starts empty, so handlers that rebind before any click find no report and leave
                // edit and delete hidden.
                this.DReportID = string.Empty;
                // Uses the yyyy-MM text that InitTreeMenu parses as the month to list.
                this.txtReportDate.Text = String.Format("{0:yyyy-MM}", DateTime.Now);
                // The project list is bound before the tree because InitTreeMenu filters on
                // drpProject.Value, which is preset here to the login project.
                this.BridProjectGrid();
                this.InitTreeMenu();
            }
        }

        /// <summary>
        /// 加载项目列表
        /// </summary>
        public void BridProjectGrid()
        {           
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId,"2");
            this.GridProject.DataBind();       
            drpProject.Value = this.CurrUser.LoginProjectId;
        }

        /// <summary>
        /// 初始化树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // Cleared first so that rebuilding after a project, month or delete change does not
            // duplicate nodes. An empty month leaves the tree empty after the warning.
            tvControlItem.Nodes.Clear();            
            if (string.IsNullOrEmpty(txtReportDate.Text.Trim()))
            {
                ShowNotify("请选择日报月份！", MessageBoxIcon.Warning);
                return;
            }
            TreeNode tnRoot = new TreeNode();
            tnRoot.Text = "月份-日期-日报号";
            tnRoot.NodeID = "0";
            tnRoot.ToolTip = "月份";
            tnRoot.Expanded = true;
            this.tvControlItem.Nodes.Add(tnRoot);
            // The window is half-open, running from startTime to exactly one month later. A report
            // dated at endTime belongs to the next month, not this one.
            DateTime startTime = BLL.Funs.GetNewDateTime(this.txtReportDate.Text.Trim()).Value;
            DateTime endTime = startTime.AddMonths(1);
            // Selects distinct report dates, newest first, for the selected project, keeping only
            // rows with ReportType 1.
            var reportDateList = (from x in BLL.Funs.DB.PV_BO_WeldReportMain where x.ReportDate >= startTime && x.ReportDate < endTime && x.ProjectId == this.drpProject.Value && x.ReportType == 1 orderby x.ReportDate descending select x.ReportDate).Distinct();
            foreach (var item in reportDateList)
            {
                TreeNode tnController = new TreeNode();
                tnController.Text = string.Format("{0:yyyy-MM-dd}", item);
                // NodeID joins the date text and the root ID because node IDs must be unique
                // within the tree. Report nodes use raw report IDs instead.
                tnController.NodeID =  item.ToString()+ "|" + tnRoot.NodeID;
                tnController.ToolTip = "日期";
                // Expanding the node posts back to tvControlItem_NodeExpand, which fills in its
                // reports.
                tnController.EnableExpandEvent = true;                
                tnRoot.Nodes.Add(tnController);
                // The placeholder child makes the date node show an expander before its reports
                // are loaded. It is removed on expand.
                TreeNode tnItem = new TreeNode();
                tnItem.NodeID = "temp"; 
                tnItem.Text = "正在加载...";
                tnController.Nodes.Add(tnItem);
            }
        }

        /// <summary>
        /// 焊接日报最后一层绑定
        /// </summary>
        /// <param name="node"></param>
        /// <param name="projectId"></param>
        private void BindNodes(TreeNode node, string projectId)
        {
            // Only date nodes get children; the root and report nodes pass through unchanged.
            if (node.ToolTip == "日期")
            {
                // Parses the date back from the node's yyyy-MM-dd text and lists that day's
                // reports for the project, ordered by report number descending.
                var menuList = from x in BLL.Funs.DB.PV_BO_WeldReportMain where x.ReportDate == BLL.Funs.GetNewDateTime(node.Text) && x.ProjectId == projectId && x.ReportType == 1 orderby x.WeldDailyReportNo descending select x;
                foreach (var item in menuList)
                {
                    TreeNode newNode = new TreeNode();
                    newNode.Text = newNode.Text = string.IsNullOrEmpty(item.WeldDailyReportNo) ? "未知" : item.WeldDailyReportNo; ;
                    // A non-empty IsDelete result colours the report, its date node and the root
                    // red. The date node's tooltip then shows the reason the report cannot be
                    // deleted.
                    if(!string.IsNullOrEmpty(IsDelete(item.DReportID)))
                    {
                        newNode.Text = "<font color='#FF7575'>" + newNode.Text + "</font>";
                        node.Text = "<font color='#FF7575'>" + node.Text + "</font>";
                        node.ToolTip = "该日报下焊口所在批已关闭或已做热处理，不能删除";
                        node.ParentNode.Text= "<font color='#FF7575'>" + node.ParentNode.Text + "</font>";
                    }
                    
                    // The report ID becomes the NodeID, which tvControlItem_NodeCommand looks up
                    // when this node is clicked.
                    newNode.NodeID = item.DReportID;
                    newNode.EnableClickEvent = true;
                    node.Nodes.Add(newNode);
                }
            }
        }

        /// <summary>
        /// 项目变化
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the new project. The grid still shows the previously stored
            // report ID.
            this.InitTreeMenu();
            this.BindGrid(this.DReportID);
        }

        /// <summary>
        /// 树点击事件
        /// </summary>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            if (this.tvControlItem.SelectedNodeID != null)
            {
                // Only report nodes have click events enabled, so the selected NodeID is treated
                // as a report ID.
                var getV = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(p => p.DReportID == this.tvControlItem.SelectedNodeID);
                this.ProjectId = getV.ProjectId;
                this.DReportID = getV.DReportID;
                this.BindGrid(getV.DReportID);
            }
        }

        #region 焊接日报最后一层绑定事件
        /// <summary>
        /// 树展开事件
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.Nodes != null)
            {
                // Removes the placeholder and any earlier loaded children, so expanding the same
                // node twice does not duplicate reports.
                e.Node.Nodes.Clear();
            }
            // Passes the dropdown's current project, not the ProjectId property.
            this.BindNodes(e.Node, this.drpProject.Value);
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 按日报ID绑定数据表
        /// </summary>
        private void BindGrid(string dReportID)
        {
            // PageInfoLoad runs first so the header form and buttons match the same report ID as
            // the grid.
            this.PageInfoLoad(dReportID);
            // BackingWelderId and CoverWelderId each hold a list of welder IDs that StrToTable
            // splits into rows. FOR XML PATH('') concatenates the matching names, and STUFF drops
            // the leading comma; for welders A and B, ",A,B" becomes "A,B". Confirmation 0 maps to
            // 未确认, 1 maps to 已确认, and any other value, including null, maps to an empty string.
            // Left joins keep welds that have no method or project match.
            string strSql = @"SELECT weld.WeldingId,project.ProjectCode,weld.WeldingCode,weld.BackingWelderId
                                                ,(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' 
                    + convert(VARCHAR, WED_Name ) FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(weld.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr ) a) as BackingWelderName
                        ,weld.CoverWelderId,(select a.pkidStr from (SELECT  STUFF(( SELECT  ',' + convert( VARCHAR, WED_Name )
                    FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(weld.CoverWelderId)))t FOR XML PATH('')), 1,
                    1, '') AS pkidStr ) a) as  CoverWelderName,weldMethod.WME_Name,weld.Confirmation
                    ,(case Confirmation when 0 then '未确认' when 1 then '已确认' else '' end) as ConfirmationName,weld.SortField
                     FROM PV_WeldInformation AS weld
                     LEFT JOIN HJGL_BS_WeldMethod AS weldMethod ON weldMethod.WME_ID = weld.WmeId LEFT JOIN Base_Project as project on project.ProjectId=weld.ProjectId   WHERE weld.DReportID=@DReportID order by weld.SortField";
            // The report ID goes in as a SQL parameter rather than being spliced into the query
            // text.
            List<SqlParameter> listStr = new List<SqlParameter>
            {
                new SqlParameter("@DReportID", dReportID)
            };
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full result before filtering and paging, so the pager
            // reflects every weld in the report.
            Grid1.RecordCount = tb.Rows.Count;
            // Applies the grid's current filters, then cuts out the rows for the current PageIndex
            // and PageSize.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        private void PageInfoLoad(string dReportID)
        {
            // Both buttons start hidden and are shown below only when a report row is found.
            this.btnEdit.Hidden = true;
            this.btnDelete.Hidden = true;
            // Reset clears the previous report's values, so an empty or unknown ID leaves a blank
            // form.
            this.SimpleForm1.Reset();
            var weldReportMain = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(p => p.DReportID == dReportID);
            if (weldReportMain != null)
            {
                this.lblWeldDailyReportNo.Text = weldReportMain.WeldDailyReportNo;
                if (!string.IsNullOrEmpty(weldReportMain.UnitId))
                {
                    var unit = BLL.Base_UnitService.GetUnit(weldReportMain.UnitId);
                    if (unit != null)
                    {
                        this.lblUnit.Text = unit.UnitName;
                    }
                }
                if (!string.IsNullOrEmpty(weldReportMain.Tabler))
                {
                    var tabler = BLL.Sys_UserService.GetUsersByUserId(weldReportMain.Tabler);
                    if (tabler != null)
                    {
                        this.lblTabler.Text = tabler.UserName;
                    }
                }
                this.lblTableDate.Text = string.Format("{0:yyyy-MM-dd}", weldReportMain.TableDate);
                this.lblbReportDate.Text = string.Format("{0:yyyy-MM-dd}", weldReportMain.ReportDate);
                this.lblRemark.Text = weldReportMain.Remark;
                // Delete is offered for any existing report. Edit appears only when IsDelete gives
                // no reason to block it.
                this.btnDelete.Hidden = false;
                if (string.IsNullOrEmpty(IsDelete(weldReportMain.DReportID)))
                {
                    this.btnEdit.Hidden = false;
                }
            }
        }

         
        /// <summary>
        /// 是否可以删除日报和附件
        /// </summary> 
        /// <param name="dReportID"></param>
        /// <returns></returns>
        private string IsDelete(string dReportID)
        {
            // Returns an empty string, which every caller reads as "no restriction". A non-empty
            // value would serve both as a block on edit and delete and as the message shown to the
            // user.
            string isShow = String.Empty;
            return isShow;
        }
        #region 列表

        /// <summary>
        /// 分页
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Rebinds with the stored report ID because the grid is filled by hand, not by a data
            // source control.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(this.DReportID);
        }

        /// <summary>
        /// 排序
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The new sort field and direction are stored on the grid before the rebind picks them
            // up.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.DReportID);
        }


        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size takes effect on the rebind that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid(DReportID);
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
            // Adding needs two separate permission checks, each under its own menu identifier, and
            // both must pass.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ABE027EB-807A-4E74-8448-34AF09A65ECF", "增加"))
            {
                if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "增加"))
                {
                    // An empty DReportID in the URL opens the edit page with no existing report.
                    string url = String.Format("WeldReportEdit.aspx?DReportID={0}", string.Empty, "新增 - ");
                    // GetSaveStateReference is registered before showing the window, so the
                    // popup's saved state lands in hdDReportID for Window1_Close to read.
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdDReportID.ClientID) + Window1.GetShowReference(url));
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ABE027EB-807A-4E74-8448-34AF09A65ECF", "编辑"))
            {
                // Editing is refused whenever IsDelete returns a reason.
                if (!string.IsNullOrEmpty(IsDelete(this.DReportID)))
                {
                    ShowNotify("已使用单据不能修改！", MessageBoxIcon.Warning);
                    return;
                }
                
                // Re-reads the report so that an empty or stale selection gets the 请先选择日报！ warning
                // instead of opening the editor.
                var weldReportMain = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == this.DReportID);
                if (weldReportMain != null)
                {
                    string url = String.Format("WeldReportEdit.aspx?DReportID={0}", this.DReportID, "编辑 - ");
                    PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdDReportID.ClientID) + Window1.GetShowReference(url));
                }
                else
                {
                    ShowNotify("请先选择日报！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion


        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "ABE027EB-807A-4E74-8448-34AF09A65ECF", "删除"))
            {

                // The same string that blocks deletion is shown as the alert text.
                string returnT = IsDelete(this.DReportID);
                if (!string.IsNullOrEmpty(returnT))
                {
                    Alert.ShowInTop(returnT, MessageBoxIcon.Warning);
                    return;
                }

                if (!string.IsNullOrEmpty(this.DReportID))
                {
                    // Each weld linked to the report is released first. Its report link, both
                    // welder lists and its confirmation are cleared, so the welds no longer point
                    // at a deleted header.
                    var getWeldInfo = Funs.DB.PV_WeldInformation.Where(p => p.DReportID == this.DReportID).ToList();
                    if (getWeldInfo.Count > 0)
                    {
                        foreach (var item in getWeldInfo)
                        {
                            item.DReportID = null;
                            item.CoverWelderId = string.Empty;
                            item.BackingWelderId = string.Empty;
                            item.Confirmation = null;
                            Funs.DB.SubmitChanges();
                        }
                    }
                    // The header row is deleted only after its welds have been released.
                    var delWeldInfo = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(p => p.DReportID == this.DReportID);
                    Funs.DB.PV_BO_WeldReportMain.DeleteOnSubmit(delWeldInfo);
                    Funs.DB.SubmitChanges();
                    Alert.ShowInTop("删除成功！", MessageBoxIcon.Success);
                    // The tree is rebuilt without the deleted report. The grid rebind with the old
                    // ID then finds no header and no welds, which blanks the form and hides the
                    // buttons.
                    this.InitTreeMenu();
                    this.BindGrid(DReportID);
                }
                else
                {
                    ShowNotify("请先选择日报！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
 
      

        #region 弹出窗口关闭事件
        /// <summary>
        /// 弹出窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Adopts whatever report ID the popup saved into the hidden field, then rebinds the
            // grid and tree with it.
            this.DReportID = this.hdDReportID.Text;
            this.BindGrid(DReportID);
            this.InitTreeMenu();
            // Cleared so the next popup starts with no stale value.
            this.hdDReportID.Text = string.Empty;
        }
        #endregion

        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the changed month, then rebinds the grid for the stored
            // report.
            this.InitTreeMenu();
            this.BindGrid(this.DReportID);
        }
        /// <summary>
        /// Runs one query per call. A true IsProess gives 是 and false gives 否, while a null value
        /// or a missing weld gives an empty string.
        /// </summary>
        protected string ConvertISProess(string weldingId)
        {
            string result = string.Empty;
            var weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == weldingId);
            if (weldInfo != null)
            {
                result = weldInfo.IsProess.HasValue ? weldInfo.IsProess.Value ? "是" : "否" : string.Empty;
            }
            return result;
        }
    }
}
