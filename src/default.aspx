<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="FineUIPro.Web._default" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>施工管理信息系统</title>
    <style type="text/css">
        html, body, form { margin: 0; padding: 0; height: 100%; font-family: "Microsoft YaHei", sans-serif; font-size: 13px; }
        #header { height: 48px; background: #1f4e79; color: #fff; display: flex; align-items: center; padding: 0 12px; box-sizing: border-box; }
        #header .title { font-size: 17px; font-weight: bold; margin-right: 24px; }
        #header .modules a { color: #cfe0f0; margin-right: 12px; text-decoration: none; }
        #header .modules a.current { color: #fff; font-weight: bold; border-bottom: 2px solid #fff; }
        #header .user { margin-left: auto; }
        #header .user a { color: #fff; margin-left: 12px; }
        #body { position: absolute; top: 48px; bottom: 0; left: 0; right: 0; display: flex; }
        #menu { width: 230px; overflow: auto; background: #f3f6f9; border-right: 1px solid #ccd; padding: 6px 0; }
        #menu ul { list-style: none; margin: 0; padding-left: 14px; }
        #menu > ul { padding-left: 6px; }
        #menu li { margin: 2px 0; }
        #menu a { color: #124; text-decoration: none; display: block; padding: 3px 4px; }
        #menu a:hover, #menu a.active { background: #dde8f3; }
        #menu .folder { display: block; padding: 3px 4px; font-weight: bold; cursor: pointer; color: #234; }
        #menu li.closed > ul { display: none; }
        #main { flex: 1; display: flex; flex-direction: column; min-width: 0; }
        #tabs { height: 30px; background: #e8edf2; border-bottom: 1px solid #ccd; white-space: nowrap; overflow-x: auto; overflow-y: hidden; }
        #tabs span.tab { display: inline-block; padding: 6px 10px; cursor: pointer; border-right: 1px solid #ccd; }
        #tabs span.tab.active { background: #fff; font-weight: bold; }
        #tabs span.tab b { margin-left: 8px; color: #888; font-weight: normal; }
        #frames { flex: 1; position: relative; }
        #frames iframe { position: absolute; top: 0; left: 0; width: 100%; height: 100%; border: 0; display: none; }
        #frames iframe.active { display: block; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <div id="header">
            <span class="title"><%= HttpUtility.HtmlEncode(ModuleName) %></span>
            <span class="modules"><asp:Literal ID="litModules" runat="server" /></span>
            <span class="user">当前用户：<asp:Label ID="lbUserName" runat="server" />
                <asp:LinkButton ID="btnLogOff" runat="server" Text="退出" OnClick="btnLogOff_Click" />
            </span>
        </div>
        <div id="body">
            <div id="menu">
                <asp:Literal ID="litMenu" runat="server" />
            </div>
            <div id="main">
                <div id="tabs"></div>
                <div id="frames"></div>
            </div>
        </div>
    </form>
    <script type="text/javascript">
        var tabs = {};
        function activateTab(id) {
            for (var k in tabs) {
                var on = k === id;
                tabs[k].head.className = on ? 'tab active' : 'tab';
                tabs[k].frame.className = on ? 'active' : '';
            }
            var links = document.querySelectorAll('#menu a');
            for (var i = 0; i < links.length; i++) {
                links[i].className = links[i].getAttribute('data-id') === id ? 'active' : '';
            }
        }
        function addTab(id, title, url, closable) {
            if (!tabs[id]) {
                var head = document.createElement('span');
                head.textContent = title;
                head.onclick = function () { activateTab(id); };
                if (closable) {
                    var x = document.createElement('b');
                    x.textContent = '×';
                    x.title = '关闭';
                    x.onclick = function (ev) { ev.stopPropagation(); closeTab(id); };
                    head.appendChild(x);
                }
                var frame = document.createElement('iframe');
                frame.name = 'tab_' + id;
                frame.src = url;
                document.getElementById('tabs').appendChild(head);
                document.getElementById('frames').appendChild(frame);
                tabs[id] = { head: head, frame: frame };
            }
            activateTab(id);
        }
        function closeTab(id) {
            var t = tabs[id];
            if (!t) return;
            var wasActive = t.head.className.indexOf('active') >= 0;
            t.head.parentNode.removeChild(t.head);
            t.frame.parentNode.removeChild(t.frame);
            delete tabs[id];
            if (wasActive) {
                var keys = Object.keys(tabs);
                if (keys.length) activateTab(keys[keys.length - 1]);
            }
        }
        function openTab(a) {
            addTab(a.getAttribute('data-id'), a.textContent, a.getAttribute('href'), true);
            return false;
        }
        function toggleMenu(span) {
            var li = span.parentNode;
            li.className = li.className === 'closed' ? '' : 'closed';
        }
        addTab('home', '首页', '<%= HttpUtility.JavaScriptStringEncode(string.IsNullOrEmpty(MainUrl) ? "about:blank" : MainUrl) %>', false);
    </script>
</body>
</html>
