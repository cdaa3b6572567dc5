// Stand-in for the FineUIPro web control library (a paid library that no registry serves).
// Assembly and namespace FineUIPro; only the members the pages and their markup use. The controls are
// plain System.Web.UI server controls: state in ViewState, posted values through IPostBackDataHandler,
// events through IPostBackEventHandler and the standard __doPostBack(UniqueID, argument) (the postback
// argument of each event is listed at the top of Grid.cs). They render plain HTML; the browser side is
// the one script file F.js, which PageManager includes through WebResource.axd.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("FineUIPro.F.js", "text/javascript")]

namespace FineUIPro
{
    public enum MessageBoxIcon { None, Information, Warning, Question, Error, Success }

    public enum Target { Self, Parent, Top }

    public enum TextAlign { Left, Center, Right }

    public enum Position { Top, Bottom, Left, Right, Center, Footer }

    public enum ToolbarPosition { Top, Bottom, Left, Right, Footer }

    public enum CloseAction { Hide, HidePostBack, HideRefresh }

    public enum TextMode { Text, Password }

    public enum FieldType { String, Int, Float, Double, Boolean, Date, Auto }

    public enum NotifyPosition { Center, Left, Right, Top, Bottom }

    public enum Layout { Auto, Fit, Anchor, Absolute, Column, Form, Table, HBox, VBox, Region, Container }

    public enum Icon
    {
        None, Add, Delete, Pencil, Accept, Cancel, Cross, Tick, Disk, DiskMultiple, SystemSave, SystemSaveClose,
        SystemClose, SystemNew, SystemSearch, SystemEdit, SystemDelete, Find, Magnifier, Zoom, Reload, ArrowRefresh,
        ArrowUndo, ArrowRedo, ArrowLeft, ArrowRight, ArrowUp, ArrowDown, ArrowTurnLeft, PageExcel, PageWhiteExcel,
        PageWord, PageWhiteWord, PagePdf, Page, PageWhite, PageEdit, PageAdd, PageDelete, PageCopy, PageSave,
        PageGo, PageWhiteText, Printer, TableEdit, TableAdd, TableDelete, Table, TableGo, TableRefresh,
        ApplicationFormEdit, ApplicationFormAdd, ApplicationFormDelete, ApplicationAdd, ApplicationDelete,
        ApplicationEdit, ApplicationGo, Application, Folder, FolderAdd, FolderEdit, FolderDelete, FolderUp, FolderGo,
        User, UserAdd, UserEdit, UserDelete, Group, GroupAdd, GroupEdit, Key, Lock, LockOpen, Cog, Wrench, Help,
        Information, Error, Exclamation, Star, Flag, Email, EmailGo, Attach, Image, Picture, Report, ReportEdit,
        Calendar, Clock, Database, DatabaseGo, DatabaseSave, DatabaseRefresh, Door, DoorIn, DoorOut, House, Home,
        World, Link, Note, NoteEdit, NoteAdd, BookOpen, Book, Chart, ChartBar, ChartPie, ChartLine, Comment,
        Comments, Feed, Plugin, Shape, Tag, TagBlue, BulletGo, BulletAdd, BulletDelete, BulletEdit, Bullet, Lightning,
        PageBack, PageForward, Import, Export, Upload, Download, ArrowUndoBlue, Outline, Paste, Copy, Cut,
        ResultsetNext, ResultsetPrevious, ResultsetFirst, ResultsetLast, Camera, Vcard, VcardEdit, Box, Brick,
        Bricks, Building, Calculator, Coins, Money, Package, PackageGo, Script, ScriptEdit, Wand, Shield, Stop,
        Sum, Textfield, TextfieldAdd, ApplicationViewList, ApplicationViewDetail, ApplicationSideList, Monitor
    }

    public enum IconFont
    {
        None, Plus, Minus, Remove, Trash, Pencil, Edit, Save, Search, Refresh, Close, Check, Download, Upload,
        Print, Eye, File, FileExcel, FileWord, FilePdf, Folder, User, Users, Cog, Home, Question, Info, Warning,
        Ban, Send, Reply, Share, Copy, Paste, Undo, Repeat, Table, List, Calendar, Clock, Star, Heart, Lock, Unlock,
        Key, Envelope, Image, Camera, Bell, Flag, Tag, Tags, Link, Book, Filter, Sort, ArrowLeft, ArrowRight,
        ArrowUp, ArrowDown, ChevronLeft, ChevronRight, SignIn, SignOut, Share_Alt, ZhupingLight, SearchAddLight, SearchLight
    }

