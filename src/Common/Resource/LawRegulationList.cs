/*
 * Shows law and regulation records from Common_LawRegulation in a paged, filterable grid, and a
 * type tree on the left picks which rows are listed. Every event that changes the view calls
 * BindGrid with a type and an approval filter read from the selected tree node, or with "1","1"
 * when none applies. Adding and editing open EditLawRegulation.aspx in Window1. A new record's id
 * is made before the dialog opens and kept in ViewState, so Window1_Close can remove attachments
 * left for a record that was never saved. Delete, approve and edit first check the user's button
 * rights against the same menu id.
 */
namespace FineUIPro.Web.common.Resource
{
    using BLL;
    using FineUIPro;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Web.UI.HtmlControls;
    
    /// <summary>
    /// Relies on PageBase for the current user, notifications, the row-filter delegate and the
    /// in-memory filtering and paging helpers that BindGrid calls.
    /// </summary>
    public class LawRegulationList : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Tree tvType;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.DropDownList DropDownList3;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::FineUIPro.RenderField ModelName;
        protected global::FineUIPro.LinkButtonField lbtnCheck;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window WindowAtt;

        /// <summary>
        /// Matches type against the Type column through a SQL parameter. An isModel of "1" lists
        /// rows whose IsModel is '1' or '2', and any other value lists only rows whose IsModel is
        /// '0'.
        /// </summary>
        private void BindGrid(string type, string isModel)
        {
            // Adds the menu id as a constant column and a ModelName status label for each row. Any
            // IsModel other than '1' or '2', NULL included, gets the third label.
            string strSql = @"select * , '96DE448F-0629-40BC-2222-3E79686D3343' as menuId, (case when IsModel='1' then '内置项' when IsModel='2' then '已审核' else '未审核' end) as ModelName from Common_LawRegulation where Type=@Type";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@Type", type));
            // Example: BindGrid("2", "0") runs the query with @Type = "2" and appends IsModel =
            // '0', so only unreviewed rows of type 2 come back.
            if (isModel == "1")
            {
                strSql += " AND (IsModel= '1' or IsModel='2')";
            }
            else
            {
                strSql += " AND IsModel= '0'";
            }
            strSql += " order by LawRegulationCode";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The grid's column filters are applied before counting, and RecordCount takes the
            // filtered total before paging, so the pager counts pages from every matching row and
            // not from the current page.
            table = base.GetFilteredTable(this.Grid1.FilteredData, table);
            this.Grid1.RecordCount = table.Rows.Count;
            this.Grid1.DataSource = base.GetPagedDataTable(this.Grid1, table);
            this.Grid1.DataBind();
        }

        /// <summary>
        /// Compares the value's ToString() with "0" to "6" and returns the matching label. A null
        /// or any other value returns an empty string, so an int 3 and a string "3" give the same
        /// label.
        /// </summary>
        protected string ConvertGrade(object LawRegulationGrade)
        {
            if (LawRegulationGrade != null)
            {
                if (LawRegulationGrade.ToString() == "0")
                {
                    return "未选择";
                }
                if (LawRegulationGrade.ToString() == "1")
                {
                    return "宪法";
                }
                if (LawRegulationGrade.ToString() == "2")
                {
                    return "法律";
                }
                if (LawRegulationGrade.ToString() == "3")
                {
                    return "行政法规";
                }
                if (LawRegulationGrade.ToString() == "4")
                {
                    return "规章";
                }
                if (LawRegulationGrade.ToString() == "5")
                {
                    return "自治/单行条例";
                }
                if (LawRegulationGrade.ToString() == "6")
                {
                    return "经济特区法规";
                }
            }
            return "";
        }

