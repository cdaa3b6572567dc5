<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowStock.aspx.cs" Inherits="FineUIPro.Web.WeldMat.MatBake.ShowStock" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowStock</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
            <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort">
                <Columns>
                    <f:RowNumberField />
                    <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                    <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                    <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                    <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                    <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                    <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                    <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="110px" />
                    <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存数量" Width="110px" />
                </Columns>
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            <f:Button ID="btnSure" Text="确定" OnClick="btnSure_Click" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Grid>
    </form>
</body>
</html>
