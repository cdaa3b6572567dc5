// Stand-in for the element types of System.Web.UI.DataVisualization.Charting (series, data points,
// chart areas, axes, titles, legends and their enums): only the members the pages set.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>
    /// Holds twelve chart types only, so the numbers behind the names differ from the library's
    /// enum, where FastPoint and Bubble sit between Point and Line; a value cast from or to an int
    /// means another chart type here.
    /// </summary>
    public enum SeriesChartType
    {
        Point,
        Line,
        Spline,
        StepLine,
        Bar,
        StackedBar,
        Column,
        StackedColumn,
        Area,
        SplineArea,
        Pie,
        Doughnut
    }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }

    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    public enum ChartImageType { Bmp, Jpeg, Png, Emf, Svg }

    public enum Docking { Top, Right, Bottom, Left }

    public enum LegendStyle { Column, Row, Table }

    public class DataPoint
    {
        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
        public string ToolTip { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        // The first Y value is taken as a number; text that is no number counts as 0.
        public int AddXY(object xValue, params object[] yValue)
        {
            var y = new double[yValue == null ? 0 : yValue.Length];
            for (int i = 0; i < y.Length; i++)
            {
                double d;
                if (yValue[i] != null && double.TryParse(Convert.ToString(yValue[i], CultureInfo.InvariantCulture),
                    NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    y[i] = d;
                }
            }
            // The x value is kept only as its invariant text in AxisLabel, and no X value is
            // stored. The library keeps a numeric x as the point's XValue and uses a string x as
            // the axis label.
            Add(new DataPoint { AxisLabel = Convert.ToString(xValue, CultureInfo.InvariantCulture), YValues = y });
            return Count - 1;
        }
    }

    public class Series
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        public Series(string name)
        {
            Name = name;
            ChartType = SeriesChartType.Column;
            Points = new DataPointCollection();
        }

        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public int BorderWidth { get; set; }
        public Color Color { get; set; }
        public DataPointCollection Points { get; private set; }

        // Custom attributes such as "DrawingStyle"; kept, not drawn.
        public string this[string name]
        {
            get { string v; return custom.TryGetValue(name, out v) ? v : null; }
            set { custom[name] = value; }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            var s = new Series(name);
            Add(s);
            return s;
        }

        public Series this[string name]
        {
            get
            {
                foreach (var s in this)
                {
                    if (s.Name == name)
                    {
                        return s;
                    }
                }
                throw new ArgumentException("Series '" + name + "' not found.");
            }
        }
    }

    public class LabelStyle
    {
        public Font Font { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class Axis
    {
        public Axis()
        {
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
        }

        public bool IsLabelAutoFit { get; set; }
        public LabelStyle LabelStyle { get; set; }
        public Color LineColor { get; set; }
        public Grid MajorGrid { get; set; }
        public double Interval { get; set; }
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            Area3DStyle = new ChartArea3DStyle();
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public ChartArea3DStyle Area3DStyle { get; set; }
    }

    /// <summary>
    /// Only the inherited Collection members exist on this and the title and legend collections.
    /// The library's versions also take Add(name) and look an element up by name.
    /// </summary>
    public class ChartAreaCollection : Collection<ChartArea>
    {
    }

    public class Title
    {
        public string Text { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowOffset { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
    }

    public class TitleCollection : Collection<Title>
    {
    }

    public class Legend
    {
        public int TextWrapThreshold { get; set; }
        public Docking Docking { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public bool IsEquallySpacedItems { get; set; }
        public bool IsTextAutoFit { get; set; }
    }

    public class LegendCollection : Collection<Legend>
    {
    }
}