        /// <summary>
        /// The new page size is set before the rebind, so GetPagedDataTable slices the table with
        /// it.
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            // A selected node whose ID is longer than one character gives the grid its type from
            // the parent node's ID and its approval filter from the rest of its own ID. For
            // example, node "20" under parent "2" binds type "2" with isModel "0".
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// Checks the delete right once, then handles each selected row on its own. Rows with
        /// IsModel "1", and ids that find no record, are skipped with a notice. Every other row is
        /// deleted and logged. The grid is rebound once, after the loop.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", "删除"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length != 0)
                {
                    foreach (int rowIndex in this.Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of the row holds the record id.
                        string lawRegulationId = this.Grid1.DataKeys[rowIndex][0].ToString();
                        Common_LawRegulation lawRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(lawRegulationId);
                        if ((lawRegulation != null) && (lawRegulation.IsModel != "1"))
                        {
                            // Attachments stored under this record id and menu id are deleted
                            // before the record itself.
                            AttachFileService.DeleteAttachFile(BLL.Funs.RootPath, lawRegulationId, "96DE448F-0629-40BC-2222-3E79686D3343");
                            Common_LawRegulationService.DeleteLawRegulation(lawRegulationId);
                            Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "删除法律法规清单信息");
                            ShowNotify("删除数据成功!（表格数据已重新绑定）");
                        }
                        else
                        {
                            ShowNotify("内置项不能删除");
                        }
                    }
                    if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
                    {
                        this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
                    }
                    else
                    {
                        this.BindGrid("1", "1");
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// BindGrid reads Grid1.FilteredData, so a rebind is enough to apply the changed filter.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// Only the LawRegulationName column can be filtered. "equal" needs an exact match, and
        /// "contain" uses a case-sensitive substring test, so "Safety Law" matches "Law" but not
        /// "law". Any other column or operator returns false.
        /// </summary>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            bool match = false;
            if (column == "LawRegulationName")
            {
                string lawRegulationName = sourceObj.ToString();
                string filteredValue = fillteredObj.ToString();
                if ((fillteredOperator == "equal") && (lawRegulationName == filteredValue))
                {
                    match = true;
                }
                else if ((fillteredOperator == "contain") && lawRegulationName.Contains(filteredValue))
                {
                    match = true;
                }
            }
            return match;
        }

        /// <summary>
        /// Clicking a tree node rebinds the grid with the type and filter read from the new
        /// selection.
        /// </summary>
        protected void tvType_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// Paging is done in memory by GetPagedDataTable, so each page change queries the database
        /// and filters the rows again.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// Loads the clicked row's record before checking the command. "Delete" refuses rows with
        /// IsModel "1". "check" needs the edit right and sets IsModel to "2", which moves the
        /// record from the unreviewed list into the list that isModel "1" selects. The grid is
        /// rebound after either command.
        /// </summary>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            string id = this.Grid1.DataKeys[e.RowIndex][0].ToString();
            Common_LawRegulation lawRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(id);
            if (e.CommandName == "Delete")
            {
                if (CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", "删除"))
                {
                    if (lawRegulation.IsModel == "1")
                    {
                        ShowNotify("内置项无法删除");
                    }
                    else
                    {
                        AttachFileService.DeleteAttachFile(BLL.Funs.RootPath, id, "96DE448F-0629-40BC-2222-3E79686D3343");
                        Common_LawRegulationService.DeleteLawRegulation(id);
                        Sys_LogService.AddLog(Const.System_1, base.CurrUser.LoginProjectId, base.CurrUser.UserId, "删除法律法规清单信息");
                        ShowNotify("删除数据成功!（表格数据已重新绑定）");
                    }
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！");
                }
            }
            if (e.CommandName == "check")
            {
                if (CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", "修改"))
                {
                    lawRegulation.IsModel = "2";
                    Common_LawRegulationService.UpdateLawRegulation(lawRegulation);
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！");
                }
            }
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// For each row, a record that is built-in or approved (IsModel "1" or "2") hides the
        /// approve link and shows the status column. Any other value shows the link and hides the
        /// status column. The Hidden flags belong to the columns found on Grid1, not to single
        /// cells.
        /// </summary>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            DataRowView dataItem = e.DataItem as DataRowView;
            LinkButtonField checkField = this.Grid1.FindControl("lbtnCheck") as LinkButtonField;
            RenderField modelNameField = this.Grid1.FindControl("ModelName") as RenderField;
            if (dataItem["IsModel"].ToString() == "1")
            {
                checkField.Hidden = true;
                modelNameField.Hidden = false;
            }
            else if (dataItem["IsModel"].ToString() == "2")
            {
                checkField.Hidden = true;
                modelNameField.Hidden = false;
            }
            else
            {
                checkField.Hidden = false;
                modelNameField.Hidden = true;
            }
        }

        /// <summary>
        /// Passes null arguments because btnEdit_Click uses neither the sender nor the event data.
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.btnEdit_Click(null, null);
        }

