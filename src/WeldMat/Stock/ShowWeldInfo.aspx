<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowWeldInfo.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.ShowWeldInfo" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowWeldInfo</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="WeldId" DataIDField="WeldId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnFilterChange="Grid1_FilterChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存数量" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtName" Label="名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:DropDownList ID="drpWeldType" Label="焊材类型" AutoPostBack="true" OnSelectedIndexChanged="drpWeldType_SelectedIndexChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Label ID="Label1" runat="server" />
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
