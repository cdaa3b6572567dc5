<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EvaluationReport.aspx.cs" Inherits="FineUIPro.Web.Evaluation.EvaluationReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EvaluationReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<asp:ScriptManager ID="ScriptManager2" runat="server" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:DropDownList ID="ddlPageSize2" runat="server" OnSelectedIndexChanged="ddlPageSize2_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
<f:DropDownList ID="ddlPageSize3" runat="server" OnSelectedIndexChanged="ddlPageSize3_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
<f:DropDownList ID="ddlPageSize4" runat="server" OnSelectedIndexChanged="ddlPageSize4_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
<f:TabStrip ID="TabStrip1" runat="server" OnTabIndexChanged="TabStrip1_TabIndexChanged">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:DropDownList ID="drpIsSpecial" runat="server" OnSelectedIndexChanged="drpIsSpecial_OnSelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="General" Value="0" Selected="true" /><f:ListItem Text="Safety" Value="1" /></f:DropDownList>
<f:DatePicker ID="txtStartTime" runat="server" DateFormatString="yyyy-MM" />
<f:Button ID="btnSubmit" Text="Submit" runat="server" />
<f:Button ID="btnExport" Text="Export" runat="server" OnClick="btnExport_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:DropDownList ID="drpContractNo" runat="server" />
<f:Button ID="btnExportScore" Text="ExportScore" runat="server" />
</Items></f:Toolbar>
</Toolbars><Tabs></Tabs>
</f:TabStrip>
<f:Grid ID="Grid1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Columns>
<f:RowNumberField />
<f:RenderField ColumnID="FO_NO" DataField="FO_NO" HeaderText="FO No." Width="120px" />
<f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="200px" />
<f:RenderField ColumnID="Work_Description" DataField="Work_Description" HeaderText="Work Description" Width="200px" />
<f:RenderField ColumnID="Main_Coordinator" DataField="Main_Coordinator" HeaderText="Main Coordinator" Width="120px" />
<f:RenderField ColumnID="EvaluateNum" DataField="EvaluateNum" HeaderText="Evaluations" Width="90px" />
<f:GroupField HeaderText="Preparation"><Columns><f:RenderField ColumnID="AvgEvaScore1" DataField="AvgEvaScore1" HeaderText="Score1" Width="80px" /></Columns></f:GroupField>
<f:RenderField ColumnID="AvgEvaScore2" DataField="AvgEvaScore2" HeaderText="Score2" Width="80px" />
<f:RenderField ColumnID="AvgEvaScore3" DataField="AvgEvaScore3" HeaderText="Score3" Width="80px" />
<f:RenderField ColumnID="AvgEvaScore4" DataField="AvgEvaScore4" HeaderText="Score4" Width="80px" />
<f:RenderField ColumnID="AvgEvaScore5" DataField="AvgEvaScore5" HeaderText="Score5" Width="80px" />
<f:RenderField ColumnID="AvgEvaScore6" DataField="AvgEvaScore6" HeaderText="Score6" Width="80px" />
</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
<f:Grid ID="Grid2" runat="server" OnPageIndexChange="Grid2_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid2_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Columns>

</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
<f:ToolbarText ID="ToolbarText2" runat="server" />
</PageItems>
</f:Grid>
<f:Grid ID="Grid3" runat="server" OnPageIndexChange="Grid3_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid3_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Columns>

</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator3" runat="server" />
<f:ToolbarText ID="ToolbarText3" runat="server" />
</PageItems>
</f:Grid>
<f:Grid ID="Grid4" runat="server" OnPageIndexChange="Grid4_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid4_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Columns>

</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator4" runat="server" />
<f:ToolbarText ID="ToolbarText4" runat="server" />
</PageItems>
</f:Grid>
<f:ContentPanel ID="ContentPanel3" runat="server" ShowHeader="false">
</f:ContentPanel>
</Items>
</f:Panel>
<f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" OnClose="Window1_Close" />
<f:Menu ID="Menu1" runat="server"><Items>

</Items></f:Menu>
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
    </script>
</body>
</html>
