<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipingClassDetailEdit.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.PipingClassDetailEdit" %>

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
                        <f:DropDownList ID="drpWeldTypeId" Label="焊缝类型" runat="server" />
                        <f:DropDownList ID="drpDetectionTypeId" Label="探伤类型" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpDetectionRateId" Label="探伤比例" runat="server" />
                        <f:DropDownList ID="drpAcceptLevel" Label="合格等级" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtSizeMin" Label="管径" NoNegative="true" DecimalPrecision="2" runat="server" />
                        <f:Label ID="Label1" Text="至" runat="server" />
                        <f:NumberBox ID="txtSizeMax" NoNegative="true" DecimalPrecision="2" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtThicknessMin" Label="壁厚" NoNegative="true" DecimalPrecision="2" runat="server" />
                        <f:Label ID="Label2" Text="至" runat="server" />
                        <f:NumberBox ID="txtThicknessMax" NoNegative="true" DecimalPrecision="2" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdPipingClassId" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
