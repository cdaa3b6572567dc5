<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipingClassEdit.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.PipingClassEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>管道等级</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPipingClassCode" Label="管道等级代号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPipingClassName" Label="管道等级名称" Required="true" ShowRedStar="true" MaxLength="100" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPNO" Label="PNO" MaxLength="50" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="备注" Height="80px" MaxLength="500" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
