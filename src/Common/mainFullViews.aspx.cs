/*
 * Builds a dashboard page with a picture slider, a welder certificate warning grid and two column
 * charts. On first load it fills the project drop-down, builds the slider HTML into swiperHtml,
 * binds the warning grid and, except for one fixed user id, draws both charts for every project
 * the user can see. Choosing a project later redraws the charts for that one id. ShowChart runs
 * two aggregate queries, and CreateChart turns the single result row of each into one column per
 * result column, coloured by GetColor.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Data;

namespace FineUIPro.Web.common
{
    public partial class mainFullViews : PageBase
    {
        /// <summary>
        /// Slide markup built by BindProject; it starts as a single space and each slide is
        /// appended to it.
        /// </summary>
        public string swiperHtml;

        public string pics;

        public string links;

        public string texts;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ////项目下拉框
                BLL.Base_ProjectService.InitProjectDropDownList(this.drpProjectId, true, this.CurrUser.UserId, null, Resources.Lan.PleaseSelect);


                BindProject();

                BindGetWelderLimitDate();  //获取焊工预警数据
                // This one user id skips chart drawing entirely; the slider and warning grid are
                // still bound.
                if (CurrUser.UserId != "AF17168B-87BD-4GLY-1111-F0A0A1158F9B")
                {
                    // The ids of all the user's projects are joined into one string that ShowChart
                    // matches project ids against.
                    string projectIds = BLL.Base_ProjectService.GetStrProjectIds(this.CurrUser.UserId, null);
                    //创建图表数据
                    ShowChart(projectIds);
                }
            }
        }



        /// <summary>
        /// 图片滚动条
        /// </summary>
        public void BindProject()
        {
            this.swiperHtml = " ";
            // Takes at most the five newest pictures flagged for display that have a file path.
            string strSql = @"SELECT TOP 5 ProjectPictureId,ProjectPictureName,AttachUrl 
                                FROM dbo.Project_ProjectPicture 
                               WHERE IsShow=1 and AttachUrl IS NOT NULL 
                               ORDER BY CreateDate DESC ";

            DataSet ds = BLL.SQLHelper.RunSqlString(strSql, "Project_ProjectPicture");
            DataView numPageProStatus = ds.Tables[0].DefaultView;
            if (numPageProStatus.Table.Rows.Count != 0)
            {
                for (int i = 0; i < numPageProStatus.Table.Rows.Count; i++)
                {
                    // The image path goes in data-src with the swiper-lazy class so the slider
                    // loads it lazily, and "~" is swapped for ".." to turn the app-root path into
                    // one relative to this page.
                    this.swiperHtml = this.swiperHtml + @"<div class='swiper-slide'>                                                                  
                            <img data-src='" + numPageProStatus.Table.Rows[i]["AttachUrl"].ToString().Replace("~", "..") + @"' class='swiper-lazy'>
                            <div class='swiper-lazy-preloader swiper-lazy-preloader-white'></div>
                            </div>";
                }
            }
            else
            {
                // With no pictures, one placeholder slide is added so the slider is never empty.
                this.swiperHtml += @"<div class='swiper-slide'>                                                                  
                            <img data-src='../images/Test_Null.jpg' class='swiper-lazy'>
                            <div class='swiper-lazy-preloader swiper-lazy-preloader-white'></div>
                            </div>";
            }
        }
        #region 计划完成情况

        /// <summary>
        /// 下拉项目选择改变, 刷新图表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection makes ShowChart do nothing, so the charts are not redrawn.
            ShowChart(this.drpProjectId.SelectedValue);
        }

        #endregion 计划完成情况




        /// <summary>
        /// 获取焊工预警数据
        /// </summary>
        private void BindGetWelderLimitDate()
        {
            // The first query lists on-duty welders whose certificate date is today or earlier;
            // the second lists those expiring within one month, with the days left, e.g. a
            // validity 20 days ahead gives "还有：20天到期". UNION also removes identical message lines.
            string strSql = @"SELECT (WelderName+'（'+WelderCode+'） 焊工证过期，有效期为：'+CONVERT(VARCHAR(100),CertificateValidity,23))
                                    AS QualificationLimit
                              FROM dbo.Welder_Welder 
                              WHERE IsOnDuty=1 and CertificateValidity<=GETDATE()
                              UNION 
                              SELECT (WelderName+'（'+WelderCode+'） 焊工证还有：'+convert(nvarchar(6),DATEDIFF(day,getdate(),CertificateValidity))+ '天到期')
                                    AS QualificationLimit
                              FROM dbo.Welder_Welder 
                              WHERE IsOnDuty=1 AND 
			                      DATEADD(m,-1,CertificateValidity)<GETDATE() and  CertificateValidity>GETDATE()";

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, null);
            this.GridWelder.DataSource = tb;
            this.GridWelder.DataBind();
        }

        /// <summary>
        /// 创建Chart
        /// </summary>
        /// <param name="projectIds"></param>
        private void ShowChart(string projectIds)
        {
            // Sums joint Size three ways: the estimate counts joints not cancelled, or cancelled
            // but already on a daily report; the remainder counts uncancelled joints with no daily
            // report; completed is estimate minus remainder, e.g. 500 - 120 = 380; the last column
            // sums joints whose report date is within the past week.
            string strSql1 = @"SELECT v.totalDin AS '预估',(v.totalDin-ISNULL(v1.LastDin,0)) AS '完成', 
                                      ISNULL(v1.LastDin,0) AS '剩余',ISNULL(v2.LastWeekDin,0) AS '近一周'
                                FROM
                                   (SELECT  ISNULL(SUM(ISNULL(Size,0)),0) AS totalDin 
                                      FROM dbo.Pipeline_WeldJoint 
								  WHERE (IsCancel IS NULL OR (IsCancel=1 AND WeldingDailyId IS NOT NULL))
								  AND CHARINDEX(ProjectId,@projectIds1)>0
								  ) v ,
                                   (SELECT ISNULL(SUM(ISNULL(Size,0)),0) AS LastDin 
                                    FROM dbo.Pipeline_WeldJoint 
                                    WHERE WeldingDailyId IS NULL AND IsCancel IS NULL 
									AND CHARINDEX(ProjectId,@projectIds1)>0
								    ) v1 ,
                                   (SELECT ISNULL(SUM(ISNULL(jot.Size,0)),0) AS LastWeekDin 
                                    FROM dbo.Pipeline_WeldJoint jot
                                    LEFT JOIN dbo.Pipeline_WeldingDaily report ON report.WeldingDailyId = jot.WeldingDailyId
                                    WHERE jot.WeldingDailyId IS NOT NULL AND report.WeldingDate<=GETDATE() AND report.WeldingDate>DATEADD(ww,-1,GETDATE())
								AND CHARINDEX(jot.ProjectId,@projectIds1)>0
                                    ) v2 ";

            // Counts radiographic-testing items: trusted items, submitted test items, their
            // difference as backlog (e.g. 40 - 25 = 15) and items submitted within the past week.
            // The final WHERE returns no row when nothing is trusted, so Chart2 is then not drawn.
            string strSql2 = @"SELECT ISNULL(v1.BatchTrustNum,0) AS '委托数',ISNULL(v2.NdtCheckNum,0) AS '拍片焊口',
                                     (ISNULL(v1.BatchTrustNum,0)-ISNULL(v2.NdtCheckNum,0)) AS '积压焊口' ,
                                     ISNULL(v3.LastWeekCheckNum,0) AS '近一周检测'
                                FROM 
                                   (SELECT COUNT(d.TrustBatchItemId) AS BatchTrustNum 
                                    FROM dbo.Batch_BatchTrustItem  d
                                    LEFT JOIN dbo.Batch_BatchTrust trust ON  trust.TrustBatchId = d.TrustBatchId
                                    LEFT JOIN dbo.Base_DetectionType ndt ON ndt.DetectionTypeId = trust.DetectionTypeId
                                    WHERE ndt.SysType='射线检测' AND CHARINDEX(trust.ProjectId,@projectIds2)>0 ) v1,
 
                                   (SELECT COUNT(ndtItme.NDEItemID) AS NdtCheckNum 
                                      FROM dbo.Batch_NDEItem ndtItme 
                                      LEFT JOIN dbo.Batch_NDE ndt ON ndt.NDEID = ndtItme.NDEID
                                      LEFT JOIN dbo.Base_DetectionType ndtType ON ndtType.DetectionTypeId = ndtItme.DetectionTypeId
                                      WHERE ndtType.SysType ='射线检测' AND SubmitDate IS NOT NULL
                                            AND CHARINDEX(ndt.ProjectId,@projectIds2)>0 ) v2 ,  

                                   (SELECT COUNT(ndtItme.NDEItemID) AS LastWeekCheckNum 
                                      FROM dbo.Batch_NDEItem ndtItme 
                                      LEFT JOIN dbo.Batch_NDE ndt ON ndt.NDEID = ndtItme.NDEID
                                      LEFT JOIN dbo.Base_DetectionType ndtType ON ndtType.DetectionTypeId = ndtItme.DetectionTypeId
                                     WHERE ndtType.SysType ='射线检测' AND SubmitDate IS NOT NULL
									       AND CHARINDEX(ndt.ProjectId,@projectIds2)>0
                                           AND ndtItme.SubmitDate<=GETDATE() AND ndtItme.SubmitDate>DATEADD(ww,-1,GETDATE())
                                       ) v3 
                             WHERE ISNULL(v1.BatchTrustNum,0)>0  ";

            // An empty project string skips both queries and both charts.
            if (!string.IsNullOrEmpty(projectIds))
            {
                /// 条件
                SqlParameter[] parameter = new SqlParameter[]{
                              new SqlParameter("@projectIds1", projectIds)};

                DataTable tb1 = BLL.SQLHelper.GetDataTableRunText(strSql1, parameter);

                SqlParameter[] parameter2 = new SqlParameter[]{
                              new SqlParameter("@projectIds2", projectIds)};
                DataTable tb2 = BLL.SQLHelper.GetDataTableRunText(strSql2, parameter2);
                // CreateChart reads Rows[0], so a chart is drawn only when its query returned a
                // row.
                if (tb1.Rows.Count > 0)
                {
                    CreateChart(tb1, this.Chart1);
                }
                if (tb2.Rows.Count > 0)
                {
                    CreateChart(tb2, this.Chart2);
                }
            }
        }

        /// <summary>
        /// 创建Chart
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="chart1"></param>
        private void CreateChart(DataTable tb, System.Web.UI.DataVisualization.Charting.Chart chart1)
        {
            chart1.BackColor = Color.WhiteSmoke;
            // The #SEQ token makes the chart control name the rendered images with a rolling
            // sequence number, reusing names after 300 files and 3 minutes.
            chart1.ImageLocation = "~/Images/ChartPic_#SEQ(300,3)";

            chart1.BorderlineDashStyle = System.Web.UI.DataVisualization.Charting.ChartDashStyle.Solid;
            chart1.Palette = System.Web.UI.DataVisualization.Charting.ChartColorPalette.BrightPastel;
            chart1.BackSecondaryColor = Color.White;
            chart1.BackGradientStyle = System.Web.UI.DataVisualization.Charting.GradientStyle.TopBottom;
            chart1.BorderWidth = 2;
            chart1.BorderColor = Color.FromArgb(26, 59, 105);
            chart1.ImageType = System.Web.UI.DataVisualization.Charting.ChartImageType.Png;
            //绘图区Graphic
            System.Web.UI.DataVisualization.Charting.ChartArea chartArea = new System.Web.UI.DataVisualization.Charting.ChartArea();
            chartArea.Name = "焊接工作量";
            chartArea.BackColor = Color.Transparent;
            chartArea.AxisX.IsLabelAutoFit = false;
            chartArea.AxisY.IsLabelAutoFit = false;
            chartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif",
                8F, System.Drawing.FontStyle.Regular);
            chartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif",
                8F, System.Drawing.FontStyle.Regular);
            chartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            // An interval of 1 keeps a label under every column, since each column is a different
            // measure.
            chartArea.AxisX.Interval = 1;
            //立体化
            chartArea.Area3DStyle.Enable3D = true;
            chart1.ChartAreas.Add(chartArea);

            //图表Chart
            chart1.Series.Add("焊接工作量");

            chart1.Series["焊接工作量"].ChartType = BLL.ChartControlService.GetChartType("Column");
            chart1.Series["焊接工作量"].Name = "焊接工作量";
            chart1.Series["焊接工作量"].IsValueShownAsLabel = false;
            chart1.Series["焊接工作量"].BorderWidth = 2;
            chart1.Series["焊接工作量"]["DrawingStyle"] = "Cylinder";
            // Every column of the result becomes one bar: its name is the X label and its value in
            // the first row is the height, so Chart1 gets the four columns of strSql1 in query
            // order.
            for (int i = 0; i < tb.Columns.Count; i++)
            {
                chart1.Series["焊接工作量"].Points.AddXY(tb.Columns[i].ColumnName, tb.Rows[0][i].ToString());
                // The point's position picks its colour, so the column order in the SQL decides
                // the colours.
                chart1.Series["焊接工作量"].Points[i].Color = GetColor(i);
                // The chart control replaces #VALX and #VALY with the point's label and value in
                // the tooltip.
                chart1.Series["焊接工作量"].Points[i].ToolTip = "#VALX：#VALY";
            }
        }

        /// <summary>
        /// Maps a bar position to a colour: 1 yellow, 2 red, 3 green, and 0 or any other position
        /// blue.
        /// </summary>
        private Color GetColor(int i)
        {
            Color color1 = Color.Blue;
            if (i == 1)
            {
                color1 = Color.Yellow;
            }
            if (i == 2)
            {
                color1 = Color.Red;
            }
            if (i == 3)
            {
                color1 = Color.Green;
            }
            return color1;
        }

        /// <summary>
        /// 焊工持证情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnWelder_Click(object sender, EventArgs e)
        {
            // The format string has no placeholder, so the path is passed unchanged and the extra
            // argument is not used; the page opens in Window1 through a startup script.
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../PublicInfo/ProcessControl/WelderRank.aspx", "查看 - ")));
        }

        /// <summary>
        /// 单位统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnUnit_Click(object sender, EventArgs e)
        {
            // Same as the welder link, opening the per-unit statistics page in Window1; the format
            // argument is likewise not used.
            PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../PublicInfo/ProcessControl/StatisticsByUnit.aspx", "查看 - ")));
        }
    }
}
