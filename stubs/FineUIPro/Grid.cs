// Stand-in for FineUIPro's Grid and its columns.
//
// The grid renders a <table>. Its rows (cell values, DataKeys, CSS) are kept in ViewState, so that
// DataKeys[i][0], Rows[i].Values, Rows[i].DataKeys, SelectedRowIndexArray, SelectedRowID, PageIndex,
// PageSize, RecordCount, SortField and SortDirection work on postback without binding again.
//
// POSTED FORM FIELDS (a test can post them without a browser; all names start with the grid's UniqueID):
//   UniqueID + "$sel"            one value per selected row: the row index on the current page (0-based);
//                                a posted form without it means "no row selected".
//   UniqueID + "$rows"           (editable grids only) the row keys in display order, comma separated:
//                                original row index, or "n<k>" for rows added in the browser.
//   UniqueID + "$e$<key>$<col>"  (editable grids only) value of the editor of leaf column <col> in row <key>.
//   UniqueID + "$filter$<ColumnID>" (AllowFilters, columns with EnableFilter) the header filter text of the column.
//
// EVENTS: __doPostBack(UniqueID, argument), i.e. __EVENTTARGET = grid UniqueID, __EVENTARGUMENT =
//   "Page$<n>"              PageIndexChange, n = new 0-based page index (PageIndex is set before the handler)
//   "Sort$<field>"          Sort on <field> (a column's SortField); same field again flips ASC/DESC;
//   "Sort$<field>$<dir>"    Sort with an explicit direction ASC or DESC
//   "Command$<row>$<col>"   RowCommand for the LinkButtonField/CheckBoxField at leaf column index <col>
//   "RowClick$<row>"        RowClick          (the row becomes the selection if it was not selected)
//   "RowDoubleClick$<row>"  RowDoubleClick    (same)
//   "RowSelect$<row>"       RowSelect         (same)
//   "Filter"                FilterChange      (FilteredData holds the posted header filter texts)
// Other controls (see their files): Button/LinkButton/MenuButton "" -> Click (after the server repeats the
// ValidateForms check); Window "Close$<arg>" -> Close; PageManager "<arg>" -> CustomEvent; Tree
// "Command$<NodeID>", "Expand$<NodeID>", "Check$<NodeID>"; TabStrip "Tab$<index>"; TwinTriggerBox
// "Trigger1"/"Trigger2". Fields with AutoPostBack post back with argument "" and raise TextChanged,
// SelectedIndexChanged or CheckedChanged from their posted value (DropDownList/RadioButtonList post the
// item Value, CheckBoxList one Value per checked item; CheckBox posts "on" when checked).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;

namespace FineUIPro
{
    // ---------------------------------------------------------------- event arguments

    public class GridPageEventArgs : EventArgs
    {
        public GridPageEventArgs(int newPageIndex)
        {
            NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }

    public class GridSortEventArgs : EventArgs
    {
        public GridSortEventArgs(string sortField, string sortDirection, int columnIndex)
        {
            SortField = sortField;
            SortDirection = sortDirection;
            ColumnIndex = columnIndex;
        }

        public string SortField { get; private set; }
        public string SortDirection { get; private set; }
        public int ColumnIndex { get; private set; }
        public string ColumnID { get; internal set; }
    }

    public class GridRowClickEventArgs : EventArgs
    {
        public GridRowClickEventArgs(int rowIndex, string rowId)
        {
            RowIndex = rowIndex;
            RowID = rowId;
        }

        public int RowIndex { get; private set; }
        public string RowID { get; private set; }
    }

    public class GridRowSelectEventArgs : GridRowClickEventArgs
    {
        public GridRowSelectEventArgs(int rowIndex, string rowId) : base(rowIndex, rowId)
        {
        }
    }

