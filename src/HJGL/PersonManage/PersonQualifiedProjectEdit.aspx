<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonQualifiedProjectEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.PersonManage.PersonQualifiedProjectEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PersonQualifiedProjectEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lbWedlerName" Label="焊工" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lbWedlerCode" Label="焊工号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtQualifiedProjectCode" Label="合格项目代号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DatePicker ID="txtLimitDate" Label="有效期" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:Label ID="lbTemp" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnClose" Text="关闭" runat="server" />
            </Items>
        </f:Toolbar>
    </form>
</body>
</html>
