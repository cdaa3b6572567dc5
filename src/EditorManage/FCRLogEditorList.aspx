<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCRLogEditorList.aspx.cs" Inherits="FineUIPro.Web.EditorManage.FCRLogEditorList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FCR Log</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="FCR Log" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="FCRLogId" DataIDField="FCRLogId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowSorting="true" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" runat="server" />
                                <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="FCRNo" DataField="FCRNo" SortField="FCRNo" HeaderText="FCR No" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline" Width="120px" />
                        <f:RenderField ColumnID="CategoryName" DataField="CategoryName" SortField="CategoryName" HeaderText="Category" Width="120px" />
                        <f:RenderField ColumnID="InitiatorName" DataField="InitiatorName" SortField="InitiatorName" HeaderText="Initiator" Width="120px" />
                        <f:RenderField ColumnID="DesignReason" DataField="DesignReason" SortField="DesignReason" HeaderText="Design Reason" Width="120px" />
                        <f:RenderField ColumnID="CDIName" DataField="CDIName" SortField="CDIName" HeaderText="C/D/I" Width="120px" />
                        <f:RenderField ColumnID="TDCRecDate" DataField="TDCRecDate" SortField="TDCRecDate" HeaderText="TDC Rec. Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="FCRIssueDate" DataField="FCRIssueDate" SortField="FCRIssueDate" HeaderText="FCR Issue Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="ConReturnDate" DataField="ConReturnDate" SortField="ConReturnDate" HeaderText="Con. Return Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="CostYorN" DataField="CostYorN" SortField="CostYorN" HeaderText="Cost Y/N" Width="120px" />
                        <f:RenderField ColumnID="CostCNY" DataField="CostCNY" SortField="CostCNY" HeaderText="Cost(CNY)" Width="120px" />
                        <f:RenderField ColumnID="SchYorN" DataField="SchYorN" SortField="SchYorN" HeaderText="Sch. Y/N" Width="120px" />
                        <f:RenderField ColumnID="SchDays" DataField="SchDays" SortField="SchDays" HeaderText="Sch. Days" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="FCR Log" Hidden="true" EnableIFrame="true" EnableMaximize="true" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="900px" Height="560px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
