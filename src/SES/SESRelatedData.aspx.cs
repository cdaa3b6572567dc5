/*
 * Lists records from the View_FC_SESRelatedData view in Grid1, and deletes the selected records
 * together with their signed-contract and contract-management rows. BindGrid is the single path
 * that fills the grid. It builds a parameterized query from the hidden filter fields, the FO text
 * box and the contractor drop-down, applies Grid1's column filters through
 * FilterDataRowItemImplement, pages the result, and reselects the IDs kept in selectedList.
 * Page_Load wires the column-filter delegate on every request. On the first request only, it also
 * fills the drop-downs and button scripts before the first bind. The paging, sorting, page-size,
 * search, filter and window-close handlers each change grid state first and then call BindGrid
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        /// <summary>
        /// Control fields bound to the page markup by ID. Each name must match a control ID in the
        /// markup, or the field stays null at run time.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelTopRegion;
        protected Grid Grid1;
        protected Toolbar Toolbar2;
        protected HiddenField hdID;
        protected HiddenField hdItemsString;
        /// <summary>
        /// BindGrid reads hdConstRecords through hdFoType (this one and the nine below it). Each
        /// trimmed, non-blank value adds one WHERE condition, and a blank or whitespace-only value
        /// adds none.
        /// </summary>
        protected HiddenField hdConstRecords;
        protected HiddenField hdFoNo;
        protected HiddenField hdDiscipline;
        protected HiddenField hdContractor;
        protected HiddenField hdContractAdmin;
        protected HiddenField hdBuyer;
        protected HiddenField hdMainCoord;
        protected HiddenField hdMCDepartment;
        protected HiddenField hdFCStatus;
        protected HiddenField hdFoType;
        /// <summary>
        /// Free-text FO number search. BindGrid adds it as its own LIKE condition beside hdFoNo, so
        /// when both are filled a row must contain both substrings.
        /// </summary>
        protected TextBox txtFO;
        /// <summary>
        /// Contractor filter. BindGrid treats its value as active unless it is exactly the text
        /// "null".
        /// </summary>
        protected DropDownList drpContractor;
        protected Button btnFind;
        protected ToolbarFill ToolbarFill1;
        protected Button btnNew;
        protected Button btnEdit;
        protected Button btnDelete;
        protected Button btnSendEmail;
        protected Button btnSearch;
        protected Button btnUpdateState;
        protected Toolbar Toolbar6;
        protected Button btnSelectAll;
        protected DropDownList drpDownloadType;
        protected Button btnBatchDownload;
        protected ToolbarFill ToolbarFill4;
        protected DropDownList drpExportFileType;
        protected Button btnNCRExport;
        protected Button btnExport;
        protected Button btnExport1;
        protected Button btnFoExport;
        protected DropDownList DropDownList4;
        protected DropDownList DropDownList26;
        protected DropDownList DropDownList23;
        protected DropDownList DropDownList3;
        protected DropDownList DropDownList2;
        protected DropDownList DropDownList9;
        protected DropDownList DropDownList5;
        protected DropDownList DropDownList11;
        protected DropDownList DropDownList10;
        protected DropDownList DropDownList6;
        protected DropDownList DropDownList7;
        protected DropDownList DropDownList8;
        protected DropDownList DropDownList12;
        protected DropDownList DropDownList13;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList14;
        protected DropDownList DropDownList15;
        protected DropDownList DropDownList17;
        protected DropDownList DropDownList16;
        protected DropDownList DropDownList18;
        protected DropDownList DropDownList19;
        protected DropDownList DropDownList20;
        protected DropDownList DropDownList21;
        protected DropDownList DropDownList22;
        protected DropDownList DropDownList24;
        protected DropDownList DropDownList25;
        protected DropDownList DropDownList27;
        protected DropDownList DropDownList31;
        protected DropDownList DropDownList32;
        protected DropDownList DropDownList34;
        protected DropDownList DropDownList35;
        protected DropDownList DropDownList36;
        protected DropDownList DropDownList37;
        protected DropDownList DropDownList38;
        protected DropDownList DropDownList39;
        protected DropDownList DropDownList40;
        protected DropDownList DropDownList41;
        protected DropDownList DropDownList42;
        protected DropDownList DropDownList33;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        /// <summary>
        /// Every item value must parse as an integer, because ddlPageSize_SelectedIndexChanged
        /// converts the selected value with Convert.ToInt32.
        /// </summary>
        protected DropDownList ddlPageSize;
        protected Panel panelBottomRegion;
        protected TabStrip TabStrip1;
        protected Tab TabSigned;
        protected Grid Grid2;
        protected Toolbar Toolbar1;
        protected DropDownList drpFileType2;
        protected ToolbarFill ToolbarFill2;
        protected DropDownList drpFileType2Select;
        protected Button btnAddFile2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl1;
        protected Tab TabManagement;
        protected TabStrip TabStrip2;
        protected Tab Tab1;
        protected Grid Grid3;
        protected Toolbar Toolbar3;
        protected ToolbarFill ToolbarFill3;
        protected Button btnAddFile3;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl2;
        protected Tab Tab2;
        protected Grid Grid4;
        protected Toolbar Toolbar4;
        protected ToolbarFill ToolbarFill5;
        protected Button btnAddFile4;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl3;
        protected Tab Tab3;
        protected Grid Grid5;
        protected Toolbar Toolbar5;
        protected ToolbarFill ToolbarFill6;
        protected Button btnAddFile5;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl4;
        protected Tab Tab4;
        protected Grid Grid6;
        protected Toolbar Toolbar7;
        protected ToolbarFill ToolbarFill7;
        protected Button btnAddFile6;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl5;
        protected Tab Tab5;
        protected Grid Grid7;
        protected Toolbar Toolbar8;
        protected ToolbarFill ToolbarFill8;
        protected Button btnAddFile7;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl6;
        protected Tab Tab6;
        protected Grid Grid8;
        protected Toolbar Toolbar9;
        protected ToolbarFill ToolbarFill9;
        protected Button btnAddFile;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl8;
        protected Tab Tab7;
        protected Grid Grid9;
        protected Toolbar Toolbar10;
        protected ToolbarFill ToolbarFill10;
        protected Button btnAddFile9;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl9;
        protected Tab Tab8;
        protected Grid Grid10;
        protected Toolbar Toolbar11;
        protected ToolbarFill ToolbarFill11;
        protected Button btnAddFile10;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl10;
        protected Tab Tab9;
        protected Grid Grid11;
        protected Toolbar Toolbar12;
        protected ToolbarFill ToolbarFill12;
        protected Button btnAddFile11;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl11;
        protected Tab Tab10;
        protected Grid Grid12;
        protected Toolbar Toolbar13;
        protected ToolbarFill ToolbarFill13;
        protected Button btnAddFile12;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl12;
        protected Tab Tab11;
        protected Grid Grid13;
        protected Toolbar Toolbar14;
        protected ToolbarFill ToolbarFill14;
        protected Button btnAddFile13;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl13;
        protected Tab Tab12;
        protected Grid Grid14;
        protected Toolbar Toolbar15;
        protected ToolbarFill ToolbarFill15;
        protected Button btnAddFile14;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl14;
        protected Tab Tab13;
        protected Grid Grid15;
        protected Toolbar Toolbar16;
        protected ToolbarFill ToolbarFill16;
        protected Button btnAddFile15;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.LinkButton lbtnUrl15;
        protected Window Window1;
        protected Window Window2;
        protected Window Window3;
        protected Window WindowAtt;
        protected Window Window5;
        protected Menu Menu1;
        protected MenuButton btnMenuEdit;
        protected MenuButton btnMenuDelete;
        protected MenuButton btnMenuView;
        protected Menu Menu2;
        protected MenuButton btnMenuEdit2;
        protected MenuButton btnMenuDelete2;
        protected Menu Menu3;
        protected MenuButton btnMenuEdit3;
        protected MenuButton btnMenuDelete3;
        protected Menu Menu4;
        protected MenuButton btnMenuEdit4;
        protected MenuButton btnMenuDelete4;
        protected Menu Menu5;
        protected MenuButton btnMenuEdit5;
        protected MenuButton btnMenuDelete5;
        protected Menu Menu6;
        protected MenuButton btnMenuEdit6;
        protected MenuButton btnMenuDelete6;
        protected Menu Menu7;
        protected MenuButton btnMenuEdit7;
        protected MenuButton btnMenuDelete7;
        protected Menu Menu8;
        protected MenuButton btnMenuEdit8;
        protected MenuButton btnMenuDelete8;
        protected Menu Menu9;
        protected MenuButton btnMenuEdit9;
        protected MenuButton btnMenuDelete9;
        protected Menu Menu10;
        protected MenuButton btnMenuEdit10;
        protected MenuButton btnMenuDelete10;
        protected Menu Menu11;
        protected MenuButton btnMenuEdit11;
        protected MenuButton btnMenuDelete11;
        protected Menu Menu12;
        protected MenuButton btnMenuEdit12;
        protected MenuButton btnMenuDelete12;
        protected Menu Menu13;
        protected MenuButton btnMenuEdit13;
        protected MenuButton btnMenuDelete13;
        protected Menu Menu14;
        protected MenuButton btnMenuEdit14;
        protected MenuButton btnMenuDelete14;
        protected Menu Menu15;
        protected MenuButton btnMenuEdit15;
        protected MenuButton btnMenuDelete15;

        /// <summary>
        /// 选择的记录
        /// </summary>
        public string selectedList
        {
            get
            {
                // Null until something stores a value. BindGrid treats null and empty alike and
                // then skips restoring the selection.
                return (string)ViewState["selectedList"];
            }
            set
            {
                // Kept in ViewState, so the value lasts across postbacks of this page only.
                // BindGrid splits it on commas and compares each part with the text of the view's
                // ID column.
                ViewState["selectedList"] = value;
            }
        }
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Assigned on every request, postbacks included. The delegate is not carried in
            // ViewState, and GetFilteredTable in BindGrid needs it set before any rebind.
            FilterDataRowItem = this.FilterDataRowItemImplement;
            if (!IsPostBack)
            {
                // Runs only on the first request, before any controls are filled or bound.
                this.GetButtonPower();
                // The contractor list must be filled before the first BindGrid, because BindGrid
                // reads drpContractor.SelectedValue to decide whether to filter by contractor.
                BLL.ContractorService.InitDropDownList(this.drpContractor, true);
                // Both file-type lists take the same data source and use its Text and Value
                // members. Each is followed by FineUIPleaseSelect.
                this.drpFileType2.DataTextField = "Text";
                this.drpFileType2.DataValueField = "Value";
                this.drpFileType2.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2);
                this.drpFileType2Select.DataTextField = "Text";
                this.drpFileType2Select.DataValueField = "Value";
                this.drpFileType2Select.DataSource = BLL.DropListService.getFileTypeDropList();
                this.drpFileType2Select.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFileType2Select);
                // The export file-type list uses a different source, getConFileTypeDropList, with
                // the same Text/Value binding.
                this.drpExportFileType.DataTextField = "Text";
                this.drpExportFileType.DataValueField = "Value";
                this.drpExportFileType.DataSource = BLL.DropListService.getConFileTypeDropList();
                this.drpExportFileType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpExportFileType);
                // Opens SESRelatedDataEdit.aspx in Window1 entirely on the client. The trailing
                // "return false;" stops the button from posting back, and Window1_Close later
                // refreshes the grid.
                this.btnNew.OnClientClick = Window1.GetShowReference("SESRelatedDataEdit.aspx") + "return false;";
                // With no grid row selected, the client shows this alert and the delete click does
                // not reach btnDelete_Click.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                // The confirm text embeds a client script reference that is evaluated in the
                // browser, so the dialog shows the current number of selected rows, for example 3.
                this.btnDelete.ConfirmText = string.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                // Puts the page-size drop-down on the grid's own page size, so the first display
                // and the drop-down agree before the user changes either.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // First bind, after every drop-down BindGrid reads has been filled.
                this.BindGrid();

                // Exact, case-sensitive comparison with the account text "gly". Every other
                // account gets btnUpdateState hidden.
                if (this.CurrUser.Account == "gly")
                {
                    this.btnUpdateState.Hidden = false;
                }
                else
                {
                    this.btnUpdateState.Hidden = true;
                }
            }
            else
            {
                // On postbacks, Page_Load itself rebinds only for the "FilterChange" event
                // argument. Other postbacks rebind from their own handlers, so the query is not
                // run twice.
                if (GetRequestEventArgument() == "FilterChange")
                {
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region  数据绑定

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            var userId = this.CurrUser.UserId;
            // "where 1=1" lets every optional condition below start with " AND " no matter which
            // ones apply, including when none do.
            string strSql = @"SELECT * from View_FC_SESRelatedData where 1=1";
            // Every user value goes into an SqlParameter, never into the SQL text itself.
            // Parameter names must stay unique per condition, which is why @FO_NO and @FO, and
            // @ContractorId and @con, differ.
            List<SqlParameter> listStr = new List<SqlParameter>();

            // An exact match on ConstRecords, using the trimmed hidden value.
            if (!string.IsNullOrEmpty(this.hdConstRecords.Text.Trim()))
            {
                strSql += " AND ConstRecords =@ConstRecords";
                listStr.Add(new SqlParameter("@ConstRecords", this.hdConstRecords.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFoNo.Text.Trim()))
            {
                // Wildcards on both sides make this a substring match. For example, "123" matches
                // "FO1234" and "A123", but not "FO12".
                strSql += " AND FO_NO LIKE @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.hdFoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtFO.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @FO";
                listStr.Add(new SqlParameter("@FO", "%" + this.txtFO.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.hdDiscipline.Text.Trim()))
            {
                // This and the following hidden-field conditions, except the two FO number ones,
                // are exact equality matches against the trimmed text.
                strSql += " AND DisciplineId =@disciplineId";
                listStr.Add(new SqlParameter("@disciplineId", this.hdDiscipline.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdContractor.Text.Trim()))
            {
                // hdContractor and drpContractor both constrain ContractorId. If both hold
                // different IDs, no row can satisfy the two conditions and the grid comes back
                // empty.
                strSql += " AND ContractorId =@ContractorId";
                listStr.Add(new SqlParameter("@ContractorId", this.hdContractor.Text.Trim()));
            }
            // Compared with the literal text "null", not a null reference. Any other selected
            // value, including an empty string, adds the condition.
            if (this.drpContractor.SelectedValue != "null")
            {
                strSql += " AND ContractorId =@con";
                listStr.Add(new SqlParameter("@con", this.drpContractor.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.hdContractAdmin.Text.Trim()))
            {
                strSql += " AND Contract_AdminId =@Contract_Admin";
                listStr.Add(new SqlParameter("@Contract_Admin", this.hdContractAdmin.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdBuyer.Text.Trim()))
            {
                strSql += " AND Buyer=@Buyer";
                listStr.Add(new SqlParameter("@Buyer", this.hdBuyer.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdMainCoord.Text.Trim()))
            {
                strSql += " AND Main_CoordinatorId =@Main_Coordinator";
                listStr.Add(new SqlParameter("@Main_Coordinator", this.hdMainCoord.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdMCDepartment.Text.Trim()))
            {
                strSql += " AND MCDept=@MCDept";
                listStr.Add(new SqlParameter("@MCDept", this.hdMCDepartment.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFCStatus.Text.Trim()))
            {
                strSql += " AND FC_Status=@FC_Status";
                listStr.Add(new SqlParameter("@FC_Status", this.hdFCStatus.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFoType.Text.Trim()))
            {
                strSql += " AND FOTypeId=@FOTypeId";
                listStr.Add(new SqlParameter("@FOTypeId", this.hdFoType.Text.Trim()));
            }

            // The list is turned into an array in the order the conditions were added, matching
            // the order of the clauses in strSql.
            SqlParameter[] parameter = listStr.ToArray();
            // Runs the assembled text query with its parameters and returns the whole unpaged
            // result set.
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // Applies Grid1's column filters to the SQL result, calling FilterDataRowItemImplement
            // for filtered columns. This step happens in memory, after the database query.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The record count is taken from the filtered table before paging, so the pager shows
            // the full total. For example, 45 filtered rows at page size 20 give 3 pages, and page
            // index 2 shows 5 rows.
            Grid1.RecordCount = tb.Rows.Count;
            // Cuts the current page out of the filtered table, using Grid1's page index and size.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table.DefaultView;
            Grid1.DataBind();
            // Restores the selection kept in selectedList after DataBind has replaced the grid
            // rows.
            if (!string.IsNullOrEmpty(this.selectedList))
            {
                // Splitting "a,b,c" gives three IDs. Spaces are not trimmed, so "a, b" gives " b",
                // which never equals an ID.
                string[] ss = selectedList.Split(',');
                List<string> ls = new List<string>();
                foreach (var item in ss)
                {
                   
                    // Matches against tb, the whole filtered table, not only the shown page. IDs
                    // no longer present after filtering are dropped. For example, "a,b,c" against
                    // filtered rows a and c yields ["a","c"]. The cost grows as the number of IDs
                    // times the number of rows.
                    foreach (DataRow row in tb.Rows)
                    {
                        if (item == row["ID"].ToString())
                        {
                            ls.Add(item);
                        }
                    }
                }
                // Replaces the grid's selected rows with the IDs that survived filtering.
                Grid1.SelectedRowIDArray = ls.ToArray();
            }
        }
        #endregion

        #region 删除点击事件
        /// <summary>
        /// 删除页面按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {

            // The toolbar button and the row context menu share DeleteData, so both delete in the
            // same way.
            DeleteData();
        }

        /// <summary>
        /// 删除菜单按钮点击事件
        /// :表格右边弹出菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Works on the grid's selected rows, not on a row ID from the menu event.
            DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no selected rows the method does nothing: no rebind, no log entry and no
            // message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The selected index refers to a row on the current page. The first data key
                    // of that row is taken as the record ID.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    // An ID with no matching record is skipped without a message, and the loop
                    // moves on to the next selection.
                    var getV = BLL.SESRelatedDataService.GetSESRelatedDataById(id);
                    if (getV != null)
                    {
                        // When judgementDelete returns false for this ID, the ID is skipped,
                        // including its dependent rows, and the loop continues.
                        if (!this.judgementDelete(id, false))
                            continue;

                        // Dependent signed-contract rows are removed before the main record. Each
                        // dependent delete runs only when a matching row is found.
                        if (BLL.SignedContractsService.GetSignedContractsByDataId(id) != null)
                        {
                            BLL.SignedContractsService.DeleteSignedContractsByDataId(id);
                        }
                        // Contract-management rows for the same ID are removed next, again only
                        // when a matching row exists.
                        if (BLL.ContractManagementService.GetContractManagementByDataId(id) != null)
                        {
                            BLL.ContractManagementService.DeleteContractManagementByDataId(id);
                        }
                        // The main record is deleted last, after its dependents.
                        BLL.SESRelatedDataService.DeleteSESRelatedDataById(id);
                    }
                }
                // Rebinds once after the whole loop, not per row. Selected IDs kept in
                // selectedList that were deleted no longer match any row and drop out.
                this.BindGrid();
                // One log entry and one notification per click, written after the loop whatever
                // the number of rows actually removed.
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete SES related data");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        /// <summary>
        /// Server handler for grid filter changes. It rebuilds the grid, so the new column filter
        /// takes effect through GetFilteredTable.
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region 过滤内容
        /// <summary>
        /// 参数1.数据内容
        /// 参数2.过滤条件
        /// 参数3.过滤内容
        /// 参数4.过滤列
        /// </summary>
        /// <param name="sourceObj"></param>
        /// <param name="fillteredOperator"></param>
        /// <param name="fillteredObj"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool FilterDataRowItemImplement(object sourceObj, string fillteredOperator, object fillteredObj, string column)
        {
            // Starts false. A column not listed below, or an operator other than "equal" or
            // "contain", leaves it false, so the row is hidden.
            bool showdata = false;
            //合同号
            if (column == "FO_NO")
            {
                // Both sides are compared as the text their ToString returns. "equal" is an exact,
                // case-sensitive comparison, and "contain" is a case-sensitive substring test.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                // For example, source "FO-A17" with filter "FO-A17" passes "equal". With "a17" it
                // fails both "equal" and "contain" because of case, while "A17" passes "contain".
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            // The blocks are separate if statements, not else-if. Column names are all distinct,
            // so at most one block sets the result for a given call.
            if (column == "FOType")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //标题
            if (column == "Contract_Title")
            {
                // Title filtering uses the same text rules as the FO number filter above.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //价格方案
            if (column == "Pricing_Scheme")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //承包商
            if (column == "Contractor")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //供应商号
            if (column == "Vendor_NO")
            {
                // Vendor numbers are matched as text, so leading zeros count. "007" does not equal
                // "7", although "7" is contained in "007".
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //项目
            if (column == "Item")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //专业
            if (column == "Discipline")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //专业类别
            if (column == "DisciplineCategory")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同币种
            if (column == "Currency")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //物料组
            if (column == "Material_Group")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //采购组
            if (column == "Purchase_Group")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //成本要素
            if (column == "Cost_Element")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同类型
            if (column == "Type")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同管理员
            if (column == "Contract_Admin")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //采办
            if (column == "Buyer")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //主协调人
            if (column == "Main_Coordinator")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //主协调人部门
            if (column == "MCDept")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //用户代表
            if (column == "User_Representative")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //生效日
            if (column == "Valid_Date")
            {
                // Date columns are compared through their ToString text, whose form depends on the
                // value's type and the current culture. A filter matches only when typed in that
                // same text form.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //终止日
            if (column == "Expire_Date")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同状态
            if (column == "FC_Status")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同联系人
            if (column == "Contract_Person")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //成本审核人
            if (column == "Cost_Checker")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //联系电话
            if (column == "Contract_Tel")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //批示量
            if (column == "VolumeAllocation")
            {
                // Numeric columns are also compared as text. "equal" succeeds only when the filter
                // is typed exactly as the value prints, for example "1500.00" when that is the
                // printed form, not "1500". "contain" can match part of the digits.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //实际量
            if (column == "Actual_Budget")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //CTFR
            if (column == "ConnectedTransaction")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //CTFR Check值
            if (column == "CheckedValue")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //剩余量
            if (column == "RemainingBudget")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //剩余量比例
            if (column == "RemainingBudgetRate")
            {
                // Rate values follow the same text rule, so a filter of "5" under "contain"
                // matches any printed rate that includes the digit 5.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //工期
            if (column == "RemainingDuration")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //邮箱
            if (column == "Email")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //主要负责人
            if (column == "MainHead")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //主要负责人职位
            if (column == "MainHeadPosition")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //主要负责人联系方式
            if (column == "MainHeadContact")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //安全负责人
            if (column == "SafetyOfficer")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //安全负责人职位
            if (column == "SafetyOfficerPosition")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //安全负责人联系方式
            if (column == "SafetyOfficerContact")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //项目经理
            if (column == "ProjectManager")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //项目经理职位
            if (column == "ProjectManagerPosition")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //项目经理联系方式
            if (column == "ProjectManagerContact")
            {
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            //合同编码
            if (column == "ConstRecords")
            {
                // ConstRecords can be filtered both here in memory and by hdConstRecords in the
                // SQL query. A row must pass both when both are set.
                string sourceData = sourceObj.ToString();
                string filteredData = fillteredObj.ToString();
                if (fillteredOperator == "equal" && sourceData == filteredData)
                {
                    showdata = true;
                }
                else if (fillteredOperator == "contain" && sourceData.Contains(filteredData))
                {
                    showdata = true;
                }
            }
            // The value set by the matching column block, or false when no block matched.
            return showdata;

        }

        #endregion

        #region 分页排序

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the requested page index before rebinding, because BindGrid pages by
            // Grid1.PageIndex.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页下拉框选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the new page size from the drop-down and rebinds. The current page index is not
            // reset here.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Records the new sort field and direction on the grid before rebinding, so the next
            // bind uses them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 快速查询
        /// <summary>
        /// Any text change wired to this handler reruns the full query with the current filters.
        /// </summary>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #endregion
        /// <summary>
        /// Reruns BindGrid, so txtFO, drpContractor and all hidden filters are applied together.
        /// </summary>
        protected void  btnFind_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }


        /// <summary>
        /// Refreshes the grid after the edit window closes, so records added or changed there
        /// appear.
        /// </summary>
        protected void Window1_Close(object sender, System.EventArgs e)
        {
            this.BindGrid();
        }
    }
}
