<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InStorageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.Match.InStorageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>InStorageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtInStorageCode" Label="txtInStorageCode" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpUnitId" Label="drpUnitId" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtInTime" Label="txtInTime" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="InStorageItemId" DataIDField="InStorageItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="InStorageItemId" AllowCellEditing="true" ClicksToEdit="1" OnPreDataBound="Grid1_PreDataBound" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                        <f:Button ID="btnNew" Text="新增" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="Code" DataField="Code" FieldType="String" HeaderText="Code" Width="110px">
                    <Editor>
                        <f:DropDownBox ID="drpMaterial" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Name" DataField="Name" SortField="Name" HeaderText="Name" Width="110px" />
                <f:RenderField ColumnID="Standard" DataField="Standard" SortField="Standard" HeaderText="Standard" Width="110px" />
                <f:RenderField ColumnID="UNIT" DataField="UNIT" SortField="UNIT" HeaderText="UNIT" Width="110px" />
                <f:RenderField ColumnID="SteelName" DataField="SteelName" SortField="SteelName" HeaderText="SteelName" Width="110px" />
                <f:RenderField ColumnID="InCount" DataField="InCount" SortField="InCount" HeaderText="InCount" Width="110px" />
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
                <f:TemplateField ColumnID="tfLabel1" HeaderText="Label1" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="Label1" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
            </Columns>
        </f:Grid>
        <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="InStorageItemId" DataIDField="InStorageItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="InStorageItemId" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnSubmit" Text="提交" OnClick="btnSubmit_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="InStorageItemId" DataField="InStorageItemId" SortField="InStorageItemId" HeaderText="InStorageItemId" Width="110px" />
                <f:RenderField ColumnID="InStorageId" DataField="InStorageId" SortField="InStorageId" HeaderText="InStorageId" Width="110px" />
                <f:RenderField ColumnID="MaterialId" DataField="MaterialId" SortField="MaterialId" HeaderText="MaterialId" Width="110px" />
                <f:RenderField ColumnID="InCount" DataField="InCount" FieldType="Float" HeaderText="InCount" Width="110px">
                    <Editor>
                        <f:NumberBox ID="tbxInCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Code" DataField="Code" SortField="Code" HeaderText="Code" Width="110px" />
                <f:RenderField ColumnID="Name" DataField="Name" SortField="Name" HeaderText="Name" Width="110px" />
                <f:RenderField ColumnID="Standard" DataField="Standard" SortField="Standard" HeaderText="Standard" Width="110px" />
                <f:RenderField ColumnID="SteelName" DataField="SteelName" SortField="SteelName" HeaderText="SteelName" Width="110px" />
                <f:TemplateField ColumnID="tfLabel2" HeaderText="Label2" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="Label2" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
