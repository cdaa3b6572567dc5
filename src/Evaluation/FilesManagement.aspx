<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FilesManagement.aspx.cs" Inherits="FineUIPro.Web.Evaluation.FilesManagement" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FilesManagement</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:Panel ID="panelLeftRegion" runat="server" ShowHeader="false">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:TextBox ID="txtFO" runat="server" EmptyText="FO" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
</Items></f:Toolbar>
</Toolbars>
<Items>

</Items>
</f:Panel>
<f:Tree ID="tvFileManagement" runat="server" OnNodeCommand="tvFileManagement_NodeCommand" ShowHeader="false"><Nodes></Nodes>
</f:Tree>
<f:Panel ID="panelCenterRegion" runat="server" ShowHeader="false">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:Label ID="Label1" runat="server" />
</Items></f:Toolbar>
</Toolbars>
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid1" runat="server" DataKeyNames="FileId" DataIDField="FileId" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Columns>
<f:RowNumberField />
<f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="File" Width="250px" />
<f:RenderField ColumnID="FileType" DataField="FileType" HeaderText="Type" Width="110px" />
<f:RenderField ColumnID="FileLength" DataField="FileLength" HeaderText="Size" Width="90px" />
<f:RenderField ColumnID="UploadUser" DataField="UploadUser" HeaderText="Uploaded by" Width="110px" />
<f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Uploaded" Width="140px" />
<f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="200px" />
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
    </form>
</body>
</html>
