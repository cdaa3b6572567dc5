<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KeyQuantityEditorList.aspx.cs" Inherits="FineUIPro.Web.EditorManage.KeyQuantityEditorList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Key Quantity</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Key Quantity" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="KeyQuantityId" DataIDField="KeyQuantityId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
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
                        <f:RenderField ColumnID="TypeName" DataField="TypeName" SortField="TypeName" HeaderText="Type" Width="120px" />
                        <f:RenderField ColumnID="Identifier" DataField="Identifier" SortField="Identifier" HeaderText="Identifier" Width="120px" />
                        <f:RenderField ColumnID="Descipline" DataField="Descipline" SortField="Descipline" HeaderText="Descipline" Width="120px" />
                        <f:RenderField ColumnID="QuantityDesctiption" DataField="QuantityDesctiption" SortField="QuantityDesctiption" HeaderText="Quantity Desctiption" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRsUnit" DataField="PlanMHRsUnit" SortField="PlanMHRsUnit" HeaderText="Plan MHRs/Unit" Width="120px" />
                        <f:RenderField ColumnID="InputQuantity" DataField="InputQuantity" SortField="InputQuantity" HeaderText="Input Quantity" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRs" DataField="PlanMHRs" SortField="PlanMHRs" HeaderText="Plan MHRs" Width="120px" />
                        <f:RenderField ColumnID="ActualMHRs" DataField="ActualMHRs" SortField="ActualMHRs" HeaderText="Actual MHRs" Width="120px" />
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
        <f:Window ID="Window1" Title="Key Quantity" Hidden="true" EnableIFrame="true" EnableMaximize="true" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="900px" Height="560px" />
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
