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
                            <f:RowNumberField />
                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="RecycleAmount" Width="110px" />
                            <f:RenderField ColumnID="RecycleMan" DataField="RecycleMan" HeaderText="RecycleMan" Width="110px" />
                            <f:RenderField ColumnID="RecycleDate" DataField="RecycleDate" HeaderText="RecycleDate" Width="110px" />
                            <f:RenderField ColumnID="StockMan" DataField="StockMan" HeaderText="StockMan" Width="110px" />
                            <f:RenderField ColumnID="Moneys" DataField="Moneys" HeaderText="Moneys" Width="110px" />
                            <f:RenderField ColumnID="IsWelderConfirm" DataField="IsWelderConfirm" HeaderText="IsWelderConfirm" Width="110px" />
                            <f:RenderField ColumnID="IsStoreManConfirm" DataField="IsStoreManConfirm" HeaderText="IsStoreManConfirm" Width="110px" />
                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                            <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="ProjectName" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="WeldTypeName" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="WeldUnit" Width="110px" />
                            <f:RenderField ColumnID="StockManName" DataField="StockManName" HeaderText="StockManName" Width="110px" />
                            <f:RenderField ColumnID="WelderCode" DataField="WelderCode" HeaderText="WelderCode" Width="110px" />
                            <f:RenderField ColumnID="RecycleManName" DataField="RecycleManName" HeaderText="RecycleManName" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWelderCode" Label="txtWelderCode" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtProjectCode" Label="txtProjectCode" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="txtWeldName" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtJOT_ID" Label="txtJOT_ID" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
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