        /// <summary>
        /// Sorting is applied by the grid to the rebound data, so this handler only rebinds with
        /// the current node's type and filter.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// The filter delegate is set on every request, postbacks included, because
        /// GetFilteredTable needs it whenever BindGrid runs. The client scripts, the page-size
        /// selection and the first bind are set up only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            base.FilterDataRowItem = new PageBase.FilterDataRowItemDelegate(this.FilterDataRowItemImplement);
            if (!base.IsPostBack)
            {
                this.btnDelete.OnClientClick = this.Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                // Puts the grid's selected-count script inside the confirm text, so the dialog
                // shows how many rows are selected when it opens.
                this.btnDelete.ConfirmText = String.Format("你确定要删除选中的&nbsp;<b><script>{0}</script></b>&nbsp;行数据吗？", Grid1.GetSelectedCountReference());
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid("1", "1");
            }
        }


        /// <summary>
        /// A NewLawRegulationId that finds no stored record means the add dialog closed without
        /// saving. Attachments uploaded under that id are deleted so they are not left without a
        /// record.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.NewLawRegulationId))
            {
                Common_LawRegulation lawRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(this.NewLawRegulationId);
                if (lawRegulation == null)
                {
                    AttachFileService.DeleteAttachFile(BLL.Funs.RootPath, this.NewLawRegulationId, "96DE448F-0629-40BC-2222-3E79686D3343");
                }
            }
            if ((this.tvType.SelectedNode != null) && (this.tvType.SelectedNodeID.Length > 1))
            {
                this.BindGrid(this.tvType.SelectedNode.ParentNode.NodeID, this.tvType.SelectedNodeID.Substring(1));
            }
            else
            {
                this.BindGrid("1", "1");
            }
        }

        /// <summary>
        /// The type is the first character of the selected node's ID, or "1" when no node is
        /// selected. The new id is made and saved to ViewState before the dialog opens, so the edit
        /// page and Window1_Close use the same id.
        /// </summary>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            string type = "1";
            if (this.tvType.SelectedNode != null)
            {
                type = this.tvType.SelectedNodeID.Substring(0, 1);
            }
            if (CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", "增加"))
            {
                this.NewLawRegulationId = SQLHelper.GetNewID(typeof(Common_LawRegulation));
                PageContext.RegisterStartupScript(this.Window1.GetShowReference(string.Format("EditLawRegulation.aspx?newLawRegulationId={0}&type={1}", this.NewLawRegulationId, type, "新增 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// SelectedRowID gives the id of the selected row. The record's own Type is passed to the
        /// edit page, not the type of the tree node.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(base.CurrUser.LoginProjectId, base.CurrUser.UserId, "96DE448F-0629-40BC-2222-3E79686D3343", "修改"))
            {
                if (this.Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInParent("请至少选择一条记录！");
                }
                else
                {
                    string id = this.Grid1.SelectedRowID;
                    Common_LawRegulation lawRegulation = Common_LawRegulationService.GetLawRegulationByLawRegulationId(id);
                    PageContext.RegisterStartupScript(this.Window1.GetShowReference(string.Format("EditLawRegulation.aspx?lawRegulationId={0}&type={1}", id, lawRegulation.Type, "修改 - ")));
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }

        /// <summary>
        /// Kept in ViewState so the id set in btnNew_Click is still there on the postback that
        /// Window1_Close handles. It is null until an add has started.
        /// </summary>
        public string NewLawRegulationId
        {
            get
            {
                return (string)this.ViewState["NewLawRegulationId"];
            }
            set
            {
                this.ViewState["NewLawRegulationId"] = value;
            }
        }
    }
}
