/*
 * Builds a printable release-and-recovery sheet for one project. On first load, Page_Load reads
 * projectId, startDate and endDate from the request, fills the project code and name labels,
 * queries Weld_View_ReleaseRecovery for that project and binds the rows to gvElectrodeRecovery.
 * The binding raises gvElectrodeRecovery_DataBound, which looks each grid row up again by the id
 * in its lblId label to set the two signature image URLs.
 */
using AspNet = System.Web.UI.WebControls;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using System.Collections.Generic;


namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class ReleaseRecoveryPrint : PageBase
    {
        #region 变量
        /// <summary>
        /// The rows of this request's project and dates; each load with a projectId fills it.
        /// </summary>
        List<Model.Weld_View_ReleaseRecovery> releaseRecoverys = new List<Model.Weld_View_ReleaseRecovery>();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string projectId = Request.Params["projectId"];
                string startDate = Request.Params["startDate"];
                string endDate = Request.Params["endDate"];
                // Without a projectId nothing is queried or bound, so the grid stays empty and the
                // project labels keep their markup values.
                if (!string.IsNullOrEmpty(projectId))
                {
                    Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                    if (project != null)
                    {
                        this.txtProjectCode.Text = project.ProjectCode;
                        this.txtProjectName.Text = project.ProjectName;
                    }

                    // The database query filters only by project and sorts by Years and Months
                    // ascending, then Dayt descending. The date filters below run in memory on
                    // this list, and Where keeps that order.
                    releaseRecoverys = BLL.Funs.DB.Weld_View_ReleaseRecovery.Where(x => x.ProjectId == projectId).OrderBy(x => x.Years).ThenBy(x => x.Months).ThenByDescending(x => x.Dayt).ToList();
                    if (!string.IsNullOrEmpty(startDate))
                    {
                        // Both bounds are inclusive. The date text is parsed again by
                        // Funs.GetNewDateTime for every row compared.
                        releaseRecoverys = releaseRecoverys.Where(x => x.UsingDate >= BLL.Funs.GetNewDateTime(startDate)).ToList();
                    }

                    if (!string.IsNullOrEmpty(endDate))
                    {
                        releaseRecoverys = releaseRecoverys.Where(x => x.UsingDate <= BLL.Funs.GetNewDateTime(endDate)).ToList();
                    }
                    this.gvElectrodeRecovery.DataSource = releaseRecoverys;
                    this.gvElectrodeRecovery.DataBind();
                }
            }
        }

        /// <summary>
        /// 绘制按钮栏图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvElectrodeRecovery_DataBound(object sender, EventArgs e)
        {
            int rows = this.gvElectrodeRecovery.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                Label lblId = (Label)this.gvElectrodeRecovery.Rows[i].FindControl("lblId");

                Image imgUsingMan = (Image)this.gvElectrodeRecovery.Rows[i].FindControl("imgUsingManUrl");
                Image imgStoreName = (Image)this.gvElectrodeRecovery.Rows[i].FindControl("imgStoreNameUrl");

                // Each grid row costs one more query: the view is searched for the row whose
                // UsingMatId equals the trimmed label text, and the first match is used.
                Model.Weld_View_ReleaseRecovery model = BLL.Funs.DB.Weld_View_ReleaseRecovery.Where(x => x.UsingMatId == lblId.Text.Trim()).FirstOrDefault();
                if (model != null)
                {
                    // An empty URL leaves the image control's existing ImageUrl in place rather
                    // than clearing it.
                    if (!string.IsNullOrEmpty(model.UsingManUrl))
                    {
                        imgUsingMan.ImageUrl = model.UsingManUrl;
                    }
                    if (!string.IsNullOrEmpty(model.StoreNameUrl))
                    {
                        imgStoreName.ImageUrl = model.StoreNameUrl;
                    }
                }
            }
        }
    }
}
