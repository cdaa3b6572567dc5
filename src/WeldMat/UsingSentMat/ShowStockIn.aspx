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
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="仓库" Width="110px" />
                            <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存数量" Width="110px" />
                            <f:RenderField ColumnID="HeartNo" DataField="HeartNo" HeaderText="炉批号" Width="110px" />
                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="110px" />
                            <f:RenderField ColumnID="OneAmount" DataField="OneAmount" HeaderText="一次领用数量" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:Label ID="lbUsingMatInfo" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSure" Text="确定" OnClick="btnSure_Click" runat="server" />
                                    <f:NumberBox ID="txtOneAmount" Label="一次领用数量" runat="server" />
                                    <f:NumberBox ID="txtTwoAmount" Label="二次领用数量" runat="server" />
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
