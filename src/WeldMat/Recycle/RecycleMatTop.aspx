<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecycleMatTop.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Recycle.RecycleMatTop" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RecycleMatTop</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="RecycleMatTopId" DataIDField="RecycleMatTopId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                        <Columns>
                            <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                                <ItemTemplate>
                                    <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="110px" />
                            <f:RenderField ColumnID="RecycleDate" DataField="RecycleDate" HeaderText="退回时间" Width="110px" />
                            <f:RenderField ColumnID="Moneys" DataField="Moneys" HeaderText="金额" Width="110px" />
                            <f:RenderField ColumnID="IsWelderConfirm" DataField="IsWelderConfirm" HeaderText="焊工确认" Width="110px" />
                            <f:RenderField ColumnID="IsStoreManConfirm" DataField="IsStoreManConfirm" HeaderText="保管员确认" Width="110px" />
                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="110px" />
                            <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="StockManName" DataField="StockManName" HeaderText="保管员" Width="110px" />
                            <f:RenderField ColumnID="WelderCode" DataField="WelderCode" HeaderText="焊工号" Width="110px" />
                            <f:RenderField ColumnID="RecycleManName" DataField="RecycleManName" HeaderText="退料人" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWelderCode" Label="焊工号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtProjectCode" Label="项目编号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="焊材名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtJOT_ID" Label="焊口" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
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
    </form>
</body>
</html>
