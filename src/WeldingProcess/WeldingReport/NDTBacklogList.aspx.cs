/*
 * Backlog report that reads View_NDTBacklogList through Funs.DB for the logged-in project. The
 * rows can be narrowed by installation and unit, and they are grouped by detection type with a
 * marker row before each group. When a type is chosen, only that group is built; otherwise each
 * type in Base_DetectionType that has rows gets its own group. All grid events call BindGrid,
 * which assembles the list in memory and binds it straight to Grid1. Export rebinds with a page
 * size of 10000 and writes an HTML table, prefixing hyphenated weld joint codes so Excel keeps
 * them as text.
 */
using BLL;
using FineUIPro;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class NDTBacklogList : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on first load so postbacks keep the chosen filters.
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                Base_UnitService.InitProjectUnitDropDownList(drpUnitId, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                Project_InstallationService.InitInstallationDropDownList(drpInstallationId, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect);
                // The detection-type list decides whether BindGrid builds one group or one group
                // per type.
                Base_DetectionTypeService.InitDetectionTypeDropDownList(drpNDEType, Resources.Lan.PleaseSelect, true, string.Empty);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The grid is cleared first, so a bind that finds no rows leaves it empty instead of
            // showing old rows.
            Grid1.DataSource = null;
            Grid1.DataBind();
            List<View_NDTBacklogList> lists = new List<View_NDTBacklogList>();
            // The query is deferred; each Count() and AddRange below runs it against the database
            // again.
            var query = from x in Funs.DB.View_NDTBacklogList where x.ProjectId == CurrUser.LoginProjectId select x;
            if (this.drpInstallationId.SelectedValue != Const._Null)
            {
                query = query.Where(x => x.InstallationId == drpInstallationId.SelectedValue);
            }
            if (this.drpUnitId.SelectedValue != Const._Null)
            {
                // The unit filter trims the selected value, while the installation filter uses its
                // value as is.
                query = query.Where(x => x.UnitId == this.drpUnitId.SelectedValue.Trim());
            }
            // Sets the base order inside each group: pipeline code, then weld joint code.
            query = query.OrderBy(x => x.PipelineCode).ThenBy(x => x.WeldJointCode);
            if (this.drpNDEType.SelectedValue != BLL.Const._Null)
            {
                // For a chosen type the matching rows are re-sorted by TrustBatchCode.
                var NDTRequestTypes = query.Where(x => x.DetectionTypeId == this.drpNDEType.SelectedValue).OrderBy(x => x.TrustBatchCode);
                if (NDTRequestTypes.Count() > 0)
                {
                    // The marker row sets only TrustBatchCode, as the label text plus the type's
                    // display text, and TrustBatchItemId "0". With 3 matching rows the list ends
                    // up with 4 entries, the marker first.
                    View_NDTBacklogList newNDTRequestType = new View_NDTBacklogList();
                    newNDTRequestType.TrustBatchCode = Resources.Lan.RequestMethod + ":" + this.drpNDEType.SelectedItem.Text;
                    newNDTRequestType.TrustBatchItemId = "0";
                    lists.Add(newNDTRequestType);
                    lists.AddRange(NDTRequestTypes);
                }
                // When no rows match, an empty list is bound.
                Grid1.DataSource = lists;
                Grid1.DataBind();
            }
            else
            {
                // Types are visited in the order the database returns them, which sets the order
                // of the groups.
                var ndtTypes = from x in Funs.DB.Base_DetectionType select x;
                if (query.Count() > 0 && ndtTypes.Count() > 0)
                {
                    foreach (var ndtTypeItem in ndtTypes)
                    {
                        // Rows of each type keep the pipeline and weld joint order set above.
                        var NDTRequestTypes = query.Where(x => x.DetectionTypeId == ndtTypeItem.DetectionTypeId);
                        if (NDTRequestTypes.Count() > 0)
                        {
                            View_NDTBacklogList newNDTRequestType = new View_NDTBacklogList();
                            newNDTRequestType.TrustBatchCode = Resources.Lan.RequestMethod + ":" + ndtTypeItem.DetectionTypeName;
                            newNDTRequestType.TrustBatchItemId = "0";
                            lists.Add(newNDTRequestType);
                            lists.AddRange(NDTRequestTypes);
                        }
                    }
                    // Binding happens only when both the query and the type table have rows;
                    // otherwise the grid stays cleared from the start of the method.
                    Grid1.DataSource = lists;
                    Grid1.DataBind();
                }
            }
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
            BindGrid();
        }

        /// <summary>
        /// 分页选择 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selector values must parse as integers; the new size applies in the rebind.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting rebinds with the current filters; no sort field is read here.
            BindGrid();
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
            BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string filename = Funs.GetNewFileName();
            // The file name is the localized title plus Funs.GetNewFileName, URL-encoded as UTF-8.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(Resources.Lan.NDTBacklogList + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Write(GetGridTableHtml(Grid1));
            // Ends the response so page markup does not follow the table.
            Response.End();
        }

        /// <summary>
        /// 输出Grid内容至Excel
        /// </summary>
        /// <param name="grid">Grid控件</param>
        /// <returns>Table的HTML</returns>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder strHtml = new StringBuilder();
            // Up to 10000 rows from index 0 are bound for the export, marker rows included.
            grid.PageSize = 10000;
            grid.PageIndex = 0;
            BindGrid();
            strHtml.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            strHtml.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            strHtml.Append("<tr>");
            foreach (GridColumn gc in grid.Columns)
            {
                strHtml.AppendFormat("<td>{0}</td>", gc.HeaderText);
            }

            strHtml.Append("</tr>");
            foreach (GridRow gr in grid.Rows)
            {
                strHtml.Append("<tr>");
                foreach (GridColumn gc1 in grid.Columns)
                {
                    var s1 = gr.Values[gc1.ColumnIndex].ToString();
                    string renderValue = string.Empty;
                    // Split('-').Length > 1 means the code contains a hyphen. The leading
                    // apostrophe makes Excel keep it as text, so "3-12" is written as "'3-12" and
                    // is not read as a date.
                    if (gc1.ColumnID == "WeldJointCode" && s1.Split('-').Length > 1)
                    {
                        renderValue = "'" + gr.Values[gc1.ColumnIndex].ToString();
                    }
                    else
                    {
                        renderValue = gr.Values[gc1.ColumnIndex].ToString();
                    }
                    // The tfNumber column overrides any value above with the text of the labNumber
                    // label in that row.
                    if (gc1.ColumnID == "tfNumber")
                    {
                        renderValue = (gr.FindControl("labNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    strHtml.AppendFormat("<td>{0}</td>", renderValue);
                }
                strHtml.Append("</tr>");
            }
            strHtml.Append("</table>");
            return strHtml.ToString();
        }
        #endregion
    }
}
