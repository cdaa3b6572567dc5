// Stand-in for System.Web.UI.DataVisualization.Charting.Chart, the ASP.NET chart control. It keeps
// the series, areas, titles and legends the page adds and draws them plainly as inline SVG (columns,
// lines, areas, pie), so the browser draws the text. Nothing is kept in view state: as with the
// chart's default, the page adds its data again on each request it wants it drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class Chart : Control
    {
        private static readonly string[] palette =
        {
            "#418cf0", "#fcb441", "#e0400a", "#056492", "#bfbfbf", "#1a3b69", "#ffe382", "#129cdd",
            "#ca6b4b", "#005cdb", "#f3d288", "#506381", "#f1b9a8", "#e0830a", "#7893be"
        };

        public Chart()
        {
            Series = new SeriesCollection();
            ChartAreas = new ChartAreaCollection();
            Titles = new TitleCollection();
            Legends = new LegendCollection();
        }

        public Unit Width { get; set; }
        public Unit Height { get; set; }
        public Color BackColor { get; set; }
        /// <summary>
        /// BackSecondaryColor and BackGradientStyle are stored but never read, so the background is
        /// always plain BackColor. The real chart blends the two colours by the gradient style.
        /// </summary>
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        /// <summary>
        /// Palette is stored but never read, and colours always come from the fixed list. The real
        /// chart chooses its colours by this setting.
        /// </summary>
        public ChartColorPalette Palette { get; set; }
        /// <summary>
        /// ImageLocation and ImageType are stored but never read, because the chart is written
        /// inline as SVG. The real control draws a picture on the server and renders an img element
        /// that points to it.
        /// </summary>
        public string ImageLocation { get; set; }
        public ChartImageType ImageType { get; set; }
        public SeriesCollection Series { get; private set; }
        public ChartAreaCollection ChartAreas { get; private set; }
        public TitleCollection Titles { get; private set; }
        public LegendCollection Legends { get; private set; }

        protected override void Render(HtmlTextWriter writer)
        {
            int w = Px(Width, 300), h = Px(Height, 300);
            var sb = new StringBuilder();
            sb.AppendFormat("<div id=\"{0}\" style=\"display:inline-block;width:{1}px;height:{2}px\">", ClientID, w, h);
            sb.AppendFormat("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" font-family=\"sans-serif\" font-size=\"11\">", w, h);
            sb.AppendFormat("<rect x=\"0.5\" y=\"0.5\" width=\"{0}\" height=\"{1}\" fill=\"{2}\"", w - 1, h - 1, Css(BackColor, "#ffffff"));
            if (BorderWidth > 0 && BorderlineDashStyle != ChartDashStyle.NotSet)
            {
                sb.AppendFormat(" stroke=\"{0}\" stroke-width=\"{1}\"", Css(BorderColor, "#000000"), BorderWidth);
            }
            sb.Append("/>");

            double top = 8;
            foreach (var t in Titles)
            {
                sb.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\" font-size=\"14\" font-weight=\"bold\" fill=\"{2}\">{3}</text>",
                    N(w / 2.0), N(top + 14), Css(t.ForeColor, "#000000"), Esc(t.Text));
                top += 22;
            }

            bool pie = Series.Count > 0 && (Series[0].ChartType == SeriesChartType.Pie || Series[0].ChartType == SeriesChartType.Doughnut);
            double right = w - 10;
            if (Legends.Count > 0)
            {
                // Legend on the right: one entry per series, or per point of a pie.
                right = w - 110;
                var entries = pie
                    ? Series[0].Points.Select((p, i) => Tuple.Create(p.AxisLabel, PointColor(Series[0], 0, p, i, true))).ToList()
                    : Series.Select((s, i) => Tuple.Create(s.Name, SeriesColor(s, i))).ToList();
                double ly = top + 10;
                foreach (var e in entries)
                {
                    sb.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"10\" height=\"10\" fill=\"{2}\"/>", N(right + 10), N(ly), e.Item2);
                    sb.AppendFormat("<text x=\"{0}\" y=\"{1}\">{2}</text>", N(right + 24), N(ly + 9), Esc(e.Item1));
                    ly += 16;
                }
            }

            if (pie)
            {
                DrawPie(sb, Series[0], 10, top, right, h - 10);
            }
            else if (Series.Count > 0)
            {
                DrawAxes(sb, 50, top + 10, right, h - 30);
            }
            sb.Append("</svg></div>");
            writer.Write(sb.ToString());
        }

        private void DrawAxes(StringBuilder sb, double x0, double y0, double x1, double y1)
        {
            // Categories are the X labels in the order the points were added, across all series.
            var cats = new List<string>();
            foreach (var s in Series)
            {
                foreach (var p in s.Points)
                {
                    if (!cats.Contains(p.AxisLabel ?? ""))
                    {
                        cats.Add(p.AxisLabel ?? "");
                    }
                }
            }
            var values = Series.SelectMany(s => s.Points).Select(Y).ToList();
            double max = Math.Max(0, values.Count > 0 ? values.Max() : 0);
            double min = Math.Min(0, values.Count > 0 ? values.Min() : 0);
            double step = NiceStep((max - min) / 5);
            max = Math.Ceiling(max / step) * step;
            min = Math.Floor(min / step) * step;
            if (max == min)
            {
                max = min + step * 5;
            }
            Func<double, double> py = v => y1 - (v - min) / (max - min) * (y1 - y0);

            // Only the first chart area's grid and axis colours are used, and all series share one
            // plot. The real chart draws each series in the area its ChartArea property names.
            var area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            string gridColor = Css(area.AxisY.MajorGrid.LineColor, "#cccccc");
            for (double v = min; v <= max + step / 2; v += step)
            {
                sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{1}\" stroke=\"{3}\"/>", N(x0), N(py(v)), N(x1), gridColor);
                sb.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"end\">{2}</text>", N(x0 - 4), N(py(v) + 4), Num(v));
            }
            string axisColor = Css(area.AxisX.LineColor, "#666666");
            sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{0}\" y2=\"{2}\" stroke=\"{3}\"/>", N(x0), N(y0), N(y1), axisColor);
            sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{1}\" stroke=\"{3}\"/>", N(x0), N(py(0)), N(x1), axisColor);

            double slot = (x1 - x0) / Math.Max(1, cats.Count);
            for (int c = 0; c < cats.Count; c++)
            {
                sb.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\">{2}</text>", N(x0 + slot * (c + 0.5)), N(y1 + 16), Esc(cats[c]));
            }

            // Column-like series share each category slot side by side; line-like ones go through its middle.
            var columns = Series.Where(s => !IsLine(s.ChartType)).ToList();
            double barW = slot * 0.7 / Math.Max(1, columns.Count);
            for (int si = 0; si < Series.Count; si++)
            {
                var s = Series[si];
                int ci = columns.IndexOf(s);
                var line = new List<string>();
                double firstX = 0, lastX = 0;
                for (int pi = 0; pi < s.Points.Count; pi++)
                {
                    var p = s.Points[pi];
                    int c = cats.IndexOf(p.AxisLabel ?? "");
                    double v = Y(p);
                    string color = PointColor(s, si, p, pi, false);
                    string tip = Tip(s, p);
                    double cx, cy = py(v);
                    if (ci >= 0)
                    {
                        double bx = x0 + slot * c + slot * 0.15 + barW * ci;
                        cx = bx + barW / 2;
                        sb.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"{4}\">{5}</rect>",
                            N(bx), N(Math.Min(cy, py(0))), N(barW), N(Math.Abs(py(0) - cy)), color, tip);
                    }
                    else
                    {
                        cx = x0 + slot * (c + 0.5);
                        line.Add(N(cx) + "," + N(cy));
                        firstX = line.Count == 1 ? cx : firstX;
                        lastX = cx;
                        sb.AppendFormat("<circle cx=\"{0}\" cy=\"{1}\" r=\"3\" fill=\"{2}\">{3}</circle>", N(cx), N(cy), color, tip);
                    }
                    if (s.IsValueShownAsLabel)
                    {
                        sb.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\">{2}</text>", N(cx), N(cy - 4), Num(v));
                    }
                }
                if (ci < 0 && s.ChartType != SeriesChartType.Point && s.Points.Count > 0)
                {
                    string color = SeriesColor(s, si);
                    if (s.ChartType == SeriesChartType.Area || s.ChartType == SeriesChartType.SplineArea)
                    {
                        sb.AppendFormat("<polygon points=\"{0},{2} {1} {3},{2}\" fill=\"{4}\" fill-opacity=\"0.5\"/>",
                            N(firstX), string.Join(" ", line), N(py(0)), N(lastX), color);
                    }
                    // Spline, SplineArea and StepLine series are drawn with straight segments
                    // between points. The real chart draws smooth curves or steps for them.
                    sb.AppendFormat("<polyline points=\"{0}\" fill=\"none\" stroke=\"{1}\" stroke-width=\"{2}\"/>",
                        string.Join(" ", line), color, Math.Max(1, s.BorderWidth));
                }
            }
        }

        private void DrawPie(StringBuilder sb, Series s, double x0, double y0, double x1, double y1)
        {
            double total = s.Points.Sum(p => Math.Max(0, Y(p)));
            double r = Math.Max(10, Math.Min(x1 - x0, y1 - y0) / 2 - 10);
            double cx = (x0 + x1) / 2, cy = (y0 + y1) / 2, a = -Math.PI / 2;
            for (int i = 0; i < s.Points.Count && total > 0; i++)
            {
                var p = s.Points[i];
                double part = Math.Max(0, Y(p)) / total, b = a + part * 2 * Math.PI;
                string color = PointColor(s, 0, p, i, true);
                if (part >= 0.9999)
                {
                    sb.AppendFormat("<circle cx=\"{0}\" cy=\"{1}\" r=\"{2}\" fill=\"{3}\">{4}</circle>", N(cx), N(cy), N(r), color, Tip(s, p));
                }
                else if (part > 0)
                {
                    sb.AppendFormat("<path d=\"M{0},{1} L{2},{3} A{4},{4} 0 {5} 1 {6},{7} Z\" fill=\"{8}\" stroke=\"#ffffff\">{9}</path>",
                        N(cx), N(cy), N(cx + r * Math.Cos(a)), N(cy + r * Math.Sin(a)), N(r), part > 0.5 ? 1 : 0,
                        N(cx + r * Math.Cos(b)), N(cy + r * Math.Sin(b)), color, Tip(s, p));
                }
                if (part > 0)
                {
                    double m = (a + b) / 2;
                    string text = s.IsValueShownAsLabel ? Num(Y(p)) : p.AxisLabel;
                    sb.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\">{2}</text>",
                        N(cx + r * 0.65 * Math.Cos(m)), N(cy + r * 0.65 * Math.Sin(m) + 4), Esc(text));
                }
                a = b;
            }
            if (s.ChartType == SeriesChartType.Doughnut)
            {
                sb.AppendFormat("<circle cx=\"{0}\" cy=\"{1}\" r=\"{2}\" fill=\"{3}\"/>", N(cx), N(cy), N(r * 0.5), Css(BackColor, "#ffffff"));
            }
        }

        private static bool IsLine(SeriesChartType t)
        {
            return t == SeriesChartType.Line || t == SeriesChartType.Spline || t == SeriesChartType.StepLine
                || t == SeriesChartType.Point || t == SeriesChartType.Area || t == SeriesChartType.SplineArea;
        }

        private static double Y(DataPoint p)
        {
            return p.YValues != null && p.YValues.Length > 0 ? p.YValues[0] : 0;
        }

        private static string SeriesColor(Series s, int si)
        {
            return Css(s.Color, palette[si % palette.Length]);
        }

        private static string PointColor(Series s, int si, DataPoint p, int pi, bool byPoint)
        {
            return Css(p.Color, byPoint ? palette[pi % palette.Length] : SeriesColor(s, si));
        }

        // The tooltip keywords #VALX, #VALY and #SERIESNAME become the point's values.
        private static string Tip(Series s, DataPoint p)
        {
            string tip = p.ToolTip;
            if (string.IsNullOrEmpty(tip))
            {
                return "";
            }
            // Other keywords the real chart replaces, such as #PERCENT or #INDEX, or format
            // suffixes like #VALY{N2}, stay in the text unchanged here.
            tip = tip.Replace("#VALX", p.AxisLabel ?? "").Replace("#VALY", Num(Y(p))).Replace("#SERIESNAME", s.Name ?? "");
            return "<title>" + Esc(tip) + "</title>";
        }

        private static double NiceStep(double x)
        {
            if (x <= 0)
            {
                return 1;
            }
            double pow = Math.Pow(10, Math.Floor(Math.Log10(x)));
            double f = x / pow;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * pow;
        }

        private static int Px(Unit u, int dflt)
        {
            return !u.IsEmpty && u.Type == UnitType.Pixel ? (int)u.Value : dflt;
        }

        private static string Css(Color c, string dflt)
        {
            if (c.IsEmpty || c.A == 0)
            {
                return dflt;
            }
            // A translucent colour is shown as it would look over white.
            Func<byte, string> mix = v => (255 - (255 - v) * c.A / 255).ToString("x2");
            return "#" + mix(c.R) + mix(c.G) + mix(c.B);
        }

        private static string N(double d)
        {
            return d.ToString("0.#", CultureInfo.InvariantCulture);
        }

        private static string Num(double d)
        {
            return d.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string Esc(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }
    }
}