    /// <summary>Icons as images: the stand-in draws a small placeholder picture with the icon's name.</summary>
    public static class IconHelper
    {
        public static string GetResolvedIconUrl(Icon icon)
        {
            // This stub returns an inline SVG data URI that shows only the first letter of the
            // icon's name, whereas FineUIPro returns the URL of the icon's image file.
            string letter = icon.ToString().Substring(0, 1);
            string svg = "<svg xmlns='http://www.w3.org/2000/svg' width='16' height='16'><rect width='16' height='16' rx='3' fill='#8aa'/>"
                + "<text x='8' y='12' font-size='11' text-anchor='middle' fill='#fff'>" + letter + "</text></svg>";
            return "data:image/svg+xml;charset=utf-8," + Uri.EscapeDataString(svg);
        }

        public static string GetIconUrl(Icon icon)
        {
            return GetResolvedIconUrl(icon);
        }
    }

    /// <summary>Helpers shared by the controls: JavaScript strings, HTML attributes, finding controls.</summary>
    internal static class Util
    {
        public static string JS(string s)
        {
            return HttpUtility.JavaScriptStringEncode(s ?? "", true);
        }

        public static string Attr(string s)
        {
            return HttpUtility.HtmlAttributeEncode(s ?? "");
        }

        public static string Html(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }

