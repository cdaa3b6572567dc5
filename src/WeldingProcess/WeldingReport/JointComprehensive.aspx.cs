/*
 * Shows the joint comprehensive report for the logged-in project as a paged grid, filtered only by
 * work area and an optional pipeline code. It also writes the full result out as an HTML table
 * named .xls. Every grid action and the export call BindGrid, which runs
 * sp_rpt_JointComprehensive, records the full row count and binds the table that GetPagedDataTable
 * returns. ConvertIsHotProess and Convertif_dk turn stored flags into localized Yes or No text.
 * The export reads three columns from labels in each row instead of from raw values.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Text;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public class JointComprehensive : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Grid Grid1;
        protected Toolbar Toolbar1;
        protected DropDownList drpWorkAreaId;
        protected TextBox txtPipelineCode;
        protected ToolbarFill ToolbarFill1;
        protected Button BtnAnalyse;
        protected Button btnOut;
        protected System.Web.UI.WebControls.Label labNumber;
        protected System.Web.UI.WebControls.Label lblIsHotProess;
        protected System.Web.UI.WebControls.Label lblif_dk;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Copies the grid's page size into the selector so both show the same value before
                // any change.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The unit argument is an empty string because this page has no unit dropdown, so
                // the work area list is not narrowed by unit.
                BLL.Project_WorkAreaService.InitWorkAreaDropDownList(drpWorkAreaId, true, this.CurrUser.LoginProjectId, string.Empty, string.Empty, string.Empty, Resources.Lan.PleaseSelect);
            }
        }

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@projectId", this.CurrUser.LoginProjectId));
            // "null" is the please-select value. The parameter is then added with a null value;
            // otherwise the chosen work area id is sent.
            if (this.drpWorkAreaId.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@workAreaId", this.drpWorkAreaId.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@workAreaId", null));
            }
            // The pipeline code is sent trimmed, and only when non-blank; otherwise the parameter
            // is not added at all.
            if (!string.IsNullOrEmpty(this.txtPipelineCode.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@pipelineCode", this.txtPipelineCode.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // All matching rows come back. Counting them here, before paging, gives the pager its
            // total, so 101 rows at page size 50 shows 3 pages.
            DataTable tb = SQLHelper.GetDataTableRunProc("sp_rpt_JointComprehensive", parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable ftb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = ftb;
            Grid1.DataBind();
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
            // Each page change repeats the full stored procedure call and rebinds.
            this.BindGrid();
        }
        #endregion

        #region 分页条数
        /// <summary>
        /// 分页条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value must parse as an integer. The new size applies from the rebind
            // that follows.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 导出数据
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            // Clears buffered content so the download contains only the table.
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is the localized report name plus a generated name, URL-encoded as
            // UTF-8, with an .xls extension for an HTML body.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.JointComprehensive + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            //调用导出方法
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so nothing from the normal page render follows the table.
            Response.End();
        }

        /// <summary>
        /// 导出方法
        /// </summary>
        /// <param name="grid"></param>
        private string GetGridTableHtml(Grid grid)
        {
            // Uses a page size of 100000 at page index 0 so a single rebind loads that many rows
            // for export, ten times the limit used by the other report pages.
            StringBuilder strHtml = new StringBuilder();
            //绑定表格
            grid.PageSize = 100000;
            grid.PageIndex = 0;
            this.BindGrid();
            strHtml.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            //拼接Html
            strHtml.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            //拼接表头
            strHtml.Append(@"<tr>");
            // Header cells follow grid column order, and each row below writes its cells in the
            // same order.
            foreach (GridColumn column in grid.Columns)
            {
                strHtml.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            strHtml.Append(@"</tr>");
            //拼接内容行
            foreach (GridRow row in grid.Rows)
            {
                strHtml.Append(@"<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // The raw value is taken from the row's value array at the column's index. The
                    // three checks below replace it with label text for their columns.
                    string html = ((object[])row.Values)[column.ColumnIndex].ToString();
                    if (column.ColumnID == "tfNumber")
                    {
                        System.Web.UI.WebControls.Label labType = row.FindControl("labNumber") as System.Web.UI.WebControls.Label;
                        html = labType.Text;
                    }
                    // The heat-treatment column takes its text from the row's lblIsHotProess
                    // label, not from the stored value.
                    if (column.ColumnID == "tfIsHotProess")
                    {
                        System.Web.UI.WebControls.Label labType = row.FindControl("lblIsHotProess") as System.Web.UI.WebControls.Label;
                        html = labType.Text;
                    }
                    // The tfif_dk column likewise takes its text from the row's lblif_dk label.
                    if (column.ColumnID == "tfif_dk")
                    {
                        System.Web.UI.WebControls.Label labType = row.FindControl("lblif_dk") as System.Web.UI.WebControls.Label;
                        html = labType.Text;
                    }
                    strHtml.AppendFormat(@"<td>{0}</td>", html);
                }
                strHtml.Append(@"</tr>");
            }
            strHtml.Append(@"</table>");
            //返回客户端
            return strHtml.ToString();
        }

        /// <summary>
        /// 转换是否需热处理
        /// </summary>
        /// <param name="isHotProess"></param>
        /// <returns></returns>
        protected string ConvertIsHotProess(object isHotProess)
        {
            // A null input returns null. Any other value is compared through ToString, so a
            // boolean true gives "True" and yields Yes, while "False" or any other text yields No.
            if (isHotProess != null)
            {
                if (isHotProess.ToString() == "True")
                {
                    return Resources.Lan.Yes;
                }
                else
                {
                    return Resources.Lan.No;
                }
            }
            // Only a null argument reaches this line.
            return null;
        }

        /// <summary>
        /// 转换if_dk标记
        /// </summary>
        /// <param name="if_dk"></param>
        /// <returns></returns>
        protected string Convertif_dk(object if_dk)
        {
            // Returns null for null input. Otherwise only a value whose text is exactly "1" counts
            // as Yes, so 0, 2 or "true" all give No.
            if (if_dk != null)
            {
                if (if_dk.ToString() == "1")
                {
                    return Resources.Lan.Yes;
                }
                else
                {
                    return Resources.Lan.No;
                }
            }
            return null;
        }
        #endregion
    }
}
