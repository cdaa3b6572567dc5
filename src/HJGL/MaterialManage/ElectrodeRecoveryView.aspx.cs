/*
 * Shows one electrode recovery read-only and lets the user print it. On first load, the id from
 * the request is kept in ViewState. The header labels are filled from the stored record, and the
 * project and user ids are turned into names through their services. The items grid is then bound.
 * Sorting rebinds with the same id, and the print button opens the shared report page for this
 * record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeRecoveryView : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ElectrodeRecoveryId
        {
            get
            {
                return (string)ViewState["ElectrodeRecoveryId"];
            }
            set
            {
                ViewState["ElectrodeRecoveryId"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The id is kept in ViewState because the sort and print postbacks still need it
                // after the first request.
                ElectrodeRecoveryId = Request.Params["ElectrodeRecoveryId"];
                if (!string.IsNullOrEmpty(ElectrodeRecoveryId))
                {
                    Model.HJGL_ElectrodeRecovery Recovery = BLL.HJGL_ElectrodeRecoveryService.GetElectrodeRecoveryByID(ElectrodeRecoveryId);
                    if (Recovery != null)
                    {
                        // The project name is shown only when the record's project is found;
                        // otherwise the label keeps its default text.
                        Model.Base_Project pro = BLL.Base_ProjectService.GetProjectByProjectId(Recovery.ProjectId);
                        if (pro != null)
                        {
                            this.lblProjectName.Text = pro.ProjectName;
                        }
                        this.lbEletrodeCode.Text = Recovery.ElectrodeRecoveryCode;
                        // Dates use the 24-hour "HH" clock; an unset AuditDate formats as empty
                        // text.
                        this.lbElectrodeRecoveryDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", Recovery.ElectrodeRecoveryDate);
                        this.lbCompileDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", Recovery.CompileDate);
                        // The compiler and auditor user ids are shown as user names through
                        // Sys_UserService.
                        this.lbCompileMan.Text = BLL.Sys_UserService.GetUserNameByUserId(Recovery.CompileMan);
                        this.lbAuditDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", Recovery.AuditDate);
                        this.lbAuditMan.Text = BLL.Sys_UserService.GetUserNameByUserId(Recovery.AuditMan);
                    }
                }
                // The grid is bound even when the id is empty or the record is missing.
                BindGrid();
            }
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // ISNULL turns missing counts into 0, so the view shows 0 where the edit page's query
            // would return null.
            string strSql =@"SELECT ElectrodeRecoveryItemID,ElectrodeRecoveryId,ElectrodeGrade,BatchNumber,InLibCode,Specifications ,WelderCode,UseSite,WeldingMaterial,ISNULL(RecipientsCount,0) AS RecipientsCount,ISNULL(RecoveryCount,0) AS RecoveryCount,GrantMan,ElectrodeRecoveryModel,
                              Item.WMT_ID,WeldMaterial.WMT_MatName FROM HJGL_ElectrodeRecoveryItem AS Item
                               LEFT JOIN HJGL_BS_WeldMaterial AS WeldMaterial ON Item.WMT_ID = WeldMaterial.WMT_ID WHERE ElectrodeRecoveryId=@ElectrodeRecoveryId";
            SqlParameter[] parameter = new SqlParameter[] {
                 new SqlParameter("@ElectrodeRecoveryId",this.ElectrodeRecoveryId)
            };
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Prints only when an id is known, sending it as replaceParameter with the same fixed
            // report id the list page's print command uses.
            if (!string.IsNullOrEmpty(ElectrodeRecoveryId))
            {
                string type = "13";
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", type, ElectrodeRecoveryId, string.Empty, "打印 - ")));
            }
        }
    }
}
