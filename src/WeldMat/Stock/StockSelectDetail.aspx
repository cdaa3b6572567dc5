<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockSelectDetail.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockSelectDetail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockSelectDetail</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="Warrantybook" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="WeldTypeName" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="WeldUnit" Width="110px" />
                            <f:RenderField ColumnID="Materialman" DataField="Materialman" HeaderText="Materialman" Width="110px" />
                            <f:RenderField ColumnID="InStockDate" DataField="InStockDate" HeaderText="InStockDate" Width="110px" />
                            <f:RenderField ColumnID="StoreName" DataField="StoreName" HeaderText="StoreName" Width="110px" />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="Amount" Width="110px" />
                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="RecycleAmount" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:DropDownList ID="drpUnit" Label="drpUnit" OnOnSelectedIndexChanged="drpUnit_OnSelectedIndexChanged" runat="server" />
                                    <f:DropDownList ID="drpUnitStore" Label="drpUnitStore" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                                    <f:CheckBox ID="cbShowAll" Label="cbShowAll" runat="server" />
                                    <f:Button ID="btnSearch" Text="btnSearch" OnClick="btnSearch_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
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
    </form>
</body>
</html>
