/*
 * Queries weld sample statistics through PV_sp_StatisticsSampleTable and shows them in a paged
 * grid, with an export as an HTML table under an .xls file name. Filters are project, weld code,
 * hot-press flag, welded state, NDT type and NDT result. Page_Load fills the pickers once,
 * preselecting the login project and welded value "1". Every paging, sort or button event rebinds
 * through BindGrid, which passes all six parameters on each call, using null for unused filters.
 * The result filter goes to the procedure as @ndtResult rather than being applied to rows in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace FineUIPro.Web.YLRQ.WeldingReport
{
    public class StatisticsSampleTable : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected RegionPanel RegionPanel1;
        protected Region Region1;
        protected Form Form2;
        protected DropDownBox drpProject;
        protected Grid GridProject;
        protected TextBox txtWeldingCode;
        protected DropDownList drpWelded;
        protected DropDownList drpNdtType;
        protected DropDownList drpState;
        protected CheckBox ckbHotPress;
        protected Label Label1;
        protected Button BtnAnalyse;
        protected Button btnOut;
        protected Region Region2;
        protected Grid Grid1;
        protected System.Web.UI.WebControls.Label labNumber;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BridProjectGrid();
                drpWelded.DataTextField = "Text";
                drpWelded.DataValueField = "Value";
                drpWelded.DataSource = BLL.DropListService.WeldedStatesList();
                drpWelded.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpWelded);
                // Welded value "1" is the default, so the first query is already limited by that
                // state unless the user picks the placeholder.
                drpWelded.SelectedValue = "1";

                drpNdtType.DataTextField = "NDT_Code";
                drpNdtType.DataValueField = "NDT_Code";
                drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
                drpNdtType.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpNdtType);

                // drpState holds only the placeholder until drpNdtType_SelectedIndexChanged fills
                // it.
                BLL.Funs.FineUIPleaseSelect(drpState);
            }
        }

        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            // Preselects the login project; if that is empty, BindGrid sends @projectId as null.
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }

        /// <summary>
        /// Adds each of the six parameters exactly once, so the procedure always gets the same
        /// parameter set, then binds one page.
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The project value is sent as it stands, a single value rather than a joined list.
            if (!string.IsNullOrEmpty(drpProject.Value))
            {
                listStr.Add(new SqlParameter("@projectId", drpProject.Value));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectId", null));
            }

            if (!string.IsNullOrEmpty(txtWeldingCode.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@weldingCode", txtWeldingCode.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@weldingCode", null));
            }

            // An unticked box sends null rather than false, so it means no hot-press filter.
            if (ckbHotPress.Checked)
            {
                listStr.Add(new SqlParameter("@isHotPress", true));
            }
            else
            {
                listStr.Add(new SqlParameter("@isHotPress", null));
            }

            // Both the placeholder's "null" value and having no selection count as no filter.
            if (drpWelded.SelectedValue != "null" && drpWelded.SelectedValue != null)
            {
                listStr.Add(new SqlParameter("@Welded", drpWelded.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@Welded", null));
            }

            if (drpNdtType.SelectedValue != "null" && drpNdtType.SelectedValue != null)
            {
                // The text is sent; both text and value fields are NDT_Code, so they hold the same
                // string.
                listStr.Add(new SqlParameter("@ndtType", drpNdtType.SelectedText));
            }
            else
            {
                listStr.Add(new SqlParameter("@ndtType", null));
            }

            if (drpState.SelectedValue != "null" && drpState.SelectedValue != null)
            {
                // The result goes as the display text of the chosen CheckStatesList item.
                listStr.Add(new SqlParameter("@ndtResult", drpState.SelectedText));
            }
            else
            {
                listStr.Add(new SqlParameter("@ndtResult", null));
            }

            SqlParameter[] parameter = listStr.ToArray();

            var table = BLL.SQLHelper.GetDataTableRunProc("PV_sp_StatisticsSampleTable", parameter);
            // RecordCount takes the full row count before GetPagedDataTable cuts the current page,
            // so the pager shows the total.
            Grid1.RecordCount = table.Rows.Count;
            System.Data.DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// Fills results from CheckStatesList and resets to the placeholder; choosing the
        /// placeholder type leaves the list unchanged.
        /// </summary>
        protected void drpNdtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpNdtType.SelectedValue != "null")
            {
                drpState.DataTextField = "Text";
                drpState.DataValueField = "Value";
                drpState.DataSource = BLL.DropListService.CheckStatesList();
                drpState.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpState);
                drpState.SelectedValue = "null";
            }
        }

        #region 分页、排序
        /// <summary>
        /// The grid has already set the new page index; BindGrid re-runs the query and slices that
        /// page.
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// Page size comes from the dropdown value, which must be numeric for Convert.ToInt32.
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// Sorting re-runs the query and rebinds through BindGrid.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// Writes the table HTML as an Excel download, with a UTF-8 URL-encoded file name;
        /// Response.End stops the page so no page markup follows.
        /// </summary>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            BindGrid();
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("综合数据查询" + fileName, Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        /// <summary>
        /// Rebinds Grid1 as one page of up to 10000 rows, then writes a header row and one row per
        /// grid row over every column. Cells hold the raw row values, except tfNumber, which is
        /// read from the row's labNumber label.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\"" + " border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            this.Grid1.PageSize = 10000;
            this.Grid1.PageIndex = 0;
            BindGrid();
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    string value = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        value = (row.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    sb.AppendFormat("<td>{0}</td>", value);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
