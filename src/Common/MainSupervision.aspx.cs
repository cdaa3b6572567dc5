/*
 * Builds a per-project supervision dashboard: two column charts summarising weld workload and
 * radiographic testing progress, and three grids listing items that are point-batched but not
 * entrusted, entrusted but not inspected, and inspected but not submitted. Every query is filtered
 * by CurrUser.LoginProjectId, and when that is empty nothing is queried, so the grids and charts
 * stay empty. The charts are rebuilt on every request, while the grids are bound on first load and
 * re-bound only by their own paging and page-size handlers. The two paged grids load the full
 * result, set RecordCount from it, and then bind only the slice returned by GetPagedDataTable.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.UI.DataVisualization.Charting;

namespace FineUIPro.Web.common
{
    public partial class MainSupervision : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs before the IsPostBack check, so both chart queries run and the charts are
            // rebuilt on every request, including grid paging postbacks.
            ShowChart();
            // Grids are bound only on the first load; afterwards, only the paging handlers re-bind
            // a grid. gvCheckNoAudit has no such handler, so it is bound only here.
            if (!IsPostBack)
            {
                BindPointNoTrust();
                BindTrustNoCheck();
                BindCheckNoAudit();
            }
        }

        #region  未委托点
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindPointNoTrust()
        {
            // This selects point batch items that have a PointState but no matching trust item;
            // the LEFT JOIN combined with TrustBatchItemId IS NULL keeps only the unmatched rows.
            // Each row becomes one string joining the batch code, pipeline code, joint code and
            // point date (style 23, yyyy-mm-dd), separated by "   |   ". The batch.ProjectId
            // filter drops rows with no batch. Under SQL Server's default concatenation, a NULL
            // part makes the whole string NULL.
            string strSql = @" SELECT batch.PointBatchCode+'   |   '+ (pipe.PipelineCode +'   |   ' + jot.WeldJointCode+ '   |   ' + 
                                      CONVERT(VARCHAR(100) ,batchItem.PointDate,23) ) AS  PointNoTrust
                                 FROM dbo.Batch_PointBatchItem batchItem
                                 LEFT JOIN dbo.Batch_PointBatch batch ON batch.PointBatchId = batchItem.PointBatchId
                                 LEFT JOIN dbo.Pipeline_WeldJoint jot ON jot.WeldJointId = batchItem.WeldJointId
                                 LEFT JOIN dbo.Batch_BatchTrustItem trustItem ON trustItem.PointBatchItemId = batchItem.PointBatchItemId
                                 LEFT JOIN dbo.Pipeline_Pipeline pipe ON pipe.PipelineId = jot.PipelineId
                                WHERE batchItem.PointState IS NOT NULL AND trustItem.TrustBatchItemId IS NULL
                                      AND batch.ProjectId=@ProjectId";
            // Without a login project the query is skipped and the grid keeps whatever it last
            // showed, or nothing on first load.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                SqlParameter[] parameter = new SqlParameter[]
                {
                 new SqlParameter("@ProjectId",this.CurrUser.LoginProjectId)
                };
                DataTable pointNoTrusttDt = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is the full row count, not the page count, so the pager can work out
                // how many pages exist. For example, 45 rows with a PageSize of 20 gives 3 pages.
                gvPointNoTrust.RecordCount = pointNoTrusttDt.Rows.Count;
                // 2.获取当前分页数据
                var table = this.GetPagedDataTable(gvPointNoTrust, pointNoTrusttDt);
                gvPointNoTrust.DataSource = table;
                gvPointNoTrust.DataBind();
            }
        }
        /// <summary>
        /// 分页功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvPointNoTrust_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be set before re-binding, because the page slice is taken during
            // BindPointNoTrust.
            gvPointNoTrust.PageIndex = e.NewPageIndex;
            BindPointNoTrust();
        }

        /// <summary>
        /// 下拉选择每页显示的行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This changes only the page size; PageIndex keeps its value before the grid is
            // re-bound.
            gvPointNoTrust.PageSize = Convert.ToInt32(drpPageSize.SelectedValue);
            BindPointNoTrust();
        }
        #endregion

        #region  委托未检测
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindTrustNoCheck()
        {
            // This selects trust items that either have no NDE item or have one without an
            // NDEReportNo, skipping items whose IsCancelTrust is 1. Each row joins the trust code,
            // detection type code, pipeline code and joint code, separated by spaces, sorted by
            // detection type code. A trust item matched by several NDE item rows yields one row
            // for each matching row.
            string strSql = @"  SELECT trust.TrustBatchCode+'     ' + ndttype.DetectionTypeCode + '    ' + 
                                       (pipe.PipelineCode +'     ' + jot.WeldJointCode) AS  TrustNoCheck
                                 FROM Batch_BatchTrustItem trustItem
                                 LEFT JOIN dbo.Batch_BatchTrust trust ON trust.TrustBatchId = trustItem.TrustBatchId
                                 LEFT JOIN dbo.Base_DetectionType ndttype ON ndttype.DetectionTypeId = trust.DetectionTypeId
                                 LEFT JOIN dbo.Pipeline_WeldJoint jot ON jot.WeldJointId = trustItem.WeldJointId
                                 LEFT JOIN dbo.Batch_NDEItem ndtItem ON ndtItem.TrustBatchItemId = trustItem.TrustBatchItemId
                                 LEFT JOIN dbo.Pipeline_Pipeline pipe ON pipe.PipelineId = jot.PipelineId
                                 WHERE (ndtItem.NDEItemID IS NULL OR (ndtItem.NDEItemID IS NOT NULL AND ndtItem.NDEReportNo IS NULL))
                                       AND (trustItem.IsCancelTrust IS NULL OR trustItem.IsCancelTrust=0)
                                       AND pipe.ProjectId=@ProjectId
                                 ORDER BY ndttype.DetectionTypeCode";
            // The same project guard as the first grid applies: with no project, the query is
            // skipped.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                SqlParameter[] parameter = new SqlParameter[]
                {
                 new SqlParameter("@ProjectId",this.CurrUser.LoginProjectId)
                };
                DataTable trustNoDetection = SQLHelper.GetDataTableRunText(strSql, parameter);
                // The full count drives the pager, and only the current page's slice is bound
                // below.
                gvTrustNoCheck.RecordCount = trustNoDetection.Rows.Count;
                // 2.获取当前分页数据
                var table = this.GetPagedDataTable(gvTrustNoCheck, trustNoDetection);
                gvTrustNoCheck.DataSource = table;
                gvTrustNoCheck.DataBind();
            }
        }
        /// <summary>
        /// 分页功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvTrustNoCheck_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The index is set before re-binding, so the slice reflects the chosen page.
            gvTrustNoCheck.PageIndex = e.NewPageIndex;
            BindTrustNoCheck();
        }

        /// <summary>
        /// 下拉选择每页显示的行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This updates the page size from the drop-down and re-binds; the current PageIndex is
            // left as it is.
            gvTrustNoCheck.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindTrustNoCheck();
        }
        #endregion

        #region  已检测未审核
        /// <summary>
        /// 绑定
        /// </summary>
        private void BindCheckNoAudit()
        {
            // This lists NDE items that already have an NDEReportNo but no SubmitDate, for the
            // project taken from the parent NDE record. Each row joins the NDE code, pipeline code
            // and joint code.
            string strSql = @" SELECT ndt.NDECode+'     '+ (pipe.PipelineCode +'     ' + jot.WeldJointCode) AS  CheckNoAudit
                                 FROM dbo.Batch_NDEItem ndtItem
                                 LEFT JOIN dbo.Batch_NDE ndt ON ndt.NDEID = ndtItem.NDEID
                                 LEFT JOIN dbo.Batch_BatchTrustItem trust ON trust.TrustBatchItemId = ndtItem.TrustBatchItemId
                                 LEFT JOIN dbo.Pipeline_WeldJoint jot ON jot.WeldJointId = trust.WeldJointId  
                                 LEFT JOIN dbo.Pipeline_Pipeline pipe ON pipe.PipelineId = jot.PipelineId
                                WHERE ndtItem.SubmitDate IS NULL AND ndtItem.NDEReportNo IS NOT NULL AND ndt.ProjectId=@ProjectId";
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                SqlParameter[] parameter = new SqlParameter[]
                {
                 new SqlParameter("@ProjectId",this.CurrUser.LoginProjectId)
                };
                DataTable checkNoAudit = SQLHelper.GetDataTableRunText(strSql, parameter);
                // This grid is not paged here: the whole table is bound directly and RecordCount
                // is never set.
                gvCheckNoAudit.DataSource = checkNoAudit;
                gvCheckNoAudit.DataBind();
            }

        }

        #endregion

        #region  统计图
        private void ShowChart()
        {
            // This returns at most one row, for the project. The first column sums Size over
            // joints where IsCancel is NULL, or where IsCancel is 1 and a welding daily exists.
            // The third column sums Size over joints with no welding daily and a NULL IsCancel.
            // The second column is the first minus the third; for example, 500 and 120 give 380.
            // The last column sums Size for joints whose welding date falls within the past week.
            // The column order sets both the point order and the colours in CreateChart.
            string strSql1 = @"SELECT v.totalDin AS '预估',(v.totalDin-ISNULL(v1.LastDin,0)) AS '完成', 
                                      ISNULL(v1.LastDin,0) AS '剩余',ISNULL(v2.LastWeekDin,0) AS '近一周'
                                FROM
                                   (SELECT ProjectId, ISNULL(SUM(ISNULL(Size,0)),0) AS totalDin 
                                     FROM dbo.Pipeline_WeldJoint 
				 WHERE IsCancel IS NULL OR (IsCancel=1 AND WeldingDailyId IS NOT NULL) 
                                       GROUP BY ProjectId) v

                                    LEFT JOIN
                                   (SELECT ProjectId, ISNULL(SUM(ISNULL(Size,0)),0) AS LastDin 
                                    FROM dbo.Pipeline_WeldJoint 
                                    WHERE WeldingDailyId IS NULL AND IsCancel IS NULL 
				GROUP BY ProjectId) v1 ON v1.ProjectId = v.ProjectId
                                   
                                    LEFT JOIN
                                   (SELECT jot.ProjectId, ISNULL(SUM(ISNULL(jot.Size,0)),0) AS LastWeekDin 
                                    FROM dbo.Pipeline_WeldJoint jot
                                    LEFT JOIN dbo.Pipeline_WeldingDaily report ON report.WeldingDailyId = jot.WeldingDailyId
                                    WHERE jot.WeldingDailyId IS NOT NULL AND report.WeldingDate<=GETDATE() AND report.WeldingDate>DATEADD(ww,-1,GETDATE())
                                    GROUP BY jot.ProjectId) v2 ON v2.ProjectId = v.ProjectId

                                WHERE v.ProjectId=@ProjectId1";
            // v1 counts non-cancelled trust items whose detection type has the given SysType. v2
            // counts NDE items of that SysType that have a SubmitDate. The third column is v1
            // minus v2; for example, 80 and 65 give 15. v3 counts items submitted within the past
            // week. The final filter returns no row when the project has no such trust items, so
            // Chart2 is not drawn.
            string strSql2 = @"SELECT ISNULL(v1.BatchTrustNum,0) AS '委托数',ISNULL(v2.NdtCheckNum,0) AS '拍片焊口',
                                     (ISNULL(v1.BatchTrustNum,0)-ISNULL(v2.NdtCheckNum,0)) AS '积压焊口' ,
                                     ISNULL(v3.LastWeekCheckNum,0) AS '近一周检测'
                                FROM 
                                   (SELECT trust.ProjectId, COUNT(d.TrustBatchItemId) AS BatchTrustNum 
                                    FROM dbo.Batch_BatchTrustItem  d
                                    LEFT JOIN dbo.Batch_BatchTrust trust ON  trust.TrustBatchId = d.TrustBatchId
                                    LEFT JOIN dbo.Base_DetectionType ndt ON ndt.DetectionTypeId = trust.DetectionTypeId
                                    WHERE ndt.SysType='射线检测' AND (d.IsCancelTrust IS NULL OR d.IsCancelTrust=0)  GROUP BY trust.ProjectId) v1
                               LEFT JOIN 
                                   (SELECT ndt.ProjectId,COUNT(ndtItme.NDEItemID) AS NdtCheckNum 
                                      FROM dbo.Batch_NDEItem ndtItme 
                                      LEFT JOIN dbo.Batch_NDE ndt ON ndt.NDEID = ndtItme.NDEID
                                      LEFT JOIN dbo.Base_DetectionType ndtType ON ndtType.DetectionTypeId = ndtItme.DetectionTypeId
                                    WHERE ndtType.SysType ='射线检测' AND SubmitDate IS NOT NULL
                                    GROUP BY ndt.ProjectId ) v2 ON v2.ProjectId = v1.ProjectId   
                              LEFT JOIN 
                                   (SELECT ndt.ProjectId,COUNT(ndtItme.NDEItemID) AS LastWeekCheckNum 
                                      FROM dbo.Batch_NDEItem ndtItme 
                                      LEFT JOIN dbo.Batch_NDE ndt ON ndt.NDEID = ndtItme.NDEID
                                      LEFT JOIN dbo.Base_DetectionType ndtType ON ndtType.DetectionTypeId = ndtItme.DetectionTypeId
                                     WHERE ndtType.SysType ='射线检测' AND SubmitDate IS NOT NULL
                                           AND ndtItme.SubmitDate<=GETDATE() AND ndtItme.SubmitDate>DATEADD(ww,-1,GETDATE())
                                          GROUP BY ndt.ProjectId ) v3 ON v3.ProjectId = v1.ProjectId   
                             WHERE v1.ProjectId=@ProjectId2 AND ISNULL(v1.BatchTrustNum,0)>0  ";
            if (!string.IsNullOrEmpty(this.CurrUser.LoginProjectId))
            {
                SqlParameter[] parameter = new SqlParameter[]
                {
                   new SqlParameter("@ProjectId1",this.CurrUser.LoginProjectId),
                };

                DataTable weldWork = SQLHelper.GetDataTableRunText(strSql1, parameter);
                // The second query gets its own parameter array, named @ProjectId2 to match
                // strSql2.
                SqlParameter[] parameter2 = new SqlParameter[]
               {
                   new SqlParameter("@ProjectId2",this.CurrUser.LoginProjectId)
               };

                DataTable ndtWork = SQLHelper.GetDataTableRunText(strSql2, parameter2);
                // CreateChart reads only the first row. When a query returns no row, its chart is
                // left without any area or series.
                if (weldWork.Rows.Count > 0)
                {
                    //柱状图1
                    this.CreateChart(weldWork, Chart1);
                }
                if (ndtWork.Rows.Count > 0)
                {
                    //柱状图2
                    this.CreateChart(ndtWork, Chart2);
                }
            }
        }


        /// <summary>
        /// This styles the chart, adds one 3D chart area and one cylinder-style column series, then
        /// adds one point per DataTable column: X is the column alias and Y is the first row's
        /// value as a string. It adds to the chart's existing collections, so it expects one call
        /// per chart per request.
        /// </summary>
        private void CreateChart(DataTable dt, global::System.Web.UI.DataVisualization.Charting.Chart chart1)
        {

            chart1.BackColor = Color.WhiteSmoke;
            // The #SEQ token makes the chart control give each rendered PNG a sequence-numbered
            // file name under ~/Images.
            chart1.ImageLocation = "~/Images/ChartPic_#SEQ(300,3)";
            chart1.BorderlineDashStyle = ChartDashStyle.Solid;
            chart1.Palette = ChartColorPalette.BrightPastel;
            chart1.BackSecondaryColor = Color.White;
            chart1.BackGradientStyle = GradientStyle.TopBottom;
            chart1.BorderWidth = 2;
            chart1.BorderColor = Color.FromArgb(26, 59, 105);
            chart1.ImageType = ChartImageType.Png;
            ChartArea chartArea1 = new ChartArea();
            chartArea1.Name = "焊接工作量";
            chartArea1.BackColor = Color.Transparent;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Font = new Font("Verdana,Arial,Helvetica,sans-serif",
                8F, FontStyle.Regular);
            chartArea1.AxisY.LabelStyle.Font = new Font("Verdana,Arial,Helvetica,sans-serif",
                8F, FontStyle.Regular);
            // The first argument of FromArgb is alpha, so 64 draws a semi-transparent grey for the
            // axis and grid lines.
            chartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            // An interval of 1 shows every category label on the X axis instead of letting the
            // axis skip some.
            chartArea1.AxisX.Interval = 1;
            chartArea1.Area3DStyle.Enable3D = true;
            chart1.ChartAreas.Add(chartArea1);
            chart1.Series.Add("焊接工作量");
            chart1.Series["焊接工作量"].ChartType = ChartControlService.GetChartType("Column");
            chart1.Series["焊接工作量"].Name = "焊接工作量";
            chart1.Series["焊接工作量"].IsValueShownAsLabel = false;
            chart1.Series["焊接工作量"].BorderWidth = 2;
            // This custom series attribute draws each column as a cylinder.
            chart1.Series["焊接工作量"]["DrawingStyle"] = "Cylinder";

            // Point i comes from column i, so the four columns of either query produce four
            // points, coloured blue, yellow, red and green in order.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                chart1.Series["焊接工作量"].Points.AddXY(dt.Columns[i].ColumnName, dt.Rows[0][i].ToString());
                // Indexing by i works only because the series was just created empty, so each
                // point's index equals its column index.
                chart1.Series["焊接工作量"].Points[i].Color = this.GetColor(i);
                // The chart replaces #VALX and #VALY with the point's X label and Y value when it
                // shows the tooltip.
                chart1.Series["焊接工作量"].Points[i].ToolTip = "#VALX：#VALY"; //#VALX：#VAL{N}-（其中 N 表示小数点后所保留的位数）
            }

        }
        /// <summary>
        /// 获取不同的颜色
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private Color GetColor(int i)
        {
            // Blue is the default, so index 0 and any index above 3 stay blue. Only indexes 1, 2
            // and 3 get yellow, red and green.
            Color color = System.Drawing.Color.Blue;
            if (i == 1)
            {
                color = System.Drawing.Color.Yellow;
            }
            if (i == 2)
            {
                color = System.Drawing.Color.Red;
            }
            if (i == 3)
            {
                color = System.Drawing.Color.Green;
            }


            return color;
        }
        #endregion
    }


}
