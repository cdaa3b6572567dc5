<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcedureImageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.ProcedureImageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ProcedureImageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnUpFile" Text="上传" OnClick="btnUpFile_Click" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnDelete_Click" runat="server" />
                        <f:Button ID="btnSee" Text="查看" OnClick="btnSee_Click" runat="server" />
                    </Items>
                </f:Toolbar>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtImageContent" Label="图片摘要" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpWeldingMethod" Label="焊接方法" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtThikness" Label="厚度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpJOTYID" Label="焊缝类型" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpJSTID" Label="坡口类型" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:FileUpload ID="fuAttachUrl" Label="附件" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lbAttachUrl" Label="附件" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
