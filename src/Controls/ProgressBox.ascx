<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProgressBox.ascx.cs" Inherits="FineUIPro.Web.Controls.ProgressBox" %>
<%-- The progress of a long job: returnResponse() asks the page (PageUrl, argument "progress") for "value,max"
     (ResponseValue) every second and draws the bar until value reaches max. --%>
<div id="<%= ClientID %>_box" style="width: 300px; border: 1px solid #999; height: 18px; display: none;">
    <div id="<%= ClientID %>_bar" style="width: 0; height: 18px; background: #3a7bd5;"></div>
</div>
<span id="<%= ClientID %>_text"></span>
<script type="text/javascript">
    function returnResponse() {
        var box = document.getElementById('<%= ClientID %>_box');
        box.style.display = 'block';
        var xhr = new XMLHttpRequest();
        var url = '<%= HttpUtility.JavaScriptStringEncode(PageUrl) %>';
        xhr.open('GET', url + (url.indexOf('?') < 0 ? '?' : '&') + 'progress=1&_=' + new Date().getTime());
        xhr.onload = function () {
            var p = xhr.responseText.split(','), v = parseInt(p[0], 10) || 0, m = parseInt(p[1], 10) || 100;
            document.getElementById('<%= ClientID %>_bar').style.width = Math.round(v * 100 / m) + '%';
            document.getElementById('<%= ClientID %>_text').innerHTML = v + ' / ' + m;
            if (v < m) { setTimeout(returnResponse, 1000); }
        };
        xhr.send();
    }
</script>
