/*
 * Lists the projects the project service returns for the current user with argument "2", filtered
 * by an optional project code, and opens the project chosen from a row. Unlike the paged project
 * page, the whole filtered list is bound at once.
 */
using System;
using System.Linq;
using BLL;
using FineUIPro;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common
{
    public partial class mainYlrqServer : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindProject();

            }
        }
        #endregion

        #region 绑定项目
        private void BindProject()
        {
            var query = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text))
            {
                // Whitespace-only input passes the emptiness check, trims to an empty string and
                // so matches every project.
                query = query.Where(e => e.ProjectCode.Contains(this.txtProjectCode.Text.Trim())).ToList();
            }
            // No paging or record count is set here; every matching project is bound in one pass.
            GridProject.DataSource = query;
            GridProject.DataBind();
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            this.BindProject();
        }

        protected void GridProject_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "project")
            {
                // The first data key of the row is the project id; if it is empty, the else branch
                // opens menuModule=4 with an empty projectId.
                string id = GridProject.DataKeys[e.RowIndex][0].ToString();
                if (!string.IsNullOrEmpty(id))
                {
                    PageBase.ZXRefresh(this.ResolveUrl("~/default.aspx?ispop=1&menuModule=5&projectId=" + id));
                }
                else
                {
                    PageBase.ZXRefresh(this.ResolveUrl("~/default.aspx?ispop=1&menuModule=4&projectId=" + id));
                }
            }

        }
        #endregion
    }
}
