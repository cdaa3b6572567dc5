<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectWeldMat.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.ProjectWeldMat" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>焊材</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊材（双击选中）" ShowHeader="true" ShowBorder="true" BoxFlex="1"
                    DataKeyNames="WeldId" DataIDField="WeldId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    AllowSorting="true" SortField="WeldCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" OnFilterChange="Grid1_FilterChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtName" Label="焊材名称" LabelWidth="70px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:DropDownList ID="drpWeldType" Label="焊材类型" LabelWidth="70px" AutoPostBack="true" OnSelectedIndexChanged="drpWeldType_SelectedIndexChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Label ID="Label1" Text="名称可用 * 分隔两个关键字" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WeldCode" DataField="WeldCode" SortField="WeldCode" HeaderText="焊材编号" Width="120px" />
                        <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="180px" />
                        <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="100px" />
                        <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="类型" Width="100px" />
                        <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存" Width="90px" />
                        <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
                <f:Grid ID="Grid2" runat="server" Title="库存" ShowHeader="true" ShowBorder="true" BoxFlex="1"
                    DataKeyNames="StockInId" DataIDField="StockInId"
                    AllowSorting="true" SortField="WeldCode" SortDirection="ASC" OnSort="Grid2_Sort"
                    AllowPaging="true" PageSize="10" OnPageIndexChange="Grid2_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="120px" />
                        <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="160px" />
                        <f:RenderField ColumnID="SupplierName" DataField="SupplierName" HeaderText="供应商" Width="140px" />
                        <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书" Width="120px" />
                        <f:RenderField ColumnID="IsReview" DataField="IsReview" HeaderText="复验" Width="60px" />
                        <f:RenderField ColumnID="StockAmount" DataField="StockAmount" HeaderText="库存" Width="80px" />
                        <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="60px" />
                        <f:TemplateField ColumnID="AttachUrl" HeaderText="附件" ExpandUnusedSpace="true">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnUrl" runat="server" CommandArgument='<%# Eval("AttachUrl") %>' Text='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="每页记录数：" />
                        <f:DropDownList ID="ddlPageSize2" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize2_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
