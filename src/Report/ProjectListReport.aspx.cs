/*
 * Shows the rows of View_ProjectListReport in a paged grid, and exports a similarly narrowed set
 * into an Excel template. The grid is narrowed by a job-number prefix, a selected project manager
 * and per-column grid filters. Page_Load installs the row-filter callback on every request and
 * binds once on first load. After that, the search, dropdown, filter, paging, page-size and sort
 * handlers each end in BindGrid, which queries SQL, applies column filters, counts and pages. The
 * export handler reads the view again through LINQ, writes one sheet row per record from row 1
 * down, saves the workbook to a new folder and streams it back as a download.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Report
{
    public partial class ProjectListReport : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //行过滤处理函数
            FilterDataRowItem = FilterDataRowItemImplement;
            // The row-filter callback is assigned above this branch rather than inside it. That
            // way it is also present on postbacks, when filter, paging and sort requests call
            // BindGrid and its filtering step.
            if (!IsPostBack)
            {
                // Runs only on the first request, before any data is loaded. It decides from the
                // current user's button list whether the export button is shown.
                this.GetButtonPower();
                // The manager list is filled before BindGrid, which reads its selected value and
                // text to decide whether to add the manager condition to the query.
                BLL.Sys_UserService.InitUserDropDownList(this.drpProjectManager, true);
                // Makes the page-size dropdown show the grid's current PageSize, so the dropdown
                // and the grid start from the same number of rows per page.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // The first binding uses whatever the job-number box and manager list hold at this
                // point, so the first page of the report appears without pressing search.
                this.BindGrid();
            }
            else
            {
                // On a postback, the event argument is read to pick out the grid's filter-change
                // request. Other postbacks are left to their own event handlers, each of which
                // calls BindGrid itself.
                string eventArgument = GetRequestEventArgument();
                if (eventArgument == "FilterChange")
                {
                    // Rebinding here reruns the SQL query and then applies the grid's current
                    // column filters. Both the visible rows and the record count therefore reflect
                    // the new filter.
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            //data绑定的时候 table视图查询
            string strSql = @" SELECT * FROM View_ProjectListReport WHERE 1=1 ";
            // Holds one SqlParameter per condition added below, so user text reaches the query as
            // parameter values rather than as part of the SQL string. With no conditions the array
            // passed on is empty and the query returns the whole view.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The 1=1 above lets every condition start with AND whether or not an earlier one was
            // added. The job number matches as a prefix: entering J23 yields the pattern J23%,
            // which keeps J2301 but not AJ23. Because the text goes into a LIKE pattern, a % or _
            // typed by the user acts as a wildcard. Whitespace-only input trims to empty and adds
            // no condition.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                strSql += " AND ProjectControl_JobNo LIKE @JobNO ";
                listStr.Add(new SqlParameter("@JobNO", this.txtJobNo.Text.Trim() + "%"));
            }
            // A selected value of the literal text "null", or an empty value, counts as no manager
            // chosen and adds no condition.
            if (this.drpProjectManager.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpProjectManager.SelectedValue))
            {
                strSql += " AND ProjectControl_ProjectManager LIKE @pm ";
                // The condition uses the item's display text, not its value, wrapped in % on both
                // sides. This makes it a substring match on the stored manager name, so a selected
                // name that appears anywhere inside a longer stored name also matches.
                listStr.Add(new SqlParameter("@pm", "%" + this.drpProjectManager.SelectedItem.Text.Trim() + "%"));
            }
            // Converted to an array to fit the parameter list of SQLHelper.GetDataTableRunText.
            SqlParameter[] parameter = listStr.ToArray();

            // Runs the assembled text with its parameters and returns every matching view row in
            // one DataTable. All later filtering and paging work on this in-memory table, not on
            // the database.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Grid column filters run after the SQL conditions and before counting.
            // GetFilteredTable receives Grid1.FilteredData, and the page's per-row test for those
            // filters is FilterDataRowItemImplement, assigned in Page_Load.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            //分页
            Grid1.RecordCount = tb.Rows.Count;
            // RecordCount is set just above from the whole filtered table, before paging, so the
            // pager counts every matching row while GetPagedDataTable hands only one page to the
            // grid. The SQL text has no ORDER BY, so the sort field and direction stored by
            // Grid1_Sort reach this step only through the Grid1 argument.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 过滤
        /// <summary>
        /// 过滤
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // Rebinding rereads the database and reapplies the job-number, manager and column
            // filters together, so a filter change works on fresh data rather than on the
            // previously shown page.
            BindGrid();
        }
        #endregion

        #region 行过滤处理函数
        /// <summary>
        /// 行过滤处理函数
        /// </summary>
        private bool FilterDataRowItemImplement(
            object sourceObj,
            string fillteredOperator,
            object fillteredObj,
            string column)
        {
            //0为假，不过滤改行；非0为真，过滤该行
            bool result = false;

            // 匹配 BUCode
            if (column == "ProjectControl_BUCode")
            {
                // Every branch below follows the same pattern. Both values are turned into
                // strings; "equal" needs an exact ordinal, case-sensitive match, and "contain"
                // needs the filter text to occur inside the cell text. For cell J2301 and filter
                // 230, "contain" gives true and "equal" gives false, and any other operator leaves
                // result false. Both sourceObj and fillteredObj must be non-null, since ToString
                // is called on each.
                string fillteredString = sourceObj.ToString();
                string str1 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str1)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str1)))
                    result = true;
            }

            // 匹配 JobNo
            if (column == "ProjectControl_JobNo")
            {
                // This column test is separate from the job-number text box. The text box narrows
                // the SQL query by prefix, while this branch works on the already loaded rows by
                // exact or substring match, so the two can be combined.
                string fillteredString = sourceObj.ToString();
                string str1 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str1)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str1)))
                    result = true;
            }

            // 匹配 JobType
            if (column == "ProjectControl_JobType")
            {
                // Only the column names listed in these branches can ever yield true, and a filter
                // on any other grid column returns false. Making a further column filterable
                // therefore needs its own branch with the exact column name.
                string fillteredString = sourceObj.ToString();
                string str2 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str2)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str2)))
                    result = true;
            }

            // 匹配 projectType
            if (column == "ProjectControl_ProjectType")
            {
                // The column names tested in this method are all distinct, so for any one call at
                // most one branch can match. The remaining checks are still evaluated but cannot
                // change the result.
                string fillteredString = sourceObj.ToString();
                string str3 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str3)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str3)))
                    result = true;
            }

            // 匹配 Leader
            if (column == "ProjectControl_LeadByName")
            {
                // Names are compared as text like every other column. A filter on part of a name,
                // such as its first word, passes with "contain" but fails with "equal" unless the
                // whole name is given.
                string fillteredString = sourceObj.ToString();
                string str4 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str4)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str4)))
                    result = true;
            }

            // 匹配 JobTitle
            if (column == "ProjectControl_JobTitle")
            {
                string fillteredString = sourceObj.ToString();
                string str5 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str5)
                 || (fillteredOperator == "contain" && fillteredString.Contains(str5)))
                    result = true;
            }

            // 匹配 OrginalBudget
            if (column == "ProjectControl_OrginalBudget")
            {
                // Budget and cost values are compared by their string form, not numerically. With
                // "contain", a filter of 50 matches a cell whose text is 1500 as well as one whose
                // text is 50. "equal" needs the filter text to match the value's text exactly,
                // including any decimal places it prints with.
                string fillteredString = sourceObj.ToString();
                string str6 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str6)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str6)))
                    result = true;
            }

            // 匹配 ChangedBudget
            if (column == "ProjectControl_ChangedBudget")
            {
                string fillteredString = sourceObj.ToString();
                string str7 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str7)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str7)))
                    result = true;
            }

            // 匹配 CommittedPRPO
            if (column == "ProjectControl_CommittedPRPO")
            {
                string fillteredString = sourceObj.ToString();
                string str8 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str8)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str8)))
                    result = true;
            }

            // 匹配 Actual
            if (column == "ProjectControl_Actual")
            {
                string fillteredString = sourceObj.ToString();
                string str9 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str9)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str9)))
                    result = true;
            }

            // 匹配 PM
            if (column == "ProjectControl_ProjectManager")
            {
                string fillteredString = sourceObj.ToString();
                string str10 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str10)
                    || (fillteredOperator == "contain" && fillteredString.Contains(str10)))
                    result = true;
            }

            // 匹配 CM
            if (column == "ProjectControl_ConstManager")
            {
                string fillteredString = sourceObj.ToString();
                string str11 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str11)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str11)))
                    result = true;
            }

            // 匹配 MS_ResourcePlanReceived
            if (column == "ProjectControl_MS_ResourcePlanReceived")
            {
                // Milestone and date columns are also compared as text. "contain" on part of the
                // text, such as a year, matches every row whose text includes it, while "equal"
                // depends on the exact text the view returns for the column.
                string fillteredString = sourceObj.ToString();
                string str12 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str12)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str12)))
                    result = true;
            }

            // 匹配 MS_Approval
            if (column == "ProjectControl_MS_Approval")
            {
                string fillteredString = sourceObj.ToString();
                string str13 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str13)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str13)))
                    result = true;
            }

            // 匹配 MA_ProjectApproval
            if (column == "PM_MA_ProjectApproval")
            {
                // This branch and CM_MA_MC below use names with a PM_ or CM_ prefix instead of
                // ProjectControl_. The match is on the exact string, so the prefix must agree with
                // the grid column's name.
                string fillteredString = sourceObj.ToString();
                string str14 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str14)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str14)))
                    result = true;
            }

            // 匹配 MS_MC
            if (column == "ProjectControl_MS_MC")
            {
                string fillteredString = sourceObj.ToString();
                string str15 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str15)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str15)))
                    result = true;
            }

            // 匹配 MA_MC
            if (column == "CM_MA_MC")
            {
                string fillteredString = sourceObj.ToString();
                string str16 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str16)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str16)))
                    result = true;
            }

            // 匹配 MS_Close
            if (column == "ProjectControl_MS_Close")
            {
                string fillteredString = sourceObj.ToString();
                string str17 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str17)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str17)))
                    result = true;
            }

            // 匹配 PC_CancelDate
            if (column == "ProjectControl_PC_CancelDate")
            {
                string fillteredString = sourceObj.ToString();
                string str18 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str18)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str18)))
                    result = true;
            }

            // 匹配 JobClosing
            if (column == "ProjectControl_BC_CloseDate")
            {
                string fillteredString = sourceObj.ToString();
                string str19 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str19)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str19)))
                    result = true;
            }

            // 匹配 Priority
            if (column == "PM_General_Priority")
            {
                string fillteredString = sourceObj.ToString();
                string str20 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str20)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str20)))
                    result = true;
            }

            // 匹配 JobStatus
            if (column == "ProjectControl_JobStatus")
            {
                string fillteredString = sourceObj.ToString();
                string str21 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str21)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str21)))
                    result = true;
            }

            // 匹配 Cost
            if (column == "CM_Cost")
            {
                string fillteredString = sourceObj.ToString();
                string str22 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str22)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str22)))
                    result = true;
            }

            // 匹配 MOCFormNo
            if (column == "ProjectControl_MOCFormNo")
            {
                string fillteredString = sourceObj.ToString();
                string str24 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str24)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str24)))
                    result = true;
            }

            // 匹配 Account
            if (column == "ProjectControl_Account")
            {
                string fillteredString = sourceObj.ToString();
                string str25 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str25)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str25)))
                    result = true;
            }

            // 匹配 PVIPrediction
            if (column == "ProjectControl_PVIPrediction")
            {
                // PVIPrediction is matched here as text, although the export converts the same
                // field to a number.
                string fillteredString = sourceObj.ToString();
                string str26 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str26)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str26)))
                    result = true;
            }

            // 匹配 Effectivity
            if (column == "ProjectControl_CostEffectvitity")
            {
                string fillteredString = sourceObj.ToString();
                string str27 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str27)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str27)))
                    result = true;
            }

            // 匹配 OperationRep
            if (column == "ProjectControl_OperationRep")
            {
                string fillteredString = sourceObj.ToString();
                string str28 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str28)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str28)))
                    result = true;
            }

            // 匹配 CIProcessName
            if (column == "ProjectControl_CI_ProcessName")
            {
                string fillteredString = sourceObj.ToString();
                string str29 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str29)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str29)))
                    result = true;
            }

            // 匹配 CIEquip
            if (column == "ProjectControl_CI_EquipmentName")
            {
                string fillteredString = sourceObj.ToString();
                string str30 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str30)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str30)))
                    result = true;
            }

            // 匹配 CIInstrument
            if (column == "ProjectControl_CI_InstrumentName")
            {
                string fillteredString = sourceObj.ToString();
                string str31 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str31)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str31)))
                    result = true;
            }

            // 匹配 CIElectrical
            if (column == "ProjectControl_CI_ElectricalName")
            {
                string fillteredString = sourceObj.ToString();
                string str32 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str32)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str32)))
                    result = true;
            }

            // 匹配 CICivil
            if (column == "ProjectControl_CI_CivilName")
            {
                string fillteredString = sourceObj.ToString();
                string str33 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str33)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str33)))
                    result = true;
            }

            // 匹配 Category
            if (column == "PM_General_Category")
            {
                string fillteredString = sourceObj.ToString();
                string str34 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str34)
                || (fillteredOperator == "contain" && fillteredString.Contains(str34)))
                    result = true;
            }

            // 匹配 CDI
            if (column == "PM_General_CDI")
            {
                string fillteredString = sourceObj.ToString();
                string str35 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str35)
                || (fillteredOperator == "contain" && fillteredString.Contains(str35)))
                    result = true;
            }

            // 匹配 CC_SchStart
            if (column == "ProjectControl_CC_SchStart")
            {
                string fillteredString = sourceObj.ToString();
                string str36 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str36)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str36)))
                    result = true;
            }

            // 匹配 CC_SchEnd
            if (column == "ProjectControl_CC_SchEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str37 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str37)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str37)))
                    result = true;
            }

            // 匹配 CC_RevisedStart
            if (column == "CM_CC_RevisedStart")
            {
                string fillteredString = sourceObj.ToString();
                string str38 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str38)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str38)))
                    result = true;
            }

            // 匹配 CC_RevisedEnd
            if (column == "CM_CC_RevisedEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str39 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str39)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str39)))
                    result = true;
            }

            // 匹配 CM_SchStart
            if (column == "ProjectControl_CM_SchStart")
            {
                string fillteredString = sourceObj.ToString();
                string str40 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str40)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str40)))
                    result = true;
            }

            // 匹配 CM_RevisedStart
            if (column == "CM_CM_RevisedStart")
            {
                string fillteredString = sourceObj.ToString();
                string str40 = fillteredObj.ToString();
                // Variable names such as str40 and str41 recur in neighbouring branches. Each is
                // declared inside its own if block, so they are separate locals and never carry a
                // value from one branch to another.
                if ((fillteredOperator == "equal" && fillteredString == str40)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str40)))
                    result = true;
            }

            // 匹配 CM_SchEnd
            if (column == "ProjectControl_CM_SchEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str41 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str41)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str41)))
                    result = true;
            }

            // 匹配 CM_RevisedEnd
            if (column == "CM_CM_RevisedEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str41 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str41)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str41)))
                    result = true;
            }
            // 匹配 ProjectControl_LP_SchStart
            if (column == "ProjectControl_LP_SchStart")
            {
                string fillteredString = sourceObj.ToString();
                string str36 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str36)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str36)))
                    result = true;
            }

            // 匹配 ProjectControl_LP_SchEnd
            if (column == "ProjectControl_LP_SchEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str37 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str37)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str37)))
                    result = true;
            }

            // 匹配 LLEP_RevisedStart
            if (column == "PM_LLEP_RevisedStart")
            {
                string fillteredString = sourceObj.ToString();
                string str42 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str42)
                     || (fillteredOperator == "contain" && fillteredString.Contains(str42)))
                    result = true;
            }

            // 匹配 LLEP_RevisedEnd
            if (column == "PM_LLEP_RevisedEnd")
            {
                string fillteredString = sourceObj.ToString();
                string str43 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str43)
                     || (fillteredOperator == "contain" && fillteredString.Contains(str43)))
                    result = true;
            }

            // 匹配 ProjectControl_Remarks
            if (column == "ProjectControl_Remarks")
            {
                string fillteredString = sourceObj.ToString();
                // Remarks are matched case-sensitively like the other columns, so a filter of
                // urgent does not match Urgent with either operator.
                string str44 = fillteredObj.ToString();
                if ((fillteredOperator == "equal" && fillteredString == str44)
                        || (fillteredOperator == "contain" && fillteredString.Contains(str44)))
                    result = true;
            }

            // Returns false when the column is not one of those listed, when the operator is
            // neither "equal" nor "contain", or when the values do not match.
            return result;
        }
        #endregion

        #region 下拉框选择事件
        /// <summary>
        /// 下拉框选择事件
        /// </summary>
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change of a dropdown that uses this handler reruns BindGrid, so the manager
            // condition takes effect as soon as the selection changes, without pressing search.
            BindGrid();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before BindGrid, because BindGrid hands
            // Grid1 to the paging step that picks which slice of the filtered table to show.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉框
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is parsed with Convert.ToInt32, so the dropdown's values must be
            // whole-number strings. PageSize is changed before rebinding so the next slice uses
            // the new size; PageIndex is left as it was.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Direction and field are stored on the grid before rebinding. BindGrid passes Grid1
            // to the paging step, which is where these settings can take effect.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {

            // The template and all export folders sit under File\Excel in the physical site root
            // returned by Server.MapPath.
            string fileModelPath = Server.MapPath("~/") + "File\\Excel\\";
            string modelName = "Project_List_Report.xlsx";

            // Each export writes into a folder named after the current time (24-hour clock) and a
            // unique suffix, so no two exports share the out.xlsx inside it. Nothing in this page
            // deletes these folders.
            string outputDir = fileModelPath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // The Guid suffix makes the folder name new on each call, so this check normally finds
            // no folder and one is created.
            if (!System.IO.Directory.Exists(outputDir))
            {
                System.IO.Directory.CreateDirectory(outputDir);
            }

            // The file written inside the per-export folder is always named out.xlsx. The name the
            // browser sees is set separately in the Content-Disposition header.
            string outputModelName = outputDir + "out.xlsx";
            string modelPath = fileModelPath + modelName;

            // The template is opened with read access only and loaded into an in-memory workbook.
            // All changes below go to that workbook and are saved to outputModelName, so the
            // template file on disk is not modified.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new System.IO.FileStream(modelPath, System.IO.FileMode.Open, System.IO.FileAccess.Read), false);
            // GetSheet looks the sheet up by name, so the template must contain a sheet called
            // Project_List_Report. Row 0 of that sheet is never written, since data rows start at
            // rowIndex 1.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("Project_List_Report");

            // One font object is created per export and reused on every data cell: sans-serif at
            // 10 points.
            NPOI.XSSF.UserModel.XSSFFont dataFont = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();
            dataFont.FontName = "sans-serif";
            dataFont.FontHeightInPoints = 10;

            // The data-format helper registers custom number formats in the workbook and returns
            // their indexes, which the two styles below use.
            var dataFormatCustom = workbook.CreateDataFormat();

            // Style for money columns: right-aligned, vertically centred, with a thousands
            // separator and two decimals. For example, 1234567.5 displays as 1,234,567.50 in an
            // English locale.
            NPOI.SS.UserModel.ICellStyle dataStyleCost = workbook.CreateCellStyle();
            dataStyleCost.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            dataStyleCost.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
            dataStyleCost.DataFormat = dataFormatCustom.GetFormat("#,##0.00");
            dataStyleCost.SetFont(dataFont);

            // Style for date cells; yyyy/m/d shows the full year, with month and day written
            // without leading zeros.
            NPOI.SS.UserModel.ICellStyle dataStyleDate = workbook.CreateCellStyle();
            dataStyleDate.DataFormat = dataFormatCustom.GetFormat("yyyy/m/d");
            dataStyleDate.SetFont(dataFont);

            // The whole view is loaded and ordered by job number, descending, and the filters
            // below then run in memory. They are not all the same as the grid's filters. The job
            // number matches as a prefix, as in the grid. The manager must equal the selected name
            // exactly rather than contain it. The grid's column filters and sort are not applied
            // to the export.
            var projectLists = BLL.Funs.DB.View_ProjectListReport.OrderByDescending(x => x.ProjectControl_JobNo).ToList();
            // Whitespace-only text counts as empty. The StartsWith test below ignores case,
            // whereas the case behaviour of the SQL LIKE in BindGrid depends on the database
            // collation. Rows with a null job number are dropped before the test is applied.
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                projectLists = projectLists.Where(x => x.ProjectControl_JobNo != null && x.ProjectControl_JobNo.StartsWith(this.txtJobNo.Text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            }
            // Same rule as in BindGrid for what counts as no selection: an empty value or the text
            // "null" adds no manager filter.
            if (!string.IsNullOrEmpty(this.drpProjectManager.SelectedValue) && this.drpProjectManager.SelectedValue != "null")
            {
                projectLists = projectLists.Where(x => x.ProjectControl_ProjectManager == this.drpProjectManager.SelectedItem.Text.Trim()).ToList();
            }
            // With no matching rows the loop is skipped, and the template is saved and sent
            // unchanged apart from the recalculation flag.
            if (projectLists.Count > 0)
            {
                // Row 0 of the template is not written; each record takes the next row down, so
                // the record at position n (counting from zero) lands on sheet row n+1.
                int rowIndex = 1;

                foreach (var item in projectLists)
                {
                    // Every cell below uses the same get-or-create step. An existing template row
                    // or cell is reused with its formatting, and only missing ones are created, so
                    // SetCellValue always has a cell to write to.
                    if (sheet.GetRow(rowIndex) == null)
                    { sheet.CreateRow(rowIndex); }
                    if (sheet.GetRow(rowIndex).GetCell(0) == null)
                    { sheet.GetRow(rowIndex).CreateCell(0); }
                    sheet.GetRow(rowIndex).GetCell(0).SetCellValue(item.ProjectControl_BUCode); // BUCode
                    // For text columns the font is set on the style the cell already holds, rather
                    // than assigning dataStyleCost or dataStyleDate. The cost and date columns
                    // assign their style objects outright.
                    sheet.GetRow(rowIndex).GetCell(0).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(1) == null)
                    { sheet.GetRow(rowIndex).CreateCell(1); }
                    sheet.GetRow(rowIndex).GetCell(1).SetCellValue(item.ProjectControl_JobNo); // JobNo
                    sheet.GetRow(rowIndex).GetCell(1).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(2) == null)
                    { sheet.GetRow(rowIndex).CreateCell(2); }
                    sheet.GetRow(rowIndex).GetCell(2).SetCellValue(item.ProjectControl_JobType); //JobType
                    sheet.GetRow(rowIndex).GetCell(2).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(3) == null)
                    { sheet.GetRow(rowIndex).CreateCell(3); }
                    sheet.GetRow(rowIndex).GetCell(3).SetCellValue(item.ProjectControl_LeadByName); //Leader
                    sheet.GetRow(rowIndex).GetCell(3).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(4) == null)
                    { sheet.GetRow(rowIndex).CreateCell(4); }
                    sheet.GetRow(rowIndex).GetCell(4).SetCellValue(item.ProjectControl_JobTitle); //JobTitle
                    sheet.GetRow(rowIndex).GetCell(4).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(5) == null)
                    { sheet.GetRow(rowIndex).CreateCell(5); }
                    sheet.GetRow(rowIndex).GetCell(5).SetCellValue((double)item.OrginalBudget);  //OrginalBudget
                    sheet.GetRow(rowIndex).GetCell(5).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(6) == null)
                    { sheet.GetRow(rowIndex).CreateCell(6); }
                    // A missing ChangedBudget is written as 0, so the cell shows 0.00 under the
                    // cost style rather than staying blank.
                    sheet.GetRow(rowIndex).GetCell(6).SetCellValue(item.ChangedBudget.HasValue ? (double)item.ChangedBudget : 0);  //ChangedBudget
                    sheet.GetRow(rowIndex).GetCell(6).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(7) == null)
                    { sheet.GetRow(rowIndex).CreateCell(7); }
                    // Column 7 is filled from CostToComplete and column 8 from FinalCost, each
                    // written as 0 when the value is missing.
                    sheet.GetRow(rowIndex).GetCell(7).SetCellValue(item.CostToComplete.HasValue ? (double)item.CostToComplete : 0);  //CommittedPRPO
                    sheet.GetRow(rowIndex).GetCell(7).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(8) == null)
                    { sheet.GetRow(rowIndex).CreateCell(8); }
                    sheet.GetRow(rowIndex).GetCell(8).SetCellValue(item.FinalCost.HasValue ? (double)item.FinalCost : 0);  //Actual
                    sheet.GetRow(rowIndex).GetCell(8).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(9) == null)
                    { sheet.GetRow(rowIndex).CreateCell(9); }
                    sheet.GetRow(rowIndex).GetCell(9).SetCellValue(item.ProjectControl_ProjectManager); //PM
                    sheet.GetRow(rowIndex).GetCell(9).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(10) == null)
                    { sheet.GetRow(rowIndex).CreateCell(10); }
                    sheet.GetRow(rowIndex).GetCell(10).SetCellValue(item.ProjectControl_ConstManager); //CM
                    sheet.GetRow(rowIndex).GetCell(10).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(11) == null)
                    { sheet.GetRow(rowIndex).CreateCell(11); }
                    // Dates held as strings are written only when non-empty. The cell has already
                    // been created, so an empty value leaves a blank cell in place and later
                    // columns do not shift. Convert.ToDateTime parses with the server's current
                    // culture, and a string it cannot parse throws.
                    if (!string.IsNullOrEmpty(item.RECEIVES))
                    {
                        sheet.GetRow(rowIndex).GetCell(11).SetCellValue(Convert.ToDateTime(item.RECEIVES)); //MS_ResourcePlanReceived 
                        sheet.GetRow(rowIndex).GetCell(11).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(12) == null)
                    { sheet.GetRow(rowIndex).CreateCell(12); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_MS_Approval))
                    {
                        sheet.GetRow(rowIndex).GetCell(12).SetCellValue(Convert.ToDateTime(item.ProjectControl_MS_Approval)); //MS_Approval 
                        sheet.GetRow(rowIndex).GetCell(12).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(13) == null)
                    { sheet.GetRow(rowIndex).CreateCell(13); }
                    if (!string.IsNullOrEmpty(item.PM_MA_ProjectApproval))
                    {
                        sheet.GetRow(rowIndex).GetCell(13).SetCellValue(Convert.ToDateTime(item.PM_MA_ProjectApproval)); //MA_Approval 
                        sheet.GetRow(rowIndex).GetCell(13).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(14) == null)
                    { sheet.GetRow(rowIndex).CreateCell(14); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_MS_MC))
                    {
                        sheet.GetRow(rowIndex).GetCell(14).SetCellValue(Convert.ToDateTime(item.ProjectControl_MS_MC)); //MS_MC
                        sheet.GetRow(rowIndex).GetCell(14).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(15) == null)
                    { sheet.GetRow(rowIndex).CreateCell(15); }
                    if (!string.IsNullOrEmpty(item.CM_MA_MC))
                    {
                        sheet.GetRow(rowIndex).GetCell(15).SetCellValue(Convert.ToDateTime(item.CM_MA_MC)); //MA_MC
                        sheet.GetRow(rowIndex).GetCell(15).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(16) == null)
                    { sheet.GetRow(rowIndex).CreateCell(16); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_MS_Close))
                    {
                        sheet.GetRow(rowIndex).GetCell(16).SetCellValue(Convert.ToDateTime(item.ProjectControl_MS_Close)); //MS_Close
                        sheet.GetRow(rowIndex).GetCell(16).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(17) == null)
                    { sheet.GetRow(rowIndex).CreateCell(17); }
                    // CloseAct is the one date-styled column written as the string itself rather
                    // than through Convert.ToDateTime, so the sheet holds its text, not a date
                    // value.
                    if (!string.IsNullOrEmpty(item.CloseAct))
                    {
                        sheet.GetRow(rowIndex).GetCell(17).SetCellValue(item.CloseAct); //CloseAct
                        sheet.GetRow(rowIndex).GetCell(17).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(18) == null)
                    { sheet.GetRow(rowIndex).CreateCell(18); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_PC_CancelDate))
                    {
                        sheet.GetRow(rowIndex).GetCell(18).SetCellValue(Convert.ToDateTime(item.ProjectControl_PC_CancelDate)); //PC_CancelDate
                        sheet.GetRow(rowIndex).GetCell(18).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(19) == null)
                    { sheet.GetRow(rowIndex).CreateCell(19); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_BC_CloseDate))
                    {
                        sheet.GetRow(rowIndex).GetCell(19).SetCellValue(Convert.ToDateTime(item.ProjectControl_BC_CloseDate)); //JobClosing
                        sheet.GetRow(rowIndex).GetCell(19).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(20) == null)
                    { sheet.GetRow(rowIndex).CreateCell(20); }
                    sheet.GetRow(rowIndex).GetCell(20).SetCellValue(item.PM_General_Priority); //Priority
                    sheet.GetRow(rowIndex).GetCell(20).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(21) == null)
                    { sheet.GetRow(rowIndex).CreateCell(21); }
                    sheet.GetRow(rowIndex).GetCell(21).SetCellValue(item.ProjectControl_JobStatus); //JobStatus
                    sheet.GetRow(rowIndex).GetCell(21).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(22) == null)
                    { sheet.GetRow(rowIndex).CreateCell(22); }
                    sheet.GetRow(rowIndex).GetCell(22).SetCellValue(item.Schedule); //Schedule
                    sheet.GetRow(rowIndex).GetCell(22).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(23) == null)
                    { sheet.GetRow(rowIndex).CreateCell(23); }
                    sheet.GetRow(rowIndex).GetCell(23).SetCellValue(item.Cost); //Cost
                    sheet.GetRow(rowIndex).GetCell(23).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(24) == null)
                    { sheet.GetRow(rowIndex).CreateCell(24); }
                    sheet.GetRow(rowIndex).GetCell(24).SetCellValue(item.Scope); //Scope
                    sheet.GetRow(rowIndex).GetCell(24).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(25) == null)
                    { sheet.GetRow(rowIndex).CreateCell(25); }
                    sheet.GetRow(rowIndex).GetCell(25).SetCellValue(item.ProjectControl_MOCFormNo); //MOCFormNo
                    sheet.GetRow(rowIndex).GetCell(25).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(26) == null)
                    { sheet.GetRow(rowIndex).CreateCell(26); }
                    sheet.GetRow(rowIndex).GetCell(26).SetCellValue(item.ProjectControl_Account); //Account
                    sheet.GetRow(rowIndex).GetCell(26).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(27) == null)
                    { sheet.GetRow(rowIndex).CreateCell(27); }
                    sheet.GetRow(rowIndex).GetCell(27).SetCellValue(Convert.ToDouble(item.ProjectControl_PVIPrediction));  //PVIPrediction
                    sheet.GetRow(rowIndex).GetCell(27).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(28) == null)
                    { sheet.GetRow(rowIndex).CreateCell(28); }
                    // CostEffectvitity is converted to a number only when present; otherwise the
                    // cell stays blank.
                    if (!string.IsNullOrEmpty(item.ProjectControl_CostEffectvitity))
                    {
                        sheet.GetRow(rowIndex).GetCell(28).SetCellValue(Convert.ToDouble(item.ProjectControl_CostEffectvitity));  //Effectivity
                        sheet.GetRow(rowIndex).GetCell(28).CellStyle.SetFont(dataFont);
                    }

                    if (sheet.GetRow(rowIndex).GetCell(29) == null)
                    { sheet.GetRow(rowIndex).CreateCell(29); }
                    sheet.GetRow(rowIndex).GetCell(29).SetCellValue(item.ProjectControl_OperationRep);  //OperationRep
                    sheet.GetRow(rowIndex).GetCell(29).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(30) == null)
                    { sheet.GetRow(rowIndex).CreateCell(30); }
                    sheet.GetRow(rowIndex).GetCell(30).SetCellValue(item.ProjectControl_CI_ProcessName); //CIProcessName
                    sheet.GetRow(rowIndex).GetCell(30).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(31) == null)
                    { sheet.GetRow(rowIndex).CreateCell(31); }
                    sheet.GetRow(rowIndex).GetCell(31).SetCellValue(item.ProjectControl_CI_EquipmentName); //CIEquip
                    sheet.GetRow(rowIndex).GetCell(31).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(32) == null)
                    { sheet.GetRow(rowIndex).CreateCell(32); }
                    sheet.GetRow(rowIndex).GetCell(32).SetCellValue(item.ProjectControl_CI_InstrumentName); //CIInstrument
                    sheet.GetRow(rowIndex).GetCell(32).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(33) == null)
                    { sheet.GetRow(rowIndex).CreateCell(33); }
                    sheet.GetRow(rowIndex).GetCell(33).SetCellValue(item.ProjectControl_CI_ElectricalName); //CIElectrical
                    sheet.GetRow(rowIndex).GetCell(33).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(34) == null)
                    { sheet.GetRow(rowIndex).CreateCell(34); }
                    sheet.GetRow(rowIndex).GetCell(34).SetCellValue(item.ProjectControl_CI_CivilName); //CICivil
                    sheet.GetRow(rowIndex).GetCell(34).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(35) == null)
                    { sheet.GetRow(rowIndex).CreateCell(35); }
                    sheet.GetRow(rowIndex).GetCell(35).SetCellValue(item.PM_General_Category); //Category
                    sheet.GetRow(rowIndex).GetCell(35).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(36) == null)
                    { sheet.GetRow(rowIndex).CreateCell(36); }
                    sheet.GetRow(rowIndex).GetCell(36).SetCellValue(item.PM_General_CDI); //CDI
                    sheet.GetRow(rowIndex).GetCell(36).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(37) == null)
                    { sheet.GetRow(rowIndex).CreateCell(37); }
                    if (!string.IsNullOrEmpty(item.IFC_Received))
                    {
                        // The engineering dates from here on follow the same rule as the milestone
                        // dates: they are parsed and date-styled only when the string is
                        // non-empty.
                        sheet.GetRow(rowIndex).GetCell(37).SetCellValue(Convert.ToDateTime(item.IFC_Received));  //  PMAM - IFC received by CE
                        sheet.GetRow(rowIndex).GetCell(37).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(38) == null)
                    { sheet.GetRow(rowIndex).CreateCell(38); }
                    if (!string.IsNullOrEmpty(item.Detail_Eng_Civil_Sch_Start))
                    {
                        sheet.GetRow(rowIndex).GetCell(38).SetCellValue(Convert.ToDateTime(item.Detail_Eng_Civil_Sch_Start));  //PMAM - Detail Design - Civil Schedule Start date
                        sheet.GetRow(rowIndex).GetCell(38).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(39) == null)
                    { sheet.GetRow(rowIndex).CreateCell(39); }
                    if (!string.IsNullOrEmpty(item.Detail_Eng_Civil_Sch_End))
                    {
                        sheet.GetRow(rowIndex).GetCell(39).SetCellValue(Convert.ToDateTime(item.Detail_Eng_Civil_Sch_End));  // PMAM - Detail Design - Civil Schedule Finish date
                        sheet.GetRow(rowIndex).GetCell(39).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(40) == null)
                    { sheet.GetRow(rowIndex).CreateCell(40); }
                    if (!string.IsNullOrEmpty(item.PROJ_DE_CIVIL_ACU_START_DATE))
                    {
                        sheet.GetRow(rowIndex).GetCell(40).SetCellValue(Convert.ToDateTime(item.PROJ_DE_CIVIL_ACU_START_DATE)); //CE_CivilStart 
                        sheet.GetRow(rowIndex).GetCell(40).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(41) == null)
                    { sheet.GetRow(rowIndex).CreateCell(41); }
                    if (!string.IsNullOrEmpty(item.PROJ_DE_CIVIL_ACU_END_DATE))
                    {
                        sheet.GetRow(rowIndex).GetCell(41).SetCellValue(Convert.ToDateTime(item.PROJ_DE_CIVIL_ACU_END_DATE)); //CE_CivilEnd
                        sheet.GetRow(rowIndex).GetCell(41).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(42) == null)
                    { sheet.GetRow(rowIndex).CreateCell(42); }
                    if (!string.IsNullOrEmpty(item.Detail_Eng_Mech_EI_Sch_Start))
                    {
                        sheet.GetRow(rowIndex).GetCell(42).SetCellValue(Convert.ToDateTime(item.Detail_Eng_Mech_EI_Sch_Start)); //  PMAM - Detail Design - Mechanical Schedule Start date
                        sheet.GetRow(rowIndex).GetCell(42).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(43) == null)
                    { sheet.GetRow(rowIndex).CreateCell(43); }
                    if (!string.IsNullOrEmpty(item.Detail_Eng_Mech_EI_Sch_End))
                    {
                        sheet.GetRow(rowIndex).GetCell(43).SetCellValue(Convert.ToDateTime(item.Detail_Eng_Mech_EI_Sch_End)); // PMAM - Detail Design - Mechanical Schedule Finish date
                        sheet.GetRow(rowIndex).GetCell(43).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(44) == null)
                    { sheet.GetRow(rowIndex).CreateCell(44); }
                    if (!string.IsNullOrEmpty(item.PROJ_DE_ME_ACU_START_DATE))
                    {
                        sheet.GetRow(rowIndex).GetCell(44).SetCellValue(Convert.ToDateTime(item.PROJ_DE_ME_ACU_START_DATE)); //CE_MechanicalStart
                        sheet.GetRow(rowIndex).GetCell(44).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(45) == null)
                    { sheet.GetRow(rowIndex).CreateCell(45); }
                    if (!string.IsNullOrEmpty(item.PROJ_DE_ME_ACU_END_DATE))
                    {
                        sheet.GetRow(rowIndex).GetCell(45).SetCellValue(Convert.ToDateTime(item.PROJ_DE_ME_ACU_END_DATE)); //CE_MechanicalEnd
                        sheet.GetRow(rowIndex).GetCell(45).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(46) == null)
                    { sheet.GetRow(rowIndex).CreateCell(46); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_LP_SchStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(46).SetCellValue(Convert.ToDateTime(item.ProjectControl_LP_SchStart)); //ProjectControl_LP_SchStart
                        sheet.GetRow(rowIndex).GetCell(46).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(47) == null)
                    { sheet.GetRow(rowIndex).CreateCell(47); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_LP_SchEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(47).SetCellValue(Convert.ToDateTime(item.ProjectControl_LP_SchEnd)); //ProjectControl_LP_SchEnd
                        sheet.GetRow(rowIndex).GetCell(47).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(48) == null)
                    { sheet.GetRow(rowIndex).CreateCell(48); }
                    if (!string.IsNullOrEmpty(item.PM_LLEP_RevisedStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(48).SetCellValue(Convert.ToDateTime(item.PM_LLEP_RevisedStart));  // LLEP_RevisedStart
                        sheet.GetRow(rowIndex).GetCell(48).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(49) == null)
                    { sheet.GetRow(rowIndex).CreateCell(49); }
                    if (!string.IsNullOrEmpty(item.PM_LLEP_RevisedEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(49).SetCellValue(Convert.ToDateTime(item.PM_LLEP_RevisedEnd)); //LLEP_RevisedEnd
                        sheet.GetRow(rowIndex).GetCell(49).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(50) == null)
                    { sheet.GetRow(rowIndex).CreateCell(50); }
                    // The CC and CM schedule and revised dates in columns 50 to 57 follow the same
                    // parse-when-present rule.
                    if (!string.IsNullOrEmpty(item.ProjectControl_CC_SchStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(50).SetCellValue(Convert.ToDateTime(item.ProjectControl_CC_SchStart));
                        sheet.GetRow(rowIndex).GetCell(50).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(51) == null)
                    { sheet.GetRow(rowIndex).CreateCell(51); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_CC_SchEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(51).SetCellValue(Convert.ToDateTime(item.ProjectControl_CC_SchEnd));
                        sheet.GetRow(rowIndex).GetCell(51).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(52) == null)
                    { sheet.GetRow(rowIndex).CreateCell(52); }
                    if (!string.IsNullOrEmpty(item.CM_CC_RevisedStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(52).SetCellValue(Convert.ToDateTime(item.CM_CC_RevisedStart));
                        sheet.GetRow(rowIndex).GetCell(52).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(53) == null)
                    { sheet.GetRow(rowIndex).CreateCell(53); }
                    if (!string.IsNullOrEmpty(item.CM_CC_RevisedEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(53).SetCellValue(Convert.ToDateTime(item.CM_CC_RevisedEnd));
                        sheet.GetRow(rowIndex).GetCell(53).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(54) == null)
                    { sheet.GetRow(rowIndex).CreateCell(54); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_CM_SchStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(54).SetCellValue(Convert.ToDateTime(item.ProjectControl_CM_SchStart));//ProjectControl_CM_SchStart
                        sheet.GetRow(rowIndex).GetCell(54).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(55) == null)
                    { sheet.GetRow(rowIndex).CreateCell(55); }
                    if (!string.IsNullOrEmpty(item.ProjectControl_CM_SchEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(55).SetCellValue(Convert.ToDateTime(item.ProjectControl_CM_SchEnd));//ProjectControl_CM_SchEnd
                        sheet.GetRow(rowIndex).GetCell(55).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(56) == null)
                    { sheet.GetRow(rowIndex).CreateCell(56); }
                    if (!string.IsNullOrEmpty(item.CM_CM_RevisedStart))
                    {
                        sheet.GetRow(rowIndex).GetCell(56).SetCellValue(Convert.ToDateTime(item.CM_CM_RevisedStart));
                        sheet.GetRow(rowIndex).GetCell(56).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(57) == null)
                    { sheet.GetRow(rowIndex).CreateCell(57); }
                    if (!string.IsNullOrEmpty(item.CM_CM_RevisedEnd))
                    {
                        sheet.GetRow(rowIndex).GetCell(57).SetCellValue(Convert.ToDateTime(item.CM_CM_RevisedEnd));
                        sheet.GetRow(rowIndex).GetCell(57).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(58) == null)
                    { sheet.GetRow(rowIndex).CreateCell(58); }
                    // Unlike the string dates above, ProjectControl_Revised_MC_Date is checked
                    // against null and cast directly, so no parsing is involved.
                    if (item.ProjectControl_Revised_MC_Date != null)
                    {
                        sheet.GetRow(rowIndex).GetCell(58).SetCellValue((DateTime)item.ProjectControl_Revised_MC_Date);
                        sheet.GetRow(rowIndex).GetCell(58).CellStyle = dataStyleDate;
                    }
                    if (sheet.GetRow(rowIndex).GetCell(59) == null)
                    { sheet.GetRow(rowIndex).CreateCell(59); }
                    // Remarks and most columns after it go back to the text pattern: the value is
                    // written as is, with the data font set on the cell's existing style.
                    sheet.GetRow(rowIndex).GetCell(59).SetCellValue(item.ProjectControl_Remarks); //Remarks
                    sheet.GetRow(rowIndex).GetCell(59).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(60) == null)
                    { sheet.GetRow(rowIndex).CreateCell(60); }
                    sheet.GetRow(rowIndex).GetCell(60).SetCellValue(item.PM_Critical); // Critical
                    sheet.GetRow(rowIndex).GetCell(60).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(61) == null)
                    { sheet.GetRow(rowIndex).CreateCell(61); }
                    sheet.GetRow(rowIndex).GetCell(61).SetCellValue(item.PM_ReasonForCritical);
                    sheet.GetRow(rowIndex).GetCell(61).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(62) == null)
                    { sheet.GetRow(rowIndex).CreateCell(62); }
                    sheet.GetRow(rowIndex).GetCell(62).SetCellValue(item.StudyWo); //  StudyWo
                    sheet.GetRow(rowIndex).GetCell(62).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(63) == null)
                    { sheet.GetRow(rowIndex).CreateCell(63); }
                    sheet.GetRow(rowIndex).GetCell(63).SetCellValue(item.CTEInvolved); //  CTEInvolved
                    sheet.GetRow(rowIndex).GetCell(63).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(64) == null)
                    { sheet.GetRow(rowIndex).CreateCell(64); }
                    sheet.GetRow(rowIndex).GetCell(64).SetCellValue(item.CAPEXPlanNo); //  CAPEXPlanNo
                    sheet.GetRow(rowIndex).GetCell(64).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(65) == null)
                    { sheet.GetRow(rowIndex).CreateCell(65); }
                    sheet.GetRow(rowIndex).GetCell(65).SetCellValue(item.OutSourceType); //  Execution
                    sheet.GetRow(rowIndex).GetCell(65).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(66) == null)
                    { sheet.GetRow(rowIndex).CreateCell(66); }
                    // The MC received, kick-off, client approval and pre-approval dates in columns
                    // 66, 67, 71 and 72 again use the parse-when-present rule.
                    if (!string.IsNullOrEmpty(item.MC_ReceivedDate))
                    {
                        sheet.GetRow(rowIndex).GetCell(66).SetCellValue(Convert.ToDateTime(item.MC_ReceivedDate));// MC Received Date
                        sheet.GetRow(rowIndex).GetCell(66).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(67) == null)
                    { sheet.GetRow(rowIndex).CreateCell(67); }
                    if (!string.IsNullOrEmpty(item.CM_KickOffMetting))
                    {
                        sheet.GetRow(rowIndex).GetCell(67).SetCellValue(Convert.ToDateTime(item.CM_KickOffMetting));// KickOff Date
                        sheet.GetRow(rowIndex).GetCell(67).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(68) == null)
                    { sheet.GetRow(rowIndex).CreateCell(68); }
                    sheet.GetRow(rowIndex).GetCell(68).SetCellValue(item.ProjectControl_EMManager);//EM/PM
                    sheet.GetRow(rowIndex).GetCell(68).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(69) == null)
                    { sheet.GetRow(rowIndex).CreateCell(69); }
                    // The approved quantity and cost are both cast to double. The quantity keeps
                    // the cell's own style with the data font, while the cost takes dataStyleCost.
                    sheet.GetRow(rowIndex).GetCell(69).SetCellValue((double)item.PM_SC_ApprovedQty);//Qty
                    sheet.GetRow(rowIndex).GetCell(69).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(70) == null)
                    { sheet.GetRow(rowIndex).CreateCell(70); }
                    sheet.GetRow(rowIndex).GetCell(70).SetCellValue((double)item.PM_SC_ApprovedCost);//Cost
                    sheet.GetRow(rowIndex).GetCell(70).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(71) == null)
                    { sheet.GetRow(rowIndex).CreateCell(71); }
                    if (!string.IsNullOrEmpty(item.PM_Planning_Approval))
                    {
                        sheet.GetRow(rowIndex).GetCell(71).SetCellValue(Convert.ToDateTime(item.PM_Planning_Approval));// Client Approval
                        sheet.GetRow(rowIndex).GetCell(71).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(72) == null)
                    { sheet.GetRow(rowIndex).CreateCell(72); }
                    if (!string.IsNullOrEmpty(item.PM_Pre_Approval))
                    {
                        sheet.GetRow(rowIndex).GetCell(72).SetCellValue(Convert.ToDateTime(item.PM_Pre_Approval));// Pre Approval
                        sheet.GetRow(rowIndex).GetCell(72).CellStyle = dataStyleDate;
                    }

                    if (sheet.GetRow(rowIndex).GetCell(73) == null)
                    { sheet.GetRow(rowIndex).CreateCell(73); }
                    sheet.GetRow(rowIndex).GetCell(73).SetCellValue(item.Job_Hold);//Job Hold
                    sheet.GetRow(rowIndex).GetCell(73).CellStyle = dataStyleCost;

                    if (sheet.GetRow(rowIndex).GetCell(74) == null)
                    { sheet.GetRow(rowIndex).CreateCell(74); }
                    sheet.GetRow(rowIndex).GetCell(74).SetCellValue(item.ProjectControl_ProjectType);//Project Type
                    sheet.GetRow(rowIndex).GetCell(74).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(75) == null)
                    { sheet.GetRow(rowIndex).CreateCell(75); }
                    sheet.GetRow(rowIndex).GetCell(75).SetCellValue(item.PM_Remarks_Engineering);//Remarks Engineering
                    sheet.GetRow(rowIndex).GetCell(75).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(76) == null)
                    { sheet.GetRow(rowIndex).CreateCell(76); }
                    sheet.GetRow(rowIndex).GetCell(76).SetCellValue(item.PM_Remarks_Procurement);//Remarks Procurement
                    sheet.GetRow(rowIndex).GetCell(76).CellStyle.SetFont(dataFont);

                    if (sheet.GetRow(rowIndex).GetCell(77) == null)
                    { sheet.GetRow(rowIndex).CreateCell(77); }
                    sheet.GetRow(rowIndex).GetCell(77).SetCellValue(item.CM_Remarks_Construction);//Remarks Construction
                    sheet.GetRow(rowIndex).GetCell(77).CellStyle.SetFont(dataFont);

                    // Advancing the index after each record keeps exactly one sheet row per view
                    // row, in the descending job-number order of projectLists.
                    rowIndex++;
                }
            }

            // Marks the sheet's formulas for recalculation when the file is opened, so any
            // template formulas that read the data rows reflect the values just written.
            sheet.ForceFormulaRecalculation = true;

            // Write the output to a file
            using (System.IO.FileStream fileWriter = System.IO.File.OpenWrite(outputModelName))
            {
                // Write the workbook to the file
                workbook.Write(fileWriter, false);
            }

            // The file length is read after the using block has closed the stream, so the
            // Content-Length header matches the bytes on disk.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(outputModelName);

            // Clears anything already buffered for the page, so the response body holds only the
            // workbook file.
            Response.Clear();
            // The download name set below uses hh, a 12-hour hour, so an export at 15:04:05 gets a
            // name containing 030405; the folder name uses HH.
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;

            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=" + "P02_Project_List_Report_" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx") + "");

            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());

            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";

            // 把文件流发送到客户端
            Response.WriteFile(fileInfo.FullName);
            // Ending the response stops the page from writing anything after the file.
            Response.End();
        }

        /// <summary>
        /// 根据sql文和参数查询DataTable
        /// </summary>
        /// <param name="strSql">SQL文</param>
        /// <param name="tableName">tableName</param>
        /// <param name="parameters">参数</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDataTableNameRunText(string strSql, string tableName = "", params SqlParameter[] parameters)
        {
            // Returns a DataTable named tableName when one is given, otherwise an unnamed one. The
            // default value lets callers pass only the SQL text and parameters.
            DataTable result = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            // Opens a new connection from Funs.ConnString on each call. The finally block closes
            // it even when the query throws, and the using block disposes it afterwards.
            // Exceptions are not caught here and reach the caller.
            using (SqlConnection conn = new SqlConnection(Funs.ConnString))
            {
                try
                {
                    conn.Open();
                    // The text is run as plain SQL rather than as a stored procedure name.
                    SqlCommand cmd = new SqlCommand(strSql, conn);
                    cmd.CommandType = CommandType.Text;
                    // parameters is null only when a caller passes null explicitly. Calling with
                    // no parameters gives an empty array, which AddRange accepts without effect.
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // The adapter uses the connection that is already open and loads the query's
                    // result rows into result.
                    da.Fill(result);
                }
                finally
                {
                    // Closing a connection that never opened does not throw, so this step is
                    // harmless when Open fails.
                    conn.Close();
                }
            }
            return result;
        }
        #endregion

        #region 最新预计开工日期
        /// <summary>
        /// 最新预计开工日期
        /// </summary>
        /// <returns></returns>
        protected string ConvertPro(object eprojectId)
        {
            // Returns the later of the two revised end dates stored for the given project as
            // yyyy-MM-dd text. It returns an empty string when the id is null or empty, when no
            // view row has that id, or when neither date is filled.
            DateTime? proDate = null;
            // eprojectId arrives as an object and is turned into text with ToString, both for the
            // emptiness test and for the query. Any value whose text equals an EProjectId
            // therefore finds its row.
            if (eprojectId != null && eprojectId.ToString() != "")
            {
                DateTime? cc = null;
                DateTime? cm = null;
                // Only the first row the query returns is used; other rows with the same
                // EProjectId are ignored.
                var c = Funs.DB.View_ProjectListReport.Where(x => x.EProjectId == eprojectId.ToString());
                // Checking Count first means First is only called when at least one row exists.
                if (c.Count() > 0)
                {
                    // Each date string is parsed only when non-empty, using the server's current
                    // culture. A non-empty string that is not a date makes Convert.ToDateTime
                    // throw.
                    if (!string.IsNullOrEmpty(c.First().CM_CC_RevisedEnd))
                    {
                        cc = Convert.ToDateTime(c.First().CM_CC_RevisedEnd);
                    }

                    if (!string.IsNullOrEmpty(c.First().CM_CM_RevisedEnd))
                    {
                        cm = Convert.ToDateTime(c.First().CM_CM_RevisedEnd);
                    }

                    // When both dates exist, the later one wins. On a tie the else branch takes
                    // cm, which holds the same value. For example, a cc one month after cm yields
                    // cc.
                    if (cc.HasValue && cm.HasValue)
                    {
                        if (cc > cm)
                        {
                            proDate = cc;
                        }
                        else
                        {
                            proDate = cm;
                        }
                    }
                    // The single-date cases use whichever date exists. With neither, proDate stays
                    // null and the method returns an empty string.
                    if (cc.HasValue && !cm.HasValue)
                    {
                        proDate = cc;
                    }
                    if (!cc.HasValue && cm.HasValue)
                    {
                        proDate = cm;
                    }
                }
            }
            // This format pads month and day to two digits, unlike the yyyy/m/d format used in the
            // export.
            if (proDate.HasValue)
            {
                return proDate.Value.ToString("yyyy-MM-dd");
            }
            return "";
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the names of the buttons the current user may use under the fixed menu
            // identifier passed here.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "0D4D99FB-7990-4A54-99AF-3620097E7905");
            if (buttonList.Count() > 0)
            {
                // This method only ever shows the button. When Export is absent or the list is
                // empty, btnExport keeps whatever Hidden value it already has.
                if (buttonList.Contains("Export"))
                {
                    this.btnExport.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 查询按钮
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching rebinds with the current job-number text and manager selection. The grid's
            // page index, sort and column filters are left as they are.
            this.BindGrid();
        }
    }
}
