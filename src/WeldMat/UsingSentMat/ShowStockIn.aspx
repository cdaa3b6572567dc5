<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowStockIn.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.ShowStockIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowStockIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="Warrantybook" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="WeldTypeName" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="WeldUnit" Width="110px" />
                            <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="UnitStoreName" Width="110px" />
                            <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="StockAmount" Width="110px" />
                            <f:RenderField ColumnID="HeartNo" DataField="HeartNo" HeaderText="HeartNo" Width="110px" />
                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="RecycleAmount" Width="110px" />
                            <f:RenderField ColumnID="OneAmount" DataField="OneAmount" HeaderText="OneAmount" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:Label ID="lbUsingMatInfo" Label="lbUsingMatInfo" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSure" Text="btnSure" OnClick="btnSure_Click" runat="server" />
                                    <f:NumberBox ID="txtOneAmount" Label="txtOneAmount" runat="server" />
                                    <f:NumberBox ID="txtTwoAmount" Label="txtTwoAmount" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:Grid>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