        public static Page CurrentPage
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Handler as Page; }
        }

        /// <summary>JavaScript that posts the page back to a control with an argument (standard __doPostBack).</summary>
        public static string PostBack(Control c, string argument)
        {
            Page page = c.Page ?? CurrentPage;
            if (page != null)
            {
                page.ClientScript.GetPostBackEventReference(c, "");
            }
            return "__doPostBack(" + JS(c.UniqueID) + "," + JS(argument ?? "") + ");";
        }

        public static string ResolveUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) && url.StartsWith("~/"))
            {
                return VirtualPathUtility.ToAbsolute(url);
            }
            return url;
        }

        /// <summary>Finds a control by ID anywhere below root (through naming containers).</summary>
        public static Control FindById(Control root, string id)
        {
            if (root == null || string.IsNullOrEmpty(id))
            {
                return null;
            }
            foreach (Control c in root.Controls)
            {
                if (c.ID == id)
                {
                    return c;
                }
                Control found = FindById(c, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                {
                    yield return d;
                }
            }
        }

        public static string[] SplitIds(string ids)
        {
            return (ids ?? "").Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string CssSize(Unit u)
        {
            return u.IsEmpty ? null : u.ToString();
        }

        /// <summary>Enumerates a data source: DataTable, DataView, DataSet, IListSource or IEnumerable.</summary>
        public static IEnumerable GetItems(object source)
        {
            if (source == null)
            {
                return new object[0];
            }
            if (source is System.Data.DataTable)
            {
                return ((System.Data.DataTable)source).DefaultView;
            }
            if (source is System.Data.DataSet)
            {
                var ds = (System.Data.DataSet)source;
                return ds.Tables.Count > 0 ? (IEnumerable)ds.Tables[0].DefaultView : new object[0];
            }
            if (source is IListSource)
            {
                return ((IListSource)source).GetList();
            }
            if (source is IEnumerable)
            {
                return (IEnumerable)source;
            }
            return new object[0];
        }

        public static object GetValue(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field))
            {
                return null;
            }
            // A DataRow (a DataRow[] data source, as DataTable.Select gives) by its column.
            if (item is System.Data.DataRow)
            {
                var r = (System.Data.DataRow)item;
                return r.Table.Columns.Contains(field) && r[field] != DBNull.Value ? r[field] : null;
            }
            try
            {
                object v = DataBinder.GetPropertyValue(item, field);
                // The fields of JSON rows (a JArray data source) are JValue objects: keep their plain value,
                // which the view state can hold.
                IConvertible c = v as IConvertible;
                if (c != null && !v.GetType().IsSerializable)
                {
                    TypeCode code = c.GetTypeCode();
                    v = code == TypeCode.Empty || code == TypeCode.DBNull ? null : Convert.ChangeType(v, code, System.Globalization.CultureInfo.InvariantCulture);
                }
                return v is DBNull ? null : v;
            }
            catch (HttpException)
            {
                return null;
            }
        }

        public static string Format(object value, string format)
        {
            if (value == null || value is DBNull)
            {
                return "";
            }
            if (string.IsNullOrEmpty(format))
            {
                return Convert.ToString(value);
            }
            return string.Format(format, value);
        }
    }

    /// <summary>Base of every control: a WebControl (so unknown markup attributes are accepted through
    /// IAttributeAccessor and ignored) with FineUIPro's common properties kept in ViewState.</summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public abstract class ControlBase : WebControl
    {
        protected ControlBase() : base(HtmlTextWriterTag.Div)
        {
        }

        protected T Get<T>(string key, T defaultValue)
        {
            object o = ViewState[key];
            return o == null ? defaultValue : (T)o;
        }

        protected void Set(string key, object value)
        {
            ViewState[key] = value;
        }

        public virtual bool Hidden
        {
            get { return Get("Hidden", false); }
            set { Set("Hidden", value); }
        }

        public string CssStyle
        {
            get { return Get<string>("CssStyle", null); }
            set { Set("CssStyle", value); }
        }

        public string BoxStyle
        {
            get { return Get<string>("BoxStyle", null); }
            set { Set("BoxStyle", value); }
        }

        public int BoxFlex
        {
            get { return Get("BoxFlex", 0); }
            set { Set("BoxFlex", value); }
        }

        public string MarginRight
        {
            get { return Get<string>("MarginRight", null); }
            set { Set("MarginRight", value); }
        }

        public string Margin
        {
            get { return Get<string>("Margin", null); }
            set { Set("Margin", value); }
        }

        public string AnchorValue
        {
            get { return Get<string>("AnchorValue", null); }
            set { Set("AnchorValue", value); }
        }

        public string ColumnWidth
        {
            get { return Get<string>("ColumnWidth", null); }
            set { Set("ColumnWidth", value); }
        }

        /// <summary>
        /// This stub stores EnableAjax but never reads it, so every event it wires posts the whole
        /// page back through __doPostBack, where FineUIPro can post back through AJAX.
        /// </summary>
        public bool EnableAjax { get; set; }

        private ListenerCollection listeners;

        /// <summary>Client event handlers of the markup; the stand-in ignores them.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListenerCollection Listeners
        {
            get { return listeners ?? (listeners = new ListenerCollection()); }
        }

        public string Attribute(string name)
        {
            return Attributes[name];
        }

        /// <summary>Inline style of the outer element: hidden state, size and the markup's CssStyle.</summary>
        protected virtual string GetStyle()
        {
            var sb = new StringBuilder();
            if (Hidden)
            {
                sb.Append("display:none;");
            }
            if (!Width.IsEmpty)
            {
                sb.Append("width:").Append(Width.ToString()).Append(';');
            }
            if (!Height.IsEmpty)
            {
                sb.Append("height:").Append(Height.ToString()).Append(';');
            }
            if (BoxFlex > 0)
            {
                sb.Append("flex:").Append(BoxFlex).Append(";min-width:0;");
            }
            if (!string.IsNullOrEmpty(Margin))
            {
                sb.Append("margin:").Append(Margin).Append(';');
            }
            if (!string.IsNullOrEmpty(MarginRight))
            {
                sb.Append("margin-right:").Append(MarginRight).Append(';');
            }
            if (!string.IsNullOrEmpty(CssStyle))
            {
                sb.Append(CssStyle).Append(';');
            }
            if (!string.IsNullOrEmpty(BoxStyle))
            {
                sb.Append(BoxStyle).Append(';');
            }
            return sb.ToString();
        }

        /// <summary>Writes the opening tag with id, class and style.</summary>
        protected void Open(HtmlTextWriter w, string tag, string cls)
        {
            w.Write("<" + tag + " id=\"" + ClientID + "\" class=\"" + cls + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass) + "\"");
            string style = GetStyle();
            if (style.Length > 0)
            {
                w.Write(" style=\"" + Util.Attr(style) + "\"");
            }
            if (!string.IsNullOrEmpty(ToolTip))
            {
                w.Write(" title=\"" + Util.Attr(ToolTip) + "\"");
            }
            w.Write(">");
        }

        protected override void Render(HtmlTextWriter w)
        {
            Open(w, "div", "f-ctl");
            RenderChildren(w);
            w.Write("</div>");
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>Collection of child controls (Items, Toolbars, Rows, Tabs, Panes, Regions): adding an item
    /// also adds it to the owner's Controls so it takes part in the page life cycle.</summary>
    public class OwnedList<T> : System.Collections.ObjectModel.Collection<T> where T : Control
    {
        private readonly Control owner;

        public OwnedList(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T c in this)
            {
                owner.Controls.Remove(c);
            }
            base.ClearItems();
        }
    }

    public class ControlBaseCollection : OwnedList<ControlBase>
    {
        public ControlBaseCollection(Control owner) : base(owner)
        {
        }
    }

    public class Listener
    {
        public string Event { get; set; }
        public string Handler { get; set; }
    }

    public class ListenerCollection : List<Listener>
    {
    }

    public class CustomEventArgs : EventArgs
    {
        public CustomEventArgs(string argument)
        {
            EventArgument = argument;
        }

        public string EventArgument { get; private set; }
    }

    /// <summary>Must be on every page: includes the script file, runs the page's startup scripts and
    /// raises CustomEvent for GetCustomEventReference postbacks (argument = the custom argument).</summary>
    public class PageManager : ControlBase, IPostBackEventHandler
    {
        public event EventHandler<CustomEventArgs> CustomEvent;

        public string AutoSizePanelID
        {
            get { return Get<string>("AutoSizePanelID", null); }
            set { Set("AutoSizePanelID", value); }
        }

        /// <summary>
        /// This stub stores EnableFormChangeConfirm but never reads it, so no confirmation appears
        /// before leaving a page with changed fields, unlike FineUIPro.
        /// </summary>
        public bool EnableFormChangeConfirm { get; set; }

        public static PageManager Instance
        {
            get
            {
                Page page = Util.CurrentPage;
                return page == null ? null : FindIn(page);
            }
        }

        private static PageManager FindIn(Control root)
        {
            foreach (Control c in Util.Descendants(root))
            {
                if (c is PageManager)
                {
                    return (PageManager)c;
                }
            }
            return null;
        }

        public string GetCustomEventReference(string eventArgument)
        {
            return Util.PostBack(this, eventArgument);
        }

        /// <summary>
        /// This stub ignores enableAjax and always returns a full-page __doPostBack call.
        /// </summary>
        public string GetCustomEventReference(bool enableAjax, string eventArgument)
        {
            return Util.PostBack(this, eventArgument);
        }

        /// <summary>
        /// This stub ignores enableAjax and validateForms, so no form validation runs before the
        /// postback, unlike FineUIPro.
        /// </summary>
        public string GetCustomEventReference(bool enableAjax, string eventArgument, bool validateForms)
        {
            return Util.PostBack(this, eventArgument);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (CustomEvent != null)
            {
                CustomEvent(this, new CustomEventArgs(eventArgument));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.InitComplete += AddScriptManager;
        }

        /// <summary>Mono's ScriptManager.RegisterStartupScript drops the script when the page has no
        /// ScriptManager (the .NET one falls back to ClientScript), so the pages' alerts registered that way
        /// would never run. A ScriptManager in an invisible holder (it only needs its Init, which registers it
        /// with the page) makes it pass them on to ClientScript; it neither pre-renders nor renders.</summary>
        private void AddScriptManager(object sender, EventArgs e)
        {
            if (ScriptManager.GetCurrent(Page) == null)
            {
                var holder = new Control { ID = "FScripts", Visible = false };
                Controls.Add(holder);
                holder.Controls.Add(new ScriptManager { ID = "FScriptManager" });
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, "");
            if (Page.Form != null && HasFileUpload(Page))
            {
                Page.Form.Enctype = "multipart/form-data";
            }
            if (!string.IsNullOrEmpty(AutoSizePanelID))
            {
                Control panel = Util.FindById(Page, AutoSizePanelID);
                if (panel != null)
                {
                    PageContext.RegisterStartupScript("F.autoSize(" + Util.JS(panel.ClientID) + ");");
                }
            }
        }

        private static bool HasFileUpload(Control root)
        {
            foreach (Control c in Util.Descendants(root))
            {
                if (c is FileUpload)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Render(HtmlTextWriter w)
        {
            string url = Page.ClientScript.GetWebResourceUrl(typeof(PageManager), "FineUIPro.F.js");
            w.Write("<script type=\"text/javascript\" src=\"" + Util.Attr(url) + "\"></script>");
        }
    }

    /// <summary>Runs script in the browser after the page loads.</summary>
    public static class PageContext
    {
        public static void RegisterStartupScript(string script)
        {
            Page page = Util.CurrentPage;
            if (page == null || string.IsNullOrEmpty(script))
            {
                return;
            }
            var list = HttpContext.Current.Items["FineUIPro.Scripts"] as List<string>;
            if (list == null)
            {
                list = new List<string>();
                HttpContext.Current.Items["FineUIPro.Scripts"] = list;
            }
            list.Add(script);
            // Each in a script element of its own: Mono joins the startup scripts registered with script tags
            // into one element without separators, so a page's own script (through ScriptManager) without a
            // closing semicolon, or with a syntax error, would stop these as well.
            page.ClientScript.RegisterStartupScript(typeof(PageContext), "s" + list.Count,
                "<script type=\"text/javascript\">F.ready(function(){" + script + "\n});</script>", false);
        }

        public static void Redirect(string url)
        {
            RegisterStartupScript("window.location.href=" + Util.JS(Util.ResolveUrl(url)) + ";");
        }

        public static void Redirect(string url, Target target)
        {
            RegisterStartupScript("F.win(" + Util.JS(target.ToString()) + ").location.href=" + Util.JS(Util.ResolveUrl(url)) + ";");
        }

        public static void Refresh()
        {
            RegisterStartupScript("window.location.href=window.location.href;");
        }
    }

    internal static class Dialogs
    {
        public static string Icon(MessageBoxIcon icon)
        {
            return Util.JS(icon.ToString());
        }

        public static string Fn(string script)
        {
            return string.IsNullOrEmpty(script) ? "null" : "function(){" + script + "}";
        }
    }

    /// <summary>Message box.</summary>
    public class Alert
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public MessageBoxIcon MessageBoxIcon { get; set; }
        public Target Target { get; set; }
        public string OkScript { get; set; }

        public Alert()
        {
            MessageBoxIcon = MessageBoxIcon.Information;
        }

        public string GetShowReference()
        {
            return GetShowReference(Message, Title, MessageBoxIcon, OkScript, Target);
        }

        public void Show()
        {
            PageContext.RegisterStartupScript(GetShowReference());
        }

        private static string GetShowReference(string message, string title, MessageBoxIcon icon, string okScript, Target target)
        {
            return "F.alert(" + Util.JS(message) + "," + Util.JS(title) + "," + Dialogs.Icon(icon) + ","
                + Dialogs.Fn(okScript) + "," + Util.JS(target.ToString()) + ");";
        }

        public static string GetShowReference(string message)
        {
            return GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Self);
        }

        public static string GetShowReference(string message, string title)
        {
            return GetShowReference(message, title, MessageBoxIcon.Information, null, Target.Self);
        }

        public static string GetShowReference(string message, string title, MessageBoxIcon icon)
        {
            return GetShowReference(message, title, icon, null, Target.Self);
        }

        public static string GetShowReference(string message, string title, MessageBoxIcon icon, string okScript)
        {
            return GetShowReference(message, title, icon, okScript, Target.Self);
        }

        public static string GetShowInTopReference(string message)
        {
            return GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Top);
        }

        public static string GetShowInTopReference(string message, string title, MessageBoxIcon icon)
        {
            return GetShowReference(message, title, icon, null, Target.Top);
        }

        public static string GetShowInParentReference(string message)
        {
            return GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Parent);
        }

        public static void Show(string message)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Self));
        }

        public static void Show(string message, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", icon, null, Target.Self));
        }

        public static void Show(string message, string title)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, MessageBoxIcon.Information, null, Target.Self));
        }

        public static void Show(string message, string title, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, null, Target.Self));
        }

        public static void Show(string message, string title, string okScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, MessageBoxIcon.Information, okScript, Target.Self));
        }

        public static void Show(string message, string title, MessageBoxIcon icon, string okScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, okScript, Target.Self));
        }

        public static void ShowInTop(string message)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Top));
        }

        public static void ShowInTop(string message, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", icon, null, Target.Top));
        }

        public static void ShowInTop(string message, string title)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, MessageBoxIcon.Information, null, Target.Top));
        }

        public static void ShowInTop(string message, string title, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, null, Target.Top));
        }

        public static void ShowInTop(string message, string title, string okScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, MessageBoxIcon.Information, okScript, Target.Top));
        }

        public static void ShowInTop(string message, string title, MessageBoxIcon icon, string okScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, okScript, Target.Top));
        }

        public static void ShowInParent(string message)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", MessageBoxIcon.Information, null, Target.Parent));
        }

        public static void ShowInParent(string message, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, "", icon, null, Target.Parent));
        }

        public static void ShowInParent(string message, string title)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, MessageBoxIcon.Information, null, Target.Parent));
        }

        public static void ShowInParent(string message, string title, MessageBoxIcon icon)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, null, Target.Parent));
        }

        public static void ShowInParent(string message, string title, MessageBoxIcon icon, string okScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, okScript, Target.Parent));
        }
    }

    /// <summary>Short message that disappears by itself.</summary>
    public class Notify
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public MessageBoxIcon MessageBoxIcon { get; set; }
        public Target Target { get; set; }
        public int DisplayMilliseconds { get; set; }
        public NotifyPosition PositionX { get; set; }
        public NotifyPosition PositionY { get; set; }
        public bool ShowHeader { get; set; }

        public Notify()
        {
            MessageBoxIcon = MessageBoxIcon.Information;
            DisplayMilliseconds = 3000;
        }

        /// <summary>
        /// Title, PositionX, PositionY and ShowHeader are never put into the script in this stub,
        /// so setting them changes nothing in the browser.
        /// </summary>
        public string GetShowReference()
        {
            return "F.notify(" + Util.JS(Message) + "," + Dialogs.Icon(MessageBoxIcon) + "," + Util.JS(Target.ToString())
                + "," + DisplayMilliseconds + ");";
        }

        public void Show()
        {
            PageContext.RegisterStartupScript(GetShowReference());
        }
    }

    /// <summary>Yes/no question; runs okScript or cancelScript.</summary>
    public static class Confirm
    {
        public static string GetShowReference(string message)
        {
            return GetShowReference(message, "", MessageBoxIcon.Question, null, null, Target.Self);
        }

        public static string GetShowReference(string message, string title, string okScript, string cancelScript)
        {
            return GetShowReference(message, title, MessageBoxIcon.Question, okScript, cancelScript, Target.Self);
        }

        public static string GetShowReference(string message, string title, MessageBoxIcon icon, string okScript, string cancelScript)
        {
            return GetShowReference(message, title, icon, okScript, cancelScript, Target.Self);
        }

        public static string GetShowReference(string message, string title, MessageBoxIcon icon, string okScript, string cancelScript, Target target)
        {
            return "F.confirm(" + Util.JS(message) + "," + Util.JS(title) + "," + Dialogs.Icon(icon) + ","
                + Dialogs.Fn(okScript) + "," + Dialogs.Fn(cancelScript) + "," + Util.JS(target.ToString()) + ");";
        }

        public static void Show(string message, string title, MessageBoxIcon icon, string okScript, string cancelScript)
        {
            PageContext.RegisterStartupScript(GetShowReference(message, title, icon, okScript, cancelScript));
        }
    }

    /// <summary>The window (iframe dialog) that the current page runs in, seen from inside it.</summary>
    public static class ActiveWindow
    {
        public static string GetHideReference()
        {
            return "F.activeHide('hide','');";
        }

        public static string GetHidePostBackReference()
        {
            return "F.activeHide('postback','');";
        }

        public static string GetHidePostBackReference(string argument)
        {
            return "F.activeHide('postback'," + Util.JS(argument) + ");";
        }

        public static string GetHideRefreshReference()
        {
            return "F.activeHide('refresh','');";
        }

        public static string GetHideExecuteScriptReference(string script)
        {
            return "F.activeHide('hide','');" + script;
        }

        /// <summary>Writes values into the parent's fields named by Window.GetSaveStateReference.</summary>
        public static string GetWriteBackValueReference(params string[] values)
        {
            var sb = new StringBuilder("F.writeBack([");
            for (int i = 0; i < values.Length; i++)
            {
                sb.Append(i > 0 ? "," : "").Append(Util.JS(values[i]));
            }
            return sb.Append("]);").ToString();
        }

        public static string GetWriteBackValueReference(List<string> values)
        {
            return GetWriteBackValueReference(values.ToArray());
        }
    }
}
