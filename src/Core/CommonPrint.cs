/*
 * Builds an NPOI cell style for the Excel print-outs: one call creates a style and a font on the
 * given workbook, sets the borders, alignments, wrapping and font settings, and returns the style
 * for the caller to apply to cells.
 */
using NPOI.SS.UserModel;

namespace FineUIPro.Web
{
    /// <summary>
    /// Shared pieces of the Excel print-outs.
    /// </summary>
    public static class CommonPrint
    {
        /// <summary>
        /// A cell style with the given borders, alignment and font.
        /// </summary>
        public static ICellStyle SetExcelStyle(IWorkbook wb, BorderStyle borderStyletop, BorderStyle borderStylebottom, BorderStyle borderStyleleft, BorderStyle borderStyleright,
            VerticalAlignment verticle, HorizontalAlignment align, double fontsize, bool wrapText, bool bold, string fontname)
        {
            // Each call adds a new style and font to the workbook, so create a style once and
            // share it across many cells.
            ICellStyle style = wb.CreateCellStyle();
            style.BorderTop = borderStyletop;
            style.BorderBottom = borderStylebottom;
            style.BorderLeft = borderStyleleft;
            style.BorderRight = borderStyleright;
            style.VerticalAlignment = verticle;
            style.Alignment = align;
            style.WrapText = wrapText;
            IFont font = wb.CreateFont();
            font.FontHeightInPoints = fontsize;
            font.FontName = fontname;
            font.IsBold = bold;
            // The style takes the font built just above.
            style.SetFont(font);
            return style;
        }
    }
}
