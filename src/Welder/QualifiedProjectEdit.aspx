<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualifiedProjectEdit.aspx.cs" Inherits="FineUIPro.Web.Welder.QualifiedProjectEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>合格项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right">
            <Items>
                <f:Label ID="lbWedlerName" Label="焊工姓名" runat="server" />
                <f:Label ID="lbWedlerCode" Label="焊工代号" runat="server" />
                <f:TextBox ID="txtQualifiedProjectCode" Label="合格项目代号" Required="true" ShowRedStar="true" MaxLength="100" runat="server" />
                <f:DatePicker ID="txtLimitDate" Label="有效期" Required="true" ShowRedStar="true" runat="server" />
                <f:TextBox ID="txtCertificateNo" Label="证书编号" MaxLength="50" runat="server" />
                <f:DatePicker ID="txtCheckDate" Label="考试日期" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Label ID="lbTemp" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
