/* Stand-in for FineUIPro's browser side: dialogs, windows, grid selection and editing, trees, tabs. */
(function () {
    if (window.F) { return; }
    var css = '.f-panel{margin:2px 0;box-sizing:border-box}.f-border{border:1px solid #bcd}.f-head{background:#e4ecf5;padding:4px 8px;font-weight:bold}' +
        '.f-body{box-sizing:border-box}.f-toolbar{display:flex;flex-wrap:wrap;align-items:center;gap:4px;padding:3px;background:#f3f6fa}' +
        '.f-fill{flex:1}.f-sep{border-left:1px solid #ccc;height:18px;margin:0 3px}.f-field{display:inline-flex;align-items:center;margin:3px 8px 3px 0}' +
        '.f-formrow{display:flex;gap:8px}.f-formcell{flex:1;min-width:0}.f-formcell .f-field,.f-form>.f-body>.f-field{display:flex}' +
        '.f-label{min-width:90px;padding-right:6px;text-align:right}.f-star{color:red}.f-input{flex:1}.f-input input[type=text],.f-input input[type=date],' +
        '.f-input input[type=password],.f-input select,.f-input textarea{width:100%;box-sizing:border-box}.f-invalid{outline:2px solid #e55}' +
        '.f-btn{margin:1px 2px;cursor:pointer}.f-grid{border-collapse:collapse;width:100%}.f-grid th,.f-grid td{border:1px solid #d5dde6;padding:3px 5px}' +
        '.f-grid th{background:#eef3f8}.f-grid .f-selcol{width:22px}.f-grid tr.f-selected td{background:#dbe9fa}.f-pager{padding:4px}.f-pager a,.f-pager span{margin:0 3px}.f-off{color:#aaa}' +
        '.f-win{position:fixed;left:0;top:0;right:0;bottom:0;z-index:900;background:rgba(0,0,0,.25);display:flex;align-items:center;justify-content:center}' +
        '.f-winbox{background:#fff;border:1px solid #89a;display:flex;flex-direction:column;width:800px;height:500px;max-width:98vw;max-height:98vh}' +
        '.f-winhead{background:#d9e5f3;padding:5px 8px;display:flex}.f-wintitle{flex:1;font-weight:bold}.f-winclose{text-decoration:none}' +
        '.f-winbody{flex:1;overflow:auto;display:flex;flex-direction:column}.f-iframe{border:0;width:100%;flex:1;min-height:300px}' +
        '.f-dlg{position:fixed;left:0;top:0;right:0;bottom:0;z-index:1000;background:rgba(0,0,0,.2);display:flex;align-items:center;justify-content:center}' +
        '.f-dlgbox{background:#fff;border:1px solid #789;min-width:260px;max-width:600px}.f-dlgbody{padding:14px}.f-dlgbtns{text-align:right;padding:6px}' +
        '.f-notify{position:fixed;right:10px;top:10px;z-index:1100;background:#fffbe0;border:1px solid #cb9;padding:10px 14px}' +
        '.f-tree,.f-tree ul{list-style:none;margin:0;padding-left:14px}.f-node.f-selected>.f-nodetext{background:#dbe9fa}.f-expander{display:inline-block;width:14px;text-decoration:none}' +
        '.f-tabheads{border-bottom:1px solid #bcd}.f-tabhead{display:inline-block;padding:4px 10px;text-decoration:none}.f-tabhead.f-active{background:#dbe9fa;font-weight:bold}' +
        '.f-menu{position:absolute;background:#fff;border:1px solid #bcd;z-index:800;padding:2px}.f-pop{position:absolute;background:#fff;border:1px solid #bcd;z-index:800}' +
        '.f-regionrow{display:flex;flex:1;min-height:0}.f-regionrow>.f-panel,.f-regioncenter>.f-panel{margin:0}.f-regioncenter{flex:1;min-width:0;display:flex;flex-direction:column}.f-regioncenter>*{flex:1}.f-celledit{width:100%;box-sizing:border-box}';
    var st = document.createElement('style');
    st.appendChild(document.createTextNode(css));
    (document.head || document.documentElement).appendChild(st);

    function $(id) { return typeof id === 'string' ? document.getElementById(id) : id; }
    function esc(s) { var d = document.createElement('div'); d.textContent = s == null ? '' : String(s); return d.innerHTML; }
    function runScripts(msg) {
        return String(msg == null ? '' : msg).replace(/<script>([\s\S]*?)<\/script>/g, function (m, e) { try { return esc(eval(e)); } catch (x) { return ''; } });
    }

    var F = window.F = {};
    F.ready = function (fn) {
        if (document.readyState === 'loading') { document.addEventListener('DOMContentLoaded', fn); } else { setTimeout(fn, 0); }
    };
    F.stop = function (e) { if (e) { e.stopPropagation(); } };
    /* The window object for a target: 'Self', 'Parent' or 'Top' (one that has F loaded). */
    F.win = function (target) {
        var w = window;
        try {
            if (target === 'Top') { w = window.top; } else if (target === 'Parent') { w = window.parent; }
            if (!w.F || !w.document.body) { w = window; }
        } catch (x) { w = window; }
        return w;
    };

    function dialog(msg, title, icon, buttons) {
        var d = document.createElement('div');
        d.className = 'f-dlg';
        d.innerHTML = '<div class="f-dlgbox"><div class="f-winhead"><span class="f-wintitle">' + esc(title || '') + '</span></div>' +
            '<div class="f-dlgbody f-icon-' + (icon || '') + '">' + runScripts(msg) + '</div><div class="f-dlgbtns"></div></div>';
        var bar = d.querySelector('.f-dlgbtns');
        buttons.forEach(function (b) {
            var e = document.createElement('button');
            e.type = 'button';
            e.textContent = b[0];
            e.onclick = function () { d.parentNode.removeChild(d); if (b[1]) { b[1](); } };
            bar.appendChild(e);
        });
        document.body.appendChild(d);
        bar.firstChild.focus();
        return d;
    }
    F._dialog = dialog;
    F.alert = function (msg, title, icon, ok, target) {
        var w = F.win(target || 'Self');
        w.F._dialog(msg, title || '', icon, [['OK', ok]]);
    };
    F.confirm = function (msg, title, icon, ok, cancel, target) {
        var w = F.win(target || 'Self');
        w.F._dialog(msg, title || '', icon, [['OK', ok], ['Cancel', cancel]]);
    };
    F.notify = function (msg, icon, target, ms) {
        var w = F.win(target || 'Self'), doc = w.document;
        var d = doc.createElement('div');
        d.className = 'f-notify f-icon-' + (icon || '');
        d.innerHTML = runScripts(msg);
        doc.body.appendChild(d);
        w.setTimeout(function () { if (d.parentNode) { d.parentNode.removeChild(d); } }, ms || 3000);
    };
    F.focus = function (id) { var e = $(id); if (e) { e.focus(); } };
    F.toggle = function (id) { var e = $(id); if (e) { e.style.display = e.style.display === 'none' ? '' : 'none'; } };
    F.collapse = function (head) { var b = head.nextElementSibling; while (b && b.className.indexOf('f-body') < 0) { b = b.nextElementSibling; } if (b) { b.style.display = b.style.display === 'none' ? '' : 'none'; } };
    F.autoSize = function (id) {
        var e = $(id);
        if (!e) { return; }
        var fit = function () {
            e.style.height = (window.innerHeight - e.getBoundingClientRect().top - 4) + 'px';
            e.style.overflow = 'auto';
            /* margins below the panel (body, form) would make the page scroll as well */
            var over = document.documentElement.scrollHeight - window.innerHeight;
            if (over > 0) { e.style.height = Math.max(100, e.offsetHeight - over) + 'px'; }
        };
        fit();
        window.addEventListener('resize', fit);
    };

    /* Checks required fields and patterns inside the given containers (client ids). */
    F.validate = function (ids) {
        for (var i = 0; i < ids.length; i++) {
            var root = $(ids[i]) || $(ids[i] + '_w');
            if (!root) { continue; }
            var fields = root.querySelectorAll('[data-label]');
            if (root.hasAttribute('data-label')) { fields = [root].concat([].slice.call(fields)); }
            for (var j = 0; j < fields.length; j++) {
                var f = fields[j];
                if (f.disabled || f.offsetParent === null && f.type !== 'hidden') { continue; }
                var label = f.getAttribute('data-label') || '', v;
                if (f.tagName === 'SPAN') {
                    v = [].slice.call(f.querySelectorAll('input')).filter(function (x) { return x.checked; }).length ? '1' : '';
                } else if (f.type === 'checkbox') {
                    v = f.checked ? '1' : '';
                } else {
                    v = f.value == null ? '' : String(f.value);
                }
                var msg = null;
                if (f.getAttribute('data-required') && !v.trim()) {
                    msg = label + ': this field is required';
                } else if (v && f.getAttribute('data-regex') && !new RegExp(f.getAttribute('data-regex')).test(v)) {
                    msg = f.getAttribute('data-regexmsg') || label + ': the value is not in the right format';
                } else if (v && f.getAttribute('data-number') && isNaN(Number(v))) {
                    msg = label + ': not a number';
                }
                if (msg) {
                    f.classList.add('f-invalid');
                    F.alert(msg, '', 'Warning', function () { try { f.focus(); } catch (x) { } });
                    return false;
                }
                f.classList.remove('f-invalid');
            }
        }
        return true;
    };

    /* ---- windows */
    F.showWin = function (id, url, title, width, height) {
        var win = $(id);
        if (!win) { return; }
        var box = win.querySelector('.f-winbox');
        if (width) { box.style.width = width; }
        if (height) { box.style.height = height; }
        if (title != null) { win.querySelector('.f-wintitle').textContent = title; }
        var frame = win.querySelector('.f-winbody > iframe');
        if (url != null && frame) { frame.src = url; }
        win.style.display = '';
    };
    /* Closes a window of this page: mode 'hide', 'refresh' (reloads this page) or 'postback' (Close$arg). */
    F.winClosed = function (id, mode, arg) {
        var win = $(id);
        if (!win) { return; }
        win.style.display = 'none';
        var frame = win.querySelector('.f-winbody > iframe');
        if (frame) { setTimeout(function () { frame.src = 'about:blank'; }, 0); }
        if (mode === 'postback') {
            __doPostBack(win.getAttribute('data-uid'), 'Close$' + (arg || ''));
        } else if (mode === 'refresh') {
            window.location.href = window.location.href.split('#')[0];
        }
    };
    function myWindow() {
        try {
            var fe = window.frameElement;
            var win = fe && fe.closest('.f-win');
            if (win && window.parent.F) { return win; }
        } catch (x) { }
        return null;
    }
    /* Called inside a window's page: closes that window in the parent page. */
    F.activeHide = function (mode, arg) {
        var win = myWindow();
        if (!win) {
            if (mode === 'refresh') { window.location.reload(); }
            return;
        }
        var p = window.parent;
        p.setTimeout(function () { p.F.winClosed(win.id, mode, arg); }, 0);
    };
    F.saveState = function (id, fieldIds) { var win = $(id); if (win) { win.setAttribute('data-state', fieldIds.join(',')); } };
    F.writeBack = function (values) {
        var win = myWindow();
        if (!win) { return; }
        var ids = (win.getAttribute('data-state') || '').split(',');
        var doc = window.parent.document;
        for (var i = 0; i < ids.length && i < values.length; i++) {
            var e = doc.getElementById(ids[i]);
            if (!e) { continue; }
            if (e.tagName === 'SPAN' || e.tagName === 'DIV') { e.textContent = values[i]; } else { e.value = values[i]; }
        }
    };

    /* ---- grid */
    function table(id) { return $(id + '_t') || $(id); }
    function rowsOf(t) { return [].slice.call(t.tBodies[0].rows).filter(function (r) { return r.className.indexOf('f-newtpl') < 0 && r.hasAttribute('data-key'); }); }
    F.gridSel = function (id) {
        var t = table(id), r = [];
        if (!t) { return r; }
        [].slice.call(t.querySelectorAll('input.f-sel')).forEach(function (c) { if (c.checked) { r.push(parseInt(c.value, 10)); } });
        return r;
    };
    function mark(tr, on) {
        var c = tr.querySelector('input.f-sel');
        if (c) { c.checked = on; }
        tr.classList.toggle('f-selected', on);
    }
    F.gridSelect = function (id, index) {
        var t = table(id);
        rowsOf(t).forEach(function (tr) { mark(tr, tr.getAttribute('data-index') === String(index)); });
    };
    F.gridCheck = function (box, e) {
        F.stop(e);
        var tr = box.closest('tr'), t = box.closest('table');
        if (t.getAttribute('data-multi') !== '1' && box.checked) {
            rowsOf(t).forEach(function (r) { if (r !== tr) { mark(r, false); } });
        }
        tr.classList.toggle('f-selected', box.checked);
    };
    F.gridAll = function (box) { rowsOf(box.closest('table')).forEach(function (tr) { mark(tr, box.checked); }); };
    function keysField(t) { return t.closest('.f-body').querySelector('input.f-rowkeys'); }
    function saveKeys(t) {
        var f = keysField(t);
        if (f) { f.value = rowsOf(t).map(function (r) { return r.getAttribute('data-key'); }).join(','); }
    }
    F.gridDelete = function (id) {
        var t = table(id);
        rowsOf(t).forEach(function (tr) { if (tr.classList.contains('f-selected') || (tr.querySelector('input.f-sel') || {}).checked) { tr.parentNode.removeChild(tr); } });
        saveKeys(t);
    };
    var added = 0;
    F.gridAdd = function (id, values, appendToEnd) {
        var t = table(id), tpl = t.querySelector('tr.f-newtpl');
        if (!tpl) { return; }
        var key = 'n' + (added++);
        var tr = tpl.cloneNode(true);
        tr.className = 'f-row';
        tr.style.display = '';
        tr.setAttribute('data-key', key);
        [].slice.call(tr.querySelectorAll('[name]')).forEach(function (e) {
            e.name = e.name.replace('__KEY__', key);
            var k = e.getAttribute('data-key');
            if (k && values && values[k] != null) { e.value = values[k]; }
        });
        if (values && values.Delete) { tr.cells[tr.cells.length - 1].innerHTML = tr.cells[tr.cells.length - 1].innerHTML || values.Delete; }
        var body = t.tBodies[0];
        if (appendToEnd) { body.insertBefore(tr, tpl); } else { body.insertBefore(tr, body.firstChild); }
        saveKeys(t);
    };
    document.addEventListener('click', function (e) {
        var tr = e.target.closest && e.target.closest('table.f-grid > tbody > tr.f-row');
        if (!tr || /^(INPUT|SELECT|TEXTAREA|A|BUTTON|OPTION)$/.test(e.target.tagName)) { return; }
        var t = tr.closest('table');
        var box = tr.querySelector('input.f-sel');
        if (!box) { return; }
        rowsOf(t).forEach(function (r) { mark(r, r === tr); });
        var ev = t.getAttribute('data-click');
        if (ev) { __doPostBack(t.getAttribute('data-uid'), ev + '$' + tr.getAttribute('data-index')); }
    });
    document.addEventListener('dblclick', function (e) {
        var tr = e.target.closest && e.target.closest('table.f-grid > tbody > tr.f-row');
        if (!tr) { return; }
        var t = tr.closest('table');
        if (t.getAttribute('data-dblclick') === '1' && tr.getAttribute('data-index') !== '-1') {
            rowsOf(t).forEach(function (r) { mark(r, r === tr); });
            __doPostBack(t.getAttribute('data-uid'), 'RowDoubleClick$' + tr.getAttribute('data-index'));
        }
    });
    /* The page's context menu for a grid: the only one, else the one numbered like the grid (Grid2 - Menu2). */
    function ctxMenu(t) {
        var menus = document.querySelectorAll('.f-ctxmenu');
        if (menus.length < 2) { return menus[0]; }
        var n = (/(\d+)$/.exec(t.getAttribute('data-uid') || '') || [])[1];
        for (var i = 0; i < menus.length; i++) {
            if (n && (/(\d+)$/.exec(menus[i].id) || [])[1] === n) { return menus[i]; }
        }
        return menus[0];
    }
    document.addEventListener('contextmenu', function (e) {
        /* a right click on a grid row selects it and shows the page's context menu (a Menu outside a button) */
        var tr = e.target.closest && e.target.closest('table.f-grid > tbody > tr.f-row');
        if (!tr) { return; }
        var t = tr.closest('table'), menu = ctxMenu(t);
        if (!menu || !menu.querySelector('.f-menuitem:not([style*="none"])')) { return; }
        e.preventDefault();
        if (!tr.classList.contains('f-selected')) { rowsOf(t).forEach(function (r) { mark(r, r === tr); }); }
        menu.style.left = e.pageX + 'px';
        menu.style.top = e.pageY + 'px';
        menu.style.display = '';
    });
    document.addEventListener('click', function (e) {
        [].slice.call(document.querySelectorAll('.f-ctxmenu')).forEach(function (m) { if (!m.contains(e.target)) { m.style.display = 'none'; } });
        /* closes open menus and drop-down panels when clicking elsewhere */
        [].slice.call(document.querySelectorAll('.f-menu')).forEach(function (m) {
            if (m.style.display !== 'none' && !m.parentNode.contains(e.target)) { m.style.display = 'none'; }
        });
    });

    /* ---- tree, tabs, drop-down box */
    F.treeToggle = function (a) {
        var li = a.closest('li'), ul = li.querySelector(':scope > ul'), x = li.querySelector(':scope > .f-expander');
        if (!ul) { return; }
        var open = ul.style.display === 'none';
        ul.style.display = open ? '' : 'none';
        if (x) { x.innerHTML = open ? '&#9662;' : '&#9656;'; }
    };
    F.treeSelect = function (a, treeId) {
        var li = a.closest('li'), tree = $(treeId);
        [].slice.call(tree.querySelectorAll('li.f-selected')).forEach(function (n) { n.classList.remove('f-selected'); });
        li.classList.add('f-selected');
        var h = $(treeId + '_sel');
        if (h) { h.value = li.getAttribute('data-id'); }
    };
    F.tab = function (stripId, index) {
        var s = $(stripId);
        var heads = s.querySelectorAll('.f-tabheads > .f-tabhead'), bodies = s.querySelectorAll('.f-tabbodies > .f-tabbody');
        for (var i = 0; i < bodies.length; i++) {
            bodies[i].style.display = i === index ? '' : 'none';
            if (heads[i]) { heads[i].classList.toggle('f-active', i === index); }
        }
        var h = $(stripId + '_idx');
        if (h) { h.value = index; }
    };
    /* Opens (or shows again) a tab with an iframe: used by shell pages that open pages from a menu. */
    F.addTab = function (stripId, tabId, url, title, closable) {
        var s = $(stripId), heads = s.querySelector('.f-tabheads'), bodies = s.querySelector('.f-tabbodies');
        var all = bodies.querySelectorAll(':scope > .f-tabbody');
        for (var i = 0; i < all.length; i++) {
            if (all[i].getAttribute('data-tabid') === tabId) { F.tab(stripId, i); return; }
        }
        var head = document.createElement('a');
        head.href = 'javascript:;';
        head.className = 'f-tabhead';
        head.textContent = title;
        var body = document.createElement('div');
        body.className = 'f-tabbody';
        body.setAttribute('data-tabid', tabId);
        body.innerHTML = '<iframe class="f-iframe" frameborder="0" style="height:calc(100vh - 90px)"></iframe>';
        body.firstChild.src = url;
        heads.appendChild(head);
        bodies.appendChild(body);
        head.onclick = function () { F.tab(stripId, [].indexOf.call(bodies.children, body)); };
        if (closable !== false) {
            var x = document.createElement('span');
            x.innerHTML = ' &#x2715;';
            x.onclick = function (e) {
                e.stopPropagation();
                heads.removeChild(head);
                bodies.removeChild(body);
                F.tab(stripId, Math.max(0, bodies.children.length - 1));
            };
            head.appendChild(x);
        }
        F.tab(stripId, bodies.children.length - 1);
    };
    /* A drop-down box takes the selected rows of the grid (or the checked items) in its panel. */
    F.boxPick = function (boxId) {
        var pop = $(boxId + '_pop'), vals = [], texts = [];
        [].slice.call(pop.querySelectorAll('tr.f-selected')).forEach(function (tr) {
            var cells = tr.cells;
            var v = tr.getAttribute('data-rowid') || (cells[1] ? cells[1].textContent : '');
            vals.push(v);
            texts.push(cells[1] ? cells[1].textContent : v);
        });
        [].slice.call(pop.querySelectorAll('input[type=checkbox]:checked:not(.f-sel),input[type=radio]:checked')).forEach(function (c) {
            vals.push(c.value);
            texts.push(c.parentNode.textContent);
        });
        $(boxId + '_value').value = vals.join(',');
        $(boxId).value = texts.join(',');
        pop.style.display = 'none';
    };
})();
