<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ContractorEvaluation.aspx.cs" Inherits="FineUIPro.Web.Evaluation.ContractorEvaluation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ContractorEvaluation</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:HiddenField ID="hdID" runat="server" />
<f:Grid ID="Grid1" runat="server" DataKeyNames="ID" DataIDField="ID" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" OnRowSelect="Grid1_RowSelect" EnableRowSelectEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:TextBox ID="txtFO_NO" runat="server" OnTextChanged="Text_TextChanged" AutoPostBack="true" />
<f:Button ID="btnSearch" Text="Search" runat="server" OnClick="btnSearch_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="btnEdit" Text="Edit" runat="server" OnClick="btnEdit_Click" />
<f:Button ID="btnAddSafeS" Text="AddSafeS" runat="server" OnClick="btnAddSafeS_Click" />
<f:Button ID="btnSendEmail" Text="SendEmail" runat="server" OnClick="btnSendEmail_Click" />
<f:Button ID="btnExport" Text="Export" runat="server" OnClick="btnExport_Click" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:TemplateField HeaderText=""><ItemTemplate><asp:Label ID="lblNumber" runat="server" /></ItemTemplate></f:TemplateField>
<f:RenderField ColumnID="FO_NO" DataField="FO_NO" SortField="FO_NO" HeaderText="FO No." Width="120px" />
<f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="120px" />
<f:RenderField ColumnID="Contractor" DataField="Contractor" HeaderText="Contractor" Width="200px" />
<f:RenderField ColumnID="Validate_Date" DataField="Validate_Date" HeaderText="Validate Date" RendererArgument="yyyy-MM-dd" Renderer="Date" Width="100px" />
<f:RenderField ColumnID="Expire_Date" DataField="Expire_Date" HeaderText="Expire Date" RendererArgument="yyyy-MM-dd" Renderer="Date" Width="100px" />
<f:RenderField ColumnID="FC_Status" DataField="FC_Status" HeaderText="Status" Width="80px" />
<f:RenderField ColumnID="NCRTimes" DataField="NCRTimes" HeaderText="NCR" Width="60px" />
<f:RenderField ColumnID="Forecasted" DataField="Forecasted" HeaderText="Forecasted" Width="100px" />
<f:RenderField ColumnID="Proposed" DataField="Proposed" HeaderText="Proposed" Width="120px" />
</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
</Items>
</f:Panel>
<f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" OnClose="Window1_Close" />
<f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" />
    </form>
</body>
</html>
