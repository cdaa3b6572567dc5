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
                        <f:TextBox ID="txtInStorageCode" Label="进料单号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpUnitId" Label="单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtInTime" Label="进料日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="InStorageItemId" DataIDField="InStorageItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="Code" AllowCellEditing="true" ClicksToEdit="1" OnPreDataBound="Grid1_PreDataBound" runat="server">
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
                <f:RenderField ColumnID="Code" DataField="Code" FieldType="String" HeaderText="组件代码" Width="140px">
                    <Editor>
                        <f:DropDownBox ID="drpMaterial" DataControlID="Grid2" EnableMultiSelect="false" runat="server">
                            <PopPanel>
                                <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="Code" DataIDField="Code" EnableMultiSelect="false" AllowPaging="true" IsDatabasePaging="true" PageSize="10" runat="server">
                                    <Columns>
                                        <f:TemplateField ColumnID="tfLabel2" HeaderText="序号" Width="50px">
                                            <ItemTemplate>
                                                <asp:Label ID="Label2" runat="server" />
                                            </ItemTemplate>
                                        </f:TemplateField>
                                        <f:RenderField ColumnID="Code" DataField="Code" HeaderText="代码" Width="120px" />
                                        <f:RenderField ColumnID="Name" DataField="Name" HeaderText="名称" Width="120px" />
                                        <f:RenderField ColumnID="Standard" DataField="Standard" HeaderText="规格" Width="100px" />
                                        <f:RenderField ColumnID="UNIT" DataField="UNIT" HeaderText="单位" Width="60px" />
                                    </Columns>
                                </f:Grid>
                            </PopPanel>
                        </f:DropDownBox>
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Name" DataField="Name" HeaderText="名称" Width="120px" />
                <f:RenderField ColumnID="Standard" DataField="Standard" HeaderText="规格" Width="100px" />
                <f:RenderField ColumnID="UNIT" DataField="UNIT" HeaderText="单位" Width="60px" />
                <f:RenderField ColumnID="SteelName" DataField="SteelName" HeaderText="钢印" Width="100px" />
                <f:RenderField ColumnID="InCount" DataField="InCount" FieldType="Float" HeaderText="数量" Width="90px">
                    <Editor>
                        <f:NumberBox ID="tbxInCount" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Text="删除" Width="60px" />
                <f:TemplateField ColumnID="tfLabel1" HeaderText="序号" Width="50px">
                    <ItemTemplate>
                        <asp:Label ID="Label1" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
            </Columns>
        </f:Grid>
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnSubmit" Text="提交" OnClick="btnSubmit_Click" runat="server" />
                <f:Button ID="btnClose" Text="关闭" runat="server" />
            </Items>
        </f:Toolbar>
    </form>
</body>
</html>
