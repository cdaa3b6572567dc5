<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipingClassDetailView.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.PipingClassDetailView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>管道等级条件设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="100px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPipingClass" Label="管道等级" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldTypeCode" Label="焊缝类型" Readonly="true" runat="server" />
                        <f:TextBox ID="txtDetectionTypeCode" Label="探伤类型" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDetectionRateCode" Label="探伤比例" Readonly="true" runat="server" />
                        <f:TextBox ID="txtAcceptLevel" Label="合格等级" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtSizeMin" Label="管径" Readonly="true" runat="server" />
                        <f:Label ID="Label1" Text="至" runat="server" />
                        <f:NumberBox ID="txtSizeMax" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtThicknessMin" Label="壁厚" Readonly="true" runat="server" />
                        <f:Label ID="Label2" Text="至" runat="server" />
                        <f:NumberBox ID="txtThicknessMax" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdPipingClassId" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
