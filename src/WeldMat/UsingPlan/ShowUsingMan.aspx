<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowUsingMan.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingPlan.ShowUsingMan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowUsingMan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="WED_ID" DataIDField="WED_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnFilterChange="Grid1_FilterChange">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="110px" />
                            <f:RenderField ColumnID="WED_Name" DataField="WED_Name" HeaderText="焊工姓名" Width="110px" />
                            <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtCode" Label="编号" AutoPostBack="true" OnTextChanged="Text_TextChanged" runat="server" />
                                    <f:TextBox ID="txtName" Label="名称" AutoPostBack="true" OnTextChanged="Text_TextChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSure" Text="确定" OnClick="btnSure_Click" runat="server" />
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
