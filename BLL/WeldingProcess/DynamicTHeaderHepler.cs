/*
 * Rewrites a GridView header row into one or two rows of header cells described by a layout
 * string.
 */
using System.Web.UI.WebControls;

namespace BLL
{
    /// <summary>
    /// Builds a grid's header row from a layout string: "#" separates header cells, "," separates the
    /// sub-cells under one cell ("title sub1,sub2,..." puts "title" over its sub-cells).
    /// </summary>
    public class DynamicTHeaderHepler
    {
        public void SplitTableHeader(GridViewRow headerRow, string headerLayout)
        {
            var cells = headerLayout.Split('#');
            headerRow.Cells.Clear();
            var subRow = new System.Collections.Generic.List<string>();
            foreach (var cell in cells)
            {
                var parts = cell.Split(',');
                var tc = new TableHeaderCell();
                if (parts.Length == 1)
                {
                    tc.Text = cell;
                    // A cell with no sub-cells spans both header rows.
                    tc.RowSpan = 2;
                }
                else
                {
                    var first = parts[0];
                    var sp = first.LastIndexOf(' ');
                    // Text before the last space of the first part is the title, and the rest is
                    // its first sub-cell: Size mm,inch gives title Size over mm and inch, spanning
                    // two columns.
                    tc.Text = sp > 0 ? first.Substring(0, sp) : first;
                    tc.ColumnSpan = parts.Length;
                    subRow.Add(sp > 0 ? first.Substring(sp + 1) : first);
                    for (int i = 1; i < parts.Length; i++) subRow.Add(parts[i]);
                }
                headerRow.Cells.Add(tc);
            }
            if (subRow.Count > 0)
            {
                // The second row is written as markup in the last cell's text; it closes that cell
                // and the first row, and the cell's own closing tag ends the last sub-cell.
                headerRow.Cells[headerRow.Cells.Count - 1].Text += "</th></tr><tr><th>" + string.Join("</th><th>", subRow);
            }
        }
    }
}
