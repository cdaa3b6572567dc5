// Stand-in for FineUIPro's form fields: TextBox, TextArea, NumberBox, DatePicker, HiddenField, Label,
// CheckBox, DropDownList, RadioButtonList, CheckBoxList, FileUpload, TwinTriggerBox, HtmlEditor, DropDownBox.
// Each renders a label and a plain HTML input named by its UniqueID and reads the posted value back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro
{
    public class CheckedEventArgs : EventArgs
    {
        public CheckedEventArgs(bool isChecked)
        {
            Checked = isChecked;
        }

        public bool Checked { get; private set; }
    }

    /// <summary>A field: label plus input. Required, Regex and MaxLength are checked in the browser
    /// (F.validate) and again on the server by the validating button (Validate).</summary>
    public abstract class Field : ControlBase
    {
        public string Label
        {
            get { return Get<string>("Label", null); }
            set { Set("Label", value); }
        }

        public Unit LabelWidth
        {
            get { return Get("LabelWidth", Unit.Empty); }
            set { Set("LabelWidth", value); }
        }

        public TextAlign LabelAlign
        {
            get { return Get("LabelAlign", TextAlign.Left); }
            set { Set("LabelAlign", value); }
        }

        public bool ShowLabel
        {
            get { return Get("ShowLabel", true); }
            set { Set("ShowLabel", value); }
        }

        public bool Required
        {
            get { return Get("Required", false); }
            set { Set("Required", value); }
        }

        public bool ShowRedStar
        {
            get { return Get("ShowRedStar", false); }
            set { Set("ShowRedStar", value); }
        }

        public bool Readonly
        {
            get { return Get("Readonly", false); }
            set { Set("Readonly", value); }
        }

        public string EmptyText
        {
            get { return Get<string>("EmptyText", null); }
            set { Set("EmptyText", value); }
        }

        public string RequiredMessage
        {
            get { return Get<string>("RequiredMessage", null); }
            set { Set("RequiredMessage", value); }
        }

        public bool AutoPostBack
        {
            get { return Get("AutoPostBack", false); }
            set { Set("AutoPostBack", value); }
        }

        /// <summary>
        /// Stored only; nothing here moves the focus to that control. FineUIPro focuses it when
        /// Enter is pressed in the field.
        /// </summary>
        public string NextFocusControl { get; set; }

        /// <summary>The value the validation looks at.</summary>
        protected virtual string CheckValue
        {
            get { return null; }
        }

        /// <summary>Data attributes for the browser-side check.</summary>
        protected virtual string CheckAttributes()
        {
            var sb = new StringBuilder();
            if (Required)
            {
                sb.Append(" data-required=\"1\"");
            }
            sb.Append(" data-label=\"").Append(Util.Attr(Label ?? "")).Append('"');
            return sb.ToString();
        }

        /// <summary>Server-side check; returns the message of the first failure or null.</summary>
        public virtual string Validate()
        {
            if (Hidden || !Enabled)
            {
                return null;
            }
            string v = CheckValue;
            if (Required && string.IsNullOrEmpty((v ?? "").Trim()))
            {
                return RequiredMessage ?? ((Label ?? ID) + ": this field is required");
            }
            return null;
        }

        protected abstract void RenderInput(HtmlTextWriter w);

        protected string DisabledAttr()
        {
            return (IsEnabled ? "" : " disabled=\"disabled\"") + (Readonly ? " readonly=\"readonly\"" : "");
        }

        protected string PostBackOnChange()
        {
            bool blur = this is TextFieldBase && ((TextFieldBase)this).EnableBlurEvent;
            return AutoPostBack || blur ? " onchange=\"" + Util.Attr(Util.PostBack(this, "")) + "\"" : "";
        }

        public override void Focus()
        {
            PageContext.RegisterStartupScript("F.focus(" + Util.JS(ClientID) + ");");
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<div id=\"" + ClientID + "_w\" class=\"f-field" + (string.IsNullOrEmpty(CssClass) ? "" : " " + CssClass) + "\"");
            string style = GetStyle();
            if (style.Length > 0)
            {
                w.Write(" style=\"" + Util.Attr(style) + "\"");
            }
            w.Write(">");
            if (ShowLabel && !string.IsNullOrEmpty(Label))
            {
                Unit width = LabelWidth;
                for (Control p = Parent; width.IsEmpty && p != null; p = p.Parent)
                {
                    if (p is Form)
                    {
                        width = ((Form)p).LabelWidth;
                    }
                }
                string lw = width.IsEmpty ? "" : " style=\"width:" + width + ";min-width:" + width + "\"";
                w.Write("<label class=\"f-label\" for=\"" + ClientID + "\"" + lw + ">" + Util.Html(Label)
                    + (Required || ShowRedStar ? "<span class=\"f-star\">*</span>" : "") + "</label>");
            }
            w.Write("<span class=\"f-input\">");
            RenderInput(w);
            w.Write("</span></div>");
        }

        protected override string GetStyle()
        {
            string s = base.GetStyle();
            return s.Replace("height:" + Height + ";", "");
        }
    }

    /// <summary>The base the text inputs and the drop-down lists share (pages cast a list to it to set Required).</summary>
    public abstract class TextField : Field
    {
    }

    /// <summary>Text input with Text kept in ViewState and read back from the post.</summary>
    public abstract class TextFieldBase : TextField, IPostBackDataHandler
    {
        public event EventHandler TextChanged;

        public event EventHandler Blur;

        public virtual string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value ?? ""); }
        }

        public int MaxLength
        {
            get { return Get("MaxLength", 0); }
            set { Set("MaxLength", value); }
        }

        public int MinLength
        {
            get { return Get("MinLength", 0); }
            set { Set("MinLength", value); }
        }

        public string Regex
        {
            get { return Get<string>("Regex", null); }
            set { Set("Regex", value); }
        }

        public string RegexMessage
        {
            get { return Get<string>("RegexMessage", null); }
            set { Set("RegexMessage", value); }
        }

        public string RegexPattern
        {
            get { return Regex; }
            set { Regex = value; }
        }

        public bool EnableBlurEvent { get; set; }

        public bool EnableTextChangedEvent { get; set; }

        protected override string CheckValue
        {
            get { return Text; }
        }

        protected override string CheckAttributes()
        {
            string s = base.CheckAttributes();
            if (!string.IsNullOrEmpty(Regex))
            {
                s += " data-regex=\"" + Util.Attr(Regex) + "\" data-regexmsg=\"" + Util.Attr(RegexMessage ?? "") + "\"";
            }
            return s;
        }

        /// <summary>
        /// Checks Required, Regex and MaxLength only. MinLength is stored but checked neither here
        /// nor in the browser, while FineUIPro rejects text shorter than MinLength.
        /// </summary>
        public override string Validate()
        {
            string msg = base.Validate();
            if (msg != null || Hidden || !Enabled)
            {
                return msg;
            }
            string v = Text ?? "";
            if (!string.IsNullOrEmpty(Regex) && v.Length > 0 && !System.Text.RegularExpressions.Regex.IsMatch(v, Regex))
            {
                return RegexMessage ?? ((Label ?? ID) + ": the value is not in the right format");
            }
            if (MaxLength > 0 && v.Length > MaxLength)
            {
                return (Label ?? ID) + ": at most " + MaxLength + " characters";
            }
            return null;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string v = postCollection[postDataKey];
            if (v == null || Readonly || !IsEnabled)
            {
                return false;
            }
            string old = Text;
            Text = v;
            return old != v;
        }

        /// <summary>
        /// ASP.NET calls this only when LoadPostData reported a change, and the postback comes from
        /// onchange. So Blur is raised after TextChanged, and only when the text changed.
        /// FineUIPro's blur event posts back whenever the field loses focus.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            OnTextChanged(EventArgs.Empty);
            if (EnableBlurEvent)
            {
                RaiseBlur();
            }
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        protected void RaiseBlur()
        {
            if (Blur != null)
            {
                Blur(this, EventArgs.Empty);
            }
        }

        protected virtual string InputType
        {
            get { return "text"; }
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"" + InputType + "\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(Text) + "\""
                + (MaxLength > 0 ? " maxlength=\"" + MaxLength + "\"" : "")
                + (string.IsNullOrEmpty(EmptyText) ? "" : " placeholder=\"" + Util.Attr(EmptyText) + "\"")
                + CheckAttributes() + DisabledAttr() + PostBackOnChange() + " />");
        }

        public override void Reset()
        {
            Text = "";
        }
    }

    public class TextBox : TextFieldBase
    {
        public TextMode TextMode
        {
            get { return Get("TextMode", TextMode.Text); }
            set { Set("TextMode", value); }
        }

        protected override string InputType
        {
            get { return TextMode == TextMode.Password ? "password" : "text"; }
        }
    }

    public class TextArea : TextFieldBase
    {
        /// <summary>
        /// Stored only: the textarea keeps its height, unlike FineUIPro, where it grows with its
        /// text.
        /// </summary>
        public bool AutoGrowHeight { get; set; }

        protected override void RenderInput(HtmlTextWriter w)
        {
            string h = Height.IsEmpty ? "" : " style=\"height:" + Height + "\"";
            w.Write("<textarea id=\"" + ClientID + "\" name=\"" + UniqueID + "\"" + h
                + (string.IsNullOrEmpty(EmptyText) ? "" : " placeholder=\"" + Util.Attr(EmptyText) + "\"")
                + CheckAttributes() + DisabledAttr() + PostBackOnChange() + ">" + Util.Html(Text) + "</textarea>");
        }
    }

    /// <summary>
    /// Renders as the plain textarea of TextArea, and Editor, BasePath and ToolbarSet are stored
    /// but never read. FineUIPro's HtmlEditor loads the rich text editor they name.
    /// </summary>
    public class HtmlEditor : TextArea
    {
        public string Editor { get; set; }
        public string BasePath { get; set; }
        public string ToolbarSet { get; set; }
    }

    public class NumberBox : TextFieldBase
    {
        public bool NoDecimal
        {
            get { return Get("NoDecimal", false); }
            set { Set("NoDecimal", value); }
        }

        public bool NoNegative
        {
            get { return Get("NoNegative", false); }
            set { Set("NoNegative", value); }
        }

        public int DecimalPrecision
        {
            get { return Get("DecimalPrecision", 2); }
            set { Set("DecimalPrecision", value); }
        }

        public double? MinValue
        {
            get { return Get<double?>("MinValue", null); }
            set { Set("MinValue", value); }
        }

        public double? MaxValue
        {
            get { return Get<double?>("MaxValue", null); }
            set { Set("MaxValue", value); }
        }

        protected override string CheckAttributes()
        {
            return base.CheckAttributes() + " data-number=\"1\"";
        }

        /// <summary>
        /// Checks that Text parses and lies within MinValue, MaxValue and NoNegative. NoDecimal and
        /// DecimalPrecision are stored but neither checked nor rendered, so "2.5" passes with
        /// NoDecimal set. FineUIPro's number box refuses decimals then.
        /// </summary>
        public override string Validate()
        {
            string msg = base.Validate();
            if (msg != null || Hidden || !Enabled || string.IsNullOrEmpty(Text))
            {
                return msg;
            }
            double d;
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return (Label ?? ID) + ": not a number";
            }
            if ((MinValue.HasValue && d < MinValue.Value) || (MaxValue.HasValue && d > MaxValue.Value) || (NoNegative && d < 0))
            {
                return (Label ?? ID) + ": the number is out of range";
            }
            return null;
        }
    }

    public class DatePicker : TextFieldBase
    {
        public event EventHandler DateSelect;

        public string DateFormatString
        {
            get { return Get("DateFormatString", "yyyy-MM-dd"); }
            set { Set("DateFormatString", value); }
        }

        public DateTime? MinDate
        {
            get { return Get<DateTime?>("MinDate", null); }
            set { Set("MinDate", value); }
        }

        public DateTime? MaxDate
        {
            get { return Get<DateTime?>("MaxDate", null); }
            set { Set("MaxDate", value); }
        }

        public bool EnableDateSelectEvent { get; set; }

        public DateTime? SelectedDate
        {
            get
            {
                DateTime d;
                if (DateTime.TryParse(Text, out d))
                {
                    return d;
                }
                return null;
            }
            set { Text = value.HasValue ? value.Value.ToString(DateFormatString) : ""; }
        }

        protected override string InputType
        {
            get { return DateFormatString == "yyyy-MM-dd" ? "date" : "text"; }
        }

        /// <summary>A date input needs yyyy-MM-dd, whatever format the code wrote into Text.</summary>
        protected override void RenderInput(HtmlTextWriter w)
        {
            DateTime? d = SelectedDate;
            string text = Text;
            if (InputType == "date" && d.HasValue && text != d.Value.ToString("yyyy-MM-dd"))
            {
                Text = d.Value.ToString("yyyy-MM-dd");
                base.RenderInput(w);
                Text = text;
                return;
            }
            base.RenderInput(w);
        }

        /// <summary>
        /// Checks only that Text parses as a date. MinDate and MaxDate are stored but neither
        /// rendered nor checked, whereas FineUIPro keeps the picked date within them.
        /// </summary>
        public override string Validate()
        {
            string msg = base.Validate();
            if (msg != null || Hidden || !Enabled || string.IsNullOrEmpty(Text))
            {
                return msg;
            }
            if (!SelectedDate.HasValue)
            {
                return (Label ?? ID) + ": not a date";
            }
            return null;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (DateSelect != null)
            {
                DateSelect(this, e);
            }
        }
    }

    public class TwinTriggerBox : TextFieldBase, IPostBackEventHandler
    {
        public event EventHandler Trigger1Click;

        public event EventHandler Trigger2Click;

        public bool ShowTrigger1
        {
            get { return Get("ShowTrigger1", true); }
            set { Set("ShowTrigger1", value); }
        }

        public bool ShowTrigger2
        {
            get { return Get("ShowTrigger2", true); }
            set { Set("ShowTrigger2", value); }
        }

        public Icon Trigger1Icon { get; set; }
        public Icon Trigger2Icon { get; set; }
        public bool EnableEdit { get; set; }

        /// <summary>
        /// The triggers always show a fixed cross and magnifier glyph, and Trigger1Icon,
        /// Trigger2Icon and EnableEdit are ignored, so the box stays editable. FineUIPro draws the
        /// given icons and blocks typing when EnableEdit is false.
        /// </summary>
        protected override void RenderInput(HtmlTextWriter w)
        {
            base.RenderInput(w);
            if (ShowTrigger1)
            {
                w.Write("<button type=\"button\" class=\"f-trigger\" onclick=\"" + Util.Attr(Util.PostBack(this, "Trigger1")) + "\">&#x2715;</button>");
            }
            if (ShowTrigger2)
            {
                w.Write("<button type=\"button\" class=\"f-trigger\" onclick=\"" + Util.Attr(Util.PostBack(this, "Trigger2")) + "\">&#x1F50D;</button>");
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == "Trigger1" && Trigger1Click != null)
            {
                Trigger1Click(this, EventArgs.Empty);
            }
            if (eventArgument == "Trigger2" && Trigger2Click != null)
            {
                Trigger2Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Hidden input; Text is posted back.</summary>
    public class HiddenField : TextFieldBase
    {
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(Text) + "\" />");
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
        }
    }

    /// <summary>Read-only text with a label.</summary>
    public class Label : Field
    {
        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value ?? ""); }
        }

        public bool EncodeText
        {
            get { return Get("EncodeText", true); }
            set { Set("EncodeText", value); }
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<span id=\"" + ClientID + "\" class=\"f-text\">" + (EncodeText ? Util.Html(Text) : Text) + "</span>");
        }
    }

    public class CheckBox : Field, IPostBackDataHandler
    {
        public event EventHandler<CheckedEventArgs> CheckedChanged;

        public bool Checked
        {
            get { return Get("Checked", false); }
            set { Set("Checked", value); }
        }

        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value); }
        }

        protected override string CheckValue
        {
            get { return Checked ? "1" : ""; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (Readonly || !IsEnabled || postCollection[UniqueID + "$shown"] == null)
            {
                return false;
            }
            bool now = postCollection[postDataKey] != null;
            bool changed = now != Checked;
            Checked = now;
            return changed;
        }

        public void RaisePostDataChangedEvent()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, new CheckedEventArgs(Checked));
            }
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            w.Write("<label class=\"f-check\"><input type=\"checkbox\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"on\""
                + (Checked ? " checked=\"checked\"" : "") + (IsEnabled && !Readonly ? "" : " disabled=\"disabled\"")
                + PostBackOnChange() + " />" + Util.Html(Text) + "</label>");
        }

        public override void Reset()
        {
            Checked = false;
        }
    }

    /// <summary>File chooser; the page form is sent as multipart/form-data when one is on the page.</summary>
    public class FileUpload : Field, IPostBackDataHandler
    {
        public event EventHandler FileSelected;

        public string ButtonText { get; set; }
        public bool ButtonOnly { get; set; }
        public Icon ButtonIcon { get; set; }
        public string AcceptFileTypes { get; set; }
        public bool EnableMultiple { get; set; }

        private HttpPostedFile PostedFileOrNull
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                return ctx == null ? null : ctx.Request.Files[UniqueID];
            }
        }

        public HttpPostedFile PostedFile
        {
            get { return PostedFileOrNull; }
        }

        public bool HasFile
        {
            get
            {
                HttpPostedFile f = PostedFileOrNull;
                return f != null && f.ContentLength > 0 && !string.IsNullOrEmpty(f.FileName);
            }
        }

        public string FileName
        {
            get
            {
                HttpPostedFile f = PostedFileOrNull;
                return f == null ? "" : f.FileName;
            }
        }

        public string ShortFileName
        {
            get { return System.IO.Path.GetFileName((FileName ?? "").Replace('\\', '/')); }
        }

        public byte[] FileBytes
        {
            get
            {
                HttpPostedFile f = PostedFileOrNull;
                if (f == null)
                {
                    return new byte[0];
                }
                var buf = new byte[f.ContentLength];
                f.InputStream.Position = 0;
                f.InputStream.Read(buf, 0, buf.Length);
                return buf;
            }
        }

        public void SaveAs(string fileName)
        {
            PostedFileOrNull.SaveAs(fileName);
        }

        /// <summary>
        /// Empty in this stub, unlike FineUIPro, whose Reset clears the chosen file.
        /// </summary>
        public override void Reset()
        {
        }

        protected override string CheckValue
        {
            get { return HasFile ? FileName : ""; }
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return HasFile;
        }

        public void RaisePostDataChangedEvent()
        {
            if (FileSelected != null)
            {
                FileSelected(this, EventArgs.Empty);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// ButtonText, ButtonOnly, ButtonIcon and EnableMultiple are not rendered, so this is
        /// always a bare file chooser. FineUIPro with ButtonOnly shows just a button labelled
        /// ButtonText.
        /// </summary>
        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"file\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\""
                + (string.IsNullOrEmpty(AcceptFileTypes) ? "" : " accept=\"" + Util.Attr(AcceptFileTypes) + "\"")
                + CheckAttributes() + DisabledAttr() + PostBackOnChange() + " />");
        }
    }

    // ---------------------------------------------------------------- list items

    /// <summary>An item of a DropDownList (ListItem), CheckBoxList (CheckItem) or RadioButtonList (RadioItem).</summary>
    public class ListItem
    {
        public ListItem()
        {
            EnableSelect = true;
        }

        public ListItem(string text, string value) : this()
        {
            Text = text;
            Value = value;
        }

        public ListItem(string text, string value, bool selected) : this(text, value)
        {
            Selected = selected;
        }

        public string Text { get; set; }

        private string value;

        public string Value
        {
            get { return value ?? Text; }
            set { this.value = value; }
        }

        public bool Selected { get; set; }
        public bool EnableSelect { get; set; }
        public int SimulateTreeLevel { get; set; }
        public string GroupName { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class CheckItem : ListItem
    {
        public CheckItem()
        {
        }

        public CheckItem(string text, string value) : base(text, value)
        {
        }

        public CheckItem(string text, string value, bool selected) : base(text, value, selected)
        {
        }
    }

    public class RadioItem : ListItem
    {
        public RadioItem()
        {
        }

        public RadioItem(string text, string value) : base(text, value)
        {
        }

        public RadioItem(string text, string value, bool selected) : base(text, value, selected)
        {
        }
    }

    public class ListItemCollection<T> : List<T> where T : ListItem
    {
        public void Add(string text, string value)
        {
            var item = (T)Activator.CreateInstance(typeof(T));
            item.Text = text;
            item.Value = value;
            Add(item);
        }

        public T FindByValue(string value)
        {
            return this.FirstOrDefault(i => i.Value == value);
        }

        public T FindByText(string text)
        {
            return this.FirstOrDefault(i => i.Text == text);
        }
    }

    public class ListItemCollection : ListItemCollection<ListItem>
    {
    }

    public class CheckItemCollection : ListItemCollection<CheckItem>
    {
    }

    public class RadioItemCollection : ListItemCollection<RadioItem>
    {
    }

    /// <summary>Base of the list fields: Items (kept in ViewState), data binding and selection.</summary>
    public abstract class ListControlBase<T> : TextField, IPostBackDataHandler where T : ListItem, new()
    {
        public event EventHandler SelectedIndexChanged;

        protected abstract ListItemCollection<T> ItemList { get; }

        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public string DataTextFormatString { get; set; }
        public object DataSource { get; set; }
        public string DataSimulateTreeLevelField { get; set; }
        public string DataEnableSelectField { get; set; }
        public string DataGroupField { get; set; }

        protected virtual bool Multi
        {
            get { return false; }
        }

        /// <summary>
        /// Fills Text, Value and SimulateTreeLevel only. DataEnableSelectField and DataGroupField
        /// are ignored, so every bound item stays selectable and ungrouped, while FineUIPro reads
        /// both from the data.
        /// </summary>
        public override void DataBind()
        {
            ItemList.Clear();
            foreach (object o in Util.GetItems(DataSource))
            {
                var item = new T();
                object text = string.IsNullOrEmpty(DataTextField) ? o : Util.GetValue(o, DataTextField);
                object value = string.IsNullOrEmpty(DataValueField) ? text : Util.GetValue(o, DataValueField);
                item.Text = string.IsNullOrEmpty(DataTextFormatString) ? Convert.ToString(text) : Util.Format(text, DataTextFormatString);
                item.Value = Convert.ToString(value);
                if (!string.IsNullOrEmpty(DataSimulateTreeLevelField))
                {
                    item.SimulateTreeLevel = Convert.ToInt32(Util.GetValue(o, DataSimulateTreeLevelField) ?? 0);
                }
                ItemList.Add(item);
            }
            OnDataBound();
        }

        protected virtual void OnDataBound()
        {
        }

        public int SelectedIndex
        {
            get { return ItemList.FindIndex(i => i.Selected); }
            set
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    ItemList[i].Selected = i == value;
                }
            }
        }

        public T SelectedItem
        {
            get { return ItemList.FirstOrDefault(i => i.Selected); }
        }

        public virtual string SelectedValue
        {
            get
            {
                T item = SelectedItem;
                return item == null ? null : item.Value;
            }
            set
            {
                bool found = false;
                foreach (T item in ItemList)
                {
                    item.Selected = !found && item.Value == value;
                    found |= item.Selected;
                }
            }
        }

        public string SelectedText
        {
            get
            {
                T item = SelectedItem;
                return item == null ? null : item.Text;
            }
        }

        public string[] SelectedValueArray
        {
            get { return ItemList.Where(i => i.Selected).Select(i => i.Value).ToArray(); }
            set
            {
                var set = new HashSet<string>(value ?? new string[0]);
                foreach (T item in ItemList)
                {
                    item.Selected = set.Contains(item.Value);
                }
            }
        }

        public int[] SelectedIndexArray
        {
            get { return Enumerable.Range(0, ItemList.Count).Where(i => ItemList[i].Selected).ToArray(); }
            set
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    ItemList[i].Selected = value != null && value.Contains(i);
                }
            }
        }

        public T[] SelectedItemArray
        {
            get { return ItemList.Where(i => i.Selected).ToArray(); }
        }

        public void ClearSelection()
        {
            foreach (T item in ItemList)
            {
                item.Selected = false;
            }
        }

        protected override string CheckValue
        {
            get { return string.Join(",", SelectedValueArray); }
        }

        public override void Reset()
        {
            ClearSelection();
        }

        protected override object SaveViewState()
        {
            var items = new object[ItemList.Count];
            for (int i = 0; i < items.Length; i++)
            {
                T it = ItemList[i];
                items[i] = new object[] { it.Text, it.Value, it.Selected, it.EnableSelect, it.SimulateTreeLevel };
            }
            return new Pair(base.SaveViewState(), items);
        }

        protected override void LoadViewState(object savedState)
        {
            var p = savedState as Pair;
            if (p == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(p.First);
            ItemList.Clear();
            foreach (object[] a in (object[])p.Second)
            {
                ItemList.Add(new T { Text = (string)a[0], Value = (string)a[1], Selected = (bool)a[2], EnableSelect = (bool)a[3], SimulateTreeLevel = (int)a[4] });
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (Readonly || !IsEnabled || postCollection[UniqueID + "$shown"] == null)
            {
                return false;
            }
            string[] posted = postCollection.GetValues(postDataKey) ?? new string[0];
            // A single-choice list with nothing selected shows (and posts) its first item: that is no change.
            string before = !Multi && SelectedValueArray.Length == 0 && ItemList.Count > 0
                ? ItemList[0].Value : string.Join("\u0001", SelectedValueArray);
            if (Multi)
            {
                SelectedValueArray = posted;
            }
            else
            {
                if (posted.Length > 0)
                {
                    SelectedValue = posted[0];
                }
                else
                {
                    ClearSelection();
                }
            }
            return before != string.Join("\u0001", SelectedValueArray);
        }

        public virtual void RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Drop-down list: a &lt;select&gt; whose option values are the item values.</summary>
    [ParseChildren(true, "Items")]
    public class DropDownList : ListControlBase<ListItem>
    {
        private readonly ListItemCollection items = new ListItemCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListItemCollection Items
        {
            get { return items; }
        }

        protected override ListItemCollection<ListItem> ItemList
        {
            get { return items; }
        }

        /// <summary>Raised with SelectedIndexChanged, for pages that wire the list's text change.</summary>
        public event EventHandler TextChanged;

        public override void RaisePostDataChangedEvent()
        {
            base.RaisePostDataChangedEvent();
            if (TextChanged != null)
            {
                TextChanged(this, EventArgs.Empty);
            }
        }

        public bool EnableMultiSelect
        {
            get { return Get("EnableMultiSelect", false); }
            set { Set("EnableMultiSelect", value); }
        }

        public bool AutoSelectFirstItem
        {
            get { return Get("AutoSelectFirstItem", true); }
            set { Set("AutoSelectFirstItem", value); }
        }

        public bool EnableEdit { get; set; }
        /// <summary>
        /// EnableGroup, ForceSelection, EnableSimulateTree, EnableCheckBoxSelect and
        /// ShowMultiSelectCheckBox are stored only. Rendering indents by SimulateTreeLevel whether
        /// or not EnableSimulateTree is set, while FineUIPro indents only with EnableSimulateTree.
        /// </summary>
        public bool EnableGroup { get; set; }
        public bool ForceSelection { get; set; }
        public bool EnableSimulateTree { get; set; }
        public bool EnableCheckBoxSelect { get; set; }
        public bool ShowMultiSelectCheckBox { get; set; }

        protected override bool Multi
        {
            get { return EnableMultiSelect; }
        }

        /// <summary>The text shown (the selected item's text).</summary>
        public string Text
        {
            get
            {
                if (EnableMultiSelect)
                {
                    return string.Join(",", SelectedItemArray.Select(i => i.Text));
                }
                ListItem item = SelectedItem;
                return item == null ? (EditText ?? "") : item.Text;
            }
            set
            {
                ListItem item = items.FirstOrDefault(i => i.Text == value);
                if (item != null)
                {
                    SelectedValue = item.Value;
                }
                else if (EnableEdit && !EnableMultiSelect && !string.IsNullOrEmpty(value))
                {
                    // An editable list takes text that matches no item as typed text.
                    ClearSelection();
                    EditText = value;
                }
            }
        }

        /// <summary>With EnableEdit: the typed text that matches no item (then nothing is selected).</summary>
        private string EditText
        {
            get { return Get<string>("EditText", null); }
            set { Set("EditText", value); }
        }

        public override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            bool changed = base.LoadPostData(postDataKey, postCollection);
            string typed = postCollection[UniqueID + "$text"];
            string posted = string.IsNullOrEmpty(typed) ? postCollection[postDataKey] : typed;
            EditText = EnableEdit && !EnableMultiSelect && !string.IsNullOrEmpty(posted) && !items.Any(i => i.Value == posted) ? posted : null;
            if (EditText != null)
            {
                ClearSelection();
            }
            return changed;
        }

        private void AutoSelect()
        {
            if (!EnableMultiSelect && AutoSelectFirstItem && items.Count > 0 && SelectedIndex < 0 && EditText == null)
            {
                items[0].Selected = true;
            }
        }

        public override string SelectedValue
        {
            get
            {
                AutoSelect();
                return base.SelectedValue;
            }
            set { base.SelectedValue = value; }
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
            AutoSelect();
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            w.Write("<select id=\"" + ClientID + "\" name=\"" + UniqueID + "\"" + (EnableMultiSelect ? " multiple=\"multiple\"" : "")
                + CheckAttributes() + (IsEnabled && !Readonly ? "" : " disabled=\"disabled\"") + PostBackOnChange() + ">");
            for (int i = 0; i < items.Count; i++)
            {
                ListItem it = items[i];
                string indent = it.SimulateTreeLevel > 0 ? new string('\u3000', it.SimulateTreeLevel) : "";
                w.Write("<option value=\"" + Util.Attr(it.Value) + "\""
                    + (it.Selected ? " selected=\"selected\"" : "") + (it.EnableSelect ? "" : " disabled=\"disabled\"") + ">"
                    + Util.Html(indent + it.Text) + "</option>");
            }
            w.Write("</select>");
            if (EnableEdit && !EnableMultiSelect)
            {
                // Text typed instead of an item (kept when it matches none).
                w.Write(" <input type=\"text\" name=\"" + UniqueID + "$text\" value=\"" + Util.Attr(EditText ?? "") + "\""
                    + (IsEnabled && !Readonly ? "" : " disabled=\"disabled\"") + " />");
            }
        }
    }

    [ParseChildren(true, "Items")]
    public class RadioButtonList : ListControlBase<RadioItem>
    {
        private readonly RadioItemCollection items = new RadioItemCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadioItemCollection Items
        {
            get { return items; }
        }

        protected override ListItemCollection<RadioItem> ItemList
        {
            get { return items; }
        }

        /// <summary>
        /// ColumnNumber and ColumnVertical are stored only, and the items are written in one run.
        /// FineUIPro lays them out in that many columns.
        /// </summary>
        public int ColumnNumber { get; set; }
        public bool ColumnVertical { get; set; }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            w.Write("<span id=\"" + ClientID + "\" class=\"f-list\"" + CheckAttributes() + ">");
            for (int i = 0; i < items.Count; i++)
            {
                w.Write("<label><input type=\"radio\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(items[i].Value) + "\"" + (items[i].Selected ? " checked=\"checked\"" : "")
                    + (IsEnabled && !Readonly ? "" : " disabled=\"disabled\"") + PostBackOnChange() + " />" + Util.Html(items[i].Text) + "</label> ");
            }
            w.Write("</span>");
        }
    }

    [ParseChildren(true, "Items")]
    public class CheckBoxList : ListControlBase<CheckItem>
    {
        private readonly CheckItemCollection items = new CheckItemCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public CheckItemCollection Items
        {
            get { return items; }
        }

        protected override ListItemCollection<CheckItem> ItemList
        {
            get { return items; }
        }

        protected override bool Multi
        {
            get { return true; }
        }

        /// <summary>
        /// Stored only, as in RadioButtonList; FineUIPro lays the items out in that many columns.
        /// </summary>
        public int ColumnNumber { get; set; }
        public bool ColumnVertical { get; set; }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"hidden\" name=\"" + UniqueID + "$shown\" value=\"1\" />");
            w.Write("<span id=\"" + ClientID + "\" class=\"f-list\"" + CheckAttributes() + ">");
            for (int i = 0; i < items.Count; i++)
            {
                w.Write("<label><input type=\"checkbox\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(items[i].Value) + "\"" + (items[i].Selected ? " checked=\"checked\"" : "")
                    + (IsEnabled && !Readonly ? "" : " disabled=\"disabled\"") + PostBackOnChange() + " />" + Util.Html(items[i].Text) + "</label> ");
            }
            w.Write("</span>");
        }
    }

    /// <summary>A field whose value is picked from a panel (PopPanel) that drops down below it. Value/Values
    /// hold the chosen value(s) and Text/Texts what is shown; both are posted from two inputs.</summary>
    public class DropDownBox : Field, IPostBackDataHandler
    {
        public event EventHandler TextChanged;

        private ControlBaseCollection popPanel;

        /// <summary>The panel that drops down (markup: &lt;PopPanel&gt; with one control, e.g. a Grid or SimpleForm).</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlBaseCollection PopPanel
        {
            get { return popPanel ?? (popPanel = new ControlBaseCollection(this)); }
        }

        public bool EnableMultiSelect { get; set; }
        public bool EnableEdit { get; set; }
        /// <summary>
        /// Stored only: the picked value and text come from the browser's F.boxPick through the two
        /// posted inputs. FineUIPro ties the box to the selection of the control named by
        /// DataControlID.
        /// </summary>
        public string DataControlID { get; set; }

        public string Value
        {
            get { return Get("Value", ""); }
            set { Set("Value", value ?? ""); }
        }

        public string[] Values
        {
            get { return Util.SplitIds(Value.Replace(' ', '\u0001')).Select(s => s.Replace('\u0001', ' ')).ToArray(); }
            set { Value = string.Join(",", value ?? new string[0]); }
        }

        public string Text
        {
            get { return Get("Text", ""); }
            set { Set("Text", value ?? ""); }
        }

        public string[] Texts
        {
            get { return Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
            set { Text = string.Join(",", value ?? new string[0]); }
        }

        protected override string CheckValue
        {
            get { return Value; }
        }

        public override void Reset()
        {
            Value = "";
            Text = "";
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string v = postCollection[UniqueID + "$value"];
            string t = postCollection[UniqueID];
            if (v == null || !IsEnabled || Readonly)
            {
                return false;
            }
            bool changed = v != Value;
            Value = v;
            Text = t ?? "";
            return changed;
        }

        public void RaisePostDataChangedEvent()
        {
            if (TextChanged != null)
            {
                TextChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderInput(HtmlTextWriter w)
        {
            w.Write("<input type=\"text\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"" + Util.Attr(Text) + "\" onclick=\"F.toggle('" + ClientID + "_pop')\""
                + CheckAttributes() + DisabledAttr() + " />");
            w.Write("<input type=\"hidden\" id=\"" + ClientID + "_value\" name=\"" + UniqueID + "$value\" value=\"" + Util.Attr(Value) + "\" />");
            w.Write("<div id=\"" + ClientID + "_pop\" class=\"f-pop\" style=\"display:none\" data-box=\"" + ClientID + "\" data-multi=\"" + (EnableMultiSelect ? 1 : 0) + "\">");
            foreach (ControlBase c in PopPanel)
            {
                // The panel is usually marked Hidden: it shows when the box drops down.
                bool hidden = c.Hidden;
                c.Hidden = false;
                c.RenderControl(w);
                c.Hidden = hidden;
            }
            w.Write("<button type=\"button\" onclick=\"F.boxPick('" + ClientID + "')\">OK</button></div>");
        }
    }
}
