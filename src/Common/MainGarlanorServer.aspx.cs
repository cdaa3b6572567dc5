/*
 * Shows the current user's projects in a paged grid, filtered by optional code and name, and opens
 * a project picked from a row. The first load, search, page-size change and page change all end in
 * BindProject. BindProject rebuilds the full list, filters it in memory and binds only the current
 * page, so grid settings must be changed before it runs.
 */
using System;
using System.Linq;
using BLL;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common
{
    public partial class MainGarlanorServer : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Sets the selector to the grid's own page size on first load, so the two agree
                // before the first bind.
                ddlPageSize.SelectedValue = GridProject.PageSize.ToString();
                this.BindProject();
            }
        }
        private void BindProject()
        {
            var query = BLL.Base_ProjectService.GetOnProjectListByUser(this.CurrUser.UserId, "1");
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // The emptiness check uses the untrimmed text, so a box holding only spaces passes
                // it; the trimmed value is then empty, and Contains of an empty string matches
                // every project.
                query = query.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.txtProjectName.Text))
            {
                query = query.Where(e => e.ProjectName.Contains(this.txtProjectName.Text.Trim())).ToList();
            }
            // RecordCount is the full filtered count, taken before the page slice, so the pager
            // can offer every page; for example, 45 matches at size 20 give three pages.
            GridProject.RecordCount = query.Count();
            var table = this.GetPagedDataTable(GridProject, query);
            GridProject.DataSource = table;
            GridProject.DataBind();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridProject.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindProject();
        }

        protected void GridProject_PageIndexChange(object sender, GridPageEventArgs e)
        {
            GridProject.PageIndex = e.NewPageIndex;
            this.BindProject();
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            this.BindProject();
        }

        protected void GridProject_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "project")
            {
                // The first data key of the clicked row is its project id; an empty key takes the
                // other branch with menuModule=2 and nothing after projectId=.
                string id = GridProject.DataKeys[e.RowIndex][0].ToString();
                if (!string.IsNullOrEmpty(id))
                {
                    PageBase.ZXRefresh(this.ResolveUrl("~/default.aspx?ispop=1&menuModule=3&projectId=" + id));
                }
                else
                {
                    PageBase.ZXRefresh(this.ResolveUrl("~/default.aspx?ispop=1&menuModule=2&projectId=" + id));
                }
            }

        }
    }
}
