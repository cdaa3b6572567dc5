<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowStockIn.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.ShowStockIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>选择库存领用</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId"
                    EnableCheckBoxSelect="true" EnableMultiSelect="false" AllowCellEditing="true" ClicksToEdit="1"
                    SortField="Warrantybook" SortDirection="ASC">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="StockInId" DataField="StockInId" HeaderText="StockInId" Hidden="true" />
                        <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="100px" />
                        <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="120px" />
                        <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="90px" />
                        <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="90px" />
                        <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="120px" SortField="Warrantybook" />
                        <f:RenderField ColumnID="HeartNo" DataField="HeartNo" HeaderText="炉批号" Width="100px" />
                        <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="仓库" Width="110px" />
                        <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存数量" Width="90px" />
                        <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="回收库存" Width="90px" />
                        <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="60px" />
                        <f:RenderField ColumnID="OneAmount" DataField="OneAmount" HeaderText="一次领用数量" Width="110px">
                            <Editor>
                                <f:NumberBox ID="txtOneAmount" runat="server" MinValue="0" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="二次领用数量" Width="110px">
                            <Editor>
                                <f:NumberBox ID="txtTwoAmount" runat="server" MinValue="0" />
                            </Editor>
                        </f:RenderField>
                    </Columns>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbUsingMatInfo" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSure" Text="确定领用" Icon="Accept" OnClick="btnSure_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="领用确认" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="800px" Height="500px" runat="server" />
    </form>
</body>
</html>
