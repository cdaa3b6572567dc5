<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PerformanceReport.aspx.cs" Inherits="FineUIPro.Web.Evaluation.PerformanceReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PerformanceReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<asp:ScriptManager ID="ScriptManager2" runat="server" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:HiddenField ID="id" runat="server" />
<f:Grid ID="Grid1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:DatePicker ID="txtStartTime" runat="server" />
<f:Button ID="btnExtract" Text="Extract" runat="server" OnClick="btnExtract_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="btnAllExtract" Text="AllExtract" runat="server" OnClick="btnExtractMonth_Click" />
<f:Button ID="btnExportCN" Text="ExportCN" runat="server" OnClick="btnExportCN_Click" />
<f:Button ID="btnExportEn" Text="ExportEn" runat="server" OnClick="btnExportEN_Click" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:TemplateField HeaderText=""><ItemTemplate><asp:Label ID="lblNumber" runat="server" /></ItemTemplate></f:TemplateField>
</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
<f:ContentPanel ID="ContentPanel2" runat="server" ShowHeader="false">
</f:ContentPanel>
<f:ContentPanel ID="ContentPanel3" runat="server" ShowHeader="false">
</f:ContentPanel>
</Items>
</f:Panel>
<f:Window ID="WindowImport" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" />
<f:Window ID="WindowExport" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" />
    </form>
    <script>
        // The export and extraction run on a server thread; these poll the page's web methods for their progress.
        function pageMethod(name, data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', window.location.pathname + '/' + name, true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () { if (x.status == 200) { done(JSON.parse(x.responseText).d); } };
            x.send(JSON.stringify(data));
        }
        function showProcessBar() {
            var timer = setInterval(function () {
                pageMethod('getUrl', {}, function (url) {
                    if (url) { clearInterval(timer); window.location.href = '../' + encodeURI(url.replace(/\\/g, '/')); }
                });
            }, 1000);
        }
        function printX() {
            var id = document.getElementsByName('id')[0].value;
            var timer = setInterval(function () {
                pageMethod('getPercentIn', { id: id }, function (p) {
                    if (p >= 100) { clearInterval(timer); alert('Extracted'); }
                });
            }, 1000);
        }
    </script>
</body>
</html>
