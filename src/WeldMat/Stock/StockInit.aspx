<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInit.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockInit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockInit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="Amount" Width="110px" />
                            <f:RenderField ColumnID="Weight" DataField="Weight" HeaderText="Weight" Width="110px" />
                            <f:RenderField ColumnID="Materialman" DataField="Materialman" HeaderText="Materialman" Width="110px" />
                            <f:RenderField ColumnID="InStockDate" DataField="InStockDate" HeaderText="InStockDate" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="WeldTypeName" Width="110px" />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="Warrantybook" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="WeldUnit" Width="110px" />
                            <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="UnitStoreName" Width="110px" />
                            <f:RenderField ColumnID="IsUploadAttach" DataField="IsUploadAttach" HeaderText="IsUploadAttach" Width="110px" />
                            <f:RenderField ColumnID="RecycleWeight" DataField="RecycleWeight" HeaderText="RecycleWeight" Width="110px" />
                            <f:RenderField ColumnID="IsSure" DataField="IsSure" HeaderText="IsSure" Width="110px" />
                            <f:RenderField ColumnID="SureMan" DataField="SureMan" HeaderText="SureMan" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                                    <f:DropDownList ID="drpWeldType" Label="drpWeldType" AutoPostBack="true" OnSelectedIndexChanged="drpWeldType_SelectedIndexChanged" runat="server" />
                                    <f:TextBox ID="txtWarrantybook" Label="txtWarrantybook" runat="server" />
                                    <f:Button ID="btnSearch" Text="btnSearch" OnClick="btnSearch_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnNew" Text="btnNew" OnClick="btnNew_Click" runat="server" />
                                    <asp:Label ID="lblNumber" Label="lblNumber" runat="server" />
                                    <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                    <f:ToolbarText ID="ToolbarText1" runat="server" />
                                    <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                        <f:ListItem Text="10" Value="10" />
                                        <f:ListItem Text="15" Value="15" />
                                        <f:ListItem Text="20" Value="20" />
                                        <f:ListItem Text="50" Value="50" />
                                    </f:DropDownList>
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Grid>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuView" Text="btnMenuView" OnClick="btnMenuView_Click" runat="server" />
                    <f:MenuButton ID="btnMenuSure" Text="btnMenuSure" OnClick="btnMenuSure_Click" runat="server" />
                    <f:MenuButton ID="btnMenuDelete" Text="btnMenuDelete" OnClick="btnMenuDelete_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
