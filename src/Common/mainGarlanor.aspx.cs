/*
 * Shows the user's projects in a searchable, paged grid, and for a chosen project a list of
 * inspection batches, split by whether report feedback exists, that can be exported to Excel.
 * Project search, page-size and page-index events all rebuild the project grid through
 * BindProject, which rereads the list and applies the code and name filters on every call. Batch
 * search, sorting and closing Window1 all rebuild the batch grid through BindBatch, which reads
 * drpProject and cbIsReportFeedback each time. Clicking a project row reloads the default page for
 * that project.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace FineUIPro.Web.common
{
    public partial class mainGarlanor : PageBase
    {

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                // This is the same call with the same arguments that BindProject makes, so the
                // drop-down offers the projects of the unfiltered grid.
                this.drpProject.DataSource = BLL.Base_ProjectService.GetOnProjectListByUser(this.CurrUser.UserId, "1");
                this.drpProject.DataBind();
            }
        }

        //加载项目List
        private void BindProject()
        {
            var getList = BLL.Base_ProjectService.GetOnProjectListByUser(this.CurrUser.UserId, "1");
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // Filters are substring matches on trimmed text and they stack, so filling both
                // boxes keeps only projects that match both. A box holding only spaces passes the
                // emptiness check but trims to an empty string, which every value contains, so it
                // filters nothing.
                getList = getList.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtProjectName.Text))
            {
                getList = getList.Where(e => e.ProjectName.Contains(this.txtProjectName.Text.Trim())).ToList();
            }

            // RecordCount is set from the whole filtered list before GetPagedDataTable is handed
            // the grid, so the pager counts every match rather than only the rows of one page.
            this.GridProject.RecordCount = getList.Count();
            var table = this.GetPagedDataTable(GridProject, getList);
            this.GridProject.DataSource = table;
            GridProject.DataBind();
        }
        #endregion

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new page size takes effect at once because the grid is rebound straight after it
            // is set.
            this.GridProject.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindProject();
        }

        protected void GridProject_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.GridProject.PageIndex = e.NewPageIndex;
            BindProject();

        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            BindProject();
        }

        #region 加载报告编辑通知单
        protected void btnSelect2_Click(object sender, EventArgs e)
        {
            BindBatch();
        }

        private void BindBatch()
        {
            // The inner query takes each batch once that has a detail row whose ISO belongs to the
            // selected project and that has at least one HJGL_CH_Trust row. The outer joins add
            // the batch code, joint type name, NDT rate name and project code, and sort the result
            // by AskCompleteDate, newest first.
            string sql = @"select project.ProjectCode, v.BatchId,batch.BatchCode,ty.JOTY_Name,rate.NDTR_Name,
                                     batch.SubmitAskDate, batch.AskCompleteDate,
                                   
                                     (select ReportFeedback from dbo.HJGL_BO_Batch d 
                                     where d.BatchId=v.BatchId) as ReportFeedback
                                from 
                                    (select distinct detail.BatchId from dbo.HJGL_BO_BatchDetail detail 
                                            left join dbo.HJGL_PW_IsoInfo iso on detail.ISO_ID=iso.ISO_ID
                                            WHERE iso.ProjectId=@ProjectId and (select count(*) from HJGL_CH_Trust t where t.BatchId=detail.BatchId)>0) as v
                                     left join dbo.HJGL_BO_Batch batch on batch.BatchId=v.BatchId
                                     LEFT JOIN dbo.HJGL_BS_JointType ty ON ty.JOTY_ID = batch.JOTY_ID
                                     LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = batch.NDTR_ID
                                     left join dbo.Base_Project project on project.ProjectId=batch.ProjectId
                                     order by batch.AskCompleteDate desc";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.drpProject.SelectedValue));
            SqlParameter[] parameter = listStr.ToArray();

            DataTable table = BLL.SQLHelper.GetDataTableRunText(sql, parameter);

            // Copy followed by Rows.Clear leaves an empty table with the same columns, so
            // ImportRow can add the rows that pass the filter.
            DataTable newTable = new DataTable();
            newTable = table.Copy();
            newTable.Rows.Clear();
            // When checked, only batches with non-empty ReportFeedback are kept. When unchecked,
            // only batches whose ReportFeedback is empty or DBNull are kept, because DBNull
            // converts to an empty string.
            if (this.cbIsReportFeedback.Checked)
            {
                foreach (DataRow dr in table.Rows)
                {
                    if (!string.IsNullOrEmpty(dr["ReportFeedback"].ToString()))
                    {
                        newTable.ImportRow(dr);
                    }
                }
            }
            else
            {
                foreach (DataRow dr in table.Rows)
                {
                    if (string.IsNullOrEmpty(dr["ReportFeedback"].ToString()))
                    {
                        newTable.ImportRow(dr);
                    }
                }
            }

            this.GridBatch.DataSource = newTable;
            this.GridBatch.DataBind();
        }

        protected void GridBatch_Sort(object sender, GridSortEventArgs e)
        {
            // Rebinds the batch grid through BindBatch with the current project and feedback
            // filter.
            BindBatch();
        }
        #endregion

        //row command
        protected void GridProject_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Other command names are ignored. The row's first data key is the project id. A
            // non-empty id opens the default page with menuModule=3, and an empty one with
            // menuModule=2.
            if (e.CommandName == "project")
            {
                object[] keys = this.GridProject.DataKeys[e.RowIndex];
                string projectId = keys[0].ToString();
                if (!string.IsNullOrEmpty(projectId))
                {
                    ZXRefresh(ResolveUrl("~/default.aspx?ispop=1&menuModule=3&projectId=" + projectId));
                }
                else
                {
                    ZXRefresh(ResolveUrl("~/default.aspx?ispop=1&menuModule=2&projectId=" + projectId));
                }
            }
        }

        #region 导出Excel
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // Only the Chinese prefix plus the generated name is URL-encoded as UTF-8. The ".xls"
            // extension is appended after encoding.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("检测报告编辑提示及反馈" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            this.GridBatch.PageSize = 10000;
            Response.Write(GetGridTableHtml(GridBatch));
            // Ending the response here stops the rest of the page lifecycle, so the body holds
            // only the table HTML.
            Response.End();
        }

        /// <summary>
        /// Builds an HTML table that Excel can open. A header row comes from each column's
        /// HeaderText, then one row per grid row, with cell text taken from row.Values at the
        /// column's index.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            sb.Append("<tr>");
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
                    string html = row.Values[column.ColumnIndex].ToString();
                    // AskCompleteDate is rewritten as yyyy-MM-dd. A value that GetNewDateTime
                    // cannot turn into a date becomes an empty cell.
                    if (column.ColumnID == "AskCompleteDate")
                    {
                        DateTime? getTime = BLL.Funs.GetNewDateTime(html);
                        if (getTime.HasValue)
                        {
                            html = string.Format("{0:yyyy-MM-dd}", getTime);
                        }
                        else
                        {
                            html = string.Empty;
                        }
                    }
                    // The mso number format "@" makes Excel treat each cell as text, so values
                    // such as codes keep leading zeros instead of being converted to numbers.
                    sb.AppendFormat("<td style='vnd.ms-excel.numberformat:@;width:140px;'>{0}</td>", html);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing Window1 refreshes the batch list so any changes made in the window appear.
            BindBatch();
        }
        #endregion
    }
}
