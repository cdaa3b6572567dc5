<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManagementEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldingManagementEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingManagementEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtWeldingCodeS" runat="server" Label="txtWeldingCodeS" />
                <f:Button ID="btnCopy" runat="server" Text="btnCopy" OnClick="btnCopy_Click" />
                <f:Button ID="btnSave" runat="server" Text="btnSave" OnClick="btnSave_Click" />
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:DropDownList ID="ddlUnit" runat="server" Label="ddlUnit"></f:DropDownList>
                <f:DropDownList ID="ddlTextureMaterial1" runat="server" Label="ddlTextureMaterial1" OnSelectedIndexChanged="ddlTextureMaterial1_SelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
                <f:DropDownList ID="ddlTextureMaterial2" runat="server" Label="ddlTextureMaterial2"></f:DropDownList>
                <f:TextBox ID="txtWeldLength" runat="server" Label="txtWeldLength" />
                <f:DropDownList ID="ddlWeldUnit" runat="server" Label="长度单位"><f:ListItem Text="mm" Value="1" /><f:ListItem Text="直径" Value="2" /></f:DropDownList>
                <f:DropDownList ID="ddlGrooveType" runat="server" Label="ddlGrooveType"></f:DropDownList>
                <f:NumberBox ID="txtThickness" runat="server" Label="txtThickness" />
                <f:DropDownBox ID="ddlHeatTreatmentType" runat="server" Label="热处理类型" EnableMultiSelect="true" DataControlID="RadioButtonList1">
                    <PopPanel>
                        <f:SimpleForm ID="SimpleForm1" runat="server" ShowHeader="false" Hidden="true">
                            <Items>
                                <f:Label ID="Label10" runat="server" Text="请选择热处理类型：" />
                                <f:CheckBoxList ID="RadioButtonList1" runat="server" ColumnNumber="5">
                                    <f:CheckItem Text="预热" Value="1" /><f:CheckItem Text="消氢" Value="2" /><f:CheckItem Text="后热" Value="3" /><f:CheckItem Text="消应力热处理" Value="4" /><f:CheckItem Text="稳定化处理" Value="5" />
                                </f:CheckBoxList>
                            </Items>
                        </f:SimpleForm>
                    </PopPanel>
                </f:DropDownBox>
                <f:DropDownList ID="drpCreate" runat="server" Label="drpCreate"></f:DropDownList>
                <f:TextBox ID="txtHardQuaStandard" runat="server" Label="txtHardQuaStandard" />
                <f:Label ID="lbDef" runat="server" Label="lbDef" />
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
