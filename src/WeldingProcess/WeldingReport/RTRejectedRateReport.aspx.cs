/*
 * Builds a per-unit RT rejection-rate report for a date range and shows it both as a table and as
 * a chart. btnSure joins the selected units into a comma-separated string and passes it to
 * gvDataSetChart, which runs the stored procedure once and uses the result twice. The grid gets a
 * copy whose first column is rewritten to unit name and code. The untouched original goes to
 * CreateChart, which turns each row into a series and each remaining column into a point. Grid
 * events then set column widths and relabel the first header, and changing the start date moves
 * the end date one week later.
 */
using System;
using System.Linq;
using BLL;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using System.Data.SqlClient;

namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class RTRejectedRateReport : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Base_UnitService.InitProjectUnitDropDownList(drpUnitId, false, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                // The range defaults to the seven days ending today, in yyyy-MM-dd text that is
                // later passed to the procedure unchanged.
                this.txtStarTime.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-7));
                this.txtEndTime.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
            }
        }

        protected void btnSure_Click(object sender, EventArgs e)
        {
            string units = string.Empty;
            // With nothing selected, units stays empty, and an empty string rather than null is
            // sent as @UnitIds.
            if (this.drpUnitId.SelectedItem != null)
            {
                foreach (var item in drpUnitId.SelectedItemArray)
                {
                    // Each value is followed by a comma, e.g. units A and B build "A,B,".
                    units += item.Value + ",";
                }
                if (!string.IsNullOrEmpty(units))
                {
                    // Cutting at the last comma turns "A,B," into "A,B".
                    units = units.Substring(0, units.LastIndexOf(','));
                }
            }
            this.gvDataSetChart(units);
        }

        protected void gvDataSetChart(string units)
        {
            // Both dates must be filled; otherwise a browser alert is registered and neither the
            // grid nor the chart is rebuilt.
            if (!string.IsNullOrEmpty(this.txtStarTime.Text) && !string.IsNullOrEmpty(this.txtEndTime.Text))
            {
                // The dates are passed as the date pickers' text, and the units as a single
                // comma-separated string.
                SqlParameter[] Parameter = { new SqlParameter("@UnitIds", units), new SqlParameter("@date1", this.txtStarTime.Text),
                                         new SqlParameter("@date2", this.txtEndTime.Text),new SqlParameter("@projectId", this.CurrUser.LoginProjectId)
                                       };
                DataTable table2 = SQLHelper.GetDataTableRunProc("sp_RTRejectedRate", Parameter);
                // The copy is for display, and its first column is overwritten below; table2 keeps
                // the raw first-column keys, which the chart resolves on its own.
                DataTable table = table2.Copy();

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Each row's first cell is matched against UnitId with one database lookup per
                    // row, and rows with no matching unit keep their raw value.
                    var unit = Funs.DB.Base_Unit.FirstOrDefault(x => x.UnitId == table.Rows[i][0].ToString());
                    if (unit!=null)
                    {
                        // A unit named N with code C is shown as "N(C)".
                        table.Rows[i][0] = unit.UnitName + "(" + unit.UnitCode + ")";
                    }
                }
                this.gvRtRepairRate.DataSource = table;
                this.gvRtRepairRate.DataBind();
                // The chart receives the unmodified table so it can look up unit codes itself.
                CreateChart(table2, this.Chart1);
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('请选择查询条件！')", true);
            }
        }
        private void CreateChart(DataTable dt, System.Web.UI.DataVisualization.Charting.Chart chart1)
        {
            //设置绘图区背景颜色
            chart1.BackColor = System.Drawing.Color.WhiteSmoke;
            //设置临时图片保存在服务器上的路径
            chart1.ImageLocation = "~/Images/ChartPic_#SEQ(300,3)";
            //设置绘图区边框线类型
            chart1.BorderlineDashStyle = System.Web.UI.DataVisualization.Charting.ChartDashStyle.Solid;
            //设置绘图区调色板
            chart1.Palette = System.Web.UI.DataVisualization.Charting.ChartColorPalette.BrightPastel;
            //设置绘图区背景色
            chart1.BackSecondaryColor = System.Drawing.Color.White;
            //背景的渐变方式
            chart1.BackGradientStyle = System.Web.UI.DataVisualization.Charting.GradientStyle.TopBottom;
            //设置绘图区边框大小
            chart1.BorderWidth = 2;
            //边框颜色
            chart1.BorderColor = System.Drawing.Color.FromArgb(26, 59, 105);
            chart1.ImageType = System.Web.UI.DataVisualization.Charting.ChartImageType.Png;
            //建立一个标题
            System.Web.UI.DataVisualization.Charting.Title titleTitle = new System.Web.UI.DataVisualization.Charting.Title();
            //标题内容
            titleTitle.Text = "周RT检测返修比例图表";
            //标题字体阴影
            titleTitle.ShadowColor = System.Drawing.Color.FromArgb(32, 0, 0, 0);
            //设置标题字体类型
            titleTitle.Font = new System.Drawing.Font("Trebuchet MS", 12, System.Drawing.FontStyle.Bold);
            //标题的偏移量
            titleTitle.ShadowOffset = 3;
            //设置标题的颜色
            titleTitle.ForeColor = System.Drawing.Color.FromArgb(26, 59, 105);
            //加入标题集合
            chart1.Titles.Add(titleTitle);

            //设置图像中的图例
            System.Web.UI.DataVisualization.Charting.Legend legendLegend = new System.Web.UI.DataVisualization.Charting.Legend();
            legendLegend.TextWrapThreshold = 1;
            legendLegend.Docking = System.Web.UI.DataVisualization.Charting.Docking.Right;
            legendLegend.Alignment = System.Drawing.StringAlignment.Center;
            legendLegend.BackColor = System.Drawing.Color.Transparent;
            legendLegend.Font = new System.Drawing.Font(new System.Drawing.FontFamily("Trebuchet MS"), 8);
            legendLegend.LegendStyle = System.Web.UI.DataVisualization.Charting.LegendStyle.Column;
            legendLegend.IsEquallySpacedItems = true;
            legendLegend.IsTextAutoFit = false;
            chart1.Legends.Add(legendLegend);


            //建立一个图表区,类似于一块画布
            System.Web.UI.DataVisualization.Charting.ChartArea chartAreaX = new System.Web.UI.DataVisualization.Charting.ChartArea();
            //给图表区取个名子
            chartAreaX.Name = "周RT检测返修比例";
            chartAreaX.BackColor = System.Drawing.Color.Transparent;
            // Auto-fit is turned off on both axes so the labels keep the fixed 8-point font set
            // below instead of being resized.
            chartAreaX.AxisX.IsLabelAutoFit = false;
            chartAreaX.AxisY.IsLabelAutoFit = false;
            //标签的字体类型
            chartAreaX.AxisX.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif", 8F, System.Drawing.FontStyle.Regular);
            chartAreaX.AxisY.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif", 8F, System.Drawing.FontStyle.Regular);
            chartAreaX.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartAreaX.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartAreaX.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartAreaX.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            //页面标签按顺序显示
            chartAreaX.AxisX.Interval = 1;
            //显示3D效果
            chartAreaX.Area3DStyle.Enable3D = ckb.Checked;
            //往图表区集合中添加新的图表区
            chart1.ChartAreas.Add(chartAreaX);
            //将dataset数据集合作为数据源显示在图片中
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The series name starts as the raw first-column value and becomes the unit code
                // when that value matches a UnitId; this name is then the key for every Series
                // lookup below.
                string unitName = dt.Rows[i][0].ToString();
                var unit = Funs.DB.Base_Unit.FirstOrDefault(x => x.UnitId == dt.Rows[i][0].ToString());
                if (unit != null)
                {
                    unitName = unit.UnitCode;
                }
                //设置图表的Series
                chart1.Series.Add(unitName);
                // An empty chart-type selection falls back to a column chart.
                if (!string.IsNullOrEmpty(this.drpChartType.SelectedValue))
                {
                    //设置Series的类型
                    chart1.Series[unitName].ChartType = ChartControlService.GetChartType(this.drpChartType.SelectedValue);
                }
                else
                {
                    //设置Series的类型
                    chart1.Series[unitName].ChartType = ChartControlService.GetChartType("Column");
                }
                //设置Series的名称
                chart1.Series[unitName].Name = unitName;
                //设置图表显示样式
                //设置是否显示点的数值
                chart1.Series[unitName].IsValueShownAsLabel = true;

                chart1.Series[unitName].BorderWidth = 2;
                // DrawingStyle is a custom chart attribute that takes effect for bar and column
                // chart types.
                chart1.Series[unitName]["DrawingStyle"] = "Cylinder";
                // Column 0 holds the unit key, so points start at column 1. With columns UnitId,
                // W1 and W2, a row yields points W1 and W2 at point indexes 0 and 1, hence
                // Points[j - 1].
                if (dt.Columns.Count > 0)
                {
                    for (int j = 1; j < dt.Columns.Count; j++)
                    {
                        // The X value is the column name and the Y value is the cell passed as
                        // text.
                        chart1.Series[unitName].Points.AddXY(dt.Columns[j].ColumnName, dt.Rows[i][j].ToString());
                        //表示数据点悬浮的效果。
                        chart1.Series[unitName].Points[j - 1].ToolTip = "#VALX：#VALY";
                    }
                }
            }
        }

        /// <summary>
        /// After binding, the first row's cells get a width of 150 for the unit column and 60 for
        /// each other column. The grid width is totalled as 150 plus 80 per further column and
        /// raised to at least 1000. For example, one unit column and ten rate columns give 150 +
        /// 800 = 950, so the grid is set to 1000.
        /// </summary>
        protected void gvRtRepairRate_DataBound(object sender, EventArgs e)
        {
            // Skipped when no rows are bound, because the widths are applied to the first data
            // row.
            if (this.gvRtRepairRate.Rows.Count > 0)
            {
                int width = 0;
                for (int i = 0; i < this.gvRtRepairRate.Rows[0].Cells.Count; i++)
                {
                    if (i == 0)
                    {
                        this.gvRtRepairRate.Rows[0].Cells[i].Width = 150;
                        width += 150;
                    }
                    else
                    {
                        this.gvRtRepairRate.Rows[0].Cells[i].Width = 60;
                        width += 80;
                    }
                }
                if (width < 1000)
                {
                    width = 1000;
                }
                this.gvRtRepairRate.Width = width;
            }
        }

        protected void gvRtRepairRate_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // Only the header row is changed: its first cell replaces whatever column name the
            // procedure returned with a fixed bilingual caption.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header)
            {
                System.Web.UI.WebControls.TableCell cell = e.Row.Cells[0];
                cell.Text = "施工单位 Construction Unit ";
            }
        }
        protected void txtStarTime_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtStarTime.Text))
            {
                // Moves the end date to seven days after the start, keeping a one-week span, e.g.
                // a start on day D gives an end on D+7; clearing the start leaves the end
                // unchanged.
                this.txtEndTime.Text = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(this.txtStarTime.Text).AddDays(7));
            }
        }
    }
}
