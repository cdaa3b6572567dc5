<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ForeignStandardsViewEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.FileControl.ForeignStandardsViewEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ForeignStandardsViewEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtForeignStandardsCode" Label="编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtForeignStandardsName" Label="名称" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextArea ID="txtAbstract" Label="摘要" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtCompileMan" Label="编制人" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="dpkCompileDate" Label="编制日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextArea ID="txtRemarks" Label="备注" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:Button ID="btnAttachUrl" Text="附件" OnClick="btnAttachUrl_Click" runat="server" />
                <f:Button ID="btnClose" Text="关闭" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
