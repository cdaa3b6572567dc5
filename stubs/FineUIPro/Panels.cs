// Stand-in for FineUIPro's buttons and containers: Button, LinkButton, HyperLink, Image, Toolbar and its
// parts, Menu/MenuButton, Panel, ContentPanel, GroupPanel, Form/FormRow, SimpleForm, Region/RegionPanel,
// TabStrip/Tab, Accordion/AccordionPane. Containers render divs with their Toolbars and Items.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro
{
    /// <summary>Clickable button: runs OnClientClick, checks ValidateForms in the browser, asks ConfirmText,
    /// then posts back (argument ""); the server checks the forms again before raising Click.</summary>
    public class Button : ControlBase, IPostBackEventHandler
    {
        public event EventHandler Click;

        public event CommandEventHandler Command;

        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value); }
        }

        public string OnClientClick
        {
            get { return Get<string>("OnClientClick", null); }
            set { Set("OnClientClick", value); }
        }

        public string ConfirmText
        {
            get { return Get<string>("ConfirmText", null); }
            set { Set("ConfirmText", value); }
        }

        public string ConfirmTitle
        {
            get { return Get<string>("ConfirmTitle", null); }
            set { Set("ConfirmTitle", value); }
        }

        public MessageBoxIcon ConfirmIcon { get; set; }

        public Target ConfirmTarget { get; set; }

        public bool EnablePostBack
        {
            get { return Get("EnablePostBack", true); }
            set { Set("EnablePostBack", value); }
        }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] ValidateForms
        {
            get { return Get<string[]>("ValidateForms", null); }
            set { Set("ValidateForms", value); }
        }

        public bool ValidateMessageBox { get; set; }

        public Target ValidateTarget { get; set; }

        public string CommandName
        {
            get { return Get<string>("CommandName", null); }
            set { Set("CommandName", value); }
        }

        public string CommandArgument
        {
            get { return Get<string>("CommandArgument", null); }
            set { Set("CommandArgument", value); }
        }

        public Icon Icon
        {
            get { return Get("Icon", Icon.None); }
            set { Set("Icon", value); }
        }

        public IconFont IconFont
        {
            get { return Get("IconFont", IconFont.None); }
            set { Set("IconFont", value); }
        }

        public string IconUrl
        {
            get { return Get<string>("IconUrl", null); }
            set { Set("IconUrl", value); }
        }

        /// <summary>
        /// This stub never reads DisableControlBeforePostBack, so the button stays enabled while
        /// its postback is under way. In FineUIPro, setting it disables the button before the page
        /// posts back.
        /// </summary>
        public bool DisableControlBeforePostBack { get; set; }

        public bool EnableDefaultState { get; set; }

        public string Size { get; set; }

        public string Type { get; set; }

        public bool Pressed { get; set; }

        public bool EnableToggle { get; set; }

        private Menu menu;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Menu Menu
        {
            get { return menu; }
            set
            {
                menu = value;
                if (value != null)
                {
                    Controls.Add(value);
                }
            }
        }

        /// <summary>Script run by a click.</summary>
        public string GetClickScript()
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(OnClientClick))
            {
                sb.Append(OnClientClick).Append(';');
            }
            // Without a server handler, or when the client script opens a window, no postback (a full page
            // postback would close the window again).
            bool opensWindow = !string.IsNullOrEmpty(OnClientClick) && OnClientClick.Contains("F.showWin(");
            if (!EnablePostBack || (Click == null && Command == null) || opensWindow)
            {
                return sb.ToString();
            }
            string[] forms = ValidateForms;
            if (forms != null && forms.Length > 0)
            {
                sb.Append("if(!F.validate([").Append(string.Join(",", forms.Select(f => Util.JS(FormClientId(f))))).Append("]))return false;");
            }
            string post = Util.PostBack(this, "");
            if (!string.IsNullOrEmpty(ConfirmText))
            {
                // The confirm box always gets the question icon here, and ConfirmIcon and
                // ConfirmTarget are not read. In FineUIPro, ConfirmIcon sets the icon that the
                // confirm box shows.
                sb.Append(Confirm.GetShowReference(ConfirmText, ConfirmTitle ?? "", MessageBoxIcon.Question, post, null));
            }
            else
            {
                sb.Append(post);
            }
            return sb.ToString();
        }

        private string FormClientId(string id)
        {
            Control c = (NamingContainer == null ? null : NamingContainer.FindControl(id)) ?? Util.FindById(Page, id);
            return c == null ? id : c.ClientID;
        }

        /// <summary>Server-side check of the ValidateForms fields; shows the first message and returns false.</summary>
        internal bool ValidateOnServer()
        {
            string[] forms = ValidateForms;
            if (forms == null)
            {
                return true;
            }
            foreach (string id in forms)
            {
                Control form = (NamingContainer == null ? null : NamingContainer.FindControl(id)) ?? Util.FindById(Page, id);
                if (form == null)
                {
                    continue;
                }
                var fields = new List<Field>();
                if (form is Field)
                {
                    fields.Add((Field)form);
                }
                fields.AddRange(Util.Descendants(form).OfType<Field>());
                foreach (Field f in fields)
                {
                    if (IsHiddenUpTo(f, form))
                    {
                        continue;
                    }
                    string msg = f.Validate();
                    if (msg != null)
                    {
                        Alert.Show(msg, "", MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool IsHiddenUpTo(Control c, Control top)
        {
            for (Control p = c; p != null && p != top; p = p.Parent)
            {
                if (p is ControlBase && ((ControlBase)p).Hidden)
                {
                    return true;
                }
            }
            return false;
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (!IsEnabled || !ValidateOnServer())
            {
                return;
            }
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
            if (Command != null)
            {
                Command(this, new CommandEventArgs(CommandName, CommandArgument));
            }
        }

        /// <summary>
        /// Only IconUrl becomes an image in this stub. The Icon and IconFont properties draw
        /// nothing, whereas in FineUIPro they put a built-in icon image or a font icon on the
        /// button.
        /// </summary>
        protected string IconHtml()
        {
            if (!string.IsNullOrEmpty(IconUrl))
            {
                return "<img class=\"f-icon\" src=\"" + Util.Attr(Util.ResolveUrl(IconUrl)) + "\" alt=\"\" />";
            }
            return "";
        }

        protected override void Render(HtmlTextWriter w)
        {
            string click = GetClickScript();
            w.Write("<button type=\"button\" id=\"" + ClientID + "\" class=\"f-btn" + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass) + "\"");
            string style = GetStyle();
            if (style.Length > 0)
            {
                w.Write(" style=\"" + Util.Attr(style) + "\"");
            }
            if (!string.IsNullOrEmpty(ToolTip))
            {
                w.Write(" title=\"" + Util.Attr(ToolTip) + "\"");
            }
            if (!IsEnabled)
            {
                w.Write(" disabled=\"disabled\"");
            }
            if (menu != null)
            {
                click = "F.toggle('" + menu.ClientID + "');" + (EnablePostBack && Click != null ? click : "");
            }
            w.Write(" onclick=\"" + Util.Attr(click) + "\">" + IconHtml() + Util.Html(Text) + (menu != null ? " &#9662;" : "") + "</button>");
            if (menu != null)
            {
                menu.RenderControl(w);
            }
        }
    }

    /// <summary>A button in a Menu.</summary>
    public class MenuButton : Button
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div class=\"f-menuitem\"" + (Hidden ? " style=\"display:none\"" : "") + ">");
            base.Render(w);
            w.Write("</div>");
        }
    }

    public class MenuText : ControlBase
    {
        public string Text { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "div", "f-menuitem");
            w.Write(Util.Html(Text) + "</div>");
        }
    }

    public class MenuSeparator : ControlBase
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<hr class=\"f-menusep\" />");
        }
    }

    public class MenuCheckBox : CheckBox
    {
    }

    /// <summary>A menu (context menu of a grid or the drop-down of a button): a hidden list of its Items.
    /// The markup's rowcontextmenu Listener is not read: a right click on a grid row selects the row and shows
    /// the page's context menu (of several, the one numbered like the grid: Grid2 - Menu2); a MenuButton click
    /// then posts back with that row in the grid's selection.</summary>
    public class Menu : ControlBase
    {
        private ControlBaseCollection items;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection Items
        {
            get { return items ?? (items = new ControlBaseCollection(this)); }
        }

        public bool ShowBorder { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            // A menu outside a button is a context menu: the script shows it on a right click in a grid.
            string cls = Parent is Button ? "f-menu" : "f-menu f-ctxmenu";
            w.Write("<div id=\"" + ClientID + "\" class=\"" + cls + "\" style=\"display:none\" onclick=\"this.style.display='none'\">");
            foreach (ControlBase c in Items)
            {
                c.RenderControl(w);
            }
            w.Write("</div>");
        }
    }

    public class LinkButton : Button
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<a href=\"javascript:;\" id=\"" + ClientID + "\" class=\"f-link\"" + (Hidden ? " style=\"display:none\"" : "")
                + (IsEnabled ? " onclick=\"" + Util.Attr(GetClickScript()) + "\"" : "") + ">" + Util.Html(Text) + "</a>");
        }
    }

    public class HyperLink : ControlBase
    {
        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value); }
        }

        public string NavigateUrl
        {
            get { return Get<string>("NavigateUrl", null); }
            set { Set("NavigateUrl", value); }
        }

        public string Target { get; set; }

        public bool EncodeText { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<a id=\"" + ClientID + "\" class=\"f-link\" href=\"" + Util.Attr(Util.ResolveUrl(NavigateUrl) ?? "javascript:;") + "\""
                + (string.IsNullOrEmpty(Target) ? "" : " target=\"" + Util.Attr(Target) + "\"") + (Hidden ? " style=\"display:none\"" : "") + ">"
                + Util.Html(Text) + "</a>");
        }
    }

    public class Image : ControlBase
    {
        public string ImageUrl
        {
            get { return Get<string>("ImageUrl", null); }
            set { Set("ImageUrl", value); }
        }

        public string AlternateText { get; set; }

        public Unit ImageWidth { get; set; }

        public Unit ImageHeight { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<img id=\"" + ClientID + "\" src=\"" + Util.Attr(Util.ResolveUrl(ImageUrl)) + "\" alt=\"" + Util.Attr(AlternateText) + "\"");
            string style = GetStyle();
            if (!ImageWidth.IsEmpty)
            {
                style += "width:" + ImageWidth + ";";
            }
            if (!ImageHeight.IsEmpty)
            {
                style += "height:" + ImageHeight + ";";
            }
            if (style.Length > 0)
            {
                w.Write(" style=\"" + Util.Attr(style) + "\"");
            }
            w.Write(" />");
        }
    }

    // ---------------------------------------------------------------- toolbars

    public class Toolbar : ControlBase
    {
        private ControlBaseCollection items;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection Items
        {
            get { return items ?? (items = new ControlBaseCollection(this)); }
        }

        public ToolbarPosition Position
        {
            get { return Get("Position", ToolbarPosition.Top); }
            set { Set("Position", value); }
        }

        /// <summary>
        /// Render never reads ToolbarAlign, so the items always follow one another from the left,
        /// with only a ToolbarFill pushing later items along. FineUIPro aligns the toolbar's items
        /// by this setting.
        /// </summary>
        public TextAlign ToolbarAlign { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "div", "f-toolbar");
            foreach (ControlBase c in Items)
            {
                c.RenderControl(w);
            }
            w.Write("</div>");
        }
    }

    public class ToolbarFill : ControlBase
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<span class=\"f-fill\"></span>");
        }
    }

    public class ToolbarSeparator : ControlBase
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<span class=\"f-sep\"" + (Hidden ? " style=\"display:none\"" : "") + "></span>");
        }
    }

    public class ToolbarText : ControlBase
    {
        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value); }
        }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "span", "f-tbtext");
            w.Write(Text + "</span>");
        }
    }

    // ---------------------------------------------------------------- panels

    /// <summary>Base of the containers: a title bar, Toolbars, then Items (or an iframe with IFrameUrl).</summary>
    public abstract class PanelBase : ControlBase
    {
        private ControlBaseCollection items;
        private ToolbarCollection toolbars;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ControlBaseCollection Items
        {
            get { return items ?? (items = new ControlBaseCollection(this)); }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ToolbarCollection Toolbars
        {
            get { return toolbars ?? (toolbars = new ToolbarCollection(this)); }
        }

        public string Title
        {
            get { return Get("Title", ""); }
            set { Set("Title", value); }
        }

        public bool ShowHeader
        {
            get { return Get("ShowHeader", true); }
            set { Set("ShowHeader", value); }
        }

        public bool ShowBorder
        {
            get { return Get("ShowBorder", true); }
            set { Set("ShowBorder", value); }
        }

        public string BodyPadding
        {
            get { return Get<string>("BodyPadding", null); }
            set { Set("BodyPadding", value); }
        }

        public string BodyStyle
        {
            get { return Get<string>("BodyStyle", null); }
            set { Set("BodyStyle", value); }
        }

        public Layout Layout
        {
            get { return Get("Layout", Layout.Auto); }
            set { Set("Layout", value); }
        }

        public bool EnableIFrame
        {
            get { return Get("EnableIFrame", false); }
            set { Set("EnableIFrame", value); }
        }

        public string IFrameUrl
        {
            get { return Get<string>("IFrameUrl", null); }
            set { Set("IFrameUrl", value); }
        }

        public string IFrameName { get; set; }

        public bool EnableCollapse
        {
            get { return Get("EnableCollapse", false); }
            set { Set("EnableCollapse", value); }
        }

        public bool Collapsed
        {
            get { return Get("Collapsed", false); }
            set { Set("Collapsed", value); }
        }

        public bool AutoScroll { get; set; }

        public string BoxConfigAlign { get; set; }

        public string BoxConfigPosition { get; set; }

        public string BoxConfigChildMargin { get; set; }

        public Icon Icon { get; set; }

        public IconFont IconFont { get; set; }

        public string IconUrl { get; set; }

        public Position RegionPosition
        {
            get { return Get("RegionPosition", Position.Center); }
            set { Set("RegionPosition", value); }
        }

        /// <summary>
        /// RegionSplit is not read, so RenderRegions draws no splitter between regions. In
        /// FineUIPro, a split region has a bar that the user drags to resize it.
        /// </summary>
        public bool RegionSplit { get; set; }

        public string TableColspan { get; set; }

        public int TableConfigColumns { get; set; }

        protected virtual string CssName
        {
            get { return "f-panel"; }
        }

        protected virtual string BodyCss()
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(BodyPadding))
            {
                string p = BodyPadding.Trim();
                sb.Append("padding:").Append(System.Text.RegularExpressions.Regex.IsMatch(p, "^[0-9 ]+$") ? string.Join(" ", p.Split(' ').Select(x => x + "px")) : p).Append(';');
            }
            if (Layout == Layout.HBox || Layout == Layout.Column)
            {
                sb.Append("display:flex;flex-direction:row;");
            }
            else if (FillsHeight)
            {
                // The panel is a flex column too (see GetStyle): the body takes the height left under the
                // title bar and toolbars.
                sb.Append("display:flex;flex-direction:column;flex:1;min-height:0;");
            }
            if (AutoScroll)
            {
                sb.Append("overflow:auto;");
            }
            if (Collapsed)
            {
                sb.Append("display:none;");
            }
            if (!string.IsNullOrEmpty(BodyStyle))
            {
                sb.Append(BodyStyle);
            }
            return sb.ToString();
        }

        private bool FillsHeight
        {
            get { return Layout == Layout.VBox || Layout == Layout.Fit || Layout == Layout.Region || this is RegionPanel; }
        }

        protected override string GetStyle()
        {
            string style = base.GetStyle();
            return FillsHeight && !Hidden ? "display:flex;flex-direction:column;" + style : style;
        }

        protected virtual void RenderHeader(HtmlTextWriter w)
        {
            if (ShowHeader && !string.IsNullOrEmpty(Title))
            {
                w.Write("<div class=\"f-head\"" + (EnableCollapse ? " onclick=\"F.collapse(this)\"" : "") + ">" + Title + "</div>");
            }
        }

        protected void RenderToolbars(HtmlTextWriter w, bool top)
        {
            foreach (Toolbar t in Toolbars)
            {
                // Left toolbars are drawn as rows above the body, together with the Top ones, and
                // Right toolbars as rows below it. FineUIPro draws Left and Right toolbars as
                // vertical bars beside the body.
                if ((t.Position == ToolbarPosition.Top || t.Position == ToolbarPosition.Left) == top)
                {
                    t.RenderControl(w);
                }
            }
        }

        protected virtual void RenderBody(HtmlTextWriter w)
        {
            if (EnableIFrame)
            {
                w.Write("<iframe class=\"f-iframe\" name=\"" + Util.Attr(IFrameName ?? ClientID + "_f") + "\" src=\""
                    + Util.Attr(string.IsNullOrEmpty(IFrameUrl) ? "about:blank" : Util.ResolveUrl(IFrameUrl)) + "\" frameborder=\"0\"></iframe>");
                return;
            }
            if (Layout == Layout.Region)
            {
                RegionPanel.RenderRegions(w, Items);
                return;
            }
            foreach (ControlBase c in Items)
            {
                c.RenderControl(w);
            }
        }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "div", CssName + (ShowBorder ? " f-border" : ""));
            RenderHeader(w);
            RenderToolbars(w, true);
            string body = BodyCss();
            w.Write("<div class=\"f-body\"" + (body.Length > 0 ? " style=\"" + Util.Attr(body) + "\"" : "") + ">");
            RenderBody(w);
            w.Write("</div>");
            RenderToolbars(w, false);
            w.Write("</div>");
        }
    }

    public class ToolbarCollection : OwnedList<Toolbar>
    {
        public ToolbarCollection(Control owner) : base(owner)
        {
        }
    }

    public class Panel : PanelBase
    {
    }

    public class GroupPanel : PanelBase
    {
        protected override string CssName
        {
            get { return "f-panel f-group"; }
        }
    }

    public class Region : PanelBase
    {
    }

    /// <summary>Panel whose content is the markup written inside it (any HTML and controls).</summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class ContentPanel : PanelBase
    {
        // <Toolbars> written inside the content: its toolbars are the panel's, drawn above or below its body.
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is Toolbar)
            {
                Toolbars.Add((Toolbar)obj);
                return;
            }
            base.AddParsedSubObject(obj);
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            foreach (Control c in Controls)
            {
                if (!(c is Toolbar))
                {
                    c.RenderControl(w);
                }
            }
        }
    }

    /// <summary>Region layout: Regions placed by RegionPosition (top, left, center, right, bottom).</summary>
    public class RegionPanel : PanelBase
    {
        private ControlBaseCollection regions;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection Regions
        {
            get { return regions ?? (regions = new ControlBaseCollection(this)); }
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            RenderRegions(w, Regions.Cast<ControlBase>());
        }

        internal static void RenderRegions(HtmlTextWriter w, IEnumerable<ControlBase> all)
        {
            var list = all.ToList();
            Func<Position, IEnumerable<ControlBase>> at = p => list.Where(c => c is PanelBase && ((PanelBase)c).RegionPosition == p);
            foreach (ControlBase c in at(Position.Top))
            {
                c.RenderControl(w);
            }
            w.Write("<div class=\"f-regionrow\">");
            foreach (ControlBase c in at(Position.Left))
            {
                c.RenderControl(w);
            }
            w.Write("<div class=\"f-regioncenter\">");
            foreach (ControlBase c in at(Position.Center).Concat(list.Where(c => !(c is PanelBase))))
            {
                c.RenderControl(w);
            }
            w.Write("</div>");
            foreach (ControlBase c in at(Position.Right))
            {
                c.RenderControl(w);
            }
            w.Write("</div>");
            foreach (ControlBase c in at(Position.Bottom))
            {
                c.RenderControl(w);
            }
        }
    }

    /// <summary>A row of a Form: its Items side by side.</summary>
    public class FormRow : ControlBase
    {
        private ControlBaseCollection items;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection Items
        {
            get { return items ?? (items = new ControlBaseCollection(this)); }
        }

        public string ColumnWidths { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "div", "f-formrow");
            string[] widths = (ColumnWidths ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            foreach (ControlBase c in Items)
            {
                string cw = i < widths.Length ? widths[i] : null;
                w.Write("<div class=\"f-formcell\"" + (cw != null ? " style=\"flex:0 0 " + Util.Attr(cw) + "\"" : "") + ">");
                c.RenderControl(w);
                w.Write("</div>");
                i++;
            }
            w.Write("</div>");
        }
    }

    public class FormRowCollection : OwnedList<FormRow>
    {
        public FormRowCollection(Control owner) : base(owner)
        {
        }
    }

    /// <summary>Form: Rows of fields (FormRow), or Items one per row.</summary>
    public class Form : PanelBase
    {
        private FormRowCollection rows;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public FormRowCollection Rows
        {
            get { return rows ?? (rows = new FormRowCollection(this)); }
        }

        /// <summary>
        /// This stub never reads LabelWidth or LabelAlign, so the fields' labels keep their own
        /// width and alignment. In FineUIPro, these set the width and the alignment of the labels
        /// of the fields in the form.
        /// </summary>
        public Unit LabelWidth { get; set; }

        public TextAlign LabelAlign { get; set; }

        public bool ShowRedStar { get; set; }

        protected override string CssName
        {
            get { return "f-panel f-form"; }
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            foreach (FormRow r in Rows)
            {
                r.RenderControl(w);
            }
            base.RenderBody(w);
        }

        public override void Reset()
        {
            foreach (ControlBase c in Util.Descendants(this).OfType<ControlBase>())
            {
                if (c is Field)
                {
                    c.Reset();
                }
            }
        }
    }

    public class SimpleForm : Form
    {
    }

    // ---------------------------------------------------------------- tabs and accordions

    public class Tab : PanelBase
    {
        /// <summary>
        /// EnableClose is not read, so no close button is drawn for the tab. In FineUIPro, it shows
        /// a close button on the tab's header that removes the tab.
        /// </summary>
        public bool EnableClose { get; set; }

        protected override void RenderHeader(HtmlTextWriter w)
        {
        }
    }

    public class TabCollection : OwnedList<Tab>
    {
        public TabCollection(Control owner) : base(owner)
        {
        }
    }

    /// <summary>Tabs: headers switch the visible Tab in the browser; the active index is posted in the
    /// hidden field UniqueID; with AutoPostBack a header click posts back "Tab$index" (TabIndexChanged).</summary>
    public class TabStrip : PanelBase, IPostBackDataHandler, IPostBackEventHandler
    {
        public event EventHandler TabIndexChanged;

        private TabCollection tabs;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TabCollection Tabs
        {
            get { return tabs ?? (tabs = new TabCollection(this)); }
        }

        public int ActiveTabIndex
        {
            get { return Get("ActiveTabIndex", 0); }
            set { Set("ActiveTabIndex", value); }
        }

        public bool AutoPostBack
        {
            get { return Get("AutoPostBack", false); }
            set { Set("AutoPostBack", value); }
        }

        public bool ShowInkBar { get; set; }

        public bool EnableTabCloseMenu { get; set; }

        /// <summary>
        /// TabPosition is not read: RenderBody always writes the header row above the tab bodies,
        /// whatever position is set. FineUIPro places the headers at the bottom, left or right when
        /// this asks for it.
        /// </summary>
        public TabPosition TabPosition { get; set; }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int i;
            if (int.TryParse(postCollection[postDataKey], out i) && i != ActiveTabIndex)
            {
                ActiveTabIndex = i;
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int i;
            if (eventArgument != null && eventArgument.StartsWith("Tab$") && int.TryParse(eventArgument.Substring(4), out i))
            {
                ActiveTabIndex = i;
                if (TabIndexChanged != null)
                {
                    TabIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderBody(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" id=\"" + ClientID + "_idx\" name=\"" + UniqueID + "\" value=\"" + ActiveTabIndex + "\" />");
            w.Write("<div class=\"f-tabheads\">");
            for (int i = 0; i < Tabs.Count; i++)
            {
                Tab t = Tabs[i];
                string click = "F.tab('" + ClientID + "'," + i + ");" + (AutoPostBack ? Util.PostBack(this, "Tab$" + i) : "");
                w.Write("<a href=\"javascript:;\" class=\"f-tabhead" + (i == ActiveTabIndex ? " f-active" : "") + "\"" + (t.Hidden ? " style=\"display:none\"" : "")
                    + " onclick=\"" + Util.Attr(click) + "\">" + Util.Html(t.Title) + "</a>");
            }
            w.Write("</div><div class=\"f-tabbodies\">");
            for (int i = 0; i < Tabs.Count; i++)
            {
                w.Write("<div class=\"f-tabbody\"" + (i == ActiveTabIndex ? "" : " style=\"display:none\"") + ">");
                Tabs[i].RenderControl(w);
                w.Write("</div>");
            }
            w.Write("</div>");
        }

        /// <summary>Tabs render without their own header (the strip shows the titles).</summary>
        protected override void RenderHeader(HtmlTextWriter w)
        {
            base.RenderHeader(w);
        }
    }

    public enum TabPosition { Top, Bottom, Left, Right }

    public class AccordionPane : PanelBase
    {
        protected override void RenderHeader(HtmlTextWriter w)
        {
            w.Write("<div class=\"f-head\" onclick=\"F.collapse(this)\">" + Title + "</div>");
        }
    }

    public class AccordionPaneCollection : OwnedList<AccordionPane>
    {
        public AccordionPaneCollection(Control owner) : base(owner)
        {
        }
    }

    public class Accordion : PanelBase
    {
        private AccordionPaneCollection panes;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public AccordionPaneCollection Panes
        {
            get { return panes ?? (panes = new AccordionPaneCollection(this)); }
        }

        public bool ShowCollapseTool { get; set; }

        /// <summary>
        /// ActivePaneIndex is not read. RenderBody draws every pane with its body open unless that
        /// pane's own Collapsed is set, whereas FineUIPro's accordion keeps only the pane at this
        /// index expanded.
        /// </summary>
        public int ActivePaneIndex { get; set; }

        protected override void RenderBody(HtmlTextWriter w)
        {
            foreach (AccordionPane p in Panes)
            {
                p.RenderControl(w);
            }
        }
    }
}
