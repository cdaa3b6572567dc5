<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestStandardView.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.TestStandardView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>检测标准</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTestStandardName" Label="检测标准" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="备注" Height="80px" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