    public class GridCommandEventArgs : EventArgs
    {
        public GridCommandEventArgs(int rowIndex, int columnIndex, string commandName, string commandArgument, string rowId)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            CommandName = commandName;
            CommandArgument = commandArgument;
            RowID = rowId;
        }

        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }
        public string CommandName { get; private set; }
        public string CommandArgument { get; private set; }
        public string RowID { get; private set; }
        public string ColumnID { get; internal set; }
        public bool Checked { get; internal set; }
    }

    public class GridRowEventArgs : EventArgs
    {
        internal GridRowEventArgs(GridRow row)
        {
            Row = row;
        }

        public GridRow Row { get; private set; }

        public object DataItem
        {
            get { return Row.DataItem; }
        }

        public int RowIndex
        {
            get { return Row.RowIndex; }
        }

        public object[] Values
        {
            get { return Row.Values; }
        }

        public object[] DataKeys
        {
            get { return Row.DataKeys; }
        }

        public string RowID
        {
            get { return Row.RowID; }
        }

        public string RowCssClass
        {
            get { return Row.RowCssClass; }
            set { Row.RowCssClass = value; }
        }

        public string[] CellCssClasses
        {
            get { return Row.CellCssClasses; }
        }

        public Dictionary<string, string> RowAttributes
        {
            get { return Row.RowAttributes; }
        }

        public bool RowSelectable
        {
            get { return Row.RowSelectable; }
            set { Row.RowSelectable = value; }
        }
    }

    public class GridPreRowEventArgs : GridRowEventArgs
    {
        internal GridPreRowEventArgs(GridRow row) : base(row)
        {
        }
    }

    // ---------------------------------------------------------------- rows

    /// <summary>A grid row; also the naming container of its template columns' controls.</summary>
    [ToolboxItem(false)]
    public class GridRow : Control, INamingContainer, IDataItemContainer
    {
        internal GridRow(Grid grid, int rowIndex, int columnCount)
        {
            Grid = grid;
            RowIndex = rowIndex;
            Values = new object[columnCount];
            CellCssClasses = new string[columnCount];
            DataKeys = new object[0];
            RowAttributes = new Dictionary<string, string>();
            RowSelectable = true;
            ID = grid.ID + "_r" + rowIndex;
        }

        public Grid Grid { get; private set; }
        public int RowIndex { get; private set; }
        public object DataItem { get; internal set; }
        public object[] Values { get; internal set; }
        public object[] DataKeys { get; internal set; }
        public string[] CellCssClasses { get; internal set; }
        public string RowCssClass { get; set; }
        public Dictionary<string, string> RowAttributes { get; private set; }
        public bool RowSelectable { get; set; }

        public string RowID
        {
            get
            {
                // The row's id is its DataIDField value when that field is one of the keys, else its first key.
                int k = string.IsNullOrEmpty(Grid.DataIDField) ? -1 : Array.IndexOf(Grid.DataKeyNames, Grid.DataIDField);
                if (k < 0 || k >= DataKeys.Length)
                {
                    k = 0;
                }
                return DataKeys.Length > 0 && DataKeys[k] != null ? DataKeys[k].ToString() : RowIndex.ToString();
            }
        }

        public int DataItemIndex
        {
            get { return RowIndex; }
        }

        public int DisplayIndex
        {
            get { return RowIndex; }
        }

        /// <summary>The text of a cell by column id (HTML tags removed).</summary>
        public object GetValue(string columnId)
        {
            GridColumn c = Grid.FindColumn(columnId);
            return c == null ? null : Values[c.ColumnIndex];
        }

        internal Control TemplateHolder(int column)
        {
            return Controls.OfType<TemplateHolder>().FirstOrDefault(h => h.Column == column);
        }
    }

    internal class TemplateHolder : Control
    {
        public int Column;
    }

    public class GridRowCollection : List<GridRow>
    {
    }

    // ---------------------------------------------------------------- columns

    /// <summary>Base of the grid columns. Columns are controls (children of the grid, so their properties
    /// stay in ViewState and Grid.FindControl finds them by ID); editors are children of their column.</summary>
    public abstract class GridColumn : ControlBase
    {
        public Grid Grid { get; internal set; }

        public int ColumnIndex { get; internal set; }

        public string HeaderText
        {
            get { return Get("HeaderText", ""); }
            set { Set("HeaderText", value); }
        }

        public string ColumnID
        {
            get { return Get<string>("ColumnID", null) ?? ID; }
            set { Set("ColumnID", value); }
        }

        /// <summary>
        /// These column options are plain properties, not ViewState entries, and nothing in this
        /// stub reads them: MinWidth, ExpandUnusedSpace, EnableColumnHide, EnableHeaderMenu,
        /// EnableLock, Locked, EnableColumnEdit, HeaderToolTip and HtmlEncodeFormatString.
        /// FineUIPro applies such options to the column's width, header menu, hiding and locking in
        /// the browser. Setting them here changes neither the rendered table nor any event.
        /// </summary>
        public Unit MinWidth { get; set; }

        public bool ExpandUnusedSpace { get; set; }

        public TextAlign TextAlign
        {
            get { return Get("TextAlign", TextAlign.Left); }
            set { Set("TextAlign", value); }
        }

        public TextAlign HeaderTextAlign
        {
            get { return Get("HeaderTextAlign", TextAlign.Left); }
            set { Set("HeaderTextAlign", value); }
        }

        public string SortField
        {
            get { return Get<string>("SortField", null); }
            set { Set("SortField", value); }
        }

        public bool EnableColumnHide { get; set; }
        public bool EnableHeaderMenu { get; set; }
        public bool EnableLock { get; set; }
        public bool Locked { get; set; }
        public bool EnableFilter { get; set; }
        public bool EnableColumnEdit { get; set; }
        public string HeaderToolTip { get; set; }
        public bool HtmlEncodeFormatString { get; set; }

        /// <summary>Key of the column's value in the edit data (ColumnID, else DataField).</summary>
        internal virtual string Key
        {
            get { return ColumnID; }
        }

        internal virtual bool IsDataColumn
        {
            get { return false; }
        }

        /// <summary>The cell's value (HTML) for a data item.</summary>
        internal virtual string GetValue(object dataItem, int rowIndex)
        {
            return "";
        }

        /// <summary>Writes the cell content.</summary>
        internal virtual void RenderCell(HtmlTextWriter w, GridRow row)
        {
            w.Write(Convert.ToString(row.Values[ColumnIndex]));
        }

        internal virtual string GetRowUrl(object dataItem)
        {
            return null;
        }

        protected override void Render(HtmlTextWriter w)
        {
        }
    }

    public class GridColumnCollection : OwnedList<GridColumn>
    {
        public GridColumnCollection(Control owner) : base(owner)
        {
        }
    }

    /// <summary>A column showing a data field.</summary>
    public class BoundField : GridColumn
    {
        public BoundField()
        {
            HtmlEncode = true;
        }

        public string DataField
        {
            get { return Get<string>("DataField", null); }
            set { Set("DataField", value); }
        }

        public string DataFormatString
        {
            get { return Get<string>("DataFormatString", null); }
            set { Set("DataFormatString", value); }
        }

        public bool HtmlEncode { get; set; }
        public string DataToolTipField { get; set; }
        public string NullDisplayText { get; set; }
        public string DataTooltipFormatString { get; set; }
        public bool DataSimulateTreeLevelField { get; set; }
        public FieldType FieldType { get; set; }

        internal override string Key
        {
            get { return ColumnID ?? DataField; }
        }

        internal override bool IsDataColumn
        {
            get { return true; }
        }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            object v = Util.GetValue(dataItem, DataField);
            string s = v == null ? (NullDisplayText ?? "") : Util.Format(v, DataFormatString);
            return HtmlEncode ? Util.Html(s) : s;
        }
    }

    /// <summary>A data column that can have an Editor (cell editing).</summary>
    public class RenderField : BoundField
    {
        private ControlBaseCollection editor;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection Editor
        {
            get { return editor ?? (editor = new ControlBaseCollection(this)); }
        }

        public string Renderer { get; set; }
        public string RendererArgument { get; set; }
        public string RendererFunction { get; set; }
        public string EmptyText { get; set; }
        public bool ClientHtmlEncode { get; set; }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            object v = Util.GetValue(dataItem, DataField);
            if (v is DateTime && string.IsNullOrEmpty(DataFormatString) && (Renderer == "Date" || FieldType == FieldType.Date))
            {
                return Util.Html(((DateTime)v).ToString(string.IsNullOrEmpty(RendererArgument) ? "yyyy-MM-dd" : RendererArgument));
            }
            return base.GetValue(dataItem, rowIndex);
        }

        internal ControlBase EditorControl
        {
            get { return editor != null && editor.Count > 0 ? editor[0] : null; }
        }
    }

    public class RowNumberField : GridColumn
    {
        public bool EnablePagingNumber { get; set; }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            int n = rowIndex + 1;
            if (EnablePagingNumber && Grid != null && Grid.AllowPaging)
            {
                n += Grid.PageIndex * Grid.PageSize;
            }
            return n.ToString();
        }
    }

    /// <summary>A column of links that raise RowCommand (or run OnClientClick).</summary>
    public class LinkButtonField : GridColumn
    {
        public LinkButtonField()
        {
            EnablePostBack = true;
        }

        public string Text { get; set; }
        public string DataTextField { get; set; }
        public string DataTextFormatString { get; set; }
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string DataCommandArgumentField { get; set; }
        public string ConfirmText { get; set; }
        public string ConfirmTitle { get; set; }
        public MessageBoxIcon ConfirmIcon { get; set; }
        public Target ConfirmTarget { get; set; }
        public string OnClientClick { get; set; }
        public bool EnablePostBack { get; set; }
        public Icon Icon { get; set; }
        public IconFont IconFont { get; set; }
        public string IconUrl { get; set; }
        public string ToolTipField { get; set; }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            if (!string.IsNullOrEmpty(DataTextField))
            {
                return Util.Html(Util.Format(Util.GetValue(dataItem, DataTextField), DataTextFormatString));
            }
            // When the link has an Icon but no Text, the cell shows the enum name of the icon as
            // text, for example "Delete", and IconFont is not read. FineUIPro draws the icon image
            // instead. An IconUrl without Text becomes an img tag in RenderCell.
            if (string.IsNullOrEmpty(Text) && (Icon != Icon.None || !string.IsNullOrEmpty(IconUrl)))
            {
                return Util.Html(Icon != Icon.None ? Icon.ToString() : "");
            }
            return Util.Html(Text);
        }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            string script = string.IsNullOrEmpty(OnClientClick) ? "" : OnClientClick + ";";
            if (EnablePostBack && Grid.HasRowCommand && !script.Contains("F.showWin("))
            {
                string post = Util.PostBack(Grid, "Command$" + row.RowIndex + "$" + ColumnIndex);
                // The confirmation always uses the Question icon, and ConfirmIcon and
                // ConfirmTarget are not read here. FineUIPro shows the dialog with the icon given
                // in ConfirmIcon, on the target given in ConfirmTarget.
                script += string.IsNullOrEmpty(ConfirmText) ? post : Confirm.GetShowReference(ConfirmText, ConfirmTitle ?? "", MessageBoxIcon.Question, post, null);
            }
            string text = Convert.ToString(row.Values[ColumnIndex]);
            if (!string.IsNullOrEmpty(IconUrl) && string.IsNullOrEmpty(Text))
            {
                text = "<img src=\"" + Util.Attr(Util.ResolveUrl(IconUrl)) + "\" alt=\"" + text + "\" />";
            }
            w.Write("<a href=\"javascript:;\" class=\"f-link\" onclick=\"F.stop(event);" + Util.Attr(script) + "\">" + text + "</a>");
        }
    }

    public class HyperLinkField : GridColumn
    {
        public string Text { get; set; }
        public string DataTextField { get; set; }
        public string DataTextFormatString { get; set; }
        public string NavigateUrl { get; set; }
        public string DataNavigateUrlFields { get; set; }
        public string DataNavigateUrlFormatString { get; set; }
        public bool UrlEncode { get; set; }
        public string Target { get; set; }
        public string DataToolTipField { get; set; }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            string text = !string.IsNullOrEmpty(DataTextField) ? Util.Format(Util.GetValue(dataItem, DataTextField), DataTextFormatString) : Text;
            return Util.Html(text);
        }

        internal override string GetRowUrl(object dataItem)
        {
            if (!string.IsNullOrEmpty(DataNavigateUrlFields))
            {
                object[] args = Util.SplitIds(DataNavigateUrlFields).Select(f => Util.GetValue(dataItem, f)).ToArray();
                string fmt = string.IsNullOrEmpty(DataNavigateUrlFormatString) ? "{0}" : DataNavigateUrlFormatString;
                return Util.ResolveUrl(string.Format(fmt, args.Select(a => UrlEncode ? HttpUtility.UrlEncode(Convert.ToString(a)) : a).ToArray()));
            }
            return Util.ResolveUrl(NavigateUrl);
        }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            string url = Grid.GetRowExtra(row.RowIndex, ColumnIndex);
            w.Write("<a class=\"f-link\" href=\"" + Util.Attr(url ?? "javascript:;") + "\"" + (string.IsNullOrEmpty(Target) ? "" : " target=\"" + Util.Attr(Target) + "\"")
                + ">" + row.Values[ColumnIndex] + "</a>");
        }
    }

    /// <summary>A column of links that open a Window with a per-row URL.</summary>
    public class WindowField : HyperLinkField
    {
        public string WindowID { get; set; }
        public string Title { get; set; }
        public string DataWindowTitleField { get; set; }
        public string DataWindowTitleFormatString { get; set; }
        public string DataIFrameUrlFields { get; set; }
        public string DataIFrameUrlFormatString { get; set; }
        public string IFrameUrl { get; set; }
        public Icon Icon { get; set; }

        internal override string GetRowUrl(object dataItem)
        {
            if (!string.IsNullOrEmpty(DataIFrameUrlFields))
            {
                object[] args = Util.SplitIds(DataIFrameUrlFields).Select(f => Util.GetValue(dataItem, f)).ToArray();
                string fmt = string.IsNullOrEmpty(DataIFrameUrlFormatString) ? "{0}" : DataIFrameUrlFormatString;
                return Util.ResolveUrl(string.Format(fmt, args));
            }
            return Util.ResolveUrl(IFrameUrl);
        }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            string url = Grid.GetRowExtra(row.RowIndex, ColumnIndex);
            Control win = Util.FindById(Grid.Page, WindowID);
            // The window title here is always the column's Title, because DataWindowTitleField and
            // DataWindowTitleFormatString are not read and Icon is ignored. FineUIPro can take a
            // per-row title from the data field. If WindowID finds no Window, the script stays
            // empty and the link does nothing.
            string script = win is Window ? ((Window)win).GetShowReference(url, Title) : "";
            w.Write("<a href=\"javascript:;\" class=\"f-link\" onclick=\"F.stop(event);" + Util.Attr(script) + "\">" + row.Values[ColumnIndex] + "</a>");
        }
    }

    public class ImageField : GridColumn
    {
        public string DataImageUrlField { get; set; }
        public string DataImageUrlFormatString { get; set; }
        public Unit ImageWidth { get; set; }
        public Unit ImageHeight { get; set; }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            object v = Util.GetValue(dataItem, DataImageUrlField);
            return Util.ResolveUrl(string.IsNullOrEmpty(DataImageUrlFormatString) ? Convert.ToString(v) : string.Format(DataImageUrlFormatString, v));
        }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            string url = Convert.ToString(row.Values[ColumnIndex]);
            if (url.Length > 0)
            {
                w.Write("<img src=\"" + Util.Attr(url) + "\" alt=\"\" style=\"" + (ImageWidth.IsEmpty ? "" : "width:" + ImageWidth + ";")
                    + (ImageHeight.IsEmpty ? "" : "height:" + ImageHeight + ";") + "\" />");
            }
        }
    }

    /// <summary>A column of check boxes showing a boolean field; with AutoPostBack a click raises RowCommand
    /// with the column's CommandName (argument "Command$row$col").</summary>
    public class CheckBoxField : GridColumn
    {
        public string DataField { get; set; }
        public bool RenderAsStaticField { get; set; }
        public bool AutoPostBack { get; set; }
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string Text { get; set; }

        internal override string Key
        {
            get { return ColumnID ?? DataField; }
        }

        internal override bool IsDataColumn
        {
            get { return true; }
        }

        internal override string GetValue(object dataItem, int rowIndex)
        {
            object v = Util.GetValue(dataItem, DataField);
            bool b = v is bool ? (bool)v : v != null && (v.ToString() == "1" || v.ToString().ToLower() == "true");
            return b ? "True" : "False";
        }

        public bool GetCheckedState(int rowIndex)
        {
            return Convert.ToString(Grid.Rows[rowIndex].Values[ColumnIndex]) == "True";
        }

        public void SetCheckedState(int rowIndex, bool isChecked)
        {
            Grid.Rows[rowIndex].Values[ColumnIndex] = isChecked ? "True" : "False";
        }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            bool on = Convert.ToString(row.Values[ColumnIndex]) == "True";
            string name = Grid.UniqueID + "$cb" + ColumnIndex;
            w.Write("<input type=\"checkbox\" name=\"" + name + "\" value=\"" + row.RowIndex + "\"" + (on ? " checked=\"checked\"" : "")
                + (RenderAsStaticField ? " disabled=\"disabled\"" : "")
                + (AutoPostBack ? " onclick=\"F.stop(event);" + Util.Attr(Util.PostBack(Grid, "Command$" + row.RowIndex + "$" + ColumnIndex)) + "\"" : " onclick=\"F.stop(event)\"")
                + " />");
            if (!RenderAsStaticField)
            {
                w.Write("<input type=\"hidden\" name=\"" + name + "$shown\" value=\"" + row.RowIndex + "\" />");
            }
        }
    }

    /// <summary>A column whose cells are instances of ItemTemplate (controls found by Rows[i].FindControl).</summary>
    public class TemplateField : GridColumn
    {
        internal override string GetValue(object dataItem, int rowIndex)
        {
            return Grid.TEMPLATE_PLACEHOLDER_PREFIX + (ColumnID ?? "c" + ColumnIndex);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(GridRow))]
        [Browsable(false)]
        public ITemplate ItemTemplate { get; set; }

        /// <summary>
        /// HeaderTemplate is never instantiated by this stub, so the header shows HeaderText.
        /// FineUIPro renders the header template in the column header.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(GridRow))]
        [Browsable(false)]
        public ITemplate HeaderTemplate { get; set; }

        /// <summary>
        /// RenderAsRowExpander is not read. The template is rendered as an ordinary cell in its
        /// column. FineUIPro renders such a column as an expandable area under the row instead.
        /// </summary>
        public bool RenderAsRowExpander { get; set; }

        internal override void RenderCell(HtmlTextWriter w, GridRow row)
        {
            Control holder = row.TemplateHolder(ColumnIndex);
            if (holder != null)
            {
                holder.RenderControl(w);
            }
        }
    }

    /// <summary>A header over several columns.</summary>
    public class GroupField : GridColumn
    {
        private GridColumnCollection columns;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns
        {
            get { return columns ?? (columns = new GridColumnCollection(this)); }
        }
    }

    // ---------------------------------------------------------------- the grid

    public class Grid : PanelBase, IPostBackEventHandler, IPostBackDataHandler
    {
        public event EventHandler<GridPageEventArgs> PageIndexChange;
        public event EventHandler<GridSortEventArgs> Sort;
        public event EventHandler<GridCommandEventArgs> RowCommand;
        public event EventHandler<GridRowClickEventArgs> RowClick;
        public event EventHandler<GridRowClickEventArgs> RowDoubleClick;
        public event EventHandler<GridRowSelectEventArgs> RowSelect;
        public event EventHandler<GridRowEventArgs> RowDataBound;
        public event EventHandler<GridPreRowEventArgs> PreRowDataBound;
        public event EventHandler PreDataBound;
        public event EventHandler DataBound;
        public event EventHandler FilterChange;

        internal bool HasRowCommand
        {
            get { return RowCommand != null; }
        }

        /// <summary>Rows[i].Values of a template column hold this prefix plus the column id; Rows[i].FindControl(column id)
        /// gives the cell's controls.</summary>
        public const string TEMPLATE_PLACEHOLDER_PREFIX = "#@TPL@#";

        public Grid()
        {
            Controls.Add(rowHolder);
            columns = new GridColumnCollection(this);
        }

        private readonly GridColumnCollection columns;
        private readonly Control rowHolder = new Control();
        private readonly GridRowCollection rows = new GridRowCollection();
        private readonly List<object[]> dataKeys = new List<object[]>();
        private List<string[]> extras = new List<string[]>();
        private List<GridColumn> leafCache;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        private ControlBaseCollection pageItems;

        /// <summary>Controls shown in the pager bar (e.g. a page size DropDownList).</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection PageItems
        {
            get { return pageItems ?? (pageItems = new ControlBaseCollection(this)); }
        }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataKeyNames
        {
            get { return Get<string[]>("DataKeyNames", new string[0]); }
            set { Set("DataKeyNames", value); }
        }

        public string DataIDField { get; set; }
        public string DataTextField { get; set; }
        public object DataSource { get; set; }
        /// <summary>
        /// DataSourceID and DataTextField are only stored. DataBind reads rows from DataSource
        /// alone, so a grid that is given just a DataSourceID binds no rows in this stub.
        /// </summary>
        public string DataSourceID { get; set; }

        public bool AllowPaging
        {
            get { return Get("AllowPaging", false); }
            set { Set("AllowPaging", value); }
        }

        public int PageSize
        {
            get { return Get("PageSize", 20); }
            set { Set("PageSize", value); }
        }

        public int PageIndex
        {
            get { return Get("PageIndex", 0); }
            set { Set("PageIndex", value); }
        }

        private bool recordCountSet;

        public int RecordCount
        {
            get { return Get("RecordCount", 0); }
            set
            {
                Set("RecordCount", value);
                recordCountSet = true;
            }
        }

        public int PageCount
        {
            get { return PageSize <= 0 ? 1 : Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public bool IsDatabasePaging
        {
            get { return Get("IsDatabasePaging", false); }
            set { Set("IsDatabasePaging", value); }
        }

        public bool AllowSorting
        {
            get { return Get("AllowSorting", false); }
            set { Set("AllowSorting", value); }
        }

        public string SortField
        {
            get { return Get<string>("SortField", null); }
            set { Set("SortField", value); }
        }

        public string SortDirection
        {
            get { return Get("SortDirection", "ASC"); }
            set { Set("SortDirection", value); }
        }

        /// <summary>
        /// No code in this stub reads EnableCheckBoxSelect. Every selectable row gets a selection
        /// check box whatever its value. FineUIPro adds the check box column only when this
        /// property is true.
        /// </summary>
        public bool EnableCheckBoxSelect
        {
            get { return Get("EnableCheckBoxSelect", false); }
            set { Set("EnableCheckBoxSelect", value); }
        }

        public bool EnableMultiSelect
        {
            get { return Get("EnableMultiSelect", true); }
            set { Set("EnableMultiSelect", value); }
        }

        public bool EnableRowClickEvent
        {
            get { return Get("EnableRowClickEvent", false); }
            set { Set("EnableRowClickEvent", value); }
        }

        public bool EnableRowDoubleClickEvent
        {
            get { return Get("EnableRowDoubleClickEvent", false); }
            set { Set("EnableRowDoubleClickEvent", value); }
        }

        public bool EnableRowSelectEvent
        {
            get { return Get("EnableRowSelectEvent", false); }
            set { Set("EnableRowSelectEvent", value); }
        }

        public bool AllowCellEditing
        {
            get { return Get("AllowCellEditing", false); }
            set { Set("AllowCellEditing", value); }
        }

        /// <summary>
        /// No code in this stub reads EnableSummary. The summary footer appears whenever
        /// SummaryData is set. FineUIPro shows the summary row only when EnableSummary is true.
        /// </summary>
        public bool EnableSummary
        {
            get { return Get("EnableSummary", false); }
            set { Set("EnableSummary", value); }
        }

        public bool ShowGridHeader
        {
            get { return Get("ShowGridHeader", true); }
            set { Set("ShowGridHeader", value); }
        }

        public string EmptyText
        {
            get { return Get<string>("EmptyText", null); }
            set { Set("EmptyText", value); }
        }

        /// <summary>
        /// Several grid options are only stored: ClearSelectionBeforePaging, CheckBoxSelectOnly,
        /// KeepCurrentSelection, ClicksToEdit, EnableTextSelection, EnableColumnLines,
        /// EnableRowLines, ForceFit, AllowColumnLocking, SummaryPosition, EnableHeaderMenu,
        /// EnableAfterEditEvent, LineColor and SortFieldAutoKeep. No code in this stub reads them,
        /// and they are not kept in ViewState. FineUIPro uses them to shape the grid's layout,
        /// selection and editing behaviour.
        /// </summary>
        public bool ClearSelectionBeforePaging { get; set; }
        public bool CheckBoxSelectOnly { get; set; }
        public bool KeepCurrentSelection { get; set; }
        public int ClicksToEdit { get; set; }
        public bool EnableTextSelection { get; set; }
        public bool EnableColumnLines { get; set; }
        public bool EnableRowLines { get; set; }
        public bool ForceFit { get; set; }
        public bool AllowColumnLocking { get; set; }
        public bool AllowFilters { get; set; }
        public string SummaryPosition { get; set; }
        public bool EnableHeaderMenu { get; set; }
        public bool EnableAfterEditEvent { get; set; }
        public string LineColor { get; set; }
        public bool SortFieldAutoKeep { get; set; }

        public JObject SummaryData
        {
            get
            {
                string s = Get<string>("SummaryData", null);
                return s == null ? null : JObject.Parse(s);
            }
            set { Set("SummaryData", value == null ? null : value.ToString(Newtonsoft.Json.Formatting.None)); }
        }

        /// <summary>The header filter (AllowFilters, columns with EnableFilter): a text box per such column under the
        /// header; a change posts back "Filter" (FilterChange). The entered texts, kept in ViewState, as
        /// [{column: ColumnID, filters: [{op: "contain", value: text}]}] (what PageBase.GetFilteredTable reads).</summary>
        public JArray FilteredData
        {
            get
            {
                var result = new JArray();
                foreach (var kv in FilterValues)
                {
                    result.Add(new JObject { ["column"] = kv.Key, ["filters"] = new JArray(new JObject { ["op"] = "contain", ["value"] = kv.Value }) });
                }
                return result;
            }
        }

        private Dictionary<string, string> FilterValues
        {
            get
            {
                string s = Get<string>("FilterValues", null);
                return s == null ? new Dictionary<string, string>() : Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(s);
            }
            set { Set("FilterValues", Newtonsoft.Json.JsonConvert.SerializeObject(value)); }
        }

        private List<GridColumn> FilterColumns
        {
            get { return AllowFilters ? LeafColumns.Where(c => c.EnableFilter && !c.Hidden && !string.IsNullOrEmpty(c.ColumnID)).ToList() : new List<GridColumn>(); }
        }

        public GridRowCollection Rows
        {
            get
            {
                EnsureChildControls();
                return rows;
            }
        }

        public List<object[]> DataKeys
        {
            get
            {
                EnsureChildControls();
                return dataKeys;
            }
        }

        // ----- columns

        internal List<GridColumn> LeafColumns
        {
            get
            {
                if (leafCache == null || leafCache.Count != CountLeaves(columns))
                {
                    leafCache = new List<GridColumn>();
                    AddLeaves(columns, leafCache);
                    for (int i = 0; i < leafCache.Count; i++)
                    {
                        leafCache[i].ColumnIndex = i;
                        leafCache[i].Grid = this;
                    }
                }
                return leafCache;
            }
        }

        private static int CountLeaves(IEnumerable<GridColumn> cols)
        {
            return cols.Sum(c => c is GroupField ? CountLeaves(((GroupField)c).Columns) : 1);
        }

        private void AddLeaves(IEnumerable<GridColumn> cols, List<GridColumn> list)
        {
            foreach (GridColumn c in cols)
            {
                c.Grid = this;
                if (c is GroupField)
                {
                    AddLeaves(((GroupField)c).Columns, list);
                }
                else
                {
                    list.Add(c);
                }
            }
        }

        private IEnumerable<GridColumn> AllColumns(IEnumerable<GridColumn> cols)
        {
            foreach (GridColumn c in cols)
            {
                yield return c;
                if (c is GroupField)
                {
                    foreach (GridColumn d in AllColumns(((GroupField)c).Columns))
                    {
                        yield return d;
                    }
                }
            }
        }

        public GridColumn FindColumn(string columnId)
        {
            var leaves = LeafColumns;
            return AllColumns(columns).FirstOrDefault(c => c.ColumnID == columnId)
                ?? leaves.FirstOrDefault(c => c.Key == columnId);
        }

        public GridColumn FindColumn(int columnIndex)
        {
            var leaves = LeafColumns;
            return columnIndex >= 0 && columnIndex < leaves.Count ? leaves[columnIndex] : null;
        }

        // ----- selection

        public int[] SelectedRowIndexArray
        {
            get { return Get("SelectedRowIndexArray", new int[0]); }
            set { Set("SelectedRowIndexArray", value ?? new int[0]); }
        }

        public int SelectedRowIndex
        {
            get
            {
                int[] a = SelectedRowIndexArray;
                return a.Length > 0 ? a[0] : -1;
            }
            set { SelectedRowIndexArray = value < 0 ? new int[0] : new[] { value }; }
        }

        public GridRow SelectedRow
        {
            get
            {
                int i = SelectedRowIndex;
                return i >= 0 && i < Rows.Count ? Rows[i] : null;
            }
        }

        private string RowIdOf(int index)
        {
            return index >= 0 && index < Rows.Count ? Rows[index].RowID : null;
        }

        public string SelectedRowID
        {
            get { return RowIdOf(SelectedRowIndex); }
            set { SelectedRowIDArray = value == null ? new string[0] : new[] { value }; }
        }

        public string[] SelectedRowIDArray
        {
            get { return SelectedRowIndexArray.Select(RowIdOf).Where(s => s != null).ToArray(); }
            set
            {
                var ids = new HashSet<string>(value ?? new string[0]);
                SelectedRowIndexArray = Enumerable.Range(0, Rows.Count).Where(i => ids.Contains(Rows[i].RowID)).ToArray();
            }
        }

        public void SelectAllRows()
        {
            SelectedRowIndexArray = Enumerable.Range(0, Rows.Count).ToArray();
        }

        public void ClearSelection()
        {
            SelectedRowIndexArray = new int[0];
        }

        // ----- data binding

        public override void DataBind()
        {
            if (PreDataBound != null)
            {
                PreDataBound(this, EventArgs.Empty);
            }
            var items = Util.GetItems(DataSource).Cast<object>().ToList();
            // The grid pages the data itself unless IsDatabasePaging is set, or the code has set RecordCount
            // and passes one page (as the pages' GetPagedDataTable does).
            bool codePages = IsDatabasePaging || (recordCountSet && items.Count <= PageSize);
            if (AllowPaging && !codePages)
            {
                RecordCount = items.Count;
                if (PageIndex >= PageCount)
                {
                    PageIndex = PageCount - 1;
                }
                items = items.Skip(PageIndex * PageSize).Take(PageSize).ToList();
            }
            else if (!AllowPaging)
            {
                RecordCount = items.Count;
            }
            recordCountSet = false;
            ClearRows();
            ChildControlsCreated = true;
            edit = null;
            var leaves = LeafColumns;
            string[] keyNames = DataKeyNames;
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                var row = new GridRow(this, i, leaves.Count) { DataItem = item };
                // A DataTable row keeps DBNull in its keys, as FineUIPro does (DataKeys[i][n].ToString() gives "").
                row.DataKeys = keyNames.Select(k => item is System.Data.DataRowView && ((System.Data.DataRowView)item).Row.Table.Columns.Contains(k) && ((System.Data.DataRowView)item)[k] == DBNull.Value ? DBNull.Value : Util.GetValue(item, k)).ToArray();
                rows.Add(row);
                dataKeys.Add(row.DataKeys);
                var extra = new string[leaves.Count];
                for (int c = 0; c < leaves.Count; c++)
                {
                    row.Values[c] = leaves[c].GetValue(item, i);
                    extra[c] = leaves[c].GetRowUrl(item);
                }
                extras.Add(extra);
                if (PreRowDataBound != null)
                {
                    PreRowDataBound(this, new GridPreRowEventArgs(row));
                }
                AddTemplates(row);
                rowHolder.Controls.Add(row);
                row.DataBind();
                if (RowDataBound != null)
                {
                    RowDataBound(this, new GridRowEventArgs(row));
                }
            }
            SelectedRowIndexArray = SelectedRowIndexArray.Where(i => i < rows.Count).ToArray();
            if (DataBound != null)
            {
                DataBound(this, EventArgs.Empty);
            }
        }

        private void AddTemplates(GridRow row)
        {
            foreach (TemplateField t in LeafColumns.OfType<TemplateField>())
            {
                var holder = new TemplateHolder { Column = t.ColumnIndex, ID = t.ColumnID ?? "c" + t.ColumnIndex };
                if (t.ItemTemplate != null)
                {
                    t.ItemTemplate.InstantiateIn(holder);
                }
                row.Controls.Add(holder);
            }
        }

        private void ClearRows()
        {
            rowHolder.Controls.Clear();
            rows.Clear();
            dataKeys.Clear();
            extras.Clear();
        }

        internal string GetRowExtra(int row, int column)
        {
            return row < extras.Count && column < extras[row].Length ? extras[row][column] : null;
        }

        private object[] savedRows;

        /// <summary>Rebuilds the rows (and their template controls) from ViewState on postback.</summary>
        protected override void CreateChildControls()
        {
            if (savedRows == null)
            {
                return;
            }
            ClearRows();
            int n = LeafColumns.Count;
            for (int i = 0; i < savedRows.Length; i++)
            {
                var a = (object[])savedRows[i];
                var row = new GridRow(this, i, n);
                var values = (object[])a[0];
                Array.Copy(values, row.Values, Math.Min(values.Length, n));
                row.DataKeys = (object[])a[1];
                row.RowCssClass = (string)a[2];
                var css = (string[])a[3];
                Array.Copy(css, row.CellCssClasses, Math.Min(css.Length, n));
                var ex = new string[n];
                var savedEx = (string[])a[4];
                Array.Copy(savedEx, ex, Math.Min(savedEx.Length, n));
                extras.Add(ex);
                rows.Add(row);
                dataKeys.Add(row.DataKeys);
                AddTemplates(row);
                rowHolder.Controls.Add(row);
            }
            savedRows = null;
        }

        protected override object SaveViewState()
        {
            var leaves = LeafColumns;
            var rowState = new object[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                GridRow r = rows[i];
                rowState[i] = new object[]
                {
                    r.Values.Select(v => v == null ? null : (object)Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray(),
                    r.DataKeys, r.RowCssClass, r.CellCssClasses, i < extras.Count ? extras[i] : new string[0]
                };
            }
            return new object[] { base.SaveViewState(), rowState };
        }

        protected override void LoadViewState(object savedState)
        {
            var a = (object[])savedState;
            base.LoadViewState(a[0]);
            savedRows = (object[])a[1];
            EnsureChildControls();
        }

        // ----- cell editing

        /// <summary>Edited state posted from the browser: keys in display order and the posted editor values.</summary>
        private class EditState
        {
            public List<string> Keys = new List<string>();
            public Dictionary<string, Dictionary<int, string>> Posted = new Dictionary<string, Dictionary<int, string>>();
        }

        private EditState edit;

        private bool Editable
        {
            get { return AllowCellEditing || LeafColumns.OfType<RenderField>().Any(r => r.EditorControl != null); }
        }

        private EditState CurrentEdit()
        {
            if (edit == null)
            {
                edit = new EditState();
                for (int i = 0; i < Rows.Count; i++)
                {
                    edit.Keys.Add(i.ToString());
                }
            }
            return edit;
        }

        private string OriginalText(int row, GridColumn c)
        {
            return HttpUtility.HtmlDecode(Convert.ToString(Rows[row].Values[c.ColumnIndex]) ?? "");
        }

        private string CurrentText(string key, GridColumn c)
        {
            Dictionary<int, string> posted;
            string v;
            if (CurrentEdit().Posted.TryGetValue(key, out posted) && posted.TryGetValue(c.ColumnIndex, out v))
            {
                return v;
            }
            int row;
            if (int.TryParse(key, out row) && row < Rows.Count)
            {
                return OriginalText(row, c);
            }
            return "";
        }

        private JToken Typed(GridColumn c, string v)
        {
            var rf = c as RenderField;
            bool numeric = rf != null && (rf.EditorControl is NumberBox || rf.FieldType == FieldType.Int || rf.FieldType == FieldType.Float);
            if (string.IsNullOrEmpty(v))
            {
                return numeric || (rf != null && (rf.EditorControl is DatePicker || rf.FieldType == FieldType.Date)) ? JValue.CreateNull() : new JValue(v);
            }
            if (c is CheckBoxField || (rf != null && (rf.EditorControl is CheckBox || rf.FieldType == FieldType.Boolean)))
            {
                return new JValue(v == "True" || v == "true" || v == "on" || v == "1");
            }
            decimal d;
            if (numeric && decimal.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                bool integer = rf.FieldType == FieldType.Int || (rf.EditorControl is NumberBox && ((NumberBox)rf.EditorControl).NoDecimal);
                return integer && d == decimal.Truncate(d) ? new JValue((long)d) : new JValue(d);
            }
            return new JValue(v);
        }

        private JObject RowValues(string key, bool onlyChanged)
        {
            var values = new JObject();
            int row;
            bool original = int.TryParse(key, out row);
            foreach (GridColumn c in LeafColumns.Where(c => c.IsDataColumn && c.Key != null))
            {
                string now = CurrentText(key, c);
                if (onlyChanged && original && now == OriginalText(row, c))
                {
                    continue;
                }
                values[c.Key] = Typed(c, now);
            }
            return values;
        }

        private string Status(string key)
        {
            int row;
            if (!int.TryParse(key, out row))
            {
                return "newadded";
            }
            return RowValues(key, true).Count > 0 ? "modified" : "unchanged";
        }

        /// <summary>Row index of a key: the original index, or for an added row Rows.Count + its number among the added rows.</summary>
        private int IndexOfKey(string key, int position)
        {
            int row;
            if (int.TryParse(key, out row))
            {
                return row;
            }
            var keys = CurrentEdit().Keys;
            return Rows.Count + keys.Take(position).Count(k => !k.All(char.IsDigit));
        }

        /// <summary>Every row as shown in the browser: {index, id, status, values}.</summary>
        public JArray GetMergedData()
        {
            var result = new JArray();
            var keys = CurrentEdit().Keys;
            for (int p = 0; p < keys.Count; p++)
            {
                string key = keys[p];
                int row;
                var o = new JObject { ["index"] = IndexOfKey(key, p), ["status"] = Status(key), ["values"] = RowValues(key, false) };
                if (int.TryParse(key, out row))
                {
                    o["id"] = Rows[row].RowID;
                }
                result.Add(o);
            }
            return result;
        }

        /// <summary>Changed rows: modified ones with their changed values, new ones, deleted ones.</summary>
        public JArray GetModifiedData()
        {
            var result = new JArray();
            var keys = CurrentEdit().Keys;
            for (int p = 0; p < keys.Count; p++)
            {
                string key = keys[p];
                string status = Status(key);
                if (status == "unchanged")
                {
                    continue;
                }
                int row;
                var o = new JObject { ["index"] = IndexOfKey(key, p), ["status"] = status, ["values"] = RowValues(key, status == "modified") };
                if (int.TryParse(key, out row))
                {
                    o["id"] = Rows[row].RowID;
                }
                result.Add(o);
            }
            foreach (int d in GetDeletedList())
            {
                result.Add(new JObject { ["index"] = d, ["status"] = "deleted", ["id"] = Rows[d].RowID });
            }
            return result;
        }

        public Dictionary<int, Dictionary<string, object>> GetModifiedDict()
        {
            var result = new Dictionary<int, Dictionary<string, object>>();
            foreach (string key in CurrentEdit().Keys)
            {
                int row;
                if (int.TryParse(key, out row))
                {
                    JObject changed = RowValues(key, true);
                    if (changed.Count > 0)
                    {
                        result[row] = changed.Properties().ToDictionary(p => p.Name, p => ((JValue)p.Value).Value);
                    }
                }
            }
            return result;
        }

        public List<Dictionary<string, object>> GetNewAddedList()
        {
            return CurrentEdit().Keys.Where(k => !k.All(char.IsDigit))
                .Select(k => RowValues(k, false).Properties().ToDictionary(p => p.Name, p => ((JValue)p.Value).Value)).ToList();
        }

        public List<int> GetDeletedList()
        {
            var keys = new HashSet<string>(CurrentEdit().Keys);
            return Enumerable.Range(0, Rows.Count).Where(i => !keys.Contains(i.ToString())).ToList();
        }

        /// <summary>Takes the edited values as the rows' values (new and deleted rows stay as they are).</summary>
        public void CommitChanges()
        {
            EditState e = CurrentEdit();
            foreach (var kv in e.Posted)
            {
                int row;
                if (int.TryParse(kv.Key, out row) && row < Rows.Count)
                {
                    foreach (var cell in kv.Value)
                    {
                        Rows[row].Values[cell.Key] = Util.Html(cell.Value);
                    }
                }
            }
            e.Posted.Clear();
        }

        /// <summary>Adds a row on the server (values by column key).</summary>
        public void AddNewRecord(JObject values, bool appendToEnd)
        {
            EditState e = CurrentEdit();
            string key = "n" + e.Keys.Count(k => k.StartsWith("n")) + "s";
            var posted = new Dictionary<int, string>();
            foreach (GridColumn c in LeafColumns.Where(c => c.Key != null && values[c.Key] != null))
            {
                posted[c.ColumnIndex] = values[c.Key].ToString();
            }
            e.Posted[key] = posted;
            if (appendToEnd)
            {
                e.Keys.Add(key);
            }
            else
            {
                e.Keys.Insert(0, key);
            }
        }

        public void AddNewRecord(JObject values)
        {
            AddNewRecord(values, true);
        }

        public void DeleteSelectedRows()
        {
            EditState e = CurrentEdit();
            foreach (int i in SelectedRowIndexArray)
            {
                e.Keys.Remove(i.ToString());
            }
            ClearSelection();
        }

        // ----- client scripts

        public string GetNoSelectionAlertReference(string message)
        {
            return "if(F.gridSel(" + Util.JS(ClientID) + ").length==0){F.alert(" + Util.JS(message) + ",'','Warning');return false;}";
        }

        public string GetNoSelectionAlertReference(string message, string title)
        {
            return "if(F.gridSel(" + Util.JS(ClientID) + ").length==0){F.alert(" + Util.JS(message) + "," + Util.JS(title) + ",'Warning');return false;}";
        }

        public string GetSelectedCountReference()
        {
            return "F.gridSel(" + Util.JS(ClientID) + ").length";
        }

        public string GetDeleteSelectedRowsReference()
        {
            return "F.gridDelete(" + Util.JS(ClientID) + ");";
        }

        public string GetAddNewRecordReference(JObject defaultValues, bool appendToEnd)
        {
            return "F.gridAdd(" + Util.JS(ClientID) + "," + (defaultValues ?? new JObject()).ToString(Newtonsoft.Json.Formatting.None) + "," + (appendToEnd ? "true" : "false") + ");";
        }

        public string GetAddNewRecordReference(JObject defaultValues)
        {
            return GetAddNewRecordReference(defaultValues, true);
        }

        public string GetAddNewRecordReference()
        {
            return GetAddNewRecordReference(new JObject(), true);
        }

        public string GetSelectRowReference(int rowIndex)
        {
            return "F.gridSelect(" + Util.JS(ClientID) + "," + rowIndex + ");";
        }

        // ----- posted data and events

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID + "$shown"] == null)
            {
                return false;
            }
            var sel = new List<int>();
            foreach (string s in postCollection.GetValues(UniqueID + "$sel") ?? new string[0])
            {
                int i;
                if (int.TryParse(s, out i) && i >= 0 && i < Rows.Count && !sel.Contains(i))
                {
                    sel.Add(i);
                }
            }
            SelectedRowIndexArray = sel.ToArray();
            if (FilterColumns.Count > 0)
            {
                var filters = new Dictionary<string, string>();
                foreach (GridColumn c in FilterColumns)
                {
                    string v = (postCollection[UniqueID + "$filter$" + c.ColumnID] ?? "").Trim();
                    if (v.Length > 0)
                    {
                        filters[c.ColumnID] = v;
                    }
                }
                FilterValues = filters;
            }
            foreach (CheckBoxField cb in LeafColumns.OfType<CheckBoxField>())
            {
                string name = UniqueID + "$cb" + cb.ColumnIndex;
                var shown = postCollection.GetValues(name + "$shown");
                if (shown == null)
                {
                    continue;
                }
                var on = new HashSet<string>(postCollection.GetValues(name) ?? new string[0]);
                foreach (string s in shown)
                {
                    int i;
                    if (int.TryParse(s, out i) && i < Rows.Count)
                    {
                        Rows[i].Values[cb.ColumnIndex] = on.Contains(s) ? "True" : "False";
                    }
                }
            }
            string keys = postCollection[UniqueID + "$rows"];
            if (keys != null)
            {
                edit = new EditState();
                edit.Keys.AddRange(keys.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                string prefix = UniqueID + "$e$";
                foreach (string name in postCollection.AllKeys)
                {
                    if (name == null || !name.StartsWith(prefix))
                    {
                        continue;
                    }
                    string[] parts = name.Substring(prefix.Length).Split('$');
                    int col;
                    if (parts.Length == 2 && int.TryParse(parts[1], out col))
                    {
                        string[] vals = postCollection.GetValues(name);
                        string value = vals.Length > 1 ? string.Join(",", vals) : vals[0];
                        // Only modified cells count as posted: an unchanged cell would otherwise
                        // overwrite, at CommitChanges, a value the page set on the server.
                        int row;
                        GridColumn column = LeafColumns.FirstOrDefault(c => c.ColumnIndex == col);
                        if (int.TryParse(parts[0], out row) && row < Rows.Count && column != null && value == OriginalText(row, column))
                        {
                            continue;
                        }
                        Dictionary<int, string> d;
                        if (!edit.Posted.TryGetValue(parts[0], out d))
                        {
                            edit.Posted[parts[0]] = d = new Dictionary<int, string>();
                        }
                        d[col] = value;
                    }
                }
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        private void SelectIfNot(int row)
        {
            if (!SelectedRowIndexArray.Contains(row))
            {
                SelectedRowIndexArray = new[] { row };
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] a = (eventArgument ?? "").Split('$');
            int n;
            switch (a[0])
            {
                case "Page":
                    if (a.Length > 1 && int.TryParse(a[1], out n))
                    {
                        n = Math.Max(0, n);
                        PageIndex = n;
                        // A page change clears the selection every time, regardless of
                        // ClearSelectionBeforePaging. In FineUIPro, that property decides whether
                        // the selection is cleared when paging.
                        ClearSelection();
                        if (PageIndexChange != null)
                        {
                            PageIndexChange(this, new GridPageEventArgs(n));
                        }
                    }
                    break;
                case "Sort":
                    if (a.Length > 1)
                    {
                        string field = a[1];
                        string dir = a.Length > 2 ? a[2].ToUpperInvariant() : (field == SortField && SortDirection == "ASC" ? "DESC" : "ASC");
                        SortField = field;
                        SortDirection = dir;
                        GridColumn col = LeafColumns.FirstOrDefault(c => c.SortField == field);
                        var args = new GridSortEventArgs(field, dir, col == null ? -1 : col.ColumnIndex);
                        args.ColumnID = col == null ? null : col.ColumnID;
                        if (Sort != null)
                        {
                            Sort(this, args);
                        }
                    }
                    break;
                case "Command":
                    int col2;
                    if (a.Length > 2 && int.TryParse(a[1], out n) && int.TryParse(a[2], out col2) && n < Rows.Count)
                    {
                        // A click in a row selects that row first, as in the browser.
                        SelectIfNot(n);
                        GridColumn c = FindColumn(col2);
                        string name = c is LinkButtonField ? ((LinkButtonField)c).CommandName : c is CheckBoxField ? ((CheckBoxField)c).CommandName : null;
                        string arg = c is LinkButtonField ? ((LinkButtonField)c).CommandArgument : c is CheckBoxField ? ((CheckBoxField)c).CommandArgument : null;
                        var args = new GridCommandEventArgs(n, col2, name, arg, Rows[n].RowID);
                        args.ColumnID = c == null ? null : c.ColumnID;
                        args.Checked = c is CheckBoxField && ((CheckBoxField)c).GetCheckedState(n);
                        if (RowCommand != null)
                        {
                            RowCommand(this, args);
                        }
                    }
                    break;
                case "RowClick":
                case "RowDoubleClick":
                case "RowSelect":
                    if (a.Length > 1 && int.TryParse(a[1], out n) && n < Rows.Count)
                    {
                        SelectIfNot(n);
                        string id = Rows[n].RowID;
                        if (a[0] == "RowClick" && RowClick != null)
                        {
                            RowClick(this, new GridRowClickEventArgs(n, id));
                        }
                        if (a[0] == "RowDoubleClick" && RowDoubleClick != null)
                        {
                            RowDoubleClick(this, new GridRowClickEventArgs(n, id));
                        }
                        if (a[0] == "RowSelect" && RowSelect != null)
                        {
                            RowSelect(this, new GridRowSelectEventArgs(n, id));
                        }
                    }
                    break;
                case "Filter":
                    if (FilterChange != null)
                    {
                        FilterChange(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        // ----- rendering

        private string AlignStyle(TextAlign a)
        {
            return a == TextAlign.Left ? "" : "text-align:" + a.ToString().ToLowerInvariant() + ";";
        }

        private int Depth(IEnumerable<GridColumn> cols)
        {
            return cols.Any() ? cols.Max(c => c is GroupField ? 1 + Depth(((GroupField)c).Columns) : 1) : 0;
        }

        private void RenderHeaderRows(HtmlTextWriter w)
        {
            int depth = Depth(columns);
            var level = columns.Cast<GridColumn>().ToList();
            for (int d = 0; d < depth; d++)
            {
                w.Write("<tr>");
                if (d == 0)
                {
                    w.Write("<th class=\"f-selcol\" rowspan=\"" + depth + "\">" + (EnableMultiSelect ? "<input type=\"checkbox\" onclick=\"F.gridAll(this)\" />" : "") + "</th>");
                }
                var next = new List<GridColumn>();
                foreach (GridColumn c in level)
                {
                    if (c.Hidden)
                    {
                        continue;
                    }
                    var g = c as GroupField;
                    if (g != null)
                    {
                        int span = CountVisibleLeaves(g.Columns);
                        w.Write("<th colspan=\"" + span + "\" style=\"text-align:center\">" + g.HeaderText + "</th>");
                        next.AddRange(g.Columns);
                        continue;
                    }
                    string style = (c.Width.IsEmpty ? (c is RowNumberField ? "width:36px;" : "") : "width:" + c.Width + ";") + AlignStyle(c.HeaderTextAlign);
                    w.Write("<th rowspan=\"" + (depth - d) + "\"" + (style.Length > 0 ? " style=\"" + style + "\"" : "") + ">");
                    if (AllowSorting && !string.IsNullOrEmpty(c.SortField))
                    {
                        string mark = c.SortField == SortField ? (SortDirection == "DESC" ? " &#9660;" : " &#9650;") : "";
                        w.Write("<a href=\"javascript:;\" class=\"f-sort\" onclick=\"" + Util.Attr(Util.PostBack(this, "Sort$" + c.SortField)) + "\">" + c.HeaderText + mark + "</a>");
                    }
                    else
                    {
                        w.Write(c.HeaderText);
                    }
                    w.Write("</th>");
                }
                w.Write("</tr>");
                level = next;
            }
            var filterColumns = FilterColumns;
            if (filterColumns.Count > 0)
            {
                var values = FilterValues;
                w.Write("<tr class=\"f-filter\"><th></th>");
                foreach (GridColumn c in LeafColumns.Where(c => !c.Hidden))
                {
                    w.Write("<th>");
                    if (filterColumns.Contains(c))
                    {
                        string v;
                        values.TryGetValue(c.ColumnID, out v);
                        w.Write("<input type=\"text\" style=\"width:90%\" name=\"" + Util.Attr(UniqueID + "$filter$" + c.ColumnID) + "\" value=\"" + Util.Attr(v ?? "")
                            + "\" onchange=\"" + Util.Attr(Util.PostBack(this, "Filter")) + "\" />");
                    }
                    w.Write("</th>");
                }
                w.Write("</tr>");
            }
        }

        private static int CountVisibleLeaves(IEnumerable<GridColumn> cols)
        {
            return cols.Where(c => !c.Hidden).Sum(c => c is GroupField ? CountVisibleLeaves(((GroupField)c).Columns) : 1);
        }

        private void RenderEditor(HtmlTextWriter w, string key, GridColumn c, string value)
        {
            var rf = (RenderField)c;
            string name = UniqueID + "$e$" + key + "$" + c.ColumnIndex;
            ControlBase ed = rf.EditorControl;
            string colKey = Util.Attr(c.Key ?? "");
            if (ed is DropDownList)
            {
                w.Write("<select name=\"" + name + "\" data-key=\"" + colKey + "\">");
                // A cell whose value is none of the items stays empty (as an unedited cell), not the first item.
                if (!((DropDownList)ed).Items.Cast<ListItem>().Any(it => it.Value == value || it.Text == value))
                {
                    w.Write("<option value=\"\" selected=\"selected\"></option>");
                }
                foreach (ListItem it in ((DropDownList)ed).Items)
                {
                    bool sel = it.Value == value || it.Text == value;
                    w.Write("<option value=\"" + Util.Attr(it.Value) + "\"" + (sel ? " selected=\"selected\"" : "") + ">" + Util.Html(it.Text) + "</option>");
                }
                w.Write("</select>");
            }
            else if (ed is CheckBox)
            {
                w.Write("<input type=\"hidden\" name=\"" + name + "\" value=\"" + (value == "True" ? "True" : "False") + "\" data-key=\"" + colKey + "\" />"
                    + "<input type=\"checkbox\"" + (value == "True" ? " checked=\"checked\"" : "") + " onclick=\"this.previousSibling.value=this.checked?'True':'False'\" />");
            }
            else
            {
                string type = ed is DatePicker && ((DatePicker)ed).DateFormatString == "yyyy-MM-dd" ? "date" : "text";
                if (type == "date" && value.Length > 10)
                {
                    DateTime dt;
                    if (DateTime.TryParse(value, out dt))
                    {
                        value = dt.ToString("yyyy-MM-dd");
                    }
                }
                w.Write("<input type=\"" + type + "\" class=\"f-celledit\" name=\"" + name + "\" value=\"" + Util.Attr(value) + "\" data-key=\"" + colKey + "\"" + (ed.Enabled ? "" : " readonly=\"readonly\"") + " />");
            }
        }

        private void RenderRow(HtmlTextWriter w, GridRow row, string key, bool template)
        {
            bool selected = row != null && SelectedRowIndexArray.Contains(row.RowIndex);
            int index = row == null ? -1 : row.RowIndex;
            string attrs = row == null ? "" : string.Concat(row.RowAttributes.Select(kv => " " + Util.Attr(kv.Key) + "=\"" + Util.Attr(kv.Value) + "\""));
            w.Write("<tr class=\"f-row" + (selected ? " f-selected" : "") + (row != null && !string.IsNullOrEmpty(row.RowCssClass) ? " " + row.RowCssClass : "")
                + (template ? " f-newtpl" : "") + "\" data-index=\"" + index + "\" data-key=\"" + Util.Attr(key) + "\""
                + (row == null ? "" : " data-rowid=\"" + Util.Attr(row.RowID) + "\"") + attrs
                + (template ? " style=\"display:none\"" : "") + ">");
            // Every row that has RowSelectable set gets a check box in the leading cell, whatever
            // EnableCheckBoxSelect holds. That check box's posted "$sel" value is how the server
            // learns the selection. FineUIPro shows such a check box column only when
            // EnableCheckBoxSelect is set.
            w.Write("<td class=\"f-selcol\">");
            if (row != null && row.RowSelectable)
            {
                w.Write("<input type=\"checkbox\" class=\"f-sel\" name=\"" + UniqueID + "$sel\" value=\"" + index + "\"" + (selected ? " checked=\"checked\"" : "")
                    + " onclick=\"F.gridCheck(this,event)\" />");
            }
            if (row == null && !template)
            {
                // A row added on the server keeps the values of its columns without an editor (hidden ones too) in the page.
                foreach (GridColumn c in LeafColumns.Where(c => c.IsDataColumn && c.Key != null && (c.Hidden || !(c is RenderField) || ((RenderField)c).EditorControl == null)))
                {
                    w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$e$" + key + "$" + c.ColumnIndex + "\" value=\"" + Util.Attr(c is CheckBoxField && CurrentText(key, c) == "" ? "False" : CurrentText(key, c)) + "\" />");
                }
            }
            w.Write("</td>");
            foreach (GridColumn c in LeafColumns)
            {
                if (c.Hidden)
                {
                    continue;
                }
                string css = row == null ? null : row.CellCssClasses[c.ColumnIndex];
                string style = AlignStyle(c.TextAlign);
                w.Write("<td" + (string.IsNullOrEmpty(css) ? "" : " class=\"" + Util.Attr(css) + "\"") + (style.Length > 0 ? " style=\"" + style + "\"" : "") + ">");
                var rf = c as RenderField;
                if (rf != null && rf.EditorControl != null && (AllowCellEditing || Editable))
                {
                    RenderEditor(w, key, c, template ? "" : CurrentText(key, c));
                }
                else if (row != null)
                {
                    c.RenderCell(w, row);
                }
                else if (!template && c.IsDataColumn && c.Key != null && c is RenderField)
                {
                    w.Write(Util.Html(CurrentText(key, c)));
                }
                w.Write("</td>");
            }
            w.Write("</tr>");
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            var leaves = LeafColumns;
            bool editable = Editable;
            string rowClick = EnableRowClickEvent ? "RowClick" : EnableRowSelectEvent ? "RowSelect" : "";
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            // The grid here is written out as a plain HTML table with a pager, and the form inputs
            // described above carry the selection, edits and filters back to the server. FineUIPro
            // instead builds the grid in the browser with its own client script and posts the
            // grid's state in its own format. Markup or client behaviour seen here therefore says
            // nothing about the real control.
            w.Write("<div class=\"f-gridwrap\"><table class=\"f-grid\" id=\"" + ClientID + "_t\" data-uid=\"" + Util.Attr(UniqueID) + "\" data-multi=\""
                + (EnableMultiSelect ? 1 : 0) + "\" data-click=\"" + rowClick + "\" data-dblclick=\"" + (EnableRowDoubleClickEvent ? 1 : 0) + "\">");
            if (ShowGridHeader)
            {
                w.Write("<thead>");
                RenderHeaderRows(w);
                w.Write("</thead>");
            }
            w.Write("<tbody>");
            EditState e = editable ? CurrentEdit() : null;
            if (editable)
            {
                foreach (string key in e.Keys)
                {
                    int r;
                    RenderRow(w, int.TryParse(key, out r) && r < rows.Count ? rows[r] : null, key, false);
                }
                RenderRow(w, null, "__KEY__", true);
            }
            else
            {
                foreach (GridRow row in rows)
                {
                    RenderRow(w, row, row.RowIndex.ToString(), false);
                }
            }
            if (rows.Count == 0 && !string.IsNullOrEmpty(EmptyText) && !editable)
            {
                w.Write("<tr><td colspan=\"" + (leaves.Count + 1) + "\" class=\"f-empty\">" + EmptyText + "</td></tr>");
            }
            w.Write("</tbody>");
            JObject summary = SummaryData;
            // A footer row is written whenever SummaryData holds an object, even when
            // EnableSummary is false, and SummaryPosition has no effect. Each visible leaf column
            // shows the entry under its ColumnID first, else under its Key. For example, a
            // BoundField with no ColumnID and DataField "Price" shows summary["Price"].
            if (summary != null)
            {
                w.Write("<tfoot><tr class=\"f-summary\"><td></td>");
                foreach (GridColumn c in leaves.Where(c => !c.Hidden))
                {
                    JToken v = (c.ColumnID != null ? summary[c.ColumnID] : null) ?? (c.Key != null ? summary[c.Key] : null);
                    w.Write("<td>" + (v == null ? "" : Util.Html(v.ToString())) + "</td>");
                }
                w.Write("</tr></tfoot>");
            }
            w.Write("</table></div>");
            if (editable)
            {
                w.Write("<input type=\"hidden\" class=\"f-rowkeys\" name=\"" + UniqueID + "$rows\" value=\"" + Util.Attr(string.Join(",", e.Keys)) + "\" />");
            }
            if (AllowPaging)
            {
                RenderPager(w);
            }
        }

        private void RenderPager(HtmlTextWriter w)
        {
            int count = PageCount;
            int page = PageIndex;
            Func<int, string, bool, string> link = (p, text, on) => on
                ? "<a href=\"javascript:;\" onclick=\"" + Util.Attr(Util.PostBack(this, "Page$" + p)) + "\">" + text + "</a>"
                : "<span class=\"f-off\">" + text + "</span>";
            w.Write("<div class=\"f-pager\">");
            w.Write(link(0, "&laquo;", page > 0) + " " + link(page - 1, "&lsaquo;", page > 0));
            w.Write(" <span class=\"f-pageinfo\">" + (page + 1) + " / " + count + "</span> ");
            w.Write(link(page + 1, "&rsaquo;", page < count - 1) + " " + link(count - 1, "&raquo;", page < count - 1));
            w.Write(" <span class=\"f-total\">" + RecordCount + "</span>");
            foreach (ControlBase c in PageItems)
            {
                c.RenderControl(w);
            }
            w.Write("</div>");
        }
    }
}
