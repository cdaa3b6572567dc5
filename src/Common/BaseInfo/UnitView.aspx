<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnitView.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.UnitView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>单位信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtUnitCode" Label="单位代码" Readonly="true" runat="server" />
                        <f:TextBox ID="txtUnitName" Label="单位名称" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtUnitType" Label="单位类型" Readonly="true" runat="server" />
                        <f:TextBox ID="txtCorporate" Label="法人代表" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTelephone" Label="电话" Readonly="true" runat="server" />
                        <f:TextBox ID="txtFax" Label="传真" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtAddress" Label="地址" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtProjectRange" Label="经营范围" Height="70px" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
