// Stand-in for Microsoft.Reporting.WebForms.ReportViewer and its LocalReport, ReportDataSource and
// ReportParameter: the members ReportPrint calls. It does not lay out the .rdlc: it checks that the
// report file is there and draws the report's parameters and each data source as a plain HTML table.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values = new List<string> { value }; }
        public string Name { get; set; }
        public List<string> Values { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue) { Name = name; Value = dataSourceValue; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource> { }

    public class LocalReport
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();
        public LocalReport() { DataSources = new ReportDataSourceCollection(); }
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get; private set; }
        public IList<ReportParameter> Parameters { get { return parameters; } }

        /// <summary>
        /// Takes any name and replaces an earlier parameter of the same name; the real LocalReport
        /// throws for a name the report definition does not declare.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> values)
        {
            foreach (var p in values)
            {
                parameters.RemoveAll(x => x.Name == p.Name);
                parameters.Add(p);
            }
        }

        /// <summary>
        /// Does nothing, where the real method reprocesses the report; rendering here reads the
        /// parameters and data sources as they stand.
        /// </summary>
        public void Refresh() { }
    }

    public enum ProcessingMode { Local, Remote }

    public class ReportViewer : WebControl
    {
        public ReportViewer() : base(HtmlTextWriterTag.Div) { LocalReport = new LocalReport(); }
        public LocalReport LocalReport { get; private set; }
        /// <summary>
        /// This and the properties below are only stored: RenderContents reads none of them, while
        /// the real viewer draws its toolbar, buttons and sizing from them.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }
        public string Font_Names { get; set; }
        public bool ShowToolBar { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowExportControls { get; set; }
        public bool SizeToReportContent { get; set; }
        public bool AsyncRendering { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string path = LocalReport.ReportPath;
            if (string.IsNullOrEmpty(path)) return;
            string file = HttpContext.Current != null ? HttpContext.Current.Server.MapPath("~/" + path) : path;
            if (!File.Exists(file)) throw new FileNotFoundException("The report definition was not found: " + path, path);
            writer.Write("<h3>" + HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(path)) + "</h3>");
            writer.Write("<table class=\"report-parameters\" border=\"1\">");
            foreach (var p in LocalReport.Parameters)
                writer.Write("<tr><th>" + HttpUtility.HtmlEncode(p.Name) + "</th><td>" + HttpUtility.HtmlEncode(string.Join(", ", p.Values)) + "</td></tr>");
            writer.Write("</table>");
            foreach (var source in LocalReport.DataSources)
            {
                writer.Write("<table class=\"report-data\" data-name=\"" + HttpUtility.HtmlAttributeEncode(source.Name) + "\" border=\"1\">");
                var table = source.Value as DataTable;
                if (table != null)
                {
                    writer.Write("<tr>");
                    foreach (DataColumn c in table.Columns) writer.Write("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
                    writer.Write("</tr>");
                    foreach (DataRow r in table.Rows)
                    {
                        writer.Write("<tr>");
                        foreach (var v in r.ItemArray) writer.Write("<td>" + HttpUtility.HtmlEncode(System.Convert.ToString(v)) + "</td>");
                        writer.Write("</tr>");
                    }
                }
                else if (source.Value is IEnumerable)
                {
                    foreach (var item in (IEnumerable)source.Value)
                    {
                        writer.Write("<tr>");
                        foreach (var prop in item.GetType().GetProperties())
                            writer.Write("<td>" + HttpUtility.HtmlEncode(System.Convert.ToString(prop.GetValue(item, null))) + "</td>");
                        writer.Write("</tr>");
                    }
                }
                writer.Write("</table>");
            }
        }
    }
}
