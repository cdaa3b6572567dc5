/*
 * Shows a project's organization chart. On first load the ProjectId query parameter selects the
 * project, and the labels are filled with HTML fragments that name its managers next to fixed role
 * headings. Three buttons each look up the project's units of one type, "1", "2" or "3". Each one
 * either redirects to OrganizationParticular.aspx with that unitType or registers a browser alert
 * saying no unit of that type exists.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web.common.BaseInfo
{
    public class OrganizationChart : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        protected System.Web.UI.WebControls.Button btnOrganization1;
        protected System.Web.UI.WebControls.Label lblProject;
        protected System.Web.UI.WebControls.Button btnOrganization2;
        protected System.Web.UI.WebControls.Label lblSecurePrincipal;
        protected System.Web.UI.WebControls.Label lblPrincipal;
        protected System.Web.UI.WebControls.Label lblCN;
        protected System.Web.UI.WebControls.Button btnOrganization3;
        protected System.Web.UI.WebControls.Label lblMaterialPrincipal;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // With no ProjectId, or an unknown one, the labels keep whatever the markup gave
                // them.
                string projectId = Request.Params["ProjectId"];
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                if (project != null)
                {
                    // Label text is written as HTML so the <br> tags break lines. The project
                    // fields are HTML-encoded so their characters display as text instead of being
                    // read as markup.
                    this.lblProject.Text = "<br>项目经理：" + HttpUtility.HtmlEncode(project.ProjectPrincipal) + "<br><br>项目副经理：" + HttpUtility.HtmlEncode(project.ProjectManager);
                    this.lblSecurePrincipal.Text = "<br>项目HSE经理：" + HttpUtility.HtmlEncode(project.SecurePrincipal);
                    // These headings carry no names from the project record.
                    this.lblPrincipal.Text = "<br>控制经理： <br><br>控制副经理：<br><br>设计经理：<br><br>采购经理：<br><br>开车经理：<br><br>行政经理：<br><br>财务经理：";
                    this.lblCN.Text = "<br>施工经理：<br><br>施工副经理：";
                    this.lblMaterialPrincipal.Text = "<br>现场HSE经理：";
                }
            }
        }
        #endregion

        #region 业主单位组织
        /// <summary>
        /// 业主单位组织
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOrganization1_Click(object sender, EventArgs e)
        {
            // Looks up the project's units of type "1". If any exist, the browser is redirected
            // with unitType=1; otherwise an alert script is registered under the key "_alert" and
            // the page stays.
            string projectId = Request.Params["ProjectId"];
            List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(projectId, "1");
            if (units.Count > 0)
            {
                // Response.Redirect ends the current response, so nothing after it runs.
                Response.Redirect("OrganizationParticular.aspx?unitType=1");
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('业主类型的单位不存在！');", true);
            }
        }
        #endregion
        
        #region 监理单位组织
        /// <summary>
        /// 监理单位组织
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOrganization2_Click(object sender, EventArgs e)
        {
            // Same flow as btnOrganization1_Click, with unit type "2" and its own alert text.
            string projectId = Request.Params["ProjectId"];
            List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(projectId, "2");
            if (units.Count > 0)
            {
                Response.Redirect("OrganizationParticular.aspx?unitType=2");
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('监理类型的单位不存在！');", true);
            }
        }
        #endregion

        #region 分包方组织
        /// <summary>
        /// 分包方单位组织
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOrganization3_Click(object sender, EventArgs e)
        {
            // Same flow as btnOrganization1_Click, with unit type "3" and its own alert text.
            string projectId = Request.Params["ProjectId"];
            List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(projectId, "3");
            if (units.Count > 0)
            {
                Response.Redirect("OrganizationParticular.aspx?unitType=3");
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('分包方类型的单位不存在！');", true);
            }
        }
        #endregion
    }
}
