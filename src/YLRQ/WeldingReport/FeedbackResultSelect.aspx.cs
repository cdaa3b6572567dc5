/*
 * Lets a user filter weld feedback records by project, weld code, NDT type, a trust or feedback
 * date range and a test result. The records show in a paged grid and can be exported as an HTML
 * table served under an .xls file name. On first load Page_Load fills the project grid and NDT
 * type list and applies the user's saved column choice, stored under show type "20". BindGrid
 * builds the procedure parameters from the controls, runs PV_sp_FeedbackResultSelect, filters the
 * rows in memory by result when asked, and binds one page. The column picker window writes the
 * same "20" record, and closing it rebinds and reapplies the columns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace FineUIPro.Web.YLRQ.WeldingReport
{
    public class FeedbackResultSelect : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected RegionPanel RegionPanel1;
        protected Region Region3;
        protected Form Form2;
        protected DropDownBox drpProject;
        protected Grid GridProject;
        protected TextBox txtWeldingCode;
        protected DropDownList drpNdtType;
        protected DropDownList drpState;
        protected CheckBox ckbTrustDate;
        protected CheckBox ckbFeedbackDate;
        protected DatePicker txtStartDate;
        protected DatePicker txtEndDate;
        protected Label Label1;
        protected Button BtnAnalyse;
        protected Button btnSelectColumn;
        protected Button btnOut;
        protected Region Region2;
        protected Grid Grid1;
        /// <summary>
        /// Row label in the grid's template column; the export reads its text for the tfNumber
        /// column instead of the row value.
        /// </summary>
        protected System.Web.UI.WebControls.Label labNumber;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first request, so the choices a user makes stay in
            // place across postbacks.
            if (!IsPostBack)
            {
                BridProjectGrid();
                drpNdtType.DataTextField = "NDT_Code";
                drpNdtType.DataValueField = "NDT_Code";
                drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
                drpNdtType.DataBind();
                // FineUIPleaseSelect adds a placeholder item; BindGrid and the handlers treat the
                // selected value "null" as no choice.
                BLL.Funs.FineUIPleaseSelect(drpNdtType);
                // End date defaults to today and start date stays empty, so a ticked date box
                // first filters only by an upper bound.
                txtEndDate.Text = DateTime.Now.ToShortDateString();
                // drpState holds only the placeholder until a type is picked;
                // drpNdtType_SelectedIndexChanged fills it.
                BLL.Funs.FineUIPleaseSelect(drpState);
                // Show type "20" is the key FeedbackResultShowColumn saves under, so both pages
                // read and write the same record.
                Model.Sys_UserShowColumns columns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "20");
                if (columns != null)
                {
                    GetShowColumn(columns.Columns);
                }
            }
        }

        /// <summary>
        /// Column 0 is never touched; columns 1 to 28 are hidden, then each listed index is shown
        /// again. For "1,3,10" only columns 0, 1, 3 and 10 end up visible among 0 to 28. A null or
        /// empty string leaves the current layout as it is, and each entry must parse as an int
        /// index inside Grid1.Columns or Convert.ToInt32 or the indexer throws.
        /// </summary>
        private void GetShowColumn(string column)
        {
            if (!string.IsNullOrEmpty(column))
            {
                Grid1.Columns[1].Hidden = true;
                Grid1.Columns[2].Hidden = true;
                Grid1.Columns[3].Hidden = true;
                Grid1.Columns[4].Hidden = true;
                Grid1.Columns[5].Hidden = true;
                Grid1.Columns[6].Hidden = true;
                Grid1.Columns[7].Hidden = true;
                Grid1.Columns[8].Hidden = true;
                Grid1.Columns[9].Hidden = true;
                Grid1.Columns[10].Hidden = true;
                Grid1.Columns[11].Hidden = true;
                Grid1.Columns[12].Hidden = true;
                Grid1.Columns[13].Hidden = true;
                Grid1.Columns[14].Hidden = true;
                Grid1.Columns[15].Hidden = true;
                Grid1.Columns[16].Hidden = true;
                Grid1.Columns[17].Hidden = true;
                Grid1.Columns[18].Hidden = true;
                Grid1.Columns[19].Hidden = true;
                Grid1.Columns[20].Hidden = true;
                Grid1.Columns[21].Hidden = true;
                Grid1.Columns[22].Hidden = true;
                Grid1.Columns[23].Hidden = true;
                Grid1.Columns[24].Hidden = true;
                Grid1.Columns[25].Hidden = true;
                Grid1.Columns[26].Hidden = true;
                Grid1.Columns[27].Hidden = true;
                Grid1.Columns[28].Hidden = true;
                List<string> listStr = column.Split(',').ToList();
                foreach (var item in listStr)
                {
                    Grid1.Columns[Convert.ToInt32(item)].Hidden = false;
                }
            }
        }

        /// <summary>
        /// Fills the project picker with the current user's projects. No project is preselected, so
        /// the project filter starts empty.
        /// </summary>
        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
        }

        /// <summary>
        /// Sends every filter to the procedure, passing null for each unused one, then sets
        /// RecordCount and binds the current page. Each paging, sort and button handler calls it,
        /// so any change to the filter controls takes effect on the next event.
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(txtWeldingCode.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@weldingCode", txtWeldingCode.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@weldingCode", null));
            }
            if (string.IsNullOrEmpty(drpProject.Value))
            {
                listStr.Add(new SqlParameter("@projectId", null));
            }
            else
            {
                // Multiple selected projects are joined with a trailing comma: "A" and "B" give
                // "A,B,".
                string values = string.Empty;
                string[] array = drpProject.Values;
                foreach (string item in array)
                {
                    values = values + item + ",";
                }
                listStr.Add(new SqlParameter("@projectId", values));
            }
            // Both date pickers serve both ranges; the ticked box decides whether they feed the
            // trust pair or the feedback pair, and the other pair is sent as null. An empty picker
            // adds no parameter for that bound, and text that is not a date makes
            // Convert.ToDateTime throw.
            if (ckbTrustDate.Checked)
            {
                if (!string.IsNullOrEmpty(txtStartDate.Text))
                {
                    listStr.Add(new SqlParameter("@trustStartDate", Convert.ToDateTime(txtStartDate.Text)));
                }
                if (!string.IsNullOrEmpty(txtEndDate.Text))
                {
                    listStr.Add(new SqlParameter("@trustEndDate", Convert.ToDateTime(txtEndDate.Text)));
                }

                listStr.Add(new SqlParameter("@feedbackStartDate", null));
                listStr.Add(new SqlParameter("@feedbackEndDate", null));
            }
            if (ckbFeedbackDate.Checked)
            {
                if (!string.IsNullOrEmpty(txtStartDate.Text))
                {
                    listStr.Add(new SqlParameter("@feedbackStartDate", Convert.ToDateTime(txtStartDate.Text)));
                }
                if (!string.IsNullOrEmpty(txtEndDate.Text))
                {
                    listStr.Add(new SqlParameter("@feedbackEndDate", Convert.ToDateTime(txtEndDate.Text)));
                }

                listStr.Add(new SqlParameter("@trustStartDate", null));
                listStr.Add(new SqlParameter("@trustEndDate", null));
            }
            // Here the placeholder's "null" value is the only case treated as no NDT type.
            if (drpNdtType.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@ndtType", drpNdtType.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@ndtType", null));
            }

            // With neither box ticked, all four date parameters go as null, so the procedure gets
            // no date bound.
            if (!ckbFeedbackDate.Checked && !ckbTrustDate.Checked)
            {
                listStr.Add(new SqlParameter("@trustStartDate", null));
                listStr.Add(new SqlParameter("@trustEndDate", null));
                listStr.Add(new SqlParameter("@feedbackStartDate", null));
                listStr.Add(new SqlParameter("@feedbackEndDate", null));
            }

            SqlParameter[] parameter = listStr.ToArray();

            var table = BLL.SQLHelper.GetDataTableRunProc("PV_sp_FeedbackResultSelect", parameter);

            //状态
            if (drpNdtType.SelectedValue != "null" && drpState.SelectedValue != "null")
            {
                // Starts from all rows, so a type matching none of the checks below keeps the
                // whole table. The checks run in order and a later match replaces the earlier one.
                // Text containing "UT" filters UTTestResult only when it is exactly "UT"; other
                // text such as "PAUT" filters PAUTTestResult. The match uses the result's display
                // text, not its value.
                System.Data.DataRow[] row = table.Select();
                if (drpNdtType.SelectedText.Contains("RT"))
                {
                    row = table.Select("RTTestResult='" + drpState.SelectedItem.Text + "'");
                }
                if (drpNdtType.SelectedText.Contains("PT"))
                {
                    row = table.Select("PTTestResult='" + drpState.SelectedItem.Text + "'");
                }
                if (drpNdtType.SelectedText.Contains("MT"))
                {
                    row = table.Select("MTTestResult='" + drpState.SelectedItem.Text + "'");
                }
                if (drpNdtType.SelectedText.Contains("UT"))
                {
                    if (drpNdtType.SelectedText == "UT")
                    {
                        row = table.Select("UTTestResult='" + drpState.SelectedItem.Text + "'");
                    }
                    else
                    {
                        row = table.Select("PAUTTestResult='" + drpState.SelectedItem.Text + "'");
                    }
                }
                // Clone copies only the schema; ImportRow then copies the matched rows, so paging
                // works on the filtered set.
                System.Data.DataTable newTable = table.Clone();
                for (int j = 0; j < row.Length; j++)
                {
                    newTable.ImportRow(row[j]);
                }

                // RecordCount is set from the full filtered count before GetPagedDataTable cuts
                // out the current page, so the pager shows the total.
                Grid1.RecordCount = newTable.Rows.Count;
                var tb = GetPagedDataTable(Grid1, newTable);

                this.Grid1.DataSource = tb;
                this.Grid1.DataBind();
            }
            else
            {
                Grid1.RecordCount = table.Rows.Count;
                var tb = GetPagedDataTable(Grid1, table);
                Grid1.DataSource = tb;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// Picking a real type refills the result list and resets it to the placeholder. Picking
        /// the placeholder leaves the previous list in place.
        /// </summary>
        protected void drpNdtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpNdtType.SelectedValue != "null")
            {
                drpState.DataTextField = "Text";
                drpState.DataValueField = "Value";
                drpState.DataSource = BLL.DropListService.PvCheckStatesList();
                drpState.DataBind();
                BLL.Funs.FineUIPleaseSelect(drpState);
                drpState.SelectedValue = "null";
            }
        }

        /// <summary>
        /// Keeps the two date boxes exclusive, so only one pair of date bounds carries values.
        /// </summary>
        protected void ckbTrustDate_OnCheckedChanged(object sender, EventArgs e)
        {
            if (ckbTrustDate.Checked)
            {
                ckbFeedbackDate.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of ckbTrustDate_OnCheckedChanged for the feedback box.
        /// </summary>
        protected void ckbFeedbackDate_OnCheckedChanged(object sender, EventArgs e)
        {
            if (ckbFeedbackDate.Checked)
            {
                ckbTrustDate.Checked = false;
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
        /// Sorting re-runs the full query and rebinds through BindGrid.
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
        /// 显示隐藏列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectColumn_Click(object sender, EventArgs e)
        {
            // Opens the column picker page in Window1; on close, Window1_Close reapplies the
            // choice.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("FeedbackResultShowColumn.aspx", "显示列 - ")));
        }

        /// <summary>
        /// Rebinds, then reapplies the saved columns. If the picker deleted the record, columns is
        /// null and the current visibility stays.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();

            Model.Sys_UserShowColumns columns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "20");
            if (columns != null)
            {
                GetShowColumn(columns.Columns);
            }
        }

        /// <summary>
        /// Clears the response and writes the table HTML with an Excel content type. The name is
        /// URL-encoded as UTF-8 so its non-ASCII prefix survives, and Response.End stops the page
        /// so no page markup follows.
        /// </summary>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("反馈结果查询" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/vnd.ms-excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// Rebinds Grid1 as one page of up to 10000 filtered rows, then writes a header row and one
        /// row per grid row. Every column goes in, hidden ones included, and cell values are
        /// written as they are.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\"" + " border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
            // Page index 0 with size 10000 puts up to the first 10000 rows into grid.Rows for the
            // export.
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
                    // Values are read by column position, which lines up with the header cells
                    // written above.
                    string value = row.Values[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        // The row number column has no bound value, so its text is taken from the
                        // row's labNumber label.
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
