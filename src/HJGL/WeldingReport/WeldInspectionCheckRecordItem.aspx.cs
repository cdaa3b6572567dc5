/*
 * Shows the joints behind one check record chosen on the list page. The record is identified by
 * project, detection rate, check date and joint type group, which are taken from the query string
 * and kept in view state. BindGrid passes those values, plus any pipelines chosen in the
 * drop-down, to a stored procedure and pages the result. Both print buttons build the same
 * pipe-separated strings from that state and open the shared report print page in a window; they
 * differ only in the report id they pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class WeldInspectionCheckRecordItem : PageBase
    {
        #region 变量定义
        /// <summary>
        /// 施工号
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Each of these view-state properties returns null until the first load copies the
                // matching query-string value in, and later postbacks read the stored value back.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 探伤比例ID
        /// </summary>
        public string NDTR_ID
        {
            get
            {
                return (string)ViewState["NDTR_ID"];
            }
            set
            {
                ViewState["NDTR_ID"] = value;
            }
        }

        /// <summary>
        /// 焊缝类型
        /// </summary>
        public string JOTY_Group
        {
            get
            {
                return (string)ViewState["JOTY_Group"];
            }
            set
            {
                ViewState["JOTY_Group"] = value;
            }
        }

        /// <summary>
        /// 合格证完工日期
        /// </summary>
        public string VICheckDate
        {
            get
            {
                // The date is kept as the raw text from the URL and is only parsed where it is
                // used.
                return (string)ViewState["VICheckDate"];
            }
            set
            {
                ViewState["VICheckDate"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载: the project, detection rate, check date and joint type group of the record, as the list opens it; the
        /// pipelines of its joints to choose from.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.ProjectId = Request.Params["projectId"];
                this.NDTR_ID = Request.Params["ndtrId"];
                this.VICheckDate = Request.Params["vICheckDate"];
                this.JOTY_Group = Request.Params["jotyGroup"];
                this.drpIsoId.DataTextField = "ISO_IsoNo";
                this.drpIsoId.DataValueField = "ISO_ID";
                // The choices are every iso record belonging to the project, sorted by iso number.
                this.drpIsoId.DataSource = (from x in Funs.DB.HJGL_PW_IsoInfo where x.ProjectId == this.ProjectId orderby x.ISO_IsoNo select x).ToList();
                this.drpIsoId.DataBind();
                // BindGrid runs last because it reads the view-state values and the pipeline list
                // set above.
                this.BindGrid();
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // A parameter is added only when its value is set, so a missing value sends no
            // parameter to the stored procedure at all.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.ProjectId))
            {
                listStr.Add(new SqlParameter("@ProjectId", this.ProjectId));
            }
            if (!string.IsNullOrEmpty(this.VICheckDate))
            {
                // The check date is parsed and then sent as a short date string formatted by the
                // current culture, not as a DateTime value.
                listStr.Add(new SqlParameter("@VICheckDate", Convert.ToDateTime(this.VICheckDate).ToShortDateString()));
            }
            if (!string.IsNullOrEmpty(this.NDTR_ID))
            {
                listStr.Add(new SqlParameter("@NDTR_ID", this.NDTR_ID));
            }
            if (!string.IsNullOrEmpty(this.JOTY_Group))
            {
                listStr.Add(new SqlParameter("@JOTY_Group", this.JOTY_Group));
            }
            if (!string.IsNullOrEmpty(this.drpIsoId.SelectedValue))
            {
                string isoIds = string.Empty;
                foreach (string item in this.drpIsoId.SelectedValueArray)
                {
                    // Ticked pipeline ids are joined into one comma list. Two ticks give "a,b,",
                    // which is trimmed at the last comma to "a,b", and the whole list goes in a
                    // single parameter.
                    isoIds += item + ",";
                }
                if (!string.IsNullOrEmpty(isoIds))
                {
                    isoIds = isoIds.Substring(0, isoIds.LastIndexOf(","));
                }
                listStr.Add(new SqlParameter("@ISO_ID", isoIds));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_WeldInspectionCheckRecord", parameter);
            // The record count covers every row the procedure returned, taken before the grid
            // filters and pages the table.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序、分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is set on the grid before rebinding so the paging step uses it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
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

        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Any change routed here reloads the grid with the current view-state values and
            // pipeline selection.
            this.BindGrid();
        }

        #region 打印
        /// <summary>
        /// 打印(JS)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            string projectName = string.Empty;
            string isoId = string.Empty;
            string replaceParameter = string.Empty;
            string varStr = string.Empty;
            string ndtRate = string.Empty;
            string cHECKDATE = string.Empty;
            // The project id is required; without it a warning is shown and no report opens. The
            // rate name and check date are optional and stay empty when not set.
            if (!string.IsNullOrEmpty(this.ProjectId))
            {
                var projectInfo = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (projectInfo != null)
                {
                    projectName = projectInfo.ProjectName;
                }
            }
            else
            {
                Alert.ShowInTop("请选择施工号！", MessageBoxIcon.Warning);
                return;
            }
            if (!string.IsNullOrEmpty(this.NDTR_ID))
            {
                var nTDRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(this.NDTR_ID);
                if (nTDRate != null)
                {
                    ndtRate = nTDRate.NDTR_Name;
                }
            }
            if (!string.IsNullOrEmpty(this.VICheckDate))
            {
                cHECKDATE = Convert.ToDateTime(this.VICheckDate).ToShortDateString();
            }
            // With no pipeline ticked, the literal "NULL" is sent in place of the id list;
            // otherwise the ids are joined and trimmed as in BindGrid.
            if (this.drpIsoId.SelectedValueArray.Count() > 0)
            {
                foreach (string item in this.drpIsoId.SelectedValueArray)
                {
                    isoId += item + ",";
                }
                if (!string.IsNullOrEmpty(isoId))
                {
                    isoId = isoId.Substring(0, isoId.LastIndexOf(','));
                }
            }
            else
            {
                isoId = "NULL";
            }
            // Five pipe-separated fields in fixed order: project id, pipeline ids, check date,
            // rate id and joint type group. Slashes in the short date become hyphens.
            replaceParameter = this.ProjectId + "|" + isoId + "|" + cHECKDATE.Replace("/", "-") + "|" + this.NDTR_ID + "|" + this.JOTY_Group;
            // Carries the project name, the record count from the last bind, the check date twice
            // and the rate name. Remaining slashes, such as any in the project name, become commas
            // before the whole string is escaped for the URL.
            varStr = projectName + "|" + Grid1.RecordCount.ToString() + "|" + cHECKDATE.Replace("/", "-") + "|" + cHECKDATE.Replace("/", "-") + "|" + ndtRate;
            varStr = Microsoft.JScript.GlobalObject.escape(varStr.Replace("/", ","));
            // Opens the report print page in a pop-up window with report id 22 and both built
            // strings.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "22", replaceParameter, varStr)));
        }

        /// <summary>
        /// 打印(RDLC)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrintNew_Click(object sender, EventArgs e)
        {
            string projectName = string.Empty;
            string isoId = string.Empty;
            string replaceParameter = string.Empty;
            string varStr = string.Empty;
            string ndtRate = string.Empty;
            string cHECKDATE = string.Empty;
            // Repeats the JS print steps and checks exactly, so a change to the parameter format
            // has to be made in both handlers.
            if (!string.IsNullOrEmpty(this.ProjectId))
            {
                var projectInfo = BLL.Base_ProjectService.GetProjectByProjectId(this.ProjectId);
                if (projectInfo != null)
                {
                    projectName = projectInfo.ProjectName;
                }
            }
            else
            {
                Alert.ShowInTop("请选择施工号！", MessageBoxIcon.Warning);
                return;
            }
            if (!string.IsNullOrEmpty(this.NDTR_ID))
            {
                var nTDRate = BLL.HJGL_DetectionService.GetNDTRateByNDTRID(this.NDTR_ID);
                if (nTDRate != null)
                {
                    ndtRate = nTDRate.NDTR_Name;
                }
            }
            if (!string.IsNullOrEmpty(this.VICheckDate))
            {
                cHECKDATE = Convert.ToDateTime(this.VICheckDate).ToShortDateString();
            }
            if (this.drpIsoId.SelectedValueArray.Count() > 0)
            {
                foreach (string item in this.drpIsoId.SelectedValueArray)
                {
                    isoId += item + ",";
                }
                if (!string.IsNullOrEmpty(isoId))
                {
                    isoId = isoId.Substring(0, isoId.LastIndexOf(','));
                }
            }
            else
            {
                isoId = "NULL";
            }
            replaceParameter = this.ProjectId + "|" + isoId + "|" + cHECKDATE.Replace("/", "-") + "|" + this.NDTR_ID + "|" + this.JOTY_Group;
            varStr = projectName + "|" + Grid1.RecordCount.ToString() + "|" + cHECKDATE.Replace("/", "-") + "|" + cHECKDATE.Replace("/", "-") + "|" + ndtRate;
            varStr = Microsoft.JScript.GlobalObject.escape(varStr.Replace("/", ","));
            // Only the report id, 54 here, differs from the JS print.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "54", replaceParameter, varStr)));
        }
        #endregion
    }
}
