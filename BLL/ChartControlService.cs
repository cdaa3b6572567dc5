using System.Web.UI.DataVisualization.Charting;

namespace BLL
{
    /// <summary>
    /// Chart helpers.
    /// </summary>
    public static class ChartControlService
    {
        /// <summary>
        /// The series chart type of its name ("Column", "Line", "Pie" ...); Column when unknown.
        /// </summary>
        public static SeriesChartType GetChartType(string chartType)
        {
            SeriesChartType type;
            if (!string.IsNullOrEmpty(chartType) && System.Enum.TryParse(chartType, true, out type))
            {
                return type;
            }
            return SeriesChartType.Column;
        }
    }
}
