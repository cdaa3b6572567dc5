<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfoShowColumn.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.JointInfoShowColumn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfoShowColumn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:CheckBox ID="ckAll" Text="全选" OnCheckedChanged="ckAll_CheckedChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:CheckBoxList ID="cblColumn" DataTextField="Text" DataValueField="Value" Label="显示列" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
