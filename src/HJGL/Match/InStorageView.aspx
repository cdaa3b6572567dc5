<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InStorageView.aspx.cs" Inherits="FineUIPro.Web.HJGL.Match.InStorageView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>InStorageView</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="txtInStorageCode" Label="进料单号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="txtUnitName" Label="单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="txtInTime" Label="进料日期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="InStorageItemId" DataIDField="InStorageItemId" runat="server">
            <Columns>
                <f:RenderField ColumnID="Code" DataField="Code" HeaderText="组件代码" Width="140px" />
                <f:RenderField ColumnID="Name" DataField="Name" HeaderText="名称" Width="120px" />
                <f:RenderField ColumnID="Standard" DataField="Standard" HeaderText="规格" Width="100px" />
                <f:RenderField ColumnID="UNIT" DataField="UNIT" HeaderText="单位" Width="60px" />
                <f:RenderField ColumnID="SteelName" DataField="SteelName" HeaderText="钢印" Width="100px" />
                <f:RenderField ColumnID="InCount" DataField="InCount" HeaderText="数量" Width="90px" />
            </Columns>
        </f:Grid>
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnClose" Text="关闭" runat="server" />
            </Items>
        </f:Toolbar>
    </form>
</body>
</html>
