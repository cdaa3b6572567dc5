/*
 * Lists visual-inspection check records, one row per project, joint type group, check date and
 * detection rate, with filters for project, joint type group and a date range. Every filter
 * change, page change, sort, page-size change and closing of the item window rebinds through
 * BindGrid. BindGrid builds a parameterised SQL query from whichever filters are set.
 * Double-clicking a row opens the item page in a window and passes the row's project, rate, date
 * and joint group as query-string values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class WeldInspectionCheckRecord : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataSource = Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                // BindGrid skips the project filter when the selected value is null or the string
                // "null".
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.drpJointType.DataTextField = "Text";
                this.drpJointType.DataValueField = "Value";
                this.drpJointType.DataSource = DropListService.HJGL_DrpJOTY_GroupItem();
                this.drpJointType.DataBind();
                Funs.FineUIPleaseSelect(this.drpJointType);
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The end date starts at today, so the first listing is limited to check dates up
                // to today.
                this.txtEndDate.Text = DateTime.Now.ToShortDateString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The inner query keeps only details that have a check date and groups them, so each
            // distinct combination of project, joint type group, check date and detection rate
            // becomes one row. The outer query adds the project code and name, the rate name and a
            // text label for joint type groups 1 to 3; any other group gets a null label. WHERE
            // 1=1 lets each optional filter below be appended with AND.
            string strSql = @" SELECT v.ProjectId,project.ProjectCode,project.ProjectName,v.JOTY_Group,
                                      (CASE WHEN v.JOTY_Group='1' THEN '对接焊缝' WHEN v.JOTY_Group='2' THEN '角焊缝' 
                                            WHEN v.JOTY_Group='3' THEN '支管连接焊缝' END) AS JointType,
                                     v.VICheckDate,v.NDTR_ID,rate.NDTR_Name
                                FROM
                                  (SELECT batch.ProjectId,batchDetail.VICheckDate,batch.NDTR_ID,jointType.JOTY_Group
                                     FROM  dbo.HJGL_BO_BatchDetail batchDetail
                                           LEFT JOIN dbo.HJGL_BO_Batch batch ON batch.BatchId=batchDetail.BatchId
                                           LEFT JOIN dbo.HJGL_PW_JointInfo joint ON joint.JOT_ID=batchDetail.JOT_ID
                                           LEFT JOIN dbo.HJGL_BS_JointType jointType ON jointType.JOTY_ID = joint.JOTY_ID
                                    WHERE BatchDetail.VICheckDate IS NOT NULL
                                         GROUP BY batch.ProjectId,jointType.JOTY_Group,batchDetail.VICheckDate,batch.NDTR_ID) v
                                   LEFT JOIN dbo.Base_Project project ON project.ProjectId = v.ProjectId
                                   LEFT JOIN dbo.HJGL_BS_NDTRate rate ON rate.NDTR_ID = v.NDTR_ID    
                               WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A filter clause and its matching SqlParameter are added together, and only when the
            // value is set, so the statement and the parameter list stay in step.
            if (this.drpProjectId.SelectedValue != null && this.drpProjectId.SelectedValue != "null")
            {
                strSql += " AND v.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.drpProjectId.SelectedValue));
            }
            if (this.drpJointType.SelectedValue != null && this.drpJointType.SelectedValue != "null")
            {
                strSql += " AND v.JOTY_Group = @JOTY_Group";
                listStr.Add(new SqlParameter("@JOTY_Group", this.drpJointType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text))
            {
                strSql += " AND VICheckDate >= @StartDate";
                // Both date bounds are inclusive, and the picker text is converted to a DateTime
                // under the server culture.
                listStr.Add(new SqlParameter("@StartDate", Convert.ToDateTime(this.txtStartDate.Text)));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text))
            {
                strSql += " AND VICheckDate <= @EndDate";
                listStr.Add(new SqlParameter("@EndDate", Convert.ToDateTime(this.txtEndDate.Text)));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb1 = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count comes from all matched rows, taken before the grid's own filters
            // and paging cut the table down to the page shown.
            Grid1.RecordCount = tb1.Rows.Count;
            tb1 = GetFilteredTable(Grid1.FilteredData, tb1);
            var table = GetPagedDataTable(Grid1, tb1);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSelect_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 双击选中行事件
        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            int rowIndex = Grid1.SelectedRowIndex;
            // Data keys are read by position: project id, then detection rate id, then joint type
            // group. The check date comes from the fourth cell value of the same row, so
            // reordering keys or columns changes what the item page receives.
            string projectId = Grid1.SelectedRow.DataKeys[0].ToString();
            string ndtrId = Grid1.SelectedRow.DataKeys[1].ToString();
            string vICheckDate = Grid1.Rows[rowIndex].Values[3].ToString();
            string joTyGroup = Grid1.SelectedRow.DataKeys[2].ToString();            
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldInspectionCheckRecordItem.aspx?projectId={0}&ndtrId={1}&vICheckDate={2}&jotyGroup={3}", projectId, ndtrId, vICheckDate, joTyGroup, "编辑 - ")));
        }
        #endregion
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set on the grid before rebinding so paging uses it.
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
            // The grid's sort field and direction are updated from the event before the data is
            // reloaded.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Reloads the list from the database after the item window closes.
            this.BindGrid();
        }
        #endregion
    }
}
