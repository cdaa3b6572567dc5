/*
 * Runs HJGL_sp_StatisticsSampleTable with filters from the project, welded-state, NDT-type and
 * result-state dropdowns, the ISO number box and the hot-press checkbox, then shows one page of
 * the result in Grid1. Paging, page-size changes, sorting and the analyse button all rerun the
 * whole procedure through BindGrid before paging in memory. The result-state dropdown gets its
 * items only after an NDT type is chosen. Export rebinds with a very large page size and writes
 * the grid as an HTML table served as an .xls download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BLL;
using System.Data.SqlClient;
using System.Data;

namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class StatisticsSampleTable : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's initial page size.
                ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                #region DropDownList
                this.drpProject.DataTextField = "ProjectCode";
                this.drpProject.DataValueField = "ProjectId";
                this.drpProject.DataSource = BLL.Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProject.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProject);
                // Preselects the user's login project and welded state "1", so the first query is
                // already narrowed.
                this.drpProject.SelectedValue = this.CurrUser.LoginProjectId;
                this.drpWelded.DataTextField = "Text";
                this.drpWelded.DataValueField = "Value";
                this.drpWelded.DataSource = BLL.DropListService.WeldedStatesList();
                this.drpWelded.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpWelded);
                this.drpWelded.SelectedValue = "1";
                // NDT types show NDT_Code and carry NDT_ID as the value, but BindGrid sends the
                // code text.
                this.drpNdtType.DataTextField = "NDT_Code";
                this.drpNdtType.DataValueField = "NDT_ID";
                this.drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList(); ;
                this.drpNdtType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpNdtType);
                this.drpNdtType.DataTextField = "NDT_Code";
                this.drpNdtType.DataValueField = "NDT_ID";
                this.drpNdtType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList(); ;
                this.drpNdtType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpNdtType);
                // drpState has no item list of its own here; its items are bound in
                // drpNdtType_SelectedIndexChanged.
                BLL.Funs.FineUIPleaseSelect(this.drpState);
                #endregion
            }
        }
        #endregion

        #region 绑定表格数据
        /// <summary>
        /// 绑定表格数据
        /// </summary>
        private void BindGrid()
        {
            // Every filter parameter is always added, using null when unset, so the procedure
            // receives the same parameter set on every call.
            List<SqlParameter> parameter = new List<SqlParameter>();
            if (this.drpProject.SelectedValue != "null" && this.drpProject.SelectedValue != null)
            {
                parameter.Add(new SqlParameter("@projectId", drpProject.SelectedValue));
            }
            else
            {
                parameter.Add(new SqlParameter("@projectId", null));
            }
            if (!string.IsNullOrEmpty(this.txtIsoNo.Text.Trim()))
            {
                parameter.Add(new SqlParameter("@iso_isoNo", this.txtIsoNo.Text.Trim()));
            }
            else
            {
                parameter.Add(new SqlParameter("@iso_isoNo", null));
            }
            if (this.ckbHotPress.Checked)
            {
                // Only a checked box sends true; unchecked sends null rather than false.
                parameter.Add(new SqlParameter("@isHotPress", true));
            }
            else
            {
                parameter.Add(new SqlParameter("@isHotPress", null));
            }
            if (this.drpWelded.SelectedValue != "null" && this.drpWelded.SelectedValue != null)
            {
                parameter.Add(new SqlParameter("@Welded", drpWelded.SelectedValue));
            }
            else
            {
                parameter.Add(new SqlParameter("@Welded", null));
            }
            if (this.drpNdtType.SelectedValue != "null" && this.drpNdtType.SelectedValue != null)
            {
                // Sends the displayed NDT code (SelectedText) instead of the NDT_ID value; the
                // result state below is sent as text in the same way.
                parameter.Add(new SqlParameter("@ndtType", drpNdtType.SelectedText));
            }
            else
            {
                parameter.Add(new SqlParameter("@ndtType", null));
            }
            if (this.drpState.SelectedValue != "null" && this.drpState.SelectedValue != null)
            {
                parameter.Add(new SqlParameter("@ndtResult", drpState.SelectedText));
            }
            else
            {
                parameter.Add(new SqlParameter("@ndtResult", null));
            }
            SqlParameter[] parameters = parameter.ToArray();

            DataTable dt = SQLHelper.GetDataTableRunProc("HJGL_sp_StatisticsSampleTable", parameters);
            // RecordCount is the full row count; GetPagedDataTable then cuts out the page at the
            // grid's current page index and size.
            this.Grid1.RecordCount = dt.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, dt);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        protected void drpNdtType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a real NDT type rebinds the result-state list and clears its selection, so
            // a state picked for a previous type is not carried over.
            if (this.drpNdtType.SelectedValue != "null")
            {
                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                this.drpState.DataSource = BLL.DropListService.CheckStatesList(); ;
                this.drpState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpState);
                this.drpState.SelectedValue = "null"; 
            }
        }

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size takes effect on the immediate rebind; the dropdown values must parse as
            // integers.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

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

        #region 分析
        /// <summary>
        /// 分析
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 导出
        protected void btnOut_Click(object sender, EventArgs e)
        {
            this.BindGrid();
            Response.ClearContent();
            string fileName = BLL.Funs.GetNewFileName();
            // The file name is URL-encoded as UTF-8 so its Chinese prefix survives the header; the
            // body is an HTML table that Excel opens from the .xls name.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("综合数据查询" + fileName, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Response.End stops normal page rendering, so only the table markup is sent.
            Response.End();
        }
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder strHtml = new StringBuilder();
            // The meta tag declares UTF-8 so Excel decodes the Chinese text correctly.
            strHtml.Append(@"<meta http-equiv=""content-type"" content=""application/excel; charset=UTF-8""/>");
            strHtml.Append(@"<table cellspacing=""0"" rules=""all"" border=""1"" style=""border-collapse:collapse;"">");
            // 表头
            strHtml.Append(@"<tr>");
            // Raising the page size to 50000 and rebinding puts up to 50000 rows on the current
            // page; only rows on that page are written.
            Grid1.PageSize = 50000;
            this.BindGrid();

            // Header cells follow the grid's column order, which the body loop reuses so headers
            // and values line up.
            foreach (GridColumn column in grid.Columns)
            {
                strHtml.AppendFormat(@"<td>{0}</td>", column.HeaderText);
            }
            strHtml.Append(@"</tr>");
            // 表体数据
            foreach (GridRow row in grid.Rows)
            {
                strHtml.Append(@"<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    #region 内容
                    // Each cell is read from the row's Values array at the column's ColumnIndex
                    // and written without further formatting.
                    string html = ((object[])row.Values)[column.ColumnIndex].ToString();
                    strHtml.AppendFormat(@"<td>{0}</td>", html);
                }
                #endregion

                strHtml.Append(@"</tr>");
            }
            strHtml.Append(@"</table>");
            return strHtml.ToString();
        }
        #endregion
    }
}
