<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockInCheck.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Stock.StockInCheck" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StockInCheck</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="StockInId" DataIDField="StockInId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                        <Columns>
                            <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                                <ItemTemplate>
                                    <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                            <f:RenderField ColumnID="Weight" DataField="Weight" HeaderText="重量" Width="110px" />
                            <f:RenderField ColumnID="Materialman" DataField="Materialman" HeaderText="材料员" Width="110px" />
                            <f:RenderField ColumnID="InStockDate" DataField="InStockDate" HeaderText="入库日期" Width="110px" />
                            <f:RenderField ColumnID="ReviewManName" DataField="ReviewManName" HeaderText="复验人" Width="110px" />
                            <f:RenderField ColumnID="ReviewDate" DataField="ReviewDate" HeaderText="复验日期" Width="110px" />
                            <f:RenderField ColumnID="HeartNo" DataField="HeartNo" HeaderText="炉批号" Width="110px" />
                            <f:RenderField ColumnID="ReviewResult" DataField="ReviewResult" HeaderText="复验结果" Width="110px" />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="IsUploadAttach" DataField="IsUploadAttach" HeaderText="已上传附件" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWeldCode" Label="焊材编号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="焊材名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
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
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
