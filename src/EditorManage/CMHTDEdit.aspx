<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CMHTDEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.CMHTDEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HTD</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="false" AllowCellEditing="true" ClicksToEdit="1"
            DataKeyNames="HTDID" DataIDField="HTDID" EnableCheckBoxSelect="true" EnableMultiSelect="true">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                        <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
                <f:Toolbar ID="Toolbar2" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="ContractorName" DataField="ContractorName" HeaderText="Contractor" Width="200px">
                    <Editor><f:DropDownList ID="drpContractor" runat="server" /></Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="200px">
                    <Editor><f:DropDownList ID="drpDiscipline" runat="server" /></Editor>
                </f:RenderField>
                <f:RenderField ColumnID="ReceiveDate" DataField="ReceiveDate" HeaderText="Receive Date" Width="130px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                    <Editor><f:DatePicker ID="txtReceiveDate" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Status" DataField="Status" HeaderText="Status" Width="150px">
                    <Editor><f:TextBox ID="txtStatus" runat="server" /></Editor>
                </f:RenderField>
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
