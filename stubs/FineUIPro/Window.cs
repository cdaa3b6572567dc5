// Stand-in for FineUIPro's Window: a dialog laid over the page, usually showing another page in an iframe.
// GetShowReference(url, ...) returns the script that opens it; the page inside closes it through
// ActiveWindow.GetHide*Reference; a close that posts back raises Close (postback argument "Close$<arg>").
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro
{
    public class WindowCloseEventArgs : EventArgs
    {
        public WindowCloseEventArgs(string closeArgument)
        {
            CloseArgument = closeArgument;
        }

        public string CloseArgument { get; private set; }
    }

    public class Window : PanelBase, IPostBackEventHandler
    {
        public event EventHandler<WindowCloseEventArgs> Close;

        public bool IsModal
        {
            get { return Get("IsModal", true); }
            set { Set("IsModal", value); }
        }

        /// <summary>
        /// Target is stored but nothing in this stub reads it, unlike FineUIPro, where Parent or
        /// Top shows the window in the parent or topmost page.
        /// </summary>
        public Target Target
        {
            get { return Get("Target", Target.Self); }
            set { Set("Target", value); }
        }

        public CloseAction CloseAction
        {
            get { return Get("CloseAction", CloseAction.Hide); }
            set { Set("CloseAction", value); }
        }

        public bool EnableMaximize { get; set; }

        public bool EnableResize { get; set; }

        public bool EnableDrag { get; set; }

        /// <summary>
        /// Render draws the close button whatever EnableClose holds, unlike FineUIPro, which shows
        /// no close button when it is false.
        /// </summary>
        public bool EnableClose { get; set; }

        public bool Maximized { get; set; }

        public string WindowPosition { get; set; }

        protected override string CssName
        {
            get { return "f-winbox"; }
        }

        private string Size(int width, int height)
        {
            string w = width > 0 ? width + "px" : (Width.IsEmpty ? "" : Width.ToString());
            string h = height > 0 ? height + "px" : (Height.IsEmpty ? "" : Height.ToString());
            return Util.JS(w) + "," + Util.JS(h);
        }

        public string GetShowReference()
        {
            return "F.showWin(" + Util.JS(ClientID) + ",null,null," + Size(0, 0) + ");";
        }

        public string GetShowReference(string iframeUrl)
        {
            return "F.showWin(" + Util.JS(ClientID) + "," + Util.JS(Util.ResolveUrl(iframeUrl)) + ",null," + Size(0, 0) + ");";
        }

        public string GetShowReference(string iframeUrl, string windowTitle)
        {
            return "F.showWin(" + Util.JS(ClientID) + "," + Util.JS(Util.ResolveUrl(iframeUrl)) + "," + Util.JS(windowTitle) + "," + Size(0, 0) + ");";
        }

        public string GetShowReference(string iframeUrl, string windowTitle, int width, int height)
        {
            return "F.showWin(" + Util.JS(ClientID) + "," + Util.JS(Util.ResolveUrl(iframeUrl)) + "," + Util.JS(windowTitle) + "," + Size(width, height) + ");";
        }

        public string GetShowReference(string iframeUrl, string windowTitle, Unit width, Unit height)
        {
            return "F.showWin(" + Util.JS(ClientID) + "," + Util.JS(Util.ResolveUrl(iframeUrl)) + "," + Util.JS(windowTitle) + ","
                + Util.JS(width.IsEmpty ? "" : width.ToString()) + "," + Util.JS(height.IsEmpty ? "" : height.ToString()) + ");";
        }

        public string GetHideReference()
        {
            return "F.winClosed(" + Util.JS(ClientID) + ",'hide','');";
        }

        public string GetHidePostBackReference()
        {
            return "F.winClosed(" + Util.JS(ClientID) + ",'postback','');";
        }

        public string GetHidePostBackReference(string argument)
        {
            return "F.winClosed(" + Util.JS(ClientID) + ",'postback'," + Util.JS(argument) + ");";
        }

        public string GetHideRefreshReference()
        {
            return "F.winClosed(" + Util.JS(ClientID) + ",'refresh','');";
        }

        /// <summary>Names the fields (client ids) that ActiveWindow.GetWriteBackValueReference fills in.</summary>
        public string GetSaveStateReference(params string[] clientIds)
        {
            return "F.saveState(" + Util.JS(ClientID) + ",[" + string.Join(",", clientIds.Select(Util.JS)) + "]);";
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string arg = eventArgument ?? "";
            if (arg.StartsWith("Close$"))
            {
                arg = arg.Substring(6);
            }
            else if (arg == "Close")
            {
                arg = "";
            }
            Hidden = true;
            if (Close != null)
            {
                Close(this, new WindowCloseEventArgs(arg));
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void Render(HtmlTextWriter w)
        {
            string mode = CloseAction == CloseAction.HidePostBack ? "postback" : CloseAction == CloseAction.HideRefresh ? "refresh" : "hide";
            w.Write("<div id=\"" + ClientID + "\" class=\"f-win\" data-uid=\"" + Util.Attr(UniqueID) + "\" data-modal=\"" + (IsModal ? 1 : 0) + "\""
                + (Hidden ? " style=\"display:none\"" : "") + ">");
            w.Write("<div class=\"f-winbox\" style=\"" + (Width.IsEmpty ? "" : "width:" + Width + ";") + (Height.IsEmpty ? "" : "height:" + Height + ";") + "\">");
            w.Write("<div class=\"f-winhead\"><span class=\"f-wintitle\">" + Util.Html(Title) + "</span>"
                + "<a href=\"javascript:;\" class=\"f-winclose\" onclick=\"F.winClosed('" + ClientID + "','" + mode + "','')\">&#x2715;</a></div>");
            RenderToolbars(w, true);
            string body = BodyCss();
            w.Write("<div class=\"f-winbody\"" + (body.Length > 0 ? " style=\"" + Util.Attr(body) + "\"" : "") + ">");
            if (EnableIFrame || !Items.Cast<ControlBase>().Any())
            {
                w.Write("<iframe class=\"f-iframe\" name=\"" + ClientID + "_f\" src=\""
                    + Util.Attr(string.IsNullOrEmpty(IFrameUrl) || Hidden ? "about:blank" : Util.ResolveUrl(IFrameUrl)) + "\" frameborder=\"0\"></iframe>");
            }
            else
            {
                RenderBody(w);
            }
            w.Write("</div>");
            RenderToolbars(w, false);
            w.Write("</div></div>");
        }
    }
}
