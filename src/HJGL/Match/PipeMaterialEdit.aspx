<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipeMaterialEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.Match.PipeMaterialEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipeMaterialEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpMaterial" Label="管道组成件" OnSelectedIndexChanged="drpMaterial_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="lbName" Label="名称" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="lbStandard" Label="规格" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="lbUNIT" Label="单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtNeedCount" Label="需求数量" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="tempLable" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnClose" Text="关闭" runat="server" />
            </Items>
        </f:Toolbar>
    </form>
</body>
</html>
